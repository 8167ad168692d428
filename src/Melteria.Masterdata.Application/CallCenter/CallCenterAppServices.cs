/*
 * Defines the call-center entities and their application services. Sub-reasons and sub-types carry
 * their parent's id and a navigation to the parent. Each service passes the context and object
 * mapper to MasterdataCrudAppService and exposes GetAsync through its GetDtoAsync, while create
 * and update come from that base type. Every service requires the permission named in its
 * Authorize attribute.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.ObjectMapping;

namespace Melteria.Masterdata.CallCenter;

public class CallReason : Entity
{
    public string Text { get; set; }
    public string Comment { get; set; }
}

public class CallType : Entity
{
    public string Text { get; set; }
    public string Comment { get; set; }
}

public class CallSubReason : Entity
{
    /// <summary>
    /// Foreign key of the parent reason; CallReason is its navigation.
    /// </summary>
    public Guid CallReasonId { get; set; }
    public CallReason CallReason { get; set; }
    public string Text { get; set; }
    public string Comment { get; set; }
}

public class CallSubType : Entity
{
    public Guid CallTypeId { get; set; }
    public CallType CallType { get; set; }
    public string Text { get; set; }
    public string Comment { get; set; }
}

[Authorize("Masterdata.CallReason")]
public class CallReasonAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<CallReason, CallReasonDto, CreateUpdateCallReasonDto>(dbContext, objectMapper), ICallReasonAppService
{
    public Task<CallReasonDto> GetAsync(Guid id) => GetDtoAsync(id);
}

[Authorize("Masterdata.CallType")]
public class CallTypeAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<CallType, CallTypeDto, CreateUpdateCallTypeDto>(dbContext, objectMapper), ICallTypeAppService
{
    public Task<CallTypeDto> GetAsync(Guid id) => GetDtoAsync(id);
}

[Authorize("Masterdata.CallSubReason")]
public class CallSubReasonAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<CallSubReason, CallSubReasonDto, CreateUpdateCallSubReasonDto>(dbContext, objectMapper), ICallSubReasonAppService
{
    /// <summary>
    /// Include loads each sub-reason's CallReason in the same query, so queries built from this
    /// override have the parent's Text at hand.
    /// </summary>
    protected override IQueryable<CallSubReason> WithDetails() => DbContext.Set<CallSubReason>().Include(e => e.CallReason);

    public Task<CallSubReasonDto> GetAsync(Guid id) => GetDtoAsync(id);
}

[Authorize("Masterdata.CallSubType")]
public class CallSubTypeAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<CallSubType, CallSubTypeDto, CreateUpdateCallSubTypeDto>(dbContext, objectMapper), ICallSubTypeAppService
{
    /// <summary>
    /// As for sub-reasons, the parent CallType is loaded with each sub-type.
    /// </summary>
    protected override IQueryable<CallSubType> WithDetails() => DbContext.Set<CallSubType>().Include(e => e.CallType);

    public Task<CallSubTypeDto> GetAsync(Guid id) => GetDtoAsync(id);
}
