/*
 * Holds the modality entities and the services that manage them. ModalityAppService reads a single
 * modality. The generic ModalityScheduleAppService lists, exports, edits and imports the schedules
 * of one modality, for both performer and procedure schedules. Each concrete schedule service
 * overrides WithDetails to include its performer or service, and queries are ordered by Day, then
 * Start. Two further services import modality services and services from spreadsheets. Every
 * import reads the whole sheet, stages each row in the DbContext and saves once at the end.
 */
using Melteria.Masterdata.Modality;
using Melteria.Masterdata.ModalityPerformerSchedule;
using Melteria.Masterdata.ModalityProcedureSchedule;
using Melteria.Masterdata.ModalityService;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Melteria.Masterdata.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.ObjectMapping;

namespace Melteria.Masterdata.Modalities;

public class Modality : Entity
{
    public string Name { get; set; }
    public bool IsScheduleActive { get; set; }
}

/// <summary>A performing physician that a modality's schedule can name.</summary>
public class Performer : Entity
{
    public string Name { get; set; }
}

public class Service : Entity
{
    public string Name { get; set; }
}

public class ModalityService : Entity
{
    public Guid ModalityId { get; set; }
    public Guid ServiceId { get; set; }
    public string ServiceName { get; set; }
}

/// <summary>
/// Start and End are stored as ticks, so ordering by Day and then Start is numeric.
/// </summary>
public abstract class ModalitySchedule : Entity
{
    public Guid ModalityId { get; set; }
    public byte Day { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
    public int MaxCapacityPerDay { get; set; }
}

public class ModalityPerformerSchedule : ModalitySchedule
{
    public Guid PerformingPhysicianId { get; set; }
    /// <summary>
    /// The key is named PerformingPhysicianId rather than PerformerId, so the attribute is what
    /// links it to Performer.
    /// </summary>
    [ForeignKey(nameof(PerformingPhysicianId))]
    public Performer Performer { get; set; }
}

public class ModalityProcedureSchedule : ModalitySchedule
{
    /// <summary>
    /// ServiceId follows the naming convention for Service, so no attribute is needed.
    /// </summary>
    public Guid ServiceId { get; set; }
    public Service Service { get; set; }
}

[Authorize]
public class ModalityAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataAppService<Modality, ModalityDto>(dbContext, objectMapper), IModalityAppService
{
    /// <summary>
    /// Existence is checked first, so an unknown id returns a 404 result instead of the
    /// KeyNotFoundException that GetDtoAsync throws.
    /// </summary>
    public async Task<ActionResult<ModalityDto>> GetAsync(Guid id) =>
        await DbContext.Set<Modality>().AnyAsync(modality => modality.Id == id) ? await GetDtoAsync(id) : new NotFoundResult();
}

/// <summary>The list, edit, export and spreadsheet import of one kind of a modality's schedule.</summary>
public abstract class ModalityScheduleAppService<TEntity, TDto>(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<TEntity, TDto, TDto>(dbContext, objectMapper)
    where TEntity : ModalitySchedule
    where TDto : ModalityScheduleDto, new()
{
    /// <summary>
    /// Unlike ModalityAppService, an unknown id throws here.
    /// </summary>
    public async Task<ActionResult<TDto>> GetAsync(Guid id) => await GetDtoAsync(id);

    public async Task<PagedResultDto<TDto>> GetListAsync(ModalityScheduleGetListDto input)
    {
        // The count and the page share one ordered query. For example, 12 schedules with SkipCount
        // 10 and MaxResultCount 10 give 2 items and a TotalCount of 12.
        var schedules = OfModality(input.ModalityId);
        return new PagedResultDto<TDto>
        {
            TotalCount = await schedules.CountAsync(),
            Items = ObjectMapper.Map<List<TEntity>, List<TDto>>(await schedules.Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync())
        };
    }

    public Task DeleteAsync(Guid id) => DeleteEntityAsync(id);

    /// <summary>
    /// Exports every schedule of the modality without paging, in the same day and start order, with
    /// a file name taken from the entity type, such as ModalityPerformerSchedule.xlsx.
    /// </summary>
    public async Task<IRemoteStreamContent> GetExportAsync(ModalityScheduleGetListDto input) => await Spreadsheet.WriteAsync(
        ObjectMapper.Map<List<TEntity>, List<TDto>>(await OfModality(input.ModalityId).ToListAsync()), typeof(TEntity).Name + ".xlsx");

    /// <summary>Stores every row of the spreadsheet as a schedule of the modality.</summary>
    public async Task UploadAsync(Guid modalityId, IRemoteStreamContent file)
    {
        foreach (var row in await Spreadsheet.ReadAsync<TDto>(file))
        {
            // Any ModalityId read from the sheet is replaced by the target modality.
            row.ModalityId = modalityId;
            // A sheet keeps times as fractions of a day; whole seconds undo its rounding.
            row.Start = TimeSpan.FromSeconds(Math.Round(row.Start.TotalSeconds));
            // Math.Round rounds an exact half second to the even second. For example, 30599.9996
            // seconds becomes 30600, which is 08:30:00.
            row.End = TimeSpan.FromSeconds(Math.Round(row.End.TotalSeconds));
            // The mapping ignores the row's Id, so each row is added as a new schedule next to any
            // already stored.
            DbContext.Add(ObjectMapper.Map<TDto, TEntity>(row));
        }
        // There is a single save for the whole sheet, so an exception on any row before it leaves
        // nothing stored.
        await DbContext.SaveChangesAsync();
    }

    /// <summary>
    /// The fixed order keeps paging and export stable between calls.
    /// </summary>
    private IQueryable<TEntity> OfModality(Guid modalityId) =>
        WithDetails().Where(schedule => schedule.ModalityId == modalityId).OrderBy(schedule => schedule.Day).ThenBy(schedule => schedule.Start);
}

[Authorize("Masterdata.ModalityPerformerSchedule")]
public class ModalityPerformerScheduleAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : ModalityScheduleAppService<ModalityPerformerSchedule, ModalityPerformerScheduleDto>(dbContext, objectMapper), IModalityPerformerScheduleAppService
{
    /// <summary>
    /// Include fills Performer so the mapped DTOs can read from it; without it the navigation stays
    /// null.
    /// </summary>
    protected override IQueryable<ModalityPerformerSchedule> WithDetails() => DbContext.Set<ModalityPerformerSchedule>().Include(e => e.Performer);

    /// <summary>
    /// Returns all performers, unpaged and ordered by name, as id and text pairs.
    /// </summary>
    public async Task<ActionResult<List<SelectTwoDto>>> GetPerformerSelectTwoListAsync() => await DbContext.Set<Performer>()
        .OrderBy(performer => performer.Name)
        .Select(performer => new SelectTwoDto { Id = performer.Id, Text = performer.Name })
        .ToListAsync();
}

[Authorize("Masterdata.ModalityProcedureSchedule")]
public class ModalityProcedureScheduleAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : ModalityScheduleAppService<ModalityProcedureSchedule, ModalityProcedureScheduleDto>(dbContext, objectMapper), IModalityProcedureScheduleAppService
{
    protected override IQueryable<ModalityProcedureSchedule> WithDetails() => DbContext.Set<ModalityProcedureSchedule>().Include(e => e.Service);
}

[Authorize("Masterdata.ModalityService")]
public class ModalityServiceAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper) : ApplicationService, IModalityServiceAppService
{
    public async Task<ActionResult<PagedResultDto<ModalityServiceDto>>> GetListAsync(ModalityServiceGetListDto input)
    {
        // Ordered by ServiceName, so page boundaries are stable.
        var services = dbContext.Set<ModalityService>().Where(service => service.ModalityId == input.ModalityId).OrderBy(service => service.ServiceName);
        return new PagedResultDto<ModalityServiceDto>
        {
            TotalCount = await services.CountAsync(),
            Items = objectMapper.Map<List<ModalityService>, List<ModalityServiceDto>>(await services.Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync())
        };
    }

