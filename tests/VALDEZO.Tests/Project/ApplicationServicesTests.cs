/*
 * Reads a "Services" XML section through the services assembly's own section handler, builds
 * registries of a chosen runtime level, and loads each read reference into them, all by reflection
 * on non-public members. The tests check which attributes the reader keeps or defaults and what it
 * refuses. They also check which references a registry of a given level loads, and that a service
 * can be removed and added again by its type.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Reflection;
using System.Xml;
using VALDEZO.Contracts;
using VALDEZO.Services;
using Xunit;
using MB = SellaVia.Common;

namespace VALDEZO.Tests.Project
{
    /// <summary>
    /// The service registry of 062 as the program fills it from the "Services" section. The shared
    /// instance first reads ProgramProperties.ProgramMode (WPF: Keyboard), so these tests build a
    /// registry of a given runtime level and load the section's references into it.
    /// </summary>
    public class ApplicationServicesTests
    {
        private static readonly Assembly Services = typeof(ApplicationServices).Assembly;

        private static IList ReadSection(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            // The handler type is not public, so it is created by name. Create is given the
            // section's root element and returns the list of references read from it.
            var handler = (IConfigurationSectionHandler)Activator.CreateInstance(Services.GetType("VALDEZO.Services.ServicesConfigHandler"), true);
            return (IList)handler.Create(null, null, document.DocumentElement);
        }

        private static object Get(object reference, string property)
        {
            // A reference's properties are non-public, so they are read by name through
            // reflection.
            return reference.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reference);
        }

        private static ApplicationServices NewRuntime(int level)
        {
            // The level goes to the registry's non-public constructor. This leaves the shared
            // instance, and the ProgramMode read it makes, untouched.
            return (ApplicationServices)Activator.CreateInstance(typeof(ApplicationServices), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { level }, null);
        }

        private static void Load(ApplicationServices services, object reference)
        {
            // LoadService is found by the reference's type together with a string out parameter.
            // That argument is passed as null, and whatever the call writes back to it is ignored.
            MethodInfo load = typeof(ApplicationServices).GetMethod("LoadService", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { reference.GetType(), typeof(string).MakeByRefType() }, null);
            load.Invoke(services, new object[] { reference, null });
        }

        /// <summary>
        /// Three service elements: the first has an id and batch false, the second has no batch and
        /// maxRunTimeLevel 1, and the third has a level that is not a number. The XML comment is
        /// not read as a service.
        /// </summary>
        private const string Section =
            "<Services>" +
            "<!-- design codes -->" +
            "<service id='dc' type='VALDEZO.Contracts.IDesignCodeService' assembly='VALDEZO.Services' implementationType='VALDEZO.Services.DesignCodeServiceFactory' batch='false' />" +
            "<service type='VALDEZO.Contracts.IFocusService' assembly='VALDEZO.Services' implementationType='VALDEZO.Services.FocusServiceFactory' maxRunTimeLevel='1' />" +
            "<service type='VALDEZO.Contracts.IValueService' assembly='VALDEZO.Services' implementationType='VALDEZO.Services.ValueService' maxRunTimeLevel='x' />" +
            "</Services>";

        [Fact]
        public void ServicesSection_ReadsEachServiceInOrder_WithDefaultsAndWithoutComments()
        {
            IList references = ReadSection(Section);

            Assert.Equal(3, references.Count);
            Assert.Equal("VALDEZO.Services.DesignCodeServiceFactory", Get(references[0], "ImplementationTypename"));
            Assert.Equal(false, Get(references[0], "Batch"));
            Assert.Equal(0, Get(references[0], "MaximalRuntimeLevel"));
            // A service with no batch attribute reads as batch true.
            Assert.Equal(true, Get(references[1], "Batch"));
            Assert.Equal(1, Get(references[1], "MaximalRuntimeLevel"));
            // An unreadable level counts as 0.
            Assert.Equal(0, Get(references[2], "MaximalRuntimeLevel"));

            // An element other than service is refused with ApplicationException. A batch value
            // that is not a boolean gives FormatException.
            Assert.Throws<ApplicationException>(() => ReadSection("<Services><plugin type='a' assembly='b' implementationType='c' /></Services>"));
            Assert.Throws<FormatException>(() => ReadSection("<Services><service batch='yes' type='a' assembly='b' implementationType='c' /></Services>"));
        }

        [Fact]
        public void LoadingServices_CreatesEachThroughItsFactory_ByRuntimeLevel()
        {
            IList references = ReadSection(Section);

            ApplicationServices baseRuntime = NewRuntime(0);
            foreach (object reference in references)
                Load(baseRuntime, reference);

            Assert.NotNull(baseRuntime.GetService<IDesignCodeService>());
            Assert.NotNull(baseRuntime.GetService<IFocusService>());
            // A type that is no IServiceFactory is left out.
            Assert.Null(baseRuntime.GetService<IValueService>());
            // The generic GetService and the registry interface's GetService(Type) return the same
            // instance.
            Assert.Same(baseRuntime.GetService<IDesignCodeService>(),
                ((MB.IApplicationServices)baseRuntime).GetService(typeof(IDesignCodeService)));

            // A second runtime loads only the references allowed up to its level.
            ApplicationServices secondRuntime = NewRuntime(1);
            foreach (object reference in references)
                Load(secondRuntime, reference);

            // At level 1, the design code service, whose maximal level is 0, is not loaded, while
            // the focus service with maximal level 1 is.
            Assert.Null(secondRuntime.GetService<IDesignCodeService>());
            Assert.NotNull(secondRuntime.GetService<IFocusService>());
            // A runtime of level 1 refuses to create a further runtime.
            Assert.Throws<InvalidOperationException>(() => secondRuntime.CreateNewRuntime());
        }

        [Fact]
        public void RemovingAndAddingAService_ByItsType()
        {
            ApplicationServices services = NewRuntime(0);
            Load(services, ReadSection(Section)[0]);
            var registry = (MB.IApplicationServices)services;
            IDesignCodeService loaded = services.GetService<IDesignCodeService>();

            // The service is removed by the concrete type of the loaded instance, not by its
            // interface.
            registry.RemoveService(loaded.GetType());
            Assert.Null(services.GetService<IDesignCodeService>());

            // A service made directly through its factory is added and then returned as that same
            // instance.
            var added = (MB.IService)new DesignCodeServiceFactory().CreateService();
            registry.AddService(added);
            Assert.Same(added, services.GetService<IDesignCodeService>());
        }
    }
}
