/*
 * Adds one main-menu item per entry of a fixed page table. Each item has localized text, a URL
 * built from the page path, and an optional required permission.
 */
using System.Threading.Tasks;
using Melteria.Masterdata.Localization;
using Volo.Abp.UI.Navigation;

namespace Melteria.Masterdata.Web.Menus;

/// <summary>
/// Adds the module's list pages to the main menu, each shown only to users granted its page's policy.
/// </summary>
public class MasterdataMenuContributor : IMenuContributor
{
    /// <summary>
    /// Each entry holds the page path, the localization key and the permission. The path forms both
    /// the item name and the URL; for example, CallCenter/CallReasons gives
    /// Masterdata.CallCenter/CallReasons and ~/CallCenter/CallReasons. A null permission shows the
    /// item to every user.
    /// </summary>
    private static readonly (string Page, string Text, string Permission)[] Pages =
    [
        ("Masterdata", "Masterdata", null),
        ("AdditionalInfoType", "AdditionalInfoTypes", MasterdataPermissions.AdditionalInfoType.Default),
        ("CallCenter/CallReasons", "CallReasons", "Masterdata.CallReason"),
        ("CallCenter/CallTypes", "CallTypes", "Masterdata.CallType"),
        ("CancelReason", "CancelReasons", "Masterdata.CancelReason"),
        ("Category", "Categories", "Masterdata.Category"),
        ("Classification", "Classifications", "Masterdata.Classification"),
        ("Country", "Countries", "Masterdata.Country"),
        ("Currency", "Currencies", MasterdataPermissions.Currency.Default),
        ("DiscountReason", "DiscountReasons", MasterdataPermissions.DiscountReason.Default),
        ("IdentityType", "IdentityTypes", MasterdataPermissions.IdentityType.Default),
        ("MainPriceList", "MainPriceLists", MasterdataPermissions.MainPriceList.Default),
        ("Nationality", "Nationalities", "Masterdata.Nationality"),
        ("Provider", "Providers", "Masterdata.Provider"),
        ("ProviderCategory", "ProviderCategories", "Masterdata.ProviderCategory"),
        ("RefundReason", "RefundReasons", null),
        ("Service", "Services", "Masterdata.Service"),
        ("ServiceGroup", "ServiceGroups", "Masterdata.ServiceGroup"),
        ("ServiceType", "ServiceTypes", "Masterdata.ServiceType"),
        ("Title", "Titles", "Masterdata.Title"),
    ];

    public Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        // Any menu other than the main one is left untouched.
        if (context.Menu.Name == StandardMenus.Main)
        {
            var l = context.GetLocalizer<MasterdataResource>();
            foreach (var (page, text, permission) in Pages)
            {
                // Items are added in table order.
                context.Menu.AddItem(new ApplicationMenuItem("Masterdata." + page, l[text], "~/" + page, permission));
            }
        }
        return Task.CompletedTask;
    }
}
