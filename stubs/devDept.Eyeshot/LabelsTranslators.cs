// Stand-in for devDept Eyeshot (commercial CAD engine, not served): the devDept.Eyeshot.Labels
// label types and the devDept.Eyeshot.Translators base types that 013 and 064 (SellaVia.Eyeshot)
// name. The concrete DWG/PDF readers and writers are looked up by 025's NativeAssemblyLoader in
// Eyeshot's own native assembly, so only their bases are here.
namespace devDept.Eyeshot.Labels
{
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;
    using devDept.Geometry;

    /// <summary>A label placed at a point of the scene.</summary>
    public abstract class Label
    {
        /// <summary>Initializes a visible label at <paramref name="anchorPoint"/>.</summary>
        protected Label(Point3D anchorPoint)
        {
            this.AnchorPoint = anchorPoint;
            this.Visible = true;
            this.Selectable = true;
        }

        /// <summary>Gets or sets the point the label is anchored to.</summary>
        public Point3D AnchorPoint { get; set; }

        /// <summary>Gets or sets whether the label is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Gets or sets whether the label can be picked.</summary>
        public bool Selectable { get; set; }

        /// <summary>Gets or sets whether the label is selected.</summary>
        public bool Selected { get; set; }
    }

    /// <summary>A text with a leader line to its anchor point.</summary>
    [Serializable]
    public class LeaderAndText : Label, ISerializable
    {
        /// <summary>Initializes the label.</summary>
        public LeaderAndText(Point3D anchorPoint, string text, Font font, Color color, Vector2D offset)
            : base(anchorPoint)
        {
            this.Text = text;
            this.Font = font;
            this.Color = color;
            this.Offset = offset;
            this.Alignment = ContentAlignment.MiddleLeft;
        }

        /// <summary>Initializes the label from serialized data.</summary>
        protected LeaderAndText(SerializationInfo info, StreamingContext context)
            : base(new Point3D(info.GetDouble("X"), info.GetDouble("Y"), info.GetDouble("Z")))
        {
            this.Text = info.GetString("Text");
        }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; }

        /// <summary>Gets or sets the text colour.</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets the offset of the text from the anchor in pixels.</summary>
        public Vector2D Offset { get; set; }

        /// <summary>Gets or sets the alignment of the text.</summary>
        public ContentAlignment Alignment { get; set; }

        /// <summary>Gets or sets the fill colour of the text box.</summary>
        public Color FillColor { get; set; }

        /// <summary>Gets or sets the fill colour while selected.</summary>
        public Color FillColorForSelection { get; set; }

        /// <inheritdoc />
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("X", this.AnchorPoint.X);
            info.AddValue("Y", this.AnchorPoint.Y);
            info.AddValue("Z", this.AnchorPoint.Z);
            info.AddValue("Text", this.Text);
        }
    }
}

namespace devDept.Eyeshot.Translators
{
    using System.ComponentModel;

    /// <summary>Drawing sheets written along with a model.</summary>
    public class Drawings
    {
    }

    /// <summary>Parameters of a file writer.</summary>
    public abstract class WriteParams
    {
        /// <summary>Initializes the parameters of writing <paramref name="model"/>.</summary>
        protected WriteParams(Model model)
        {
            this.Model = model;
        }

        /// <summary>Gets the model written.</summary>
        public Model Model { get; private set; }

        /// <summary>Gets the layers of the model (turned on or off for the export).</summary>
        public LayerKeyedCollection Layers
        {
            get { return this.Model.Layers; }
        }
    }

    /// <summary>Parameters of a file writer that also writes drawing sheets.</summary>
    public abstract class WriteParamsWithDrawings : WriteParams
    {
        /// <summary>Initializes the parameters of writing <paramref name="model"/> and <paramref name="drawings"/>.</summary>
        protected WriteParamsWithDrawings(Model model, Drawings drawings)
            : base(model)
        {
            this.Drawings = drawings;
        }

        /// <summary>Gets the drawing sheets.</summary>
        public Drawings Drawings { get; private set; }
    }

    /// <summary>A file reader run as a work unit.</summary>
    public abstract class ReadFileAsync : WorkUnit
    {
        /// <summary>Initializes a reader of <paramref name="fileName"/>.</summary>
        protected ReadFileAsync(string fileName)
        {
            this.FileName = fileName;
        }

        /// <summary>Gets the file read.</summary>
        public string FileName { get; private set; }

        /// <summary>Adds what was read to <paramref name="environment"/>.</summary>
        public abstract void AddToScene(Environment environment);
    }

    /// <summary>A file reader that also reads drawing sheets.</summary>
    public abstract class ReadFileAsyncWithDrawings : ReadFileAsync
    {
        /// <summary>Initializes a reader of <paramref name="fileName"/>.</summary>
        protected ReadFileAsyncWithDrawings(string fileName)
            : base(fileName)
        {
        }
    }

    /// <summary>A file writer run as a work unit.</summary>
    public abstract class WriteFileAsync : WorkUnit
    {
        /// <summary>Initializes a writer of <paramref name="fileName"/>.</summary>
        protected WriteFileAsync(WriteParams parameters, string fileName)
        {
            this.Parameters = parameters;
            this.FileName = fileName;
        }

        /// <summary>Gets the parameters.</summary>
        public WriteParams Parameters { get; private set; }

        /// <summary>Gets the file written.</summary>
        public string FileName { get; private set; }
    }

    /// <summary>A file writer that also writes units.</summary>
    public abstract class WriteFileAsyncWithUnits : WriteFileAsync
    {
        /// <summary>Initializes a writer of <paramref name="fileName"/>.</summary>
        protected WriteFileAsyncWithUnits(WriteParams parameters, string fileName)
            : base(parameters, fileName)
        {
        }
    }

    /// <summary>The 3D PDF writer's settings.</summary>
    public static class WritePDF
    {
        /// <summary>How the 3D content of a PDF is rendered by the viewer.</summary>
        public enum renderMode
        {
            Default,
            Solid,
            SolidWireframe,
            SolidOutline,
            BoundingBox,
            Transparent,
            TransparentWireframe,
            TransparentBoundingBox,
            TransparentBoundingBoxOutline,
            Illustration,
            ShadedIllustration,
            Wireframe,
            ShadedWireframe,
            HiddenWireframe,
            Vertices,
            ShadedVertices
        }
    }
}
