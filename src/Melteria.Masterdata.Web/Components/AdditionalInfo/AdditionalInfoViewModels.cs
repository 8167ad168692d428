/*
 * Declares two empty view models for the additional info components.
 */
namespace Melteria.Masterdata.Web.Components.AdditionalInfo;

public class AdditionalInfoTypeViewModel
{
}

public class AdditionalInfoViewModel
{
}
