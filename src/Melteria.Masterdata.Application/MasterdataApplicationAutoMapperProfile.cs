using AutoMapper;

namespace Melteria.Masterdata;

public class MasterdataApplicationAutoMapperProfile : Profile
{
    public MasterdataApplicationAutoMapperProfile()
    {
    }
}
