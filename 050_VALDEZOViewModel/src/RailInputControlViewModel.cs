/*
 * Binds a rail input form to the current Position's Rail, Geometry and Reinforcement data. The
 * constructor builds the child view models (length list, length option, manual hNom input, bolt
 * input, profile filter controllers) and subscribes to the measurement service, the factory
 * service and the culture command. OnLoaded repeats that setup once a ViewController exists. Model
 * changes arrive through OnPropertyChanged(sender, e), keyed by dotted property paths, and become
 * property-change notifications or re-read values. User edits flow back to Position through
 * setters, dependency-property callbacks and weak-event handlers. Dispose detaches the
 * measurement, plus and factory service subscriptions and disposes the bolt view model.
 */
using FentaVan.DataModel;
using FentaVan.WPF.Controls;
using FentaVan.WPF.Controls.Measurement;
using FentaVan.Windows.ViewModels;
using SellaVia.Common;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.Project.Rail;
using VALDEZO.Services;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Windows.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace VALDEZO.ViewModel
{
	public class RailInputControlViewModel : ViewControllerAttachedViewModel, IView, IMeasurementServiceListener, IServiceListener, IWeakEventListener, IFocusableCommandProvider
	{

		#region Dependency Properties
		/// <summary>
		/// Starts at 2 and is then driven by OnMeasurementUnitChanged from the main unit symbol: mm
		/// gives 0, cm gives 1, and any other unit gives 2.
		/// </summary>
		public static readonly DependencyProperty LinearDigitsProperty = AHTAObject.Register<int, RailInputControlViewModel>(nameof(LinearDigits), 2, AHTAObject.OnPropertyChanged);

		/// <summary>
		/// Holds the rail pair margin in MainLinearUnit. Every change is rounded and written back
		/// to Position.Geometry.RailPairMargin in
		/// OnPropertyChanged(DependencyPropertyChangedEventArgs).
		/// </summary>
		public static readonly DependencyProperty RailPairMarginProperty = AHTAObject.Register<double, RailInputControlViewModel>(nameof(RailPairMargin_Value), 0d, AHTAObject.OnPropertyChanged);

		/// <summary>
		/// Registered under the name "FixtureThickness" so it matches the CLR wrapper. Changes are
		/// rounded and written back to Position.Reinforcement.TFix, the same way as the rail pair
		/// margin.
		/// </summary>
		public static readonly DependencyProperty TFixProperty = AHTAObject.Register<double, RailInputControlViewModel>("FixtureThickness", 0d, AHTAObject.OnPropertyChanged);
		#endregion

		#region Private Fields

		private ObservableCollection<ERailProfileType> m_railRolledCollection = new ObservableCollection<ERailProfileType>();

		private ObservableCollection<ERailMaterial> m_railMaterialCollection = new ObservableCollection<ERailMaterial>();

		/// <summary>
		/// Backing view for Preselection_List. Its setter moves the CurrentChanged subscription
		/// from the old view to the new one.
		/// </summary>
		private ICollectionView m_railProfileCollection;

		private static readonly PropertyChangedEventArgs m_railLengthOptionArgs = new PropertyChangedEventArgs(nameof(RailLengthOption));

		/// <summary>
		/// Offers true (standard length) and false (non-standard length). Its SelectedItem is
		/// mirrored into Position.Rail.IsStandardLength through ReceiveWeakEvent.
		/// </summary>
		private readonly RailLengthOptionViewModel m_railLengthOption;

		/// <summary>
		/// Standard rail lengths built by the factory service. A selection is written to
		/// Rail.Length only while standard length is chosen.
		/// </summary>
		private readonly RailLengthViewModel m_railLengthCollection;

		/// <summary>
		/// Rails created by the factory service. They are read by AnchorDistance_Value and handed
		/// to CustomAnchorCountInput.
		/// </summary>
		private IEnumerable<IRail> m_railCollection = new ObservableCollection<IRail>();

		/// <summary>
		/// One filter model shared by both filter controllers and by the material synchronizer.
		/// </summary>
		private readonly SimpleModelProvider<ProfileFilterModel> m_profileFilter;

		private readonly ProfileFilterPositionController m_profileFilterPositionController;

		/// <summary>
		/// Receives the profile view built in OnRailProfilesChanged through ProfileSelectionView.
		/// </summary>
		private readonly PositionProfileFilterController m_positionProfileFilterController;

		/// <summary>
		/// Manual hNom input. It is visible only for the ETAAUS design code, and its IsEnabled is
		/// kept equal to Rail.IsManualhNom in both directions.
		/// </summary>
		private readonly InputMeasurementViewModel m_manualhNom;

		private Visibility m_railPairVisibility = Visibility.Collapsed;

		/// <summary>
		/// Assign only through PlusService so that the PropertyChanged subscription follows the
		/// instance.
		/// </summary>
		private IPlusService m_plusService;

		private bool m_isDisposed;

		/// <summary>
		/// Profiles count as duplicates when name, figure, profile type and rolled type all match.
		/// </summary>
		protected static readonly IEqualityComparer<IRailProfile> m_railProfileComparer = new RailProfileEqualityComparer();

		/// <summary>
		/// Always the first entry of the profile list built in OnRailProfilesChanged.
		/// </summary>
		protected static readonly IRailProfile m_autoProfile = new AutoRailProfileViewModel();

		/// <summary>
		/// Added only while the plus service is enabled and the design code is ETACN or ETAAUS.
		/// </summary>
		protected static readonly IRailProfile m_customProfile = new CustomRailProfileViewModel();

		/// <summary>
		/// Cleared only for the length of one notification in executeGotFocus, so that the edit
		/// text shows the value without the millimetre suffix.
		/// </summary>
		private bool m_NonStandardLengthwithMillimeterOutput = true;

		protected static readonly RailProfileComparer m_profileComparer = new RailProfileComparer();

		/// <summary>
		/// Links the filter's material input to the bolt material list. It needs both the filter
		/// and BoltInputControlViewModel, so it is created after both of them.
		/// </summary>
		private readonly RailMaterialBoltMaterialSynchronizer m_materialSynchronizer;

		#endregion

		#region Constructors
		/// <summary>
		/// The order of construction matters. The focus commands must exist before
		/// RailLengthViewModel receives them, the filter provider before both controllers, and the
		/// bolt view model before the synchronizer. In design mode the constructor returns at once
		/// and leaves every field null.
		/// </summary>
		public RailInputControlViewModel()
		{
			if (IsDesignMode)
				return;

			GotFocusCommand = new ActionCommand(executeGotFocus);
			LostFocusCommand = new ActionCommand(executeLostFocus);
			CustomAnchorCountInput = new CustomAnchorCountInputControlViewModel();
			BoltInputControlViewModel = new BoltInputControlViewModel();

			// profile filter - Provider
			SimpleModelProvider<ProfileFilterModel> profileFilterProvider = new SimpleModelProvider<ProfileFilterModel> { Model = new ProfileFilterModel() };

			m_profileFilter = profileFilterProvider;

			m_railLengthCollection = new RailLengthViewModel() { GotFocusCommand = GotFocusCommand, LostFocusCommand = LostFocusCommand };
			// A weak listener keeps the child from holding this instance alive. Notifications
			// arrive in ReceiveWeakEvent.
			PropertyChangedEventManager.AddListener(m_railLengthCollection, this, "SelectedItem");
			m_railLengthOption = new RailLengthOptionViewModel() { Items = new bool[] { true, false } };
			PropertyChangedEventManager.AddListener(m_railLengthOption, this, "SelectedItem");
			// A single position provider feeds both controllers, so the filter and the position
			// work from the same source.
			PositionProvider positionProvider = new PositionProvider(base.ViewController);
			m_positionProfileFilterController = new PositionProfileFilterController(positionProvider, m_profileFilter);
			m_profileFilterPositionController = new ProfileFilterPositionController(m_profileFilter, positionProvider);

			m_manualhNom = new InputMeasurementViewModel() 
			{
				 Header = ViewModelFactory.CreateHeader("manual", string.Empty, "h", "nom"),
				 Content = new MeasurementViewModel() { ValueType = ValueTypeOf.Length }, 
				 Unit = RailLinearUnit 
			};
			// Writes the enabled state back to the model. OnPropertyChanged's "Rail.IsManualhNom"
			// case carries the reverse direction.
			PropertyChangedEventManager.AddHandler(m_manualhNom, 
				(s,e) => { Position.Rail.IsManualhNom = m_manualhNom.IsEnabled ; },
				nameof(InputMeasurementViewModel.IsEnabled));


			m_materialSynchronizer = new RailMaterialBoltMaterialSynchronizer(m_profileFilter.Model.Material.Input, BoltInputControlViewModel.Materials);

			// Attaching makes OnMeasurementUnitChanged receive unit changes. The length list also
			// gets the service as its format provider so its items show in the rail unit.
			if (this.MeasurementService != null)
			{
				MeasurementService.attach(this);

				m_railLengthCollection.Unit = RailLinearUnit;
				m_railLengthCollection.ItemServiceProvider.RegisterService<IMeasurementFormatProvider>(MeasurementService);
			}

			if (FactoryService != null)
			{
				FactoryService.RailProfilesChanged += OnRailProfilesChanged;
				FactoryService.RailsChanged += OnRailsChanged;
			}



			// Position can be null here. When it is, the length option keeps its default until
			// OnPropertyChanged handles "IModel" or "Rail.IsStandardLength".
			if (Position != null)
			{
				m_railLengthOption.SelectedItem = Position.Rail.IsStandardLength;
			}

			// First fill of the lists, profiles, rails and lengths. OnLoaded repeats these calls
			// once the services are resolved.
			refreshLists();
			OnRailProfilesChanged(null, EventArgs.Empty);
			OnRailsChanged(null, EventArgs.Empty);
			// The culture command is watched only when it raises property changes.
			// ReceiveWeakEvent then maps its notifications to OnCultureChanged.
			if (CommandProvider.cmdCultureChange is NotifyPropertyChanged nt)
			{
				PropertyChangedEventManager.AddListener(nt, this, "CurrentUICulture");
			}
		}
		#endregion

		#region IView Properties

		public string AvailableAnchorChannel_Description
		{
			get { return RailResource.AvailableAtSelectedAnchorChannelLength; }
		}

		/// <summary>
		/// Wraps the rail unit symbol in brackets, for example "[cm]". It falls back to "[mm]" when
		/// no measurement service exists.
		/// </summary>
		public string RailLinearUnit_Value
		{
			get
			{
				if (MeasurementService != null)
				{
					return string.Format("[{0}]", MeasurementService.RailLinearUnit.Symbol);
				}

				return "[mm]";
			}
		}

		public string MainLinearUnit_Value
		{
			get
			{
				return string.Format("[{0}]", MainLinearUnit.Symbol);
			}
		}

		/// <summary>
		/// Falls back to centimetres without a measurement service, so MainLinearUnit_Value then
		/// reads "[cm]".
		/// </summary>
		public MeasurementUnit<Linear> MainLinearUnit
		{
			[DebuggerStepThrough]
			get
			{
				if (MeasurementService != null)
				{
					return MeasurementService.MainLinearUnit;
				}

				return Linear.cm;
			}
		}

		/// <summary>
		/// The rounding step used by roundValue, interpreted in millimetres. It falls back to 1
		/// without a service.
		/// </summary>
		public double MainLinearUnitRoundingValue
		{
			[DebuggerStepThrough]
			get
			{
				if (MeasurementService != null)
				{
					return MeasurementService.MainLinearUnitRoundingValue;
				}

				return 1;
			}
		}

		/// <summary>
		/// Falls back to millimetres without a measurement service.
		/// </summary>
		public MeasurementUnit<Linear> RailLinearUnit
		{
			get
			{
				if (MeasurementService != null)
				{
					return MeasurementService.RailLinearUnit;
				}

				return Linear.mm;
			}
		}

		public int LinearDigits
		{
			[DebuggerStepThrough]
			get { return AHTAObject.GetValue<int>(this, LinearDigitsProperty); }

			[DebuggerStepThrough]
			set { AHTAObject.SetValue<int>(this, LinearDigitsProperty, value); }
		}

		#region Profiles
		[Obsolete]
		public string Profile_Header
		{
			get { return RailResource.ChannelProfileHeader; }
		}

		[Obsolete]
		public string ProfileType_Description
		{
			get { return RailResource.ChannelProfileDescription; }
		}

		[Obsolete]
		public ObservableCollection<ERailProfileType> ProfileType_List
		{
			get { return m_railRolledCollection; }
			set
			{
				if (value != ProfileType_List)
				{
					m_railRolledCollection = value;
					firePropertyChangedEvent("ProfileType_List");
				}
			}
		}

		[Obsolete]
		public ERailProfileType ProfileType_Selected
		{
			get { return Position.Rail.RailProfileType; }
			set { Position.Rail.RailProfileType = value; }
		}

		[Obsolete]
		public string IsHotProfile_Description
		{
			get { return RailResource.HotProfile; }
		}

		[Obsolete]
		public bool IsHotProfile_Value
		{
			// RolledType is treated as bit flags, so hot and cold are independent bits. checkBit
			// needs every bit of the Hot value to be set.
			get { return checkBit((int)Position.Rail.RolledType, (int)ERolledType.Hot); }
			// Sets or clears only the Hot bit and leaves the Cold bit as it was.
			set { Position.Rail.RolledType = (ERolledType)setBit((int)Position.Rail.RolledType, (int)ERolledType.Hot, value); }
		}

		[Obsolete]
		public string HotProfileImageSource_Value
		{
			get
			{
				// The image depends only on the profile type: toothed or smooth.
				if (Position.Rail.RailProfileType == ERailProfileType.Toothed)
					return "/VALDEZO.Windows.Commands;component/Images/Rail/HotRailTooth.png";
				return "/VALDEZO.Windows.Commands;component/Images/Rail/HotRailSmooth.png";
			}
		}

		[Obsolete]
		public string ColdProfileImageSource_Value
		{
			get
			{
				if (Position.Rail.RailProfileType == ERailProfileType.Toothed)
					return "/VALDEZO.Windows.Commands;component/Images/Rail/ColdRailTooth.png";
				return "/VALDEZO.Windows.Commands;component/Images/Rail/ColdRailSmooth.png";
			}
		}

		[Obsolete]
		public string IsColdProfile_Description
		{
			get { return RailResource.ColdProfile; }
		}

		[Obsolete]
		public bool IsColdProfile_Value
		{
			get { return checkBit((int)Position.Rail.RolledType, (int)ERolledType.Cold); }
			set { Position.Rail.RolledType = (ERolledType)setBit((int)Position.Rail.RolledType, (int)ERolledType.Cold, value); }
		}

		[Obsolete]
		public bool IsColdProfile_Enabled
		{
			// The cold profile option is disabled when the additional load proof is
			// FatigueLoading.
			get { return Position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading; }
		}

		[Obsolete]
		public string Material_Description
		{
			get { return RailResource.Material; }
		}

		[Obsolete]
		public ObservableCollection<ERailMaterial> Material_List
		{
			get { return m_railMaterialCollection; }
			set
			{
				if (value != Material_List)
				{
					m_railMaterialCollection = value;
					firePropertyChangedEvent("Material_List");
				}
			}
		}

		[Obsolete]
		public ERailMaterial Material_Selected
		{
			get { return Position.Rail.Material; }
			set { Position.Rail.Material = value; }
		}

		[Obsolete]
		public string Preselection_Description
		{
			get { return RailResource.PreselectionOfChannelProfile; }
		}

		[Obsolete]
		public ICollectionView Preselection_List
		{
			get { return m_railProfileCollection; }
			// Reference comparison, so assigning the same view does nothing. A new view with no
			// current item is moved to its first entry after the notification.
			set
			{
				if (value != m_railProfileCollection)
				{
					if (m_railProfileCollection != null)
						m_railProfileCollection.CurrentChanged -= OnRailProfileChanged;

					m_railProfileCollection = value;

					if (m_railProfileCollection != null)
						m_railProfileCollection.CurrentChanged += OnRailProfileChanged;

					firePropertyChangedEvent("Preselection_List");

					if (m_railProfileCollection != null && m_railProfileCollection.CurrentItem == null)
						m_railProfileCollection.MoveCurrentToFirst();
				}
			}
		}

		public AbstractModelProvider<ProfileFilterModel> ProfileFilter
		{
			get { return m_profileFilter; }
		}
		#endregion

		public string Length_Header
		{
			get { return RailResource.ChannelModelHeader; }
		}

		public string Fixture_Header
		{
			get { return RailResource.FixtureHeader; }
		}

		public string IsStandardLength_Description
		{
			get { return RailResource.Length; }
		}

		public RailLengthOptionViewModel RailLengthOption
		{
			get { return m_railLengthOption; }
		}

		public string Length_Description
		{
			get { return RailResource.ChannelLength; }
		}

		public string Fixture_Description
		{
			get { return RailResource.FixtureThickness; }
		}

		public IMeasurementCollectionViewModel<Linear> RailLengths
		{
			get { return m_railLengthCollection; }
		}

		public double FixtureThickness
		{
			get { return AHTAObject.GetValue<double>(this, TFixProperty); }
			set { AHTAObject.SetValue<double>(this, TFixProperty, value); }
		}

		/// <summary>
		/// True only when the bracket type is TOS and the design code is ETAAUS.
		/// </summary>
		public bool IsFixtureVisible
		{
			get
			{
				if(Position.Common.BracketType.Equals(EFixture.TOS))
				{
					return Position.Common.DesignCode.Equals(EDesignCode.ETAAUS);
				}
				return false;
			}
		}

		public string NonStandardLength
		{
			get
			{
				// The length is rounded and formatted in the rail unit. When that unit is not mm
				// and the flag is set, the millimetre value is appended. For example, with a rail
				// unit of cm and a length of 125 cm, the text reads as the formatted value
				// followed by " (1250 mm)".
				string v = MeasurementService.RoundAndFormat(Position.Rail.Length[RailLinearUnit], RailLinearUnit);

				if (RailLinearUnit != Linear.mm && m_NonStandardLengthwithMillimeterOutput)
				{
					v = string.Format("{0} ({1} mm)", v, Position.Rail.Length[Linear.mm].ToString("0"));
				}
				return v;
			}
			set
			{
				double v = 0;
				// Text that does not parse as a number, under the current culture, leaves the
				// model unchanged. A parsed number is taken in the current rail unit.
				if (double.TryParse(value, out v))
				{
					Linear ml = Linear.Create(v, RailLinearUnit);

					var cmd = new SetCustomRailLengthCommand(Position);
					// The length goes through SetCustomRailLengthCommand, which may refuse the
					// value through CanExecute.
					if (cmd.CanExecute(ml))
					{
						cmd.Execute(ml);
					}
				}
			}
		}


		public string RailRotation90_Description
		{
			get { return RailResource.RotateChannelBy90; }
		}

		public bool RailRotation90_Value
		{
			// True only when the angle is exactly 90 degrees; any other angle reads as false.
			// Setting false writes 0 degrees.
			get { return Position.Rail.Angle[Degree.DEG] == 90d; }
			set
			{
				if (value)
				{
					Position.Rail.Angle[Degree.DEG] = 90;
				}
				else
				{
					Position.Rail.Angle[Degree.DEG] = 0;
				}
			}
		}

		public IEnumerable<IRail> Rail_List
		{
			get { return m_railCollection; }
			set
			{
				if (value != Rail_List)
				{
					m_railCollection = value;
					firePropertyChangedEvent("Rail_List");
				}
			}
		}

		public InputMeasurementViewModel ManualhNom
		{
			get { return m_manualhNom; }
		}

		#region CustomAnchorCount
		public string IsCustomAnchorCount_Description
		{
			get
			{
				return "Ankeranzahl vorgeben";
			}
		}

		public bool IsCustomAnchorCount_Value
		{
			get { return Position.Rail.IsCustomAnchorCount; }
			set { Position.Rail.IsCustomAnchorCount = value; }
		}

		public string CustomAnchorCount_Description
		{
			get { return "Ankeranzahl"; }
		}

		public int CustomAnchorCount_Value
		{
			get { return Position.Rail.CustomAnchorCount; }
			set
			{
				// The write is deferred through the dispatcher, so the getter returns the old
				// model value until it runs. The value is clamped to at least 2, so entering 1
				// stores 2. The notification afterwards makes the view show the clamped value.
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					Position.Rail.CustomAnchorCount = Math.Max(value, 2);
					firePropertyChangedEvent(nameof(CustomAnchorCount_Value));
				}));
			}
		}

		public string AnchorDistance_Description
		{
			get
			{
				return "Ankerabstand";
			}
		}

		public string AnchorDistance_Value
		{
			get
			{
				// For each rail with at least two anchors, takes the x distance between its first
				// two anchors. Rails with zero or one anchor are skipped.
				IEnumerable<Linear> distances = (from rail in Rail_List
												 where rail.Anchors.Count > 1
												 select rail.Anchors[1].x - rail.Anchors[0].x);

				if (distances.Count() > 0)
				{
					Linear min = distances.Min();
					Linear max = distances.Max();

					// Distances of 150 and 200 mm give "150 - 200" in the rail unit, and equal
					// distances give a single value. With no qualifying rails the text is "0".
					if (min != max)
					{
						return string.Format("{0} - {1}", min.ToString(RailLinearUnit, false), max.ToString(RailLinearUnit, false));
					}
					else
					{
						return min.ToString(RailLinearUnit, false);
					}
				}
				return "0";
			}
		}
		#endregion


		public System.Windows.Input.ICommand GotFocusCommand { get; protected set; }

		public System.Windows.Input.ICommand LostFocusCommand { get; protected set; }

		#region Double Channels
		public string UseRailPair_Header
		{
			[DebuggerStepThrough]
			get { return RailResource.ChannelPairHeader; }
		}

		public string UseRailPair_Description
		{
			[DebuggerStepThrough]
			get { return GeometryResource.UseRailPairs; }
		}

		public bool UseRailPair_IsChecked
		{
			get { return Position.Geometry.RailPairUsed; }
			set
			{
				// Only a real change reaches the model and raises a notification.
				if (UseRailPair_IsChecked != value)
				{
					Position.Geometry.RailPairUsed = value;
					firePropertyChangedEvent("UseRailPair_IsChecked");
				}
			}
		}

		public Visibility UseRailPair_Visibility
		{
			get { return m_railPairVisibility; }
			set
			{
				if (UseRailPair_Visibility != value)
				{
					m_railPairVisibility = value;
					firePropertyChangedEvent("UseRailPair_Visibility");
				}
			}
		}

		public string RailPairMargin_Description
		{
			[DebuggerStepThrough]
			get { return GeometryResource.MarginOfRailPairs; }
		}

		public double RailPairMargin_Value
		{
			[DebuggerStepThrough]
			get { return AHTAObject.GetValue<double>(this, RailPairMarginProperty); }
			[DebuggerStepThrough]
			set { AHTAObject.SetValue<double>(this, RailPairMarginProperty, value); }
		}
		#endregion

		#endregion

		#region IMeasurementServiceListner

		/// <summary>
		/// Handles only the rail and main unit changes. Any other property name falls through
		/// without effect.
		/// </summary>
		public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
		{
			switch (propertyName)
			{
				case "RailLinearUnit":
					firePropertyChangedEvent("RailLinearUnit");

					// Rebuilds the rails and the standard length list so that anchor distances and
					// lengths show in the new unit.
					OnRailsChanged(this, EventArgs.Empty);

					firePropertyChangedEvent("RailLinearUnit_Value");
					firePropertyChangedEvent("NonStandardLength");
					m_railLengthCollection.Unit = RailLinearUnit;
					m_manualhNom.Unit = RailLinearUnit;
					break;

				case "MainLinearUnit":
					switch (unit.Symbol)
					{
						// Matches the unit symbol, for example a switch to "cm" gives LinearDigits
						// 1.
						case "mm":
							LinearDigits = 0;
							break;
						case "cm":
							LinearDigits = 1;
							break;
						default:
							LinearDigits = 2;
							break;
					}

					firePropertyChangedEvent("MainLinearUnit");
					firePropertyChangedEvent("MainLinearUnit_Value");

					// Re-reads both values in the new main unit. Each assignment passes through
					// the dependency-property callback, which rounds the value and writes it back
					// to the model.
					RailPairMargin_Value = Position.Geometry.RailPairMargin[MainLinearUnit];
					FixtureThickness = Position.Reinforcement.TFix[MainLinearUnit];
					break;
			}
		}


		#endregion

		#region Implementation of IWeakEventListener
		/// <summary>
		/// Returns true only for notifications handled here. Events from the culture command are
		/// accepted whatever their property name.
		/// </summary>
		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
			{
				PropertyChangedEventArgs ea = (PropertyChangedEventArgs)e;

				if (sender == m_railLengthCollection)
				{
					if (ea.PropertyName == "SelectedItem")
					{
						OnRailLengthChanged(sender, e);
						return true;
					}
				}
				else if (sender == m_railLengthOption)
				{
					if (ea.PropertyName == "SelectedItem")
					{
						OnRailLengthOptionChanged(sender, e);
						return true;
					}
				}
				else if ((sender == CommandProvider.cmdCultureChange))
				{
					OnCultureChanged();
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Event Handler

		/// <summary>
		/// "IModel" means the whole Position was replaced, so every list and value is refreshed.
		/// The other cases refresh only what depends on the changed path.
		/// </summary>
		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "IModel":
					refreshLists();
					m_manualhNom.IsVisible = Position.Common.DesignCode == EDesignCode.ETAAUS;
					m_manualhNom.IsEnabled = Position.Rail.IsManualhNom;
					m_manualhNom.Content.Model = Position.Rail.ManualhNom;
					firePropertyChangedEvent("ProfileType_Selected");
					firePropertyChangedEvent("IsHotProfile_Value");
					firePropertyChangedEvent("IsColdProfile_Value");
					firePropertyChangedEvent("IsColdProfile_Enabled");
					firePropertyChangedEvent("Material_Selected");
					RailPairMargin_Value = Position.Geometry.RailPairMargin[MainLinearUnit];
					// Rail pairs are offered only under DiBt. Under any other design code the
					// model flag is cleared.
					UseRailPair_Visibility = (Position.Common.DesignCode == EDesignCode.DiBt) ? Visibility.Visible : Visibility.Collapsed;
					UseRailPair_IsChecked = (Position.Common.DesignCode == EDesignCode.DiBt) ? UseRailPair_IsChecked : false;
					firePropertyChangedEvent("UseRailPair_IsChecked");
					// Setting the option comes back through ReceiveWeakEvent into
					// OnRailLengthOptionChanged, which writes the same flag to the model again.
					m_railLengthOption.SelectedItem = Position.Rail.IsStandardLength;
					firePropertyChangedEvent("RailRotation90_Value");
					firePropertyChangedEvent("HotProfileImageSource_Value");
					firePropertyChangedEvent("ColdProfileImageSource_Value");
					firePropertyChangedEvent("IsStandardLength_Value");
					firePropertyChangedEvent("IsCustomAnchorCount_Value");
					firePropertyChangedEvent("CustomAnchorCount_Value");
					firePropertyChangedEvent(nameof(FixtureThickness));
					// The assignment rounds the thickness to the main-unit step and writes it back
					// through the dependency-property callback.
					FixtureThickness = Position.Reinforcement.TFix[MainLinearUnit];
					updateLength();
					break;
				case "Common.DesignCode":
					m_manualhNom.IsVisible = Position.Common.DesignCode == EDesignCode.ETAAUS;
					refreshLists();
					UseRailPair_Visibility = (Position.Common.DesignCode == EDesignCode.DiBt) ? Visibility.Visible : Visibility.Collapsed;
					UseRailPair_IsChecked = (Position.Common.DesignCode == EDesignCode.DiBt) ? UseRailPair_IsChecked : false;
					firePropertyChangedEvent(nameof(IsFixtureVisible));
					break;
				case "Common.BracketType":
					firePropertyChangedEvent(nameof(IsFixtureVisible));
					break;
				case "Rail.RailProfileType":
					firePropertyChangedEvent("ProfileType_Selected");
					firePropertyChangedEvent("HotProfileImageSource_Value");
					firePropertyChangedEvent("ColdProfileImageSource_Value");
					break;
				case "Rail.RolledType":
					firePropertyChangedEvent("IsHotProfile_Value");
					firePropertyChangedEvent("IsColdProfile_Value");
					break;
				case "Rail.Material":
					firePropertyChangedEvent("Material_Selected");
					break;
				case "Rail.Length":
					updateLength();
					break;
				case "Rail.Angel":
					firePropertyChangedEvent("RailRotation90_Value");
					break;
				case "Rail.IsStandardLength":
					// Keeps the option selector aligned with the model when the flag changes
					// outside this view.
					m_railLengthOption.SelectedItem = Position.Rail.IsStandardLength;
					break;
				case "Rail.IsCustomAnchorCount":
					firePropertyChangedEvent("IsCustomAnchorCount_Value");
					break;
				case "Rail.IsManualhNom":
					m_manualhNom.IsEnabled = Position.Rail.IsManualhNom;
					break;
				case "Rail.CustomAnchorCount":
					firePropertyChangedEvent("CustomAnchorCount_Value");
					break;
				case "Loads.AdditionalLoadProof":
					firePropertyChangedEvent("IsColdProfile_Enabled");
					break;
				case "Geometry.RailPairMargin":
					RailPairMargin_Value = Position.Geometry.RailPairMargin[MainLinearUnit];
					break;
				case "Geometry.RailPairUsed":
					firePropertyChangedEvent("UseRailPair_IsChecked");
					break;
				case "Reinforcement.TFix":
					FixtureThickness = Position.Reinforcement.TFix[MainLinearUnit];
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// By this point a ViewController exists, so Position-based values can be read. The current
		/// length is selected in the standard list, and the services are attached again.
		/// </summary>
		protected internal override void OnLoaded()
		{
			if (IsDesignMode)
				return;

			if (ViewController != null)
			{
				m_railLengthCollection.SelectedItem = Linear.Create(Position.Rail.Length[RailLinearUnit], RailLinearUnit);
				UseRailPair_Visibility = (Position.Common.DesignCode == EDesignCode.DiBt) ? Visibility.Visible : Visibility.Collapsed;
				RailPairMargin_Value = Position.Geometry.RailPairMargin[MainLinearUnit];

				FixtureThickness = Position.Reinforcement.TFix[MainLinearUnit];
			}

			if (MeasurementService != null)
			{
				MeasurementService.attach(this);

				m_railLengthCollection.Unit = RailLinearUnit;
			}

			// Setting PlusService subscribes OnPlusServiceChanged. It has to happen before
			// OnRailProfilesChanged, which checks PlusService.Enabled to decide whether to add the
			// custom profile.
			PlusService = this.getService<IPlusService>();

			refreshLists();
			OnRailProfilesChanged(null, EventArgs.Empty);
			OnRailsChanged(null, EventArgs.Empty);
			firePropertyChangedEvent("MainLinearUnit");
		}

		/// <summary>
		/// Refreshes the localized texts of the length option and the profile filter before the
		/// base handling.
		/// </summary>
		protected internal override void OnCultureChanged()
		{
			firePropertyChangedEvent("Profile_Header");
			RailLengthOption.RefreshLanguage();
			m_profileFilter.Model.RefreshLanguage();
			base.OnCultureChanged();
		}



		/// <summary>
		/// For example, 12.34 cm with a rounding step of 1 becomes 123.4 mm, which rounds to 123 mm
		/// and is stored as 12.3 cm. Math.Abs in roundValue drops any sign.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
		{
			if (args.Property == RailPairMarginProperty)
			{
				if (args.NewValue != null)
				{
					var value = (double)args.NewValue;
					Linear l = roundValue(Linear.Create(value, MainLinearUnit), MainLinearUnitRoundingValue, Linear.mm);
					// Writes the rounded value in MainLinearUnit, so the model and the field agree
					// after rounding.
					Position.Geometry.RailPairMargin[MainLinearUnit] = l.get_Value(MainLinearUnit);
				}
			}
			else if(args.Property == TFixProperty)
			{
				var value = (double)args.NewValue;
				Linear l = roundValue(Linear.Create(value, MainLinearUnit), MainLinearUnitRoundingValue, Linear.mm);
				Position.Reinforcement.TFix[MainLinearUnit] = l.get_Value(MainLinearUnit);
			}

			base.OnPropertyChanged(args);
		}

		protected override void Dispose(bool disposing)
		{
			// The guard makes repeated Dispose calls release the subscriptions only once. The base
			// class is still called each time.
			if (!m_isDisposed)
			{
				if (disposing)
				{
					if (MeasurementService != null)
						MeasurementService.detach(this);
					

					if(PlusService != null)
					{
						PlusService.PropertyChanged -= OnPlusServiceChanged;
					}

					if (FactoryService != null)
					{
						FactoryService.RailProfilesChanged -= OnRailProfilesChanged;
						FactoryService.RailsChanged -= OnRailsChanged;
					}
					this.BoltInputControlViewModel.Dispose();
					// The property is cleared after disposal, so later readers must handle null.
					this.BoltInputControlViewModel = null;
				}

				m_isDisposed = true;
			}
			base.Dispose(disposing);
		}

		#endregion
		#region ModelProvider Event Handler

		void OnRailProfileChanged(object sender, EventArgs e)
		{
		}

		void OnRailLengthChanged(object sender, EventArgs e)
		{
			// Writes the length only in standard-length mode. In non-standard mode the
			// NonStandardLength setter writes it instead.
			if (m_railLengthCollection.SelectedItem != null && Position.Rail.IsStandardLength)
			{
				Position.Rail.Length[RailLinearUnit] = m_railLengthCollection.SelectedItem.get_Value(RailLinearUnit);
			}
		}

		void OnRailsChanged(object sender, EventArgs e)
		{
			// Without a factory service the rails and lengths stay as they are.
			if (FactoryService != null)
			{
				Rail_List = FactoryService.createRails();

				if(CustomAnchorCountInput != null)
				{
					CustomAnchorCountInput.Rails = Rail_List;
				}

				firePropertyChangedEvent("AnchorDistance_Value");

				// Replaces the length items with a fresh collection, which is also needed after a
				// rail unit change.
				m_railLengthCollection.Items = new ObservableCollection<Linear>(FactoryService.createRailLengths());
			}
		}

		/// <summary>
		/// Builds the list as the auto profile, then the distinct factory profiles in comparer
		/// order, then the custom profile when it applies.
		/// </summary>
		void OnRailProfilesChanged(object sender, EventArgs e)
		{
			List<IRailProfile> profiles = new List<IRailProfile>();

			profiles.Add(m_autoProfile);
			if (FactoryService != null)
				profiles.AddRange(FactoryService.createRailProfiles().Distinct(m_railProfileComparer).
																	  OrderBy(b => b, m_profileComparer));
			if (PlusService != null && PlusService.Enabled)
			{
				if (Position.Common.DesignCode == EDesignCode.ETACN ||
					Position.Common.DesignCode == EDesignCode.ETAAUS ||
					Position.Common.DesignCode == EDesignCode.ETACN ||
					Position.Common.DesignCode == EDesignCode.ETACN ||
					Position.Common.DesignCode == EDesignCode.ETACN ||
					Position.Common.DesignCode == EDesignCode.ETAAUS
					)
				{
					
					profiles.Add(m_customProfile);
				}
			}


			// Wrapping the list in an ObservableCollection allows OnPlusServiceChanged to add or
			// remove the custom profile through SourceCollection later.
			var view = CollectionViewSource.GetDefaultView(new ObservableCollection<IRailProfile>(profiles));
			// Selects the profile whose name equals Position.Rail.Profil. When none matches, null
			// is passed to MoveCurrentTo.
			updateRailProfile(view, Position.Rail.Profil);
			m_positionProfileFilterController.ProfileSelectionView = view;
		}

		void OnPlusServiceChanged(object sender, PropertyChangedEventArgs args)
		{
			// Only the "IsActive" change is handled. It edits the source collection of the current
			// profile selection view in place.
			if (string.Equals(args.PropertyName, "IsActive"))
			{
				if (PlusService.Enabled)
				{
					((ICollection<IRailProfile>)m_profileFilter.Model.ProfileSelection.Input.SourceCollection).Add(m_customProfile);
				}
				else
				{
					((ICollection<IRailProfile>)m_profileFilter.Model.ProfileSelection.Input.SourceCollection).Remove(m_customProfile);
				}
			}
		}
		#endregion

		protected void updateLength()
		{
			// In standard mode, selects the list entry matching the model length in the rail unit.
			// Otherwise it only refreshes the free-text length.
			if (m_railLengthOption.SelectedItem)
			{
				m_railLengthCollection.SelectedItem = Linear.Create(Position.Rail.Length[RailLinearUnit], RailLinearUnit);
			}
			else
			{
				firePropertyChangedEvent("NonStandardLength");
			}
		}

		#region Helper

		protected void updateRailProfile(ICollectionView view, string profileName)
		{
			view.MoveCurrentTo(view.SourceCollection.Cast<IRailProfile>().
								Where(p => string.Equals(p.Name, profileName)).
								FirstOrDefault());
		}

		/// <summary>
		/// digits is a rounding step, not a number of decimal places. A step of 0 throws before the
		/// division. The value in roundUnit is divided by the step, rounded, truncated to int and
		/// multiplied back. For example, 47.6 mm with a step of 5 gives 10 × 5 = 50 mm.
		/// </summary>
		public Linear roundValue(Linear value, double digits, MeasurementUnit<Linear> roundUnit)
		{
			if (digits == 0)
			{
				throw new System.ArgumentException("digits cannot be 0");
			}

			return Linear.Create(Math.Abs((int)Math.Round(value.get_Value(roundUnit) / digits) * digits), roundUnit);
		}

		private ObservableCollection<ERailProfileType> createNewProfileTypeList()
		{
			ObservableCollection<ERailProfileType> result = new ObservableCollection<ERailProfileType>();

			if (Position != null)
			{
				// DiBt allows only toothed profiles, ETACN and ETAAUS only smooth ones, and other
				// design codes give an empty list.
				switch (Position.Common.DesignCode)
				{
					case EDesignCode.DiBt:
						result.Add(ERailProfileType.Toothed);
						break;

					case EDesignCode.ETACN:
					case EDesignCode.ETAAUS:
						result.Add(ERailProfileType.Smooth);
						break;

					default:
						break;
				}
			}
			return result;
		}

		private ObservableCollection<ERailMaterial> createNewMaterialList()
		{
			ObservableCollection<ERailMaterial> result = new ObservableCollection<ERailMaterial>();

			// fv and A4 are always offered. A2 is added under every design code except DiBt.
			result.Add(ERailMaterial.fv);
			result.Add(ERailMaterial.A4);

			if (Position.Common.DesignCode != EDesignCode.DiBt)
				result.Add(ERailMaterial.A2);

			return result;
		}

		private ICollectionView createNewRailLengthOptionView()
		{
			// A default view over true and false, positioned at the model's standard-length flag.
			var v = CollectionViewSource.GetDefaultView(new bool[] { true, false });
			v.MoveCurrentTo(Position.Rail.IsStandardLength);
			return v;
		}

		private void OnRailLengthOptionChanged(object sender, EventArgs e)
		{
			// Writes the chosen option to the model and enables the length list only in standard
			// mode.
			Position.Rail.IsStandardLength = RailLengthOption.SelectedItem;

			m_railLengthCollection.IsEnabled = Position.Rail.IsStandardLength;
			updateLength();

			// Leaving standard-length mode also switches off the custom anchor count.
			if (!Position.Rail.IsStandardLength)
			{
				Position.Rail.IsCustomAnchorCount = false;
			}
		}

		private void refreshLists()
		{
			createNewProfileTypeList();
			m_railMaterialCollection = createNewMaterialList();
		}

		private void executeGotFocus(object parameter)
		{
			var focus = this.getService<IFocusService>();

			if (parameter != null && focus != null)
			{
				string s = parameter.ToString();

				// Maps the control name to the model property name passed to the focus service, so
				// "RailLengths" becomes "Length".
				switch (s)
				{
					case "RailLengths":
						s = "Length";
						break;
					case "NonStandardLength":
						// The flag is restored right after the notification, so only a binding
						// that reads during that notification gets the text without the mm part.
						m_NonStandardLengthwithMillimeterOutput = false;
						firePropertyChangedEvent("NonStandardLength");
						m_NonStandardLengthwithMillimeterOutput = true;
						break;
				}
				focus.Focus(Position.Rail, s);
			}
		}

		private void executeLostFocus(object parameter)
		{
			var focus = this.getService<IFocusService>();

			if (parameter != null && focus != null)
			{
				string s = parameter.ToString();

				switch (s)
				{
					case "RailLengths":
						s = "Length";
						break;
					case "NonStandardLength":
						// Deferred through the dispatcher, so the text with the mm suffix is shown
						// again after the edit has been committed.
						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							firePropertyChangedEvent("NonStandardLength");
						}));
						break;
				}

				focus.UnFocus(Position.Rail, s);
			}
		}

		private void OnManualhNomPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Position.Rail.IsManualhNom = m_manualhNom.IsEnabled;
		}


		#endregion

		#region HelperFunctions

		public IRailSelection Selection
		{
			get
			{
				return this.getService<IRailSelection>();
			}
		}

		/// <summary>
		/// Checks if the given bit is set.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="bit">The bit to check.</param>
		/// <returns>true if bit is set, false otherwise.</returns>
		private bool checkBit(int value, int bit)
		{
			// For example, value 3 and bit 2 give (3 & 2) == 2, which is true.
			return ((value & bit) == bit);
		}

		/// <summary>
		/// Sets a bit in a given value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="bit">The bit to set.</param>
		/// <param name="set">true: set the bit, false: delete the bit.</param>
		/// <returns>The resulting value.</returns>
		private int setBit(int value, int bit, bool set)
		{
			if (set)
			{
				// For example, value 1 with bit 2 set gives 3, and clearing bit 2 from 3 gives 1.
				value = value | bit;
			}
			else
			{
				value = value & ~bit;
			}

			return value;
		}

		#endregion

		#region IFocusableCommandProvider
		IFocusService FocusService
		{
			get
			{
				return this.getService<IFocusService>();
			}
		}
		#endregion

		#region Bolt
		public CustomAnchorCountInputControlViewModel CustomAnchorCountInput { get; private set; }

		public BoltInputControlViewModel BoltInputControlViewModel { get; private set; }
		#endregion

		#region IService

		protected IPlusService PlusService
		{
			get
			{
				return m_plusService;
			}
			set
			{
				// Moves the PropertyChanged subscription from the old service to the new one.
				// Dispose also removes the last subscription.
				if(value != m_plusService)
				{
					if(m_plusService != null)
					{
						m_plusService.PropertyChanged -= OnPlusServiceChanged;
					}

					m_plusService = value;

					if(m_plusService != null)
					{
						m_plusService.PropertyChanged += OnPlusServiceChanged;
					}
					firePropertyChangedEvent(nameof(PlusService));
				}
			}
		}
		#endregion
		/// <summary>
		/// Profiles that are equal always share a name, so hashing by name alone stays consistent
		/// with Equals. It is used by Distinct in OnRailProfilesChanged.
		/// </summary>
		private class RailProfileEqualityComparer : IEqualityComparer<IRailProfile>
		{
			#region IEqualityComparer<RailProfile> Members

			public bool Equals(IRailProfile x, IRailProfile y)
			{
				return string.Equals(x.Name, y.Name) &&
					x.Figure == y.Figure &&
					x.ProfileType == y.ProfileType &&
					x.RolledType == y.RolledType;
			}

			public int GetHashCode(IRailProfile obj)
			{
				return obj.Name.GetHashCode();
			}

			#endregion
		}
	}
}
