using System.Reflection;

namespace SellaVia.Eyeshot
{
    /// <summary>
    /// Gives the native Eyeshot control assembly, loaded once, that the factories create their
    /// translators from.
    /// </summary>
    public interface INativeAssemblyLoader
    {
        Assembly NativeAssembly { get; }
    }
}
