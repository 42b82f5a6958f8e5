namespace SellaVia.Update.Contracts
{
    /// <summary>
    /// State of an update search.
    /// </summary>
    public enum UpdateState
    {
        /// <summary>The update info file is being downloaded.</summary>
        Downloading,

        /// <summary>The download was canceled.</summary>
        DownloadingCanceled,

        /// <summary>The update server or the update info file could not be reached.</summary>
        UpdateServerNotReachable,

        /// <summary>The installed version is the newest.</summary>
        NoNewerVersion,

        /// <summary>A newer version is available.</summary>
        NewVersionAvailable,
    }
}
