/*
 * EF Core context holding every table of the module: call center reasons and types, lookups,
 * modalities with their services and schedules, coverage plans and providers. Each property
 * returns Set<T>(), so services that call Set<T>() directly see the same table. A convention
 * stores every TimeSpan property as a long count of ticks. For example, a schedule Start of 08:30
 * is stored as 306000000000, so comparisons and ordering by Start are numeric.
 */
using Melteria.Masterdata.CallCenter;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

public class MasterdataDbContext(DbContextOptions<MasterdataDbContext> options) : DbContext(options)
{
    /// <summary>
    /// Listing a type here includes it in the model, which is what lets the services'
    /// Set&lt;T&gt;() calls reach its table.
    /// </summary>
    public DbSet<CallReason> CallReasons => Set<CallReason>();
    public DbSet<CallType> CallTypes => Set<CallType>();
    public DbSet<CallSubReason> CallSubReasons => Set<CallSubReason>();
    public DbSet<CallSubType> CallSubTypes => Set<CallSubType>();
    public DbSet<Lookups.CancelReason> CancelReasons => Set<Lookups.CancelReason>();
    public DbSet<Lookups.DiscountReason> DiscountReasons => Set<Lookups.DiscountReason>();
    public DbSet<Lookups.RefundReason> RefundReasons => Set<Lookups.RefundReason>();
    public DbSet<Lookups.ServiceGroup> ServiceGroups => Set<Lookups.ServiceGroup>();
    public DbSet<Lookups.ServiceType> ServiceTypes => Set<Lookups.ServiceType>();
    public DbSet<Lookups.Title> Titles => Set<Lookups.Title>();
    public DbSet<Lookups.State> States => Set<Lookups.State>();
    public DbSet<Lookups.Region> Regions => Set<Lookups.Region>();
    public DbSet<Modalities.Modality> Modalities => Set<Modalities.Modality>();
    public DbSet<Modalities.Performer> Performers => Set<Modalities.Performer>();
    public DbSet<Modalities.Service> Services => Set<Modalities.Service>();
    public DbSet<Modalities.ModalityService> ModalityServices => Set<Modalities.ModalityService>();
    public DbSet<Modalities.ModalityPerformerSchedule> ModalityPerformerSchedules => Set<Modalities.ModalityPerformerSchedule>();
    public DbSet<Modalities.ModalityProcedureSchedule> ModalityProcedureSchedules => Set<Modalities.ModalityProcedureSchedule>();
    public DbSet<CoveragePlans.CoveragePlan> CoveragePlans => Set<CoveragePlans.CoveragePlan>();
    public DbSet<CoveragePlans.CoveragePlanDocument> CoveragePlanDocuments => Set<CoveragePlans.CoveragePlanDocument>();
    public DbSet<Providers.Provider> Providers => Set<Providers.Provider>();
    public DbSet<Providers.ProviderBranch> ProviderBranches => Set<Providers.ProviderBranch>();
    public DbSet<Providers.ProviderDocument> ProviderDocuments => Set<Providers.ProviderDocument>();
    public DbSet<Providers.ProviderNote> ProviderNotes => Set<Providers.ProviderNote>();
    public DbSet<Providers.ProviderExtraInput> ProviderExtraInputs => Set<Providers.ProviderExtraInput>();
    public DbSet<Providers.DDLOption> DDLOptions => Set<Providers.DDLOption>();
    public DbSet<Providers.ProviderLookup> ProviderLookups => Set<Providers.ProviderLookup>();
    public DbSet<Providers.ProviderFile> ProviderFiles => Set<Providers.ProviderFile>();
    public DbSet<Providers.AdditionalInfoType> AdditionalInfoTypes => Set<Providers.AdditionalInfoType>();

    /// <summary>Times are kept as ticks so SQLite can sort and compare them.</summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder) =>
        configurationBuilder.Properties<TimeSpan>().HaveConversion<long>();
}
