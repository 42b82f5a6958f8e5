/*
 * An Eyeshot leader-and-text label that also carries a NameProp string, which defaults to empty
 * and is held alongside the label.
 */
using System.Drawing;
using System.Runtime.Serialization;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic
{
    public class PropLabel : LeaderAndText
    {
        string nameprop = "";
        public PropLabel(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public PropLabel(Point3D p, string text, Font textFont, Color textColor, Vector2D offset) : base(p, text, textFont, textColor, offset)
        {
        }

        public string NameProp { get { return nameprop; } set { nameprop = value; } }
    }
}
