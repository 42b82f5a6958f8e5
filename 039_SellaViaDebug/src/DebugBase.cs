using System.Windows.Forms;

namespace SellaVia.Debug
{
	/// <summary>
	/// Base form of the debug windows (trace list, unit monitor).
	/// </summary>
	public class DebugBase : Form
	{
	}
}
