using System;
using System.Xml;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Reads the registration service's answer: an answer key in the root element is a success;
    /// an &lt;error&gt; root is a refusal with its text (code="VersionIsNotActive" for a program
    /// version the service no longer registers); anything else could not be processed and is
    /// reported to the vendor by e-mail.
    /// </summary>
    public class ErrorHandling
    {
        public ErrorHandling(string answer, string origin, string version)
        {
            Result = string.Empty;
            var xml = new XmlDocument();
            try
            {
                xml.LoadXml(answer ?? string.Empty);
            }
            catch (XmlException)
            {
                EmailHandling.Alert_Dalnono(answer, origin, version);
                return;
            }

            XmlElement root = xml.DocumentElement;
            if (root.Name == "error")
            {
                Result = root.InnerText.Trim();
                VersionIsNotActiv = root.GetAttribute("code") == "VersionIsNotActive";
            }
            else if (ValidatingRegEx.TestAnswerKey(root.InnerXml))
            {
                Result = root.InnerXml;
                Success = true;
            }
            else
            {
                EmailHandling.Alert_Dalnono(answer, origin, version);
            }
        }

        public bool Success { get; }

        /// <summary>The answer key on success, the refusal text otherwise; empty when not processed.</summary>
        public string Result { get; }

        public bool VersionIsNotActiv { get; }
    }
}
