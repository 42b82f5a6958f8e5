/*
 * Holds the single IsSeismicDesign flag with change notifications and serializes it inside an
 * <Options> element.
 */
using System;
using System.Text;
using System.Xml;
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Data;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
  [Serializable]
  [System.ComponentModel.TypeConverter(typeof (System.ComponentModel.ExpandableObjectConverter))]
  internal class DesignCodeOptionsIcc : NotifyPropertyChanged, IDesignCodeOptionsIcc, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IDataXMLValues
  {
    private static System.ComponentModel.PropertyChangingEventArgs m_isSeismicDesignChangingArgs = EventExtensions.CreatePropertyChangingArgs<DesignCodeOptionsIcc>(o => o.IsSeismicDesign);
    private static System.ComponentModel.PropertyChangedEventArgs m_isSeismicDesignArgs = EventExtensions.CreatePropertyChangedArgs<DesignCodeOptionsIcc>(o => o.IsSeismicDesign);
    private bool m_isSeismicDesign;

    public bool IsSeismicDesign
    {
      get
      {
        return this.m_isSeismicDesign;
      }
      set
      {
        // object.Equals compares the boxed bools by value, so setting the current value raises no
        // notification.
        if (object.Equals(this.m_isSeismicDesign, value))
          return;
        this.firePropertyChanging(DesignCodeOptionsIcc.m_isSeismicDesignChangingArgs);
        this.m_isSeismicDesign = value;
        this.firePropertyChanged(DesignCodeOptionsIcc.m_isSeismicDesignArgs);
      }
    }

    public string GetXMLValues()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("<Options>");
      // bool.ToString writes True or False.
      stringBuilder.Append(XML.ValueString("IsSeismicDesign", this.IsSeismicDesign.ToString()));
      stringBuilder.Append("</Options>");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Expects the parent of &lt;Options&gt;; a null node or a missing child returns early. The
    /// flag is assigned through the property, so a value read that differs from the current one
    /// raises both notifications, and these reach an owning DesignCodeOptions through its nested
    /// handlers. The current value is the default argument.
    /// </summary>
    public void SetXMLValues(XmlNode xmlNode)
    {
      if (xmlNode == null)
        return;
      xmlNode = xmlNode.SelectSingleNode("Options");
      if (xmlNode == null)
        return;
      this.IsSeismicDesign = XML.GetAttributes<bool>(xmlNode.SelectSingleNode("IsSeismicDesign"), "value", this.IsSeismicDesign);
    }
  }
}
