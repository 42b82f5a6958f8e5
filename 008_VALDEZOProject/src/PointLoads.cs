/*
 * Holds a project's load input: a main list and a rail-pair list of point loads, a load corridor,
 * a simple load, the load and input types, and several factors, with change notification on each.
 * State goes out and back in two ways: binary serialization through GetObjectData and the
 * protected constructor, and an XML string from GetXMLValues that SetXMLValues reads back.
 * LoadType picks the concrete load class used both by createLoad and by the XML reader, and it is
 * pushed into the simple load whenever it is set. Events from the lists, corridor and simple load
 * are re-raised here under prefixed names.
 */
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using SellaVia.Services;
using SellaVia.UndoRedo;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using static SellaVia.XML;

namespace VALDEZO.Project
{
    [Serializable]
    class PointLoads : NotifyPropertyChanged, ILoads, IDataXMLValues, ISerializable
    {
        /// <summary>
        /// Each list starts with one load from createLoad. LoadType is still design at this point,
        /// so both lists hold a DesignLoad. The deserializing constructor does not seed loads this
        /// way.
        /// </summary>
        public PointLoads()
        {
            this.Pointloads = new NotifyPropertyChangedList<IDesignLoad>();
            this.PointloadsRailPair = new NotifyPropertyChangedList<IDesignLoad>();

            this.LoadCorridor = new LoadCorridor();
            this.SimpleLoad = new SimpleLoad();
            var loadDummy = new DesignLoad();
            this.Pointloads.Add(createLoad());
            this.PointloadsRailPair.Add(createLoad());
        }

        /// <summary>
        /// Rebuilds the object from the keys written by GetObjectData, so each key name here must
        /// match the one written there.
        /// </summary>
        protected PointLoads(SerializationInfo info, StreamingContext context)
        {
            this.Pointloads = new NotifyPropertyChangedList<IDesignLoad>();
            this.PointloadsRailPair = new NotifyPropertyChangedList<IDesignLoad>();
            this.LoadCorridor = new LoadCorridor();

            IsSmoothRotation = (bool)info.GetValue("IsSmoothRotation", typeof(bool));
            // LoadType goes through its setter while Pointloads is still the empty list made above
            // and SimpleLoad is unset. The setter's sync and list-reset steps therefore do
            // nothing. The stored lists are assigned only afterwards, so they come through
            // unchanged.
            LoadType = (ELoadType)info.GetValue("LoadType", typeof(ELoadType));
            LoadInputType = (ELoadInputType)info.GetValue("LoadInputType", typeof(ELoadInputType));
            AdditionalLoadProof = (EAdditionalLoadProof)info.GetValue("AdditionalLoadProof", typeof(EAdditionalLoadProof));
            Pointloads = (INotifyPropertyChangedList<IDesignLoad>)info.GetValue("Pointloads", typeof(INotifyPropertyChangedList<IDesignLoad>));
            PointloadsRailPair = (INotifyPropertyChangedList<IDesignLoad>)info.GetValue("PointloadsRailPair", typeof(INotifyPropertyChangedList<IDesignLoad>));

            // This replaces the corridor created above with the stored one. SimpleLoad is also
            // taken from storage and is not re-synced with LoadType here.
            this.LoadCorridor = (ILoadCorridor)info.GetValue("LoadCorridor", typeof(ILoadCorridor));
            this.SimpleLoad = (ISimpleLoad)info.GetValue("SimpleLoad", typeof(ISimpleLoad));
            DeadLoadFactor = info.GetDouble("DeadLoadFactor");
            LiveLoadFactor = info.GetDouble("LiveLoadFactor");
            Gamma_fat = info.GetDouble("Gamma_fat");
            Gamma_fire = info.GetDouble("Gamma_fire");

        }

        private bool m_isSmoothRotation = false;

