// Stand-in for devDept Eyeshot (commercial CAD engine, not served): the devDept.Geometry value
// types that 013 builds its scene with. Points, vectors, planes and transformations do their
// arithmetic for real (4x4 matrices, rotations about an axis through a point).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Eyeshot")]

namespace devDept.Geometry
{
    using System;

    /// <summary>Angle constants.</summary>
    public static class MathHelper
    {
        /// <summary>π/2.</summary>
        public const double HalfPI = Math.PI / 2;

        /// <summary>3π/2.</summary>
        public const double ThreeHalvesOfPI = 3 * Math.PI / 2;
    }

    /// <summary>A point in the plane.</summary>
    public class Point2D
    {
        /// <summary>Initializes the point (0, 0).</summary>
        public Point2D()
        {
        }

        /// <summary>Initializes the point (x, y).</summary>
        public Point2D(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>Gets or sets X.</summary>
        public double X { get; set; }

        /// <summary>Gets or sets Y.</summary>
        public double Y { get; set; }

        /// <summary>Moves the point by <paramref name="transformation"/> (taken at z = 0).</summary>
        public virtual void TransformBy(Transformation transformation)
        {
            var p = transformation.Apply(this.X, this.Y, 0, 1);
            this.X = p[0];
            this.Y = p[1];
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}", this.X, this.Y);
        }
    }

    /// <summary>A point in space (a plane point with a Z).</summary>
    public class Point3D : Point2D
    {
        /// <summary>Initializes the point (0, 0, 0).</summary>
        public Point3D()
        {
        }

        /// <summary>Initializes the point (x, y, 0).</summary>
        public Point3D(double x, double y)
            : this(x, y, 0)
        {
        }

        /// <summary>Initializes the point (x, y, z).</summary>
        public Point3D(double x, double y, double z)
            : base(x, y)
        {
            this.Z = z;
        }

        /// <summary>Gets the origin (a new point each time).</summary>
        public static Point3D Origin
        {
            get { return new Point3D(); }
        }

        /// <summary>Gets or sets Z.</summary>
        public double Z { get; set; }

        /// <summary>Moves the point by <paramref name="vector"/>.</summary>
        public static Point3D operator +(Point3D point, Vector3D vector)
        {
            return new Point3D(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }

        /// <summary>Gets the vector from <paramref name="b"/> to <paramref name="a"/>.</summary>
        public static Vector3D operator -(Point3D a, Point3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        /// <summary>Moves the point by <paramref name="transformation"/>.</summary>
        public override void TransformBy(Transformation transformation)
        {
            var p = transformation.Apply(this.X, this.Y, this.Z, 1);
            this.X = p[0];
            this.Y = p[1];
            this.Z = p[2];
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}, {2}", this.X, this.Y, this.Z);
        }
    }

    /// <summary>A vector in the plane.</summary>
    public class Vector2D
    {
        /// <summary>Initializes the vector (x, y).</summary>
        public Vector2D(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>Gets or sets X.</summary>
        public double X { get; set; }

        /// <summary>Gets or sets Y.</summary>
        public double Y { get; set; }
    }

    /// <summary>A vector in space.</summary>
    public class Vector3D
    {
        /// <summary>Initializes the vector (x, y, z).</summary>
        public Vector3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>Gets the unit X vector.</summary>
        public static Vector3D AxisX
        {
            get { return new Vector3D(1, 0, 0); }
        }

        /// <summary>Gets the unit Y vector.</summary>
        public static Vector3D AxisY
        {
            get { return new Vector3D(0, 1, 0); }
        }

        /// <summary>Gets the unit Z vector.</summary>
        public static Vector3D AxisZ
        {
            get { return new Vector3D(0, 0, 1); }
        }

        /// <summary>Gets or sets X.</summary>
        public double X { get; set; }

        /// <summary>Gets or sets Y.</summary>
        public double Y { get; set; }

        /// <summary>Gets or sets Z.</summary>
        public double Z { get; set; }

        /// <summary>Gets the length.</summary>
        public double Length
        {
            get { return Math.Sqrt(this.X * this.X + this.Y * this.Y + this.Z * this.Z); }
        }
    }

    /// <summary>A plane: an origin and two in-plane axes.</summary>
    public class Plane
    {
        /// <summary>Initializes the plane through <paramref name="origin"/> spanned by <paramref name="axisX"/> and <paramref name="axisY"/>.</summary>
        public Plane(Point3D origin, Vector3D axisX, Vector3D axisY)
        {
            this.Origin = origin;
            this.AxisX = axisX;
            this.AxisY = axisY;
        }

        /// <summary>Gets the XY plane.</summary>
        public static Plane XY
        {
            get { return new Plane(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY); }
        }

        /// <summary>Gets the YZ plane.</summary>
        public static Plane YZ
        {
            get { return new Plane(Point3D.Origin, Vector3D.AxisY, Vector3D.AxisZ); }
        }

        /// <summary>Gets the XZ plane.</summary>
        public static Plane XZ
        {
            get { return new Plane(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisZ); }
        }

        /// <summary>Gets the origin.</summary>
        public Point3D Origin { get; private set; }

        /// <summary>Gets the in-plane X axis.</summary>
        public Vector3D AxisX { get; private set; }

        /// <summary>Gets the in-plane Y axis.</summary>
        public Vector3D AxisY { get; private set; }

        /// <summary>Rotates the plane by <paramref name="angle"/> about <paramref name="axis"/> through the origin.</summary>
        public void Rotate(double angle, Vector3D axis)
        {
            this.TransformBy(new Rotation(angle, axis));
        }

        /// <summary>Rotates the plane by <paramref name="angle"/> about <paramref name="axis"/> through <paramref name="center"/>.</summary>
        public void Rotate(double angle, Vector3D axis, Point3D center)
        {
            this.TransformBy(new Rotation(angle, axis, center));
        }

