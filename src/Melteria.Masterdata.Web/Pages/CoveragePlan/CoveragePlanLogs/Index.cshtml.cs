/*
 * Log page for one coverage plan. GET binds the plan's Id and Name from the request, and OnGet
 * does no further work.
 */
using System;

namespace Melteria.Masterdata.Web.Pages.CoveragePlan.CoveragePlanLogs;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[Authorize("Masterdata.CoveragePlan.ViewLogs")]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty(SupportsGet = true)]
    public string? Name { get; set; }

    public void OnGet()
    {

    }
}
