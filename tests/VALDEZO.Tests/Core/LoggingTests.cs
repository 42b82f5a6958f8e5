/*
 * Each test writes through a logging entry point and then reads the resulting file back. The
 * program log and the registration log lie in a Log folder named after the entry assembly under
 * local application data. The exception report goes to a temp file that is deleted afterwards. A
 * fresh GUID marks the written text, so assertions match only this run's lines in logs that keep
 * earlier content.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using SellaVia.ExceptionHandling;
using SellaVia.Log;
using Xunit;

namespace VALDEZO.Tests.Core
{
    /// <summary>
    /// Logging to files: the error log the services write, the registration log between open and
    /// stop, and the exception report the program saves on an unhandled exception.
    /// </summary>
    public class LoggingTests
    {
        /// <summary>
        /// Builds LocalApplicationData, then the entry assembly's name, then Log, then the file
        /// name.
        /// </summary>
        private static string LogFile(string name)
        {
            string program = Assembly.GetEntryAssembly().GetName().Name;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), program, "Log", name);
        }

        /// <summary>
        /// The exception is thrown and caught so it carries a stack trace and an inner
        /// ArgumentException; an exception that is only constructed has no stack trace.
        /// </summary>
        private static Exception Thrown(string message)
        {
            try
            {
                throw new InvalidOperationException(message, new ArgumentException("inner"));
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        [Fact]
        public void LogWriter_AppendsTypeExceptionAndData_ToTheProgramLog()
        {
            // The marker goes into both the message and the data string, so each assertion below
            // can only match this test's entry.
            string marker = Guid.NewGuid().ToString("N");
            LogWriter.Write(ELogType.ERROR, Thrown(marker), "<Position " + marker + "/>");

            string log = File.ReadAllText(LogFile(Assembly.GetEntryAssembly().GetName().Name + ".log"));
            // Each entry is expected to hold the log type in brackets, followed by the exception
            // type and its message.
            Assert.Contains("[Error] System.InvalidOperationException: " + marker, log);
            Assert.Contains("<Position " + marker + "/>", log);
        }

        [Fact]
        public void RegistrationLog_WritesOnlyWhileOpen()
        {
            var log = SellaVia.Logging.Logging.GetInstance();
            string before = Guid.NewGuid().ToString("N");
            string written = Guid.NewGuid().ToString("N");
            string after = Guid.NewGuid().ToString("N");

            // This entry comes before the file is opened and the last one comes after StopLogging,
            // so neither may appear. The entry in between is written as type, message and source
            // in parentheses.
            log.WriteLogEntry(before, SellaVia.Logging.Logging.LogEntryType.Info_);
            log.CreateOrOpenLogFile();
            log.WriteLogEntry(written, SellaVia.Logging.Logging.LogEntryType.Error_, "Verify");
            log.StopLogging();
            log.WriteLogEntry(after, SellaVia.Logging.Logging.LogEntryType.Info_);

            string text = File.ReadAllText(LogFile("SoftReg.log"));
            Assert.Contains("Error_ " + written + " (Verify)", text);
            Assert.DoesNotContain(before, text);
            Assert.DoesNotContain(after, text);
        }

        [Fact]
        public void ExceptionInfo_SavesExceptionChainDataAndStackAsXml()
        {
            Exception ex = Thrown("saving failed");
            // The stack string is captured inside this test method, which is why the saved Data
            // item must contain the method's name.
            ex.Data.Add("Stack", Logger.CurrentStackCustomizedLog());
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                new ExceptionInfo(ex).Save(file);

                // The root's Exception element holds a nested Exception element for the inner
                // exception, so the whole chain is saved.
                XElement exception = XDocument.Load(file).Root.Element("Exception");
                Assert.Equal("System.InvalidOperationException", exception.Attribute("Type").Value);
                Assert.Equal("saving failed", exception.Element("Message").Value);
                Assert.Contains(nameof(ExceptionInfo_SavesExceptionChainDataAndStackAsXml), exception.Element("Data").Element("Item").Value);
                Assert.Equal("inner", exception.Element("Exception").Element("Message").Value);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
