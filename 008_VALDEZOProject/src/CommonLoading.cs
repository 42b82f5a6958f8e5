/*
 * Stores five project-wide loading settings, with each setter routed through the base class's
 * ChangeProperty. GetXMLValues writes them as children of a <Loading> element and SetXMLValues
 * reads them back by name, so the order of the children does not matter when loading.
 */
using System;
using System.Text;
using System.Xml;
using SellaVia;
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;

namespace VALDEZO.Project
{
  /// <summary>
  /// Defaults: ImpactOfAnnularGap is true and LoadsOnAnchors is acc_fibBulletin58. The other settings
  /// start at their enum default.
  /// </summary>
  [Serializable]
  internal class CommonLoading : NotifyPropertyChanged, ILoading, System.ComponentModel.INotifyPropertyChanging,
    System.ComponentModel.INotifyPropertyChanged, IDataXMLValues
  {
    /// <summary>
    /// These five fields are the only state; the XML methods read and write them all.
    /// </summary>
    private ELoading m_loading;
    private EPerformanceCategory m_performanceCategory;
    private bool m_impactOfAnnularGap = true;
    private ELoadsOnAnchors m_loadsOnAnchors = ELoadsOnAnchors.acc_fibBulletin58;
    private EIntendedUse m_IntendedUse;

    public ELoading Loading
    {
      get { return m_loading; }
      set { ChangeProperty(ref m_loading, value); }
    }

    public EPerformanceCategory PerformanceCategory
    {
      get { return m_performanceCategory; }
      set { ChangeProperty(ref m_performanceCategory, value); }
    }

    public bool ImpactOfAnnularGap
    {
      get { return m_impactOfAnnularGap; }
      set { ChangeProperty(ref m_impactOfAnnularGap, value); }
    }

    public ELoadsOnAnchors LoadsOnAnchors
    {
      get { return m_loadsOnAnchors; }
      set { ChangeProperty(ref m_loadsOnAnchors, value); }
    }

    public EIntendedUse IntendedUse
    {
      get { return m_IntendedUse; }
      set { ChangeProperty(ref m_IntendedUse, value); }
    }

    /// <summary>
    /// Enum values are written by name through ToString, and the bool as True or False.
    /// </summary>
    public string GetXMLValues()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("<Loading>");
      stringBuilder.Append(XML.ValueString("IntendedUse", IntendedUse.ToString()));
      stringBuilder.Append(XML.ValueString("Loading", Loading.ToString()));
      stringBuilder.Append(XML.ValueString("PerformanceCategory", PerformanceCategory.ToString()));
      stringBuilder.Append(XML.ValueString("ImpactOfAnnularGap", ImpactOfAnnularGap.ToString()));
      stringBuilder.Append(XML.ValueString("LoadsOnAnchors", LoadsOnAnchors.ToString()));
      stringBuilder.Append("</Loading>");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Expects the parent of &lt;Loading&gt;, not the element itself, because it always selects a
    /// &lt;Loading&gt; child. A null node or a missing child leaves every setting unchanged.
    /// </summary>
    public void SetXMLValues(XmlNode xmlNode)
    {
      if (xmlNode == null)
        return;
      xmlNode = xmlNode.SelectSingleNode("Loading");
      if (xmlNode == null)
        return;
      // Fields are assigned directly rather than through the properties, so loading from XML
      // bypasses ChangeProperty. Each read passes the current value as the default argument, and a
      // missing child element passes null as the node.
      m_IntendedUse =
        XML.ParseEnum(xmlNode.SelectSingleNode("IntendedUse"), "value", m_IntendedUse);
      m_loading = XML.ParseEnum(xmlNode.SelectSingleNode("Loading"), "value", m_loading);
      m_performanceCategory =
        XML.ParseEnum(xmlNode.SelectSingleNode("PerformanceCategory"), "value", m_performanceCategory);
      m_impactOfAnnularGap =
        XML.GetAttributes(xmlNode.SelectSingleNode("ImpactOfAnnularGap"), "value", m_impactOfAnnularGap);
      m_loadsOnAnchors = XML.ParseEnum(xmlNode.SelectSingleNode("LoadsOnAnchors"), "value", m_loadsOnAnchors);
    }
  }
}
