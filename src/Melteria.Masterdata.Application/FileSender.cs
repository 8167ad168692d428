/*
 * Hands an uploaded schedule spreadsheet to the performer schedule service, which imports it into
 * the given modality. The form file's stream, name and content type are wrapped as remote stream
 * content, and the upload is read in full before the returned task completes.
 */
using Melteria.Masterdata.ModalityPerformerSchedule;
using Melteria.Shared.Domain.Shared;
using Melteria.Shared.Domain.Shared.IoSettings;
using Microsoft.AspNetCore.Http;
using Volo.Abp.Content;
using Volo.Abp.DependencyInjection;

namespace Melteria.Masterdata;

/// <summary>Runs in a background job: imports an uploaded schedule spreadsheet into its modality.</summary>
public class FileSender(IModalityPerformerScheduleAppService performerScheduleAppService) : IFileSender, ITransientDependency
{
    /// <summary>
    /// Only the modality id and the file are passed on; the other parameters take no part in the
    /// import.
    /// </summary>
    public Task UploadModalityScheduleExcel(int retryCount, string tenantName, IFormFile file, Guid modalityId, UserContext userContext) =>
        performerScheduleAppService.UploadAsync(modalityId, new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType));
}
