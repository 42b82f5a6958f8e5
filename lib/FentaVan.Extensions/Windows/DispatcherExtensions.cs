using System;
using System.Windows.Threading;

namespace FentaVan.Extensions.Windows
{
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Keeps processing the dispatcher's queue down to background priority while the condition
        /// holds, so work queued on the same thread (e.g. the viewport's rendering) can finish.
        /// </summary>
        public static void BlockWhile(this Dispatcher dispatcher, Func<bool> condition)
        {
            while (condition())
            {
                var frame = new DispatcherFrame();
                dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                Dispatcher.PushFrame(frame);
            }
        }
    }
}
