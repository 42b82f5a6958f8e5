/*
 * Builds the result explorer's node tree from a calculation service. GetNodes creates one selected
 * root node whose status reflects every variant, then calls the AddNodes hook once per variant
 * index so derived factories can hang children under it. TryAddSubItem and GetStatus are helpers
 * for those derived factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FentaVan;
using FentaVan.Extensions;

using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer.Factories {
    internal abstract class AbstractNodeFactory {
        #region Public Methods

        public AbstractNodeFactory() {
        }

        [Obsolete("Nur der Kompatibilität halber implementiert")]
        protected bool LessThan1(double value) {
            return value < ProgramProperties.MaxStressUtilization;
        }

        [Obsolete("Nur der Kompatibilität halber implementiert")]
        protected string BetaPercent(double value) {
            // The 0% format scales by 100 and rounds, so 0.856 gives [86%]; infinity and NaN are
            // printed unscaled.
            return (Double.IsInfinity(value) || Double.IsNaN(value)) ? $"[{value}%]" : $"[{value:0%}]";
        }

        public virtual List<IComposite> GetNodes(ICalculationService calculationService) {
            calculationService.ThrowIfNull(nameof(calculationService));
            var result = new List<IComposite>();
            var count = calculationService.CalculationVariations.Count();
            // All returns true for an empty sequence, so with no variants the root shows as
            // successful and no AddNodes call follows.
            var allSuccessful = calculationService.CalculationVariations.All(v => v.SelectedRail.Proof.IsSuccessful && v.BoltProofTotal.IsSuccessful);
            
            var results = new NodeViewModel(GeneralResource.Results, DetailViewIDType.SummaryResults, allSuccessful) { IsSelected = true };

            result.Add(results);
            for (var index = 0; index < count; index++) {
                AddNodes(results, calculationService, count, index);
            }
            return result;
        }

        /// <summary>
        /// This method is only called to provide a tree structure for different calculation variants.
        /// </summary>
        protected virtual void AddNodes(NodeViewModel root, ICalculationService calculationService, int variantionsCount, int index) {
        }

        /// <summary>
        /// A null item is skipped and reported as false rather than thrown.
        /// </summary>
        protected bool TryAddSubItem(NodeViewModel parent, IComposite item) {
            parent.ThrowIfNull(nameof(parent));
            if (item != null) {
                parent.Items.Add(item);
                return true;
            }
            return false;
        }

        protected eStatus? GetStatus(bool? status) {
            return !status.HasValue ? null : (eStatus?)(status.Value ? eStatus.OK : eStatus.Error);
        }
        #endregion
    }
}
