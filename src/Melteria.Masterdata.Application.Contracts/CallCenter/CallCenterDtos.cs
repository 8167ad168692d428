/*
 * Defines the contracts for four call-center lookups: call reasons, call types, and sub-reasons
 * and sub-types that each point to a parent. Every service reads, creates and updates one record
 * by id. Reads return a DTO that carries the id, while create and update take an input DTO without
 * one, and update gets the id as a separate argument. The sub-level DTOs inherit Text and Comment
 * from the reason DTOs and add the parent's id, and the read side also adds the parent's text.
 */
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Melteria.Masterdata.CallCenter;

public interface ICallReasonAppService : IApplicationService
{
    Task<CallReasonDto> GetAsync(Guid id);
    Task<CallReasonDto> CreateAsync(CreateUpdateCallReasonDto input);
    Task<CallReasonDto> UpdateAsync(Guid id, CreateUpdateCallReasonDto input);
}

public interface ICallTypeAppService : IApplicationService
{
    Task<CallTypeDto> GetAsync(Guid id);
    Task<CallTypeDto> CreateAsync(CreateUpdateCallTypeDto input);
    Task<CallTypeDto> UpdateAsync(Guid id, CreateUpdateCallTypeDto input);
}

public interface ICallSubReasonAppService : IApplicationService
{
    Task<CallSubReasonDto> GetAsync(Guid id);
    Task<CallSubReasonDto> CreateAsync(CreateUpdateCallSubReasonDto input);
    Task<CallSubReasonDto> UpdateAsync(Guid id, CreateUpdateCallSubReasonDto input);
}

public interface ICallSubTypeAppService : IApplicationService
{
    Task<CallSubTypeDto> GetAsync(Guid id);
    Task<CallSubTypeDto> CreateAsync(CreateUpdateCallSubTypeDto input);
    Task<CallSubTypeDto> UpdateAsync(Guid id, CreateUpdateCallSubTypeDto input);
}

public class CallReasonDto : EntityDto<Guid>
{
    public string Text { get; set; }
    public string Comment { get; set; }
}

public class CreateUpdateCallReasonDto
{
    public string Text { get; set; }
    public string Comment { get; set; }
}

public class CallTypeDto : CallReasonDto
{
}

public class CreateUpdateCallTypeDto : CreateUpdateCallReasonDto
{
}

/// <summary>
/// Adds the parent reason's id and its text to the inherited Text and Comment.
/// </summary>
public class CallSubReasonDto : CallReasonDto
{
    public Guid CallReasonId { get; set; }
    public string CallReasonText { get; set; }
}

public class CreateUpdateCallSubReasonDto : CreateUpdateCallReasonDto
{
    public Guid CallReasonId { get; set; }
}

public class CallSubTypeDto : CallReasonDto
{
    public Guid CallTypeId { get; set; }
    public string CallTypeText { get; set; }
}

public class CreateUpdateCallSubTypeDto : CreateUpdateCallReasonDto
{
    public Guid CallTypeId { get; set; }
}
