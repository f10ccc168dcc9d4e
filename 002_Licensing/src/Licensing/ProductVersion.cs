/*
 * Keeps a fixed set of shared ProductVersion instances and maps version text onto them. A number
 * is parsed with the invariant culture, multiplied by ten, rounded to an integer key and looked up
 * in a table built from those instances. Parse and TryParse therefore create no new objects, so a
 * parsed version is the same instance as its static field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading.Manager;
using CymeLor.Globals;
using Resources;

namespace Licensing
{
    internal class ProductVersion
    {
        private double _version;

        public ProductVersion(double version)
        {
            _version = version;
        }

        public double Value { get => _version; set => _version = value; }
        public static readonly ProductVersion Version1_1 = new ProductVersion(1.1);
        public static readonly ProductVersion Version1_2 = new ProductVersion(1.2);
        public static readonly ProductVersion Version1_3 = new ProductVersion(1.3);
        public static readonly ProductVersion Version1_4 = new ProductVersion(1.4);
        public static readonly ProductVersion Version3_1 = new ProductVersion(3.1);
        public static readonly ProductVersion Version3_2 = new ProductVersion(3.2);
        public static readonly ProductVersion Version3_3 = new ProductVersion(3.3);
        public static readonly ProductVersion Version4_1 = new ProductVersion(4.1);
        public static readonly ProductVersion Version4_2 = new ProductVersion(4.2);
        public static readonly ProductVersion Version4_3 = new ProductVersion(4.3);
        public static readonly ProductVersion Version4_4 = new ProductVersion(4.4);
        public static readonly ProductVersion Version4_5 = new ProductVersion(4.5);
        public static readonly ProductVersion Version6 = new ProductVersion(6d);

        /// <summary>
        /// Keys are tenths, so 4.5 maps to 45 and 6 maps to 60. Two entries with equal keys would
        /// throw while the type initializes.
        /// </summary>
        private static readonly Dictionary<int, ProductVersion> _versionLookup = new Dictionary<int, ProductVersion> {
        { ToIntKey(Version1_1.Value), Version1_1 },
            { ToIntKey(Version1_2.Value), Version1_2 },
            { ToIntKey(Version1_3.Value), Version1_3 },
            { ToIntKey(Version1_4.Value), Version1_4 },
            { ToIntKey(Version3_1.Value), Version3_1 },
            { ToIntKey(Version3_2.Value), Version3_2 },
            { ToIntKey(Version3_3.Value), Version3_3 },
            { ToIntKey(Version4_1.Value), Version4_1 },
            { ToIntKey(Version4_2.Value), Version4_2 },
            { ToIntKey(Version4_3.Value), Version4_3 },
            { ToIntKey(Version4_4.Value), Version4_4 },
            { ToIntKey(Version4_5.Value), Version4_5 },
            { ToIntKey(Version6.Value), Version6 }
    };

        /// <summary>
        /// Rounding absorbs binary error: 1.1 * 10 evaluates slightly above 11 and still gives 11.
        /// Values between listed versions snap to the nearest tenth, so 1.14 becomes 11, which is
        /// Version1_1.
        /// </summary>
        private static int ToIntKey(double version)
            => (int)Math.Round(version * 10);

        /// <summary>
        /// Replaces GetString6 with GetString7 before parsing. Text that is not a number throws,
        /// and a number with no listed version returns null.
        /// </summary>
        public static ProductVersion? Parse(string version)
        {
            version = version.Replace(ResourceStrings.GetString6(), ResourceStrings.GetString7());
            if (!double.TryParse(version, NumberStyles.Any, CultureInfo.InvariantCulture, out double v))
                throw new ArgumentException(ResourceStrings.GetString8());

            return _versionLookup.TryGetValue(ToIntKey(v), out var ver) ? ver : null;
        }

        /// <summary>
        /// Uses the same mapping as Parse, but non-numeric text is logged and returns false instead
        /// of throwing. An unknown number also returns false and leaves right null.
        /// </summary>
        public static bool TryParse(string version, out ProductVersion? right)
        {
            right = null;
            version = version.Replace(ResourceStrings.GetString6(), ResourceStrings.GetString7());
            if (!double.TryParse(version, NumberStyles.Any, CultureInfo.InvariantCulture, out double v))
            {
                Logger.Debug(ResourceStrings.GetString8());
                return false;
            }
            return _versionLookup.TryGetValue(ToIntKey(v), out right);
        }

        /// <summary>
        /// Uses invariant formatting, so 4.5 prints with a dot in every culture and 6 prints as 6.
        /// </summary>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }
}
