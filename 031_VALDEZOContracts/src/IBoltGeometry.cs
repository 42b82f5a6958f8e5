using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert die geometrischen Eigenschaften des gewünschten <see cref="IBolt"/>-Profil
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltGeometry
    {

        /// <summary>
        /// Ermittelt den Schraubendurchmesser D
        /// </summary>
        Linear Diameter { get; }

        /// <summary>
        /// Ermittelt die Einbindetiefe in Verbindung mit der Schiene
        /// </summary>
        Linear Length { get; }
    }
}
