using System;
using System.Xml;
using SellaVia;
using Xunit;

namespace VALDEZO.Tests.Core
{
    /// <summary>
    /// The data XML helpers the project classes use for GetXMLValues/SetXMLValues: a value element
    /// written by ValueString reads back, and missing parts fall back to the default.
    /// </summary>
    public class XmlHelperTests
    {
        private static XmlNode Parse(string values)
        {
            var document = new XmlDocument();
            document.LoadXml("<Geometry>" + values + "</Geometry>");
            return document.DocumentElement;
        }

        [Fact]
        public void ValueStrings_ReadBackTyped_WithCommaOrDotDecimals()
        {
            XmlNode node = Parse(
                XML.ValueString("Height", "120,5") +
                XML.ValueString("Width", "80.25") +
                XML.ValueString("NumberOfBolts", "4") +
                XML.ValueString("IsSeismicDesign", true.ToString()) +
                XML.ValueString("BaseProfile", "HTA <52/34> & \"x\"") +
                XML.ValueString("Status", DayOfWeek.Friday.ToString()));

            Assert.Equal(120.5, XML.GetAttributes(node.SelectSingleNode("Height"), "value", 0.0));
            Assert.Equal(80.25, node.SelectSingleNode("Width").GetAttributes("value", 0.0));
            Assert.Equal(4, XML.GetAttributes(node.SelectSingleNode("NumberOfBolts"), "value", 0));
            Assert.True(XML.GetAttributes<bool>(node.SelectSingleNode("IsSeismicDesign"), "value", false));
            Assert.Equal("HTA <52/34> & \"x\"", XML.GetAttributes<string>(node.SelectSingleNode("BaseProfile"), "value", string.Empty));
            Assert.Equal(DayOfWeek.Friday, node.SelectSingleNode("Status").ParseEnum("value", DayOfWeek.Monday));
        }

        [Fact]
        public void MissingNodeAttributeOrEnumName_GivesTheDefault()
        {
            XmlNode node = Parse(XML.ValueString("Status", "NoSuchDay"));

            Assert.Equal(250.0, XML.GetAttributes(node.SelectSingleNode("Length"), "value", 250.0));
            Assert.True(double.IsNaN(XML.GetAttributes(node.SelectSingleNode("Status"), "Value", double.NaN)));
            Assert.Equal(DayOfWeek.Sunday, XML.ParseEnum(node.SelectSingleNode("Status"), "value", DayOfWeek.Sunday));
            Assert.Equal(DayOfWeek.Sunday, XML.ParseEnum(node.SelectSingleNode("Missing"), "value", DayOfWeek.Sunday));
        }
    }
}
