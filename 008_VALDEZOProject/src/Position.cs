/*
 * Holds every input block of one calculation position (common data, geometry, material, fire
 * protection, reinforcement, loads, rail, bolt, options, results, brackets and design code
 * options) and forwards each block's change notifications as its own
 * PropertyChanging/PropertyChanged events. Each block is swapped in through a setter that
 * unsubscribes the old instance, subscribes the new one and raises the outer events around the
 * swap. A child event is re-raised under a dotted path such as "Geometry.X", and bracket events
 * under an indexed path. The same set of blocks is written and read through binary serialization
 * (GetObjectData and the protected constructor) and through XML (GetXMLValues and SetXMLValues),
 * each in a fixed order.
 */
#region

using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Text;
using System.Xml;
using FentaVan.DataModel;
using FentaVan.Extensions;
using SellaVia.Data;
using SellaVia.UserInfo;
using VALDEZO.Contracts;
using System.Diagnostics;
using SellaVia;

#endregion

namespace VALDEZO.Project
{
    /// <summary>
    /// Enthält die Eingabedaten für das Nachweisverfahren.
    /// </summary>
    [Serializable]
    internal class Position : StructurePosition, IPosition
    {
        #region fields

        /// <summary>
        /// Cached event args for the Brackets property, built once per type so that each swap of
        /// the collection does not allocate new args; their property name also serves as the prefix
        /// of indexed bracket paths.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_bracketsArgs =
            EventExtensions.CreatePropertyChangedArgs<Position>(o => o.Brackets);

        /// <summary>
        /// Uses the property name of the changed args so that the changing and changed
        /// notifications for Brackets always carry the same name.
        /// </summary>
        private static readonly PropertyChangingEventArgs m_bracketsChangingArgs =
            new PropertyChangingEventArgs(m_bracketsArgs.PropertyName);

        /// <summary>
        /// Cached event args for DesignCodeOptions, used the same way as the Brackets args.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_designCodeOptionsArgs =
            EventExtensions.CreatePropertyChangedArgs<Position>(o => o.DesignCodeOptions);

        /// <summary>
        /// Takes its name from the changed args for the same reason as the Brackets pair.
        /// </summary>
        private static readonly PropertyChangingEventArgs m_designCodeOptionsChangingArgs =
            new PropertyChangingEventArgs(m_designCodeOptionsArgs.PropertyName);

        /// <summary>
        /// Backing fields of the input blocks; they are meant to be assigned only through the
        /// property setters, which keep the child event subscriptions in step with the stored
        /// instance.
        /// </summary>
        private ICommon m_common;
        private IGeometry m_geometry;
        private IMaterial m_material;
        private IFireProtection m_fireProtection;
        private IReinforcement m_reinforcement;
        private ILoads m_loads;
        private IPositionRail rail;
        private IPositionBolt m_bolt;
        private IOptions m_options;
        private IResults m_results;
        /// <summary>
        /// Raw calculation status; it is set directly, without change events, and mapped to
        /// PositionStatus by the public Status getter.
        /// </summary>
        private EPositionStatus status;
        /// <summary>
        /// Bracket collection; the Brackets setter subscribes to events of the collection itself,
        /// and two listeners subscribe to events of its items.
        /// </summary>
        private BracketCollection m_brackets;
        // The listeners, the event handlers and the user factory are not serialized; the
        // deserialization constructor builds the listeners again through Brackets and the factory
        // through its initializer.
        [NonSerialized]
        private ObservableCollectionPropertyChangingListener<IBracket> m_bracketsChangingListener;
        /// <summary>
        /// Item-level PropertyChanged listener for the current bracket collection; replaced
        /// together with the changing listener whenever a non-null collection is assigned.
        /// </summary>
        [NonSerialized]
        private ObservableCollectionPropertyChangedListener<IBracket> m_bracketsChangedListener;
        /// <summary>
        /// Design code options, wired to the generic nested forwarder rather than to a dedicated
        /// handler.
        /// </summary>
        private DesignCodeOptions m_designCodeOptions;

        /// <summary>
        /// Subscribers are not written with the position, so a deserialized copy starts without
        /// listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used only by SetXMLValues to create a fresh user when XML is loaded in entry mode.
        /// </summary>
        [NonSerialized]
        private UserFactory m_UserFactory = new UserFactory();

