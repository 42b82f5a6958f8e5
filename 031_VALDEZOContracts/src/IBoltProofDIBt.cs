using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Schraubennachweis zur allgemeinen bauaufsichtlichen Zulassung nach DIBt-Zulassung
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofDIBt : IProof
    {

        /// <summary>
        /// Wertet aus, ob alle dazugehörigen Belastungen dieses Nachweises erfüllt sind
        /// </summary>
        bool IsCalculationSuccessful { get; }

        /// <summary>
        /// Ermittelt die anliegende senkrechte Kräfte
        /// </summary>
        Linear x { get; }

        /// <summary>
        /// Ermittelt die gewünschte <see cref="IBolt"/>
        /// </summary>
        IBolt Bolt { get; }

        // Parameters of Baw-DIN-Proof

        /// <summary>
        /// Design Einwirkungen
        /// </summary>
        IDesignLoad Load { get; }

        /// <summary>
        /// Bemessungswert aufnehmbare Querkraft
        /// </summary>
        Pointload FRd { get; }

        /// <summary>
        /// Bemessungswert aufnehmbares Moment
        /// </summary>
        PointMoment MRd { get; }

        /// <summary>
        /// Bemessungswert aufnehmbare Normalkraft
        /// </summary>
        Pointload NRd { get; }

        /// <summary>
        /// Bemessungswert zulässige FFR unter Zugbelastung
        /// </summary>
        Pointload zulFFR { get; }

        /// <summary>
        /// Bemessungswert Normalkraft in der Schraube
        /// </summary>
        Pointload FEd { get; }

        /// <summary>
        /// Bemessungswert Einwirkendes Moment in der Schraube
        /// </summary>
        PointMoment MEd { get; }

        /// <summary>
        /// Bemessungswert Querkraft in der Schraube
        /// </summary>
        Pointload FFR { get; }

        /// <summary>
        /// Gesamtausnutzung
        /// </summary>
        double Beta { get; }

        /// <summary>
        /// Ausnutzungsgrad nach DIBt für Querkraft
        /// </summary>
        double BetaFRd { get; }

        /// <summary>
        /// Ausnutzungsgrad nach DIBt für Moment
        /// </summary>
        double BetaMRd { get; }

        /// <summary>
        ///  Ausnutzungsgrad nach DIBt für Normalkraft
        /// </summary>
        double BetaNEd { get; }

        /// <summary>
        /// Ausnutzungsgrad nach EOTA-TR045 für Normalkraft
        /// </summary>
        double BetaFFR { get; }

        /// <summary>
        /// Angle Value in degree
        /// </summary>
        Degree AngleBeta { get; }

        /// <summary>
        /// Ermittelt das Validierungsnachweis der Schraube zur Berücksichtigung aller standardisierten Vorgaben 
        /// an die Schrauben
        /// </summary>
        IBoltValidationProof ValidationProof { get; }
    }
}
