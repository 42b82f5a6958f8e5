/*
 * Central factory that owns the rail, bolt, design-code and value-kernel factories and tracks the
 * current position, which is the view controller's model as an IPosition. It turns model property
 * changes into three coarse events that tell consumers to reload rail profiles, rails or bolts.
 * The design-code and kernel factories exist from construction. The database service, view
 * controller, bolt factory and rail factory arrive only through OnApplicationServiceLoadFinished,
 * so most members must wait for that call. Position-based members call checkInvalidOperation
 * first, which loads Position when it is still null. Dispose detaches the change handlers by
 * clearing both services.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.Project
{
    internal partial class FactoryService : NotifyPropertyChanged, IFactoryService
    {
        /// <summary>
        /// Backing fields for the private properties below. Assign through the properties so that
        /// the change handlers are attached and detached.
        /// </summary>
        private IViewController m_viewController;
        private IDataBaseService m_dataBaseService;

        /// <summary>
        /// These are reload signals without data: listeners get EventArgs.Empty and must query the
        /// factory again.
        /// </summary>
        public event EventHandler RailProfilesChanged;
        public event EventHandler RailsChanged;
        public event EventHandler BoltsChanged;

        public FactoryService()
        {
            DesignCodeFactory = new DesignCodeFactory();
            ValueKernelFactory = new ValueKernelFactory();
        }

        /// <summary>
        /// Fully qualified runtime type name, taken from GetType rather than a fixed string.
        /// </summary>
        public string Name => GetType().FullName;

        /// <summary>
        /// Null until OnApplicationServiceLoadFinished; after that it holds a CustomRailFactory
        /// exposed as IRailFactory.
        /// </summary>
        public IRailFactory RailFactory { get; private set; }

        public IBoltFactory BoltFactory { get; private set; }

        public IDesignCodeFactory DesignCodeFactory { get; private set; }

        public IValueKernelFactory ValueKernelFactory { get; private set; }

        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old controller to the new
        /// one. The equality check stops a repeated assignment from subscribing twice, which would
        /// fire each reload event twice per change.
        /// </summary>
        private IViewController ViewController
        {
            get { return m_viewController; }
            set
            {
                if (value != ViewController)
                {
                    if (ViewController != null)
                    {
                        ViewController.PropertyChanged -= OnPropertyChanged;
                    }
                    m_viewController = value;
                    if (ViewController != null)
                    {
                        ViewController.PropertyChanged += OnPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Same subscription pattern as ViewController, used here for the database service's
        /// ShowInternalRails notification.
        /// </summary>
        private IDataBaseService DataBaseService
        {
            get { return m_dataBaseService; }
            set
            {
                if (value != DataBaseService)
                {
                    if (DataBaseService != null)
                    {
                        DataBaseService.PropertyChanged -= OnDataBaseServiceChanged;
                    }
                    m_dataBaseService = value;
                    if (DataBaseService != null)
                    {
                        DataBaseService.PropertyChanged += OnDataBaseServiceChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Current model. checkInvalidOperation sets it lazily, and an IModel change from the view
        /// controller replaces it.
        /// </summary>
        private IPosition Position { get; set; }

        /// <summary>
        /// Setting both to null runs the setters, which unsubscribe the handlers so this object
        /// stops reacting. The factories and Position are kept.
        /// </summary>
        public void Dispose()
        {
            ViewController = null;
            DataBaseService = null;
        }

        /// <summary>
        /// Services are resolved before the factories are built, and each factory gets the whole
        /// application service. Assigning ViewController subscribes to its changes, so an IModel
        /// notification may arrive from then on.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            ViewController = sender.GetService<IViewController>();
            DataBaseService = sender.GetService<IDataBaseService>();
            BoltFactory = new BoltFactory(sender);
            RailFactory = new CustomRailFactory(sender);
        }

        /// <summary>
        /// Uses the stored Position's design code together with the given profile name.
        /// </summary>
        public IRailProfile createRailProfile(string profileName)
        {
            checkInvalidOperation();
            return RailFactory.createRailProfile(DataBaseService, Position.Common.DesignCode, profileName);
        }

        public IEnumerable<IRailProfile> createRailProfiles()
        {
            checkInvalidOperation();
            // Hot | Cold is queried as None, which the rail factory is given as "no rolled-type
            // restriction"; a position whose rolled type is None gets no profiles at all.
            if (Position.Rail.RolledType == (ERolledType.Hot | ERolledType.Cold))
            {
                // The result is narrowed by Filter against the same position.
                return Filter(RailFactory.createRailProfiles(DataBaseService,
                                                             Position.Common.DesignCode,
                                                             Position.Rail.RailProfileType,
                                                             ERolledType.None,
                                                             Position.Rail.Material),
                                                             Position);
            }
            else if (Position.Rail.RolledType == ERolledType.None)
            {
                return new List<IRailProfile>().AsReadOnly();
            }
            else
            {
                return Filter(RailFactory.createRailProfiles(DataBaseService,
                                                             Position.Common.DesignCode,
                                                             Position.Rail.RailProfileType,
                                                             Position.Rail.RolledType,
                                                             Position.Rail.Material), Position);
            }
        }

        /// <summary>
        /// Position is passed as a whole, and RailFactory reads what it needs from it.
        /// </summary>
        public IEnumerable<IRail> createRails()
        {
            checkInvalidOperation();
            return RailFactory.createRails(Position);

        }

        public IEnumerable<IRail> createRails(ICreateRailOptions options)
        {
            checkInvalidOperation();
            return RailFactory.createRails(Position, options);
        }

        public IEnumerable<IRail> createRails(string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType)
        {
            checkInvalidOperation();
            // Any material other than fv counts as stainless; a new non-stainless
            // material added to the enum would be treated as stainless here.
            var isStainlessSteel = (Position.Rail.Material == ERailMaterial.fv) ? false: true;
            return RailFactory.createRails(DataBaseService, profileName, designCode, rolledType, Position.Rail.RailProfileType, Position.Rail.Length, isStainlessSteel);
        }

        /// <summary>
        /// Goes through createRail(string, IPosition), so design code, length and material come
        /// from Position.
        /// </summary>
        public IRail createRail(string profileName)
        {
            checkInvalidOperation();
            return createRail(profileName, Position);
        }

        /// <summary>
        /// Forwards Position to the IPosition overload among the rail wrappers.
        /// </summary>
        public IEnumerable<Linear> createRailLengths()
        {
            checkInvalidOperation();
            return createRailLengths(Position);
        }

        /// <summary>
        /// Calls checkInvalidOperation although it only uses the position passed in, so calling
        /// Filter also initialises the stored Position.
        /// </summary>
        public IEnumerable<IRail> Filter(IEnumerable<IRail> rails, IPosition position)
        {
            checkInvalidOperation();
            return RailFactory.Filter(rails, position);
        }

        public IEnumerable<IRailProfile> Filter(IEnumerable<IRailProfile> profiles, IPosition position)
        {
            checkInvalidOperation();
            return RailFactory.Filter(profiles, position);
        }

        /// <summary>
        /// The explicit-argument bolt overloads read no Position and so skip checkInvalidOperation.
        /// </summary>
        public IEnumerable<IBolt> createBolts(EDesignCode designCode, IRail rail)
        {
            return BoltFactory.createBolts(DataBaseService, designCode, rail);
        }

        /// <summary>
        /// Using this overload gives a compiler warning. The material overload below is the one
        /// createBolts() uses.
        /// </summary>
        [Obsolete]
        public IEnumerable<IBolt> createBolts(EDesignCode designCode,
                                              IRail       rail,
                                              EBoltStrengthClass bsc,
                                              Linear clampingLength)
        {
            return BoltFactory.createBolts(DataBaseService, designCode, rail, bsc, clampingLength);
        }

        public IEnumerable<IBolt> createBolts(EDesignCode designCode,
                                              IRail rail,
                                              EBoltMaterial material,
                                              Linear clampingLength)
        {
            return BoltFactory.createBolts(DataBaseService, designCode, rail, material, clampingLength);
        }

        public IEnumerable<IBolt> createBolts(EDesignCode designCode, IRailProfile railProfile)
        {
            return BoltFactory.createBolts(DataBaseService, designCode, railProfile);
        }

        public IEnumerable<IBolt> createBolts(EDesignCode designCode, IRailProfile railProfile, EBoltStrengthClass bsc)
        {
            return BoltFactory.createBolts(DataBaseService, designCode, railProfile, bsc);
        }

        public IEnumerable<IBolt> createBolts()
        {
            checkInvalidOperation();
            // No profile name means no rail: null is passed on instead of a lookup with an empty
            // name.
            var rail = string.IsNullOrEmpty(Position.Rail.Profil) ? null : createRail(Position.Rail.Profil);
            // When IsClampingLength is false the length is null. Otherwise a new Linear is built
            // from the stored value in millimetres; for example, 25 mm gives Linear.Create(25,
            // mm).
            var clampingLength = Position.Bolt.IsClampingLength ? Linear.Create(Position.Bolt.ClampingLength[Linear.mm], Linear.mm) : null;
            return createBolts(Position.Common.DesignCode, rail, Position.Bolt.Material, clampingLength);
        }

        /// <summary>
        /// Strength class and design code come from Position; only the diameter is supplied by the
        /// caller.
        /// </summary>
        public IBoltValues createBoltValues(Linear diameter)
        {
            checkInvalidOperation();
            return BoltFactory.createBoltValues(DataBaseService, Position.Common.DesignCode, Position.Bolt.StrengthClass, diameter);
        }

        public IEnumerable<IBolt> createBolts(EBoltStrengthClass bsc)
        {
            checkInvalidOperation();
            // Resolves the profile named in Position first, then uses the overload that takes a
            // profile and a strength class.
            return createBolts(Position.Common.DesignCode, createRailProfile(Position.Rail.Profil), bsc);
        }

        /// <summary>
        /// Keys bolts by their diameter's SI value. Null input, null bolts and bolts without
        /// geometry or diameter are skipped. The first bolt for each diameter wins: for diameters
        /// 0.012, 0.016, 0.012 the result has two keys, holding the first and second bolts. Keys
        /// compare as exact doubles.
        /// </summary>
        public Dictionary<double, IBolt> getDiameterBoltDictionary(IEnumerable<IBolt> bolts)
        {
            var result = new Dictionary<double, IBolt>();
            if(bolts != null)
            {
                foreach (var bolt in bolts)
                {
                    if (bolt != null)
                    {
                        if (bolt.Geometry != null)
                        {
                            if (bolt.Geometry.Diameter != null)
                            {
                                if (!result.ContainsKey(bolt.Geometry.Diameter.ValueSI))
                                {
                                    result.Add(bolt.Geometry.Diameter.ValueSI, bolt);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The design-code factory exists from construction, but DataBaseService stays null until
        /// load finishes.
        /// </summary>
        public IReadOnlyConcreteCollection createConcretes(EDesignCode designCode)
        {
            return DesignCodeFactory.createConcretes(DataBaseService, designCode);
        }

        /// <summary>
        /// Creates a new property with the given name on each call. MeasurementType needs a public
        /// parameterless constructor.
        /// </summary>
        public IMeasurementProperty<MeasurementType> createProperty<MeasurementType>(string propertyName) where MeasurementType : MeasurementBase, new()
        {
            return new MeasurementProperty<MeasurementType>(propertyName);
        }

        public IEnumerable<IDesignCode> createDesignCodes()
        {
            return DesignCodeFactory.createDesignCodes(DataBaseService);
        }

        /// <summary>
        /// Returns a fresh instance on each call; nothing is cached.
        /// </summary>
        public ICharacteristicLoad createCharacteristicLoad()
        {
            return new CharacteristicLoad();
        }

        public IDesignLoad createDesignLoad()
        {
            return new DesignLoad();
        }

        /// <summary>
        /// checkInvalidOperation runs first so Position is set before any case reads it. Property
        /// names are dotted model paths, and each group fires only the events whose data depend on
        /// that property.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            checkInvalidOperation();
            switch (args.PropertyName)
            {
                // A new model replaces Position outright, so every list may be stale and all three
                // events fire.
                case "IModel":
                    {
                        Position = ViewController.Model as IPosition;
                        fireRailProfilesChangedEvent();
                        fireRailsChangedEvent();
                        fireBoltsChangedEvent();
                        break;
                    }
                // Common settings affect rails, profiles and bolts.
                case "Common.DesignCode":
                case "Common.IntendedUse":
                case "Common.Loading":
                case "Common.PerformanceCategory":
                    {
                        fireRailsChangedEvent();
                        fireRailProfilesChangedEvent();
                        fireBoltsChangedEvent();
                        break;
                    }
                // Rail filter settings change the candidate profiles and rails but not the bolts.
                case "Rail.IsManualhNom":
                case "Rail.RailProfileType":
                case "Rail.RolledType":
                case "Rail.Material":
                case "Rail.ManualhNom.ValueSI":
                    {
                        fireRailsChangedEvent();
                        fireRailProfilesChangedEvent();
                        break;
                    }
                // A different profile changes the rail and its bolts, while the profile list
                // itself stays the same.
                case "Rail.Profil":
                    {
                        fireRailsChangedEvent();
                        fireBoltsChangedEvent();
                        break;
                    }
                // Length and custom-rail settings affect only the built rails.
                case "Rail.Length":
                    {
                        fireRailsChangedEvent();
                        break;
                    }
                case "Rail.IsStandardLength":
                    {
                        fireRailsChangedEvent();
                        break;
                    }
                case "Rail.IsCustomRail":
                case "Rail.IsCustomAnchorCount":
                case "Rail.CustomAnchorCount":
                    {
                        fireRailsChangedEvent();
                        break;
                    }
                // These settings affect only the bolts.
                case "Bolt.StrengthClass":
                case "Bolt.Material":
                    {
                        fireBoltsChangedEvent();
                        break;
                    }
                // Fatigue loading forces hot rolled rails. The assignment is expected to
                // come back as a "Rail.RolledType" change, which then fires the reload events;
                // nothing is fired here.
                case "Loads.AdditionalLoadProof":
                    {
                        if(Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading)
                        {
                            Position.Rail.RolledType = ERolledType.Hot;
                        }
                        break;
                    }
                default:
                    {
                        // Custom rail properties arrive under nested names, so Contains matches
                        // any name that includes Rail.CustomRailProperties. They count only when
                        // the rail is custom.
                        if(Position.Rail.IsCustomRail && args.PropertyName.Contains("Rail.CustomRailProperties"))
                        {
                            fireRailsChangedEvent();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Only ShowInternalRails is handled: it changes which profiles and rails are visible, and
        /// the bolts are not refreshed.
        /// </summary>
        private void OnDataBaseServiceChanged(object sender, PropertyChangedEventArgs args)
        {
            if(args.PropertyName == "ShowInternalRails")
            {
                fireRailProfilesChangedEvent();
                fireRailsChangedEvent();
            }
        }

        /// <summary>
        /// The null-conditional call skips raising the event when nobody is subscribed.
        /// </summary>
        private void fireRailProfilesChangedEvent()
        {
            RailProfilesChanged?.Invoke(this, EventArgs.Empty);
        }

        private void fireRailsChangedEvent()
        {
            RailsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void fireBoltsChangedEvent()
        {
            BoltsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads Position only when it is null, so an existing Position is kept until an IModel
        /// change. If the model is not an IPosition, Position stays null and the next call tries
        /// again. ViewController must already be set.
        /// </summary>
        private void checkInvalidOperation()
        {
            if (Position == null)
            {
                Position = ViewController.Model as IPosition;
            }
        }
    }
}
