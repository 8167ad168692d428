/*
 * Query fields of the state page for Masterdata.State holders: CountryId and CountryName also bind
 * on GET.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace Melteria.Masterdata.Web.Pages.State;

[Authorize("Masterdata.State")]
public partial class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid CountryId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string CountryName { get; set; }
}
