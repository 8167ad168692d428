/*
 * Call reason list page; GET does no work beyond the Masterdata.CallReason policy check.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallReasons;

[Authorize("Masterdata.CallReason")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
        
    }
}
