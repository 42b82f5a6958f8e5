/*
 * Holds the plate size of a bracket (height, width, thickness, bolt spacing) and its bolt count,
 * and reports every change as PropertyChanging before and PropertyChanged after. The four lengths
 * are nested objects. Each setter detaches the event handlers from the outgoing instance and
 * attaches them to the incoming one, so a value edited inside a length is re-raised from this
 * object through NestedPropertyChangedForwarder. The constructor assigns every length through its
 * setter before writing defaults, so the handlers are already wired when the first values are
 * stored.
 */
using System;
using System.ComponentModel;
using FentaVan.DataModel;
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    /// <summary>
    /// Abstract base for bracket geometries; ExpandableObjectConverter lets a PropertyGrid open the
    /// nested measurement members in place instead of showing one text value.
    /// </summary>
    [Serializable, System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public abstract class AbstractBracketGeometry : NotifyPropertyChanged, IBracketGeometry
    {

        /// <summary>
        /// Backing fields are written only by the setters below, which keep the nested event
        /// subscriptions in step with the stored instance.
        /// </summary>
        private MeasurementProperty<Linear> m_height;
        private MeasurementProperty<Linear> m_width;
        private MeasurementProperty<Linear> m_thickness;
        /// <summary>
        /// Plain count with no nested object, so it needs no subscription handling.
        /// </summary>
        private Int32 m_numberOfBolts;
        private MeasurementProperty<Linear> m_boltSpacing;

        /// <summary>
        /// Static event-args fields are initialized before the first instance constructor runs, so
        /// the setters called here can already use them.
        /// </summary>
        protected AbstractBracketGeometry()
        {
            // Each length is created and assigned through its setter, so the nested subscription
            // exists before any value is written into it.
            Height = new MeasurementProperty<Linear>(nameof(MeasurementProperty<Linear>.ValueSI));
            Width = new MeasurementProperty<Linear>(nameof(MeasurementProperty<Linear>.ValueSI));
            Thickness = new MeasurementProperty<Linear>(nameof(MeasurementProperty<Linear>.ValueSI));
            BoltSpacing = new MeasurementProperty<Linear>(nameof(MeasurementProperty<Linear>.ValueSI));
            // Only width, thickness, bolt count and spacing get defaults here (250 mm, 10 mm, 2,
            // 150 mm); Height keeps whatever a new MeasurementProperty starts with.
            Width[Linear.mm] = 250;
            Thickness[Linear.mm] = 10;
            NumberOfBolts = 2;
            BoltSpacing[Linear.mm] = 150;
        }

        #region IBracketGeometry implements

        /// <summary>
        /// Explicit interface members expose the concrete properties under the read-only interface
        /// type and are not public on the class.
        /// </summary>
        IMeasurementProperty<Linear> IBracketGeometry.Height => Height;

        IMeasurementProperty<Linear> IBracketGeometry.Width => Width;

        IMeasurementProperty<Linear> IBracketGeometry.Thickness => Thickness;

        public Int32 NumberOfBolts
        {
            get { return m_numberOfBolts; }
            set
            {
                // Compares values, so assigning the current count raises no events; no range check
                // is made, so zero or negative counts are stored as given.
                if (!object.Equals(m_numberOfBolts, value))
                {
                    firePropertyChanging(m_numberOfBoltsChangingArgs);
                    m_numberOfBolts = value;
                    firePropertyChanged(m_numberOfBoltsArgs);
                }
            }
        }

        IMeasurementProperty<Linear> IBracketGeometry.BoltSpacing => BoltSpacing;

        #endregion

        /// <summary>
        /// Same pattern as Width, Thickness and BoltSpacing: fire Changing, move the subscriptions
        /// to the new instance, store it, then fire Changed.
        /// </summary>
        public MeasurementProperty<Linear> Height
        {
            get { return m_height; }
            set
            {
                // The test is by reference, so a different instance holding equal values still
                // counts as a change, and reassigning the same instance does nothing.
                if (!object.ReferenceEquals(m_height, value))
                {
                    firePropertyChanging(m_heightChangingArgs);
                    if (m_height != null)
                    {
                        // The old instance is detached first; otherwise its later edits would
                        // still be forwarded from this object after it was replaced.
                        m_height.PropertyChanging -= OnNestedPropertyChanging;
                        m_height.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_height = value;
                    // Null is accepted and simply leaves nothing subscribed, so later reads of
                    // Height return null.
                    if (m_height != null)
                    {
                        m_height.PropertyChanging += OnNestedPropertyChanging;
                        m_height.PropertyChanged += OnNestedPropertyChanged;
                    }
                    // Changed is raised only after the field and the subscriptions are updated, so
                    // listeners reading Height see the new instance.
                    firePropertyChanged(m_heightArgs);
                }
            }
        }

        public MeasurementProperty<Linear> Width
        {
            get { return m_width; }
            set
            {
                if (!object.ReferenceEquals(m_width, value))
                {
                    firePropertyChanging(m_widthChangingArgs);
                    if (m_width != null)
                    {
                        m_width.PropertyChanging -= OnNestedPropertyChanging;
                        m_width.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_width = value;
                    if (m_width != null)
                    {
                        m_width.PropertyChanging += OnNestedPropertyChanging;
                        m_width.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_widthArgs);
                }
            }
        }

        public MeasurementProperty<Linear> Thickness
        {
            get { return m_thickness; }
            set
            {
                if (!object.ReferenceEquals(m_thickness, value))
                {
                    firePropertyChanging(m_thicknessChangingArgs);
                    if (m_thickness != null)
                    {
                        m_thickness.PropertyChanging -= OnNestedPropertyChanging;
                        m_thickness.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_thickness = value;
                    if (m_thickness != null)
                    {
                        m_thickness.PropertyChanging += OnNestedPropertyChanging;
                        m_thickness.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_thicknessArgs);
                }
            }
        }

        public MeasurementProperty<Linear> BoltSpacing
        {
            get { return m_boltSpacing; }
            set
            {
                if (!object.ReferenceEquals(m_boltSpacing, value))
                {
                    firePropertyChanging(m_boltSpacingChangingArgs);
                    if (m_boltSpacing != null)
                    {
                        m_boltSpacing.PropertyChanging -= OnNestedPropertyChanging;
                        m_boltSpacing.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_boltSpacing = value;
                    if (m_boltSpacing != null)
                    {
                        m_boltSpacing.PropertyChanging += OnNestedPropertyChanging;
                        m_boltSpacing.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_boltSpacingArgs);
                }
            }
        }

        #region INotifyPropertyChanging related

        /// <summary>
        /// Hands the nested event to the forwarder together with this object's own fire method, so
        /// the re-raised event comes from this geometry.
        /// </summary>
        private void OnNestedPropertyChanging(object sender, PropertyChangingEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanging<AbstractBracketGeometry>(this, firePropertyChanging, sender, args);
        }

        /// <summary>
        /// Counterpart for the completed change, used for all four nested lengths.
        /// </summary>
        private void OnNestedPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanged<AbstractBracketGeometry>(this, firePropertyChanged, sender, args);
        }

        #endregion

        /// <summary>
        /// Event args are built once per type from a lambda that selects the property and are
        /// shared by every instance; they are reused on each notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_heightArgs = EventExtensions.CreatePropertyChangedArgs<AbstractBracketGeometry>(o => o.Height);
        private static readonly PropertyChangedEventArgs m_widthArgs = EventExtensions.CreatePropertyChangedArgs<AbstractBracketGeometry>(o => o.Width);
        private static readonly PropertyChangedEventArgs m_thicknessArgs = EventExtensions.CreatePropertyChangedArgs<AbstractBracketGeometry>(o => o.Thickness);
        private static readonly PropertyChangedEventArgs m_numberOfBoltsArgs = EventExtensions.CreatePropertyChangedArgs<AbstractBracketGeometry>(o => o.NumberOfBolts);
        private static readonly PropertyChangedEventArgs m_boltSpacingArgs = EventExtensions.CreatePropertyChangedArgs<AbstractBracketGeometry>(o => o.BoltSpacing);

        /// <summary>
        /// Changing args match the Changed args above one to one, so both events carry the same
        /// property name.
        /// </summary>
        private static readonly PropertyChangingEventArgs m_heightChangingArgs = EventExtensions.CreatePropertyChangingArgs<AbstractBracketGeometry>(o => o.Height);
        private static readonly PropertyChangingEventArgs m_widthChangingArgs = EventExtensions.CreatePropertyChangingArgs<AbstractBracketGeometry>(o => o.Width);
        private static readonly PropertyChangingEventArgs m_thicknessChangingArgs = EventExtensions.CreatePropertyChangingArgs<AbstractBracketGeometry>(o => o.Thickness);
        private static readonly PropertyChangingEventArgs m_numberOfBoltsChangingArgs = EventExtensions.CreatePropertyChangingArgs<AbstractBracketGeometry>(o => o.NumberOfBolts);
        private static readonly PropertyChangingEventArgs m_boltSpacingChangingArgs = EventExtensions.CreatePropertyChangingArgs<AbstractBracketGeometry>(o => o.BoltSpacing);
    }
}
