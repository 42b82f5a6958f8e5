// Stand-in for devDept Eyeshot (commercial CAD engine, not served): the devDept.Eyeshot.Entities
// types 013 builds its scene from. Entities keep their properties (colour, layer, material, data)
// so the scene can be listed, selected and coloured; no mesh or solid geometry is computed, and
// transforms of entities change nothing (nothing is drawn).
namespace devDept.Eyeshot.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using devDept.Geometry;

    /// <summary>How an entity takes its colour (or line type).</summary>
    public enum colorMethodType
    {
        byLayer,
        byEntity,
        byParent
    }

    /// <summary>How a texture is mapped onto a mesh.</summary>
    public enum textureMappingType
    {
        Plate,
        Cylindrical,
        Spherical,
        Box
    }

    /// <summary>A curve that can bound a region.</summary>
    public interface ICurve
    {
    }

    /// <summary>
    /// An element of the scene.
    /// </summary>
    public abstract class Entity
    {
        /// <summary>Initializes an entity coloured by its layer.</summary>
        protected Entity()
        {
            this.ColorMethod = colorMethodType.byLayer;
            this.LineTypeMethod = colorMethodType.byLayer;
            this.Selectable = true;
            this.Visible = true;
        }

        /// <summary>Gets or sets the colour (used when <see cref="ColorMethod"/> is byEntity).</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets where the colour comes from.</summary>
        public colorMethodType ColorMethod { get; set; }

        /// <summary>Gets or sets the name of the material.</summary>
        public string MaterialName { get; set; }

        /// <summary>Gets or sets the name of the layer.</summary>
        public string LayerName { get; set; }

        /// <summary>Gets or sets whether the entity can be picked.</summary>
        public bool Selectable { get; set; }

        /// <summary>Gets or sets whether the entity is selected.</summary>
        public bool Selected { get; set; }

        /// <summary>Gets or sets whether the entity is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Gets or sets the caller's data.</summary>
        public object EntityData { get; set; }

        /// <summary>Gets or sets the name of the line type.</summary>
        public string LineTypeName { get; set; }

        /// <summary>Gets or sets where the line type comes from.</summary>
        public colorMethodType LineTypeMethod { get; set; }

        /// <summary>Transforms the entity (no geometry is kept here).</summary>
        public virtual void TransformBy(Transformation transformation)
        {
        }

        /// <summary>Rotates the entity about <paramref name="axis"/> through the origin.</summary>
        public void Rotate(double angle, Vector3D axis)
        {
            this.TransformBy(new Rotation(angle, axis));
        }

        /// <summary>Rotates the entity about <paramref name="axis"/> through <paramref name="center"/>.</summary>
        public void Rotate(double angle, Vector3D axis, Point3D center)
        {
            this.TransformBy(new Rotation(angle, axis, center));
        }

        /// <summary>Moves the entity.</summary>
        public void Translate(double x, double y, double z)
        {
            this.TransformBy(new Translation(x, y, z));
        }

        /// <summary>Gets a shallow copy of the entity.</summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>A triangle mesh.</summary>
    public class Mesh : Entity
    {
        /// <summary>Shading of a mesh.</summary>
        public enum natureType
        {
            Plain,
            PlainCurved,
            PlainCurvedBothSides,
            PlasticSmooth,
            RichPlain,
            RichSmooth,
            Smooth
        }

        /// <summary>Which edges of a mesh are drawn.</summary>
        public enum edgeStyleType
        {
            None,
            Sloped,
            CreaseOnly,
            Free
        }

        /// <summary>Gets or sets which edges are drawn.</summary>
        public edgeStyleType EdgeStyle { get; set; }

        /// <summary>Creates an arrow (cylinder and cone) along X.</summary>
        public static Mesh CreateArrow(double cylinderRadius, double cylinderLength, double coneRadius, double coneLength, int slices, natureType nature = natureType.Smooth)
        {
            return new Mesh();
        }

        /// <summary>Creates a cylinder along Z.</summary>
        public static Mesh CreateCylinder(double radius, double height, int slices, natureType nature = natureType.Smooth)
        {
            return new Mesh();
        }

        /// <summary>Creates a flat mesh from a closed outline in <paramref name="plane"/>.</summary>
        public static Mesh CreatePlanar(Plane plane, IList<Point2D> outline, natureType nature)
        {
            return new Mesh();
        }

        /// <summary>Creates a flat mesh from a closed outline of points.</summary>
        public static Mesh CreatePlanar(IList<Point3D> outline, natureType nature)
        {
            return new Mesh();
        }

        /// <summary>Extrudes a flat mesh into a prism.</summary>
        public void ExtrudePlanar(double x, double y, double z)
        {
        }

        /// <summary>Revolves a flat mesh about an axis.</summary>
        public void RevolvePlanar(double startAngle, double angle, Vector3D axis, Point3D center, int slices, natureType nature)
        {
        }

        /// <summary>Converts the mesh into a solid.</summary>
        public Solid ConvertToSolid()
        {
            return new Solid { Color = this.Color, ColorMethod = this.ColorMethod, LayerName = this.LayerName, MaterialName = this.MaterialName };
        }

        /// <summary>Applies a material with texture mapping.</summary>
        public void ApplyMaterial(string materialName, textureMappingType mapping, double textureW, double textureH)
        {
            this.MaterialName = materialName;
        }
    }

    /// <summary>A solid body.</summary>
    public class Solid : Entity
    {
        /// <summary>Subtracts <paramref name="b"/> from <paramref name="a"/>; returns the pieces.</summary>
        public static Solid[] Difference(Solid a, Solid b)
        {
            return new[] { new Solid { Color = a.Color, ColorMethod = a.ColorMethod, LayerName = a.LayerName, MaterialName = a.MaterialName } };
        }

        /// <summary>Converts the solid into a mesh.</summary>
        public Mesh ConvertToMesh(bool weldNormals = false)
        {
            return new Mesh { Color = this.Color, ColorMethod = this.ColorMethod, LayerName = this.LayerName, MaterialName = this.MaterialName };
        }
    }

    /// <summary>A flat region bounded by curves.</summary>
    public class Region : Entity
    {
        /// <summary>Initializes the region bounded by <paramref name="contours"/> in <paramref name="plane"/>.</summary>
        public Region(IList<ICurve> contours, Plane plane, bool sense)
        {
            this.Plane = plane;
        }

        /// <summary>Initializes the region bounded by <paramref name="contours"/> in <paramref name="plane"/>.</summary>
        public Region(IList<ICurve> contours, Plane plane)
            : this(contours, plane, true)
        {
        }

        /// <summary>Initializes the region bounded by one closed curve in <paramref name="plane"/>.</summary>
        public Region(ICurve contour, Plane plane)
            : this(new List<ICurve> { contour }, plane, true)
        {
        }

        /// <summary>Initializes the region bounded by one closed curve.</summary>
        public Region(ICurve contour)
        {
        }

        /// <summary>Gets the plane of the region.</summary>
        public Plane Plane { get; private set; }

        /// <summary>Converts the region into a flat mesh.</summary>
        public Mesh ConvertToMesh(double tolerance = 0, Mesh.natureType nature = Mesh.natureType.Plain)
        {
            return new Mesh();
        }

        /// <summary>Extrudes the region along its normal into a mesh.</summary>
        public Mesh ExtrudeAsMesh(double amount, double tolerance, Mesh.natureType nature)
        {
            return new Mesh();
        }

        /// <summary>Extrudes the region by (x, y, z) into a solid.</summary>
        public Solid ExtrudeAsSolid(double x, double y, double z, double tolerance)
        {
            return new Solid();
        }
    }

    /// <summary>A curve made of other curves.</summary>
    public class CompositeCurve : Entity, ICurve
    {
        /// <summary>Initializes the curve from <paramref name="curves"/>.</summary>
        public CompositeCurve(params ICurve[] curves)
        {
            this.CurveList = new List<ICurve>(curves);
        }

        /// <summary>Initializes the curve from <paramref name="curves"/>.</summary>
        public CompositeCurve(IEnumerable<ICurve> curves)
        {
            this.CurveList = new List<ICurve>(curves);
        }

        /// <summary>Gets the curves.</summary>
        public List<ICurve> CurveList { get; private set; }
    }

    /// <summary>A line segment.</summary>
    public class Line : Entity, ICurve
    {
        /// <summary>Initializes the line from <paramref name="start"/> to <paramref name="end"/>.</summary>
        public Line(Point3D start, Point3D end)
        {
            this.StartPoint = start;
            this.EndPoint = end;
        }

        /// <summary>Initializes the line from (x1, y1) to (x2, y2) in <paramref name="plane"/>.</summary>
        public Line(Plane plane, double x1, double y1, double x2, double y2)
            : this(plane.PointAt(x1, y1), plane.PointAt(x2, y2))
        {
        }

        /// <summary>Gets the start point.</summary>
        public Point3D StartPoint { get; private set; }

        /// <summary>Gets the end point.</summary>
        public Point3D EndPoint { get; private set; }
    }

    /// <summary>A circle.</summary>
    public class Circle : Entity, ICurve
    {
        /// <summary>Initializes the circle of <paramref name="radius"/> round the origin of <paramref name="plane"/>.</summary>
        public Circle(Plane plane, double radius)
        {
            this.Plane = plane;
            this.Radius = radius;
        }

        /// <summary>Gets the plane.</summary>
        public Plane Plane { get; private set; }

        /// <summary>Gets the radius.</summary>
        public double Radius { get; private set; }
    }

    /// <summary>A polyline.</summary>
    public class LinearPath : Entity, ICurve
    {
        /// <summary>Initializes the polyline through <paramref name="points"/>.</summary>
        public LinearPath(params Point3D[] points)
        {
            this.Vertices = points;
        }

        /// <summary>Initializes the polyline through <paramref name="points"/>.</summary>
        public LinearPath(IList<Point3D> points)
        {
            this.Vertices = new List<Point3D>(points).ToArray();
        }

        /// <summary>Gets or sets the vertices.</summary>
        public Point3D[] Vertices { get; set; }

        /// <summary>Gets or sets the line width.</summary>
        public float GlobalWidth { get; set; }
    }

    /// <summary>A dimension between two extension points, drawn in a plane.</summary>
    public abstract class Dimension : Entity
    {
        /// <summary>Initializes the dimension between two extension points, drawn through <paramref name="dimLinePos"/>.</summary>
        protected Dimension(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
        {
            this.Plane = plane;
            this.ExtLine1 = extLine1;
            this.ExtLine2 = extLine2;
            this.DimLinePosition = dimLinePos;
            this.TextHeight = textHeight;
        }

        /// <summary>Gets the plane of the dimension.</summary>
        public Plane Plane { get; private set; }

        /// <summary>Gets the first extension point.</summary>
        public Point3D ExtLine1 { get; private set; }

        /// <summary>Gets the second extension point.</summary>
        public Point3D ExtLine2 { get; private set; }

        /// <summary>Gets the point the dimension line passes through.</summary>
        public Point3D DimLinePosition { get; private set; }

        /// <summary>Gets or sets the text height.</summary>
        public double TextHeight { get; set; }

        /// <summary>Gets or sets the text shown instead of the measured value.</summary>
        public string TextOverride { get; set; }

        /// <summary>Gets the measured value.</summary>
        public abstract double Distance { get; }
    }

    /// <summary>A linear dimension, measured along the X axis of its plane.</summary>
    public class LinearDim : Dimension
    {
        /// <summary>Initializes the dimension between two extension points, drawn through <paramref name="dimLinePos"/>.</summary>
        public LinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
            : base(plane, extLine1, extLine2, dimLinePos, textHeight)
        {
        }

        /// <inheritdoc />
        public override double Distance
        {
            get
            {
                var d = this.ExtLine2 - this.ExtLine1;
                var x = this.Plane.AxisX;
                return Math.Abs(d.X * x.X + d.Y * x.Y + d.Z * x.Z) / x.Length;
            }
        }
    }

    /// <summary>A text in space.</summary>
    public class Text : Entity
    {
        /// <summary>Initializes the text at (x, y, z).</summary>
        public Text(double x, double y, double z, string textString, double height)
        {
            this.InsertionPoint = new Point3D(x, y, z);
            this.TextString = textString;
            this.Height = height;
        }

        /// <summary>Gets the insertion point.</summary>
        public Point3D InsertionPoint { get; private set; }

        /// <summary>Gets or sets the text.</summary>
        public string TextString { get; set; }

        /// <summary>Gets or sets the text height.</summary>
        public double Height { get; set; }

        /// <summary>Gets or sets whether the text always faces the viewer.</summary>
        public bool Billboard { get; set; }
    }

    /// <summary>An instance of a block.</summary>
    public class BlockReference : Entity
    {
        /// <summary>Initializes an instance of <paramref name="blockName"/> at <paramref name="insertionPoint"/>.</summary>
        public BlockReference(Point3D insertionPoint, string blockName)
        {
            this.InsertionPoint = insertionPoint;
            this.BlockName = blockName;
            this.Transformation = new Translation(insertionPoint.X, insertionPoint.Y, insertionPoint.Z);
        }

        /// <summary>Gets or sets the placement of the block (block coordinates to scene).</summary>
        public Transformation Transformation { get; set; }

        /// <summary>Applies <paramref name="transformation"/> after the placement.</summary>
        public override void TransformBy(Transformation transformation)
        {
            this.Transformation = transformation * this.Transformation;
        }

        /// <summary>Gets the insertion point.</summary>
        public Point3D InsertionPoint { get; private set; }

        /// <summary>Gets the name of the block.</summary>
        public string BlockName { get; private set; }
    }
}
