/*
 * Lets the user add, copy and remove brackets in a bracket collection through three image buttons
 * bound to delegate commands. It also holds a combo selector of bracket items, a bracket type
 * input and a linear distance input. Adding uses NewBracketType and the unit of the distance
 * input. Copy and remove accept either a bracket or a combo item that wraps one. Item captions are
 * 1-based positions in BracketCollection and are recomputed after a removal. While
 * BracketCollection is null, copy and remove are disabled and adding does nothing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using FentaVan.DataModel;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using FentaVan.Windows.ViewModels;
using SellaVia.WPF.Controlls;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Windows.Commands;
using DelegateCommand = FentaVan.WPF.Controls.DelegateCommand;

namespace VALDEZO.ViewModel.Input
{
	public class BracketManageViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel
	{
		/// <summary>
		/// Path to ADD-Image
		/// </summary>
		private const string ADD_IMAGE = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Add.png";

		/// <summary>
		/// Path to COPY-Image
		/// </summary>
		private const string COPY_IMAGE = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Copy.png";

		/// <summary>
		/// Path to REMOVE-Image
		/// </summary>
		private const string REMOVE_IMAGE = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Remove.png";

		private readonly FocusServiceCommandProvider m_focusCommandProvider;
		private CultureInfo m_currentCulture;
		private string m_buttonDescription;
		private readonly ButtonViewModel m_addButton;
		private readonly ButtonViewModel m_copyButton;
		private readonly ButtonViewModel m_removeButton;
		private string m_currentBracketDescription;
		/// <summary>
		/// RemoveExecute walks these items to renumber their captions.
		/// </summary>
		private readonly ModelSelector<BracketComboBoxItem> m_bracketSelector;
		private readonly InputViewModel<HeaderViewModel, ModelSelector<EFixture>> m_bracketType;
		private IBracketCollection m_bracketCollection;
		/// <summary>
		/// AddExecute reads this fixture type when it creates a new bracket.
		/// </summary>
		private EFixture m_newBracketType;
		private InputMeasurementViewModel m_distance;

		/// <inheritdoc />
		public BracketManageViewModel()
		{
			m_focusCommandProvider = new FocusServiceCommandProvider();
			ButtonDescription = BracketResource.Bracket;
			CurrentBracketDescription = BracketResource.CurrentBracket;
			// Only an execute action is passed here, unlike copy and remove. AddExecute does its
			// own null check on BracketCollection.
			m_addButton = new ButtonViewModel
			{
				Content = new ImageSourcePathViewModel {
					Source = ADD_IMAGE,
					Width = 16,
					Height = 16
				},
				Command = new DelegateCommand(AddExecute),
			};
			// The can-execute predicate receives the command parameter, so the view can bind
			// either the bracket model or the selected combo item.
			m_copyButton = new ButtonViewModel
			{
				Content = new ImageSourcePathViewModel {
					Source = COPY_IMAGE,
					Width = 16,
					Height = 16
				},
				Command = new DelegateCommand(param => CopyExecute(param), param => CanCopy(param))
			};
			m_removeButton = new ButtonViewModel
			{
				Content = new ImageSourcePathViewModel {
					Source = REMOVE_IMAGE,
					Width = 16,
					Height = 16
				},
				Command = new DelegateCommand(param => RemoveExecute(param), param => CanRemove(param))
			};
			m_bracketSelector = new ModelSelector<BracketComboBoxItem>();
			m_bracketType = ViewModelFactory.CreateInput(
				() => ViewModelFactory.CreateHeader(BracketResource.TypeOfBracket, "", "", ""), 
				() => new ModelSelector<EFixture>());
			
			// AddExecute later casts Distance.Unit to a linear measurement unit when it adds a
			// bracket.
			Distance = new InputMeasurementViewModel 
			{
				Header = new HeaderViewModel 
				{
					Description = BracketResource.Distance
				},
				Content = new MeasurementViewModel 
				{
					ValueType = ValueTypeOf.Linear
				}
			};
		}

		public CultureInfo CurrentCulture
		{
			get => m_currentCulture;
			set
			{
				if (!Equals(m_currentCulture, value))
				{
					m_currentCulture = value;
					firePropertyChangedEvent(m_currentCultureArgs);
				}
			}
		}

		public string ButtonDescription
		{
			get => m_buttonDescription;
			set
			{
				if (!string.Equals(m_buttonDescription, value))
				{
					m_buttonDescription = value;
					firePropertyChangedEvent(m_buttonDescriptionArgs);
				}
			}
		}

		public ButtonViewModel AddButton => m_addButton;

		public ButtonViewModel CopyButton => m_copyButton;

		public ButtonViewModel RemoveButton
		{
			get => m_removeButton;
		}

		public string CurrentBracketDescription
		{
			get => m_currentBracketDescription;
			set
			{
				if (!string.Equals(m_currentBracketDescription, value))
				{
					m_currentBracketDescription = value;
					firePropertyChangedEvent(m_currentBracketDescriptionArgs);
				}
			}
		}

		public ModelSelector<BracketComboBoxItem> BracketSelector => m_bracketSelector;

		public InputViewModel<HeaderViewModel, ModelSelector<EFixture>> BracketType => m_bracketType;

		/// <summary>
		/// AddExecute reads this property at call time, so a replaced instance is used from then
		/// on.
		/// </summary>
		public InputMeasurementViewModel Distance
		{
			get => m_distance;
			set
			{
				if (m_distance != value)
				{
					m_distance = value;
					firePropertyChangedEvent(m_distanceArgs);
				}
			}
		}

		/// <summary>
		/// Create reads this property without a null check, so it must be set before the converter
		/// builds any items.
		/// </summary>
		public IBracketCollection BracketCollection
		{
			get => m_bracketCollection;
			set
			{
				if (m_bracketCollection != value)
				{
					m_bracketCollection = value;
					firePropertyChangedEvent(m_bracketCollectionArgs);
				}
			}
		}

		public EFixture NewBracketType
		{
			get => m_newBracketType;
			set
			{
				if (!Equals(m_newBracketType, value))
				{
					m_newBracketType = value;
					firePropertyChangedEvent(m_newBracketTypeArgs);
				}
			}
		}

		public FocusServiceCommandProvider FocusCommandProvider => m_focusCommandProvider;

		/// <summary>
		/// Returns null for a null source. Otherwise it gives the collection factory Create, which
		/// makes one item per bracket, and Equals, which matches an item to a bracket.
		/// </summary>
		public ObservableViewModelCollection<BracketComboBoxItem, IBracket> ConvertBracketCollectionToBracketViewModelCollection(IElementCollection<IBracket> bracketSource)
		{
			if (bracketSource is null)
			{
				return null;
			}

			IElementCollection<IBracket> source = bracketSource;
			var factory = new ObservableViewModelCollectionFactory<BracketComboBoxItem, IBracket>(Create, Equals);
			return new ObservableViewModelCollection<BracketComboBoxItem, IBracket>(source, factory);
		}

		/// <summary>
		/// The initializer overwrites the ToString caption set by the constructor with the 1-based
		/// position. For example, a bracket at index 2 is shown as "3".
		/// </summary>
		private BracketComboBoxItem Create(IBracket bracket)
		{
			return new BracketComboBoxItem(bracket) {
				Caption = (BracketCollection.IndexOf(bracket) + 1).ToString()
			};
		}

		/// <summary>
		/// This compares references rather than values, so a bracket and its clone map to different
		/// items.
		/// </summary>
		private bool Equals(IBracket bracket, BracketComboBoxItem bracketViewModel)
		{
			return bracketViewModel.Model == bracket;
		}

		private void AddExecute(object parameter)
		{
			if (BracketCollection != null)
			{
				// The new bracket gets the chosen fixture type and the unit of the distance input.
				BracketCollection.AddNew(NewBracketType, (SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear>)Distance.Unit);
			}
		}

		private bool CanCopy(object parameter)
		{
			// Copying is disabled when there is no collection, when the parameter is null, or when
			// the parameter is neither a bracket nor a combo item.
			return BracketCollection != null && parameter != null && (typeof(IBracket).IsAssignableFrom(parameter.GetType())
				|| typeof(BracketComboBoxItem).IsAssignableFrom(parameter.GetType()));
		}

		private void CopyExecute(object parameter)
		{

			if (BracketCollection != null && parameter != null)
			{
				IBracket bracket = null; 
				// IBracket is tested first. A parameter that matches neither type leaves bracket
				// null, and nothing is copied.
				if (typeof(IBracket).IsAssignableFrom(parameter.GetType()))
				{
					bracket = (IBracket)parameter;
				}
				else if (typeof(BracketComboBoxItem).IsAssignableFrom(parameter.GetType()))
				{
					bracket = ((BracketComboBoxItem)parameter).Model;
				}

				if (bracket != null)
				{
					// The original stays in place, and the clone returned by Clone is added as a
					// separate bracket.
					var clone = bracket.Clone();
					BracketCollection.Add(clone);
				}
			}

		}

		private bool CanRemove(object parameter)
		{
			return BracketCollection != null && parameter != null && (typeof(IBracket).IsAssignableFrom(parameter.GetType())
				|| typeof(BracketComboBoxItem).IsAssignableFrom(parameter.GetType()));
		}

		private void RemoveExecute(object parameter)
		{
			if (BracketCollection != null && parameter != null)
			{
				IBracket bracket = null; 
				// The same two-way parameter resolution as CopyExecute is used, so both commands
				// accept the same parameter types.
				if (typeof(IBracket).IsAssignableFrom(parameter.GetType()))
				{
					bracket = (IBracket)parameter;
				}
				else if (typeof(BracketComboBoxItem).IsAssignableFrom(parameter.GetType()))
				{
					bracket = ((BracketComboBoxItem)parameter).Model;
				}

				if (bracket != null)
				{
					// Removing a bracket shifts the later ones down, so every item caption is
					// recomputed from its new index. After the first of three brackets is removed,
					// the remaining captions change from "2" and "3" to "1" and "2".
					BracketCollection.Remove(bracket);
					foreach (var bracketModel in BracketSelector.Items)
					{
						bracketModel.Caption = (BracketCollection.IndexOf(bracketModel.Model) + 1).ToString();
					}
				}
			}
		}

		#region Private fields

		/// <summary>
		/// These argument objects are built once per type from property expressions and are reused
		/// on every notification.
		/// </summary>
		private static readonly PropertyChangedEventArgs m_currentCultureArgs = ((Expression<Func<BracketManageViewModel, object>>)(o => o.CurrentCulture)).CreatePropertyChangedArgs();
		private static readonly PropertyChangedEventArgs m_buttonDescriptionArgs = ((Expression<Func<BracketManageViewModel, object>>)(o => o.ButtonDescription)).CreatePropertyChangedArgs();
		private static readonly PropertyChangedEventArgs m_currentBracketDescriptionArgs = ((Expression<Func<BracketManageViewModel, object>>)(o => o.CurrentBracketDescription)).CreatePropertyChangedArgs();
		private static readonly PropertyChangedEventArgs m_bracketCollectionArgs = ((Expression<Func<BracketManageViewModel, object>>)(o => o.BracketCollection)).CreatePropertyChangedArgs();
		private static readonly PropertyChangedEventArgs m_newBracketTypeArgs = ((Expression<Func<BracketManageViewModel, object>>)(o => o.NewBracketType)).CreatePropertyChangedArgs();
		private static readonly PropertyChangedEventArgs m_distanceArgs = ((Expression<Func<BracketManageViewModel, object>>)(o => o.Distance)).CreatePropertyChangedArgs();

		#endregion

	}
}
