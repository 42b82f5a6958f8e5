using VALDEZO.Windows.Commands;
using System.Windows;

namespace VALDEZO.Windows.Controls.Behaviors
{
    using Microsoft.Xaml.Behaviors;
    /// <summary>
    /// Implements a behavior that attaches to a UIElement and executes commands
    /// when the element receives or loses focus.
    /// </summary>
    public class FocusBehavior : Behavior<UIElement>
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public FocusBehavior()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get or set the command handler to use for attached and detached events.
        /// </summary>
        public IFocusableCommandProvider CommandProvider
        {
            get { return (IFocusableCommandProvider)GetValue(CommandProviderProperty); }
            set { SetValue(CommandProviderProperty, value); }
        }

        /// <summary>
        /// Get or set the command parameter
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Get or set a flag that determines if the RoutedEventArgs should
        /// be marked handled after the commands are executed.
        /// </summary>
        public bool SetRoutedEventArgsHandled { get; set; }

        #endregion

        #region Overrides

        /// <summary>Called after the behavior is attached to an AssociatedObject.</summary>
        protected override void OnAttached()
        {
            // Passing true makes the handlers run even when focus events were already marked
            // handled by inner elements.
            AssociatedObject.AddHandler(UIElement.GotFocusEvent, new RoutedEventHandler(OnGotFocus), true);
            AssociatedObject.AddHandler(UIElement.LostFocusEvent, new RoutedEventHandler(OnLostFocus), true);
            base.OnAttached();
        }

        /// <summary>
        /// Called when the behavior is getting detached from its AssociatedObject,
        /// but before it has actually occurred.
        /// </summary>
        protected override void OnDetaching()
        {
            // RemoveHandler matches the handler by delegate, so a new delegate to the same method
            // still removes the registration made in OnAttached.
            AssociatedObject.RemoveHandler(UIElement.GotFocusEvent, new RoutedEventHandler(OnGotFocus));
            AssociatedObject.RemoveHandler(UIElement.LostFocusEvent, new RoutedEventHandler(OnLostFocus));
            base.OnDetaching();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Callback for the AssociatedElement's GotFocus event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached</param>
        /// <param name="args">Event data for the event</param>
        private void OnGotFocus(object sender, RoutedEventArgs args)
        {
            var commandProvider = CommandProvider;

            // A null GotFocusCommand on the provider throws here; the event is marked handled only
            // when the command actually ran.
            if ((commandProvider != null) && (commandProvider.GotFocusCommand.CanExecute(CommandParameter)))
            {
                commandProvider.GotFocusCommand.Execute(CommandParameter);
                if (SetRoutedEventArgsHandled)
                {
                    args.Handled = true;
                }
            }
        }

        /// <summary>
        /// Callback for the AssociatedElement's LostFocus event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached</param>
        /// <param name="args">Event data for the event</param>
        private void OnLostFocus(object sender, RoutedEventArgs args)
        {
            var commandProvider = CommandProvider;

            // Same contract as OnGotFocus, using LostFocusCommand.
            if ((commandProvider != null) && (commandProvider.LostFocusCommand.CanExecute(CommandParameter)))
            {
                commandProvider.LostFocusCommand.Execute(CommandParameter);
                if (SetRoutedEventArgsHandled)
                {
                    args.Handled = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Identified the CommandProvider dependency property
        /// </summary>
        public static readonly DependencyProperty CommandProviderProperty =
            DependencyProperty.Register(nameof(CommandProvider), typeof(IFocusableCommandProvider), typeof(FocusBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the CommandParameter dependency property
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(FocusBehavior), new PropertyMetadata(null));
    }
}
