// Stand-in for ABP's Volo.Abp.UI.Navigation (not served): menus built by the modules' menu
// contributors, each item shown only to users granted its permission.
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.UI.Navigation;

public class AbpNavigationOptions
{
    public List<IMenuContributor> MenuContributors { get; } = [];
}

public interface IMenuContributor
{
    Task ConfigureMenuAsync(MenuConfigurationContext context);
}

public static class StandardMenus
{
    public const string Main = "Main";
}

public class MenuConfigurationContext(ApplicationMenu menu, IServiceProvider serviceProvider)
{
    public ApplicationMenu Menu { get; } = menu;

    public IStringLocalizer GetLocalizer<TResource>() =>
        serviceProvider.GetRequiredService<IStringLocalizer<TResource>>();
}

public class ApplicationMenu(string name)
{
    public string Name { get; } = name;

    public List<ApplicationMenuItem> Items { get; } = [];

    public ApplicationMenu AddItem(ApplicationMenuItem item)
    {
        Items.Add(item);
        return this;
    }
}

public class ApplicationMenuItem(string name, string displayName, string url = null, string requiredPermissionName = null)
{
    public string Name { get; } = name;
    public string DisplayName { get; } = displayName;
    public string Url { get; } = url;
    public string RequiredPermissionName { get; } = requiredPermissionName;
}

public interface IMenuManager
{
    Task<ApplicationMenu> GetAsync(string name);
}

public class MenuManager(IOptions<AbpNavigationOptions> options, IServiceProvider serviceProvider, IAuthorizationService authorizationService)
    : IMenuManager, ITransientDependency
{
    public async Task<ApplicationMenu> GetAsync(string name)
    {
        var menu = new ApplicationMenu(name);
        var context = new MenuConfigurationContext(menu, serviceProvider);
        foreach (var contributor in options.Value.MenuContributors)
        {
            await contributor.ConfigureMenuAsync(context);
        }
        // Items here have no children, and only the top level is filtered. ABP's menu items nest,
        // and its manager checks permissions through the whole tree.
        foreach (var item in menu.Items.ToList())
        {
            if (item.RequiredPermissionName != null && !await authorizationService.IsGrantedAsync(item.RequiredPermissionName))
            {
                menu.Items.Remove(item);
            }
        }
        return menu;
    }
}
