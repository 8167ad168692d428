using AutoMapper;
using Melteria.Masterdata.Provider;
using Melteria.Masterdata.Web.Pages.Provider.Edit;

namespace Melteria.Masterdata.Web;

/// <summary>
/// Found by AddMaps in MasterdataWebModule with validation on.
/// </summary>
public class MasterdataWebAutoMapperProfile : Profile
{
    public MasterdataWebAutoMapperProfile()
    {
        // The drop-down lists are filled by the page itself.
        CreateMap<ProviderDto, ProviderEditViewModel>()
            .ForMember(model => model.PaymentTypes, options => options.Ignore())
            .ForMember(model => model.ListOfResponsibleSales, options => options.Ignore())
            .ForMember(model => model.CitiesList, options => options.Ignore())
            .ForMember(model => model.DocumentTypes, options => options.Ignore())
            .ForMember(model => model.DropDownDto, options => options.Ignore());
    }
}
