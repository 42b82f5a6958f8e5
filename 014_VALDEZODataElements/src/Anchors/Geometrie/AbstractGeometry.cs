/*
 * Base anchor geometry that holds head, shaft and overall height lengths plus a profile link.
 * Subclasses add their own shape-specific dimensions, and the constructor sets nothing.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Anchors.Geometrie
{
    public abstract class AbstractGeometry : IAnchorGeometry
    {
        public AbstractGeometry()
        {

        }



        public Linear HeadWidth { get; set; }

        public Linear HeadHeight { get; set; }

        public Linear ShaftHeight { get; set; }

        public Linear AnchorHeight { get; set; }

        public IAnchorProfile Profile { get; set; }
    }
}