        #endregion

        #region constructors  
        /// <summary>
        /// Initialisiert die Klasse.
        /// </summary>
        public Position()
        {
            // Each assignment goes through a setter, so the child handlers are attached right
            // away; no outer subscriber exists yet, so the events raised here reach no one.
            Common = new Common();
            Geometry = new Geometry();
            Material = new Material();
            FireProtection = new FireProtection();
            Reinforcement = new Reinforcement();
            Loads = new PointLoads();
            Rail = new PositionRail();
            Bolt = new PositionBolt();
            Options = new Options();
            Results = new Results();
            Brackets = new BracketCollection();
            DesignCodeOptions = new DesignCodeOptions();
        }

        /// <summary>
        /// Wird vom Deserialisierungsmechanismus aufgerufen.
        /// </summary>
        /// <param name="info">Enthält die zu serialisierenden Daten.</param>
        /// <param name="context">Gibt den Quellen- und Zielzustand der Serialisation an.</param>
        protected Position(SerializationInfo info, StreamingContext context)
        {
            // Keys must match those written in GetObjectData. Values go through the setters, so
            // child handlers are attached again for the deserialized instances.
            User = (IUser)info.GetValue("User", typeof(IUser));
            Name = info.GetString("Name");
            Common = (ICommon)info.GetValue("Common", typeof(ICommon));
            Geometry = (IGeometry)info.GetValue("Geometry", typeof(IGeometry));
            Material = (IMaterial)info.GetValue("Material", typeof(IMaterial));
            FireProtection = (IFireProtection)info.GetValue("FireProtection", typeof(IFireProtection));
            Loads = (ILoads)info.GetValue("Loads", typeof(ILoads));
            Reinforcement = (IReinforcement)info.GetValue("Reinforcement", typeof(IReinforcement));
            Rail = (IPositionRail)info.GetValue("Rail", typeof(IPositionRail));
            Bolt = (IPositionBolt)info.GetValue("Bolt", typeof(IPositionBolt));
            Options = (IOptions)info.GetValue("Options", typeof(IOptions));
            Results = (IResults)info.GetValue("Results", typeof(IResults));
            // Assigned to the field directly: the status has no setter that raises events and
            // needs no subscription.
            status = (EPositionStatus)info.GetValue("Status", typeof(EPositionStatus));
            // The Brackets setter recreates both item listeners, which are not part of the
            // serialized data.
            Brackets =
                (BracketCollection)
                    info.GetValue(
                        "Brackets",
                        typeof(IElementCollection<IBracket>)
                    );
            // Read last, in the same position as it is written in GetObjectData.
            DesignCodeOptions =
                (DesignCodeOptions)info.GetValue("DesignCodeOptions", typeof(DesignCodeOptions));
        }

        #endregion constructors

        #region IPosition
        /// <summary>
        /// Maps the internal status to the base status: OK gives Fulfilled, NotErrorFree gives
        /// NotFulfilled, and every other value, including None after a load without a Status node,
        /// gives NotCalculated.
        /// </summary>
        public override PositionStatus Status
        {
            get
            {
                switch (status)
                {
                    case EPositionStatus.OK:
                        return PositionStatus.Fulfilled;
                    case EPositionStatus.NotErrorFree:
                        return PositionStatus.NotFulfilled;
                    default:
                        return PositionStatus.NotCalculated;
                }
            }
        }

