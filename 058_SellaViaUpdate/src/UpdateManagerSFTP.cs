/*
 * Checks for a program update over SFTP. SearchUpdate stores the program data, then synchronously
 * connects, downloads the remote update info file into a folder under local application data,
 * compares versions and raises the search-completed event. One result object is created per
 * instance, so every call returns the same object and its Status reflects the latest search. Any
 * exception during connection, listing or download becomes a server-not-reachable status.
 */
using SellaVia.Update.Contracts;
using Renci.SshNet;
using System;
using System.IO;
using System.Linq;

namespace SellaVia.Update
{
    public class UpdateManagerSFTP : UpdateManager
    {
        #region Constructors & Destructors

        private const string host = "ssh.strato.de";
        private const string userName = "sftp_@updates.example";
        private const string ftpPath = "ftp/product-updates/InfoFiles";
        private const string password = "<SFTP_PASSWORD>";
        private const string hostKeyFingerprintSHA256 = "<SFTP_HOST_KEY_SHA256>";
        private const string updateInfofileName = "UpdateInfo.xml";

        public UpdateManagerSFTP() : this(UpdateEnvironment.ftpPath)
        {
        }

        public UpdateManagerSFTP(string updateInfoFilePath)
        {
            // The local copy always lives at this fixed path, and GetUpdateInfo creates its
            // directory on demand.
            this._localFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\UpdateManager\\Updates\\UpdateInfo.xml";
            _updateResult = new UpdateResult();
        }

        #endregion

        #region Public Methods and Operators

        public override IUpdateResult SearchUpdate(IProgramData data)
        {
            this._programData = data;
            this.GetUpdateInfo();

            return _updateResult;
        }

        public override void CancelUpdateSearch()
        {
            // not available
        }
        #endregion
        #region Methods

        private void GetUpdateInfo()
        {
            if (!Directory.Exists(Path.GetDirectoryName(_localFileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_localFileName));
            }

            try
            {
                _updateResult.Status = UpdateState.Downloading;

                using(SftpClient sftp = new SftpClient(host, userName, password))
                {
                    // The host key is accepted only when its SHA-256 fingerprint equals the
                    // configured constant, so otherwise Connect fails and the catch reports the
                    // server unreachable.
                    sftp.HostKeyReceived += (sender, e) => e.CanTrust = e.FingerPrintSHA256 == hostKeyFingerprintSHA256;
                    sftp.Connect();

                    // If the file is not listed, nothing is downloaded and the version comparison
                    // uses whatever local copy already exists.
                    if (sftp.ListDirectory(ftpPath).Any(n => n.Name.Equals(updateInfofileName)))
                    {
                        var remotePath = ftpPath + "/" + updateInfofileName;
                        // File.Create truncates any earlier copy, so a fresh download replaces it
                        // completely.
                        using (Stream fileStream = File.Create(_localFileName))
                        {
                            sftp.DownloadFile(remotePath, fileStream);
                        }
                    }
                }

                this.CompareVersion();
                this.fireSearchCompleted(_updateResult);
            }
            catch (Exception)
            {
                _updateResult.Status = UpdateState.UpdateServerNotReachable;
                this.fireSearchCompleted(_updateResult);
            }
        }
        #endregion
    }
}
