/*
 * Describes how far a load may move along its corridor: a corridor type plus a maximum movement
 * and an intermediate step width, both kept in millimetres. New objects start as DefinedAdjustment
 * with 100 mm and 10 mm. The object travels through binary serialization and through a
 * LoadCorridor XML element that SetXMLValues finds under the node it is given. Reading XML writes
 * the backing fields directly, so it raises no change notifications. It also replaces a
 * FullVariability type with PrecisePositioning, 0 mm movement and a 10 mm step.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace VALDEZO.Project
{
    using static SellaVia.XML;

    [Serializable]
    class LoadCorridor : NotifyPropertyChanged, ILoadCorridor
    {
        #region private Fields
        /// <summary>
        /// Both lengths are indexed by Linear.mm wherever they are set, read or written.
        /// </summary>
        private IMeasurementProperty<Linear> m_maxLoadMovement, m_loadMovementIntermediateStepWidth;
        /// <summary>
        /// DefinedAdjustment is the default for new objects. When reading XML, a missing type falls back
        /// to PrecisePositioning instead.
        /// </summary>
        private ELoadCorridorType m_loadCorridorType = ELoadCorridorType.DefinedAdjustment;
        #endregion

        #region Constructor
        public LoadCorridor()
        {
            this.maxLoadMovement = new MeasurementProperty<Linear>(nameof(this.maxLoadMovement));
            this.loadMovementIntermediateStepWidth = new MeasurementProperty<Linear>(nameof(this.loadMovementIntermediateStepWidth));

            // set default value
            this.maxLoadMovement[Linear.mm] = 100;
            this.loadMovementIntermediateStepWidth[Linear.mm] = 10;
        }

        /// <summary>
        /// Restores the three values written by GetObjectData; the defaults from the parameterless
        /// constructor do not apply on this path.
        /// </summary>
        protected LoadCorridor(SerializationInfo info, StreamingContext context)
        {
            this.LoadCorridorType = (ELoadCorridorType)info.GetValue(nameof(LoadCorridorType), typeof(ELoadCorridorType));

            this.maxLoadMovement = (IMeasurementProperty<Linear>)info.GetValue(nameof(maxLoadMovement), typeof(IMeasurementProperty<Linear>));
            this.loadMovementIntermediateStepWidth = (IMeasurementProperty<Linear>)info.GetValue(nameof(loadMovementIntermediateStepWidth), typeof(IMeasurementProperty<Linear>));
        }
        #endregion

        #region Properties
        /// <summary>
        /// This setter passes no event forwarders to ChangeProperty, unlike the two length setters.
        /// </summary>
        public ELoadCorridorType LoadCorridorType { get => this.m_loadCorridorType; set => this.ChangeProperty(ref this.m_loadCorridorType, value, nameof(this.LoadCorridorType)); }

        public IMeasurementProperty<Linear> loadMovementIntermediateStepWidth
        {
            get => this.m_loadMovementIntermediateStepWidth;
            set => this.ChangeProperty(ref this.m_loadMovementIntermediateStepWidth, value, nameof(this.loadMovementIntermediateStepWidth), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Linear> maxLoadMovement
        {
            get => this.m_maxLoadMovement;
            set => this.ChangeProperty(ref this.m_maxLoadMovement, value, nameof(this.maxLoadMovement), this.OnPropertyChanging, this.OnPropertyChanged);
        }
        #endregion

        #region Serialisierung
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Recording the runtime type sends deserialization back through the protected
            // constructor.
            info.SetType(this.GetType());

            // properties
            info.AddValue(nameof(this.LoadCorridorType), this.LoadCorridorType);

            info.AddValue(nameof(this.maxLoadMovement), this.maxLoadMovement);
            info.AddValue(nameof(this.loadMovementIntermediateStepWidth), this.loadMovementIntermediateStepWidth);
        }

        /// <summary>
        /// Element names follow the properties except the step width, which is written as
        /// intermediateStepWidth and must match the literal SetXMLValues reads. The type is written
        /// by its enum name, e.g. DefinedAdjustment.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder str = new StringBuilder();

            str.Append("<LoadCorridor>");
            {
                str.Append(ValueString(nameof(this.LoadCorridorType), this.m_loadCorridorType.ToString()));
                str.Append(ValueString(nameof(this.maxLoadMovement), this.m_maxLoadMovement[Linear.mm].ToString("0.######")));
                str.Append(ValueString("intermediateStepWidth", this.m_loadMovementIntermediateStepWidth[Linear.mm].ToString("0.######")));
            }
            str.Append("</LoadCorridor>");

            return str.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Unlike DesignLoad, this expects the parent node and looks up the LoadCorridor child
            // itself; without that child nothing changes.
            xmlNode = xmlNode.SelectSingleNode("LoadCorridor");
            if (xmlNode == null) return;

            // properties
            this.m_loadCorridorType = xmlNode.SelectSingleNode(nameof(this.LoadCorridorType)).ParseEnum("value", ELoadCorridorType.PrecisePositioning);

            // Missing lengths fall back to the constructor defaults of 100 mm and 10 mm; the
            // fields are written directly, so no change events are raised.
            this.m_maxLoadMovement[Linear.mm] = xmlNode.SelectSingleNode(nameof(this.maxLoadMovement)).GetAttributes("value", 100.0);
            this.m_loadMovementIntermediateStepWidth[Linear.mm] = xmlNode.SelectSingleNode("intermediateStepWidth").GetAttributes("value", 10.0);

            // error check 
            if (m_loadCorridorType == ELoadCorridorType.FullVariability)
            {
                // A FullVariability type read from a file is converted: the type becomes
                // PrecisePositioning, the maximum movement 0 mm and the step 10 mm, overriding
                // whatever lengths the file held.
                this.m_loadCorridorType = ELoadCorridorType.PrecisePositioning;
                this.m_maxLoadMovement[Linear.mm] = 0;
                this.m_loadMovementIntermediateStepWidth[Linear.mm] = 10.0;
            }
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Forwarders that re-raise a received change event on this object under the same property
        /// name; private, since only this class's setters pass them.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            this.firePropertyChanging(e.PropertyName);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e);
        }
        #endregion
    }
}
