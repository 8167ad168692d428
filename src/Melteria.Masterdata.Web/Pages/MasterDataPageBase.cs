using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Melteria.Masterdata.Web.Pages;

/// <summary>Base of the coverage plan pages' views.</summary>
public abstract class MasterDataPageBase : Page
{
}
