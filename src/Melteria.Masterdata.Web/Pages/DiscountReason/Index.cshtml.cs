/*
 * Renders the discount reason page, gated on the discount reason default permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.DiscountReason;

[Authorize(MasterdataPermissions.DiscountReason.Default)]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
