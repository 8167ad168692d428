/*
 * Registers the files embedded in this assembly with ABP's virtual file system, so they can be
 * read like ordinary files.
 */
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Melteria.Masterdata;

public class MasterdataApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<MasterdataApplicationContractsModule>();
        });
    }
}
