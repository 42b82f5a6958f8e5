using SellaVia.Eyeshot;

namespace VALDEZO.Windows.Controls.Graphic3D.New
{
    /// <summary>
    /// The Eyeshot translator factories of the WPF control. All share one loader, so the native
    /// Eyeshot assembly is loaded once, on first use.
    /// </summary>
    internal static class NativeEyeshotFactories
    {
        private const int EyeshotVersion = 20;

        private static readonly INativeAssemblyLoader m_assemblyLoader = new NativeAssemblyLoader(Technology.Wpf, EyeshotVersion);

        public static IReadAutodeskFactory ReadAutoDesk { get; } = new ReadAutodeskFactory(m_assemblyLoader);

        public static IWriteAutodeskFactory WriteAutoDesk { get; } = new WriteAutodeskFactory(m_assemblyLoader);

        public static IWritePdfFactory WritePdf { get; } = new WritePdfFactory(m_assemblyLoader);
    }
}
