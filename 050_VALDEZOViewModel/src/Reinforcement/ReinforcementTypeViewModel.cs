/*
 * Combo-box model for reinforcement types. Its getString only defers to ComboBoxViewModel, so the
 * labels are exactly the base class's.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Reinforcement
{
    public sealed class ReinforcementTypeViewModel : ComboBoxViewModel<EReinforcementType>
    {
        #region Constructors

        public ReinforcementTypeViewModel()
        {
        }

        #endregion

        #region Methods		

        protected override string getString(EReinforcementType item)
        {
            return base.getString(item);
        }

        #endregion
    }
}
