// Stand-in for ABP's conventional HTTP API (Volo.Abp.AspNetCore.Mvc, not served): the application
// services of a named assembly become controllers under /api/app/<service>/..., the verb taken
// from the method name (Get, Create, Update, Delete), an "id" parameter in the route, other
// parameters from the query on GET and DELETE and from the body otherwise; a returned
// IRemoteStreamContent is written as a file.
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Net.Http.Headers;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace Microsoft.Extensions.DependencyInjection;

public static class AbpConventionalControllerExtensions
{
    public static IMvcBuilder AddConventionalControllers(this IMvcBuilder mvcBuilder, Assembly assembly)
    {
        mvcBuilder.AddApplicationPartIfNotExists(assembly);
        mvcBuilder.PartManager.FeatureProviders.Add(new ApplicationServiceControllerFeatureProvider(assembly));
        mvcBuilder.Services.Configure<MvcOptions>(options =>
        {
            options.Conventions.Add(new ApplicationServiceConvention());
            options.OutputFormatters.Insert(0, new RemoteStreamContentOutputFormatter());
        });
        return mvcBuilder;
    }

    private class ApplicationServiceControllerFeatureProvider(Assembly assembly) : ControllerFeatureProvider
    {
        protected override bool IsController(TypeInfo typeInfo) =>
            typeInfo.Assembly == assembly && typeInfo.IsClass && typeInfo.IsPublic && !typeInfo.IsAbstract
            && typeof(IApplicationService).IsAssignableFrom(typeInfo);
    }

    /// <summary>Writes a returned IRemoteStreamContent as a file download.</summary>
    private class RemoteStreamContentOutputFormatter : OutputFormatter
    {
        public RemoteStreamContentOutputFormatter() => SupportedMediaTypes.Add("*/*");

        protected override bool CanWriteType(Type type) => typeof(IRemoteStreamContent).IsAssignableFrom(type);

        public override async Task WriteResponseBodyAsync(OutputFormatterWriteContext context)
        {
            var content = (IRemoteStreamContent)context.Object;
            context.HttpContext.Response.ContentType = content.ContentType;
            context.HttpContext.Response.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = content.FileName }.ToString();
            await using var stream = content.GetStream();
            await stream.CopyToAsync(context.HttpContext.Response.Body);
        }
    }

    private class ApplicationServiceConvention : IApplicationModelConvention
    {
        /// <summary>
        /// Only these prefixes choose a verb here; ABP also recognizes prefixes such as Put,
        /// Remove, Add, Insert and Patch, the last mapped to PATCH.
        /// </summary>
        private static readonly string[] Verbs = ["Get", "Create", "Update", "Delete"];

        public void Apply(ApplicationModel application)
        {
            foreach (var controller in application.Controllers.Where(c => typeof(IApplicationService).IsAssignableFrom(c.ControllerType)))
            {
                // Only an AppService suffix is dropped here; ABP also strips suffixes such as
                // ApplicationService and Service.
                var serviceName = Kebab(Regex.Replace(controller.ControllerType.Name, "AppService$", ""));
                foreach (var action in controller.Actions)
                {
                    var name = Regex.Replace(action.ActionMethod.Name, "Async$", "");
                    var verb = Verbs.FirstOrDefault(name.StartsWith) ?? "Post";
                    var segment = verb == "Post" ? name : name[verb.Length..];
                    var httpMethod = verb switch { "Get" => "GET", "Update" => "PUT", "Delete" => "DELETE", _ => "POST" };
                    var hasId = action.Parameters.Any(p => p.ParameterName == "id");
                    var route = "api/app/" + serviceName + (hasId ? "/{id}" : "")
                        + (segment is "" or "List" ? "" : "/" + Kebab(segment));
                    // The action's own selector keeps the endpoint metadata ([Authorize] among it).
                    var selector = action.Selectors[0];
                    selector.AttributeRouteModel = new AttributeRouteModel(new RouteAttribute(route));
                    selector.ActionConstraints.Add(new HttpMethodActionConstraint([httpMethod]));
                    selector.EndpointMetadata.Add(new HttpMethodMetadata([httpMethod]));
                    foreach (var parameter in action.Parameters)
                    {
                        var simple = parameter.ParameterType.IsPrimitive || parameter.ParameterType == typeof(string)
                            || parameter.ParameterType == typeof(Guid) || Nullable.GetUnderlyingType(parameter.ParameterType) != null;
                        parameter.BindingInfo ??= BindingInfo.GetBindingInfo(
                            parameter.ParameterName == "id" ? [new FromRouteAttribute()]
                            : simple || httpMethod is "GET" or "DELETE" ? [new FromQueryAttribute()]
                            : [new FromBodyAttribute()]);
                    }
                }
            }
        }

        private static string Kebab(string name) => Regex.Replace(name, "(?<!^)([A-Z])", "-$1").ToLowerInvariant();
    }
}
