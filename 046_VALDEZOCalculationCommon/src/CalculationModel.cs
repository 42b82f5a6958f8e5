/*
 * Bundles design loads, in a list created up front, with a rail list that stays null until set.
 */
using System.Collections.Generic;

using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    public class CalculationModel : ICalculationModel
    {
        public List<IDesignLoad> Pointloads { get; } = new List<IDesignLoad>(); 
        public List<IRail>       Rails      { get; set; }
    }
}
