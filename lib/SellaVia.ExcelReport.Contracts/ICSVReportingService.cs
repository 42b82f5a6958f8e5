using System.ComponentModel;

namespace SellaVia.ExcelReport.Contracts
{
    /// <summary>
    /// Collects the lines of a calculation protocol and saves them as a CSV file.
    /// </summary>
    public interface ICSVReportingService : INotifyPropertyChanged
    {
        /// <summary>The protocol is written; Save does nothing otherwise.</summary>
        bool Enabled { get; set; }

        /// <summary>Number of lines.</summary>
        int LineCount { get; }

        /// <summary>All lines joined.</summary>
        string Text { get; }

        /// <summary>The CSV file.</summary>
        string FileName { get; set; }

        /// <summary>Appends text to line.</summary>
        void Append(int line, string text);

        /// <summary>Appends text to the last line.</summary>
        void Append(string text);

        /// <summary>Starts a new empty line.</summary>
        void AppendLine();

        /// <summary>Starts a new line with text.</summary>
        void AppendLine(string text);

        /// <summary>Removes all lines.</summary>
        void Clear();

        /// <summary>Writes the lines to FileName.</summary>
        void Save();
    }
}
