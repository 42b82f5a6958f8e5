/*
 * Holds nine replaceable ICommand slots for mouse input, work outcomes and camera movement, each a
 * property whose setter announces a change only when a different command instance is assigned.
 * Notifications reuse PropertyChangedEventArgs built once for the class rather than per
 * assignment. Two static helpers adapt a strongly typed callback into an Action<object> that runs
 * only for a non-null argument of a compatible runtime type.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Input;

using FentaVan.WPF.Controls;
using FentaVan.Extensions;

namespace VALDEZO.Windows.Controls.Graphic3D.New.ViewModel
{
    /// <summary>
    /// The base class supplies firePropertyChangedEvent, which every setter here calls with one of
    /// the cached argument objects.
    /// </summary>
    public class CommandProvider : AbstractViewModel
    {
        /// <summary>
        /// Static, so each args object is created once when the type initializes and shared by
        /// every instance instead of being allocated on each notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_mouseMoveCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.MouseMoveCommand);
        private static readonly PropertyChangedEventArgs m_mouseLeaveCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.MouseLeaveCommand);
        private static readonly PropertyChangedEventArgs m_previewMouseDownCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.PreviewMouseDownCommand);
        private static readonly PropertyChangedEventArgs m_mouseDownCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.MouseDownCommand);

        private static readonly PropertyChangedEventArgs m_workCompletedCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.WorkCompletedCommand);
        private static readonly PropertyChangedEventArgs m_workFailedCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.WorkFailedCommand);
        private static readonly PropertyChangedEventArgs m_workCanceledCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.WorkCanceledCommand);

        private static readonly PropertyChangedEventArgs m_cameraMoveBeginCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.CameraMoveBeginCommand);
        private static readonly PropertyChangedEventArgs m_cameraMoveEndCommandArgs = EventExtensions.CreatePropertyChangedArgs<CommandProvider>(o => o.CameraMoveEndCommand);

        /// <summary>
        /// All slots start null, so a getter returns null until something assigns it.
        /// </summary>
        private ICommand m_mouseMoveCommand = null;
        private ICommand m_mouseLeaveCommand = null;
        private ICommand m_previewMouseDownCommand = null;
        private ICommand m_mouseDownCommand = null;

        private ICommand m_workCompletedCommand = null;
        private ICommand m_workFailedCommand = null;
        private ICommand m_workCanceledCommand = null;

        private ICommand m_cameraMoveBeginCommand = null;
        private ICommand m_cameraMoveEndCommand = null;

        #region :Access

        public ICommand MouseMoveCommand
        {
            get
            {
                return this.m_mouseMoveCommand;
            }
            set
            {
                // Because the field is typed as an interface, != compares references. Reassigning
                // the same command instance, or null over null, changes nothing and raises no
                // notification.
                if (this.m_mouseMoveCommand != value)
                {
                    this.m_mouseMoveCommand = value;
                    // The notification is sent after the field is written, so a listener reading
                    // the property sees the new command.
                    this.firePropertyChangedEvent(CommandProvider.m_mouseMoveCommandArgs);
                }
            }
        }
        public ICommand MouseLeaveCommand
        {
            get
            {
                return this.m_mouseLeaveCommand;
            }
            set
            {
                if (this.m_mouseLeaveCommand != value)
                {
                    this.m_mouseLeaveCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_mouseLeaveCommandArgs);
                }
            }
        }

        public ICommand PreviewMouseDownCommand
        {
            get
            {
                return this.m_previewMouseDownCommand;
            }
            set
            {
                if (this.m_previewMouseDownCommand != value)
                {
                    this.m_previewMouseDownCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_previewMouseDownCommandArgs);
                }
            }
        }
        public ICommand MouseDownCommand
        {
            get
            {
                return this.m_mouseDownCommand;
            }
            set
            {
                if (this.m_mouseDownCommand != value)
                {
                    this.m_mouseDownCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_mouseDownCommandArgs);
                }
            }
        }

        /// <summary>
        /// The work outcome slots follow the same compare, store, then notify order as the mouse
        /// slots above.
        /// </summary>
        public ICommand WorkCompletedCommand
        {
            get
            {
                return this.m_workCompletedCommand;
            }
            set
            {
                if (this.m_workCompletedCommand != value)
                {
                    this.m_workCompletedCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_workCompletedCommandArgs);
                }
            }
        }
        public ICommand WorkFailedCommand
        {
            get
            {
                return this.m_workFailedCommand;
            }
            set
            {
                if (this.m_workFailedCommand != value)
                {
                    this.m_workFailedCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_workFailedCommandArgs);
                }
            }
        }
        public ICommand WorkCanceledCommand
        {
            get
            {
                return this.m_workCanceledCommand;
            }
            set
            {
                if (this.m_workCanceledCommand != value)
                {
                    this.m_workCanceledCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_workCanceledCommandArgs);
                }
            }
        }

        /// <summary>
        /// The camera slots use that pattern as well, each paired with its own cached args.
        /// </summary>
        public ICommand CameraMoveBeginCommand
        {
            get
            {
                return this.m_cameraMoveBeginCommand;
            }
            set
            {
                if (this.m_cameraMoveBeginCommand != value)
                {
                    this.m_cameraMoveBeginCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_cameraMoveBeginCommandArgs);
                }
            }
        }
        public ICommand CameraMoveEndCommand
        {
            get
            {
                return this.m_cameraMoveEndCommand;
            }
            set
            {
                if (this.m_cameraMoveEndCommand != value)
                {
                    this.m_cameraMoveEndCommand = value;
                    this.firePropertyChangedEvent(CommandProvider.m_cameraMoveEndCommandArgs);
                }
            }
        }
        #endregion :Access
        /// <summary>
        /// Tests only for null. Boxed default values such as 0 or false still count as present.
        /// </summary>
        public static bool NotNullCheck(object parameter)
        {
            return (parameter != null);
        }
        /// <summary>
        /// Returns a wrapper, not a result: the callback runs only later, when the wrapper is
        /// invoked. Example: ExecutionProxy&lt;string&gt;(cb) invoked with "abc" calls cb("abc"),
        /// while invoking it with 5 or null returns silently without calling cb.
        /// </summary>
        public static Action<object> ExecutionProxy<T>(Action<T> callback)
        {
            return new Action<object>(parameter =>
            {
                // The null test must come first because && short-circuits and GetType on null
                // would throw. GetType returns the runtime type, so a derived instance passes when
                // T is its base class or an interface it implements.
                if ((NotNullCheck(parameter) == true) && typeof(T).IsAssignableFrom(parameter.GetType()))
                {
                    // The cast cannot fail because the check above already established
                    // compatibility. For a value-type T the boxed argument is unboxed here.
                    callback((T)parameter);
                }
            });
        }
    }
}
