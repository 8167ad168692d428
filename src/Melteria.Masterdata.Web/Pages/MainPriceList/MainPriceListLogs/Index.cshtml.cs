/*
 * Renders the log page for one main price list; any signed-in user may open it.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace Melteria.Masterdata.Web.Pages.MainPriceList.MainPriceListLogs;

[Authorize]
public class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// Id and Name both bind on GET, so the view can read them.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty(SupportsGet = true)]
    public string Name { get; set; } = null!;

    public void OnGet()
    {

    }
}
