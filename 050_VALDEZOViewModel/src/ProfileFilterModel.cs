/*
 * Holds the inputs of a rail profile filter: profile type, hot and cold rolling flags with their
 * images, material and a preselection view of profiles. Each input is a described-content wrapper
 * whose Description comes from localized resources, while a controller observes the wrappers'
 * Input values. Each property setter notifies only when a different instance is assigned, so a
 * replaced wrapper reaches listeners but changes inside a wrapper do not raise this model's
 * events.
 */
using System.ComponentModel;
using VALDEZO.Project.Rail;
using VALDEZO.ViewModel.Rail;

namespace VALDEZO.ViewModel
{
	public class ProfileFilterModel : FentaVan.WPF.Controls.AbstractViewModel
	{
		public ProfileFilterModel()
		{
			// The profile type selector starts hidden and without an Input assigned here, so
			// RefreshLanguage must skip its combo box refresh until one exists.
			ProfileType = new DescribableContentViewModel<ProfileTypeViewModel> { IsVisible = false };

			// Both flags start as false, so code that casts Input to bool gets a value before any
			// user choice.
			IsHotProfile = new DescribableContentViewModel { Input = false };

			IsColdProfile = new DescribableContentViewModel { Input = false };

			HotProfileImage = new ImageSourceViewModel();

			ColdProfileImage = new ImageSourceViewModel();

			// Material and ProfileSelection are created without an Input set here; the combo box
			// and the collection view are assigned later by other code.
			Material = new DescribableContentViewModel<MaterialViewModel>();

			ProfileSelection = new DescribableContentViewModel<ICollectionView>();

			// Must run after all wrappers exist, because it writes a Description on each of them.
			RefreshLanguage();
		}

		public DescribableContentViewModel<ProfileTypeViewModel> ProfileType 
		{
			get { return m_profileType ; } 
			set 
			{ 
				// Reference comparison: assigning the same wrapper again raises nothing.
				if (m_profileType != value) 
				{ 
					m_profileType = value; 
					firePropertyChangedEvent(m_profileTypeArgs); 
				} 
			} 
		}

		public DescribableContentViewModel IsHotProfile
		{
			get { return m_isHotProfile; }
			set
			{
				if (m_isHotProfile != value)
				{
					m_isHotProfile = value;
					firePropertyChangedEvent(m_isHotProfileArgs);
				}
			}
		}

		public DescribableContentViewModel IsColdProfile
		{
			get { return m_isColdProfile; }
			set
			{
				if (m_isColdProfile != value)
				{
					m_isColdProfile = value;
					firePropertyChangedEvent(m_isColdProfileArgs);
				}
			}
		}

		public ImageSourceViewModel HotProfileImage
		{
			get { return m_hotProfileImage; }
			set
			{
				if (m_hotProfileImage != value)
				{
					m_hotProfileImage = value;
					firePropertyChangedEvent(m_hotProfileImageArgs);
				}
			}
		}

		public ImageSourceViewModel ColdProfileImage
		{
			get { return m_coldProfileImage; }
			set
			{
				if (m_coldProfileImage != value)
				{
					m_coldProfileImage = value;
					firePropertyChangedEvent(m_coldProfileImageArgs);
				}
			}
		}

		public DescribableContentViewModel<MaterialViewModel> Material
		{
			get { return m_material; }
			set
			{
				if (m_material != value)
				{
					m_material = value;
					firePropertyChangedEvent(m_materialArgs);
				}
			}
		}

		public DescribableContentViewModel<ICollectionView> ProfileSelection
		{
			get { return m_profileSelection; }
			set
			{
				if(m_profileSelection != value)
				{
					m_profileSelection= value;
					firePropertyChangedEvent(m_profileSelectionArgs);
				}
			}
		}

		/// <summary>
		/// Reapplies resource texts after a culture switch; nested combo boxes also refresh their
		/// item texts, while the image view models and the profile collection view are left as they
		/// are.
		/// </summary>
		internal void RefreshLanguage()
		{
			ProfileType.Description = Resources.RailResource.ChannelProfileDescription;
			if (ProfileType.Input != null)
			{
				ProfileType.Input.RefreshLanguage();
			}

			IsHotProfile.Description = Resources.RailResource.HotProfile;
			IsColdProfile.Description = Resources.RailResource.ColdProfile;

			Material.Description = Resources.RailResource.Material;
			if (Material.Input != null)
			{
				Material.Input.RefreshLanguage();
			}

			ProfileSelection.Description = Resources.RailResource.PreselectionOfChannelProfile;
		}

		DescribableContentViewModel<ProfileTypeViewModel> m_profileType;
		DescribableContentViewModel m_isHotProfile;
		DescribableContentViewModel m_isColdProfile;
		ImageSourceViewModel m_hotProfileImage;
		ImageSourceViewModel m_coldProfileImage;
		DescribableContentViewModel<MaterialViewModel> m_material;
		DescribableContentViewModel<ICollectionView> m_profileSelection;

		/// <summary>
		/// One shared args instance per property avoids allocating on each notification.
		/// </summary>
		static readonly PropertyChangedEventArgs m_profileTypeArgs = new PropertyChangedEventArgs("ProfileType");
		static readonly PropertyChangedEventArgs m_isHotProfileArgs = new PropertyChangedEventArgs("IsHotProfile");
		static readonly PropertyChangedEventArgs m_isColdProfileArgs = new PropertyChangedEventArgs("IsColdProfile");
		static readonly PropertyChangedEventArgs m_hotProfileImageArgs = new PropertyChangedEventArgs("HotProfileImage");
		static readonly PropertyChangedEventArgs m_coldProfileImageArgs = new PropertyChangedEventArgs("ColdProfileImage");
		static readonly PropertyChangedEventArgs m_materialArgs = new PropertyChangedEventArgs("Material");
		static readonly PropertyChangedEventArgs m_profileSelectionArgs = new PropertyChangedEventArgs("ProfileSelection");
	}
}
