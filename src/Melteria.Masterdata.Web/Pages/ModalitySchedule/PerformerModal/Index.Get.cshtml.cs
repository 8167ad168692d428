/*
 * Prepares the performer schedule modal on GET. When Id is not empty, it fetches that schedule
 * into Item for editing. It then always fills the performer drop-down from the same app service.
 * The page needs the Masterdata.ModalityPerformerSchedule policy.
 */
using Melteria.Masterdata.ModalityPerformerSchedule;
using Melteria.Masterdata.ModalityProcedureSchedule;
using Melteria.Masterdata.ModalityService;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.PerformerModal;

[Authorize("Masterdata.ModalityPerformerSchedule")]
public partial class IndexModel
{
    /// <summary>
    /// Bound from the request on GET as well as on POST, though OnGetAsync itself does not read it.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid ModalityId { get; set;}

    public List<SelectListItem> PerformerSelectList { get; set; } = new List<SelectListItem>();
    
    /// <summary>
    /// Injected through the constructor; one service answers both the schedule lookup and the
    /// performer list.
    /// </summary>
    private readonly IModalityPerformerScheduleAppService AppService;

    public IndexModel(IModalityPerformerScheduleAppService appService)
    {
        AppService = appService;
    }
    
    public async Task OnGetAsync()
    {
        // Guid.Empty means create mode; otherwise the existing schedule is loaded for editing.
        if(Id != Guid.Empty)
        {
            Item = (await AppService.GetAsync(Id)).Value;
        }

        // Performer options come from the schedule service's select list, independent of
        // ModalityId.
        var performers = (await AppService.GetPerformerSelectTwoListAsync()).Value;
        // Each option shows the performer's Text and submits x.Id.ToString() as its value. The
        // result replaces the empty list the property starts with.
        this.PerformerSelectList = performers.Select(x=>new SelectListItem(x.Text, x.Id.ToString())).ToList();

    }

}
