/*
 * Combo box model over EAdditionalLoadProof. It supplies each entry's display text from
 * LoadResource and a foreground colour name for each entry.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Loads {
    public class AdditionalLoadProofViewModel : ComboBoxViewModel<EAdditionalLoadProof> {

        public AdditionalLoadProofViewModel() {
        }

        /// <summary>
        /// Each check has its own text; R60 and R90 are told apart by their fire resistance class.
        /// </summary>
        protected override string getString(EAdditionalLoadProof item) {
            switch (item) {
                case EAdditionalLoadProof.FatigueLoading:
                    return LoadResource.FatigueLoading;
                case EAdditionalLoadProof.FireExposureR60:
                    return LoadResource.FireExposureR60;
                case EAdditionalLoadProof.FireExposureR90:
                    return LoadResource.FireExposureR90;
                case EAdditionalLoadProof.None:
                    return LoadResource.None;
                default:
                    // Values without a case here fall back to the base class text.
                    return base.getString(item);
            }
        }

        protected override string getForeground(EAdditionalLoadProof item) {
            // Only None is drawn in black. Every other value, including any without its own text,
            // gets "Red".
            if (item == EAdditionalLoadProof.None) {
                return "Black";
            }
            return "Red";
        }
    }
}
