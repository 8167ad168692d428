using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Services;
using Volo.Abp.ObjectMapping;

namespace Melteria.Masterdata;

public abstract class Entity
{
    public Guid Id { get; set; }
}

/// <summary>
/// Reads and writes one entity type of MasterdataDbContext, mapping it to and from its DTOs.
/// </summary>
public abstract class MasterdataCrudAppService<TEntity, TDto, TCreateUpdateDto>(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : ApplicationService
    where TEntity : Entity
{
    protected MasterdataDbContext DbContext => dbContext;

    protected IObjectMapper ObjectMapper => objectMapper;

    /// <summary>The entities with what their DTOs read from related entities.</summary>
    protected virtual IQueryable<TEntity> WithDetails() => dbContext.Set<TEntity>();

    protected async Task<TEntity> GetEntityAsync(Guid id) =>
        await WithDetails().FirstOrDefaultAsync(entity => entity.Id == id)
        ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}.");

    protected async Task<TDto> GetDtoAsync(Guid id) => objectMapper.Map<TEntity, TDto>(await GetEntityAsync(id));

    protected async Task<TDto> CreateEntityAsync(TCreateUpdateDto input)
    {
        var entity = objectMapper.Map<TCreateUpdateDto, TEntity>(input);
        dbContext.Add(entity);
        await dbContext.SaveChangesAsync();
        return await GetDtoAsync(entity.Id);
    }

    protected async Task<TDto> UpdateEntityAsync(Guid id, TCreateUpdateDto input)
    {
        objectMapper.Map(input, await GetEntityAsync(id));
        await dbContext.SaveChangesAsync();
        return await GetDtoAsync(id);
    }

    protected async Task DeleteEntityAsync(Guid id)
    {
        dbContext.Remove(await GetEntityAsync(id));
        await dbContext.SaveChangesAsync();
    }
}
