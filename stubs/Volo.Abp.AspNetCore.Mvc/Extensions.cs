// Stand-in for extension methods of ABP's Volo.Abp.AspNetCore.Mvc (not served).
using System.Reflection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.ApplicationParts;

namespace Microsoft.Extensions.DependencyInjection;

public static class AbpMvcServiceCollectionExtensions
{
    public static IWebHostEnvironment GetHostingEnvironment(this IServiceCollection services) =>
        services.GetSingletonInstance<IWebHostEnvironment>();

    public static IMvcBuilder AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
    {
        // An assembly part and, for a Razor assembly, its compiled views part come from the
        // assembly's own part factory.
        return mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(part => part.Assembly == assembly)
            ? mvcBuilder
            : mvcBuilder.AddApplicationPart(assembly);
    }
}

/// <summary>Stand-in for the enum drop-down helper of the older MVC HTML helpers.</summary>
public static class EnumDropDownHtmlHelperExtensions
{
    public static Microsoft.AspNetCore.Html.IHtmlContent EnumDropDownListFor<TModel, TEnum>(
        this Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TModel> htmlHelper,
        System.Linq.Expressions.Expression<Func<TModel, TEnum>> expression, object htmlAttributes)
        where TEnum : struct =>
        htmlHelper.DropDownListFor(expression, htmlHelper.GetEnumSelectList<TEnum>(), null, htmlAttributes);
}
