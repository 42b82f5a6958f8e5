using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// ICC capacities; each comes with its own reduction factor, and the reduced value is the
    /// characteristic capacity times its Phi.
    /// </summary>
    public interface IBoltValuesICC : IBoltValues
    {
        /// <summary>
        /// Characteristic Nss Capacity
        /// </summary>
        Pointload Nss { get; }

        /// <summary>
        /// Capacity reduction factor for Nss
        /// </summary>
        double PhiNss { get; }

        /// <summary>
        /// Characteristic Vss Capacity
        /// </summary>
        Pointload Vss { get; }

        /// <summary>
        /// Capacity reduction factor for Vss
        /// </summary>
        double PhiVss { get; }

        /// <summary>
        /// Charakteristische Momentcharakteristik
        /// </summary>
        PointMoment M0ss { get; }

        /// <summary>
        /// Charakteristischer Sicherheitsfaktor
        /// </summary>
        double PhiM0ss { get; }

    }
}
