/*
 * Wraps MiniExcel to turn an uploaded stream into typed rows and typed rows into a downloadable
 * xlsx.
 */
using MiniExcelLibs;
using Volo.Abp.Content;

namespace Melteria.Masterdata;

/// <summary>Reads and writes xlsx files: the first sheet, a row a record, headers named like the
/// properties.</summary>
public static class Spreadsheet
{
    public const string ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

    public static async Task<List<T>> ReadAsync<T>(IRemoteStreamContent file) where T : class, new()
    {
        // The upload is buffered in memory so MiniExcel gets a seekable stream and the source can
        // be closed before parsing.
        var stream = new MemoryStream();
        await using (var source = file.GetStream())
        {
            await source.CopyToAsync(stream);
        }
        stream.Position = 0;
        return (await MiniExcel.QueryAsync<T>(stream, excelType: ExcelType.XLSX)).ToList();
    }

    public static async Task<IRemoteStreamContent> WriteAsync<T>(IEnumerable<T> rows, string fileName)
    {
        var stream = new MemoryStream();
        await MiniExcel.SaveAsAsync(stream, rows, excelType: ExcelType.XLSX);
        // The stream is rewound so the response is read from the start of the file.
        stream.Position = 0;
        return new RemoteStreamContent(stream, fileName, ContentType);
    }
}
