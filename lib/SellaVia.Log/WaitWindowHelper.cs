using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace SellaVia.ExceptionHandling
{
    /// <summary>
    /// Shows a wait window of type T on its own UI thread while the program starts.
    /// </summary>
    public class WaitWindowHelper<T> where T : Window, new()
    {
        private Dispatcher m_Dispatcher;
        private T m_Window;

        /// <summary>The wait window is shown.</summary>
        public bool IsRunning
        {
            get { return m_Dispatcher != null; }
        }

        /// <summary>
        /// Shows the wait window if show is true and it is not shown yet.
        /// </summary>
        public void Show(bool show)
        {
            if (!show || IsRunning)
            {
                return;
            }
            using (ManualResetEventSlim started = new ManualResetEventSlim())
            {
                Thread thread = new Thread(() =>
                {
                    m_Window = new T();
                    m_Window.Show();
                    m_Dispatcher = Dispatcher.CurrentDispatcher;
                    started.Set();
                    Dispatcher.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                started.Wait();
            }
        }

        /// <summary>
        /// Closes the wait window and ends its thread.
        /// </summary>
        public void Close()
        {
            if (!IsRunning)
            {
                return;
            }
            Dispatcher dispatcher = m_Dispatcher;
            m_Dispatcher = null;
            dispatcher.Invoke(() => m_Window.Close());
            dispatcher.InvokeShutdown();
        }
    }
}
