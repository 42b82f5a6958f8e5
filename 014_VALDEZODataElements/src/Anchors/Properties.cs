/*
 * Plain data holder for anchor properties: lengths, areas, distributed-load strength values, and
 * links to a profile and a geometry. Several lengths are marked obsolete and point to the
 * geometry, so current callers should read those values from Geometry. ProfileId is a separate
 * property, and nothing here derives it from Profile or keeps the two in step.
 */
using System;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Anchors
{
    public class Properties : IAnchorProperties
    {
        public Properties()
        {

        }



        #region IAnchorProperties

        /// <summary>
        /// Obsolete members still compile and keep their values, but every use raises a compiler
        /// warning.
        /// </summary>
        [Obsolete("-> Geometrie")]
        public Linear D1 { get; set; }

        [Obsolete("-> Geometrie")]
        public Linear D2 { get; set; }

        [Obsolete("-> Geometrie")]
        public Linear Delta { get; set; }

        public Linear Aw { get; set; }

        public Linear Lw { get; set; }

        [Obsolete("-> Geometrie")]
        public Linear HeadHeight { get; set; }

        [Obsolete("-> Geometrie")]
        public Linear ShaftHeight { get; set; }

        public Linear Smin { get; set; }

        public Linear Smax { get; set; }

        public Linear x { get; set; }

        public Surface Aa { get; set; }

        public Surface AShaft { get; set; }

        public Surface Ah { get; set; }

        public Distributedload MinFuk { get; set; }

        public Distributedload MinFyk { get; set; }

        public Distributedload Fuk { get; set; }

        public Distributedload Fyk { get; set; }

        public IAnchorProfile Profile { get; set; }

        public IAnchorGeometry Geometry { get; set; }
        #endregion




        /// <summary>
        /// Getter
        /// </summary>
        public long ProfileId { get; set; }
    }
}
