using System.Diagnostics;
using System.Text;

namespace SellaVia.ExceptionHandling
{
    /// <summary>
    /// Logs for error reports.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Returns the calling stack, one "Type.Method" line per frame, innermost first, with file
        /// and line where known.
        /// </summary>
        public static string CurrentStackCustomizedLog()
        {
            StringBuilder log = new StringBuilder();
            foreach (StackFrame frame in new StackTrace(1, true).GetFrames())
            {
                var method = frame.GetMethod();
                if (method == null)
                {
                    continue;
                }
                log.Append(method.DeclaringType != null ? method.DeclaringType.FullName + "." : string.Empty);
                log.Append(method.Name);
                if (frame.GetFileName() != null)
                {
                    log.AppendFormat(" ({0}:{1})", frame.GetFileName(), frame.GetFileLineNumber());
                }
                log.AppendLine();
            }
            return log.ToString();
        }
    }
}
