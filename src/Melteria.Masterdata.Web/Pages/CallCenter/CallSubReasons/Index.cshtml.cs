/*
 * Subreason list page that can be scoped to one call reason. When the query carries a non-empty
 * CallReasonId, GET looks up that reason and keeps its text in SelectedCallReasonName; otherwise
 * the name stays null.
 */
using Microsoft.AspNetCore.Authorization;
using System.Threading.Tasks;
using Melteria.Masterdata.CallCenter;
using System;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallSubReasons;

[Authorize("Masterdata.CallSubReason")]
public class IndexModel : MasterdataPageModel
{
    private readonly ICallReasonAppService _callReasonAppService;

    public IndexModel(ICallReasonAppService callReasonAppService)
    {
        _callReasonAppService = callReasonAppService;
    }

    [BindProperty(SupportsGet = true)]
    public Guid? CallReasonId { get; set; }
    
    public string SelectedCallReasonName { get; set; }

    public async Task OnGetAsync()
    {
        // A null id and Guid.Empty both mean no filter.
        if (CallReasonId.HasValue && CallReasonId.Value != Guid.Empty)
        {
            var callReason = await _callReasonAppService.GetAsync(CallReasonId.Value);
            SelectedCallReasonName = callReason.Text;
        }
    }
}
