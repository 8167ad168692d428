/*
 * Provider log page for any signed-in user; GET binds Id and Name from the request and does
 * nothing else.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.Provider.Logs;

[Authorize]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    [BindProperty(SupportsGet = true)]
    public string Name { get; set; }

    public void OnGet(){}
}
