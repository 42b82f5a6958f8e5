using System;
using System.ComponentModel;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers
{
    /// <summary>
    /// Calls an action with the target and the new value each time the option's Value changes.
    /// The target is held weakly, so the long-lived option does not keep it alive; the target keeps
    /// the handler for as long as it lives. Once the target is gone the handler unsubscribes.
    /// </summary>
    public class OptionChangedHandler<TTarget, TValue> where TTarget : class
    {
        private readonly IOption<TValue> m_option;
        private readonly WeakReference<TTarget> m_target;
        private readonly Action<TTarget, TValue> m_action;

        public OptionChangedHandler(IOption<TValue> option, TTarget target, Action<TTarget, TValue> action)
        {
            m_option = option;
            m_target = new WeakReference<TTarget>(target);
            m_action = action;

            m_option.PropertyChanged += OnOptionPropertyChanged;
        }

        private void OnOptionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IOption<TValue>.Value))
                return;

            TTarget target;
            if (m_target.TryGetTarget(out target))
                m_action(target, m_option.Value);
            else
                m_option.PropertyChanged -= OnOptionPropertyChanged;
        }
    }
}
