/*
 * Category list page; GET does no work beyond the policy check.
 */
namespace Melteria.Masterdata.Web.Pages.Category;

using Microsoft.AspNetCore.Authorization;

[Authorize("Masterdata.Category")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {

    }
}
