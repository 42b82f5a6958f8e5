/*
 * Runs an asynchronous check for a newer version of one program. SearchUpdate stores the program
 * data and pings the server host. If the ping succeeds, it starts downloading the update info file
 * to a local path. The WebClient completion handler then checks the outcome, runs VersionComparer
 * on the downloaded file and raises SearchCompleted. Failures at any step also end in
 * SearchCompleted, with status UpdateServerNotReachable or DownloadingCanceled. The single
 * _updateResult field carries the status between these steps and is replaced by CompareVersion.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using SellaVia.Update.Contracts;

namespace SellaVia.Update
{
    public class UpdateManager
    {
        #region Delegates

        public delegate void SearchProgressChangedHandler(int percent);

        public delegate void SearchProgressCompleteHandler(IUpdateResult result);

        #endregion

        #region Fields

        private System.Uri _updateInfoFileUri;
        private System.Net.WebClient _webClient;

        protected IUpdateResult _updateResult;
        protected IProgramData _programData;
        #endregion

        #region Constructors & Destructors
        public UpdateManager() : this(UpdateEnvironment.ftpPath)
        {
        }

        protected string _localFileName = "";

        public UpdateManager(string updateInfoFilePath)
        {
            // The info file always lands at
            // LocalApplicationData\UpdateManager\Updates\UpdateInfo.xml, overwriting the file from
            // an earlier search.
            this._localFileName = string.Format("{0}\\UpdateManager\\Updates\\UpdateInfo.xml", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            _updateInfoFileUri = new Uri(updateInfoFilePath);
            _webClient = new WebClient();
            // Credentials are set only when the path equals the built-in FTP address exactly;
            // other URIs are fetched without them. The Credentials assignment replaces what
            // UseDefaultCredentials just set.
            if(updateInfoFilePath == UpdateEnvironment.ftpPath)
            {
                _webClient.UseDefaultCredentials = true;
                _webClient.Credentials = new NetworkCredential(UpdateEnvironment.ftpUser, UpdateEnvironment.ftpPass);
            }

            // This one WebClient and its handlers serve every search made by this instance.
            _webClient.DownloadProgressChanged += _webClient_DownloadProgressChanged;
            _webClient.DownloadFileCompleted += _webClient_DownloadFileCompleted;

            _updateResult = new UpdateResult();
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when [progress changed].
        /// </summary>
        /// <remarks>
        /// none
        /// </remarks>
        public event SearchProgressChangedHandler ProgressChanged;

        /// <summary>
        /// Occurs when [search completed].
        /// </summary>
        /// <remarks>
        /// none
        /// </remarks>
        public event SearchProgressCompleteHandler SearchCompleted;

        #endregion

        #region Methods
        #endregion
        
        #region Public Methods and Operators
        /// <summary>
        /// Returns before the download ends. Status Downloading means the outcome arrives later
        /// through SearchCompleted. CompareVersion then assigns a new result object, so the object
        /// returned here does not receive the final status.
        /// </summary>
        public virtual IUpdateResult SearchUpdate(IProgramData data)
        {
            this._programData = data;
            if (this.ConnectUpdateServer())
            {
                this.GetUpdateInfo();
            }

            return _updateResult;
        }

        public virtual void CancelUpdateSearch()
        {
            // Cancelling only acts while a download runs. The completion handler then reports
            // DownloadingCanceled.
            if (this._updateResult.Status == UpdateState.Downloading)
            {
                this._webClient.CancelAsync();
            }
        }

        protected void CompareVersion()
        {
            VersionComparer comparer = new VersionComparer();
            _updateResult = comparer.Compare(_programData,this._localFileName);
        }

        private void GetUpdateInfo()
        {
            if (!Directory.Exists(Path.GetDirectoryName(_localFileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_localFileName));
            }

            // An exception from starting the download, including one from a client still busy with
            // an earlier download, is reported as an unreachable server.
            try
            {
                this._webClient.DownloadFileAsync(this._updateInfoFileUri, this._localFileName);
                _updateResult.Status = UpdateState.Downloading;
            }
            catch (Exception)
            {
                _updateResult.Status = UpdateState.UpdateServerNotReachable;
                this.fireSearchCompleted(_updateResult);
            }
        }

        private bool FileSizeNotNull()
        {
            if (File.Exists(this._localFileName) && new FileInfo(this._localFileName).Length > 0)
            {
                return true;
            }

            return false;
        }

        private bool ConnectUpdateServer()
        {
            Ping ping = new Ping();
            try
            {
                PingReply pingReply = ping.Send(this._updateInfoFileUri.Authority);

                // Only a TimedOut reply counts as failure. Other non-success statuses still let
                // the download start.
                if (pingReply.Status.Equals(IPStatus.TimedOut))
                {
                    throw new TimeoutException();
                }
            }
            catch (Exception)
            {
                _updateResult.Status = UpdateState.UpdateServerNotReachable;
                this.fireSearchCompleted(_updateResult);
                return false;
            }
            return true;
        }

        private void _webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Checks run in this order: cancellation, then a download error, then an absent or
            // zero-length file. Only a non-empty file is compared.
            if (e.Cancelled)
            {
                _updateResult.Status = UpdateState.DownloadingCanceled;
            }
            else if (e.Error != null)
            {
                _updateResult.Status = UpdateState.UpdateServerNotReachable;
            }
            else if (!this.FileSizeNotNull())
            {
                _updateResult.Status = UpdateState.UpdateServerNotReachable;
            }
            else
            {
                this.CompareVersion();
            }
            this.fireSearchCompleted(_updateResult);
        }

        private void _webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(e.ProgressPercentage);
            }
        }

        protected void fireSearchCompleted(IUpdateResult result)
        {
            // Handlers receive the _updateResult field, which every caller passes anyway.
            if (this.SearchCompleted != null)
            {
                this.SearchCompleted(this._updateResult);
            }
        }
        #endregion
    }
}
