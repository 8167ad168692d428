using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Melteria.Shared.Domain.Shared.IoSettings;

/// <summary>
/// Writes an uploaded file as its name, content type and content, and reads it back as a file in
/// memory, so a file handed to a queued job reaches the job whole.
/// </summary>
public class FormFileJsonConverter : JsonConverter<IFormFile>
{
    public override void WriteJson(JsonWriter writer, IFormFile value, JsonSerializer serializer)
    {
        using var content = new MemoryStream();
        value.CopyTo(content);
        serializer.Serialize(writer, new FileContent(value.Name, value.FileName, value.ContentType, content.ToArray()));
    }

    public override IFormFile ReadJson(JsonReader reader, Type objectType, IFormFile existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        var file = serializer.Deserialize<FileContent>(reader);
        return new FormFile(new MemoryStream(file.Content), 0, file.Content.Length, file.Name, file.FileName)
        {
            Headers = new HeaderDictionary(),
            ContentType = file.ContentType
        };
    }

    private record FileContent(string Name, string FileName, string ContentType, byte[] Content);
}
