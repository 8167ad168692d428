// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared and a theme (not served): the theme
// module, the standard bundle names and the services the views inject. The layout itself is
// Themes/Layout.cshtml.
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;
using Volo.Abp.AutoMapper;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared
{
    [DependsOn(typeof(AbpAspNetCoreMvcModule), typeof(AbpAutoMapperModule))]
    public class AbpAspNetCoreMvcUiThemeSharedModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(provider => provider.GetRequiredService<IOptions<AbpBundlingOptions>>().Value);
        }
    }

    /// <summary>
    /// Empty here; ABP's IThemeManager exposes the current theme.
    /// </summary>
    public interface IThemeManager
    {
    }

    public class ThemeManager : IThemeManager, ITransientDependency
    {
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Bundling
{
    public static class StandardBundles
    {
        public static class Scripts
        {
            public const string Global = "ScriptGlobalBundle";
        }

        public static class Styles
        {
            public const string Global = "StyleGlobalBundle";
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theming
{
    public interface IBrandingProvider
    {
        string AppName { get; }
    }

    public class DefaultBrandingProvider(IHostEnvironment environment) : IBrandingProvider, ITransientDependency
    {
        public string AppName => environment.ApplicationName;
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Layout
{
    /// <summary>
    /// Empty here; ABP's page layout carries the page's title and breadcrumb.
    /// </summary>
    public interface IPageLayout
    {
    }

    public class PageLayout : IPageLayout, IScopedDependency
    {
    }

    public interface IPageSpecificScriptList
    {
    }

    public class PageSpecificScriptList : IPageSpecificScriptList, IScopedDependency
    {
    }
}
