/*
 * Pairs a header text with a bracket load list for display as one labelled section. The
 * constructor fills the header from a resource string and the content with a new, empty list. Each
 * setter notifies only when the stored value actually changes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using VALDEZO.ViewModel.Loads;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Input
{
	public class BracketLoadsViewModel : AbstractControlViewModel
	{
		private string m_header;
		private BracketLoadListViewModel m_content;

		public BracketLoadsViewModel()
		{
			Header = LoadResource.LoadsHeader;
			Content = new BracketLoadListViewModel();
		}

		public string Header
		{
			get => m_header;
			set
			{
				if (!string.Equals(m_header, value))
				{
					m_header = value;
					firePropertyChangedEvent(m_headerArgs);
				}
			}
		}

		public BracketLoadListViewModel Content
		{
			get => m_content;
			set
			{
				// This is a reference comparison, so assigning the same list instance raises
				// nothing, while any other instance raises a notification even if its contents are
				// equal.
				if (m_content != value)
				{
					m_content = value;
					firePropertyChangedEvent(m_contentArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs m_headerArgs = ((Expression<Func<BracketLoadsViewModel, object>>)(o => o.Header)).CreatePropertyChangedArgs();
		private static readonly PropertyChangedEventArgs m_contentArgs = ((Expression<Func<BracketLoadsViewModel, object>>)(o => o.Content)).CreatePropertyChangedArgs();
	}
}