        /// <summary>Moves the plane (origin and axes) by <paramref name="transformation"/>.</summary>
        public void TransformBy(Transformation transformation)
        {
            this.Origin = transformation.Transform(this.Origin);
            this.AxisX = transformation.Transform(this.AxisX);
            this.AxisY = transformation.Transform(this.AxisY);
        }

        /// <summary>Gets the point of plane coordinates (<paramref name="u"/>, <paramref name="v"/>).</summary>
        public Point3D PointAt(double u, double v)
        {
            return new Point3D(
                this.Origin.X + u * this.AxisX.X + v * this.AxisY.X,
                this.Origin.Y + u * this.AxisX.Y + v * this.AxisY.Y,
                this.Origin.Z + u * this.AxisX.Z + v * this.AxisY.Z);
        }
    }

    /// <summary>
    /// An affine transformation (4x4 matrix, column vectors: p' = M p).
    /// </summary>
    public class Transformation
    {
        /// <summary>The matrix, row by row.</summary>
        protected readonly double[,] m_matrix;

        /// <summary>Initializes the identity.</summary>
        public Transformation()
        {
            this.m_matrix = new double[4, 4];
            for (var i = 0; i < 4; i++)
            {
                this.m_matrix[i, i] = 1;
            }
        }

        /// <summary>Gets or sets an element of the matrix.</summary>
        public double this[int row, int column]
        {
            get { return this.m_matrix[row, column]; }
            set { this.m_matrix[row, column] = value; }
        }

        /// <summary>Gets the transformation that applies <paramref name="b"/> first, then <paramref name="a"/>.</summary>
        public static Transformation operator *(Transformation a, Transformation b)
        {
            var result = new Transformation();
            for (var i = 0; i < 4; i++)
            {
                for (var j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (var k = 0; k < 4; k++)
                    {
                        sum += a.m_matrix[i, k] * b.m_matrix[k, j];
                    }

                    result.m_matrix[i, j] = sum;
                }
            }

            return result;
        }

        /// <summary>Transforms <paramref name="point"/> into a new point.</summary>
        public Point3D Transform(Point3D point)
        {
            var p = this.Apply(point.X, point.Y, point.Z, 1);
            return new Point3D(p[0], p[1], p[2]);
        }

        /// <summary>Transforms <paramref name="vector"/> (no translation) into a new vector.</summary>
        public Vector3D Transform(Vector3D vector)
        {
            var p = this.Apply(vector.X, vector.Y, vector.Z, 0);
            return new Vector3D(p[0], p[1], p[2]);
        }

        internal double[] Apply(double x, double y, double z, double w)
        {
            var input = new[] { x, y, z, w };
            var result = new double[4];
            for (var i = 0; i < 4; i++)
            {
                for (var k = 0; k < 4; k++)
                {
                    result[i] += this.m_matrix[i, k] * input[k];
                }
            }

            return result;
        }
    }

    /// <summary>A translation by (x, y, z).</summary>
    public class Translation : Transformation
    {
        /// <summary>Initializes the translation by (x, y, z).</summary>
        public Translation(double x, double y, double z)
        {
            this.m_matrix[0, 3] = x;
            this.m_matrix[1, 3] = y;
            this.m_matrix[2, 3] = z;
        }

        /// <summary>Initializes the translation by <paramref name="vector"/>.</summary>
        public Translation(Vector3D vector)
            : this(vector.X, vector.Y, vector.Z)
        {
        }
    }

    /// <summary>A scaling by (x, y, z) about the origin.</summary>
    public class Scaling : Transformation
    {
        /// <summary>Initializes the scaling by (x, y, z).</summary>
        public Scaling(double x, double y, double z)
        {
            this.m_matrix[0, 0] = x;
            this.m_matrix[1, 1] = y;
            this.m_matrix[2, 2] = z;
        }
    }

    /// <summary>A rotation by an angle (radians, right-hand rule) about an axis.</summary>
    public class Rotation : Transformation
    {
        /// <summary>Initializes the rotation by <paramref name="angle"/> about <paramref name="axis"/> through the origin.</summary>
        public Rotation(double angle, Vector3D axis)
            : this(angle, axis, Point3D.Origin)
        {
        }

        /// <summary>Initializes the rotation by <paramref name="angle"/> about <paramref name="axis"/> through <paramref name="center"/>.</summary>
        public Rotation(double angle, Vector3D axis, Point3D center)
        {
            var length = axis.Length;
            var x = axis.X / length;
            var y = axis.Y / length;
            var z = axis.Z / length;
            var c = Math.Cos(angle);
            var s = Math.Sin(angle);
            var t = 1 - c;

            this.m_matrix[0, 0] = t * x * x + c;
            this.m_matrix[0, 1] = t * x * y - s * z;
            this.m_matrix[0, 2] = t * x * z + s * y;
            this.m_matrix[1, 0] = t * x * y + s * z;
            this.m_matrix[1, 1] = t * y * y + c;
            this.m_matrix[1, 2] = t * y * z - s * x;
            this.m_matrix[2, 0] = t * x * z - s * y;
            this.m_matrix[2, 1] = t * y * z + s * x;
            this.m_matrix[2, 2] = t * z * z + c;

            // Rotation about an axis through the center: p' = R (p - c) + c.
            for (var i = 0; i < 3; i++)
            {
                this.m_matrix[i, 3] = (i == 0 ? center.X : i == 1 ? center.Y : center.Z)
                    - (this.m_matrix[i, 0] * center.X + this.m_matrix[i, 1] * center.Y + this.m_matrix[i, 2] * center.Z);
            }
        }
    }
}