        /// <summary>
        /// Explicit interface member that exposes the raw status for reading and writing; writes
        /// raise no change events.
        /// </summary>
        EPositionStatus IPosition.Status
        {
            [DebuggerStepThrough]
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Der Name der Position.
        /// </summary>
        public String Name
        {
            [DebuggerStepThrough]
            get { return this.Text; }
            set
            {
                // String.Equals compares ordinally, so a change only in letter case still counts
                // as a change and raises both events.
                if (!String.Equals(Name, value))
                {
                    // Changing is raised before the base Text is written, so handlers still see
                    // the old name; the changed event then carries old and new value.
                    firePropertyChanging(nameof(Name));
                    var oldValue = Name;
                    var newValue = value;
                    this.Text = newValue;
                    firePropertyChanged(nameof(Name), oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Enthält die allgemeinen Befestigungsdaten.
        /// </summary>
        public ICommon Common
        {
            [DebuggerStepThrough]
            get { return m_common; }
            // ChangeProperty compares with Equals, not by reference: assigning a different
            // instance that Equals the current one keeps the current instance and raises nothing.
            set { ChangeProperty(ref m_common, value, nameof(Common), OnCommonChanging, OnCommonChanged); }
        }

        /// <summary>
        /// Enthält die Geometriedaten der Befestigung.
        /// </summary>
        public IGeometry Geometry
        {
            [DebuggerStepThrough]
            get { return m_geometry; }
            // Geometry changes are forwarded as "Geometry." plus the child's property name,
            // through both handlers.
            set { ChangeProperty(ref m_geometry, value, nameof(Geometry), OnGeometryChanging, OnGeometryChanged); }
        }

        /// <summary>
        /// Enthält die an der Befestigung wirkenden Bemessungslasten.
        /// </summary>
        public ILoads Loads
        {
            [DebuggerStepThrough]
            get { return m_loads; }
            // Loads handlers are attached to whatever ILoads instance is assigned, including the
            // PointLoads created by the default constructor.
            set { ChangeProperty(ref m_loads, value, nameof(Loads), OnLoadsChanging, OnLoadsChanged); }
        }

        /// <summary>
        /// Enthält die Materialdaten der Konsole.
        /// </summary>
        public IMaterial Material
        {
            [DebuggerStepThrough]
            get { return m_material; }
            set { ChangeProperty(ref m_material, value, nameof(Material), OnMaterialChanging, OnMaterialChanged); }
        }

        /// <summary>
        /// Enthält die Materialdaten des Brandschutzes.
        /// </summary>
        public IFireProtection FireProtection
        {
            [DebuggerStepThrough]
            get { return m_fireProtection; }
            set
            {
                // Uses the overload that attaches both a changing and a changed handler, so the
                // child must support both notifications.
                ChangeProperty(
                    ref m_fireProtection,
                    value,
                    nameof(FireProtection),
                    OnFireProtectionChanging,
                    OnFireProtectionChanged);
            }
        }

        /// <summary>
        /// Enthält die Bewehrungsdaten der Befestigung.
        /// </summary>
        public IReinforcement Reinforcement
        {
            [DebuggerStepThrough]
            get { return m_reinforcement; }
            set
            {
                // Same wiring as the other blocks: old instance unsubscribed, new one subscribed,
                // outer events around the swap.
                ChangeProperty(
                    ref m_reinforcement,
                    value,
                    nameof(Reinforcement),
                    OnReinforcementChanging,
                    OnReinforcementChanged);
            }
        }

        /// <summary>
        /// Enthält die Schraubendaten.
        /// </summary>
        public IPositionBolt Bolt
        {
            [DebuggerStepThrough]
            get { return m_bolt; }
            // Bolt changes reach outer subscribers as "Bolt." paths.
            set { ChangeProperty(ref m_bolt, value, nameof(Bolt), OnBoltChanging, OnBoltChanged); }
        }

        /// <summary>
        /// Enthält die Schienendaten.
        /// </summary>
        public IPositionRail Rail
        {
            [DebuggerStepThrough]
            get { return rail; }
            // The field name differs in style from the others but is wired the same way.
            set { ChangeProperty(ref rail, value, nameof(Rail), OnRailChanging, OnRailChanged); }
        }

        
        /// <summary>
        /// Weiter Optionen bzgl. der Berechnung.
        /// </summary>
        public IOptions Options
        {
            [DebuggerStepThrough]
            get { return m_options; }
            // This overload only attaches a PropertyChanged handler, so changes inside Options
            // reach outer subscribers as changed events without a preceding changing event.
            set { ChangeProperty(ref m_options, value, nameof(Options), OnOptionsChanged); }
        }

        /// <summary>
        /// Enthält die Berechnungsergebnisse.
        /// </summary>
        public IResults Results
        {
            [DebuggerStepThrough]
            get { return m_results; }
            // Like Options, Results only forwards PropertyChanged from its child.
            set { ChangeProperty(ref m_results, value, nameof(Results), OnResultsChanged); }
        }

        /// <summary>
        /// Explicit interface access returns the same collection instance as the public Brackets
        /// property.
        /// </summary>
        IBracketCollection IPosition.Brackets
        {
            get
            {
                return m_brackets;
            }
        }

        /// <summary>
        /// Returns the same instance as the public DesignCodeOptions property, typed as the
        /// interface.
        /// </summary>
        IDesignCodeOptions IPosition.DesignCodeOptions
        {
            get { return m_designCodeOptions; }
        }

        /// <summary>
        /// Liste von Konsole bzw Schuhe.
        /// </summary>
        public BracketCollection Brackets
        {
            get { return m_brackets; }
            set
            {
                // Compared by reference, unlike the ChangeProperty-based setters, so any new
                // collection instance is taken even if its contents are equal.
                if (!ReferenceEquals(m_brackets, value))
                {
                    firePropertyChanging(m_bracketsChangingArgs);
                    if (m_brackets != null)
                    {
                        // The old collection's own events are unsubscribed before the field is
                        // overwritten; otherwise it would keep reporting into this position.
                        m_brackets.PropertyChanging -= OnNestedPropertyChanging;
                        ((INotifyPropertyChanged)m_brackets).PropertyChanged -= OnNestedPropertyChanged;
                    }

                    m_brackets = value;

                    if (m_brackets != null)
                    {
                        // Changes of the collection itself go to the generic nested forwarder,
                        // while changes of single brackets go through the two listeners created
                        // next.
                        m_brackets.PropertyChanging += OnNestedPropertyChanging;
                        ((INotifyPropertyChanged)m_brackets).PropertyChanged += OnNestedPropertyChanged;
                        // Assigning through the private properties disposes any previous listener
                        // and attaches OnBracketChanging and OnBracketChanged to the new one.
                        BracketsChangingListener = new ObservableCollectionPropertyChangingListener<IBracket>(value);
                        BracketsChangedListener = new ObservableCollectionPropertyChangedListener<IBracket>(value, "");
                    }

                    // Raised with this as sender and the cached args, after subscriptions and
                    // listeners are in place.
                    firePropertyChanged(this, m_bracketsArgs);
                }
            }
        }

        private ObservableCollectionPropertyChangingListener<IBracket> BracketsChangingListener
        {
            get { return m_bracketsChangingListener; }
            set
            {
                // A listener is only replaced when a different instance is given; the old one is
                // unsubscribed first and then disposed.
                if (!ReferenceEquals(m_bracketsChangingListener, value))
                {
                    if (m_bracketsChangingListener != null)
                    {
                        m_bracketsChangingListener.PropertyChanging -= OnBracketChanging;
                        m_bracketsChangingListener.Dispose();
                    }

                    m_bracketsChangingListener = value;
                    if (m_bracketsChangingListener != null)
                    {
                        // OnBracketChanging turns each item event into an indexed path on this
                        // position.
                        m_bracketsChangingListener.PropertyChanging += OnBracketChanging;
                    }
                }
            }
        }

        private ObservableCollectionPropertyChangedListener<IBracket> BracketsChangedListener
        {
            get { return m_bracketsChangedListener; }
            set
            {
                // Mirrors the changing listener: unsubscribe, dispose, then subscribe the new one.
                if (!ReferenceEquals(m_bracketsChangedListener, value))
                {
                    if (m_bracketsChangedListener != null)
                    {
                        m_bracketsChangedListener.PropertyChanged -= OnBracketChanged;
                        m_bracketsChangedListener.Dispose();
                    }

                    m_bracketsChangedListener = value;
                    if (m_bracketsChangedListener != null)
                    {
                        m_bracketsChangedListener.PropertyChanged += OnBracketChanged;
                    }
                }
            }
        }

        public DesignCodeOptions DesignCodeOptions
        {
            get { return m_designCodeOptions; }
            set
            {
                // Compared by reference; the changing event is raised before the old instance is
                // unsubscribed.
                if (!ReferenceEquals(m_designCodeOptions, value))
                {
                    firePropertyChanging(m_designCodeOptionsChangingArgs);
                    if (m_designCodeOptions != null)
                    {
                        m_designCodeOptions.PropertyChanging -= OnNestedPropertyChanging;
                        m_designCodeOptions.PropertyChanged -= OnNestedPropertyChanged;
                    }

                    m_designCodeOptions = value;

                    if (m_designCodeOptions != null)
                    {
                        // Both notifications of the options go to the generic nested forwarder
                        // with this position as root.
                        m_designCodeOptions.PropertyChanging += OnNestedPropertyChanging;
                        m_designCodeOptions.PropertyChanged += OnNestedPropertyChanged;
                    }

                    firePropertyChanged(this, m_designCodeOptionsArgs);
                }
            }
        }

        #endregion

        #region IClonable
        /// <summary>
        /// Erstellt eine tiefe Kopie der Position.
        /// </summary>
        /// <returns></returns>
        public new IPosition Clone()
        {
            // Relies on the base clone; the cast with as yields null if the base clone does not
            // implement IPosition.
            return base.Clone() as IPosition;
        }

        object ICloneable.Clone()
        {
            // The non-generic ICloneable form returns the base clone without a cast.
            return base.Clone();
        }

        #endregion

        #region IDataXMLValues
        /// <summary>
        /// Liefert die XML-Codierung der Eingabedaten.
        /// </summary>
        /// <returns></returns>
        public override string GetXMLValues()
        {
            // Concatenates the status value followed by each block's own XML in a fixed order;
            // every block field must be non-null here.
            var builder = new StringBuilder();
            builder.Append(SellaVia.XML.ValueString("Status", status.ToString()));
            builder.Append(m_common.GetXMLValues());
            builder.Append(m_geometry.GetXMLValues());
            builder.Append(m_material.GetXMLValues());
            builder.Append(m_fireProtection.GetXMLValues());
            builder.Append(m_reinforcement.GetXMLValues());
            builder.Append(m_loads.GetXMLValues());
            builder.Append(rail.GetXMLValues());
            builder.Append(m_bolt.GetXMLValues());
            builder.Append(m_options.GetXMLValues());
            builder.Append(m_results.GetXMLValues());
            builder.Append(m_brackets.GetXMLValues());
            builder.Append(m_designCodeOptions.GetXMLValues());
            return builder.ToString();
        }

        /// <summary>
        /// Setzt die Eingabedaten aus den XML-codierten Werten.
        /// </summary>
        /// <param name="xmlNode"></param>
        public override void SetXMLValues(XmlNode xmlNode)
        {
            // A missing node leaves every value unchanged.
            if (xmlNode == null)
                return;
            // A user is only taken from the XML in entry mode and only when a User node exists;
            // the new user then reads its values from the same node.
            if (ProgramProperties.ProgramMode == EProgramMode.EntryMode && xmlNode.SelectSingleNode("User") != null)
            {
                this.User = m_UserFactory.CreateNewUser();
                this.User.SetXMLValues(xmlNode);
            }
            // A missing or unparsable Status node gives None, which Status reports as
            // NotCalculated.
            status = SellaVia.XML.ParseEnum(xmlNode.SelectSingleNode("Status"), "value", EPositionStatus.None);
            // Each block reads from the same node and picks out its own values; the blocks are
            // filled in place, so no change events for the block references are raised.
            m_common.SetXMLValues(xmlNode);
            m_geometry.SetXMLValues(xmlNode);
            m_material.SetXMLValues(xmlNode);
            m_fireProtection.SetXMLValues(xmlNode);
            m_reinforcement.SetXMLValues(xmlNode);
            m_loads.SetXMLValues(xmlNode);
            // Prüfstatik ab Vers 9.5.0: Belastungsart automatisch auf "Schuhe" stellen, falls es gefüllte Bauteile gibt
            if (m_common.BracketType != EFixture.None) m_loads.LoadType = ELoadType.design;
            // The remaining blocks are read after the load type adjustment; their order matches
            // GetXMLValues.
            rail.SetXMLValues(xmlNode);
            m_bolt.SetXMLValues(xmlNode);
            m_options.SetXMLValues(xmlNode);
            m_results.SetXMLValues(xmlNode);
            m_brackets.SetXMLValues(xmlNode);
            m_designCodeOptions.SetXMLValues(xmlNode);
        }

        #endregion

        #region ChangeProperty

        /// <summary>
        /// Method for notifing about property changes in properties with references to other INotifyPropertyChanged objects
        /// </summary>
        /// <typeparam name="T">Type of property that can notfy for property changed and is reference type as well</typeparam>
        /// <param name="source">The source field to change</param>
        /// <param name="newValue">The new value</param>
        /// <param name="propertyName">the name of the property (only necessary if it differs
        /// from the (automatically retrieved) name of the field</param>
        protected void ChangeProperty<T>(ref T source, T newValue, string propertyName)
        {
            // Static object.Equals handles null on either side and otherwise uses the value's
            // Equals; nothing happens when both are equal.
            if (!Equals(source, newValue))
            {
                firePropertyChanging(propertyName);
                var oldValue = source;
                source = newValue;
                firePropertyChanged(propertyName, oldValue, newValue);
            }
        }
        /// <summary>
        /// Method for notifing about property changes in properties with references to other INotifyPropertyChanged objects
        /// </summary>
        /// <typeparam name="T">Type of property that can notfy for property changed and is reference type as well</typeparam>
        /// <param name="source">The source field to change</param>
        /// <param name="newValue">The new value</param>
        /// <param name="propertyName">the name of the property (only necessary if it differs
        /// from the (automatically retrieved) name of the field</param>
        /// <param name="propertyChangingEventHandler"></param>
        protected void ChangeProperty<T>(
            ref T source,
            T newValue,
            string propertyName,
            PropertyChangingEventHandler propertyChangingEventHandler)
            where T : INotifyPropertyChanging
        {
            // Only changing notifications of the child are rewired here; the outer changing and
            // changed events wrap the swap.
            if (!Equals(source, newValue))
            {
                firePropertyChanging(propertyName);
                var oldValue = source;
                // Null is allowed on both sides: a null old value needs no unsubscribe and a null
                // new value gets no handler.
                if (source != null)
                {
                    source.PropertyChanging -= propertyChangingEventHandler;
                }
                source = newValue;
                if (source != null)
                {
                    source.PropertyChanging += propertyChangingEventHandler;
                }
                firePropertyChanged(propertyName, oldValue, newValue);
            }
        }

        /// <summary>
        /// Method for notifing about property changes in properties with references to other INotifyPropertyChanged objects
        /// </summary>
        /// <typeparam name="T">Type of property that can notfy for property changed and is reference type as well</typeparam>
        /// <param name="source">The source field to change</param>
        /// <param name="newValue">The new value</param>
        /// <param name="propertyName">the name of the property (only necessary if it differs
        /// from the (automatically retrieved) name of the field</param>
        /// <param name="propertyChangedEventHandler">The delegate for handling property changed event of the child</param>
        protected void ChangeProperty<T>(
            ref T source,
            T newValue,
            string propertyName,
            PropertyChangedEventHandler propertyChangedEventHandler)
            where T : INotifyPropertyChanged
        {
            // Same steps as the changing overload, but for the child's PropertyChanged event.
            if (!Equals(source, newValue))
            {
                firePropertyChanging(propertyName);
                var oldValue = source;
                if (source != null)
                {
                    source.PropertyChanged -= propertyChangedEventHandler;
                }
                source = newValue;
                if (source != null)
                {
                    source.PropertyChanged += propertyChangedEventHandler;
                }
                firePropertyChanged(propertyName, oldValue, newValue);
            }
        }

        /// <summary>
        /// Method for notifing about property changes in properties with references to other INotifyPropertyChanged objects
        /// </summary>
        /// <typeparam name="T">Type of property that can notfy for property changed and is reference type as well</typeparam>
        /// <param name="source">The source field to change</param>
        /// <param name="newValue">The new value</param>
        /// <param name="propertyName">the name of the property (only necessary if it differs
        /// from the (automatically retrieved) name of the field</param>
        /// <param name="propertyChangingEventHandler">The delegate for handling property changing event of the child</param>
        /// <param name="propertyChangedEventHandler">The delegate for handling property changed event of the child</param>
        protected void ChangeProperty<T>(
            ref T source,
            T newValue,
            string propertyName,
            PropertyChangingEventHandler propertyChangingEventHandler,
            PropertyChangedEventHandler propertyChangedEventHandler)
            where T : INotifyPropertyChanged, INotifyPropertyChanging
        {
            // Overload used by most block setters; both handlers are removed from the old child
            // before the field is overwritten, so the old child stops reporting into this
            // position.
            if (!Equals(source, newValue))
            {
                firePropertyChanging(propertyName);
                var oldValue = source;
                if (source != null)
                {
                    source.PropertyChanging -= propertyChangingEventHandler;
                    source.PropertyChanged -= propertyChangedEventHandler;
                }
                source = newValue;
                if (source != null)
                {
                    source.PropertyChanging += propertyChangingEventHandler;
                    source.PropertyChanged += propertyChangedEventHandler;
                }
                // The changed event carries old and new reference, built as the generic args type
                // from the contracts namespace.
                firePropertyChanged(propertyName, oldValue, newValue);
            }
        }

        #endregion ChangeProperty

        #region fire

        /// <summary>
        /// Methode for firing PropertyChanging event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void firePropertyChanging(string propertyName)
        {
            // Builds fresh args for every call; the cached args overload avoids this for Brackets
            // and DesignCodeOptions.
            firePropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Methode for firing PropertyChanging event
        /// </summary>
        /// <param name="args"></param>
        protected virtual void firePropertyChanging(PropertyChangingEventArgs args)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null reference.
            var myEvent = PropertyChanging;
            if (myEvent != null)
            {
                myEvent(this, args);
            }
        }

        /// <summary>
        /// Methode for generice firing PropertyChanged event
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            // Wraps old and new value in the generic args type so that subscribers can read both
            // values.
            if (PropertyChanged != null)
                PropertyChanged(this, new VALDEZO.Contracts.PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }

        /// <summary>
        /// Methode for firing PropertyChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void firePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Passes sender and args through unchanged; used for bracket and nested forwarding
            // where the args are already prepared.
            if (PropertyChanged != null)
                PropertyChanged(sender, args);
        }

        /// <summary>
        /// Methode for firing PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="args"></param>
        protected virtual void firePropertyChanged(string propertyName, PropertyChangedEventArgs args)
        {
            // Re-raises a child's changed event under the prefixed name given by the caller.
            if (PropertyChanged == null) return;
            if (!args.GetType().IsGenericType)
            {
                // Plain args carry only a name, so new plain args with the prefixed name are
                // enough.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            else
            {
                // Generic args hold old and new values, so their public Clone(string) is called by
                // reflection to keep those values under the new name; a child event for property X
                // of Geometry, for example, arrives as "Geometry.X" with the child's old and new
                // values.
                var newArgs =
                    (PropertyChangedEventArgs)
                    args.GetType().GetMethod("Clone", new[] { typeof(string) })
                        .Invoke(args, new object[] { propertyName });
                if (PropertyChanged != null)
                    PropertyChanged(this, newArgs);
            }
        }

        #endregion fire

        #region ISerializable

        /// <summary>
        /// Ruft beim Serialisieren die zu serialisierenden Daten
        /// </summary>
        /// <param name="info">Enthält die zu serialisierenden Daten.</param>
        /// <param name="context">Gibt den Quellen- und Zielzustand der Serialisation an.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Setting the runtime type lets a derived position be restored as its own type through
            // its own deserialization constructor.
            info.SetType(GetType());
            // Keys here must match those read in the deserialization constructor; a renamed key
            // would make that read fail.
            info.AddValue("Name", Name);
            info.AddValue("User", User);
            info.AddValue("Common", Common);
            info.AddValue("Geometry", Geometry);
            info.AddValue("Material", Material);
            info.AddValue("FireProtection", FireProtection);
            info.AddValue("Loads", Loads);
            info.AddValue("Reinforcement", Reinforcement);
            info.AddValue("Rail", Rail);
            info.AddValue("Bolt", Bolt);
            info.AddValue("Options", Options);
            info.AddValue("Results", Results);
            // The raw status field is written, not the mapped PositionStatus.
            info.AddValue("Status", status);
            info.AddValue("Brackets", Brackets);
            info.AddValue("DesignCodeOptions", DesignCodeOptions);
        }
        #endregion

        /// <summary>
        /// Forwarders that prefix the child's property name with the block name, e.g. a change of X
        /// in Options becomes "Options.X".
        /// </summary>
        [DebuggerStepThrough]
        private void OnOptionsChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Options." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnResultsChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Results." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnBoltChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Bolt." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnRailChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Rail." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnLoadsChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Loads." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnMaterialChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Material." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnFireProtectionChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("FireProtection." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnReinforcementChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Reinforcement." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnGeometryChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Geometry." + e.PropertyName);
        }
        [DebuggerStepThrough]
        private void OnCommonChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging("Common." + e.PropertyName);
        }
        /// <summary>
        /// Bracket events arrive from the listener with the bracket as sender; its current position
        /// in the collection forms the path, so a change of property P on the bracket at index 1 is
        /// reported as the Brackets name followed by "[1].P".
        /// </summary>
        private void OnBracketChanging(object sender, PropertyChangingEventArgs args)
        {
            var bracket = (IBracket)sender;
            var index = Brackets.IndexOf(bracket);
            var fullname = string.Format("{0}[{1}].{2}", m_bracketsArgs.PropertyName, index, args.PropertyName);
            // New args are built for the indexed path because the child's args carry only its own
            // property name.
            firePropertyChanging(new PropertyChangingEventArgs(fullname));
        }

        #region OnChanged Events

        /// <summary>
        /// Changed forwarders keep the child's args so that a generic args instance can be cloned
        /// with its old and new values under the prefixed name.
        /// </summary>
        [DebuggerStepThrough]
        private void OnOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Options." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnResultsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Results." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnBoltChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Bolt." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnRailChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Rail." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnLoadsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Loads." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnMaterialChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Material." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnFireProtectionChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("FireProtection." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnReinforcementChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Reinforcement." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnGeometryChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Geometry." + e.PropertyName, e);
        }
        [DebuggerStepThrough]
        private void OnCommonChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Common." + e.PropertyName, e);
        }
        /// <summary>
        /// Same indexed path as OnBracketChanging; the new plain args carry no old or new values.
        /// </summary>
        private void OnBracketChanged(object sender, PropertyChangedEventArgs args)
        {
            var bracket = (IBracket)sender;
            var index = Brackets.IndexOf(bracket);
            var fullname = string.Format("{0}[{1}].{2}", m_bracketsArgs.PropertyName, index, args.PropertyName);
            firePropertyChanged(this, new PropertyChangedEventArgs(fullname));
        }
        /// <summary>
        /// Used for the bracket collection itself and for DesignCodeOptions; the forwarder builds
        /// the full name with IPosition as the root type and raises it through
        /// firePropertyChanging.
        /// </summary>
        private void OnNestedPropertyChanging(object sender, PropertyChangingEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanging<IPosition>(this, firePropertyChanging, sender, args);
        }

