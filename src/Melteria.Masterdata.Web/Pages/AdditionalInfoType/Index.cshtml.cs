/*
 * Backs the AdditionalInfoType index Razor page, which the Authorize attribute opens only to users
 * granted the AdditionalInfoType default permission.
 */
using Melteria.Masterdata.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Melteria.Masterdata.Web.Pages.AdditionalInfoType
{
    /// <summary>
    /// IndexModel for AdditionalInfoType page
    /// </summary>
    [Authorize(MasterdataPermissions.AdditionalInfoType.Default)]
    public class IndexModel : AbpPageModel
    {
        /// <summary>
        /// The constructor is empty, and the model declares no handlers or state of its own.
        /// </summary>
        public IndexModel()
        {
        }
    }
}
