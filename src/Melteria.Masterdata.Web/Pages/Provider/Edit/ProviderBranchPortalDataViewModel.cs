/*
 * Holds the data for one provider branch on the edit page: the provider and branch ids, the branch
 * name, a disabled flag and a list of portal user name and password pairs.
 */
using System;
using System.Collections.Generic;

namespace Melteria.Masterdata.Web.Pages.Provider.Edit;

public class ProviderBranchPortalDataViewModel
{
    public Guid ProviderId { get; set; }
    public Guid BranchId { get; set; }
    public string BranchName { get; set; }
    public List<BranchPortalDataViewModel> PortalData { get; set; }
    public bool Disabled { get; set; }
}

public class BranchPortalDataViewModel
{
    public string UserName { get; set; }
    public string Password { get; set; }
}
