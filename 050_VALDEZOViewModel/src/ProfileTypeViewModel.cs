using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
	public class ProfileTypeViewModel : ComboBoxViewModel<ERailProfileType>
	{
		public ProfileTypeViewModel()
		{
		}

		/// <summary>
		/// Maps the enum to localized labels. Both is labelled Smooth, and SerratedFirst gets a
		/// combined label.
		/// </summary>
		protected override string getString(ERailProfileType item)
		{
			switch (item)
			{
				case ERailProfileType.Both:
					return Resources.RailResource.Smooth;
				case ERailProfileType.Serrated:
					return Resources.RailResource.Serrated;
				case ERailProfileType.SerratedFirst:
					return $"{Resources.RailResource.Serrated} + {Resources.RailResource.Smooth}";
				default:
					return base.getString(item);
			}
		}
	}
}
