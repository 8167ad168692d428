using Microsoft.AspNetCore.Authorization;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Modal;

namespace Melteria.Masterdata.Web.Pages.ServiceType;

/// <summary>
/// Only checks the Masterdata.ServiceType permission; OnGet just renders the page.
/// </summary>
[Authorize("Masterdata.ServiceType")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
