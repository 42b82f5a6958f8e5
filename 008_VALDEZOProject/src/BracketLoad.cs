/*
 * Holds one load case of three forces and three moments, each a MeasurementProperty, and passes
 * change notifications from those nested values on through this object. Each setter moves the
 * nested handlers from the old instance to the new one. OnDeserialized repeats the attach step
 * because deserialization restores the fields without running the setters. GetXMLValues and
 * SetXMLValues move the six values to and from a <Load> element, with forces in Pointload.N and
 * moments in PointMoment.Nmm, so a round trip reads back in the units it wrote. Clone copies only
 * each component's ValueSI into fresh instances.
 */
using System;
using System.Text;
using System.Xml;
using FentaVan.DataModel;
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
  /// <summary>
  /// Implements IBracketLoad through explicit getter-only interface properties, while the public
  /// properties of the same names let a whole component instance be replaced.
  /// </summary>
  [Serializable]
  [System.ComponentModel.TypeConverter(typeof (System.ComponentModel.ExpandableObjectConverter))]
  internal class BracketLoad : NotifyPropertyChanged, IBracketLoad, System.ComponentModel.INotifyPropertyChanged, IDataXMLValues, ICloneable
  {
    /// <summary>
    /// Event-argument objects are built once per type and reused by the setters instead of being
    /// created on each change.
    /// </summary>
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_fxArgs = EventExtensions.CreatePropertyChangedArgs<BracketLoad>(o => o.Fx);
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_fyArgs = EventExtensions.CreatePropertyChangedArgs<BracketLoad>(o => o.Fy);
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_fzArgs = EventExtensions.CreatePropertyChangedArgs<BracketLoad>(o => o.Fz);
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_mxArgs = EventExtensions.CreatePropertyChangedArgs<BracketLoad>(o => o.Mx);
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_myArgs = EventExtensions.CreatePropertyChangedArgs<BracketLoad>(o => o.My);
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_mzArgs = EventExtensions.CreatePropertyChangedArgs<BracketLoad>(o => o.Mz);
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_fxChangingArgs = EventExtensions.CreatePropertyChangingArgs<BracketLoad>(o => o.Fx);
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_fyChangingArgs = EventExtensions.CreatePropertyChangingArgs<BracketLoad>(o => o.Fy);
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_fzChangingArgs = EventExtensions.CreatePropertyChangingArgs<BracketLoad>(o => o.Fz);
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_mxChangingArgs = EventExtensions.CreatePropertyChangingArgs<BracketLoad>(o => o.Mx);
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_myChangingArgs = EventExtensions.CreatePropertyChangingArgs<BracketLoad>(o => o.My);
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_mzChangingArgs = EventExtensions.CreatePropertyChangingArgs<BracketLoad>(o => o.Mz);
    /// <summary>
    /// Backing fields are assigned only inside the setters; deserialization fills them directly,
    /// which is why OnDeserialized exists.
    /// </summary>
    private MeasurementProperty<Pointload> m_fx;
    private MeasurementProperty<Pointload> m_fy;
    private MeasurementProperty<Pointload> m_fz;
    private MeasurementProperty<PointMoment> m_mx;
    private MeasurementProperty<PointMoment> m_my;
    private MeasurementProperty<PointMoment> m_mz;

    /// <summary>
    /// Assigns through the public setters rather than the fields, so every component of a new load
    /// is non-null and already hooked to the nested handlers.
    /// </summary>
    public BracketLoad()
    {
      this.Fx = new MeasurementProperty<Pointload>("ValueSI");
      this.Fy = new MeasurementProperty<Pointload>("ValueSI");
      this.Fz = new MeasurementProperty<Pointload>("ValueSI");
      this.Mx = new MeasurementProperty<PointMoment>("ValueSI");
      this.My = new MeasurementProperty<PointMoment>("ValueSI");
      this.Mz = new MeasurementProperty<PointMoment>("ValueSI");
    }

    /// <summary>
    /// Returns the same instance as the public Fx, typed as IMeasurementProperty and without a
    /// setter, so code holding only IBracketLoad cannot swap the component.
    /// </summary>
    IMeasurementProperty<Pointload> IBracketLoad.Fx
    {
      get
      {
        return this.m_fx;
      }
    }

    IMeasurementProperty<Pointload> IBracketLoad.Fy
    {
      get
      {
        return this.m_fy;
      }
    }

    IMeasurementProperty<Pointload> IBracketLoad.Fz
    {
      get
      {
        return this.m_fz;
      }
    }

    IMeasurementProperty<PointMoment> IBracketLoad.Mx
    {
      get
      {
        return this.m_mx;
      }
    }

    IMeasurementProperty<PointMoment> IBracketLoad.My
    {
      get
      {
        return this.m_my;
      }
    }

    IMeasurementProperty<PointMoment> IBracketLoad.Mz
    {
      get
      {
        return this.m_mz;
      }
    }

    public MeasurementProperty<Pointload> Fx
    {
      get
      {
        return this.m_fx;
      }
      set
      {
        // When == reports the new value equal to the current one, the setter returns before any
        // event, so re-assigning the same instance neither notifies nor subscribes the handlers a
        // second time.
        if (this.m_fx == value)
          return;
        // Changing is raised while the old instance is still stored, so listeners reading Fx at
        // this point see the old component.
        this.firePropertyChanging(BracketLoad.m_fxChangingArgs);
        // Unhooking the old component stops its later changes from being reported through this
        // load after it has been replaced.
        if (this.m_fx != null)
        {
          this.m_fx.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_fx.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_fx = value;
        // Null is accepted and leaves the slot without handlers, but GetXMLValues, SetXMLValues
        // and Clone dereference each component without a check and would throw a
        // NullReferenceException.
        if (this.m_fx != null)
        {
          this.m_fx.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_fx.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        // Changed is raised last, after the new component is stored and hooked.
        this.firePropertyChanged(BracketLoad.m_fxArgs);
      }
    }

    /// <summary>
    /// Fy, Fz, Mx, My and Mz repeat the Fx setter step for step and differ only in field and cached
    /// arguments, so a change to the pattern must be made in all six.
    /// </summary>
    public MeasurementProperty<Pointload> Fy
    {
      get
      {
        return this.m_fy;
      }
      set
      {
        if (this.m_fy == value)
          return;
        this.firePropertyChanging(BracketLoad.m_fyChangingArgs);
        if (this.m_fy != null)
        {
          this.m_fy.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_fy.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_fy = value;
        if (this.m_fy != null)
        {
          this.m_fy.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_fy.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.firePropertyChanged(BracketLoad.m_fyArgs);
      }
    }

    public MeasurementProperty<Pointload> Fz
    {
      get
      {
        return this.m_fz;
      }
      set
      {
        if (this.m_fz == value)
          return;
        this.firePropertyChanging(BracketLoad.m_fzChangingArgs);
        if (this.m_fz != null)
        {
          this.m_fz.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_fz.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_fz = value;
        if (this.m_fz != null)
        {
          this.m_fz.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_fz.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.firePropertyChanged(BracketLoad.m_fzArgs);
      }
    }

    public MeasurementProperty<PointMoment> Mx
    {
      get
      {
        return this.m_mx;
      }
      set
      {
        if (this.m_mx == value)
          return;
        this.firePropertyChanging(BracketLoad.m_mxChangingArgs);
        if (this.m_mx != null)
        {
          this.m_mx.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_mx.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_mx = value;
        if (this.m_mx != null)
        {
          this.m_mx.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_mx.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.firePropertyChanged(BracketLoad.m_mxArgs);
      }
    }

    public MeasurementProperty<PointMoment> My
    {
      get
      {
        return this.m_my;
      }
      set
      {
        if (this.m_my == value)
          return;
        this.firePropertyChanging(BracketLoad.m_myChangingArgs);
        if (this.m_my != null)
        {
          this.m_my.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_my.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_my = value;
        if (this.m_my != null)
        {
          this.m_my.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_my.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.firePropertyChanged(BracketLoad.m_myArgs);
      }
    }

    public MeasurementProperty<PointMoment> Mz
    {
      get
      {
        return this.m_mz;
      }
      set
      {
        if (this.m_mz == value)
          return;
        this.firePropertyChanging(BracketLoad.m_mzChangingArgs);
        if (this.m_mz != null)
        {
          this.m_mz.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_mz.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_mz = value;
        if (this.m_mz != null)
        {
          this.m_mz.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_mz.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.firePropertyChanged(BracketLoad.m_mzArgs);
      }
    }

    /// <summary>
    /// Builds a &lt;Load&gt; element with one child per component, in the order Fx, Fy, Fz, Mx, My,
    /// Mz, each produced by XML.ValueString from the tag name and the formatted number.
    /// </summary>
    public string GetXMLValues()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("<Load>");
      // Forces are read through the indexer in Pointload.N. The format "0.######" keeps at least
      // one integer digit, rounds to at most six decimals and drops trailing zeros, so 1500 gives
      // "1500", 12.5 gives "12.5" and 1/3 gives "0.333333".
      stringBuilder.Append(XML.ValueString("Fx", this.Fx[Pointload.N].ToString("0.######")));
      stringBuilder.Append(XML.ValueString("Fy", this.Fy[Pointload.N].ToString("0.######")));
      stringBuilder.Append(XML.ValueString("Fz", this.Fz[Pointload.N].ToString("0.######")));
      // Moments are read in PointMoment.Nmm, the same unit SetXMLValues assigns them in.
      stringBuilder.Append(XML.ValueString("Mx", this.Mx[PointMoment.Nmm].ToString("0.######")));
      stringBuilder.Append(XML.ValueString("My", this.My[PointMoment.Nmm].ToString("0.######")));
      stringBuilder.Append(XML.ValueString("Mz", this.Mz[PointMoment.Nmm].ToString("0.######")));
      stringBuilder.Append("</Load>");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Accepts either the &lt;Load&gt; element itself or a node with a &lt;Load&gt; child. A null
    /// node or a missing child returns without touching any component.
    /// </summary>
    public void SetXMLValues(XmlNode xmlNode)
    {
      if (xmlNode == null)
        return;
      // string.Equals compares ordinally and case-sensitively, so a node named "load" is not taken
      // as the element and a <Load> child is searched for instead.
      if (!string.Equals(xmlNode.Name, "Load"))
      {
        xmlNode = xmlNode.SelectSingleNode("Load");
        if (xmlNode == null)
          return;
      }
      // Each component is assigned through its indexer in the unit GetXMLValues wrote, with its
      // current value passed to XML.GetAttributes as the default argument. The node passed is null
      // when that child element is absent. Any notification the component raises on assignment
      // reaches this load through the nested handlers.
      this.Fx[Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Fx"), "value", this.Fx[Pointload.N]);
      this.Fy[Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Fy"), "value", this.Fy[Pointload.N]);
      this.Fz[Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Fz"), "value", this.Fz[Pointload.N]);
      this.Mx[PointMoment.Nmm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Mx"), "value", this.Mx[PointMoment.Nmm]);
      this.My[PointMoment.Nmm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("My"), "value", this.My[PointMoment.Nmm]);
      this.Mz[PointMoment.Nmm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Mz"), "value", this.Mz[PointMoment.Nmm]);
    }

    /// <summary>
    /// The explicit ICloneable member defers to the typed Clone, so both give the same copy.
    /// </summary>
    object ICloneable.Clone()
    {
      return this.Clone();
    }

    /// <summary>
    /// Hands this load, its own firePropertyChanging, the sending component and the original
    /// arguments to NestedPropertyChangedForwarder, typed as IBracketLoad. OnNestedPropertyChanged
    /// does the same with firePropertyChanged.
    /// </summary>
    private void OnNestedPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs args)
    {
      NestedPropertyChangedForwarder.ConcatPropertyChanging<IBracketLoad>(this, new Action<System.ComponentModel.PropertyChangingEventArgs>(this.firePropertyChanging), sender, args);
    }

    private void OnNestedPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
      NestedPropertyChangedForwarder.ConcatPropertyChanged<IBracketLoad>(this, new Action<System.ComponentModel.PropertyChangedEventArgs>(this.firePropertyChanged), sender, args);
    }

    /// <summary>
    /// Runs after formatter-based deserialization of this [Serializable] type, which restores the
    /// fields without calling the constructor or the setters, so the nested handlers are attached
    /// here. Null components are skipped.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
      if (this.Fx != null)
      {
        this.Fx.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
        this.Fx.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
      }
      if (this.Fy != null)
      {
        this.Fy.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
        this.Fy.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
      }
      if (this.Fz != null)
      {
        this.Fz.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
        this.Fz.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
      }
      if (this.Mx != null)
      {
        this.Mx.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
        this.Mx.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
      }
      if (this.My != null)
      {
        this.My.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
        this.My.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
      }
      if (this.Mz == null)
        return;
      this.Mz.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
      this.Mz.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
    }

    /// <summary>
    /// The nested initializers such as Fx = { ValueSI = ... } set ValueSI on the instances the new
    /// object's constructor already created rather than assigning new ones. The copy therefore
    /// shares no component with the source and keeps its handlers attached. Only ValueSI is copied.
    /// Every source component must be non-null.
    /// </summary>
    public BracketLoad Clone()
    {
      return new BracketLoad()
      {
        Fx = {
          ValueSI = this.Fx.ValueSI
        },
        Fy = {
          ValueSI = this.Fy.ValueSI
        },
        Fz = {
          ValueSI = this.Fz.ValueSI
        },
        Mx = {
          ValueSI = this.Mx.ValueSI
        },
        My = {
          ValueSI = this.My.ValueSI
        },
        Mz = {
          ValueSI = this.Mz.ValueSI
        }
      };
    }
  }
}
