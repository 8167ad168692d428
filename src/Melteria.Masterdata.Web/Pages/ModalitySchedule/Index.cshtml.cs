/*
 * Shows the schedule page for one modality, open to any signed-in user. The
 * "ModalityScheduling.Enable" feature is checked first: when it is off, the user is sent back to
 * the modality list and nothing is loaded. Otherwise, a non-empty ModalityId from the query loads
 * that modality to set IsScheduleActive and, when needed, ModalityName.
 */
using Melteria.Masterdata.ModalityProcedureSchedule;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using System;
using System.Threading.Tasks;
using Melteria.Masterdata.Modality;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Features;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule;

[Authorize]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid ModalityId { get; set; }
    [BindProperty(SupportsGet = true)]
    public string ModalityName { get; set; }
    public bool IsScheduleActive { get; set; }
    private readonly IModalityAppService ModalityAppService;
    private readonly IFeatureChecker FeatureChecker;

    public IndexModel(IModalityAppService modalityAppService, IFeatureChecker featureChecker)
    {
        ModalityAppService = modalityAppService;
        FeatureChecker = featureChecker;
    }
    public async Task<IActionResult> OnGetAsync()
    {

        var enabled = await FeatureChecker.IsEnabledAsync("ModalityScheduling.Enable");
        if (!enabled)
        {
            return Redirect(Url.Content("~/Modality"));
        }

        // A request without an id leaves ModalityId at Guid.Empty, so IsScheduleActive stays false
        // and ModalityName keeps whatever the query gave.
        if (ModalityId != Guid.Empty)
        {
            var modality = (await ModalityAppService.GetAsync(ModalityId)).Value;
            if (modality != null)
            {
                IsScheduleActive = modality.IsScheduleActive;

                // A name given in the query wins over the stored one. The stored name is used only
                // when the query name is null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(ModalityName))
                {
                    ModalityName = modality.Name;
                }
            }
        }

        return Page();
    }
}
