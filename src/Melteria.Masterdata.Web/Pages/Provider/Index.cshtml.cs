/*
 * Provider list page, limited to the Masterdata.Provider policy; GET does no server-side work.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.Provider;

[Authorize("Masterdata.Provider")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
