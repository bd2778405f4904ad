/*
 * Maps each CacheLocation to one of Akavache's global BlobCache stores and forwards every call to
 * that store, awaiting the observable it returns. Store is the only place that picks a store, so
 * all methods given the same location work on the same data. Writes and deletes complete with
 * Unit, while a read of a missing or failing key comes back as default rather than as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;

namespace MemberMobileApp.Services.Cache
{
    /// <summary>
    /// ICacheService over Akavache's BlobCache stores. Expiry times are absolute. A missing or
    /// expired key reads as default(T); reading never throws.
    /// </summary>
    public class AkavacheCacheService : ICacheService
    {
        public async Task<Unit> Clean(CacheLocation location)
        {
            return await Store(location).Vacuum();
        }

        public async Task<IEnumerable<string>> GetAllKeys(CacheLocation location)
        {
            return await Store(location).GetAllKeys();
        }

        public async Task<Unit> DeleteAll(CacheLocation location)
        {
            return await Store(location).InvalidateAll();
        }

        public async Task<Unit> DeleteCachedValue<T>(CacheLocation location, string key)
        {
            return await Store(location).InvalidateObject<T>(key);
        }

        /// <summary>
        /// Fetches the store's whole key list and searches it linearly, so the cost grows with the
        /// number of entries.
        /// </summary>
        public async Task<bool> Exists<T>(CacheLocation location, string key)
        {
            return (await GetAllKeys(location)).Contains(key);
        }

        public async Task<T> GetCachedValue<T>(CacheLocation location, string key)
        {
            try
            {
                // Akavache reports a missing key by faulting the observable. The catch turns that,
                // and any other failure, into default(T): for example, null for a class or 0 for
                // an int.
                return await Store(location).GetObject<T>(key);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public async Task<Unit> SetCachedValue<T>(CacheLocation location, string key, T value, DateTimeOffset? expiresIn = null)
        {
            // expiresIn is an absolute point in time, not a duration. Null lets the library keep
            // the entry without an expiry.
            return await Store(location).InsertObject(key, value, expiresIn);
        }

        private static IBlobCache Store(CacheLocation location)
        {
            switch (location)
            {
                case CacheLocation.UserAccount:
                    return BlobCache.UserAccount;
                case CacheLocation.Secure:
                    return BlobCache.Secure;
                case CacheLocation.InMemory:
                    return BlobCache.InMemory;
                default:
                    // Any location without its own case falls back to the LocalMachine store,
                    // including a value outside the enum.
                    return BlobCache.LocalMachine;
            }
        }
    }
}
