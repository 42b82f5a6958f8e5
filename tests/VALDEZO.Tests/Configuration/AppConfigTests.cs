using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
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
            using (var pe = new PEReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, assembly + ".dll"))))
            {
                var metadata = pe.GetMetadataReader();
                return metadata.TypeDefinitions.Select(metadata.GetTypeDefinition)
                    .Any(t => metadata.GetString(t.Namespace) + "." + metadata.GetString(t.Name) == type);
            }
        }

        [Theory]
        [InlineData("Services")]
        [InlineData("MbBatchServices")]
        public void Start_finds_every_service_factory_that_the_config_names(string section)
        {
            var references = ((IEnumerable)ConfigurationManager.GetSection(section)).Cast<object>().ToList();

            Assert.NotEmpty(references);
            var missing = references
                .Where(r => !typeof(IServiceFactory).IsAssignableFrom(Find(Read(r, "AssemblyName"), Read(r, "ImplementationTypename"))))
                .Select(r => Read(r, "ImplementationTypename"))
                .ToList();
            Assert.Empty(missing);
        }

        [Fact]
        public void Start_finds_every_control_and_program_that_the_config_names()
        {
            var controls = ((IEnumerable)ConfigurationManager.GetSection("Controls")).Cast<object>().ToList();

            Assert.Equal(new[] { "ResultControl", "View2D", "View3D" }, controls.Select(c => Read(c, "Key")));
            Assert.All(controls, c => Assert.True(Defines(Read(c, "AssemblyName"), Read(c, "ClassName")), Read(c, "ClassName")));
            Assert.All(new[] { "Program.0", "Program.1" }, key =>
            {
                var name = ConfigurationManager.AppSettings[key].Split(',');
                Assert.True(Defines(name[1].Trim(), name[0].Trim()), name[0]);
            });
        }
    }
}
