/*
 * Renders the main price list page, gated on the main price list default permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.MainPriceList;

[Authorize(MasterdataPermissions.MainPriceList.Default)]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
