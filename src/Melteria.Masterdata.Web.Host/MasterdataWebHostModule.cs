/*
 * Host module that exposes each application service as an API controller with Newtonsoft JSON. It
 * runs Hangfire in-process on in-memory storage, with a converter that carries uploaded form files
 * inside queued job arguments.
 */
using AbpExt.FileManagement.Files;
using Hangfire;
using Melteria.Masterdata.Web;
using Melteria.Shared.Domain.Shared.IoSettings;
using Newtonsoft.Json;
using Volo.Abp.Modularity;

namespace Melteria.Masterdata.Web.Host;

[DependsOn(
    typeof(MasterdataWebModule),
    typeof(MasterdataApplicationModule),
    typeof(FileManagementModule)
)]
public class MasterdataWebHostModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            mvcBuilder.AddNewtonsoftJson();
            // Every application service in the application assembly becomes a controller with
            // conventional routes.
            mvcBuilder.AddConventionalControllers(typeof(MasterdataApplicationModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Queued jobs keep their arguments as JSON; an uploaded file travels with its content.
        context.Services.AddHangfire(configuration => configuration
            .UseInMemoryStorage()
            .UseSerializerSettings(new JsonSerializerSettings { Converters = { new FormFileJsonConverter() } }));
        // The server runs in this process, and with in-memory storage, queued jobs last only as
        // long as the process.
        context.Services.AddHangfireServer();
    }
}
