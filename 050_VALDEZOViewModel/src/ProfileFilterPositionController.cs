/*
 * Copies the profile filter's user choices onto the rail data of the target position. Around a
 * model swap, OnModelChanging detaches and OnModelChanged attaches weak listeners for each
 * wrapper's Input property and for the current-item events of the combo box views and the profile
 * collection view. ReceiveWeakEvent routes those events to handlers that write profile type,
 * rolled-type bits, material and profile name into Target.Rail. When the target changes,
 * SaveModelToTarget copies the whole filter at once. OnSourceChanged is empty, so changes to the
 * model's own properties have no effect here.
 */
using System;
using VALDEZO.Project.Rail;
using VALDEZO.ViewModel.Rail;

namespace VALDEZO.ViewModel
{
	public sealed class ProfileFilterPositionController : VALDEZO.BusinessModel.Synchronisation.AbstractModelPropertySynchronisationController<ProfileFilterModel, VALDEZO.Contracts.IPosition>
	{
		public ProfileFilterPositionController(VALDEZO.BusinessModel.Synchronisation.AbstractModelProvider<ProfileFilterModel> sourceProvider, VALDEZO.BusinessModel.Synchronisation.AbstractModelProvider<VALDEZO.Contracts.IPosition> targetProvider)
			: base(sourceProvider, targetProvider)
		{ }

		/// <summary>
		/// Detaches from the outgoing model before the base class replaces it, using the Input
		/// objects the model holds at this moment.
		/// </summary>
		protected override void OnModelChanging()
		{
			if (this.Model != null)
			{
				System.ComponentModel.PropertyChangedEventManager.RemoveListener(this.Model.IsHotProfile, this, "Input");
				System.ComponentModel.PropertyChangedEventManager.RemoveListener(this.Model.IsColdProfile, this, "Input");

				System.ComponentModel.PropertyChangedEventManager.RemoveListener(this.Model.ProfileType, this, "Input");
				if (this.Model.ProfileType.Input != null)
				{
					System.ComponentModel.CurrentChangedEventManager.RemoveListener(
						this.Model.ProfileType.Input.View,
						this);
				}

				System.ComponentModel.PropertyChangedEventManager.RemoveListener(this.Model.Material, this, "Input");
				if (this.Model.Material.Input != null)
				{
					// The material combo box is also watched for a replaced View, because a combo
					// box view model assigns a new view whenever it rebuilds its items.
					System.ComponentModel.PropertyChangedEventManager.RemoveListener(this.Model.Material.Input, this, "View");
					if (this.Model.Material.Input.View != null)
					{
						System.ComponentModel.CurrentChangedEventManager.RemoveListener(
							this.Model.Material.Input.View,
							this);
					}
				}
			}

			base.OnModelChanging();
		}

		protected override void OnModelChanged()
		{
			if (this.Model != null)
			{
				System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.ProfileType, this, "Input");
				if (this.Model.ProfileType.Input != null)
				{
					System.ComponentModel.CurrentChangedEventManager.AddListener(
						this.Model.ProfileType.Input.View,
						this);
				}

				System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.IsHotProfile, this, "Input");
				System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.IsColdProfile, this, "Input");

