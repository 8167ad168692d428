/*
 * Renders the currency page, gated by the Authorize attribute on the currency default permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.Currency;

[Authorize(MasterdataPermissions.Currency.Default)]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
