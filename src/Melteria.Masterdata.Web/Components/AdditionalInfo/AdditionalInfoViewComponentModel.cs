/*
 * Carries the lists an additional-info view renders (all info types, required info types and
 * existing entries) plus a flag for adding entries.
 */
using System.Collections.Generic;
namespace Melteria.Masterdata.Web.Components.AdditionalInfo;

public class AdditionalInfoViewComponentModel
{

    public List<AdditionalInfoTypeViewModel> AdditionalInfoTypesViewModel { get; set; }

    public List<AdditionalInfoTypeViewModel> AdditionalInfoRequiredTypesViewModel { get; set; }

    public List<AdditionalInfoViewModel> AdditionalInfoListViewModel { get; set; }

    public bool AddAdditionalInfo { get; set; }

}
