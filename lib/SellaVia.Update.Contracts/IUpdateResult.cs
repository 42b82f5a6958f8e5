namespace SellaVia.Update.Contracts
{
    /// <summary>
    /// Result of an update search.
    /// </summary>
    public interface IUpdateResult
    {
        /// <summary>Where the new version can be downloaded.</summary>
        string UpdateLink { get; set; }

        /// <summary>State of the search.</summary>
        UpdateState Status { get; set; }

        /// <summary>The new version, e.g. "2.1.45.12".</summary>
        string Version { get; set; }
    }
}
