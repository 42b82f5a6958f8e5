/*
 * Wraps one IBracket as a combo box entry whose caption starts as the bracket's ToString text and
 * can later be replaced. A change to the caption raises a property change notification.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.Input
{
	public class BracketComboBoxItem : AbstractControlViewModel
	{
		private readonly IBracket m_model;
		private string m_caption = string.Empty;

		public BracketComboBoxItem(IBracket bracket)
		{
			m_model = bracket;
			Caption = bracket.ToString();
		}

		public IBracket Model => m_model;

		public string Caption
		{
			get => m_caption;
			set
			{
				// Only a different value is stored and announced, so assigning the same caption
				// again raises no event.
				if (!string.Equals(m_caption, value))
				{
					m_caption = value;
					firePropertyChangedEvent(m_captionArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs m_captionArgs = ((Expression<System.Func<BracketComboBoxItem, object>>)(o => o.Caption)).CreatePropertyChangedArgs();
	}
}
