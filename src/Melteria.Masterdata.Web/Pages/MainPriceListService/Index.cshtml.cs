/*
 * Renders the services page for one main price list, requiring the manage-services permission
 * rather than the default one.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace Melteria.Masterdata.Web.Pages.MainPriceListService;

[Authorize(MasterdataPermissions.MainPriceList.ManageServices)]
public class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// Both values bind on GET; the name is nullable and may be absent.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid MainPriceListId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string? MainPriceListName { get; set; }

    public void OnGet()
    {
    }
}
