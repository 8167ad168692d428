/*
 * Permission names kept as constants, built by joining the group name and each part with dots.
 */
namespace Melteria.Masterdata.Permissions;

public static class MasterdataPermissions
{
    public const string GroupName = "Masterdata";

    public static class AdditionalInfoType
    {
        public const string Default = GroupName + ".AdditionalInfoType";
        /// <summary>
        /// Evaluates to Masterdata.AdditionalInfoType.Create; because these strings are const, they
        /// can appear in attributes.
        /// </summary>
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class Currency
    {
        public const string Default = GroupName + ".Currency";
    }

    public static class DiscountReason
    {
        public const string Default = GroupName + ".DiscountReason";
    }

    public static class IdentityType
    {
        public const string Default = GroupName + ".IdentityType";
    }

    public static class MainPriceList
    {
        public const string Default = GroupName + ".MainPriceList";
        /// <summary>
        /// Evaluates to Masterdata.MainPriceList.ManageServices.
        /// </summary>
        public const string ManageServices = Default + ".ManageServices";
    }
}
