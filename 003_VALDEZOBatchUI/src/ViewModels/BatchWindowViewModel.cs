/*
 * Adapts an IBatchCore for WPF binding. The constructor subscribes to the core's progress,
 * completion and property-change events. These feed a progress percentage, two visibility flags
 * and a log list that mirrors the core's own log list. Core property changes are sent through the
 * application dispatcher before the mirror is touched, so the bound collection changes on the UI
 * thread.
 */
using VALDEZO.Contracts;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace VALDEZO.Batch.UI.ViewModels
{
    internal class BatchWindowViewModel : INotifyPropertyChanged
    {
        private IBatchCore batchCore;

        /// <summary>
        /// Keeps step with batchCore.Logs by index. Entries are only appended or cleared, never
        /// replaced, so it stays aligned while the core's list grows at the end or is emptied.
        /// </summary>
        ObservableCollection<LogItemViewModel> logs = new ObservableCollection<LogItemViewModel>();

        /// <summary>
        /// Holds a Visibility value despite the Is prefix. Its default is Visible, and only
        /// batchCore_Completed changes it, to Hidden.
        /// </summary>
        private Visibility isLoadingWait;

        /// <summary>
        /// Like isLoadingWait, it starts as Visible and becomes Hidden on completion.
        /// </summary>
        private Visibility progressVisibility;

        private int progressValue;

        public BatchWindowViewModel(IBatchCore batchCore)
        {
            this.batchCore = batchCore;

            batchCore.ProgressChanged += batchCore_ProgressChanged;

            batchCore.Completed += batchCore_Completed;

            batchCore.PropertyChanged += batchCore_PropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IBatchCore BatchCore
        {
            get
            {
                return batchCore;
            }
        }

        public Visibility IsLoadingWait
        {
            get { return isLoadingWait; }
            private set
            {
                isLoadingWait = value;
                firePropertyChanged("IsLoadingWait");
            }
        }

        public Visibility ProgressVisibility
        {
            get { return progressVisibility; }
            private set
            {
                progressVisibility = value;
                firePropertyChanged("ProgressVisibility");
            }
        }

        public int ProgressValue
        {
            get { return progressValue; }
            private set
            {
                progressValue = value;
                firePropertyChanged("ProgressValue");
            }
        }

        public ObservableCollection<LogItemViewModel> Logs
        {
            get
            {
                return logs;
            }
        }

        /// <summary>
        /// Does nothing when no listener is attached.
        /// </summary>
        protected void firePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void batchCore_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.ProgressValue = e.ProgressPercentage;
        }

        void batchCore_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Invoke runs synchronously, so the core's raising thread waits until
            // handlePropertyChanged has updated the mirror. The event args are passed as the
            // delegate's single argument.
            Application.Current.Dispatcher.Invoke(new PropertyChangedDelegate(handlePropertyChanged), e);
        }

        /// <summary>
        /// Completion hides both the progress bar and the loading spinner. Nothing here shows them
        /// again.
        /// </summary>
        void batchCore_Completed(object sender, EventArgs e)
        {
            ProgressVisibility = Visibility.Hidden;
            IsLoadingWait = Visibility.Hidden;
        }

        private void handlePropertyChanged(PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Clears the mirror only if the core's list is still empty when the queued call
                // runs.
                case "Logs.Clear":
                    {
                        if (batchCore.Logs.Count == 0)
                        {
                            this.logs.Clear();
                        }

                        break;
                    }
                // Copies the core entries the mirror lacks, raising "Logs" after each one. For
                // example, with 3 mirrored and 5 in the core, entries 3 and 4 are wrapped and
                // added. If the core holds fewer entries, the loop adds nothing.
                case "Logs.Items.Count":
                    {
                        for (int i = this.logs.Count; i < this.batchCore.Logs.Count; i++)
                        {
                            this.logs.Add(new LogItemViewModel(this.batchCore.Logs[i]));
                            this.firePropertyChanged("Logs");
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Matches handlePropertyChanged so that Dispatcher.Invoke can call it with the event args.
        /// </summary>
        private delegate void PropertyChangedDelegate(PropertyChangedEventArgs e);
    }
}
