/*
 * Subtype list page that can be scoped to one call type. When the query carries a non-empty
 * CallTypeId, GET looks up that type and keeps its text in SelectedCallTypeName; otherwise the
 * name stays null.
 */
using Microsoft.AspNetCore.Authorization;
using System.Threading.Tasks;
using Melteria.Masterdata.CallCenter;
using System;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallSubTypes;

[Authorize("Masterdata.CallSubType")]
public class IndexModel : MasterdataPageModel
{
    private readonly ICallTypeAppService _callTypeAppService;

    public IndexModel(ICallTypeAppService callTypeAppService)
    {
        _callTypeAppService = callTypeAppService;
    }

    [BindProperty(SupportsGet = true)]
    public Guid? CallTypeId { get; set; }
    
    public string SelectedCallTypeName { get; set; }

    public async Task OnGetAsync()
    {
        // A null id and Guid.Empty both mean no filter.
        if (CallTypeId.HasValue && CallTypeId.Value != Guid.Empty)
        {
            var callType = await _callTypeAppService.GetAsync(CallTypeId.Value);
            SelectedCallTypeName = callType.Text;
        }
    }
}
