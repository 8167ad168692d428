/*
 * Provider category list page, limited to the Masterdata.ProviderCategory policy; GET does no
 * server-side work.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.ProviderCategory;

[Authorize("Masterdata.ProviderCategory")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
