/*
 * Registers every entity and DTO mapping that the module's services reach through ObjectMapper.
 * Reads map entity to DTO. Inputs map DTO to entity and leave the key and child collections alone,
 * so UpdateAsync, which maps onto the tracked entity, keeps them. The module validates these maps
 * at startup, so each map must account for every member on the side it checks.
 */
using AutoMapper;
using Melteria.Masterdata.CallCenter;

namespace Melteria.Masterdata;

public class MasterdataApplicationAutoMapperProfile : Profile
{
    public MasterdataApplicationAutoMapperProfile()
    {
        CreateMap<CallReason, CallReasonDto>();
        // MemberList.Source requires every input DTO member to have a target, while entity members
        // the DTO lacks may stay unset.
        CreateMap<CreateUpdateCallReasonDto, CallReason>(MemberList.Source);
        CreateMap<CallType, CallTypeDto>();
        CreateMap<CreateUpdateCallTypeDto, CallType>(MemberList.Source);
        CreateMap<CallSubReason, CallSubReasonDto>();
        CreateMap<CreateUpdateCallSubReasonDto, CallSubReason>(MemberList.Source);
        CreateMap<CallSubType, CallSubTypeDto>();
        CreateMap<CreateUpdateCallSubTypeDto, CallSubType>(MemberList.Source);
        // Lookups and simple schedule rows take their DTO as input too; MapLookup builds both
        // directions.
        MapLookup<Lookups.CancelReason, CancelReason.CancelReasonDto>();
        MapLookup<Lookups.DiscountReason, DiscountReason.DiscountReasonDto>();
        MapLookup<Lookups.RefundReason, RefundReason.RefundReasonDto>();
        MapLookup<Lookups.ServiceGroup, ServiceGroup.ServiceGroupDto>();
        MapLookup<Lookups.ServiceType, ServiceType.ServiceTypeDto>();
        MapLookup<Lookups.Title, Title.TitleDto>();
        MapLookup<Lookups.State, State.StateDto>();
        CreateMap<Lookups.Region, Region.RegionDto>();
        CreateMap<Region.CreateUpdateRegionDto, Lookups.Region>(MemberList.Source);
        CreateMap<Modalities.Modality, Modality.ModalityDto>();
        MapLookup<Modalities.ModalityService, ModalityService.ModalityServiceDto>();
        MapLookup<Modalities.ModalityPerformerSchedule, ModalityPerformerSchedule.ModalityPerformerScheduleDto>();
        MapLookup<Modalities.ModalityProcedureSchedule, ModalityProcedureSchedule.ModalityProcedureScheduleDto>();
        CreateMap<Providers.Provider, Provider.ProviderDto>();
        // MemberList.None turns validation off for this map. The Id and the branch, document and
        // note collections are never written from the DTO, so an update keeps the tracked
        // children.
        CreateMap<Provider.ProviderDto, Providers.Provider>(MemberList.None)
            .ForMember(provider => provider.Id, options => options.Ignore())
            .ForMember(provider => provider.Branches, options => options.Ignore())
            .ForMember(provider => provider.Documents, options => options.Ignore())
            .ForMember(provider => provider.Notes, options => options.Ignore());
        // A branch with a null CityId yields a City whose Id is Guid.Empty and whose Name is the
        // stored CityName.
        CreateMap<Providers.ProviderBranch, Provider.ProviderBranchDto>()
            .ForMember(branch => branch.City, options => options.MapFrom(branch => new Provider.LookupDto { Id = branch.CityId ?? Guid.Empty, Name = branch.CityName }));
        CreateMap<Provider.ProviderBranchDto, Providers.ProviderBranch>(MemberList.None)
            .ForMember(branch => branch.Id, options => options.Ignore())
            .ForMember(branch => branch.CityId, options => options.MapFrom(branch => branch.City.Id))
            .ForMember(branch => branch.CityName, options => options.MapFrom(branch => branch.City.Name));
        CreateMap<Providers.ProviderDocument, Provider.ProviderDocumentDto>();
        CreateMap<Providers.ProviderNote, Provider.ProviderNoteDto>()
            .ForMember(note => note.DateString, options => options.MapFrom(note => note.Date.ToString("yyyy-MM-dd")));
        CreateMap<Providers.ProviderExtraInput, Provider.ProviderExtraInputDto>();
        CreateMap<Providers.DDLOption, Provider.DDLOptionDto>();
        CreateMap<Providers.ProviderLookup, Provider.ProviderLookupDto>();
        MapLookup<Providers.AdditionalInfoType, AdditionalInfoType.AdditionalInfoTypeDto>();
    }

    /// <summary>A lookup's DTO is also its input; the input's Id never overwrites the entity's.</summary>
    private void MapLookup<TEntity, TDto>() where TEntity : Entity
    {
        CreateMap<TEntity, TDto>();
        // With Id left at its default on create, DbContext.Add lets EF Core generate the Guid key.
        CreateMap<TDto, TEntity>(MemberList.None).ForMember(entity => entity.Id, options => options.Ignore());
    }
}
