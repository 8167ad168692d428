/*
 * Registers the masterdata web layer with ABP: localization of validation messages, discovery of
 * its pages, the menu, embedded static files, object mapping and the shared bundles. ABP runs
 * PreConfigureServices before ConfigureServices, so the MVC builder and annotation localization
 * are set up before MVC is built. Page models use the mapper registered here through their
 * ObjectMapperContext.
 */
using Melteria.Masterdata.Localization;
using Melteria.Masterdata.Web.Menus;
using Volo.Abp.AutoMapper;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.UI.Navigation;
using Volo.Abp.VirtualFileSystem;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Bundling;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.Localization;

namespace Melteria.Masterdata.Web;

[DependsOn(
    typeof(MasterdataApplicationContractsModule),
    typeof(AbpAspNetCoreMvcUiThemeSharedModule),
    typeof(AbpAutoMapperModule)
)]
public class MasterdataWebModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // Validation messages from data annotations in this assembly are looked up in
        // MasterdataResource.
        PreConfigure<AbpMvcDataAnnotationsLocalizationOptions>(options =>
        {
            options.AddAssemblyResource(
                typeof(MasterdataResource),
                typeof(MasterdataWebModule).Assembly
            );
        });

        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Without this application part, MVC would not find the Razor pages and controllers
            // compiled into this assembly.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(MasterdataWebModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var hostingEnvironment = context.Services.GetHostingEnvironment();
        
        Configure<AbpNavigationOptions>(options =>
        {
            options.MenuContributors.Add(new MasterdataMenuContributor());
        });

        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<MasterdataWebModule>();
        });
        context.Services.AddAutoMapperObjectMapper<MasterdataWebModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // With validate on, startup fails if any destination member is neither mapped nor
            // ignored, so members the pages fill themselves must be ignored in the profile.
            options.AddMaps<MasterdataWebModule>(validate: true);
        });

        Configure<RazorPagesOptions>(options =>
        {
            
        });

        // Outside development, bundles are combined and minified; in development the mode is left
        // unchanged.
        if(!hostingEnvironment.IsDevelopment())
        {
            Configure<AbpBundlingOptions>(options =>
            {
                options.Mode = BundlingMode.BundleAndMinify;
            });
        }

        Configure<AbpBundlingOptions>(options =>
        {
            // The shared script and stylesheet join the theme's global bundles, so pages that
            // render those bundles load them.
            options.ScriptBundles.Configure(
                StandardBundles.Scripts.Global,
                bundleConfiguration => bundleConfiguration.AddFiles(
                    "/js/masterDataCommon.js")
            );

            options.StyleBundles.Configure(
                StandardBundles.Styles.Global,
                bundleConfiguration => bundleConfiguration.AddFiles(
                    "/css/masterDataCommon.css")
            );
        });
    }
}
