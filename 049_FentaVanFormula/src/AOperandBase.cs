/*
 * Lets formula operand classes notify data-binding listeners of property changes through protected
 * helpers that raise PropertyChanged.
 */
using System.ComponentModel;

namespace FentaVan.Formula
{
	public abstract class AOperandBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void firePropertyChanged( string propertyName )
		{
			firePropertyChanged( new PropertyChangedEventArgs( propertyName ) );
		}

		protected void firePropertyChanged( PropertyChangedEventArgs args )
		{
			// Copying the handler to a local first means a subscriber leaving after the null check
			// cannot cause a null call.
			PropertyChangedEventHandler handler = PropertyChanged;
			if( handler != null )
			{
				handler(this, args);
			}
		}
	}
}
