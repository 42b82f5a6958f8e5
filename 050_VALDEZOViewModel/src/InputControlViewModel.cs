/*
 * Hosts the position input area and lets the user switch between a tabbed layout and an overview
 * layout of the same inputs. The constructor builds the shared child view models once: rail, load,
 * custom rail, geometry, reinforcement and bracket. It hands the same instances to both layouts,
 * so values entered in one layout show in the other. The chosen layout is read from a persisted
 * setting at construction and written back by SwitchInputAreaCommand. When the option service
 * reports a change to CreatePositions, the toolbar's NewPosition command is swapped and the button
 * visibilities are re-notified. While loaded, the view model is attached to the controller, and
 * model changes to the bracket type decide whether the load or the bracket input is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using SellaVia;
using SellaVia.Data;
using SellaVia.Data.WPF;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using SellaVia.Data.WPF.Controls;
using VALDEZO.Services;
using SellaVia.Common;
using System.Windows.Input;
using SellaVia.WPF.Controlls;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Loads;
using System.ComponentModel.Design;
using VALDEZO.ViewModel.Input;
using VALDEZO.ViewModel.Reinforcement;
using System.Resources;
using FentaVan.Extensions;
using VALDEZO.Windows.Commands;
using Measurement = SellaVia.Measurement;
using VALDEZO.ViewModel.Geometry;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Implements IView so the controller it attaches to in OnLoaded can forward position property
    /// changes to ModelPropertyChanged.
    /// </summary>
    public class InputControlViewModel : ViewModelBase, IView
    {
        /// <summary>
        /// Initial value only; the constructor overwrites it to match the layout chosen from the
        /// stored setting.
        /// </summary>
        private string resizingButtonImageSource = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Max.png";
        private ViewModelBase activeInputViewModel;
        private TabInputControlViewModel tabInputViewModel;
        private OverviewInputControlViewModel overviewInputViewModel;

        /// <summary>
        /// Nullable so the binding can carry no limit; int.MaxValue is converted to double here and
        /// in every later assignment.
        /// </summary>
        private double? maxHeight = int.MaxValue;
        public VALDEZO.Windows.Commands.ActionCommand SwitchInputAreaCommand { get; set; }
        public SellaVia.WPF.Controlls.DelegateCommand CopyPositionCommand { get; set; }

        private ScrollBarVisibility horizontalScrollBarVisibility;
        /// <summary>
        /// Raises a change notification only when the value actually differs, so repeated switches
        /// to the same layout cause no extra UI updates.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return horizontalScrollBarVisibility; }
            set
            {
                if (horizontalScrollBarVisibility != value)
                {
                    horizontalScrollBarVisibility = value;
                    this.firePropertyChangedEvent("HorizontalScrollBarVisibility");
                }
            }
        }

        public InputControlViewModel()
            : base()
        {
            // In the designer no services are resolved and nothing is wired, so the commands,
            // child view models and layouts all stay null.
            if (IsDesignMode == true)
                return;


            // The option service may be missing; without it the handler is never subscribed and
            // both visibility properties fall back to their null branches.
            this.optionsService = ApplicationServices.getService<IOptionService>();
            if (optionsService != null)
                optionsService.PropertyChanged += optionsService_PropertyChanged;

            /*
             * create a service container
             */
            var containerFactory = new DefaultServiceContainerFactory();


            /*
             * create synchronisation logic
             */
            var positionProvider = new PositionProvider(ViewController);
            // The custom rail model is wrapped in a provider so the controller can keep it in step
            // with the current position through the same positionProvider used by the bracket.
            this.m_customRailInput = new SimpleModelProvider<CustomRailInputViewModel> { Model = new CustomRailInputViewModel { MeasurementService = this.MeasurementService } };
            this.m_customRailInputController = new PositionCustomRailInputController(positionProvider, m_customRailInput, this.FactoryService);

            /*
             * create service conatiner
             */
            var container = containerFactory.CreateContainer();
            // These services must be in the container before CreateContext runs, because the
            // geometry context is built from it; the bracket later reads its focus service back
            // from the same container.
            container.AddService(positionProvider);
            container.AddService(this.VarNameService);
            container.AddService(this.MeasurementService);
            container.AddService(this.getService<IFocusService>());

            // create geometry context
            this.m_geometryContext = new GeometryFactory().CreateContext(container);
            /*
             * create important service objects
             * that are need over more than one
             * view model
             */

            this.m_railViewModel = new RailInputControlViewModel();
            this.m_loadViewModel = new LoadInputControlViewModel();
            // Unlike the other child view models, the geometry input is not constructed here but
            // resolved from the geometry context.
            this.m_geometryInput = m_geometryContext.GetService<IViewModel>();
            this.m_reinforcementInput = new ReinforcementInputControlViewModel();

            // The bracket shares positionProvider with the custom rail controller, so both work
            // against the same current position.
            this.m_bracket = new BracketViewModel
            {
                PositionProvider = positionProvider,
                MeasurementService = this.MeasurementService,
                FocusService = container.GetService<IFocusService>()
            };

            // create tab control input view model
            //
            this.tabInputViewModel = new TabInputControlViewModel
            {
                RailViewModel = this.m_railViewModel,
                LoadViewModel = this.m_loadViewModel,
                CustomRailInput = this.m_customRailInput.Model,
                GeometryInput = this.m_geometryInput,
                Bracket = this.m_bracket,
                WorkPlaceManager = this.ViewController
            };

            // create overview input control view model
            //
            this.overviewInputViewModel = new OverviewInputControlViewModel
            {
                RailViewModel = this.m_railViewModel,
                LoadViewModel = this.m_loadViewModel,
                CustomRailInput = this.m_customRailInput.Model,
                GeometryInput = this.m_geometryInput,
                Bracket = this.m_bracket
            };


            // Any stored value other than "Overview", including the "TabPages" default when
            // nothing is stored, selects the tabbed layout.
            if (Setting.GetValue<string>("Options", "InputArea", "TabPages") == "Overview")
                this.activeInputViewModel = this.overviewInputViewModel;
            else
                this.activeInputViewModel = this.tabInputViewModel;

            // Backing fields are written directly rather than through the properties, so no change
            // notifications are raised during construction.
            if (this.activeInputViewModel == this.overviewInputViewModel)
            {
                this.maxHeight = int.MaxValue;
                this.horizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                this.resizingButtonImageSource = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Min.png";
            }
            else
            {
                this.maxHeight = int.MaxValue;
                this.horizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                this.resizingButtonImageSource = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Max.png";
            }

            {
                // The command is created after the layouts exist, because its handler compares
                // against and assigns them.
                this.SwitchInputAreaCommand = new ActionCommand(this.SwitchInputAreaCommand_Execute);
                this.SwitchInputAreaCommand.DisplayText = "Switch";
            }

            // The current toolbar command is captured before it may be replaced below, so
            // optionsService_PropertyChanged can restore it when separate-button mode is switched
            // off.
            this.oldToolBarCommandsNewPosition = ToolBarCommands.NewPosition;
            this.CopyPositionCommand = new DelegateCommand(this.CopyPositionCommand_Execute);

            if (this.optionsService != null && this.optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton)
                ToolBarCommands.NewPosition = this.CopyPositionCommand;
        }

        private IOptionService optionsService;
        private System.Windows.Input.ICommand oldToolBarCommandsNewPosition;

        /// <summary>
        /// Unlike the other setters, this one notifies even when the value is unchanged.
        /// </summary>
        public double? MaxHeight
        {
            get { return this.maxHeight; }
            set
            {
                maxHeight = value;
                this.firePropertyChangedEvent("MaxHeight");
            }
        }

        public ViewModelBase ActiveInputViewModel
        {
            get { return this.activeInputViewModel; }
            set
            {
                if (this.activeInputViewModel != value)
                {
                    this.activeInputViewModel = value;
                    this.firePropertyChangedEvent("ActiveInputViewModel");
                }
            }
        }

        /// <summary>
        /// Private setter: only SwitchInputAreaCommand_Execute changes the image after
        /// construction.
        /// </summary>
        public string ResizingButtonImageSource
        {
            get { return this.resizingButtonImageSource; }
            private set
            {
                if (this.resizingButtonImageSource != value)
                {
                    this.resizingButtonImageSource = value;
                    this.firePropertyChangedEvent("ResizingButtonImageSource");
                }
            }
        }

        /// <summary>
        /// A new array is built on every read from the current resource strings; OnLoaded raises
        /// "ButtonContent" so bindings re-read them.
        /// </summary>
        public string[] ButtonContent
        {
            get
            {
                return new string[]
                {
                    VALDEZO.ViewModel.Resources.GeneralResource.Back,
                    VALDEZO.ViewModel.Resources.GeneralResource.Calculation,
                    VALDEZO.ViewModel.Resources.GeneralResource.Apply,
                    VALDEZO.ViewModel.Resources.GeneralResource.Forward,
                    VALDEZO.ViewModel.Resources.GeneralResource.NewPosition
                };
            }
        }

        private readonly VALDEZO.Contracts.IViewModel m_railViewModel;
        private readonly LoadInputControlViewModel m_loadViewModel;
        private readonly VALDEZO.Contracts.IViewModel m_geometryInput;
        private readonly VALDEZO.Contracts.IViewModel m_reinforcementInput;

        private readonly BracketViewModel m_bracket;
        private readonly IServiceProvider m_geometryContext;

        private readonly SimpleModelProvider<CustomRailInputViewModel> m_customRailInput;
        private readonly PositionCustomRailInputController m_customRailInputController;

        /// <summary>
        /// Static and shared by all instances; the tab view model's own WorkPlaces list, not this
        /// one, is what setVisibility indexes.
        /// </summary>
        private static readonly string[] m_workPlaces = { "General", "Rail", "Loads", "Geometry" };
        /// <summary>
        /// Gets the work places.
        /// </summary>
        /// <value>
        /// The work places.
        /// </value>
        public string[] WorkPlaces => m_workPlaces;

        /// <summary>
        /// The two visibilities below are always opposite; with no option service this one is
        /// Collapsed and the other is Visible.
        /// </summary>
        public Visibility SeperateButton_Visibility => this.optionsService != null
            ? (this.optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton
                ? Visibility.Visible
                : Visibility.Collapsed)
            : Visibility.Collapsed;
        public Visibility NonSeperateButton_Visibility => this.optionsService != null
            ? (this.optionsService.CreatePositions.Value != ECreatePositionsWith.SeperateButton
                ? Visibility.Visible
                : Visibility.Collapsed)
            : Visibility.Visible;

        /// <summary>
        /// The calculation button spans 1 column when the non-separate buttons show and 3 when they
        /// are collapsed, e.g. in separate-button mode Visibility.Collapsed gives 3.
        /// </summary>
        public int Calculation_ColumnSpan => NonSeperateButton_Visibility == Visibility.Visible ? 1 : 3;

        private void optionsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CreatePositions changes are handled; other option changes are ignored.
            if (e.PropertyName == nameof(optionsService.CreatePositions))
            {
                // In separate-button mode the toolbar's New Position runs CopyPositionCommand;
                // otherwise the command captured in the constructor is put back.
                if (this.optionsService != null && this.optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton)
                    ToolBarCommands.NewPosition = this.CopyPositionCommand;
                else
                    ToolBarCommands.NewPosition = oldToolBarCommandsNewPosition;

                // All three properties derive from CreatePositions, so each one must be
                // re-notified for the bindings to update.
                firePropertyChangedEvent(nameof(SeperateButton_Visibility));
                firePropertyChangedEvent(nameof(NonSeperateButton_Visibility));
                firePropertyChangedEvent(nameof(Calculation_ColumnSpan));

                // When separate-button mode is entered with an empty root list, the controller's
                // current model is added, so there is a data element for the copy command to work
                // on.
                if (optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton)
                {
                    IDataElementService dataElementService = ApplicationServices.getService<IDataElementService>();
                    if (dataElementService.Root.RootComponent.List.Count == 0)
                    {
                        dataElementService.Add(((IController)ViewController).Model as StructureElement);
                    }
                }
            }
        }

        /// <summary>
        /// "IModel" signals that the whole position was replaced, so both Position and the
        /// load/bracket visibility are refreshed; a bracket type change only needs the visibility.
        /// </summary>
        void IView.ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                    this.firePropertyChangedEvent(nameof(Position));
                    this.setVisibility();
                    break;

                case "Common.BracketType":
                    this.setVisibility();
                    break;
            }
        }

        /// <summary>
        /// Attaching before setVisibility and the Position notification means later model changes
        /// also reach ModelPropertyChanged.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (ViewController != null)
            {
                ((IController)this.ViewController).Attach(this);

                this.setVisibility();

                this.firePropertyChangedEvent(nameof(Position));
            }

            this.firePropertyChangedEvent("ButtonContent");
        }

        /// <summary>
        /// Detaching here mirrors the attach in OnLoaded, so an unloaded view stops receiving model
        /// changes.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            if (ViewController != null)
            {
                ((IController)this.ViewController).Detach(this);
            }
        }


        /// <summary>
        /// Toggles between the two layouts and stores the choice under the same key the constructor
        /// reads, so the next instance opens the same layout.
        /// </summary>
        private void SwitchInputAreaCommand_Execute(object parameter)
        {
            // switch maintab work place
            if (activeInputViewModel == this.tabInputViewModel)
            {
                this.MaxHeight = int.MaxValue;
                this.ActiveInputViewModel = this.overviewInputViewModel;
                this.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                this.ResizingButtonImageSource = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Min.png";
                Setting.SetValue("Options", "InputArea", "Overview");
            }
            else
            {
                this.MaxHeight = int.MaxValue;
                this.ActiveInputViewModel = this.tabInputViewModel;
                this.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                this.ResizingButtonImageSource = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Max.png";
                Setting.SetValue("Options", "InputArea", "TabPages");
            }
        }

        /// <summary>
        /// Copying is delegated entirely to the data element service, resolved on each execution.
        /// </summary>
        private void CopyPositionCommand_Execute(object parameter)
        {
            var dataElementService = ApplicationServices.getService<IDataElementService>();

            dataElementService.CopyDataElement();
        }

        /// <summary>
        /// Load and bracket input are mutually exclusive: the load input shows only when
        /// BracketType is EFixture.None, and the bracket input shows otherwise.
        /// </summary>
        private void setVisibility()
        {
            m_loadViewModel.IsVisible = this.Position.Common.BracketType == EFixture.None;
            m_bracket.IsVisible = this.Position.Common.BracketType != EFixture.None;

            // If the selected tab is now hidden, selection falls back to tab 0; e.g. with a
            // bracket set and "Loads" selected, the load input is hidden and the index becomes 0.
            switch (tabInputViewModel.WorkPlaces[tabInputViewModel.TabControlSelectedIndex])
            {
                case "Loads":
                    if(!m_loadViewModel.IsVisible)
                    {
                        tabInputViewModel.TabControlSelectedIndex = 0;
                    }
                    break;

                case "Bracket":
                    if(!m_bracket.IsVisible)
                    {
                        tabInputViewModel.TabControlSelectedIndex = 0;
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
