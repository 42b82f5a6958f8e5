/*
 * Holds the general settings of a position (count, design code, remark, bracket type, inspection
 * interval and a nested loading object), raises a change notification for each, and converts them
 * to and from an XML fragment. GetXMLValues and SetXMLValues use the same element names, and
 * Equals compares that serialized string rather than the individual fields. Events from the nested
 * loading object are re-raised as this object's own through the two handler methods.
 */
using VALDEZO.Contracts;
using SellaVia;
using System;
using System.ComponentModel;
using System.Text;
using System.Xml;


namespace VALDEZO.Project
{
    [Serializable]
    internal class Common : NotifyPropertyChanged, ICommon
    {
        /// <summary>
        /// Defaults to 1, and SetXMLValues falls back to 1 when the Count element is absent.
        /// </summary>
        private int m_count = 1;
        private EInspectionInterval m_inspectionInterval;
        EDesignCode m_designCode = ProgramProperties.DefaultDesignCode;
        private EFixture m_bracketType;
        private string m_remark = string.Empty;
        private ILoading m_loading;

        public Common()
        {
            // The constructor starts from ProgramProperties.DefaultDesignCode and overrides it
            // with the stored setting only when that text parses as an EDesignCode. Because the
            // field is assigned directly, the service check in the DesignCode setter does not run
            // here.
            EDesignCode design_code;

            if (Enum.TryParse(
                    Setting.GetValue<string>("Position", "Common", "DesignCode", m_designCode.ToString()),
                    out design_code)
                )
            {
                m_designCode = design_code;
            }
            Loading = new CommonLoading();
        }

        public int Count
        {
            get { return m_count; }
            set { ChangeProperty(ref m_count, value, "Count"); }
        }

        public EDesignCode DesignCode
        {
            get { return m_designCode; }
            set
            {
                // A value is stored only when the design code service is registered and returns an
                // entry for that code. Otherwise the assignment is silently ignored and no
                // notification is raised.
                IDesignCodeService design_code_service = Services.ApplicationServices.getService<IDesignCodeService>();

                if (design_code_service != null && design_code_service[value] != null)
                {
                    ChangeProperty(ref m_designCode, value, "DesignCode");
                }
            }
        }

        public string Remark
        {
            get { return m_remark; }
            set { ChangeProperty(ref m_remark, value, "Remark"); }
        }

        public EFixture BracketType
        {
            get { return m_bracketType; }
            set { ChangeProperty(ref m_bracketType, value, "BracketType"); }
        }

        public EInspectionInterval InspectionInterval
        {
            get { return m_inspectionInterval; }
            set { ChangeProperty(ref m_inspectionInterval, value, "InspectionInterval"); }
        }
        public ILoading Loading
        {
            get { return m_loading; }
            set
            {
                ChangeProperty(ref m_loading, value, "Loading", OnPropertyChanging, OnPropertyChanged);
            }
        }

        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<Common>");
            sb.Append(XML.ValueString("DesignCode", this.DesignCode.ToString()));
            sb.Append(XML.ValueString("Remark", this.Remark));
            sb.Append(XML.ValueString("Count", this.Count.ToString()));
            sb.Append(XML.ValueString("BracketType", this.BracketType.ToString()));
            sb.Append(XML.ValueString("InspectionInterval", this.InspectionInterval.ToString()));
            // The loading object's XML is nested inside the Common element, which is why
            // SetXMLValues hands that same node to the loading object.
            sb.Append(this.m_loading.GetXMLValues());
            sb.Append("</Common>");

            return sb.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            xmlNode = xmlNode.SelectSingleNode("Common");
            if (xmlNode == null)
                return;

            // Fields are written directly, so the DesignCode service check and all change
            // notifications are bypassed. A missing DesignCode element passes default(EDesignCode)
            // as the fallback rather than the current code, whereas BracketType and
            // InspectionInterval pass their current values.
            this.m_designCode = XML.ParseEnum(xmlNode.SelectSingleNode("DesignCode"),
                "value", default(EDesignCode));
            m_remark = XML.GetAttributes(xmlNode.SelectSingleNode("Remark"), "value", string.Empty);
            m_count = XML.GetAttributes(xmlNode.SelectSingleNode("Count"), "value", 1);
            m_bracketType = XML.ParseEnum(xmlNode.SelectSingleNode("BracketType"),
                "value", this.m_bracketType);
            m_inspectionInterval = XML.ParseEnum(xmlNode.SelectSingleNode("InspectionInterval"),
                "value", this.m_inspectionInterval);
            m_loading.SetXMLValues(xmlNode);
        }

        public bool Equals(ICommon obj)
        {
            // Two objects are equal only when their XML strings match exactly, so any state that
            // GetXMLValues leaves out is ignored.
            return obj != null && string.Equals(this.GetXMLValues(), obj.GetXMLValues());
        }

        /// <summary>
        /// Receives events from the nested Loading object (this handler is passed to
        /// ChangeProperty) and re-raises them under the inner property name.
        /// </summary>
        protected void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging(e.PropertyName);
        }


        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(e.PropertyName, e);
        }
    }
}
