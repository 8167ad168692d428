// Stand-in for ABP's AbpPageModel (Volo.Abp.AspNetCore.Mvc.UI, not served).
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

public abstract class AbpPageModel : PageModel
{
    public IAbpLazyServiceProvider LazyServiceProvider =>
        HttpContext.RequestServices.GetRequiredService<IAbpLazyServiceProvider>();

    protected Type LocalizationResourceType { get; set; }

    protected Type ObjectMapperContext { get; set; }

    /// <summary>
    /// Builds a new localizer on each access; ABP caches it and falls back to the default resource
    /// type.
    /// </summary>
    protected IStringLocalizer L =>
        LazyServiceProvider.LazyGetRequiredService<IStringLocalizerFactory>().Create(LocalizationResourceType);

    protected Volo.Abp.ObjectMapping.IObjectMapper ObjectMapper => LazyServiceProvider.LazyGetRequiredService<Volo.Abp.ObjectMapping.IObjectMapper>();

    protected ICurrentTenant CurrentTenant => LazyServiceProvider.LazyGetRequiredService<ICurrentTenant>();

    protected ICurrentUser CurrentUser => LazyServiceProvider.LazyGetRequiredService<ICurrentUser>();

    protected NoContentResult NoContent() => new();
}
