// Stand-in for AbpExt.FileManagement (not served): the file service and the DTOs the module calls.
// Files are stored under new names in the folder that configuration names (FileManagement:Folder),
// each recorded beside it as <name>.json.
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Modularity;

namespace AbpExt.FileManagement.Files
{
    public interface IFilesAppService : IApplicationService
    {
        Task<FilesDto> UploadAsync(IRemoteStreamContent file);

        Task<FilesDto> CreateAsync(CreateUpdateFilesDto input);

        Task<IRemoteStreamContent> DownloadAsync(string fileName);
    }

    public class FilesAppService(IConfiguration configuration) : ApplicationService, IFilesAppService
    {
        private string Folder => Directory.CreateDirectory(configuration["FileManagement:Folder"] ?? "files").FullName;

        public async Task<FilesDto> UploadAsync(IRemoteStreamContent file)
        {
            var fileName = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
            await using (var target = File.Create(Path.Combine(Folder, fileName)))
            await using (var source = file.GetStream())
            {
                await source.CopyToAsync(target);
            }
            return new FilesDto { FileName = fileName, OriginalName = file.FileName, ContentType = file.ContentType };
        }

        public async Task<FilesDto> CreateAsync(CreateUpdateFilesDto input)
        {
            var record = new FilesDto { Id = Guid.NewGuid(), FileName = input.FilePath, OriginalName = input.OriginalName, ContentType = input.ContentType };
            await File.WriteAllTextAsync(Path.Combine(Folder, Path.GetFileName(input.FilePath) + ".json"), JsonSerializer.Serialize(new { record, input.Code, input.Description }));
            return record;
        }

        /// <summary>The stored file under its recorded original name and content type; null when none is recorded.</summary>
        public async Task<IRemoteStreamContent> DownloadAsync(string fileName)
        {
            var path = Path.Combine(Folder, Path.GetFileName(fileName ?? string.Empty));
            if (!File.Exists(path) || !File.Exists(path + ".json"))
            {
                return null;
            }
            var record = JsonDocument.Parse(await File.ReadAllTextAsync(path + ".json")).RootElement.GetProperty("record").Deserialize<FilesDto>();
            return new RemoteStreamContent(File.OpenRead(path), record.OriginalName, record.ContentType);
        }
    }

    public class FileManagementModule : AbpModule
    {
    }

    public class FilesDto
    {
        public Guid Id { get; set; }
        public string FileName { get; set; }
        public string OriginalName { get; set; }
        public string ContentType { get; set; }
    }

    public class CreateUpdateFilesDto
    {
        public string FilePath { get; set; }
        public string OriginalName { get; set; }
        public string ContentType { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}

namespace AbpExt.FileManagement.Documents
{
    public class DocumentDto
    {
        public string DocumentName { get; set; }
        public int NumberOfFiles { get; set; }
        public List<string> DownloadTokens { get; set; } = [];

        public string GetFirstDownloadToken() => DownloadTokens.FirstOrDefault();
    }
}
