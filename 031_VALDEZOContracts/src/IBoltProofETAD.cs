using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Schraubennachweis für Lasten, welche nieder- und oberhalb der Schiene liegen. 
    /// Auf Grundlage der EOTA.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofETAD : IBoltProof
    {
        /// <summary>
        /// Normalkraft Nd
        /// </summary>
        Pointload Nd { get; }

        /// <summary>
        /// N_xd
        /// </summary>
        Pointload Nxd { get; }

        /// <summary>
        /// Querkraft Vxd3
        /// </summary>
        Pointload Vd { get; }

        /// <summary>
        /// Reihenabstand Ausnutzung 
        /// </summary>
        double BetaNd_s { get; }

        /// <summary>
        /// Optimierte Reihenabstandsauslastung
        /// </summary>
        double BetaNxd_s { get; }

        /// <summary>
        /// Shear utilization of the bolt.
        /// </summary>
        double BetaVd_s { get; }

        /// <summary>
        /// Interaction of tension and shear written as a sum of squares.
        /// </summary>
        double BetaNds2_BetaVds2 { get; }

        /// <summary>
        /// Tragfähigkeit der Schraube für kombinierte Zug- und Querlast
        /// </summary>
        Pointload NRdss { get; }

        /// <summary>
        /// Tragfähigkeit der Schraube für Querlast
        /// </summary>
        Pointload VRdss { get; }

        /// <summary>
        /// Tragfähigkeit der Scraube für kombinierte Biegemoment
        /// </summary>
        PointMoment MRkss { get; }
    }
}
