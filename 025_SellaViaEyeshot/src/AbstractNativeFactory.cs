/*
 * Lets derived factories use the assembly from an injected loader, which is queried again on every
 * property read.
 */
namespace SellaVia.Eyeshot {
public abstract class AbstractNativeFactory
{
	private readonly INativeAssemblyLoader m_assemblyLoader;

	protected AbstractNativeFactory(INativeAssemblyLoader assemblyLoader)
	{
		m_assemblyLoader = assemblyLoader;
	}

	protected System.Reflection.Assembly NativeAssembly
	{
		get { return m_assemblyLoader.NativeAssembly; }
	}
}
}
