using FentaVan;
using FentaVan.Extensions;

using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer.Factories {
    internal abstract class AbstractAnchorNodeFactory {
        public abstract NodeViewModel CreateViewModel(IRail rail, int calculationVariant);

        public AbstractAnchorNodeFactory() {
        }

        /// <summary>
        /// Maps null to null, true to OK and false to Error, so an unknown result
        /// stays distinct from a failed one.
        /// </summary>
        protected eStatus? GetStatus(bool? status) {
            return !status.HasValue ? null : (eStatus?)(status.Value ? eStatus.OK : eStatus.Error);
        }
    }
}
