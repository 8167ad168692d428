/*
 * City list page. On GET it binds the parent country and state ids and names from the request and
 * keeps them on the model for the page. OnGet itself does nothing.
 */
using System;

namespace Melteria.Masterdata.Web.Pages.City;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[Authorize("Masterdata.City")]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid CountryId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string? CountryName { get; set; }
    [BindProperty(SupportsGet = true)]
    public Guid StateId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string? StateName { get; set; }


    public void OnGet()
    {

    }
}
