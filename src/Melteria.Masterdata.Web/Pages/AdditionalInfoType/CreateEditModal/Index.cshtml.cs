using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.AdditionalInfoType.CreateEditModal;

/// <summary>
/// Renders the row template that /Pages/AdditionalInfoType/Index.js clones for each additional info type.
/// </summary>
[Authorize(MasterdataPermissions.AdditionalInfoType.Default)]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
