/*
 * Combo-box model for the concrete edge-failure options, whose labels depend on the design code.
 * ICC gets its own wording for three of the options, and EOTAAUS gets its own wording for the
 * straight-edge option. DesignCode is set from outside and relabels the items when it changes.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Reinforcement
{
    public sealed class ReinforcementOptionViewModel :ComboBoxViewModel<EConcreteEdgeFailureType>
    {
        #region Fields

        private EDesignCode designCode;

        #endregion

        #region Constructors

        public ReinforcementOptionViewModel()
        {
        }

        #endregion

        #region Properties

        public EDesignCode DesignCode
        {
            get { return designCode; }
            set
            {
                // Labels are rebuilt only on an actual change, so assigning the same code again
                // does not relabel.
                if (designCode != value)
                {
                    designCode = value;
                    RefreshLanguage();
                }
            }
        }

        #endregion

        #region Methods		

        /// <summary>
        /// The non-cracked option has one label for all codes, and unlisted values fall back to the
        /// base label.
        /// </summary>
        protected override string getString(EConcreteEdgeFailureType item)
        {
            switch (item)
            {
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return ReinforcementResource.CalculationReinforcement;
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    if (designCode == EDesignCode.ICC)
                        return ReinforcementResource.StraightEdgeICC;
                    else if (designCode == EDesignCode.EOTAAUS)
                        return ReinforcementResource.StraightEdgeEOTAAUS;
                    else
                        return ReinforcementResource.StraightEdge;
                case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    if (designCode == EDesignCode.ICC)
                        return ReinforcementResource.WithoutReinforcementICC;
                    else
                        return ReinforcementResource.WithoutReinforcement;
                case EConcreteEdgeFailureType.CalculatedReinforcement:
                    if (designCode == EDesignCode.ICC)
                        return ReinforcementResource.StirrupsICC;
                    else
                        return ReinforcementResource.Stirrups;
                default:
                    return base.getString(item);
            }
        }
        #endregion
    }
}
