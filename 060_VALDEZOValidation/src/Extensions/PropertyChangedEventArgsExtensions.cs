/*
 * Tests whether a property-change name refers to a collection's Count or to chosen properties of
 * any indexed item. It builds a regular expression from propertyBase and matches it anywhere in
 * PropertyName.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace VALDEZO.Validation.Extensions
{
    internal static class PropertyChangedEventArgsExtensions
    {
        public static bool IsMatchCollectionProperty(this PropertyChangedEventArgs args, string propertyBase, bool matchCollectionCountChanged, params string[] singleItemProperties)
        {
            var pattern = new System.Text.StringBuilder(propertyBase);
            const string CountPropertyName = "Count";

            if (matchCollectionCountChanged && singleItemProperties != null && singleItemProperties.Length > 0)
            {
                // With base "Loads.Pointloads" and item "s" this yields
                // Loads.Pointloads(\.Count|(\[\d+\]\.(s))), which matches both
                // "Loads.Pointloads.Count" and "Loads.Pointloads[3].s".
                pattern.AppendFormat(@"(\.{0}|(\[\d+\]\.({1})))", CountPropertyName, string.Join("|", singleItemProperties));
            }
            else if (matchCollectionCountChanged)
            {
                pattern.AppendFormat(@"(\.{0})", CountPropertyName);
            }
            else if (singleItemProperties != null && singleItemProperties.Length > 0)
            {
                pattern.AppendFormat(@"(\[\d+\]\.({0}))", string.Join("|", singleItemProperties));
            }
            else
            {
                // Asking for neither Count nor item properties is rejected, since the pattern
                // would then be just the bare base name.
                throw new InvalidOperationException("Nicht auf Anzahländerung oder einzelne Eigenschaften hören, macht keinen Sinn");
            }

            return Regex.IsMatch(args.PropertyName, pattern.ToString());
        }
    }

}
