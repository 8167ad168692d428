using Melteria.Masterdata.Localization;
using Microsoft.AspNetCore.Mvc;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Resources;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Melteria.Masterdata.Web.Pages.ModalityService.Upload
{
    /// <summary>
    /// Declares no members; the view renders without a layout, as modal content.
    /// </summary>
    public partial class IndexModel
    {
    }
}
