using AutoMapper;
using Melteria.Masterdata.CallCenter;

namespace Melteria.Masterdata;

public class MasterdataApplicationAutoMapperProfile : Profile
{
    public MasterdataApplicationAutoMapperProfile()
    {
        CreateMap<CallReason, CallReasonDto>();
        CreateMap<CreateUpdateCallReasonDto, CallReason>(MemberList.Source);
        CreateMap<CallType, CallTypeDto>();
        CreateMap<CreateUpdateCallTypeDto, CallType>(MemberList.Source);
        CreateMap<CallSubReason, CallSubReasonDto>();
        CreateMap<CreateUpdateCallSubReasonDto, CallSubReason>(MemberList.Source);
        CreateMap<CallSubType, CallSubTypeDto>();
        CreateMap<CreateUpdateCallSubTypeDto, CallSubType>(MemberList.Source);
    }
}
