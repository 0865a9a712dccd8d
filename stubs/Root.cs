// Stand-in for the host framework: the root helpers and the Foundation and DynamicProperties types
// that the plug-in imports. It is not the host program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NationalInstruments
{
    /// <summary>Enumerable helpers of the host framework.</summary>
    public static class EnumerableExtensions
    {
        /// <summary>Returns a sequence that holds the item alone.</summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            yield return item;
        }
    }
}

namespace Foundation
{
    /// <summary>Asks a linker to keep the members of the type it sits on.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        /// <summary>Whether every member is kept.</summary>
        public bool AllMembers { get; set; }
    }
}

namespace NationalInstruments.DynamicProperties
{
    /// <summary>A product version such as 8.1.0f0: major, minor, fix, phase letter and build.</summary>
    public sealed record SchemaVersion(int Major, int Minor, int Fix, char Phase, int Build)
    {
        /// <inheritdoc/>
        public override string ToString() => FormattableString.Invariant($"{Major}.{Minor}.{Fix}{Phase}{Build}");
    }

    /// <summary>Parses product versions.</summary>
    public static class VersionExtensions
    {
        private static readonly Regex Pattern = new(@"^(\d+)\.(\d+)\.(\d+)([a-z])(\d+)$");

        /// <summary>Parses a version such as 8.1.0f0.</summary>
        public static SchemaVersion Parse(string text)
        {
            var match = Pattern.Match(text);
            if (!match.Success)
            {
                throw new FormatException($"'{text}' is not a product version.");
            }

            int Part(int group) => int.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture);
            return new SchemaVersion(Part(1), Part(2), Part(3), match.Groups[4].Value[0], Part(5));
        }
    }
}
