/*
 * Base class for typed settings stores over an IStorage backend. GetValue first checks a per-key
 * cache of decoded values that records whether each value came from a default. On a miss it reads
 * the stored string, applies any per-key decoder conversion, decodes it by type and caches the
 * result. SetValue updates the cache, encodes the value by type, converts it and writes it. Codecs
 * come from per-store registrations first and from CommonTypeEncoders second. The collection
 * registrations store JSON arrays of item strings, each encoded by its item's codec, and look
 * those codecs up at registration time, so item types must be registered before collections of
 * them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

using Pro.Common.Collections;
using Pro.Common.Components;
using Pro.Common.DataStore.Storage;
using Pro.Common.Logging;
using Pro.Common.Operations;
using Pro.Common.Utility;

namespace Pro.Common.DataStore;

public abstract class StoreBase : NotifyPropertyChangedBase
{
    private readonly IStorage _storage;
    /// <summary>
    /// These codecs are keyed by the exact Type. A codec registered for a base type is not used for
    /// a derived type.
    /// </summary>
    private readonly Dictionary<Type, EncoderDelegate> _encoderMap = new();
    private readonly Dictionary<Type, DecoderDelegate> _decoderMap = new();
    /// <summary>
    /// These conversions are keyed by setting name and applied to the raw stored string, not to the
    /// typed value.
    /// </summary>
    private readonly Dictionary<string, ConversionDelegate> _encoderConversionMap = new();
    private readonly Dictionary<string, ConversionDelegate> _decoderConversionMap = new();
    private readonly Lock _valueMapGate = new();
    /// <summary>
    /// This maps each key to its decoded value and to whether that value was a fallback default
    /// rather than data read from storage.
    /// </summary>
    private readonly Dictionary<string, (object? value, bool defaulted)> _valueMap = new();

    protected StoreBase(string filename, bool allowWriting = true, bool groupWrites = true)
        : this(MakeFileStorage(filename, allowWriting, groupWrites))
    {
    }

    protected StoreBase(IStorage storage)
    {
        _storage = storage;
    }

    protected static IStorage MakeFileStorage(
        string filename,
        bool allowWriting = true,
        bool groupWrites = true,
        bool overrideUnitTestDetection = false)
    {
        // Under a detected unit test, this returns in-memory storage unless the caller overrides
        // it, so tests do not touch real files.
        return !overrideUnitTestDetection && UnitTestDetector.IsInUnitTest
            ? new MemoryStorage(allowWriting)
            : new FileStorage(filename, allowWriting, groupWrites);
    }

    protected static IStorage MakeRegistryStorage(string rootKey, string path, bool overrideUnitTestDetection = false)
    {
        // The parts are joined with a single backslash, so "Root" and "App" give "Root\App".
        return MakeRegistryStorage(rootKey + "\\" + path, overrideUnitTestDetection);
    }

    protected static IStorage MakeRegistryStorage(string fullPath, bool overrideUnitTestDetection = false)
    {
        return !overrideUnitTestDetection && UnitTestDetector.IsInUnitTest
            ? new MemoryStorage()
            : new RegistryStorage(fullPath);
    }

    protected void RegisterCustomType<T>(Func<T, string> encoder, Func<string, T?> decoder)
    {
        // Add throws if the type is already registered. The decoder may still return null despite
        // the null-forgiving operator.
        _decoderMap.Add(typeof(T), v => decoder(v)!);
        // A null value encodes as an empty string without calling the supplied encoder.
        _encoderMap.Add(typeof(T), v => v == null ? string.Empty : encoder((T)v));
    }

    protected void RegisterEnumType<T>()
        where T : Enum
    {
        // The Enum constraint still admits System.Enum itself, and this check rejects that case.
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be Enum");
        }

        // Decoding uses Enum.Parse, which accepts either a member name or a numeric string.
        RegisterCustomType(v => v.Cast<long, T>().ToString() ?? string.Empty, v => (T)Enum.Parse(typeof(T), v));
    }

    protected void RegisterArrayType<TItem>()
    {
        // These lookups throw right away if TItem has no codec, and they capture the codecs that
        // exist at this moment.
        var decoder = GetDecoder(typeof(TItem));
        var encoder = GetEncoder(typeof(TItem));

        // A null array round-trips as JSON "null". Unlike the list decoders, items that decode to
        // null are kept.
        RegisterCustomType<TItem?[]?>(
            list => JsonSerializer.Serialize<IEnumerable<string>?>(list?.Select(item => encoder.Invoke(item))),
            serialized => JsonSerializer.Deserialize<IEnumerable<string>>(serialized)?
                .Select(item => (TItem?)decoder.Invoke(item)).ToArray());
    }

    protected void RegisterListType<TItem>()
    {
        RegisterListType<TItem, List<TItem?>>(static (item, list) =>
        {
            if (item is not null)
            {
                list.Add(item);
            }
        });
    }

    protected void RegisterListType<TItem, TList>(bool skipInvalidItems = false)
        where TList : IList<TItem?>, new()
    {
        RegisterListType<TItem, TList>(static (item, list) =>
        {
            if (item is not null)
            {
                list.Add(item);
            }
        }, skipInvalidItems);
    }

    /// <summary>
    /// With skipInvalidItems, an item that fails to decode is logged and skipped. Without it, the
    /// first bad item throws out of the decoder, and GetValue then falls back to the default for
    /// the whole key.
    /// </summary>
    protected void RegisterListType<TItem, TList>(Action<TItem?, TList> addAction, bool skipInvalidItems = false)
        where TList : IList<TItem?>, new()
    {
        var decoder = GetDecoder(typeof(TItem));
        var encoder = GetEncoder(typeof(TItem));

        RegisterCustomType<TList>(
            list => JsonSerializer.Serialize<IEnumerable<string>>(list.Select(item =>
                encoder.Invoke(item))), serialized =>
            {
                var list = new TList();
                var data = JsonSerializer.Deserialize<IEnumerable<string>>(serialized);
                // A stored "null" decodes to an empty list, not to null.
                if (data == null)
                {
                    return list;
                }

                if (skipInvalidItems)
                {
                    data.ForEach(item =>
                    {
                        try
                        {
                            var value = (TItem?)decoder.Invoke(item);
                            // Items that decode to null are dropped, so a list that held nulls
                            // comes back shorter.
                            if (value is null)
                            {
                                return;
                            }

                            addAction(value, list);
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Failed to decode persisted {0} list item: {1}", typeof(TItem).Name, ex);
                        }
                    });

                    return list;
                }

                data.ForEach(item =>
                {
                    var value = (TItem?)decoder.Invoke(item);
                    if (value is null)
                    {
                        return;
                    }

                    addAction(value, list);
                });

                return list;
            });
    }

    protected void RegisterEnumerableType<TItem>()
    {
        var decoder = GetDecoder(typeof(TItem));
        var encoder = GetEncoder(typeof(TItem));

        // This works like the list registration but always builds a List and has no skip option.
        RegisterCustomType<IEnumerable<TItem?>>(
            list => JsonSerializer.Serialize<IEnumerable<string>>(list.Select(item =>
                encoder.Invoke(item))), serialized =>
            {
                var list = new List<TItem?>();
                var data = JsonSerializer.Deserialize<IEnumerable<string>>(serialized);
                if (data == null)
                {
                    return list;
                }

                data.ForEach(item =>
                {
                    var value = (TItem?)decoder.Invoke(item);
                    if (value is null)
                    {
                        return;
                    }

                    list.Add(value);
                });

                return list;
            });
    }

    protected void RegisterDictionaryType<TKey, TValue, TDictionary>()
        where TDictionary : IDictionary<TKey, TValue>, new()
    {
        // By default, pairs whose key or value decodes to null are skipped. A duplicate key throws
        // from Add.
        RegisterDictionaryType<TKey, TValue, TDictionary>(static (key, value, dictionary) =>
        {
            if (key is not null && value is not null)
            {
                dictionary.Add(key, value);
            }
        });
    }

    protected void RegisterDictionaryType<TKey, TValue, TDictionary>(
        Action<TKey, TValue, TDictionary> addAction)
        where TDictionary : IDictionary<TKey, TValue>, new()
    {
        var keyDecoder = GetDecoder(typeof(TKey));
        var keyEncoder = GetEncoder(typeof(TKey));
        var valueDecoder = GetDecoder(typeof(TValue));
        var valueEncoder = GetEncoder(typeof(TValue));

        RegisterCustomType<TDictionary>(
            dictionary => JsonSerializer.Serialize(dictionary.Select(
                    pair => new KeyValuePair<string, string>(keyEncoder.Invoke(pair.Key), valueEncoder.Invoke(pair.Value)))),
            serialized =>
            {
                var dictionary = new TDictionary();
                var data = JsonSerializer.Deserialize<IEnumerable<KeyValuePair<string, string>>>(serialized);
                if (data == null)
                {
                    return dictionary;
                }

                // There is no per-entry error handling here, so one undecodable key or value fails
                // the whole dictionary, and GetValue falls back to the default.
                data.ForEach(item => addAction(
                    (TKey)keyDecoder.Invoke(item.Key),
                    (TValue)valueDecoder.Invoke(item.Value),
                    dictionary));

                return dictionary;
            });
    }

    /// <summary>
    /// The encoder conversion runs after encoding and before writing. The decoder conversion runs
    /// after reading and before decoding. Registering the same key twice throws.
    /// </summary>
    protected void RegisterKeyConversion(
        string key,
        ConversionDelegate encoderConversion,
        ConversionDelegate decoderConversion)
    {
        _encoderConversionMap.Add(key, encoderConversion);
        _decoderConversionMap.Add(key, decoderConversion);
    }

    [return: MaybeNull]
    protected T? GetValue<T>(string key, out bool usedDefaultValue, T? defaultValue = default, bool ignoreUsedDefault = false)
    {
        usedDefaultValue = false;

        using (_valueMapGate.EnterScope())
        {
            if (_valueMap.TryGetValue(key, out var value))
            {
                var underType = Nullable.GetUnderlyingType(typeof(T));
                var isNullable = underType != null;

                // A cached default is replaced by the caller's current default and reported
                // through usedDefaultValue. For example, if the first read of a missing key with
                // default 5 cached (5, true), a later call with default 7 returns 7. With
                // ignoreUsedDefault set, it returns the cached 5 and leaves usedDefaultValue
                // false.
                if (value.defaulted && !ignoreUsedDefault)
                {
                    usedDefaultValue = true;
                    return defaultValue!;
                }

                // Null is accepted only when T is a reference type or Nullable. A non-null value
                // must be an instance of T or of its underlying nullable type.
                if ((value.value is null && (!typeof(T).IsValueType || isNullable)) ||
                    (value.value is not null && (typeof(T).IsInstanceOfType(value.value) || value.value.GetType() == underType)))
                {
                    return (T?)value.value;
                }

                // A key read as a different type from the one it was cached under throws instead
                // of being decoded again.
                throw new Exception("The stored type for this key doesn't match");
            }
        }

        object? o;
        // The storage read and the decode run outside the lock, so two threads can decode the same
        // key at once. The last one to store its result is the one kept.
        if (_storage.TryReadValue(key, out var s))
        {
            if (_decoderConversionMap.TryGetValue(key, out var conversion))
            {
                s = conversion(s);
            }

            try
            {
                o = Decode(typeof(T), s);
            }
            catch
            {
                Log.Warning("Failed to decode the value for {0}, falling back to the default value", key);
                usedDefaultValue = true;
                o = defaultValue;
            }
        }
        else
        {
            usedDefaultValue = true;
            o = defaultValue;
        }

        lock (_valueMapGate)
        {
            // Defaults are cached too, so storage is not read again for this key until RemoveValue
            // clears the entry.
            _valueMap[key] = (o, usedDefaultValue);
        }

        return (T?)o;
    }

    [return: MaybeNull]
    protected T? GetValue<T>(string key, T? defaultValue = default)
    {
        // ignoreUsedDefault is true here, so this overload returns whatever value was cached
        // first, even if that was a default.
        return GetValue(key, out _, defaultValue, true);
    }

    /// <summary>
    /// The encoder is chosen by the value's runtime type, so value must not be null.
    /// </summary>
    protected void SetValue(string key, object value)
    {
        lock (_valueMapGate)
        {
            // The cache changes before encoding, so if the encode or write throws, the cache
            // already holds the new value while storage does not.
            _valueMap[key] = (value, false);
        }

        var s = Encode(value.GetType(), value);
        if (_encoderConversionMap.TryGetValue(key, out var conversion))
        {
            s = conversion(s);
        }

        _storage.WriteValue(key, s);
    }

    /// <summary>
    /// The encoder is chosen by the static type T, so a derived object passed as its base type is
    /// encoded with the base type's codec.
    /// </summary>
    protected void SetValue<T>(string key, T value)
    {
        lock (_valueMapGate)
        {
            _valueMap[key] = (value, false);
        }

        var s = Encode(typeof(T), value);
        if (_encoderConversionMap.TryGetValue(key, out var conversion))
        {
            s = conversion(s);
        }

        _storage.WriteValue(key, s);
    }

    public void RemoveValue(string key)
    {
        lock (_valueMapGate)
        {
            // Dropping the cache entry makes the next GetValue read storage again.
            _valueMap.Remove(key);
        }

        _storage.RemoveValue(key);
    }

    protected bool HasPersistedValue(string key)
    {
        // This checks storage directly and ignores the cache, so a cached default does not count
        // as persisted.
        return _storage.TryReadValue(key, out _);
    }

    private object? Decode(Type type, string value)
    {
        return GetDecoder(type).Invoke(value);
    }

    private string Encode(Type type, object? value)
    {
        return GetEncoder(type).Invoke(value);
    }

    private DecoderDelegate GetDecoder(Type type)
    {
        // Because && binds tighter than ||, this throws when neither source has a codec or when
        // the one found is null. Codecs registered on the store take priority over the common
        // ones.
        if (!_decoderMap.TryGetValue(type, out var decoder) && !CommonTypeEncoders.TryGetDecoder(type, out decoder) || decoder is null)
        {
            throw new Exception($"No decoder was found for {type.Name} type");
        }

        return decoder;
    }

    private EncoderDelegate GetEncoder(Type type)
    {
        if (!_encoderMap.TryGetValue(type, out var encoder) && !CommonTypeEncoders.TryGetEncoder(type, out encoder) || encoder is null)
        {
            throw new Exception($"No encoder was found for {type.Name} type");
        }

        return encoder;
    }

    public void UpdateSettingsFile()
    {
        // For file storage this rewrites the file immediately. The other storages do nothing here.
        _storage.UpdateSettingsFile();
    }
}
