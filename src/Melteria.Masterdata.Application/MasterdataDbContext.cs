using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

public class MasterdataDbContext(DbContextOptions<MasterdataDbContext> options) : DbContext(options)
{
}
