using Microsoft.AspNetCore.Http;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace Melteria.Shared.Domain.Shared;

public static class Utility
{
    private static readonly string[] SpreadsheetExtensions = [".xlsx", ".xls"];

    /// <summary>True for a non-empty spreadsheet file (.xlsx or .xls).</summary>
    public static bool IsValidFile(IFormFile file) =>
        file is { Length: > 0 } && SpreadsheetExtensions.Contains(Path.GetExtension(file.FileName).ToLowerInvariant());

    /// <summary>The tenant and user a queued job works for, taken while the request still knows them.</summary>
    public static UserContext GetCurrentUserContext(ICurrentTenant currentTenant, ICurrentUser currentUser) => new()
    {
        TenantId = currentTenant.Id,
        TenantName = currentTenant.Name,
        UserName = currentUser.UserName
    };
}

public class UserContext
{
    public Guid? TenantId { get; set; }
    public string TenantName { get; set; }
    public string UserName { get; set; }
}
