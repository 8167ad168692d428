/*
 * Sets up the application layer. MasterdataDbContext runs on SQLite using the Default connection
 * string, and AutoMapper serves as the object mapper with this assembly's profiles. On startup,
 * the database is created if it does not exist.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Volo.Abp;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Melteria.Masterdata;

[DependsOn(
    typeof(MasterdataApplicationContractsModule),
    typeof(AbpAutoMapperModule)
)]
public class MasterdataApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var configuration = context.Services.GetConfiguration();
        context.Services.AddDbContext<MasterdataDbContext>(options =>
            options.UseSqlite(configuration.GetConnectionString("Default")));

        context.Services.AddAutoMapperObjectMapper<MasterdataApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // With validation on, a profile that leaves a checked member unmapped fails at startup
            // rather than on first use.
            options.AddMaps<MasterdataApplicationModule>(validate: true);
        });
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // The DbContext is scoped, so a scope is needed outside a request. EnsureCreated builds
        // the tables only when the database is missing and does not alter an existing schema.
        using var scope = context.ServiceProvider.CreateScope();
        scope.ServiceProvider.GetRequiredService<MasterdataDbContext>().Database.EnsureCreated();
    }
}
