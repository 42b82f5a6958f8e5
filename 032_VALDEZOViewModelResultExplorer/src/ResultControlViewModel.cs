/*
 * Keeps the result explorer's node tree and its rail and bolt selectors in step with the
 * calculation service, in both directions. Calculation callbacks (started, calculated, cleared)
 * and the service's PropertyChanged push rails, bolts and selections into the two ModelSelectors.
 * They also rebuild Items through a node factory chosen by the selected rail's proof type. User
 * selections made in the selectors flow back to the service through OnRailsChanged and
 * OnBoltsChanged, and boolean flags shared by these handlers stop changes the view model made
 * itself from being sent back. OnLoaded attaches to the service and Dispose detaches it.
 */
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Factories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class ResultControlViewModel : ViewModelBase, ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationStartedListener
    {
        #region Fields
        /// <summary>
        /// True only while a rail selection is being written to the service, so that a bolt
        /// selection change raised during that write is passed on through SelectedBolt instead of
        /// SetSelectedBoltManual.
        /// </summary>
        private bool IsAssignedto_SelectedRail = false;
        /// <summary>
        /// Set when the bolt selector's Items are replaced; the next SelectedItem change of that
        /// selector is then swallowed once, so a selection change caused by the new items is not
        /// sent back to the service.
        /// </summary>
        private bool BoltItemsSet = false;
        /// <summary>
        /// Same rule for the rail selector, consumed in OnRailsChanged.
        /// </summary>
        private bool RailItemsSet = false;
        private readonly ModelSelector<IRail> m_rails;
        private readonly ModelSelector<IBolt> m_bolts;
        private List<IComposite> items = new List<IComposite>();
        /// <summary>
        /// Pack URI of the status icon shown before any calculation; CreateCalculatedItems replaces
        /// it with the first result node's icon.
        /// </summary>
        private string statusImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Blank.ico";
        #endregion

        #region Constructors
        public ResultControlViewModel()
        {
            m_rails = new ModelSelector<IRail>();
            m_rails.PropertyChanged += OnRailsChanged;
            m_bolts = new ModelSelector<IBolt>();
            m_bolts.PropertyChanged += OnBoltsChanged;

            // Results start hidden until OnCalculated calls setVisibility(true).
            setVisibility(false);

            // Subscribed only when the service exists; from then on its Rails, SelectedRail and
            // SelectedBolt changes are mirrored by calculationService_PropertyChanged.
            if (CalculationService != null)
            {
                CalculationService.PropertyChanged += calculationService_PropertyChanged;
            }

            CreateClearedItems();
        }
        #endregion

        #region Properties     
        /// <summary>
        /// The setter raises PropertyChanged for Items; writes to the items field directly, as done
        /// before rebuilding, raise nothing.
        /// </summary>
        public List<IComposite> Items
        {
            get { return items; }
            private set
            {
                items = value;
                firePropertyChangedEvent("Items");
            }
        }

        public ModelSelector<IRail> Rails
        {
            get { return m_rails; }
        }

        public ModelSelector<IBolt> Bolts
        {
            get { return m_bolts; }
        }

        public string StatusImageSource
        {
            get
            {
                return statusImageSource;
            }
            set
            {
                if (statusImageSource != value)
                {
                    statusImageSource = value;
                    firePropertyChangedEvent("StatusImageSource");
                }
            }
        }
        public string Header_Description
        {
            get
            {
                return Resources.GeneralResource.Results;
            }
        }
        public string Screw_Description
        {
            get
            {
                return Resources.GeneralResource.Screw + ":";
            }
        }
        public string Channel_Description
        {
            get
            {
                return Resources.GeneralResource.Channel + ":";
            }
        }

        /// <summary>
        /// True between OnStarted and OnCalculated or OnCleared; while set, selection changes in
        /// either selector are not forwarded to the service.
        /// </summary>
        public bool SetupForCalculation { get; set; }
        /// <summary>
        /// True only inside ResetSelectedRail, so the temporary null and the restored rail
        /// selection do not reach the service.
        /// </summary>
        private bool IsResettingSelectedRail { get; set; }

        #endregion

        #region Interface - ICalculationStartedListener
        public void OnStarted(object sender, EventArgs e)
        {
            SetupForCalculation = true;
        }
        #endregion

        #region Interface - ICalculationClearedListener
        public void OnCleared(object sender, EventArgs e)
        {
            setVisibility(false);
            CreateClearedItems();
            // Items is set before SelectedItem so the handlers treat the following SelectedItem
            // change as a consequence of the new items and ignore it.
            m_rails.Items = null;
            m_rails.SelectedItem = null;
            m_bolts.Items = null;
            m_bolts.SelectedItem = null;
            SetupForCalculation = false;
        }
        #endregion

        #region Interface - ICultureListener
        /// <summary>
        /// Rebuilds the node tree so nodes built from resource strings pick up the new culture;
        /// without a selected rail this yields the single-node cleared tree.
        /// </summary>
        protected override void OnCultureChanged()
        {
            base.OnCultureChanged();           
            CreateCalculatedItems();            
        }
        #endregion

        #region Interface - ICalculationCalculatedListener
        /// <summary>
        /// Loads the service's rails and selection into the selectors and builds the tree for the
        /// selected rail; with no selected rail the bolt list is emptied and the tree falls back to
        /// the cleared node.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            setVisibility(true);
            CreateCalculatedItems();
            m_rails.Items = CalculationService.Rails;
            m_rails.SelectedItem = CalculationService.SelectedRail;
            
            if (CalculationService.SelectedRail == null)
            {
                m_bolts.Items = null;
            }
            else
            {
                m_bolts.Items = CalculationService.SelectedRail.Bolts;
            }
            
            m_bolts.SelectedItem = CalculationService.SelectedBolt;
            // The flags are reset last: SetupForCalculation was still true while the selectors
            // were filled, so those changes were ignored, and an Items flag left set by an
            // assignment whose SelectedItem change never came would otherwise swallow the user's
            // next selection.
            SetupForCalculation = false;
            RailItemsSet = false;
            BoltItemsSet = false;
        }       
        #endregion

        /// <summary>
        /// Registering as listener here is what makes the started, calculated and cleared callbacks
        /// arrive; OnUnLoaded does not detach, only Dispose does.
        /// </summary>
        protected override void OnLoaded()
        {
            if (CalculationService != null)
            {
                CalculationService.attach(this);
            }
        }

        protected override void OnUnLoaded()
        {
        }

        public override void Dispose()
        {
            CalculationService.PropertyChanged -= calculationService_PropertyChanged;
            CalculationService.detach(this);
        }

        /// <summary>
        /// Builds the placeholder tree: one selected Results node with no status and
        /// DetailViewIDType.None, published through the Items setter.
        /// </summary>
        private void CreateClearedItems()
        {
            items = null;
            List<IComposite> list = new List<IComposite>();
            NodeViewModel nodeResultOverview = new NodeViewModel(Resources.GeneralResource.Results, DetailViewIDType.None, (eStatus?)null)
            {
                IsSelected = true
            };
            list.Add(nodeResultOverview);

            Items = list;
        }

        /// <summary>
        /// Picks the node factory from the selected rail's proof type. For EOTA proofs the design
        /// code EOTAAUS takes priority over seismic loading, and any other EOTA case uses the plain
        /// EOTA factory. Example: an EOTA proof with seismic loading and a design code other than
        /// EOTAAUS gets NodeFactoryEotaSeismic.
        /// </summary>
        private void CreateCalculatedItems()
        {
            try
            {
                if (CalculationService == null || CalculationService.SelectedRail == null)
                {
                    CreateClearedItems();
                    return;
                }

                if (Items != null)
                {
                    // Empties the current list in place before the field is dropped; the factory
                    // path assigns the new list through the Items setter.
                    Items.Clear();
                }
                items = null;

                if (CalculationService.SelectedRail.Proof is IRailProofETAD)
                {
                    CreateCalculatedItems<NodeFactoryEtaD>();
                }
                else if (CalculationService.SelectedRail.Proof is IRailProofDIBt)
                {
                    CreateCalculatedItems<NodeFactoryDiBt>();
                }
                else if (CalculationService.SelectedRail.Proof is IRailProofICC)
                {
                    CreateCalculatedItems<NodeFactoryIcc>();
                }
                else if (CalculationService.SelectedRail.Proof is IRailProofEOTA)
                {
                    if (Position.Common.DesignCode == EDesignCode.EOTAAUS)
                    {
                        CreateCalculatedItems<NodeFactoryEotaAus>();
                    }
                    else if (Position.Common.Loading.Loading == ELoading.Seismic)
                    {
                        CreateCalculatedItems<NodeFactoryEotaSeismic>();
                    }
                    else
                    {
                        CreateCalculatedItems<NodeFactoryEota>();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from building the tree, including First finding no NodeViewModel,
                // is logged as fatal together with the data root's XML for Position.
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.fatal, ex,
                ApplicationServices.getService<IDataElementService>().Root.GetDataXML(Position));
            }
        }

        /// <summary>
        /// The new() constraint lets each branch above name only the factory type.
        /// </summary>
        private void CreateCalculatedItems<NodeFactoryType>() where NodeFactoryType : AbstractNodeFactory, new()
        {
            CreateCalculatedItems(new NodeFactoryType());
        }

        private void CreateCalculatedItems(AbstractNodeFactory nodeFactory)
        {
            
            // ThrowIfNull guards the factory argument; GetNodes is handed the calculation service
            // and returns the complete new tree.
            Items =                nodeFactory.ThrowIfNull(nameof(nodeFactory)).GetNodes(CalculationService);          
            // The header icon follows the first NodeViewModel in the new tree; First throws if
            // there is none, which the caller's catch logs.
            StatusImageSource = Items.OfType<NodeViewModel>().First().StatusImageSource;
        }
        
        /// <summary>
        /// Mirrors service changes into the selectors; a selected rail or bolt change also rebuilds
        /// the tree, while a Rails change only replaces the list. Other property names are ignored.
        /// </summary>
        private void calculationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Rails":
                    {
                        m_rails.Items = CalculationService.Rails;
                        break;
                    }
                case "SelectedRail":
                    {
                        m_rails.SelectedItem = CalculationService.SelectedRail;

                        if (CalculationService.SelectedRail == null)
                        {
                            m_bolts.Items = null;
                        }
                        else
                        {
                            m_bolts.Items = CalculationService.SelectedRail.Bolts;
                        }

                        CreateCalculatedItems();
                        break;
                    }
                case "SelectedBolt":
                    {
                        m_bolts.SelectedItem = CalculationService.SelectedBolt;
                        CreateCalculatedItems();
                        break;
                    }
            }
        }

        /// <summary>
        /// Only a SelectedItem change that passes every guard below is written to the service; an
        /// Items change just arms the skip flag.
        /// </summary>
        private void OnRailsChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Items":
                    {
                        RailItemsSet = true;
                        break;
                    }
                case "SelectedItem":
                    {
                        // The first selection change after new items is taken as a side effect of
                        // them and consumed here.
                        if (RailItemsSet)
                        {
                            RailItemsSet = false;
                            return;
                        }
                        if (SetupForCalculation) { return; }
                        if (IsResettingSelectedRail) { return; }

                        // Writing only on a real difference keeps a value the service itself
                        // pushed into the selector from being written back.
                        if (CalculationService.SelectedRail!=m_rails.SelectedItem)
                        {
                            IsAssignedto_SelectedRail = true;
                            CalculationService.SetSelectedRailManual = m_rails.SelectedItem;
                            IsAssignedto_SelectedRail = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Forwards user bolt selections to the service, then checks whether that changed the
        /// selected rail's proof result.
        /// </summary>
        private void OnBoltsChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Items":
                    {
                        BoltItemsSet = true;
                        break;
                    }
                case "SelectedItem":
                    {
                        if (BoltItemsSet)
                        {
                            BoltItemsSet = false;
                            return;
                        }

                        if (SetupForCalculation) {                            return;                        }

                        // Success of the rail's proof before the bolt is sent; null when there is
                        // no rail, proof or value.
                        bool? OldStatus = Rails.SelectedItem?.Proof?.IsSuccessful; 

                        if (IsAssignedto_SelectedRail)
                        {
                            CalculationService.SelectedBolt = m_bolts.SelectedItem;
                        }
                        else
                        {
                            CalculationService.SetSelectedBoltManual = m_bolts.SelectedItem;
                        }

                        // Example: a proof that was successful and is unsuccessful after the new
                        // bolt differs from OldStatus, so the rail selection is cycled; null
                        // before and after counts as unchanged.
                        if (Rails.SelectedItem?.Proof?.IsSuccessful != OldStatus)
                        {
                            ResetSelectedRail();
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the rail selection to null and back to the same rail, with IsResettingSelectedRail
        /// suppressing forwarding to the service for both assignments.
        /// </summary>
        private void ResetSelectedRail()
        {
            IsResettingSelectedRail = true;

            IRail selectedRail = Rails.SelectedItem;
            Rails.SelectedItem = null;
            Rails.SelectedItem = selectedRail;

            IsResettingSelectedRail = false;
        }
    }
}
