// Stand-in for devDept Eyeshot's native x64 WPF assembly (commercial CAD engine, not served): the
// DWG and PDF readers and writers that 064 (SellaVia.Eyeshot) looks up by name in
// x64/devDept.Eyeshot.Control.x64.Wpf.v20.dll. Like the rest of the Eyeshot stand-in it draws
// nothing: a writer writes the file it is given with the plain data of the model's layers, blocks
// and entities (the DWG as plain text, not a DWG; the PDF as text pages, no 3D content), and the
// reader reads no DWG and adds nothing to the scene.
namespace devDept.Eyeshot.Translators
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using devDept.Eyeshot.Entities;

    /// <summary>File format of an AutoCAD export (the same values as SellaVia.Eyeshot.AutocadFormatType).</summary>
    public enum formatType
    {
        DWG
    }

    /// <summary>AutoCAD file version of an export (the same values as SellaVia.Eyeshot.AutocadVersionType).</summary>
    public enum versionType
    {
        VERSION_2007
    }

    /// <summary>Parameters of the DWG writer.</summary>
    public class WriteAutodeskParams : WriteParamsWithDrawings
    {
        /// <summary>
        /// Initializes the parameters of writing <paramref name="model"/>; the two options are kept
        /// but change nothing here, <paramref name="unitScale"/> is written in the file's header.
        /// </summary>
        public WriteAutodeskParams(Model model, Drawings drawings, bool option1, bool option2, double unitScale)
            : base(model, drawings)
        {
            this.UnitScale = unitScale;
        }

        /// <summary>Gets or sets the file format.</summary>
        public formatType Format { get; set; }

        /// <summary>Gets or sets the AutoCAD version.</summary>
        public versionType Version { get; set; }

        /// <summary>Gets the unit scale.</summary>
        public double UnitScale { get; private set; }
    }

    /// <summary>The DWG writer: writes the model's plain data as text.</summary>
    public class WriteAutodesk : WriteFileAsyncWithUnits
    {
        /// <summary>Initializes a writer of <paramref name="fileName"/>.</summary>
        public WriteAutodesk(WriteAutodeskParams parameters, string fileName)
            : base(parameters, fileName)
        {
        }

        /// <inheritdoc />
        protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            var parameters = (WriteAutodeskParams)this.Parameters;
            var lines = new List<string>
            {
                "Eyeshot stand-in: not a DWG file; the plain data of the model.",
                string.Format(CultureInfo.InvariantCulture, "Format {0}, version {1}, unit scale {2}", parameters.Format, parameters.Version, parameters.UnitScale)
            };
            lines.AddRange(PlainData.Lines(parameters.Model));
            File.WriteAllLines(this.FileName, lines);
        }
    }

    /// <summary>Parameters of the PDF writer.</summary>
    public class WritePdfParams : WriteParamsWithDrawings
    {
        /// <summary>Initializes the parameters of writing <paramref name="model"/>.</summary>
        public WritePdfParams(Model model)
            : base(model, null)
        {
        }
    }

    /// <summary>The PDF writer: writes the model's plain data as text pages.</summary>
    public class WritePdf : WriteFileAsync
    {
        /// <summary>Initializes a writer of <paramref name="fileName"/>.</summary>
        public WritePdf(WritePdfParams parameters, string fileName)
            : base(parameters, fileName)
        {
        }

        /// <inheritdoc />
        protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            var lines = new List<string> { "Eyeshot stand-in: no 3D content; the plain data of the model." };
            lines.AddRange(PlainData.Lines(this.Parameters.Model));
            PlainData.WritePdf(this.FileName, lines);
        }
    }

    /// <summary>The DWG reader: reads no DWG and adds nothing to the scene.</summary>
    public class ReadAutodesk : ReadFileAsyncWithDrawings
    {
        /// <summary>Initializes a reader of <paramref name="fileName"/>.</summary>
        public ReadAutodesk(string fileName, string password, bool fixErrors, bool skipHatches, bool skipProxies)
            : base(fileName)
        {
        }

        /// <inheritdoc />
        protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
        }

        /// <inheritdoc />
        public override void AddToScene(devDept.Eyeshot.Environment environment)
        {
        }
    }

    /// <summary>The plain data of a model, one line a layer, block and entity.</summary>
    internal static class PlainData
    {
        private const int LinesPerPage = 64;

        public static IEnumerable<string> Lines(Model model)
        {
            foreach (var layer in model.Layers)
                yield return string.Format("Layer {0} {1}", layer.Name, layer.Visible ? "on" : "off");
            foreach (var block in model.Blocks)
            {
                yield return "Block " + block.Name;
                foreach (var entity in block.Entities)
                    yield return "  " + Line(entity);
            }
            foreach (var entity in model.Entities)
                yield return Line(entity);
        }

        /// <summary>The entity's type and its public values, e.g. "Line LayerName=Rail StartPoint=0, 0, 0 ...".</summary>
        private static string Line(Entity entity)
        {
            var values = entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => new { p.Name, Value = p.GetValue(entity) })
                .Where(v => v.Value != null)
                .Select(v => v.Name + "=" + Format(v.Value));
            return entity.GetType().Name + " " + string.Join(" ", values);
        }

        private static string Format(object value)
        {
            if (value is string text)
                return text;
            if (value is IEnumerable items)
                return "[" + string.Join("; ", items.Cast<object>().Select(Format)) + "]";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Writes <paramref name="lines"/> as A4 pages of Helvetica text (PDF 1.4).</summary>
        public static void WritePdf(string fileName, IList<string> lines)
        {
            var pages = Enumerable.Range(0, Math.Max(1, (lines.Count + LinesPerPage - 1) / LinesPerPage))
                .Select(i => lines.Skip(i * LinesPerPage).Take(LinesPerPage)).ToList();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")), pages.Count),
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
                foreach (var line in pages[i])
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {0} 0 R >>", 5 + 2 * i));
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", content.Length, content));
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(fileName, pdf.ToString(), Encoding.ASCII);
        }

        /// <summary>Printable ASCII only, with the PDF string delimiters escaped.</summary>
        private static string Escape(string line)
        {
            var text = new StringBuilder();
            foreach (var c in line)
            {
                if (c == '\\' || c == '(' || c == ')')
                    text.Append('\\');
                text.Append(c >= ' ' && c <= '~' ? c : '?');
            }
            return text.ToString();
        }
    }
}
