/*
 * Refund reason list page for any signed-in user; it derives directly from PageModel rather than
 * MasterdataPageModel, and GET does nothing.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Melteria.Masterdata.Web.Pages.RefundReason
{
    [Authorize]
    public class IndexModel : PageModel
    {
        public void OnGet()
        {
        }
    }
}
