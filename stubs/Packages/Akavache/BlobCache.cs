// Stand-in for Akavache (not served here): the four BlobCache stores with the object calls the app makes.
// LocalMachine, UserAccount and Secure are kept in JSON files in StandIn.DeviceStorage.Folder, InMemory only
// in memory; an entry past its absolute expiration is gone. A missing key fails with KeyNotFoundException,
// as in Akavache.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;
using StandIn;

namespace Akavache
{
    /// <summary>Akavache's encryption hook; the stand-in's Secure store does not encrypt.</summary>
    public interface IEncryptionProvider
    {
    }

    public interface IBlobCache
    {
        IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null);
        IObservable<T> GetObject<T>(string key);
        IObservable<Unit> InvalidateObject<T>(string key);
        IObservable<Unit> InvalidateAll();
        IObservable<Unit> Vacuum();
        IObservable<IEnumerable<string>> GetAllKeys();
    }

    public static class BlobCache
    {
        public static IBlobCache LocalMachine { get; } = new JsonBlobCache("blobs.localmachine.json");
        public static IBlobCache UserAccount { get; } = new JsonBlobCache("blobs.useraccount.json");
        public static IBlobCache Secure { get; } = new JsonBlobCache("blobs.secure.json");
        /// <summary>
        /// With no file, this store starts empty again after each change of DeviceStorage.Folder,
        /// because Entries builds a new dictionary whenever the folder differs from the one last
        /// read; Akavache's InMemory store keeps its entries for the life of the process.
        /// </summary>
        public static IBlobCache InMemory { get; } = new JsonBlobCache(null);
    }

    class JsonBlobCache : IBlobCache
    {
        class Entry
        {
            public string Json { get; set; }
            public DateTimeOffset? Expires { get; set; }
        }

        readonly string _fileName;
        readonly object _lock = new object();
        Dictionary<string, Entry> _entries;
        string _loadedFrom;

        public JsonBlobCache(string fileName)
        {
            _fileName = fileName;
        }

        public IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null) =>
            Change(entries => entries[key] = new Entry { Json = JsonConvert.SerializeObject(value), Expires = absoluteExpiration });

        public IObservable<T> GetObject<T>(string key)
        {
            lock (_lock)
            {
                return Entries().TryGetValue(key, out var entry) && !IsExpired(entry)
                    ? Observable.Return(JsonConvert.DeserializeObject<T>(entry.Json))
                    : Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
            }
        }

        public IObservable<Unit> InvalidateObject<T>(string key) => Change(entries => entries.Remove(key));

        public IObservable<Unit> InvalidateAll() => Change(entries => entries.Clear());

        public IObservable<Unit> Vacuum() => Change(entries =>
        {
            foreach (var key in entries.Where(e => IsExpired(e.Value)).Select(e => e.Key).ToList())
                entries.Remove(key);
        });

        public IObservable<IEnumerable<string>> GetAllKeys()
        {
            lock (_lock)
            {
                return Observable.Return(Entries().Where(e => !IsExpired(e.Value)).Select(e => e.Key).ToList().AsEnumerable());
            }
        }

        static bool IsExpired(Entry entry) => entry.Expires.HasValue && entry.Expires.Value <= DateTimeOffset.Now;

        IObservable<Unit> Change(Action<Dictionary<string, Entry>> change)
        {
            lock (_lock)
            {
                var entries = Entries();
                change(entries);
                if (_fileName != null)
                    File.WriteAllText(DeviceStorage.PathOf(_fileName), JsonConvert.SerializeObject(entries));
                return Observable.Return(Unit.Default);
            }
        }

        /// <summary>The entries of the current device folder, read again when the folder changes.</summary>
        Dictionary<string, Entry> Entries()
        {
            if (_entries != null && _loadedFrom == DeviceStorage.Folder)
                return _entries;
            _loadedFrom = DeviceStorage.Folder;
            var path = _fileName == null ? null : DeviceStorage.PathOf(_fileName);
            _entries = path != null && File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path))
                : new Dictionary<string, Entry>();
            return _entries;
        }
    }
}
