using Microsoft.AspNetCore.Http;

namespace Melteria.Shared.Domain.Shared.IoSettings;

/// <summary>Runs a spreadsheet import in a background job.</summary>
public interface IFileSender
{
    Task UploadModalityScheduleExcel(int retryCount, string tenantName, IFormFile file, Guid modalityId, UserContext userContext);
}
