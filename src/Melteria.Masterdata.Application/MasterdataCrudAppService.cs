/*
 * Gives the module's services a shared base. MasterdataAppService loads one entity by Guid Id
 * through WithDetails, maps it with ObjectMapper, and can delete it. MasterdataCrudAppService adds
 * create and update from an input DTO. Every write saves at once and returns the DTO reloaded
 * through WithDetails.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Services;
using Volo.Abp.ObjectMapping;

namespace Melteria.Masterdata;

public abstract class Entity
{
    public Guid Id { get; set; }
}

/// <summary>
/// Reads and deletes one entity type of MasterdataDbContext, mapping it to its DTO.
/// </summary>
public abstract class MasterdataAppService<TEntity, TDto>(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : ApplicationService
    where TEntity : Entity
{
    protected MasterdataDbContext DbContext => dbContext;

    protected IObjectMapper ObjectMapper => objectMapper;

    /// <summary>The entities with what their DTOs read from related entities.</summary>
    protected virtual IQueryable<TEntity> WithDetails() => dbContext.Set<TEntity>();

    /// <summary>
    /// Every get, update and delete fails the same way on an unknown id, by throwing
    /// KeyNotFoundException.
    /// </summary>
    protected async Task<TEntity> GetEntityAsync(Guid id) =>
        await WithDetails().FirstOrDefaultAsync(entity => entity.Id == id)
        ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}.");

    protected async Task<TDto> GetDtoAsync(Guid id) => objectMapper.Map<TEntity, TDto>(await GetEntityAsync(id));

    protected async Task DeleteEntityAsync(Guid id)
    {
        dbContext.Remove(await GetEntityAsync(id));
        await dbContext.SaveChangesAsync();
    }
}

/// <summary>
/// Also creates and updates the entities, from their input DTO.
/// </summary>
public abstract class MasterdataCrudAppService<TEntity, TDto, TCreateUpdateDto>(MasterdataDbContext dbContext, IObjectMapper objectMapper)
    : MasterdataAppService<TEntity, TDto>(dbContext, objectMapper)
    where TEntity : Entity
{
    public virtual async Task<TDto> CreateAsync(TCreateUpdateDto input)
    {
        var entity = ObjectMapper.Map<TCreateUpdateDto, TEntity>(input);
        DbContext.Add(entity);
        await DbContext.SaveChangesAsync();
        // Reloading after the save fills any navigation properties that a subclass's WithDetails
        // includes, which the freshly mapped entity lacks.
        return await GetDtoAsync(entity.Id);
    }

    public virtual async Task<TDto> UpdateAsync(Guid id, TCreateUpdateDto input)
    {
        // The input is mapped onto the tracked entity, so SaveChangesAsync writes only the columns
        // that changed.
        ObjectMapper.Map(input, await GetEntityAsync(id));
        await DbContext.SaveChangesAsync();
        return await GetDtoAsync(id);
    }
}
