// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc module (not served): sets up MVC and Razor Pages,
// applies the modules' PreConfigure<IMvcBuilder> and data annotation localization options, the
// embedded virtual files, JSON localization and the sign-in stand-in's cookie and permissions.
using System.Reflection;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.Authorization;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.AspNetCore.Mvc;

public class AbpAspNetCoreMvcModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        var annotationOptions = services.ExecutePreConfiguredActions<AbpMvcDataAnnotationsLocalizationOptions>();
        var mvcBuilder = services.AddMvc()
            .AddViewLocalization()
            .AddDataAnnotationsLocalization(options => options.DataAnnotationLocalizerProvider = (type, factory) =>
                factory.Create(annotationOptions.AssemblyResources.GetValueOrDefault(type.Assembly) ?? type));
        mvcBuilder.AddApplicationPartIfNotExists(typeof(AbpAspNetCoreMvcModule).Assembly);
        services.ExecutePreConfiguredActions(mvcBuilder);

        services.Replace(ServiceDescriptor.Singleton<IStringLocalizerFactory, JsonStringLocalizerFactory>());
        services.AddHttpContextAccessor();
        services.AddTransient<IWidgetManager, WidgetManager>();

        services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(options =>
        {
            options.LoginPath = "/Account/Login";
            options.Events.OnRedirectToAccessDenied = redirect =>
            {
                redirect.Response.StatusCode = StatusCodes.Status403Forbidden;
                return Task.CompletedTask;
            };
        });
        services.AddAuthorization();
        services.Replace(ServiceDescriptor.Singleton<IAuthorizationPolicyProvider, PermissionPolicyProvider>());
        services.Replace(ServiceDescriptor.Transient<IAuthorizationService, AbpAuthorizationService>());
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // Static files and the bundles read the modules' embedded files before the host's wwwroot.
        var environment = context.ServiceProvider.GetRequiredService<IWebHostEnvironment>();
        environment.WebRootFileProvider = new CompositeFileProvider(
            context.ServiceProvider.GetRequiredService<IVirtualFileProvider>(), environment.WebRootFileProvider);
    }
}

/// <summary>
/// Empty here; ABP's AbpViewComponent adds helpers such as LazyServiceProvider and ObjectMapper.
/// </summary>
public abstract class AbpViewComponent : Microsoft.AspNetCore.Mvc.ViewComponent
{
}
