/*
 * Declares six name-only lookups: cancel, discount and refund reasons, service groups, service
 * types and titles. Each has a service that reads, creates and updates one record by id, using the
 * same DTO for input and output. On update the id comes as its own argument, beside the DTO's own
 * Id. The service group, service type and title reads return ActionResult<T>, so an implementation
 * can answer with either a DTO or an HTTP result such as not found.
 */
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Melteria.Masterdata.CancelReason
{
    public interface ICancelReasonAppService : IApplicationService
    {
        Task<CancelReasonDto> GetAsync(Guid id);
        Task<CancelReasonDto> CreateAsync(CancelReasonDto input);
        Task<CancelReasonDto> UpdateAsync(Guid id, CancelReasonDto input);
    }

    /// <summary>
    /// EntityDto&lt;Guid&gt; supplies the Id; Name is the only other field, as in the five lookups
    /// below.
    /// </summary>
    public class CancelReasonDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.DiscountReason
{
    public interface IDiscountReasonAppService : IApplicationService
    {
        Task<DiscountReasonDto> GetAsync(Guid id);
        Task<DiscountReasonDto> CreateAsync(DiscountReasonDto input);
        Task<DiscountReasonDto> UpdateAsync(Guid id, DiscountReasonDto input);
    }

    public class DiscountReasonDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.RefundReason
{
    public interface IRefundReasonAppService : IApplicationService
    {
        Task<RefundReasonDto> GetAsync(Guid id);
        Task<RefundReasonDto> CreateAsync(RefundReasonDto input);
        Task<RefundReasonDto> UpdateAsync(Guid id, RefundReasonDto input);
    }

    public class RefundReasonDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.ServiceGroup
{
    public interface IServiceGroupAppService : IApplicationService
    {
        /// <summary>
        /// ActionResult&lt;T&gt; converts implicitly from a ServiceGroupDto or from any
        /// ActionResult, so callers must check Value before using the DTO.
        /// </summary>
        Task<ActionResult<ServiceGroupDto>> GetAsync(Guid id);
        Task<ServiceGroupDto> CreateAsync(ServiceGroupDto input);
        Task<ServiceGroupDto> UpdateAsync(Guid id, ServiceGroupDto input);
    }

    public class ServiceGroupDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.ServiceType
{
    public interface IServiceTypeAppService : IApplicationService
    {
        Task<ActionResult<ServiceTypeDto>> GetAsync(Guid id);
        Task<ServiceTypeDto> CreateAsync(ServiceTypeDto input);
        Task<ServiceTypeDto> UpdateAsync(Guid id, ServiceTypeDto input);
    }

    public class ServiceTypeDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.Title
{
    public interface ITitleAppService : IApplicationService
    {
        Task<ActionResult<TitleDto>> GetAsync(Guid id);
        Task<TitleDto> CreateAsync(TitleDto input);
        Task<TitleDto> UpdateAsync(Guid id, TitleDto input);
    }

    public class TitleDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}
