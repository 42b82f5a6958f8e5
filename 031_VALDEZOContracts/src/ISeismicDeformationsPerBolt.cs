/*
 * Seismic values for one bolt: Linear displacements for N, Vy and Vx, each in an _eq_DLS and a
 * _DLS form, a combined Delta_V_DLS, and three Beta ratios.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ISeismicDeformationsPerBolt
    {
        Linear Delta_N_eq_DLS { get; }
        Linear Delta_N_DLS { get; }
        Linear Delta_Vy_eq_DLS { get; }
        Linear Delta_Vy_DLS { get; }
        Linear Delta_Vx_eq_DLS { get; }
        Linear Delta_Vx_DLS { get; }
        Linear Delta_V_DLS { get; }
        double Beta_N_eq { get; }
        double Beta_Vy_eq { get; }
        double Beta_Vx_eq { get; }
    }
}
