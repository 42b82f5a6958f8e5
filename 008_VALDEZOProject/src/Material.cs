/*
 * Holds a project's concrete material settings, raises change notifications when they change, and
 * converts them to and from XML text under a Material element. Setters either call ChangeProperty
 * or fire a cached Changing/Changed pair around the assignment. GetXMLValues writes each setting
 * as a child element, and SetXMLValues reads them back. In SetXMLValues some fields are assigned
 * directly, which raises no notification, and others go through their setters. Files without a
 * ConcreteAllEdgeFailureType element get that value derived from ConcreteEdgeFailureType, and two
 * materials are equal when their XML text matches.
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
    partial class Material : NotifyPropertyChanged, IMaterial, System.ComponentModel.INotifyPropertyChanging
    {
        private string m_concrete;
        private ECrackedConcreteType m_crackedConcrete;
        private EEdgeReinforcementType m_edgeReinforcement;
        private EConcreteEdgeFailureType m_concreteEdgeFailureType;
        private EConcreteEdgeFailureType m_concreteAllEdgeFailureType;
        /// <summary>
        /// Starts as true, but SetXMLValues reads it with false as the fallback, not this default.
        /// </summary>
        private bool m_isReinforcedConcrete= true;

        /// <summary>
        /// SetXMLValues passes the current value as the fallback when reading this setting, so the
        /// 1.0 default is the value offered when that element is absent.
        /// </summary>
        private double m_modificationFactorLambda = 1.0;
        /// <summary>
        /// These event-args objects are static and readonly, so each is built once per type and
        /// shared by every instance's notifications.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_modificationFactorLambdaArgs = EventExtensions.CreatePropertyChangedArgs((Material o) => o.ModificationFactorLambda );
        private EConcreteWeight m_concreteWeight;
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_concreteWeightArgs = EventExtensions.CreatePropertyChangedArgs((Material o) => o.ConcreteWeight);
        private EConcreteWeightLight m_concreteWeightLight;
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_concreteWeightLightArgs = EventExtensions.CreatePropertyChangedArgs((Material o) => o.ConcreteWeightLight );
        private static readonly System.ComponentModel.PropertyChangingEventArgs m_modificationFactorLambdaChangingArgs = EventExtensions.CreatePropertyChangingArgs((Material  o) => o.ModificationFactorLambda);
        private static readonly System.ComponentModel.PropertyChangingEventArgs m_concreteWeightChangingArgs = EventExtensions.CreatePropertyChangingArgs((Material  o) => o.ConcreteWeight);
        private static readonly System.ComponentModel.PropertyChangingEventArgs m_concreteWeightLightChangingArgs = EventExtensions.CreatePropertyChangingArgs( (Material o) => o.ConcreteWeightLight);



        public Material()
        {

        }
        public string Concrete { get => m_concrete; set => ChangeProperty(ref m_concrete, value); }
        public ECrackedConcreteType CrackedConcrete { get => m_crackedConcrete; set => ChangeProperty(ref m_crackedConcrete, value); }
        public EEdgeReinforcementType EdgeReinforcement { get => m_edgeReinforcement; set => ChangeProperty(ref m_edgeReinforcement, value); }
        public EConcreteEdgeFailureType ConcreteEdgeFailureType { get => m_concreteEdgeFailureType; set => ChangeProperty(ref m_concreteEdgeFailureType, value); }
        public EConcreteEdgeFailureType ConcreteAllEdgeFailureType { get => m_concreteAllEdgeFailureType; set => ChangeProperty(ref m_concreteAllEdgeFailureType, value); }
        public bool IsReinforcedConcrete { get => m_isReinforcedConcrete; set => ChangeProperty(ref m_isReinforcedConcrete, value); }
        public double ModificationFactorLambda
        {
            get => m_modificationFactorLambda;
            set
            {
                // With two arguments this resolves to the static object.Equals(object, object),
                // which boxes both doubles and compares them with double.Equals. Subscribers get
                // Changing before the field is assigned and Changed after it, and neither event
                // fires when the value is unchanged.
                if (!Equals(m_modificationFactorLambda, value))
                {
                    firePropertyChanging(m_modificationFactorLambdaChangingArgs);
                    m_modificationFactorLambda = value;
                    firePropertyChanged(m_modificationFactorLambdaArgs);
                }
            }
        }

        public EConcreteWeight ConcreteWeight
        {
            get => m_concreteWeight;
            set
            {
                if (!Equals( m_concreteWeight, value))
                {
                    firePropertyChanging( m_concreteWeightChangingArgs);
                    m_concreteWeight = value;
                    firePropertyChanged( m_concreteWeightArgs);
                }
            }
        }

        public EConcreteWeightLight ConcreteWeightLight
        {
            get => m_concreteWeightLight;
            set
            {
                if (!Equals(m_concreteWeightLight, value))
                {
                    firePropertyChanging(m_concreteWeightLightChangingArgs);
                    m_concreteWeightLight = value;
                    firePropertyChanged(m_concreteWeightLightArgs);
                }
            }
        }


        #region IDataXMLValues


        /// <summary>
        /// The element names written here must match those read in SetXMLValues. Enums are written
        /// by name through ToString(), which is the form ParseEnum reads back.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder text = new StringBuilder();
            text.Append("<Material>");
            // A null Concrete is left out entirely rather than written as an empty element.
            if (Concrete != null)
            {
                text.Append(XML.ValueString(nameof(Concrete), Concrete));
            }
            text.Append(XML.ValueString(nameof(CrackedConcrete), m_crackedConcrete.ToString()));
            // This element is named "EdgeReinforcementType", not after the property, and
            // SetXMLValues looks it up by that same literal.
            text.Append(XML.ValueString("EdgeReinforcementType", m_edgeReinforcement.ToString()));
            text.Append(XML.ValueString(nameof(ConcreteEdgeFailureType), m_concreteEdgeFailureType.ToString()));
            text.Append(XML.ValueString(nameof(ConcreteAllEdgeFailureType), m_concreteAllEdgeFailureType.ToString()));
            text.Append(XML.ValueString(nameof(IsReinforcedConcrete), m_isReinforcedConcrete.ToString()));
            text.Append(XML.ValueString(nameof(ModificationFactorLambda), m_modificationFactorLambda.ToString()));
            text.Append(XML.ValueString(nameof(ConcreteWeight), ConcreteWeight.ToString()));
            text.Append(XML.ValueString(nameof(ConcreteWeightLight), ConcreteWeightLight.ToString()));
            text.Append("</Material>");
            return text.ToString();
        }

       

        /// <summary>
        /// Expects the parent of the Material element, not the element itself. If either the parent
        /// or its Material child is missing, it returns and leaves every field as it was.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return;
            }
            xmlNode = xmlNode.SelectSingleNode("Material");
            if (xmlNode == null)
            {
                return;
            }
            // Goes through the setter and so notifies, with an empty-string fallback. A null
            // Concrete, which GetXMLValues omits, is therefore not restored as null.
            Concrete = XML.GetAttributes(xmlNode.SelectSingleNode(nameof(Concrete)), "value", "");
            // Direct field assignments here bypass ChangeProperty, so listeners are not told about
            // these changes.
            m_crackedConcrete = XML.ParseEnum(xmlNode.SelectSingleNode(nameof(CrackedConcrete)), "value", ECrackedConcreteType.Cracked);
            m_edgeReinforcement = XML.ParseEnum(xmlNode.SelectSingleNode("EdgeReinforcementType"), "value", EEdgeReinforcementType.normal);
            m_concreteEdgeFailureType = XML.ParseEnum(xmlNode.SelectSingleNode(nameof(ConcreteEdgeFailureType)), "value", EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement);
            m_isReinforcedConcrete = XML.GetAttributes(xmlNode.SelectSingleNode(nameof(IsReinforcedConcrete)), "value", false);
            ModificationFactorLambda = XML.GetAttributes(xmlNode.SelectSingleNode(nameof(ModificationFactorLambda)), "value", ModificationFactorLambda);
           // The current field is passed as the fallback, so the existing ConcreteWeight is the
           // value offered when the element is missing.
           ConcreteWeight =  XML.ParseEnum(xmlNode.SelectSingleNode(nameof(ConcreteWeight)), "value", m_concreteWeight);
           ConcreteWeightLight=  XML.ParseEnum(xmlNode.SelectSingleNode(nameof(ConcreteWeightLight)), "value", m_concreteWeightLight);
          
            // BackwardCompability
            if (xmlNode.SelectSingleNode(nameof(ConcreteAllEdgeFailureType)) == null)
            {
                // Older data kept one edge-failure value, and it is split into two here through
                // the setters. For example, a stored CalculatedReinforcement becomes
                // ConcreteAllEdgeFailureType = CalculatedReinforcement, with
                // ConcreteEdgeFailureType reset to CrackedConcreteWithoutReinforcement. Any value
                // not listed in the cases leaves ConcreteAllEdgeFailureType unchanged.
                switch (ConcreteEdgeFailureType)
                {
                    case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    case EConcreteEdgeFailureType.CalculatedReinforcement:
                        ConcreteAllEdgeFailureType = ConcreteEdgeFailureType;
                        ConcreteEdgeFailureType = EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement;
                        break;
                    case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                        ConcreteAllEdgeFailureType = EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement;
                        break;
                }

            }
            else
            {
                // Newer data stores both values, so the field is read directly without a
                // notification.
                m_concreteAllEdgeFailureType = XML.ParseEnum(xmlNode.SelectSingleNode(nameof(ConcreteAllEdgeFailureType)), "value", EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement);
            }
        }

        /// <summary>
        /// Compares the full serialized text, so every written setting takes part. The argument
        /// must also implement IDataXMLValues, or the cast throws InvalidCastException.
        /// </summary>
        public bool Equals(IMaterial obj)
        {
            return obj != null && string.Equals(GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
        }

        #endregion
    }
}
