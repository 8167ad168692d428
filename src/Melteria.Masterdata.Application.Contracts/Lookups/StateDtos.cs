/*
 * Declares state and region lookups. States have full create, read, update and delete, plus a
 * paged list and an export that take the same filter, with the export coming back as a stream.
 * Regions are read, created and updated by id, and each belongs to a city.
 */
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace Melteria.Masterdata.State
{
    public interface IStateAppService : IApplicationService
    {
        Task<ActionResult<StateDto>> GetAsync(Guid id);
        Task<PagedResultDto<StateDto>> GetListAsync(StateGetListDto input);
        Task<StateDto> CreateAsync(StateDto input);
        Task<StateDto> UpdateAsync(Guid id, StateDto input);
        Task DeleteAsync(Guid id);
        Task<IRemoteStreamContent> GetExportAsync(StateGetListDto input);
    }

    /// <summary>
    /// PagedAndSortedResultRequestDto adds Sorting, SkipCount and MaxResultCount; CountryId is not
    /// nullable, so an unset filter arrives as Guid.Empty.
    /// </summary>
    public class StateGetListDto : PagedAndSortedResultRequestDto
    {
        public Guid CountryId { get; set; }
        public string Name { get; set; }
    }

    public class StateDto : EntityDto<Guid>
    {
        public Guid CountryId { get; set; }
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.Region
{
    public interface IRegionAppService : IApplicationService
    {
        Task<RegionDto> GetAsync(Guid id);
        Task<RegionDto> CreateAsync(CreateUpdateRegionDto input);
        Task<RegionDto> UpdateAsync(Guid id, CreateUpdateRegionDto input);
    }

    public class RegionDto : EntityDto<Guid>
    {
        public Guid CityId { get; set; }
        public string RegionName { get; set; }
    }

    public class CreateUpdateRegionDto
    {
        public Guid CityId { get; set; }
        public string RegionName { get; set; }
    }
}
