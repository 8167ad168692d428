/*
 * Holds shared constants: coverage plan section names, the UTC zone name and a start time fixed
 * once per process.
 */
namespace Melteria.Shared.Constants;

public static class MelteriaConstants
{
    public static class CoveragePlan
    {
        public const string GoPreview = "GoPreview";
        public const string Benefits = "Benefits";
        public const string Concessions = "Concessions";
        public const string EligibilityRules = "EligibilityRules";
    }

    /// <summary>
    /// StartTimeUtc is set once, when this nested class is first initialized, and never changes
    /// afterwards.
    /// </summary>
    public static class Time
    {
        public const string Zone = "UTC";

        /// <summary>When this process started, in UTC.</summary>
        public static readonly DateTime StartTimeUtc = DateTime.UtcNow;
    }
}
