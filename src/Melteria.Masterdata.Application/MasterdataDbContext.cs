using Melteria.Masterdata.CallCenter;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

public class MasterdataDbContext(DbContextOptions<MasterdataDbContext> options) : DbContext(options)
{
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
}
