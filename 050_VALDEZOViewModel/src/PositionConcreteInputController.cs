/*
 * Fills the concrete input from the position; it is the counterpart to the controller that writes
 * the selection back. A fresh ConcreteSelectionViewModel is built from the design code's concretes
 * at construction and whenever the model or target changes. A design code change rebuilds it with
 * forced auto-selection, while a change of Material.Concrete only updates the existing selection's
 * Input.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using FentaVan.Extensions;
using FentaVan.Formula;
using SellaVia.Measurement;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    internal sealed class PositionConcreteInputController : AbstractModelPropertySynchronisationController<IPosition, ConcreteInputModel>
    {
        #region Private members

        private readonly IDesignCodeService m_designCodeService;
        private readonly IVarNameService m_varNameService;

        #endregion

        #region Constructor

        public PositionConcreteInputController(AbstractModelProvider<IPosition> sourceProvider,
            AbstractModelProvider<ConcreteInputModel> targetProvider, IDesignCodeService designCodeService, IVarNameService varNameService)
            : base(sourceProvider, targetProvider)
        {
            m_designCodeService = designCodeService.ThrowIfNull("designCodeService");
            m_varNameService = varNameService.ThrowIfNull("varNameService");

            // Runs after both services are stored, since createConcreteSelection uses them.
            RebuildTarget();
        }

        #endregion

        #region AbstractModelPropertySynchronisationController<IPosition, ConcreteInputModel> Members

        protected override void OnModelChanged()
        {
            RebuildTarget();
            base.OnModelChanged();
        }

        protected override void OnTargetChanged()
        {
            RebuildTarget();
            base.OnTargetChanged();
        }

        protected override void OnSourceChanged(IPosition sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "Common.DesignCode":
                    // Forced auto-selection keeps the current concrete only if the new design code
                    // lists it; otherwise it picks the default or the first name.
                    Target.ConcreteSelection = createConcreteSelection(true);
                    break;
                case "Material.Concrete":
                    Target.ConcreteSelection.Input = Model.Material.Concrete;
                    break;
            }
        }

        #endregion

        #region Private Methods

        private void RebuildTarget()
        {
            // Does nothing until model, target and design code service are all present.
            if (Model != null && Target != null && m_designCodeService != null)
            {
                Target.ConcreteSelection = createConcreteSelection();
            }
        }

        private ConcreteSelectionViewModel createConcreteSelection(bool forceAutoSelection = false)
        {
            // Distinct, non-null concrete names of the position's design code; the selection's
            // Source is this list.
            var concretes = new ObservableCollection<string>(m_designCodeService[Model.Common.DesignCode].Concretes.Where(concrete => concrete != null).Select(concrete => concrete.Name).Distinct());
            var varname = m_varNameService["Material.Concrete"];

            // Enabled only in BASIC program mode. Free entry is allowed only for the ICC and
            // EOTAAUS design codes, which also get a unit caption.
            ConcreteSelectionViewModel concreteSelection = new ConcreteSelectionViewModel()
            {
                Description = Resources.MaterialResource.Concrete,
                IsEnabled = Equals(VALDEZO.Contracts.ProgramProperties.ProgramMode, EProgramMode.BASIC),
                IsEditable = Equals(Model.Common.DesignCode, EDesignCode.ICC) ||
                             Equals(Model.Common.DesignCode, EDesignCode.EOTAAUS),
                Source = concretes,
                Symbol = new VarnameOperand() {Name = varname.Name, Index = varname.Index},
                Input = Model.Material.Concrete,
            };

            if (concreteSelection.IsEditable)
            {
                // For ICC the caption is the psi symbol in brackets; for EOTAAUS it is the MPa
                // symbol.
                if (Equals(Model.Common.DesignCode, EDesignCode.ICC))
                {
                    concreteSelection.Unit = String.Format("[{0}]", Distributedload.psi.Symbol);
                }

                if (Equals(Model.Common.DesignCode, EDesignCode.EOTAAUS))
                {
                    concreteSelection.Unit = String.Format("[{0}]", Distributedload.MPa.Symbol);
                }
            }

            string concrete = Model.Material.Concrete;

            // Picks a concrete when none is set, when a non-editable list lacks the current name,
            // or when forced; an editable list keeps a typed value that is absent from the list.
            if ( (concrete == null || (!concretes.Contains(concrete) && !concreteSelection.IsEditable)) || forceAutoSelection)
            {
                // Order of preference is the current concrete, then the design code's default,
                // then the first name; FirstOrDefault gives null for an empty list.
                if (concretes.Contains(concrete))
                    concreteSelection.Input = concrete;
                else if(concretes.Contains(m_designCodeService[Model.Common.DesignCode].DefaultConcrete))
                    concreteSelection.Input = m_designCodeService[Model.Common.DesignCode].DefaultConcrete;
                else
                    concreteSelection.Input = concretes.FirstOrDefault();
            }

            return concreteSelection;
        }

        #endregion
    }
}
