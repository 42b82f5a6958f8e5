/*
 * Exposes a CommandBindingCollection through a single read-only property.
 */
using System.Windows.Input;

namespace FentaVan.WPF.Controls
{
	public interface ICommandBindingsProvider
	{
        CommandBindingCollection CommandBindings { get; }
	}
}
