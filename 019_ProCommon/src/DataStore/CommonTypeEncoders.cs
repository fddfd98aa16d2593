/*
 * Keeps a fixed table from a runtime Type to a pair of delegates that turn values of that type
 * into strings and back. The static constructor fills the table once, and after that callers only
 * read it through the Type extension methods. The Try variants report a missing type with false
 * and a null delegate, while GetEncoder and GetDecoder throw. Lookups use the exact type, so
 * DateTime and DateTime? each need their own entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using Pro.Common.Mathematics;
using Pro.Common.Time;
using Pro.Common.Utility;

namespace Pro.Common.DataStore
{
    public static class CommonTypeEncoders
    {
        /// <summary>
        /// Custom format with second precision and a zzz UTC offset, so the sub-second part of a
        /// DateTime is lost when it is encoded and decoded again.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:sszzz";

        /// <summary>
        /// Only RegisterType writes to this table, and it is called only from the static
        /// constructor; every later access is a read by exact Type key.
        /// </summary>
        private static readonly Dictionary<Type, TypeEncoder> _typeMap;

        static CommonTypeEncoders()
        {
            _typeMap = new Dictionary<Type, TypeEncoder>();
            RegisterCommonTypes();
        }

        public static bool HasEncoder(this Type type)
        {
            return _typeMap.ContainsKey(type);
        }

        public static bool TryGetEncoder(this Type type, out EncoderDelegate? encoder)
        {
            TypeEncoder? typeEncoder = null;
            bool found = _typeMap.TryGetValue(type, out typeEncoder);

            encoder = typeEncoder?.Encoder ?? null;

            return found;
        }

        public static bool TryGetDecoder(this Type type, out DecoderDelegate? decoder)
        {
            TypeEncoder? typeEncoder = null;
            bool found = _typeMap.TryGetValue(type, out typeEncoder);

            decoder = typeEncoder?.Decoder ?? null;

            return found;
        }

        public static EncoderDelegate GetEncoder(this Type type)
        {
            EncoderDelegate? encoder = null;
            bool found = type.TryGetEncoder(out encoder);

            if (!found || encoder == null)
            {
                // A missing registration is reported as a general Exception that names the type.
                throw new Exception($"No encoder was found for the {type.Name} type");
            }

            return encoder;
        }

        public static DecoderDelegate GetDecoder(this Type type)
        {
            DecoderDelegate? decoder = null;
            bool found = type.TryGetDecoder(out decoder);

            if (!found || decoder == null)
            {
                throw new Exception($"No decoder was found for the {type.Name} type");
            }

            return decoder;
        }

        /// <summary>
        /// Wraps the typed pair in untyped delegates: the encoder casts its argument to T before
        /// calling the typed function, so an argument of another type fails at that cast.
        /// Registering the same T twice throws, and because this runs inside the static
        /// constructor, that leaves the class unusable.
        /// </summary>
        private static void RegisterType<T>(Func<T, string> encoder, Func<string, T> decoder)
        {
            if (_typeMap.ContainsKey(typeof(T)))
            {
                throw new InvalidOperationException("Type is already registered");
            }

            _typeMap.Add(
                    typeof(T),
                    new TypeEncoder(
                    v => encoder((T)v),
                    v => decoder(v)));
        }

        private static void RegisterCommonTypes()
        {
            // A null string encodes as empty text, so null and "" both decode to "".
            RegisterType(
                    (string v) => v ?? string.Empty,
                    (v) => v);

            RegisterType(
                    (bool v) => v.Encode(),
                    (v) => BooleanExtensions.Decode(v));

            // Numbers use the invariant culture on both sides, so 1.5 is written as "1.5" whatever
            // the machine's locale, and it parses back the same way.
            RegisterType(
                    (byte v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => byte.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (sbyte v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => sbyte.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (ushort v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => ushort.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (short v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => short.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (uint v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => uint.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (int v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => int.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (ulong v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => ulong.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (long v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => long.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (float v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => float.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (double v) => v.ToString(CultureInfo.InvariantCulture),
                    (v) => double.Parse(v, CultureInfo.InvariantCulture));

            RegisterType(
                    (Color v) => v.EncodeColor(),
                    (v) => ColorExtensions.DecodeColor(v));

            // Guid.Empty encodes as empty text, and blank text decodes to Guid.Empty; other values
            // are written in the default hyphenated form in upper case.
            RegisterType(
                    (Guid v) => v != Guid.Empty
                        ? v.ToString().ToUpperInvariant()
                        : string.Empty,
                    (v) => !string.IsNullOrWhiteSpace(v)
                        ? System.Guid.Parse(v)
                        : System.Guid.Empty);

            // DateTime.Parse reads the offset written by zzz and returns local time; blank text
            // yields default(DateTime).
            RegisterType(
                    (DateTime v) => v.ToString(DateTimeFormat),
                    (v) => string.IsNullOrWhiteSpace(v)
                        ? default(DateTime)
                        : DateTime.Parse(v));

            // Null encodes as empty text, and blank text decodes back to null rather than to
            // default(DateTime).
            RegisterType(
                    (DateTime? v) => v?.ToString(DateTimeFormat) ?? string.Empty,
                    (v) => string.IsNullOrWhiteSpace(v)
                        ? default(DateTime?)
                        : DateTime.Parse(v));

            // The "O" round-trip format keeps fractional ticks and the offset, so these values are
            // not cut to whole seconds.
            RegisterType(
                    (DateTimeOffset v) => v.ToString("O") ?? string.Empty,
                    (v) => string.IsNullOrWhiteSpace(v)
                        ? default(DateTimeOffset)
                        : DateTimeOffset.Parse(v));

            RegisterType(
                    (DateTimeOffset? v) => v?.ToString("O") ?? string.Empty,
                    (v) => string.IsNullOrWhiteSpace(v)
                        ? default(DateTimeOffset?)
                        : DateTimeOffset.Parse(v));

            // The whole URI is percent-escaped, so ':' becomes %3A and '/' becomes %2F. Decoding
            // unescapes the text, and the result must be an absolute URI because new Uri(string)
            // throws otherwise.
            RegisterType(
                    (Uri v) => v != null
                        ? Uri.EscapeDataString(v.ToString())
                        : string.Empty,
                    (v) => string.IsNullOrWhiteSpace(v)
                        ? null
                        : new Uri(Uri.UnescapeDataString(v)));

            RegisterType(
                    (TimeSlice v) => v.Encode(),
                    (v) => TimeSliceHelper.Decode(v));

            // Geometry types are registered once per element type, because Angle<double> and
            // Angle<int> are different dictionary keys.
            RegisterType(
                    (Angle<double> v) => v.Encode(),
                    (v) => AngleExtensions.Decode<double>(v));

            RegisterType(
                    (Vector2<double> v) => v.Encode(),
                    (v) => Vector2Extensions.Decode<double>(v));

            RegisterType(
                    (Rect<double> v) => v.Encode(),
                    (v) => RectExtensions.Decode<double>(v));

            RegisterType(
                    (Angle<int> v) => v.Encode(),
                    (v) => AngleExtensions.Decode<int>(v));

            RegisterType(
                    (Vector2<int> v) => v.Encode(),
                    (v) => Vector2Extensions.Decode<int>(v));

            RegisterType(
                    (Rect<int> v) => v.Encode(),
                    (v) => RectExtensions.Decode<int>(v));
        }

        /// <summary>
        /// Immutable pair of untyped delegates, stored once per type in the table.
        /// </summary>
        private sealed class TypeEncoder
        {
            public EncoderDelegate Encoder { get; }
            public DecoderDelegate Decoder { get; }

            public TypeEncoder(EncoderDelegate encoder, DecoderDelegate decoder)
            {
                Encoder = encoder;
                Decoder = decoder;
            }
        }
    }
}
