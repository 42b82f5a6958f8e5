using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Xml;
using SellaVia.Common;
using Xunit;

namespace VALDEZO.Tests.Configuration
{
    /// <summary>
    /// The program's App.config (the test host reads it as its own configuration): its sections go
    /// through the first commit's handlers, and every factory, control and program it names is found
    /// by assembly and type name, as ApplicationServices, ControlService and ObjectFactory look them up.
    /// </summary>
    public class AppConfigTests
    {
        private static string Read(object reference, string property)
        {
            return (string)reference.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(reference);
        }

        private static Type Find(string assembly, string type)
        {
            return Assembly.Load(assembly).GetType(type);
        }

        /// <summary>
        /// Whether the assembly beside the program defines the type; read from its metadata, as a
        /// WPF type can't be loaded here.
        /// </summary>
        private static bool Defines(string assembly, string type)
        {
            return TypeNames(assembly).Contains(type);
        }

        private static List<string> TypeNames(string assembly)
        {
            using (var pe = new PEReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, assembly + ".dll"))))
            {
                var metadata = pe.GetMetadataReader();
                return metadata.TypeDefinitions.Select(metadata.GetTypeDefinition)
                    .Select(t => metadata.GetString(t.Namespace) + "." + metadata.GetString(t.Name)).ToList();
            }
        }

        [Fact]
        public void Start_finds_every_service_factory_that_the_config_names()
        {
            var references = ((IEnumerable)ConfigurationManager.GetSection("Services")).Cast<object>().ToList();

            Assert.NotEmpty(references);
            var missing = references
                .Where(r => !typeof(IServiceFactory).IsAssignableFrom(Find(Read(r, "AssemblyName"), Read(r, "ImplementationTypename"))))
                .Select(r => Read(r, "ImplementationTypename"))
                .ToList();
            Assert.Empty(missing);
        }

        [Fact]
        public void Start_loads_the_services_in_an_order_whose_load_steps_find_what_they_ask_for()
        {
            // ApplicationServices runs the load steps in list order, and one that throws skips the
            // rest: the rail provider's step builds its rails, which ask the bolt provider's filter
            // (RailFactory.createRail), set up in the bolt provider's own step. The headless
            // calculation run (MbBatchServices) prints, and printing asks the 3D service for its
            // image provider, whose step reads the focus service.
            foreach (string section in new[] { "Services", "MbBatchServices" })
            {
                var types = ((IEnumerable)ConfigurationManager.GetSection(section)).Cast<object>().Select(r => Read(r, "KeyTypename")).ToList();
                Assert.True(types.IndexOf("VALDEZO.Contracts.IBoltProvider") < types.IndexOf("VALDEZO.Contracts.IRailProvider"), section);
                Assert.True(types.IndexOf("VALDEZO.Contracts.IBoltSelection") < types.IndexOf("VALDEZO.Contracts.IRailProvider"), section);
                Assert.Contains("VALDEZO.Contracts.IGraphic3DService", types);
                Assert.Contains("VALDEZO.Contracts.IFocusService", types);
            }
        }

        [Fact]
        public void Start_finds_every_control_and_program_that_the_config_names()
        {
            var controls = ((IEnumerable)ConfigurationManager.GetSection("Controls")).Cast<object>().ToList();

            // ControlService adds each key once, beside View3D from the 3D service, and opens the
            // position-change dialog by its key.
            Assert.Equal(new[] { "ResultControl", "View2D", "PositionChangeRequestDialog" }, controls.Select(c => Read(c, "Key")));
            Assert.All(controls, c => Assert.True(Defines(Read(c, "AssemblyName"), Read(c, "ClassName")), Read(c, "ClassName")));
            Assert.All(new[] { "Program.0", "Program.1" }, key =>
            {
                var name = ConfigurationManager.AppSettings[key].Split(',');
                Assert.True(Defines(name[1].Trim(), name[0].Trim()), name[0]);
            });
        }

        [Fact]
        public void Start_reads_the_plugins_that_the_config_names()
        {
            var config = new XmlDocument();
            config.Load(Path.Combine(AppContext.BaseDirectory, "testhost.dll.config"));

            // Plug-ins, through 053's handler; the plug-in's class is found in the library it names.
            var plugIns = config.SelectSingleNode("/configuration/PlugIns");
            Assert.IsAssignableFrom<IEnumerable>(new VALDEZO.PlugIns.PlugInConfigHandler().Create(null, null, plugIns));
            Assert.All(plugIns.ChildNodes.OfType<XmlElement>(), p => Assert.Contains(TypeNames(Path.GetFileNameWithoutExtension(p.GetAttribute("assembly"))),
                t => t.EndsWith("." + p.GetAttribute("type"))));
        }
    }
}
