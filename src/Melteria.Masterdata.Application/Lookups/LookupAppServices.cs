/*
 * Defines the lookup entities kept in MasterdataDbContext and one policy-guarded service per
 * lookup. Each service inherits create and update from MasterdataCrudAppService and gets its
 * single-item read from GetDtoAsync. The mapping profile decides how each DTO becomes an entity.
 * Region takes CreateUpdateRegionDto as input, while the others take their own DTO. State also
 * offers a filtered and paged list, a delete that needs a second policy, and an xlsx export that
 * shares the list's filter.
 */
using Melteria.Masterdata.CancelReason;
using Melteria.Masterdata.DiscountReason;
using Melteria.Masterdata.RefundReason;
using Melteria.Masterdata.Region;
using Melteria.Masterdata.ServiceGroup;
using Melteria.Masterdata.ServiceType;
using Melteria.Masterdata.State;
using Melteria.Masterdata.Title;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;
using Volo.Abp.ObjectMapping;

namespace Melteria.Masterdata.Lookups;

/// <summary>
/// For these Name-only lookups, the DTO is also the create and update input, mapped through
/// MapLookup.
/// </summary>
public class CancelReason : Entity
{
    public string Name { get; set; }
}

public class DiscountReason : Entity
{
    public string Name { get; set; }
}

public class RefundReason : Entity
{
    public string Name { get; set; }
}

public class ServiceGroup : Entity
{
    public string Name { get; set; }
}

public class ServiceType : Entity
{
    public string Name { get; set; }
}

public class Title : Entity
{
    public string Name { get; set; }
}

/// <summary>
/// A state belongs to one country, and StateAppService only ever lists the states of the requested
/// CountryId.
/// </summary>
public class State : Entity
{
    public Guid CountryId { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Region has its own input DTO, mapped with MemberList.Source rather than through MapLookup.
/// </summary>
public class Region : Entity
{
    public Guid CityId { get; set; }
    public string RegionName { get; set; }
}

/// <summary>
/// The class policy guards every call, including the inherited CreateAsync and UpdateAsync.
/// </summary>
[Authorize("Masterdata.CancelReason")]
public class CancelReasonAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<CancelReason, CancelReasonDto, CancelReasonDto>(dbContext, objectMapper), ICancelReasonAppService
{
    /// <summary>
    /// An unknown id throws KeyNotFoundException from GetEntityAsync instead of returning null.
    /// </summary>
    public Task<CancelReasonDto> GetAsync(Guid id) => GetDtoAsync(id);
}

[Authorize("Masterdata.DiscountReason")]
public class DiscountReasonAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<DiscountReason, DiscountReasonDto, DiscountReasonDto>(dbContext, objectMapper), IDiscountReasonAppService
{
    public Task<DiscountReasonDto> GetAsync(Guid id) => GetDtoAsync(id);
}

[Authorize("Masterdata.RefundReason")]
public class RefundReasonAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<RefundReason, RefundReasonDto, RefundReasonDto>(dbContext, objectMapper), IRefundReasonAppService
{
    public Task<RefundReasonDto> GetAsync(Guid id) => GetDtoAsync(id);
}

[Authorize("Masterdata.ServiceGroup")]
public class ServiceGroupAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<ServiceGroup, ServiceGroupDto, ServiceGroupDto>(dbContext, objectMapper), IServiceGroupAppService
{
    /// <summary>
    /// The ActionResult wrapper does not turn a missing id into a 404, because GetEntityAsync
    /// throws before any result is built.
    /// </summary>
    public async Task<ActionResult<ServiceGroupDto>> GetAsync(Guid id) => await GetDtoAsync(id);
}

[Authorize("Masterdata.ServiceType")]
public class ServiceTypeAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<ServiceType, ServiceTypeDto, ServiceTypeDto>(dbContext, objectMapper), IServiceTypeAppService
{
    public async Task<ActionResult<ServiceTypeDto>> GetAsync(Guid id) => await GetDtoAsync(id);
}

[Authorize("Masterdata.Title")]
public class TitleAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<Title, TitleDto, TitleDto>(dbContext, objectMapper), ITitleAppService
{
    public async Task<ActionResult<TitleDto>> GetAsync(Guid id) => await GetDtoAsync(id);
}

[Authorize("Masterdata.State")]
public class StateAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<State, StateDto, StateDto>(dbContext, objectMapper), IStateAppService
{
    public async Task<ActionResult<StateDto>> GetAsync(Guid id) => await GetDtoAsync(id);

    public async Task<PagedResultDto<StateDto>> GetListAsync(StateGetListDto input)
    {
        var query = Filter(input);
        // Rows are paged in name order, and the total is counted on the unpaged filter. For
        // example, 45 matching states with SkipCount 40 and MaxResultCount 20 give 5 items and a
        // TotalCount of 45.
        var states = await query.OrderBy(state => state.Name).Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync();
        return new PagedResultDto<StateDto>
        {
            TotalCount = await query.CountAsync(),
            Items = ObjectMapper.Map<List<State>, List<StateDto>>(states)
        };
    }

    /// <summary>
    /// Deleting needs this policy in addition to the class's Masterdata.State, since both
    /// attributes apply.
    /// </summary>
    [Authorize("Masterdata.State.Delete")]
    public Task DeleteAsync(Guid id) => DeleteEntityAsync(id);

    /// <summary>The states the list shows, with no paging, as an xlsx file.</summary>
    public async Task<IRemoteStreamContent> GetExportAsync(StateGetListDto input) => await Spreadsheet.WriteAsync(
        await Filter(input).OrderBy(state => state.Name).Select(state => new { state.Name }).ToListAsync(), "States.xlsx");

    /// <summary>
    /// The list and the export both use this filter, so they show the same rows. A null or empty
    /// Name keeps every state of the country; otherwise only names containing it match. CountryId
    /// is always compared, so a default Guid matches only states stored with that value.
    /// </summary>
    private IQueryable<State> Filter(StateGetListDto input) => DbContext.Set<State>()
        .Where(state => state.CountryId == input.CountryId)
        .Where(state => string.IsNullOrEmpty(input.Name) || state.Name.Contains(input.Name));
}

[Authorize("Masterdata.Region")]
public class RegionAppService(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataCrudAppService<Region, RegionDto, CreateUpdateRegionDto>(dbContext, objectMapper), IRegionAppService
{
    public Task<RegionDto> GetAsync(Guid id) => GetDtoAsync(id);
}
