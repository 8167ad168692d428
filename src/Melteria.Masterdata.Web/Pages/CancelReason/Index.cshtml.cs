/*
 * Cancel reason list page; GET does no work beyond the policy check.
 */
namespace Melteria.Masterdata.Web.Pages.CancelReason;

using Microsoft.AspNetCore.Authorization;

[Authorize("Masterdata.CancelReason")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {

    }
}
