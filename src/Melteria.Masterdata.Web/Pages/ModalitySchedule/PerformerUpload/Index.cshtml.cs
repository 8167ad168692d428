/*
 * Takes a modality's performer schedule spreadsheet and queues its import as a Hangfire job. GET
 * keeps the modality id in ModalityId and also returns it in an X-Resource-Id response header.
 * POST checks the first uploaded file. If there is no file, or the file fails the spreadsheet
 * check, it stores a JSON notification in TempData and redirects back to this page for the same
 * modality. Otherwise it enqueues the import and answers 202 Accepted with the job id.
 */
namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.PerformerUpload;

using Melteria.Masterdata.Localization;
using Melteria.Shared.Domain.Shared;
using Melteria.Shared.Domain.Shared.Enums;
using Melteria.Shared.Domain.Shared.IoSettings;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Localization;
using System;
using System.IO;
using System.Net.Mime;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Hangfire;

public partial class IndexModel(
    IStringLocalizer<MasterdataResource> localizer,
    IFileSender fileSender)
{
    private readonly IStringLocalizer<MasterdataResource> localizer = localizer;
    private readonly IFileSender fileSender = fileSender;

    /// <summary>
    /// This binds only from a post, so the upload form must send the id back; on GET, OnGetAsync
    /// sets it from its parameter.
    /// </summary>
    [BindProperty]
    public Guid ModalityId { get; set; }

    public async Task<IActionResult> OnGetAsync(Guid modalityId)
    {
        ModalityId = modalityId;
        Response.Headers.Append("X-Resource-Id", modalityId.ToString());

        return Page();
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // The message is the localized "RequiredField" text, filled with the localized
        // "Modality:File" label.
        if (Request.Form.Files.Count == 0)
        {
            var jsonHtmlContent = new HtmlString(Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                type = NotificationType.NoFile.ToString(),
                text = this.localizer["RequiredField", this.localizer["Modality:File"]].Value
            }));
            // TempData keeps this JSON across the redirect, so the page shown next can read it.
            TempData["Notification"] = jsonHtmlContent.ToString();

            return RedirectToPage("Index", new
            {
                modalityId = ModalityId
            });
        }

        // Only the first file is checked and uploaded; any others are ignored. Utility.IsValidFile
        // passes a non-empty file whose extension, in any case, is .xlsx or .xls: "Plan.XLSX"
        // holding 10 bytes passes, while an empty "plan.xlsx" or a "plan.csv" fails.
        if (!Utility.IsValidFile(Request.Form.Files[0]))
        {
            var jsonHtmlContent = new HtmlString(Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                type = NotificationType.WrongFileType.ToString(),
                text = "OnlyExcelFile"
            }));
            // Unlike the no-file case, the text here is the key "OnlyExcelFile" itself, not a
            // localized string.
            TempData["Notification"] = jsonHtmlContent.ToString();

            return RedirectToPage("Index", new
            {
                modalityId = ModalityId
            });
        }

        // Hangfire records the call and its arguments at enqueue time and runs it later, outside
        // this request. For that reason the tenant and user are captured now through
        // Utility.GetCurrentUserContext, and 0 is passed as the starting retry count.
        string jobId = BackgroundJob.Enqueue(() => fileSender.UploadModalityScheduleExcel(
            0,
            CurrentTenant.Name,
            Request.Form.Files[0],
            ModalityId,
            Utility.GetCurrentUserContext(CurrentTenant, CurrentUser)));

        // Return "Accepted" status
        return new AcceptedResult($"Modality/Index", new
        {
            message = L[MasterdataDomainErrorCodes.UploadOrDownloadInProgress],
            id = jobId
        });
    }
}
