/*
 * Writes each DXF group as two lines, the group code and then its value, so callers must write
 * Begin, then the entities, then End. Every entity goes on layer "0", and all numbers use the
 * invariant culture, so a decimal point is written whatever the machine's culture.
 */
using System.Globalization;
using System.IO;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Minimal ASCII DXF (R12): an ENTITIES section of LINE, CIRCLE and TEXT in model units.
    /// </summary>
    internal static class DxfWriter
    {
        /// <summary>Text height in model units.</summary>
        private const double TextHeight = 10;

        public static void Begin(TextWriter writer)
        {
            Pair(writer, 0, "SECTION");
            Pair(writer, 2, "ENTITIES");
        }

        public static void End(TextWriter writer)
        {
            Pair(writer, 0, "ENDSEC");
            Pair(writer, 0, "EOF");
        }

        public static void Line(TextWriter writer, vp_Point start, vp_Point end)
        {
            Pair(writer, 0, "LINE");
            Pair(writer, 8, "0");
            Point(writer, 10, start);
            Point(writer, 11, end);
        }

        public static void Circle(TextWriter writer, vp_Point center, double radius)
        {
            Pair(writer, 0, "CIRCLE");
            Pair(writer, 8, "0");
            Point(writer, 10, center);
            Pair(writer, 40, Number(radius));
        }

        public static void Text(TextWriter writer, vp_Point position, string text)
        {
            // Null or empty text writes no entity at all.
            if (string.IsNullOrEmpty(text))
                return;
            Pair(writer, 0, "TEXT");
            Pair(writer, 8, "0");
            Point(writer, 10, position);
            Pair(writer, 40, Number(TextHeight));
            Pair(writer, 1, text);
        }

        /// <summary>
        /// A point is three groups, code, code+10 and code+20: 10/20/30 for a LINE start and
        /// 11/21/31 for its end. Z is always 0.
        /// </summary>
        private static void Point(TextWriter writer, int code, vp_Point point)
        {
            Pair(writer, code, Number(point.X));
            Pair(writer, code + 10, Number(point.Y));
            Pair(writer, code + 20, "0.0");
        }

        /// <summary>
        /// At least one and at most four decimals: 3 gives "3.0", 2.123456 gives "2.1235".
        /// </summary>
        private static string Number(double value)
        {
            return value.ToString("0.0###", CultureInfo.InvariantCulture);
        }

        private static void Pair(TextWriter writer, int code, string value)
        {
            writer.WriteLine(code.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(value);
        }
    }
}
