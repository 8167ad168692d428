using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Melteria.Masterdata.CancelReason
{
    public interface ICancelReasonAppService : IApplicationService
    {
        Task<CancelReasonDto> GetAsync(Guid id);
    }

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
        Task<ActionResult<ServiceGroupDto>> GetAsync(Guid id);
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
    }

    public class TitleDto : EntityDto<Guid>
    {
        public string Name { get; set; }
    }
}
