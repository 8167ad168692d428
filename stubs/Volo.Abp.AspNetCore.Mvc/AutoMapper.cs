// Stand-in for ABP's Volo.Abp.AutoMapper and Volo.Abp.ObjectMapping (not served): collects the
// modules' AutoMapper profiles, validates those added with validate: true when the application
// starts, and maps through the AutoMapper package.
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);

        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
        public override void OnApplicationInitialization(ApplicationInitializationContext context)
        {
            context.ServiceProvider.GetService<IObjectMapper>();
        }
    }

    public class AbpAutoMapperOptions
    {
        public List<(Assembly Assembly, bool Validate)> MapAssemblies { get; } = [];

        public void AddMaps<TModule>(bool validate = false) => MapAssemblies.Add((typeof(TModule).Assembly, validate));
    }

    public class AutoMapperObjectMapper : IObjectMapper
    {
        private readonly IMapper mapper;

        public AutoMapperObjectMapper(IOptions<AbpAutoMapperOptions> options)
        {
            var validated = options.Value.MapAssemblies.Where(item => item.Validate).Select(item => item.Assembly).ToList();
            if (validated.Count > 0)
            {
                new MapperConfiguration(expression => expression.AddMaps(validated)).AssertConfigurationIsValid();
            }
            mapper = new MapperConfiguration(expression =>
                expression.AddMaps(options.Value.MapAssemblies.Select(item => item.Assembly).Distinct())).CreateMapper();
        }

        /// <summary>
        /// Goes straight to AutoMapper; ABP first tries a registered IObjectMapper&lt;TSource,
        /// TDestination&gt;.
        /// </summary>
        public TDestination Map<TSource, TDestination>(TSource source) => mapper.Map<TSource, TDestination>(source);

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => mapper.Map(source, destination);
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpAutoMapperServiceCollectionExtensions
    {
        /// <summary>Makes AutoMapper the object mapper; the context type names whose maps it uses.</summary>
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            // TContext is ignored here, so all contexts share one mapper; ABP registers a separate
            // IObjectMapper<TContext>.
            services.TryAddSingleton<IObjectMapper, Volo.Abp.AutoMapper.AutoMapperObjectMapper>();
            return services;
        }
    }
}
