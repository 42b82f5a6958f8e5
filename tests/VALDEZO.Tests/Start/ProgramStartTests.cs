using System.Configuration;
using System.IO;
using System.Reflection;
using SellaVia.Kernel;
using Xunit;

namespace VALDEZO.Tests.Start
{
    /// <summary>
    /// The start (016 Program.Main) hands its program number to ObjectFactory, which creates the
    /// program that the App.config names for it.
    /// </summary>
    public class ProgramStartTests
    {
        [Fact]
        public void Start_creates_the_program_that_the_app_config_names_for_its_number()
        {
            // The batch program (1) is named as VALDEZO.Batch.Program in VALDEZO.Batch; the kernel
            // creates it, and it stops at its WPF base class (System.Windows.Application), which
            // does not run here.
            var ex = Assert.Throws<FileNotFoundException>(() => ObjectFactory.RunApp(new string[0], 1));
            Assert.Contains("PresentationFramework", ex.Message);
        }

        [Fact]
        public void Start_finds_the_title_and_description_that_the_splash_and_window_read()
        {
            // SplashScreenWindow and MainWindow.SetWindowText take element 0 of each from the
            // program (the entry assembly).
            var program = Assembly.Load("VALDEZO");
            Assert.Equal("VALDEZO", ((AssemblyTitleAttribute)program.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title);
            Assert.NotEmpty(((AssemblyDescriptionAttribute)program.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description);
        }

        [Fact]
        public void Start_refuses_a_program_number_that_the_config_does_not_name()
        {
            Assert.Throws<ConfigurationErrorsException>(() => ObjectFactory.RunApp(new string[0], 7));
        }
    }
}
