/*
 * Yes/no combo box whose entries read as in stock for true and manual for false, in the current
 * language.
 */
namespace VALDEZO.ViewModel
{
	public class RailLengthOptionViewModel : ComboBoxViewModel<bool>
	{
		public RailLengthOptionViewModel()
		{
		}

		protected override string getString(bool item)
		{
			return item ? Resources.RailResource.InStock : Resources.RailResource.Manual;
		}
	}
}
