/*
 * Classification list page; GET does no work beyond the policy check.
 */
namespace Melteria.Masterdata.Web.Pages.Classification;

using Microsoft.AspNetCore.Authorization;

[Authorize("Masterdata.Classification")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
