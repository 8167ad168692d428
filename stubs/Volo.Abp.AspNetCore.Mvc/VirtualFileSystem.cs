// Stand-in for ABP's Volo.Abp.VirtualFileSystem and JSON localization (not served): the modules'
// embedded files (resources named by their path) served as one file provider, and string
// localizers reading /Localization/<Resource>/<culture>.json from it.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Embedded;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;
using Volo.Abp.DependencyInjection;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.VirtualFileSystem
{
    public class AbpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new();
    }

    public class VirtualFileSetList : List<Assembly>
    {
        public void AddEmbedded<T>() => Add(typeof(T).Assembly);
    }

    public interface IVirtualFileProvider : IFileProvider
    {
    }

    public class VirtualFileProvider(IOptions<AbpVirtualFileSystemOptions> options) : IVirtualFileProvider, ISingletonDependency
    {
        public IFileInfo GetFileInfo(string subpath)
        {
            var name = subpath.TrimStart('/');
            // A module added later overrides the files of the ones before it.
            var assembly = options.Value.FileSets.LastOrDefault(set => set.GetManifestResourceInfo(name) != null);
            return assembly == null
                ? new NotFoundFileInfo(subpath)
                : new EmbeddedResourceFileInfo(assembly, name, Path.GetFileName(name), DateTimeOffset.UtcNow);
        }

        /// <summary>
        /// In this stub every directory reads as not found, whereas ABP's virtual file system lists
        /// the files found under a directory path.
        /// </summary>
        public IDirectoryContents GetDirectoryContents(string subpath) => NotFoundDirectoryContents.Singleton;

        public IChangeToken Watch(string filter) => NullChangeToken.Singleton;
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Localization
{
    public class AbpMvcDataAnnotationsLocalizationOptions
    {
        public Dictionary<Assembly, Type> AssemblyResources { get; } = new();

        public void AddAssemblyResource(Type resourceType, params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                AssemblyResources[assembly] = resourceType;
            }
        }
    }
}

namespace Volo.Abp.Localization
{
    public class JsonStringLocalizerFactory(IVirtualFileProvider fileProvider) : IStringLocalizerFactory
    {
        private readonly ConcurrentDictionary<string, IStringLocalizer> localizers = new();

        public IStringLocalizer Create(Type resourceSource) =>
            Create(resourceSource.Name.EndsWith("Resource") ? resourceSource.Name[..^"Resource".Length] : resourceSource.Name, null);

        public IStringLocalizer Create(string baseName, string location) =>
            localizers.GetOrAdd(baseName + "/" + CultureInfo.CurrentUICulture.Name, _ => new JsonStringLocalizer(Load(baseName)));

        private Dictionary<string, string> Load(string resourceName)
        {
            var culture = CultureInfo.CurrentUICulture;
            foreach (var cultureName in new[] { culture.Name, culture.TwoLetterISOLanguageName, "en" })
            {
                var file = fileProvider.GetFileInfo($"/Localization/{resourceName}/{cultureName}.json");
                if (file.Exists)
                {
                    using var stream = file.CreateReadStream();
                    return JsonDocument.Parse(stream).RootElement.GetProperty("texts").EnumerateObject()
                        .ToDictionary(text => text.Name, text => text.Value.GetString());
                }
            }
            return [];
        }
    }

    public class JsonStringLocalizer(Dictionary<string, string> texts) : IStringLocalizer
    {
        public LocalizedString this[string name] =>
            new(name, texts.GetValueOrDefault(name, name), !texts.ContainsKey(name));

        public LocalizedString this[string name, params object[] arguments] =>
            new(name, string.Format(this[name].Value, arguments), !texts.ContainsKey(name));

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
            texts.Select(text => new LocalizedString(text.Key, text.Value));
    }
}
