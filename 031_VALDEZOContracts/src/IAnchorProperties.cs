/*
 * Anchor properties: lengths, spacings, the position x, areas, and strengths Fuk and Fyk with
 * their Min forms, plus the profile and a geometry object. D1, D2, Delta, HeadHeight and
 * ShaftHeight are marked obsolete in favour of the geometry, which its comment describes as newly
 * obtained data.
 */
using System;

namespace VALDEZO.Contracts
{
    public interface IAnchorProperties
    {
        [Obsolete("-> Geometrie")]
        SellaVia.Measurement.Linear D1 { get; }
        [Obsolete("-> Geometrie")]
        SellaVia.Measurement.Linear D2 { get; }
        [Obsolete("-> Geometrie")]
        SellaVia.Measurement.Linear Delta { get; }

        SellaVia.Measurement.Linear Aw { get; }
        SellaVia.Measurement.Linear Lw { get; }
        [Obsolete("-> Geometrie")]
        SellaVia.Measurement.Linear HeadHeight { get; }
        [Obsolete("-> Geometrie")]
        SellaVia.Measurement.Linear ShaftHeight { get; }
        SellaVia.Measurement.Linear Smin { get; }
        SellaVia.Measurement.Linear Smax { get; }

        SellaVia.Measurement.Linear x { get; }

        SellaVia.Measurement.Surface Aa { get; }
        SellaVia.Measurement.Surface AShaft { get; }
        SellaVia.Measurement.Surface Ah { get; }

        SellaVia.Measurement.Distributedload MinFuk { get; }
        SellaVia.Measurement.Distributedload MinFyk { get; }


        SellaVia.Measurement.Distributedload Fuk { get; }
        SellaVia.Measurement.Distributedload Fyk { get; }

        IAnchorProfile Profile { get; }

        /// <summary>
        /// Neu beschaffene Geometriedaten
        /// </summary>
        IAnchorGeometry Geometry { get; }
    }
}
