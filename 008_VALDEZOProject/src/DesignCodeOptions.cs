/*
 * Wraps one DesignCodeOptionsIcc and makes its changes visible on this object. The Icc setter
 * moves the nested handlers from the old instance to the new one, and OnDeserialized attaches them
 * after the field is restored without the setter. The XML nests Icc's own output in an <Icc>
 * element, giving <Icc><Options>…</Options></Icc>. SetXMLValues reverses this by selecting the
 * <Icc> child and handing it on.
 */
using System;
using System.Text;
using System.Xml;
using FentaVan.DataModel;
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Data;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
  [Serializable]
  [System.ComponentModel.TypeConverter(typeof (System.ComponentModel.ExpandableObjectConverter))]
  internal class DesignCodeOptions : NotifyPropertyChanged, IDesignCodeOptions, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IDataXMLValues
  {
    private static readonly System.ComponentModel.PropertyChangingEventArgs m_iccChangingArgs = EventExtensions.CreatePropertyChangingArgs<DesignCodeOptions>(o => o.Icc);
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_iccArgs = EventExtensions.CreatePropertyChangedArgs<DesignCodeOptions>(o => o.Icc);
    private DesignCodeOptionsIcc m_icc;

    /// <summary>
    /// Set through the property so the handlers are attached. The XML methods dereference Icc
    /// without a null check, so it must stay non-null.
    /// </summary>
    public DesignCodeOptions()
    {
      this.Icc = new DesignCodeOptionsIcc();
    }

    /// <summary>
    /// Gives callers that hold only IDesignCodeOptions the same instance, read-only.
    /// </summary>
    IDesignCodeOptionsIcc IDesignCodeOptions.Icc
    {
      get
      {
        return this.m_icc;
      }
    }

    public DesignCodeOptionsIcc Icc
    {
      get
      {
        return this.m_icc;
      }
      set
      {
        // Order matters: return early when equal, raise changing, unhook the old instance, store,
        // hook the new one, then raise changed, so listeners see the old value first and a
        // replaced instance stops reporting here.
        if (this.m_icc == value)
          return;
        this.firePropertyChanging(DesignCodeOptions.m_iccChangingArgs);
        if (this.m_icc != null)
        {
          this.m_icc.PropertyChanging -= new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_icc.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.m_icc = value;
        if (this.m_icc != null)
        {
          this.m_icc.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
          this.m_icc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
        }
        this.firePropertyChanged(DesignCodeOptions.m_iccArgs);
      }
    }

    /// <summary>
    /// Passes this object, its firePropertyChanging, the sender and the arguments to
    /// NestedPropertyChangedForwarder typed as IDesignCodeOptions. The changed handler below
    /// mirrors it.
    /// </summary>
    private void OnNestedPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs args)
    {
      NestedPropertyChangedForwarder.ConcatPropertyChanging<IDesignCodeOptions>(this, new Action<System.ComponentModel.PropertyChangingEventArgs>(this.firePropertyChanging), sender, args);
    }

    private void OnNestedPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
      NestedPropertyChangedForwarder.ConcatPropertyChanged<IDesignCodeOptions>(this, new Action<System.ComponentModel.PropertyChangedEventArgs>(this.firePropertyChanged), sender, args);
    }

    /// <summary>
    /// Deserialization restores m_icc without the setter, so the handlers are attached here; a null
    /// Icc is left as is.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
      if (this.Icc == null)
        return;
      this.Icc.PropertyChanging += new System.ComponentModel.PropertyChangingEventHandler(this.OnNestedPropertyChanging);
      this.Icc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNestedPropertyChanged);
    }

    public string GetXMLValues()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("<Icc>");
      stringBuilder.Append(this.Icc.GetXMLValues());
      stringBuilder.Append("</Icc>");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Expects the parent of &lt;Icc&gt;. A missing &lt;Icc&gt; child passes null, on which
    /// DesignCodeOptionsIcc.SetXMLValues returns without changes.
    /// </summary>
    public void SetXMLValues(XmlNode xmlNode)
    {
      if (xmlNode == null)
        return;
      this.Icc.SetXMLValues(xmlNode.SelectSingleNode("Icc"));
    }
  }
}
