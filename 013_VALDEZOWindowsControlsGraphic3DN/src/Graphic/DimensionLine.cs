/*
 * Subclasses the Eyeshot linear dimension, passing every constructor argument unchanged to the
 * base class.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic
{
    public class DimensionLine : LinearDim
    {
        public DimensionLine(Plane dimPlane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight) : base(dimPlane, extLine1, extLine2, dimLinePos, textHeight)
        { }
    }
}
