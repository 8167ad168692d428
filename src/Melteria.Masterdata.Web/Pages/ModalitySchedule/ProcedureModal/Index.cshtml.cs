/*
 * Fills the modal for one procedure schedule entry of a modality. When Id is non-empty, GET loads
 * that entry into Item; when Id is empty, Item stays null for a new entry. Either way it loads the
 * modality's services into ServiceSelectList for the view's drop-down. No post handler is defined
 * here.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melteria.Masterdata.ModalityProcedureSchedule;
using Melteria.Masterdata.ModalityService;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.ProcedureModal;

[Authorize("Masterdata.ModalityProcedureSchedule")]
public class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// Comes from the query and only selects which modality's services are listed.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid ModalityId { get; set;}

    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set;}

    /// <summary>
    /// This binds only from a post; on GET it is set solely by OnGetAsync.
    /// </summary>
    [BindProperty]
    public ModalityProcedureScheduleDto Item { get; set; }
    public List<SelectListItem> ServiceSelectList { get; set; } = new List<SelectListItem>();
    
    private readonly IModalityProcedureScheduleAppService AppService;
    private readonly IModalityServiceAppService ModalityServiceAppService;

    public IndexModel(IModalityProcedureScheduleAppService appService, IModalityServiceAppService modalityServiceAppService)
    {
        AppService = appService;
        ModalityServiceAppService = modalityServiceAppService;
    }
    
    public async Task OnGetAsync()
    {
        if(Id != Guid.Empty)
        {
            Item = (await AppService.GetAsync(Id)).Value;
        }

        // At most 1000 services are asked for, so any further services of the modality are not
        // offered in the list.
        var services = (await ModalityServiceAppService.GetListAsync(new ModalityServiceGetListDto{ModalityId = ModalityId, MaxResultCount = 1000})).Value;
        // Each option shows the service name and posts the service id.
        this.ServiceSelectList = services.Items.Select(x=>new SelectListItem(x.ServiceName, x.ServiceId.ToString())).ToList();
    }

}
