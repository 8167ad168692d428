using AutoMapper;

namespace Melteria.Masterdata.Web;

/// <summary>
/// Found by AddMaps in MasterdataWebModule with validation on; holds no maps yet.
/// </summary>
public class MasterdataWebAutoMapperProfile : Profile
{
    public MasterdataWebAutoMapperProfile()
    {
    }
}
