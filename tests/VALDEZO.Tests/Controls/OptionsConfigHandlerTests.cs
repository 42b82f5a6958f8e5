/*
 * Each test writes two user values into a settings file in its own temp folder, stamps the file's
 * root with a layout version and reloads it. It then reads the Options section and checks whether
 * Value holds the saved value or the section's value. Setting is static, so this class shares an
 * xUnit collection with SettingTests, and tests in one collection never run in parallel. Dispose
 * puts Setting back on an empty path before removing the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SellaVia;
using VALDEZO.Options;
using Xunit;

namespace VALDEZO.Tests.Controls
{
    /// <summary>
    /// The Options section of the configuration read through OptionsConfigHandler into typed
    /// option references, and from them into options by OptionFactory.
    /// </summary>
    [Collection("SellaVia.Setting")]
    public class OptionsConfigHandlerTests : IDisposable
    {
        /// <summary>
        /// There is one option for each mapped type: double, int, bool and string. The string
        /// option has no Value attribute, and the tests expect its value to be null.
        /// </summary>
        private const string Section =
            "<Options>" +
            "<!-- 3D -->" +
            "<option Name=\"Options3D.StandardEdgeXOption\" Type=\"System.Double\" Value=\"0.2\" />" +
            "<option Name=\"Options3D.TriangleDegreeOption\" Type=\"System.Int32\" Value=\"30\" />" +
            "<option Name=\"PrintexportAllowedWhenHighDPI\" Type=\"System.Boolean\" Value=\"True\" />" +
            "<option Name=\"AlternativeDefaultPrinter\" Type=\"System.String\" />" +
            "</Options>";

        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own folder and file name.
        /// </summary>
        private readonly string m_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "VALDEZO.cfg");

        public void Dispose()
        {
            // Setting is reloaded first, so it no longer refers to the file whose folder is
            // removed next.
            Setting.Load(string.Empty, "Default");
            if (Directory.Exists(Path.GetDirectoryName(m_File)))
            {
                Directory.Delete(Path.GetDirectoryName(m_File), true);
            }
        }

        private static Dictionary<string, IOptionReference> read()
        {
            var document = new XmlDocument();
            document.LoadXml(Section);
            return (Dictionary<string, IOptionReference>)new OptionsConfigHandler().Create(null, null, document.DocumentElement);
        }

        /// <summary>
        /// The double is stored as "1,5" and the first test expects it back as 1.5. After Save, the
        /// file is rewritten as XML to set the Version attribute on its root.
        /// </summary>
        private void saveUserValues(string version)
        {
            Setting.Load(m_File, "Default");
            Setting.SetValue("Option", "Options3D.StandardEdgeXOption", "1,5");
            Setting.SetValue("Option", "PrintexportAllowedWhenHighDPI", "False");
            Setting.Save();
            var document = new XmlDocument();
            document.Load(m_File);
            document.DocumentElement.SetAttribute("Version", version);
            document.Save(m_File);
            // Loading again makes Setting hold the file with the rewritten version, which the read
            // that follows depends on.
            Setting.Load(m_File, "Default");
        }

        [Fact]
        public void FromVersion21_UserValuesWin_ConfigValuesAreDefaults_AndFactoryTypesThem()
        {
            // Traced at 2.1: StandardEdgeX has Value 1.5 from the user and DefaultValue 0.2 from
            // the section. TriangleDegree was never saved and keeps 30.
            // PrintexportAllowedWhenHighDPI has Value false and DefaultValue true.
            saveUserValues("2.1");
            Dictionary<string, IOptionReference> options = read();

            Assert.Equal(4, options.Count);
            Assert.IsType<OptionReference<double>>(options["Options3D.StandardEdgeXOption"]);
            Assert.Equal(1.5, options["Options3D.StandardEdgeXOption"].Value);
            Assert.Equal(0.2, options["Options3D.StandardEdgeXOption"].DefaultValue);
            Assert.Equal(30, options["Options3D.TriangleDegreeOption"].Value);
            Assert.Equal(false, options["PrintexportAllowedWhenHighDPI"].Value);
            Assert.Equal(true, options["PrintexportAllowedWhenHighDPI"].DefaultValue);
            Assert.IsType<OptionReference<string>>(options["AlternativeDefaultPrinter"]);
            Assert.Null(options["AlternativeDefaultPrinter"].Value);

            var factory = new OptionFactory();
            // SetDefault moves the option from the saved false to the section's true.
            Option<bool> printExport = factory.create<bool>(options, "PrintexportAllowedWhenHighDPI");
            Assert.False(printExport.Value);
            printExport.SetDefault();
            Assert.True(printExport.Value);
            // A wrong type argument or an absent name gives an empty option.
            Assert.Equal(0, factory.create<int>(options, "Options3D.StandardEdgeXOption").Value);
            Assert.False(factory.create<bool>(options, "Missing").Value);
        }

        [Fact]
        public void BeforeVersion21_ConfigValuesAreUsed()
        {
            // At 2.0 the same saved values are ignored, so Value is the section's 0.2 and true.
            saveUserValues("2.0");
            Dictionary<string, IOptionReference> options = read();

            Assert.Equal(0.2, options["Options3D.StandardEdgeXOption"].Value);
            Assert.Equal(true, options["PrintexportAllowedWhenHighDPI"].Value);
        }
    }
}
