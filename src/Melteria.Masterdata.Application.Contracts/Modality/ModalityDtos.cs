/*
 * Declares modalities and the weekly schedules attached to them. Performer and procedure schedules
 * share ModalityScheduleDto, which fixes a day, a time window and a daily capacity. Each adds the
 * performer or service it books, together with that record's name. Their services list by modality
 * through the shared ModalityScheduleGetListDto, export with the same filter, and take an uploaded
 * file for one modality. The performer service also offers its performers as SelectTwoDto options.
 * Modality services and services can likewise be loaded from an uploaded file.
 */
using Melteria.Masterdata.Modality;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace Melteria.Masterdata.Modality
{
    public interface IModalityAppService : IApplicationService
    {
        Task<ActionResult<ModalityDto>> GetAsync(Guid id);
    }

    public class ModalityDto : EntityDto<Guid>
    {
        public string Name { get; set; }
        public bool IsScheduleActive { get; set; }
    }

    /// <summary>A weekly slot of a modality: the day (0 is Sunday, 6 is Saturday), its hours and how
    /// many it takes a day.</summary>
    public abstract class ModalityScheduleDto : EntityDto<Guid>
    {
        public Guid ModalityId { get; set; }
        public byte Day { get; set; }
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
        public int MaxCapacityPerDay { get; set; }
    }
}

namespace Melteria.Masterdata.PagedResultToSelectTwo
{
    /// <summary>One option of a select list: the record's id and its shown text.</summary>
    public class SelectTwoDto
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
    }
}

namespace Melteria.Masterdata.ModalityPerformerSchedule
{
    /// <summary>
    /// Reads, lists, exports and edits performer schedules; reads return ActionResult&lt;T&gt;, so
    /// a read may carry an HTTP result instead of a DTO.
    /// </summary>
    public interface IModalityPerformerScheduleAppService : IApplicationService
    {
        Task<ActionResult<ModalityPerformerScheduleDto>> GetAsync(Guid id);
        Task<PagedResultDto<ModalityPerformerScheduleDto>> GetListAsync(ModalityScheduleGetListDto input);
        Task<ModalityPerformerScheduleDto> CreateAsync(ModalityPerformerScheduleDto input);
        Task<ModalityPerformerScheduleDto> UpdateAsync(Guid id, ModalityPerformerScheduleDto input);
        Task DeleteAsync(Guid id);
        Task<IRemoteStreamContent> GetExportAsync(ModalityScheduleGetListDto input);
        /// <summary>
        /// Takes no filter or paging input and returns performers as id and text pairs for a select
        /// list.
        /// </summary>
        Task<ActionResult<List<SelectTwoDto>>> GetPerformerSelectTwoListAsync();
        /// <summary>
        /// Loads schedules for the given modality from an uploaded file, which arrives as
        /// IRemoteStreamContent, a stream with a file name and content type.
        /// </summary>
        Task UploadAsync(Guid modalityId, IRemoteStreamContent file);
    }

    /// <summary>
    /// One filter for both schedule kinds: the paging and sorting fields plus the modality whose
    /// schedules are listed.
    /// </summary>
    public class ModalityScheduleGetListDto : PagedAndSortedResultRequestDto
    {
        public Guid ModalityId { get; set; }
    }

    /// <summary>
    /// Schedule slot booked by a performing physician; PerformerName is that physician's shown
    /// name.
    /// </summary>
    public class ModalityPerformerScheduleDto : ModalityScheduleDto
    {
        public Guid PerformingPhysicianId { get; set; }
        public string PerformerName { get; set; }
    }
}

namespace Melteria.Masterdata.ModalityProcedureSchedule
{
    using Melteria.Masterdata.ModalityPerformerSchedule;

    public interface IModalityProcedureScheduleAppService : IApplicationService
    {
        Task<ActionResult<ModalityProcedureScheduleDto>> GetAsync(Guid id);
        Task<PagedResultDto<ModalityProcedureScheduleDto>> GetListAsync(ModalityScheduleGetListDto input);
        Task<ModalityProcedureScheduleDto> CreateAsync(ModalityProcedureScheduleDto input);
        Task<ModalityProcedureScheduleDto> UpdateAsync(Guid id, ModalityProcedureScheduleDto input);
        Task DeleteAsync(Guid id);
        Task<IRemoteStreamContent> GetExportAsync(ModalityScheduleGetListDto input);
        Task UploadAsync(Guid modalityId, IRemoteStreamContent file);
    }

    /// <summary>
    /// Schedule slot for one service; ServiceName is that service's shown name.
    /// </summary>
    public class ModalityProcedureScheduleDto : ModalityScheduleDto
    {
        public Guid ServiceId { get; set; }
        public string ServiceName { get; set; }
    }
}

namespace Melteria.Masterdata.ModalityService
{
    public interface IModalityServiceAppService : IApplicationService
    {
        /// <summary>
        /// The paged list is wrapped in ActionResult, so its Value is null when an HTTP result is
        /// returned instead.
        /// </summary>
        Task<ActionResult<PagedResultDto<ModalityServiceDto>>> GetListAsync(ModalityServiceGetListDto input);
        /// <summary>
        /// Unlike the schedule uploads, this upload takes no modality id.
        /// </summary>
        Task UploadAsync(IRemoteStreamContent file);
    }

    public class ModalityServiceGetListDto : PagedAndSortedResultRequestDto
    {
        public Guid ModalityId { get; set; }
    }

    public class ModalityServiceDto : EntityDto<Guid>
    {
        public Guid ModalityId { get; set; }
        public Guid ServiceId { get; set; }
        public string ServiceName { get; set; }
    }
}

namespace Melteria.Masterdata.Service
{
    /// <summary>
    /// The only call on services is a file upload; ServiceDto has just the name.
    /// </summary>
    public interface IServiceServiceAppService : IApplicationService
    {
        Task UploadAsync(IRemoteStreamContent file);
    }

    public class ServiceDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}