    /// <summary>Stores every row: a stored service of the row's modality under its ServiceId gets the row's name, the others are added.</summary>
    public async Task UploadAsync(IRemoteStreamContent file)
    {
        // All stored modality services are loaded once, and each row is then matched in memory by
        // modality and service id.
        var stored = await dbContext.Set<ModalityService>().ToListAsync();
        foreach (var row in await Spreadsheet.ReadAsync<ModalityServiceDto>(file))
        {
            // New rows are also pushed into stored, so a pair repeated later in the sheet updates
            // that entity instead of adding a second one, and the last row's name wins.
            var service = stored.Find(service => service.ModalityId == row.ModalityId && service.ServiceId == row.ServiceId);
            if (service == null)
            {
                stored.Add(service = objectMapper.Map<ModalityServiceDto, ModalityService>(row));
                dbContext.Add(service);
            }
            service.ServiceName = row.ServiceName;
        }
        await dbContext.SaveChangesAsync();
    }
}

[Authorize("Masterdata.Service.Upload")]
public class ServiceServiceAppService(MasterdataDbContext dbContext) : ApplicationService, IServiceServiceAppService
{
    /// <summary>Stores every row: the stored service under the row's Id gets the row's name, the others are added, keeping the row's Id where it has one.</summary>
    public async Task UploadAsync(IRemoteStreamContent file)
    {
        foreach (var row in await Spreadsheet.ReadAsync<ServiceDto>(file))
        {
            // FindAsync looks in the change tracker first, so a row repeating an Id added earlier
            // in this sheet finds that entity before the save.
            var service = await dbContext.Set<Service>().FindAsync(row.Id);
            if (service == null)
            {
                // A row whose Id is Guid.Empty gets a key generated by EF Core when it is added.
                dbContext.Add(service = new Service { Id = row.Id });
            }
            service.Name = row.Name;
        }
        await dbContext.SaveChangesAsync();
    }
}
