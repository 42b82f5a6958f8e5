using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
	public class ProfileTypeViewModel : ComboBoxViewModel<ERailProfileType>
	{
		public ProfileTypeViewModel()
		{
		}

		/// <summary>
		/// Maps the enum to localized labels; Toothed is labelled Serrated.
		/// </summary>
		protected override string getString(ERailProfileType item)
		{
			switch (item)
			{
				case ERailProfileType.Smooth:
					return Resources.RailResource.Smooth;
				case ERailProfileType.Toothed:
					return Resources.RailResource.Serrated;
				default:
					return base.getString(item);
			}
		}
	}
}
