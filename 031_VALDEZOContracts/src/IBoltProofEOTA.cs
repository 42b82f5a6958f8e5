using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Schraubennachweis für Lasten, welche nieder- und oberhalb der Schiene liegen. 
    /// Auf Grundlage der EOTA.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofEOTA : IBoltProof
    {
        /// <summary>
        /// column buckling design normal force N_d
        /// </summary>
        Pointload Nd { get; }
        /// <summary>
        /// bearing design shear force in the tension zone in the anchor channel V_b_d
        /// </summary>
        Pointload VbEd { get; }
                       
        /// <summary>
        /// Design shear force Vd_x
        /// </summary>
        Pointload Vd_x { get; }

        /// <summary>
        /// Querkraft parallel zur Schiene
        /// </summary>
        Pointload Vd_y { get; }

        /// <summary>
        /// row spacing utilization
        /// </summary>
        double BetaNd_s { get; }

        /// <summary>
        /// optimierte Reihenabstand Ausnutzung
        /// </summary>
        double BetaVd_x_s { get; }

        /// <summary>
        /// Shear utilization of the bolt.
        /// </summary>
        double BetaVd_s { get; }

        /// <summary>
        /// Square root of BetaNds2_BetaVds2; for example 0.6² + 0.8² = 1.0, so the root is also
        /// 1.0.
        /// </summary>
        double Sqrt_BetaNds2_BetaVds2 { get; }

        /// <summary>
        /// Interaction of tension and shear written as a sum of squares.
        /// </summary>
        double BetaNds2_BetaVds2 { get; }

        /// <summary>
        /// Tragfähigkeit der Schraube für kombinierte Zug- und Querlast
        /// </summary>
        Pointload NRdss { get; }

        /// <summary>
        /// Tragfähigkeit der Schraube für kombinierte Querlast
        /// </summary>
        Pointload VRdss { get; }
        /// <summary>
        /// Characteristic shear resistance of the bolt with bending included.
        /// </summary>
        Pointload VRksM { get; }

        /// <summary>
        /// Tragfähigkeit des Schraube für kombinierte Biegemomenten und Querlasten
        /// </summary>
        PointMoment MRkss { get; }

        /// <summary>
        /// Momentenwiderstand der Schraube
        /// </summary>
        PointMoment M0Rks { get; }

        /// <summary>
        /// Hebelarm, Nachweise auf Momentenbeanspruchung
        /// </summary>
        Linear la { get; }
        /// <summary>
        /// Factor for the moment check that uses la.
        /// </summary>
        double AlphaM { get; }
        /// <summary>
        /// Settable result of the channel lips check, kept apart from the other utilizations.
        /// </summary>
        bool IsLipsProofSuccessful { get; set; }

        /// <summary>
        /// Factor of the _eq check.
        /// </summary>
        double Alpha_eq { get; }
        /// <summary>
        /// Gap factor of the bolt checks.
        /// </summary>
        double Alpha_gap { get; }


        /// <summary>
        /// Characteristic tension resistance used in the _eq check.
        /// </summary>
        Pointload N0Rks_eq { get; }


        /// <summary>
        /// Characteristic shear resistance used in the _eq check.
        /// </summary>
        Pointload V0Rks_eq { get; }

        /// <summary>
        /// Partial safety factor for tension.
        /// </summary>
        double Gamma_MsN { get; }

        /// <summary>
        /// Partial safety factor for shear.
        /// </summary>
        double Gamma_MsV { get; }


        /// <summary>
        /// Tension and shear interaction for the _eq check.
        /// </summary>
        double BetaNds_BetaVds_eq { get; }
    }
}