				System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.Material, this, "Input");
				if (this.Model.Material.Input != null)
				{
					System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.Material.Input, this, "View");
					if (this.Model.Material.Input.View != null)
					{
						System.ComponentModel.CurrentChangedEventManager.AddListener(
							this.Model.Material.Input.View,
							this);
					}
				}

                // ProfileSelection's Input is itself a collection view, so its current-item event
                // is subscribed directly.
                System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.ProfileSelection, this, "Input");
                if (this.Model.ProfileSelection.Input != null)
                {
                    System.ComponentModel.CurrentChangedEventManager.AddListener(
                       this.Model.ProfileSelection.Input,
                       this);
                }
            }

			base.OnModelChanged();
		}

		protected override void OnTargetChanged()
		{
			// Writes the whole filter before the base class reacts, so a newly attached position
			// reflects the current choices at once.
			SaveModelToTarget();

			base.OnTargetChanged();
		}

		protected override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Property events come from the wrappers (Input replaced), from the material combo box
			// (View replaced) or from the flags; current-changed events come from the views.
			if (typeof(System.ComponentModel.PropertyChangedEventManager).IsAssignableFrom(managerType))
			{
				var args = e as System.ComponentModel.PropertyChangedEventArgs;
				// A replaced profile type combo box gets its view subscribed and its current item
				// written straight away, so the target matches without waiting for a selection
				// move.
				if (this.Model.ProfileType == sender)
				{
					if (this.Model.ProfileType.Input != null)
					{
						System.ComponentModel.CurrentChangedEventManager.AddListener(
							this.Model.ProfileType.Input.View,
							this);
						OnProfileTypeChanged(this.Model.ProfileType.Input.View, e);
					}
					return true;
				}

				if (this.Model.IsHotProfile == sender)
				{
					OnIsHotProfileChanged(this.Model.IsHotProfile, args);
					return true;
				}

				if (this.Model.IsColdProfile == sender)
				{
					OnIsColdProfileChanged(this.Model.IsColdProfile, args);
					return true;
				}

				if (this.Model.Material == sender)
				{
					if (this.Model.Material.Input != null)
					{
						System.ComponentModel.PropertyChangedEventManager.AddListener(this.Model.Material.Input, this, "View");
						if (this.Model.Material.Input.View != null)
						{
							System.ComponentModel.CurrentChangedEventManager.AddListener(
								this.Model.Material.Input.View,
								this);
						}
					}

					return true;
				}

				// The material combo box got a new view: it is only subscribed here, and the
				// target is updated once its current item moves.
				if (this.Model.Material.Input == sender)
				{
					if (this.Model.Material.Input.View != null)
					{
						System.ComponentModel.CurrentChangedEventManager.AddListener(
							this.Model.Material.Input.View,
							this);
					}

					return true;
				}

                if (this.Model.ProfileSelection == sender)
                {
                    if (this.Model.ProfileSelection.Input != null)
                    {
                        System.ComponentModel.CurrentChangedEventManager.AddListener(
                            this.Model.ProfileSelection.Input,
                            this);
                    }

                    OnProfileSelectionChanged(this.Model.ProfileSelection.Input, e);
                    return true;
                }

                // Events from a MaterialViewModel that matched no branch above are traced with
                // both hash codes and reported as handled.
                if (sender is MaterialViewModel)
				{
					System.Diagnostics.Trace.WriteLine("Recieved PropertyChangedEvent \"" + args.PropertyName + "\" from a Rail.MaterialViewModel in " + this.GetType().FullName + ".");
					System.Diagnostics.Trace.WriteLine(string.Format("Sender was not expected: sender hashcode = {0} expected hashcode = {1}", sender.GetHashCode(), this.Model.Material.Input.GetHashCode()));
					return true;
				}
			}
			else if (typeof(System.ComponentModel.CurrentChangedEventManager).IsAssignableFrom(managerType))
			{
				// Input is checked for null first because a wrapper may not hold a combo box yet.
				if (this.Model.ProfileType.Input != null && this.Model.ProfileType.Input.View == sender)
				{
					OnProfileTypeChanged(this.Model.ProfileType.Input.View, e);
					return true;
				}

				if (this.Model.Material.Input != null && this.Model.Material.Input.View == sender)
				{
					OnMaterialChanged(this.Model.Material.Input.View, e);
					return true;
				}

                if (this.Model.ProfileSelection.Input == sender)
                {
                    OnProfileSelectionChanged(this.Model.ProfileSelection.Input, e);
                    return true;
                }
            }

			// Events matched by no branch go to the base class.
			return base.ReceiveWeakEvent(managerType, sender, e);
		}

		protected override void OnSourceChanged(ProfileFilterModel sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
		}

		void OnProfileTypeChanged(System.ComponentModel.ICollectionView sender, EventArgs args)
		{
			if (sender.CurrentItem != null)
			{
				// The current item is a wrapper whose Content holds the enum value; with no
				// current item the target is left unchanged.
				this.Target.Rail.RailProfileType = ((ComboBoxItemViewModel<VALDEZO.Contracts.ERailProfileType>)sender.CurrentItem).Content;
			}
		}

		void OnIsHotProfileChanged(DescribableContentViewModel sender, EventArgs args)
		{
			// Only the Hot bit of RolledType is changed; the other bits are kept as they are.
			this.Target.Rail.RolledType = (VALDEZO.Contracts.ERolledType)setBit((int)this.Target.Rail.RolledType, (int)VALDEZO.Contracts.ERolledType.Hot, (bool)sender.Input);
		}

		void OnIsColdProfileChanged(DescribableContentViewModel sender, EventArgs args)
		{
			this.Target.Rail.RolledType = (VALDEZO.Contracts.ERolledType)setBit((int)this.Target.Rail.RolledType, (int)VALDEZO.Contracts.ERolledType.Cold, (bool)sender.Input);
		}

		void OnMaterialChanged(System.ComponentModel.ICollectionView sender, EventArgs args)
		{
			if (sender.CurrentItem != null)
			{
				this.Target.Rail.Material = ((ComboBoxItemViewModel<VALDEZO.Contracts.ERailMaterial>)sender.CurrentItem).Content;
			}
		}

		void OnProfileSelectionChanged(System.ComponentModel.ICollectionView sender, EventArgs args)
		{
			// No current profile writes an empty profile name into the target.
			var currentProfile = (VALDEZO.Contracts.IRailProfile)sender.CurrentItem;
            this.Target.Rail.Profil = currentProfile is null ? string.Empty : currentProfile.Name;
		}

		/// <summary>
		/// Runs every handler with EventArgs.Empty to copy the whole filter state; nothing happens
		/// while either the target or the model is missing.
		/// </summary>
		void SaveModelToTarget()
		{
			if (this.Target != null
				&& this.Model != null)
			{
				if (this.Model.ProfileType.Input != null)
				{
					OnProfileTypeChanged(this.Model.ProfileType.Input.View, EventArgs.Empty);
				}
				OnIsHotProfileChanged(this.Model.IsHotProfile, EventArgs.Empty);
				OnIsColdProfileChanged(this.Model.IsColdProfile, EventArgs.Empty);
				if (this.Model.Material.Input != null)
				{
					OnMaterialChanged(this.Model.Material.Input.View, EventArgs.Empty);
				}
				if (this.Model.ProfileSelection.Input != null)
				{
					OnProfileSelectionChanged(this.Model.ProfileSelection.Input, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Example: value 6 with bit 2 and set false gives 6 &amp; ~2 = 4; value 4 with bit 1 and
		/// set true gives 5.
		/// </summary>
		int setBit(int value, int bit, bool set)
		{
			if (set)
			{
				value |= bit;
			}
			else
			{
				value &= ~bit;
			}

			return value;
		}
	}
}
