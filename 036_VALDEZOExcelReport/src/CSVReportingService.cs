/*
 * Collects a calculation protocol as a list of text lines and writes it to a CSV file.
 * OnApplicationServiceLoadFinished registers the service with the calculation service. After that,
 * each calculation start adds an [Input] section built by CSVHelper followed by a [Calculation]
 * marker, each finished calculation saves the buffer to disk, and a cleared calculation empties
 * it. The Enabled flag gates both the start section and the save, while clearing happens either
 * way. The public Append methods add text to the buffer between these events.
 */
using VALDEZO.Contracts;
using SellaVia.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SellaVia.ExcelReport.Contracts;
using System.Text;
using System.IO;
using System.ComponentModel;

namespace VALDEZO.ExcelReport
{
    class CSVReportingService : VALDEZO.Contracts.ICSVReportingService, SellaVia.ExcelReport.Contracts.ICSVReportingService, INotifyPropertyChanged, ICalculationClearedListener, ICalculationServiceListener, ICalculationStartedListener, ICalculationCalculatedListener
    {
        IApplicationService applicationService;
        CSVHelper csvHelper;

        string fileName = string.Empty;
        bool enabled;

        /// <summary>
        /// Each entry is one logical line, but an entry may itself contain line breaks, as the
        /// input block from CSVHelper does. LineCount therefore counts entries, not physical lines.
        /// </summary>
        List<StringBuilder> sbText = new List<StringBuilder>();
        public event PropertyChangedEventHandler PropertyChanged;

        public CSVReportingService()
        {
            // By default the protocol file sits next to this assembly, so saving needs write
            // access to that folder.
            fileName = string.Format("{0}\\{1}", localPath(), "VALDEZOCalculationProtocol.csv");
        }
        #region IService
        #region IReportingservice
        public string Name
        {
            get { return GetType().Name; }
        }

        public int LineCount
        {
            get
            {
                return sbText.Count;
            }
        }

        public string Text
        {
            get
            {
                // Entries are joined with line breaks but the last one gets none, so three entries
                // yield two breaks; Save adds the final break through WriteLine.
                var sb = new StringBuilder();

                // Lines..
                for (int i = 0; i < sbText.Count - 1; i++)
                {
                    sb.AppendLine(sbText[i].ToString());
                }
                if (sbText.Count > 0)
                {
                    sb.Append(sbText[sbText.Count - 1].ToString());
                }

                return sb.ToString();
            }
        }
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    firePropertyChanged("Enabled");
                }
            }
        }
        private string localPath()
        {
            FileInfo fileInfo = new FileInfo(GetType().Assembly.Location);
            return fileInfo.Directory.FullName;
        }
        /// <summary>
        /// The line index must name an existing entry, or the list indexer throws.
        /// </summary>
        public void Append(int line, string text)
        {
             sbText[line].Append(text);
        }
        public void Append(string text)
        {
            // if nothing is added yet, we need one line to append the text to..
            if (sbText.Count == 0)
            {
                sbText.Add(new StringBuilder());
            }

            // get the line..
            sbText[sbText.Count - 1].Append(text);
        }
        public void AppendLine()
        {
            sbText.Add(new StringBuilder());
            sbText[sbText.Count - 1].Append(string.Empty);
        }
        public void AppendLine(string text)
        {
            sbText.Add(new StringBuilder());
            sbText[sbText.Count - 1].Append(text);
        }
        public void Clear()
        {
            sbText.Clear();
        }
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public void Save()
        {
            // When the service is disabled, nothing is written and any existing file is left as it
            // is.
            if (!Enabled) return;

            try
            {
                // The argument false overwrites the file instead of appending to it, and the text
                // is written with Encoding.Default.
                var sw = new StreamWriter(fileName, false, System.Text.Encoding.Default);
                sw.WriteLine(Text);
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                // Write failures are shown to the user in a message box instead of propagating to
                // the calculation listener.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region IService
        /// <summary>
        /// Must run before any calculation starts, because OnStarted uses the CSVHelper created
        /// here.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // set the application service..
            applicationService = sender;

            // attach listeners..
            applicationService.GetService<ICalculationService>().attach(this);
            // create the csv helper..
            csvHelper = new CSVHelper(applicationService);
            return;
        }
        public void Dispose()
        {
            // detach listeners..
            var service = applicationService.GetService<ICalculationService>();
            if (service != null)
            {
                service.detach(this);
            }

            return;
        }
        #endregion

        protected void firePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            return;
        }
        #endregion

        #region ICalculationClearedListener
        public void OnCleared(object sender, EventArgs e)
        {
            // clear..
            Clear();
            return;
        }
        #endregion

        #region ICalculationServiceListener
        /// <summary>
        /// With an empty buffer this leaves three entries: [Input], the multi-line input block and
        /// [Calculation]. Because the input block already ends in a line break, Text shows an empty
        /// line before [Calculation].
        /// </summary>
        public void OnStarted(object sender, EventArgs e)
        {
            if (!Enabled) return;

            // input..
            AppendLine("[Input]");
            AppendLine(csvHelper.InputValues());
            AppendLine("[Calculation]");

            return;
        }
        #endregion

        #region ICalculationCalculatedListener
        /// <summary>
        /// Save checks Enabled itself, so a disabled service still receives this event but writes
        /// nothing.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            // save the file..
            Save();
            return;
        }
        #endregion

    }
}
