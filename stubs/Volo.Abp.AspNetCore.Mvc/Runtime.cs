// Stand-ins for ABP's Volo.Abp.Features, Volo.Abp.MultiTenancy, Volo.Abp.Users and
// Volo.Abp.Authorization (not served). Features are read from configuration ("Features" section);
// the host has one tenant; the user and their permissions come from the sign-in stand-in: every
// policy name is a permission, granted when the user's list under "Users" holds it.
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Authorization.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Features
{
    public interface IFeatureChecker
    {
        Task<bool> IsEnabledAsync(string name);
    }

    public class FeatureChecker(IConfiguration configuration) : IFeatureChecker, ITransientDependency
    {
        /// <summary>
        /// Reads configuration only and gives false when the key is unset; ABP resolves features
        /// through value providers and each feature's defined default.
        /// </summary>
        public Task<bool> IsEnabledAsync(string name) =>
            Task.FromResult(configuration.GetValue<bool>("Features:" + name));
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface ICurrentTenant
    {
        Guid? Id { get; }
        string Name { get; }
    }

    /// <summary>The host runs with no tenants, so the current tenant is always the host.</summary>
    public class CurrentTenant : ICurrentTenant, ITransientDependency
    {
        public Guid? Id => null;
        public string Name => null;
    }
}

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        bool IsAuthenticated { get; }
        string UserName { get; }
    }

    public class CurrentUser(IHttpContextAccessor httpContextAccessor) : ICurrentUser, ITransientDependency
    {
        public bool IsAuthenticated => httpContextAccessor.HttpContext?.User.Identity?.IsAuthenticated == true;
        public string UserName => IsAuthenticated ? httpContextAccessor.HttpContext.User.Identity.Name : null;
    }
}

namespace Volo.Abp.Authorization
{
    public class PermissionStore(IConfiguration configuration) : ISingletonDependency
    {
        public bool UserExists(string userName) => configuration.GetSection("Users:" + userName).Exists();

        public string[] GetGrantedPermissions(ClaimsPrincipal user) =>
            user.Identity?.IsAuthenticated == true
                ? configuration.GetSection("Users:" + user.Identity.Name).Get<string[]>() ?? []
                : [];
    }

    public class PermissionPolicyProvider(IOptions<AuthorizationOptions> options, PermissionStore permissionStore)
        : DefaultAuthorizationPolicyProvider(options)
    {
        /// <summary>
        /// Any unknown policy name is taken as a permission here; ABP builds such a policy only for
        /// a defined permission.
        /// </summary>
        public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName) =>
            await base.GetPolicyAsync(policyName) ?? new AuthorizationPolicyBuilder()
                .RequireAuthenticatedUser()
                .RequireAssertion(context => permissionStore.GetGrantedPermissions(context.User).Contains(policyName))
                .Build();
    }

    public class AbpAuthorizationService(
        IAuthorizationPolicyProvider policyProvider,
        IAuthorizationHandlerProvider handlers,
        ILogger<DefaultAuthorizationService> logger,
        IAuthorizationHandlerContextFactory contextFactory,
        IAuthorizationEvaluator evaluator,
        IOptions<AuthorizationOptions> options,
        IHttpContextAccessor httpContextAccessor)
        : DefaultAuthorizationService(policyProvider, handlers, logger, contextFactory, evaluator, options)
    {
        public ClaimsPrincipal CurrentPrincipal => httpContextAccessor.HttpContext?.User ?? new ClaimsPrincipal();
    }
}

namespace Microsoft.AspNetCore.Authorization
{
    public static class AbpAuthorizationServiceExtensions
    {
        public static async Task<bool> IsGrantedAsync(this IAuthorizationService authorizationService, string policyName) =>
            (await authorizationService.AuthorizeAsync(
                ((Volo.Abp.Authorization.AbpAuthorizationService)authorizationService).CurrentPrincipal, policyName)).Succeeded;
    }
}
