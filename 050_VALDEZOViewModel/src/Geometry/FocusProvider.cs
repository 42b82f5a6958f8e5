/*
 * Turns focus events from the geometry inputs into calls on the focus service, tagging each call
 * with the current position's geometry and the name passed as the command parameter. Both services
 * are looked up once in the constructor, which throws ArgumentException if the provider lacks
 * either, so the commands can use them without null checks.
 */
using System;
using System.Windows.Input;
using FentaVan.Extensions;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel.Geometry
{
    public class FocusProvider : IFocusableCommandProvider
    {
        private readonly IServiceProvider m_provider;
        private readonly VALDEZO.Contracts.IFocusService m_focusService;
        private readonly BusinessModel.Synchronisation.PositionProvider m_positionProvider;
        private readonly ICommand m_gotFocusCommand;
        private readonly ICommand m_lostFocusCommand;

        public FocusProvider(IServiceProvider provider)
        {
            m_provider = provider.ThrowIfNull(nameof(provider));
            m_focusService = provider.GetService<VALDEZO.Contracts.IFocusService>();
            if (m_focusService == null)
                throw new ArgumentException();
            m_positionProvider = provider.GetService<BusinessModel.Synchronisation.PositionProvider>();
            if (m_positionProvider == null)
                throw new ArgumentException();
            m_gotFocusCommand = new ActionCommand(executeGotFocus);
            m_lostFocusCommand = new ActionCommand(executeLostFocus);
        }

        public ICommand GotFocusCommand => m_gotFocusCommand;

        public ICommand LostFocusCommand => m_lostFocusCommand;

        private void executeGotFocus(object parameter)
        {
            // Model.Geometry is read when the command runs, not cached, so a position-model change
            // after construction is picked up; the parameter's string form names the field.
            m_focusService.Focus(m_positionProvider.Model.Geometry, parameter.ToString());
        }

        private void executeLostFocus(object parameter)
        {
            m_focusService.UnFocus(m_positionProvider.Model.Geometry, parameter.ToString());
        }
    }
}