        /// <summary>
        /// The lambda fixes this position as sender for the re-raised changed event.
        /// </summary>
        private void OnNestedPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanged<IPosition>(
                this,
                a => firePropertyChanged(this, a),
                sender,
                args);
        }
        #endregion OnChanged Events

        #region IEquatable

        /// <summary>
        /// Method for definition of equality.
        /// </summary>
        /// <param name="position">The position to compare with</param>
        /// <returns>Returns true if and only if the object to compare is of the same type as this object and
        /// all atributes are the same. </returns>
        public bool Equals(IPosition position)
        {
            // A null argument gives false; otherwise Name, Common, Geometry, Loads, Material,
            // FireProtection, Rail, Bolt, Reinforcement and Results are compared in turn, stopping
            // at the first difference.
            return position != null &&
                   (Name.Equals(position.Name) &&
                    Common.Equals(position.Common) && Geometry.Equals(position.Geometry) &&
                    Loads.Equals(position.Loads) && Material.Equals(position.Material) &&
                    FireProtection.Equals(position.FireProtection) &&
                    Rail.Equals(position.Rail) && Bolt.Equals(position.Bolt) &&
                    Reinforcement.Equals(position.Reinforcement)) && Results.Equals(position.Results);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an IPosition becomes null through the as cast and so compares
            // unequal.
            return Equals(obj as IPosition);
        }

        public override int GetHashCode()
        {
            // Uses the base hash code rather than one built from the compared blocks.
            return base.GetHashCode();
        }

        #endregion IEquatable  
    }
}
