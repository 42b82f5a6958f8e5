/*
 * Captures an exception with the local time of construction and renders it, together with program
 * name and version, OS, runtime and current culture, as one XML document. ToXml builds a fresh
 * document on each call, so Save and ToString read the system values at that moment but always use
 * the stored time. Inner exceptions are nested recursively, each Exception element holding its
 * cause.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace SellaVia.ExceptionHandling
{
    /// <summary>
    /// Details of an exception for an error report: time, program, system and the exception
    /// chain with its data.
    /// </summary>
    public class ExceptionInfo
    {
        private readonly Exception m_Exception;
        private readonly DateTime m_Time;

        public ExceptionInfo(Exception exception)
        {
            m_Exception = exception;
            // Local time taken at construction, not when the report is saved; it is written in the
            // sortable "s" form, without a time zone.
            m_Time = DateTime.Now;
        }

        /// <summary>The exception reported.</summary>
        internal Exception Exception
        {
            get { return m_Exception; }
        }

        /// <summary>
        /// Writes the details as XML to fileName.
        /// </summary>
        public void Save(string fileName)
        {
            // XDocument.Save creates the file or overwrites an existing one.
            ToXml().Save(fileName);
        }

        /// <summary>The details as an XML document.</summary>
        internal XDocument ToXml()
        {
            AssemblyName program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            return new XDocument(
                new XElement("ExceptionInfo",
                    new XElement("Time", m_Time.ToString("s")),
                    new XElement("Program", new XAttribute("Name", program.Name), new XAttribute("Version", program.Version.ToString())),
                    new XElement("System",
                        new XAttribute("OS", Environment.OSVersion.VersionString),
                        new XAttribute("Runtime", Environment.Version.ToString()),
                        new XAttribute("Culture", System.Globalization.CultureInfo.CurrentCulture.Name)),
                    ToXml(m_Exception)));
        }

        private static XElement ToXml(Exception exception)
        {
            if (exception == null)
            {
                // A null exception, or the end of the inner chain, yields null, which XElement
                // ignores as content, so no empty element appears.
                return null;
            }
            XElement data = new XElement("Data");
            foreach (DictionaryEntry entry in exception.Data)
            {
                // Keys go through ToString and values through Convert.ToString, which turns a null
                // value into an empty string.
                data.Add(new XElement("Item", new XAttribute("Key", entry.Key.ToString()), Convert.ToString(entry.Value)));
            }
            return new XElement("Exception",
                new XAttribute("Type", exception.GetType().FullName),
                new XElement("Message", exception.Message),
                new XElement("StackTrace", exception.StackTrace ?? string.Empty),
                data,
                ToXml(exception.InnerException));
        }

        /// <summary>The details as text.</summary>
        public override string ToString()
        {
            return ToXml().ToString();
        }
    }
}
