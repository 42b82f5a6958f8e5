/*
 * Combo box entry that pairs a typed content value with a display text and a colour name, raising
 * change notifications only when a string really differs, by ordinal comparison.
 */
using System.ComponentModel;
using FentaVan.WPF.Controls;

namespace VALDEZO.ViewModel
{
	public class ComboBoxItemViewModel<T> : AbstractComboBoxItemViewModel
	{
		/// <summary>
		/// One shared args instance per property is reused for every notification, so no allocation
		/// happens per change.
		/// </summary>
		private static readonly PropertyChangedEventArgs m_textArgs = new PropertyChangedEventArgs("Text");
		private static readonly PropertyChangedEventArgs m_foregroundArgs = new PropertyChangedEventArgs("Foreground");

		private string m_text = string.Empty;
		private string m_foreground = string.Empty;

		public T Content
		{
			get
			{
				return (T)base.Content;
			}
			set
			{
				base.Content = value;
			}
		 }

		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				if (!string.Equals(m_text, value))
				{
					m_text = value;
					firePropertyChangedEvent(m_textArgs);
				}
			}
		}

		public string Foreground
		{
			get
			{
				return m_foreground;
			}
			set
			{
				if (!string.Equals(m_foreground, value))
				{
					m_foreground = value;
					firePropertyChangedEvent(m_foregroundArgs);
				}
			}
		}
	}
}
