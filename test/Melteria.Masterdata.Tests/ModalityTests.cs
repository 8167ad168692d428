/*
 * Tests for modalities, their performer and procedure schedules, and the spreadsheet uploads
 * behind them. AddAsync seeds entities straight into the DbContext. Sheet builds an in-memory
 * workbook with MiniExcel, and the property names of its anonymous objects become the header
 * columns the upload reads. PostFileAsync posts the sheet together with extra form fields. The
 * performer upload is imported by a background job, so its rows are polled with WaitForAsync. The
 * scheduling feature flag is switched through the host's configuration between requests.
 */
using System.Net;
using Melteria.Masterdata.Modalities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiniExcelLibs;
using Newtonsoft.Json.Linq;

namespace Melteria.Masterdata.Tests;

[Collection(MasterdataCollection.Name)]
public class ModalityTests
{
    private readonly MasterdataFactory factory;

    public ModalityTests(MasterdataFactory factory) => this.factory = factory;

    [Fact]
    public async Task Schedule_page_redirects_with_the_feature_off_and_shows_the_modality_or_the_given_name_with_it_on()
    {
        // Scheduling is left inactive on this modality, so the enabled page shows the "not active"
        // notice.
        var modality = await AddAsync(new Modalities.Modality { Name = "CT Scanner", IsScheduleActive = false });

        var client = await factory.SignInAsync("admin");
        // This is the host's own configuration object. Values set on it take effect for the next
        // request and stay set, with the flag left true for later tests.
        var configuration = factory.Services.GetRequiredService<Microsoft.Extensions.Configuration.IConfiguration>();

        configuration["Features:ModalityScheduling.Enable"] = "false";
        var off = await client.GetAsync($"/Modality/{modality.Id}/Schedule");
        configuration["Features:ModalityScheduling.Enable"] = "true";
        var on = await client.GetStringAsync($"/Modality/{modality.Id}/Schedule");
        // An id that matches no modality still gives 200, and the page shows the ModalityName from
        // the query instead.
        var unknown = await client.GetAsync($"/Modality/{Guid.NewGuid()}/Schedule?ModalityName=Old%20Scanner");

        Assert.Equal(HttpStatusCode.Redirect, off.StatusCode);
        Assert.Equal("/Modality", off.Headers.Location!.OriginalString);
        Assert.Contains("CT Scanner", on);
        Assert.Contains("Scheduling is not active for this modality.", on);
        Assert.Equal(HttpStatusCode.OK, unknown.StatusCode);
        Assert.Contains("Old Scanner", await unknown.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Performer_schedule_saved_by_its_dialog_is_listed_and_loaded_for_edit()
    {
        var client = await factory.SignInAsync("admin");
        var modality = await AddAsync(new Modalities.Modality { Name = "MRI" });
        var performer = await AddAsync(new Performer { Name = "Dr. Hana" });

        // The schedule is posted as JSON. Day 2 is expected to show as Tuesday in the dialog, and
        // the end time "12:30" comes back as "12:30:00".
        var saved = await client.PostAsync("/api/app/modality-performer-schedule", new StringContent(
            $"{{\"modalityId\":\"{modality.Id}\",\"performingPhysicianId\":\"{performer.Id}\",\"day\":2,\"start\":\"08:00\",\"end\":\"12:30\",\"maxCapacityPerDay\":7}}",
            System.Text.Encoding.UTF8, "application/json"));
        // The modality is new, so exactly one schedule is listed, and Single throws otherwise.
        var listed = JObject.Parse(await client.GetStringAsync($"/api/app/modality-performer-schedule?modalityId={modality.Id}"))["items"]!.Single();
        var dialog = await client.GetStringAsync($"/ModalitySchedule/PerformerModal?ModalityId={modality.Id}&Id={listed["id"]}");

        Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
        Assert.Equal(("Dr. Hana", "12:30:00"), ((string)listed["performerName"], (string)listed["end"]));
        Assert.Contains($"<option value=\"{performer.Id}\" selected>Dr. Hana</option>", dialog);
        Assert.Contains("<option value=\"2\" selected>Tuesday</option>", dialog);
        Assert.Contains("value=\"08:00\"", dialog);
    }

    [Fact]
    public async Task Performer_upload_refuses_a_missing_or_wrong_file_and_imports_a_spreadsheet_in_a_job()
    {
        var client = await factory.SignInAsync("admin");
        var modality = await AddAsync(new Modalities.Modality { Name = "X-Ray" });
        var performer = await AddAsync(new Performer { Name = "Dr. Omar" });
        var upload = $"/ModalitySchedule/PerformerUpload?modalityId={modality.Id}";
        var fields = new Dictionary<string, string> { ["ModalityId"] = modality.Id.ToString() };

        // A null stream and name send no file part. The refusal is a redirect, and its notice
        // shows on the next page load, so /Masterdata is fetched right after each post.
        var noFile = await MasterdataFactory.PostFileAsync(client, upload, null, null, fields);
        var noFileNotice = await client.GetStringAsync("/Masterdata");
        // A .txt file is refused by the same redirect, this time with the OnlyExcelFile notice.
        var wrongType = await MasterdataFactory.PostFileAsync(client, upload, new MemoryStream([1, 2, 3]), "schedule.txt", fields);
        var wrongTypeNotice = await client.GetStringAsync("/Masterdata");
        // A valid sheet gives 202 Accepted at once, with a job id in the JSON body. The rows
        // appear only after the job has run.
        var accepted = await MasterdataFactory.PostFileAsync(client, upload, Sheet(
            new { PerformingPhysicianId = performer.Id, Day = 1, Start = TimeSpan.FromHours(8), End = TimeSpan.FromHours(11), MaxCapacityPerDay = 5 },
            new { PerformingPhysicianId = performer.Id, Day = 3, Start = TimeSpan.FromHours(13), End = TimeSpan.FromHours(15), MaxCapacityPerDay = 2 }), "schedule.xlsx", fields);
        var imported = await WaitForAsync(db => db.ModalityPerformerSchedules.Where(s => s.ModalityId == modality.Id).OrderBy(s => s.Day).ToListAsync(), 2);

        Assert.Equal(HttpStatusCode.Redirect, noFile.StatusCode);
        Assert.Contains("File is required.", noFileNotice);
        Assert.Equal(HttpStatusCode.Redirect, wrongType.StatusCode);
        Assert.Contains("OnlyExcelFile", wrongTypeNotice);
        Assert.Equal(HttpStatusCode.Accepted, accepted.StatusCode);
        Assert.False(string.IsNullOrEmpty((string)JObject.Parse(await accepted.Content.ReadAsStringAsync())["id"]));
        // Day is cast to int so that the tuples compare with the expected values.
        Assert.Equal([(1, TimeSpan.FromHours(8), 5), (3, TimeSpan.FromHours(13), 2)], imported.Select(s => ((int)s.Day, s.Start, s.MaxCapacityPerDay)));
    }

    [Fact]
    public async Task Procedure_modality_service_and_service_uploads_store_their_rows()
    {
        var client = await factory.SignInAsync("admin");
        var modality = await AddAsync(new Modalities.Modality { Name = "Ultrasound" });
        var serviceId = Guid.NewGuid();

        // The service sheet is uploaded first. The modality-service and procedure sheets refer to
        // it by serviceId, and its name comes back as serviceName in the procedure list.
        await MasterdataFactory.PostFileAsync(client, "/Service/Upload/Upload", Sheet(new { Id = serviceId, Name = "Abdominal scan" }), "services.xlsx", []);
        await MasterdataFactory.PostFileAsync(client, "/ModalityService/Upload", Sheet(new { ModalityId = modality.Id, ServiceId = serviceId, ServiceName = "Abdominal scan" }), "services.xlsx", []);
        await MasterdataFactory.PostFileAsync(client, $"/ModalitySchedule/ProcedureUpload?ModalityId={modality.Id}",
            Sheet(new { ServiceId = serviceId, Day = 4, Start = TimeSpan.FromHours(9), End = TimeSpan.FromHours(10), MaxCapacityPerDay = 8 }), "procedures.xlsx", []);
        var procedures = JObject.Parse(await client.GetStringAsync($"/api/app/modality-procedure-schedule?modalityId={modality.Id}"))["items"]!;
        // The procedure dialog for a new entry offers the modality's services as options, with
        // none selected.
        var procedureDialog = await client.GetStringAsync($"/ModalitySchedule/ProcedureModal?ModalityId={modality.Id}");

        Assert.Equal(("Abdominal scan", 4, 8), ((string)procedures.Single()["serviceName"], (int)procedures.Single()["day"], (int)procedures.Single()["maxCapacityPerDay"]));
        Assert.Contains($"<option value=\"{serviceId}\">Abdominal scan</option>", procedureDialog);
    }

    [Fact]
    public async Task Service_and_modality_service_sheets_uploaded_again_update_the_rows_they_name_and_add_the_others()
    {
        var client = await factory.SignInAsync("admin");
        var modality = await AddAsync(new Modalities.Modality { Name = "X-ray" });
        // Both passes reuse these ids by position. In the second pass, ids[0] and ids[1] name
        // existing rows and ids[2] is new.
        Guid[] ids = [Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()];
        var answers = new List<HttpStatusCode>();

        // The first pass uploads Chest and Knee. The second renames Knee to "Knee, both sides" and
        // adds Hand, which must leave three rows, not four.
        foreach (var names in new[] { new[] { "Chest", "Knee" }, ["Chest", "Knee, both sides", "Hand"] })
        {
            var rows = names.Select((name, index) => (Id: ids[index], Name: name)).ToList();
            answers.Add((await MasterdataFactory.PostFileAsync(client, "/Service/Upload/Upload",
                Sheet(rows.Select(row => (object)new { row.Id, row.Name }).ToArray()), "services.xlsx", [])).StatusCode);
            answers.Add((await MasterdataFactory.PostFileAsync(client, "/ModalityService/Upload",
                Sheet(rows.Select(row => (object)new { ModalityId = modality.Id, ServiceId = row.Id, ServiceName = row.Name }).ToArray()), "services.xlsx", [])).StatusCode);
        }
        var services = await factory.WithServiceAsync<MasterdataDbContext, List<string>>(db =>
            db.Set<Modalities.Service>().Where(service => ids.Contains(service.Id)).OrderBy(service => service.Name).Select(service => service.Name).ToListAsync());
        var modalityServices = JObject.Parse(await client.GetStringAsync($"/api/app/modality-service?modalityId={modality.Id}"))["items"]!;

        Assert.All(answers, answer => Assert.Equal(HttpStatusCode.OK, answer));
        // Sorted by name: Knee's row now carries its new name, and no separate Knee row remains.
        Assert.Equal(["Chest", "Hand", "Knee, both sides"], services);
        Assert.Equal(["Chest", "Hand", "Knee, both sides"], modalityServices.Select(service => (string)service["serviceName"]));
    }

    /// <summary>
    /// The position is reset to 0 after SaveAs has written the workbook, so that the upload reads
    /// it from the start and not from the end.
    /// </summary>
    private static MemoryStream Sheet(params object[] rows)
    {
        var stream = new MemoryStream();
        stream.SaveAs(rows);
        stream.Position = 0;
        return stream;
    }

    private Task<T> AddAsync<T>(T entity) where T : Entity =>
        factory.WithServiceAsync<MasterdataDbContext, T>(async db =>
        {
            db.Add(entity);
            await db.SaveChangesAsync();
            return entity;
        });

    /// <summary>Waits for a background job to have stored the expected number of rows.</summary>
    private async Task<List<T>> WaitForAsync<T>(Func<MasterdataDbContext, Task<List<T>>> query, int count)
    {
        // Polls every 100 ms, up to 101 queries (about 10 seconds). When time runs out it returns
        // whatever rows exist, so the caller's assertion shows any shortfall instead of a timeout.
        for (var attempt = 0; ; attempt++)
        {
            var rows = await factory.WithServiceAsync(query);
            if (rows.Count >= count || attempt == 100)
            {
                return rows;
            }
            await Task.Delay(100);
        }
    }
}
