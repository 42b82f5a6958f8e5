namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Dimension: a measured pair of model points, drawn offset by Height to the right of the
    /// direction from the first to the second point, with its text.
    /// </summary>
    public abstract class vp_DimensionalObject : vp_Object
    {
        /// <summary>Model units of Height per unit of MLFakt.</summary>
        private const float BaseHeight = 100f;

        /// <summary>AboveLine: text beside the dimension line, away from the measured points. Box: text framed on the line.</summary>
        public enum eTextPortrayal
        {
            Box,
            AboveLine
        }

        protected vp_DimensionalObject(ref vp_Viewport viewport)
            : base(ref viewport)
        {
            TextPortrayal = eTextPortrayal.AboveLine;
            MLFakt = 0.2f;
        }

        public eTextPortrayal TextPortrayal { get; set; }

        /// <summary>Marks the text with a line above it (the dimension is not to scale).</summary>
        public bool TextOverline { get; set; }

        /// <summary>Dimension line factor: Height is MLFakt times 100 model units.</summary>
        public float MLFakt { get; set; }

        /// <summary>Distance of the dimension line from the measured points, model units.</summary>
        public double Height => MLFakt * BaseHeight;

        public string Text { get; protected set; }
    }
}
