/*
 * Typed key-value cache whose every call names the CacheLocation store to use. SetCachedValue
 * takes an optional DateTimeOffset, an absolute point in time despite the name expiresIn, and
 * operations without a result return Task of Unit.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.Cache
{
    public interface ICacheService
    {
        Task<Unit> Clean(CacheLocation location);
        Task<IEnumerable<string>> GetAllKeys(CacheLocation location);
        Task<Unit> DeleteAll(CacheLocation location);
        Task<Unit> DeleteCachedValue<T>(CacheLocation location, string key);
        Task<bool> Exists<T>(CacheLocation location, string key);
        Task<T> GetCachedValue<T>(CacheLocation location, string key);
        Task<Unit> SetCachedValue<T>(CacheLocation location, string key, T value, DateTimeOffset? expiresIn = null);
    }

    /// <summary>
    /// Store chosen on each cache call; the interface itself attaches no behavior to the four
    /// values.
    /// </summary>
    public enum CacheLocation
    {
        LocalMachine,
        UserAccount,
        Secure,
        InMemory
    }
}
