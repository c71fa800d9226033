// The lookup of a cube source by its alias that DictionaryConverters/ReportReferenceConverter.cs
// calls under its obfuscated name (missing from the project's files).
using System;
using System.Linq;
using FastReport.Data;

namespace DictionaryReferences
{
    internal static class ReferenceResolver
    {
        /// <summary>The cube source of an alias in a dictionary, or null.</summary>
        public static CubeSourceBase FindCubeSource(Dictionary dictionary, string alias) =>
            dictionary.AllObjects.OfType<CubeSourceBase>()
                .FirstOrDefault(c => string.Equals(c.Alias, alias, StringComparison.OrdinalIgnoreCase));
    }
}
