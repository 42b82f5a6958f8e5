/*
 * Loads a saved docking layout into one RadDocking and then fills the restored panes. The WPF
 * command entry points take an untyped parameter and test its runtime type. They route it to the
 * same logic as the typed overloads, which accept a file path provider, a layout stream provider
 * or a raw stream. Every load ends in setRadDockingContent, which runs the optional content
 * command and then sets pane headers. Both steps therefore act on the panes the layout has just
 * created.
 */
using System;
using SellaVia.Common;
using VALDEZO.Windows.Docking.Config;
using System.IO;
using Telerik.Windows.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class LoadLayoutCommand
        : ICommand
    {
        /// <summary>
        /// Optional. When it is null, the content step after a load is skipped and only headers are
        /// set.
        /// </summary>
        private AbstractCommand<RadDocking> m_setContentCommand;
        private readonly RadDocking m_RadDocking;

        public LoadLayoutCommand(RadDocking RadDocking)
        {
            if (RadDocking == null) throw new ArgumentNullException("RadDocking");
            m_RadDocking = RadDocking;
        }

        public AbstractCommand<RadDocking> SetContentCommand
        {
            get
            {
                return m_setContentCommand;
            }
            set
            {
                // Raising CanExecuteChanged makes bound controls query CanExecute again after the
                // content command is swapped.
                m_setContentCommand = value;
                fireCanExecuteChanged();
            }
        }

        #region ICommand Members

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns false for null instead of throwing. The checks run in order, so an object that
        /// implements both provider interfaces is judged as a path provider, and any type matching
        /// none returns false.
        /// </summary>
        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            if (parameter == null)
                return false;

            Type parameterType = parameter.GetType();

            if (typeof(IConfigFilePathProvider).IsAssignableFrom(parameterType)) return CanExecute((IConfigFilePathProvider) parameter);
            if (typeof(ILayoutStreamProvider).IsAssignableFrom(parameterType)) return CanExecute((ILayoutStreamProvider) parameter);
            if (typeof(Stream).IsAssignableFrom(parameterType)) return CanExecute((Stream) parameter);
            return false;
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {

            // Unlike CanExecute, a null parameter throws here.
            if (parameter == null)
                throw new ArgumentNullException("parameter");

            Type parameterType = parameter.GetType();

            if (typeof(IConfigFilePathProvider).IsAssignableFrom(parameterType))
            {
                using (FileStream pStream = File.Open(((IConfigFilePathProvider)parameter).ConfigFilePath, FileMode.Open, FileAccess.Read))
                {
                    m_RadDocking.LoadLayout(pStream);
                    pStream.Close();
                }
            }
            else
            if (typeof(ILayoutStreamProvider).IsAssignableFrom(parameterType))
                m_RadDocking.LoadLayout(((ILayoutStreamProvider)parameter).LayoutStream);
            else
            if (typeof(Stream).IsAssignableFrom(parameterType))
                m_RadDocking.LoadLayout((Stream)parameter);

            // Reached even when the parameter matched no type, so content and headers are still
            // applied to the current layout.
            setRadDockingContent();
        }

        #endregion



        public bool CanExecute(IConfigFilePathProvider pathProvider)
        {
            // True only when the file exists at the moment of the call and the StartWithLayout
            // program setting is on.
            return pathProvider != null && File.Exists(pathProvider.ConfigFilePath) && ProgramProperties.StartWithLayout;
        }

        public bool CanExecute(ILayoutStreamProvider streamProvider)
        {
            // Delegates to the stream check, so the provider's stream must be non-null and
            // readable.
            return streamProvider != null && CanExecute(streamProvider.LayoutStream);
        }

        public bool CanExecute(Stream stream)
        {
            return stream != null && stream.CanRead;
        }

        public void Execute(IConfigFilePathProvider pathProvider)
        {
            if (pathProvider == null)
                throw new ArgumentNullException("parameter");

            using (FileStream pStream = File.Open(pathProvider.ConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                m_RadDocking.LoadLayout(pStream);
                pStream.Close();
            }

            setRadDockingContent();
        }

        public void Execute(ILayoutStreamProvider streamProvider)
        {
            if (streamProvider == null)
                throw new ArgumentNullException("parameter");

            // The provider's stream is read but not disposed here, so the provider keeps ownership
            // of it.
            m_RadDocking.LoadLayout(streamProvider.LayoutStream);

            setRadDockingContent();
        }

        public void Execute(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("parameter");

            m_RadDocking.LoadLayout(stream);
            setRadDockingContent();
        }


        private void fireCanExecuteChanged()
        {
            EventHandler pHandler = CanExecuteChanged;
            if (pHandler != null) pHandler(this, EventArgs.Empty);
        }

        private void setRadDockingContent()
        {
            // Runs after LoadLayout so the content command sees the restored panes, and headers
            // are set last, after any content is placed.
            if (m_setContentCommand != null && m_setContentCommand.CanExecute(m_RadDocking))
                m_setContentCommand.Execute(m_RadDocking);

            var command = new SetDockPanelHeaderCommand();
            if (command.CanExecute(m_RadDocking))
                command.Execute(m_RadDocking);
        }
    }
}
