/*
 * Copies a position's inputs into a calculation request and its results into a response, shared by
 * the family converters (Ac232, As5216, Ec2). Lengths are read in mm, forces in kN, and enum-like
 * inputs become their names via ToString.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Web.Calculation
{
    /// <summary>
    /// Fills the parts that the families' requests and responses share.
    /// </summary>
    internal static class PositionConverter
    {
        /// <summary>
        /// The new() constraint lets each family's Request type reuse this; family-only fields such
        /// as Ec2's GammaFat stay at their defaults here.
        /// </summary>
        internal static T ToRequest<T>(IPosition position, double maxStressUtilization) where T : CalculationRequest, new()
        {
            var request = new T
            {
                Name = position.Name,
                MaxStressUtilization = maxStressUtilization,
                DesignCode = position.Common.DesignCode.ToString(),
                Concrete = position.Material.Concrete,
                CrackedConcrete = position.Material.CrackedConcrete.ToString(),
                ComponentThickness = position.Geometry.ComponentThickness[Linear.mm],
                C11 = position.Geometry.c11[Linear.mm],
                C12 = position.Geometry.c12[Linear.mm],
                E1 = position.Geometry.e1[Linear.mm],
                E2 = position.Geometry.e2[Linear.mm],
                RailProfile = position.Rail.Profil,
                RailMaterial = position.Rail.Material.ToString(),
                RailLength = position.Rail.Length[Linear.mm],
                BoltDiameter = position.Bolt.Diameter[Linear.mm],
                BoltStrengthClass = position.Bolt.StrengthClass.ToString(),
                LoadType = position.Loads.LoadType.ToString()
            };

            // Adds one Load per point load, in the order Pointloads yields them;
            // CalculationRequest already creates the Loads list, so no null check is needed.
            foreach (IDesignLoad load in position.Loads.Pointloads)
            {
                request.Loads.Add(new Load
                {
                    S = load.s[Linear.mm],
                    Nd = load.Nd[Pointload.kN],
                    Vd = load.Vd[Pointload.kN],
                    DeltaN = load.Delta_N[Pointload.kN]
                });
            }

            return request;
        }

        /// <summary>
        /// Fills everything but Hef and Hmin, which come from the family's value kernel.
        /// </summary>
        internal static T ToResponse<T>(ICalculationService calculation, IPosition position, IDesignCodeService designCodeService) where T : CalculationResponse, new()
        {
            // The ?. operators leave the rail and bolt names null when nothing is selected, and
            // NaN in Hef and Hmin stays whenever the caller finds no selected rail.
            return new T
            {
                DesignCode = designCodeService[position.Common.DesignCode].Name,
                IsSuccessful = calculation.IsSuccessful,
                SelectedRail = calculation.SelectedRail?.Name,
                SelectedBolt = calculation.SelectedBolt?.Name,
                Hef = double.NaN,
                Hmin = double.NaN
            };
        }
    }
}
