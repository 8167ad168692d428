/*
 * Gives the performer-upload page model its uploaded file, bound from the posted form, behind the
 * Masterdata.ModalityPerformerSchedule.Upload policy.
 */
using System.Threading.Tasks;
using Melteria.Masterdata.ModalityPerformerSchedule;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;
using System;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.PerformerUpload;

[Authorize("Masterdata.ModalityPerformerSchedule.Upload")]
public partial class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// Without SupportsGet this binds only on POST, and it stays null when the form posts no file
    /// field of that name.
    /// </summary>
    [BindProperty]
    public IFormFile FormFile { get; set; }
}