        private ELoadType m_loadType = ELoadType.design;
        public ELoadType LoadType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_loadType; }
            set
            {
                // The field is updated before createLoad runs, so new loads match the new type.
                if (this.m_loadType != value)
                {
                    this.firePropertyChanging("LoadType");
                    ELoadType oldValue = this.m_loadType;
                    this.m_loadType = value;
                    // Keeps the simple load's own type in step with this one, as SetXMLValues also
                    // does.
                    if(m_simpleLoad != null)
                    {
                        (m_simpleLoad as SimpleLoad).LoadType = value;
                    }
                    // Existing loads are dropped, not converted: a list holding any loads becomes
                    // a single fresh load of the new type. An empty list stays empty.
                    if(m_pointloads.Count > 0)
                    {
                        m_pointloads.Clear();
                        m_pointloads.Add(createLoad());
                        firePropertyChanged("Pointloads",null, m_pointloads);
                    }
                    if (m_pointloadsRailPair.Count > 0)
                    {
                        m_pointloadsRailPair.Clear();
                        m_pointloadsRailPair.Add(createLoad());
                        firePropertyChanged("PointloadsRailPair", null, m_pointloadsRailPair);
                    }
                    this.firePropertyChanged<ELoadType>("LoadType", oldValue, this.m_loadType);
                }
            }
        }

        private ELoadInputType m_loadInputType = ELoadInputType.Complex;
        public ELoadInputType LoadInputType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_loadInputType; }
            set
            {
                base.ChangeProperty(ref this.m_loadInputType, value, "LoadInputType");
            }
        }

        public bool IsSmoothRotation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_isSmoothRotation; }
            set
            {
                base.ChangeProperty(ref m_isSmoothRotation, value, "IsSmoothRotation");
            }
        }

        private EAdditionalLoadProof m_additionalLoadProof;
        public EAdditionalLoadProof AdditionalLoadProof
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_additionalLoadProof; }
            set
            {
                base.ChangeProperty(ref this.m_additionalLoadProof, value, "AdditionalLoadProof");
            }
        }

        private INotifyPropertyChangedList<IDesignLoad> m_pointloads;
        public INotifyPropertyChangedList<IDesignLoad> Pointloads
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_pointloads; }
            set
            {
                // The handlers passed here re-raise the list's changing and changed events from
                // this object under a Pointloads prefix.
                base.ChangeProperty(ref this.m_pointloads, value, "Pointloads", new PropertyChangingEventHandler(this.OnPointloadsChanging), new PropertyChangedEventHandler(this.OnPointloadsChanged));
            }
        }

        private INotifyPropertyChangedList<IDesignLoad> m_pointloadsRailPair;
        public INotifyPropertyChangedList<IDesignLoad> PointloadsRailPair
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_pointloadsRailPair; }
            set
            {
                base.ChangeProperty(ref this.m_pointloadsRailPair, value, "PointloadsRailPair", new PropertyChangingEventHandler(this.OnPointloadsRailPairChanging), new PropertyChangedEventHandler(this.OnPointloadsRailPairChanged));
            }
        }

        /// <summary>
        /// On a new instance these defaults also cover missing XML entries, because SetXMLValues
        /// keeps the current value when an element is absent.
        /// </summary>
        private double m_deadLoadFactor = 1.35;
        public double DeadLoadFactor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_deadLoadFactor; }
            set
            {
                base.ChangeProperty(ref this.m_deadLoadFactor, value, "DeadLoadFactor");
            }
        }

        private double m_liveLoadFactor = 1.5;
        public double LiveLoadFactor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_liveLoadFactor; }
            set
            {
                base.ChangeProperty(ref this.m_liveLoadFactor, value, "LiveLoadFactor");
            }
        }

        private ILoadCorridor loadCorridor;
        public ILoadCorridor LoadCorridor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.loadCorridor; }
            // The setter is private, so only the constructors replace the corridor, and callers
            // work on the existing instance.
            private set
            {
                base.ChangeProperty(ref this.loadCorridor, value, "LoadCorridor", new PropertyChangingEventHandler(this.OnLoadCorridorChanging), new PropertyChangedEventHandler(this.OnLoadCorridorChanged));
            }
        }

        private ISimpleLoad m_simpleLoad;        
        public ISimpleLoad SimpleLoad
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_simpleLoad; }
            private set
            {
                base.ChangeProperty(ref this.m_simpleLoad, value, "SimpleLoad", new PropertyChangingEventHandler(this.OnSimpleLoadChanging), new PropertyChangedEventHandler(this.OnSimpleLoadChanged));
            }
        }

        private double m_gammaFat = 1.0;
        public double Gamma_fat
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_gammaFat; }
            set
            {
                base.ChangeProperty(ref this.m_gammaFat, value, "Gamma_fat");
            }
        }

        private double m_gammaFire = 1.0;
        public double Gamma_fire
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_gammaFire; }
            set
            {
                base.ChangeProperty(ref this.m_gammaFire, value, "Gamma_fire");
            }
        }

        /// <summary>
        /// Writes every persisted member under a fixed key that the deserializing constructor reads
        /// back. The lists, corridor and simple load are stored as objects, so their own
        /// serialization applies.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(GetType());

            info.AddValue("LoadType", LoadType);
            info.AddValue("IsSmoothRotation", IsSmoothRotation);
            info.AddValue("LoadInputType", LoadInputType);
            info.AddValue("AdditionalLoadProof", AdditionalLoadProof);
            info.AddValue("Pointloads", Pointloads);
            info.AddValue("PointloadsRailPair", PointloadsRailPair);
            info.AddValue("DeadLoadFactor", DeadLoadFactor);
            info.AddValue("LiveLoadFactor", LiveLoadFactor);
            info.AddValue("LoadCorridor", this.LoadCorridor);
            info.AddValue("SimpleLoad", this.SimpleLoad);
            info.AddValue("Gamma_fat", this.Gamma_fat);
            info.AddValue("Gamma_fire", this.Gamma_fire);
        }

        /// <summary>
        /// Builds the XML that SetXMLValues reads and that Equals compares. Both lists go under an
        /// element named Pointloads and are told apart only by position. The main list is always
        /// written, but the rail-pair list is written only when it holds loads, so reloading an
        /// empty rail-pair list yields an empty list again.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<Loads>");

            sb.Append(ValueString("LoadType", m_loadType.ToString()));
            sb.Append(ValueString("IsSmoothRotation", IsSmoothRotation.ToString()));
            sb.Append(ValueString("LoadInputType", m_loadInputType.ToString()));
            sb.Append(ValueString("AdditionalLoadProof", AdditionalLoadProof.ToString()));
            sb.Append(ValueString("DeadLoadFactor", DeadLoadFactor.ToString()));
            sb.Append(ValueString("LiveLoadFactor", LiveLoadFactor.ToString()));
            sb.Append(ValueString("Gamma_fat", Gamma_fat.ToString()));
            sb.Append(ValueString("Gamma_fire", Gamma_fire.ToString()));

            sb.Append("<Pointloads>");
            sb.Append(this.m_pointloads.GetXMLValues());
            sb.Append("</Pointloads>");

            if (m_pointloadsRailPair.Count > 0)
            {
                sb.Append("<Pointloads>");
                sb.Append(this.m_pointloadsRailPair.GetXMLValues());
                sb.Append("</Pointloads>");
            }

            // The corridor and simple load write their own elements. SetXMLValues later hands them
            // the same Loads node to read from.
            sb.Append(loadCorridor.GetXMLValues());
            sb.Append(this.SimpleLoad.GetXMLValues());

            sb.Append("</Loads>");

            return sb.ToString();
        }

        /// <summary>
        /// Reads the format produced by GetXMLValues. A null node, or one without a Loads child,
        /// returns with nothing changed.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return;
            }

            xmlNode = xmlNode.SelectSingleNode("Loads");

            if (xmlNode == null)
            {
                return;
            }

            this.loadCorridor.SetXMLValues(xmlNode);
            this.SimpleLoad.SetXMLValues(xmlNode);

            // LoadType and LoadInputType are written straight to their fields, so no change events
            // fire and the setter's list reset is skipped; the lists are cleared explicitly below
            // instead. A missing LoadType falls back to design, and a missing LoadInputType keeps
            // the current value.
            this.m_loadType = XML.ParseEnum(xmlNode.SelectSingleNode("LoadType"), "value", ELoadType.design);

            IsSmoothRotation = XML.GetAttributes(xmlNode.SelectSingleNode("IsSmoothRotation"), "value", IsSmoothRotation);

            this.m_loadInputType = XML.ParseEnum(xmlNode.SelectSingleNode("LoadInputType"), "value", this.m_loadInputType);           

            // Unlike the other settings, a missing AdditionalLoadProof resets to None instead of
            // keeping the current value.
            AdditionalLoadProof = XML.ParseEnum(xmlNode.SelectSingleNode("AdditionalLoadProof"), "value", EAdditionalLoadProof.None);

           
            // These go through their setters, so events fire for changed values. A missing element
            // keeps the current value.
            DeadLoadFactor = XML.GetAttributes(xmlNode.SelectSingleNode("DeadLoadFactor"), "value", DeadLoadFactor);
            LiveLoadFactor = XML.GetAttributes(xmlNode.SelectSingleNode("LiveLoadFactor"), "value", LiveLoadFactor);
            Gamma_fat = XML.GetAttributes(xmlNode.SelectSingleNode("Gamma_fat"), "value", Gamma_fat);
            Gamma_fire = XML.GetAttributes(xmlNode.SelectSingleNode("Gamma_fire"), "value", Gamma_fire);

            // The simple load was read before LoadType was parsed, so its type is overwritten here
            // with the parsed one.
            if (m_simpleLoad != null)
            {
                (m_simpleLoad as SimpleLoad).LoadType = this.m_loadType;
            }

            // Both lists are emptied even if no Pointloads element follows. XML without loads
            // therefore leaves both lists empty, unlike a new instance, which starts with one load
            // in each.
            this.m_pointloads.Clear();
            this.m_pointloadsRailPair.Clear();

            XmlNodeList xmlNodeList = xmlNode.SelectNodes("Pointloads");

            if (xmlNodeList == null || xmlNodeList.Count == 0)
            {
                return;
            }

            xmlNode = xmlNodeList[0];

            IDesignLoad load = null;
            // Each child of the first Pointloads element becomes one load of the class matching
            // the parsed LoadType, whatever the child's element name. For any other LoadType value
            // the children are skipped.
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {

                switch (this.m_loadType)
                {
                    case ELoadType.characteristic:
                        load = new CharacteristicLoad();
                        break;
                    case ELoadType.design:
                        load = new DesignLoad();
                        break;
                    default:
                        load = null;
                        break;
                }

                if (load != null)
                {
                    load.SetXMLValues(xmlNode.ChildNodes[i]);
                    this.m_pointloads.Add(load);
                }
            }

            // A single Pointloads element means the rail-pair list was empty when written.
            // Elements after the second are not read.
            if (xmlNodeList.Count == 1)
            {
                return;
            }

            xmlNode = xmlNodeList[1];
            load = null;
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {

                switch (this.m_loadType)
                {
                    case ELoadType.characteristic:
                        load = new CharacteristicLoad();
                        break;
                    case ELoadType.design:
                        load = new DesignLoad();
                        break;
                    default:
                        load = null;
                        break;
                }

                if (load != null)
                {
                    load.SetXMLValues(xmlNode.ChildNodes[i]);
                    this.m_pointloadsRailPair.Add(load);
                }
            }
        }

        /// <summary>
        /// Two load sets are equal when their GetXMLValues strings are identical, so load order and
        /// every written value count, while anything not written to the XML does not.
        /// </summary>
        public bool Equals(ILoads obj)
        {
            if (obj == null)
            {
                return false;
            }

            return string.Equals(GetXMLValues(), (obj as IDataXMLValues).GetXMLValues());
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void OnPointloadsChanging(object sender, PropertyChangingEventArgs e)
        {
            // The list forwarders join the prefix with no separator, so a child name Count becomes
            // PointloadsCount. The corridor and simple-load forwarders insert a dot.
            this.firePropertyChanging("Pointloads" + e.PropertyName);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void OnPointloadsRailPairChanging(object sender, PropertyChangingEventArgs e)
        {
            this.firePropertyChanging("PointloadsRailPair" + e.PropertyName);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void OnLoadCorridorChanging(object sender, PropertyChangingEventArgs e)
        {
            this.firePropertyChanging("LoadCorridor." + e.PropertyName);
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void OnSimpleLoadChanging(object sender, PropertyChangingEventArgs e)
        {
            this.firePropertyChanging("SimpleLoad." + e.PropertyName);
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void OnPointloadsChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged("Pointloads" + e.PropertyName, e);
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void OnPointloadsRailPairChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged("PointloadsRailPair" + e.PropertyName, e);
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void OnLoadCorridorChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged("LoadCorridor." + e.PropertyName, e);
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void OnSimpleLoadChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged("SimpleLoad." + e.PropertyName, e);
        }

        /// <summary>
        /// Makes a load of the kind set by LoadType. Any value other than design gives a
        /// characteristic load.
        /// </summary>
        private IDesignLoad createLoad()
        {
            IDesignLoad load = null;
            if (this.LoadType == ELoadType.design)
            {
                load = new DesignLoad();
            }
            else
            {
                load = new CharacteristicLoad();
            }
            // Loads made here start with the entry at Linear.mm set to 40. Loads parsed in
            // SetXMLValues are not made here and take their values from the XML.
            load.s[Linear.mm] = 40;
            return load;
        }
    }
}
