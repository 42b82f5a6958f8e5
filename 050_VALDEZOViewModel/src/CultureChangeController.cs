/*
 * Runs a supplied callback each time the shared culture-change command reports a change of its
 * CurrentUICulture property. Start registers the handler with the property listener and Stop
 * removes it, both guarded by m_status.
 */
using FentaVan.Extensions;
using VALDEZO.BusinessModel;

using System;
using System.ComponentModel;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel
{
	public sealed class CultureChangeController : VALDEZO.BusinessModel.IBackgroundController
	{
		private const string m_cultureChangeProperty = "CurrentUICulture";

		private readonly PropertyChangedListener<INotifyPropertyChanged> m_listener;
		private bool m_status;
		private readonly Action m_callback;

		public CultureChangeController(Action callback)
		{
			m_callback = callback.ThrowIfNull(nameof(callback));
            m_listener = new PropertyChangedListener<INotifyPropertyChanged>(CommandProvider.cmdCultureChange, true);
		}

		public void Start()
		{
			if (!m_status)
			{
				m_listener.RegisterCallback(m_cultureChangeProperty, OnCultureChanged);
			}
		}

		public void Stop()
		{
			if (!m_status)
			{
				m_listener.DeregisterCallback(m_cultureChangeProperty);
			}
		}

		private void OnCultureChanged(INotifyPropertyChanged sender, PropertyChangedEventArgs args)
		{
			// Sender and arguments are ignored; only the fact of the change is passed on.
			m_callback.Invoke();
		}
	}
}
