/*
 * Read-only section and material values of a rail, each typed by its SellaVia.Measurement
 * quantity: Linear for dimensions, Distributedload for Fuk and Fyk, Volume for Wpl and Inertia for
 * Iy.
 */
using System.ComponentModel;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProperties
    {
        Linear Bch { get; }
        Linear Hch { get; }
        Linear TnomB { get; }
        Linear TnomL { get; }
        Linear D { get; }
        Linear F { get; }
        Distributedload Fuk { get; }
        Distributedload Fyk { get; }
        Volume Wpl { get; }
        Inertia Iy { get; }
        Linear Length { get; }
        Linear CMin { get; }
        ERailMaterial Material { get; }
        /// <summary>
        /// Only hef is an IMeasurementProperty instead of a plain value.
        /// </summary>
        IMeasurementProperty<Linear> hef { get; }
    }
}
