using Melteria.Masterdata.Web;
using Volo.Abp.Modularity;

namespace Melteria.Masterdata.Web.Host;

[DependsOn(
    typeof(MasterdataWebModule),
    typeof(MasterdataApplicationModule)
)]
public class MasterdataWebHostModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            mvcBuilder.AddNewtonsoftJson();
            mvcBuilder.AddConventionalControllers(typeof(MasterdataApplicationModule).Assembly);
        });
    }
}
