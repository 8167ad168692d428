/*
 * Call type list page; GET does no work beyond the Masterdata.CallType policy check.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallTypes;

[Authorize("Masterdata.CallType")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
