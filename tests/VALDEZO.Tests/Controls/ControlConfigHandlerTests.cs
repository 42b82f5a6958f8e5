/*
 * Each test builds a Controls section from an XML string and passes its root element to
 * ControlConfigHandler.Create, with null for the parent and context arguments. It then checks
 * either the returned list of ControlReference in element order, or the ApplicationException the
 * handler throws.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VALDEZO.Windows.Controls;
using Xunit;

namespace VALDEZO.Tests.Controls
{
    /// <summary>
    /// The Controls section of the configuration read through ControlConfigHandler: one reference
    /// per control element, comments skipped, any other element refused.
    /// </summary>
    public class ControlConfigHandlerTests
    {
        /// <summary>
        /// The document element is the Controls node itself, which is what the handler gets as its
        /// section.
        /// </summary>
        private static object create(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return new ControlConfigHandler().Create(null, null, document.DocumentElement);
        }

        [Fact]
        public void ControlElements_BecomeReferences_CommentsAreSkipped()
        {
            // The first element is spelled control and the second Control, and the count is still
            // two, so both spellings are accepted. Only the comment node drops out.
            var list = (List<ControlReference>)create(
                "<Controls>" +
                "<!-- views -->" +
                "<control Key=\"View3D\" Class=\"VALDEZO.Windows.Controls.Graphic3D.Graphic3DControl\" Assembly=\"VALDEZO.Windows.Controls.Graphic3DN\" />" +
                "<Control Key=\"PositionChangeRequest\" Class=\"VALDEZO.Windows.PositionChangeRequestDialog\" Assembly=\"VALDEZO.Windows\" />" +
                "</Controls>");

            Assert.Equal(2, list.Count);
            Assert.Equal("View3D", list[0].Key);
            Assert.Equal("VALDEZO.Windows.Controls.Graphic3D.Graphic3DControl", list[0].ClassName);
            Assert.Equal("VALDEZO.Windows.Controls.Graphic3DN", list[0].AssemblyName);
            Assert.Equal("PositionChangeRequest", list[1].Key);
        }

        [Fact]
        public void OtherElements_AreRefused()
        {
            // Besides the exception type, the message must contain the refused element's name,
            // here service.
            var error = Assert.Throws<ApplicationException>(() => create("<Controls><service Key=\"A\" Class=\"B\" Assembly=\"C\" /></Controls>"));
            Assert.Contains("service", error.Message);
        }
    }
}
