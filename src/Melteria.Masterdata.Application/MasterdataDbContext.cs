using Melteria.Masterdata.CallCenter;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

public class MasterdataDbContext(DbContextOptions<MasterdataDbContext> options) : DbContext(options)
{
    public DbSet<CallReason> CallReasons => Set<CallReason>();
    public DbSet<CallType> CallTypes => Set<CallType>();
    public DbSet<CallSubReason> CallSubReasons => Set<CallSubReason>();
    public DbSet<CallSubType> CallSubTypes => Set<CallSubType>();
}
