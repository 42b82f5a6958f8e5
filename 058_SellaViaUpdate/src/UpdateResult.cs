using SellaVia.Update.Contracts;

namespace SellaVia.Update
{
    /// <summary>
    /// Result of an update search. UpdateLink and Version are set only when a newer version is
    /// found.
    /// </summary>
    internal class UpdateResult : IUpdateResult
    {
        #region Properties
        /// <summary>Gets or sets the update link.</summary>
        /// <value>The update link.</value>
        /// <remarks>none</remarks>
        public string UpdateLink { get; set; }

        /// <summary>Gets or sets the status.</summary>
        /// <value>The status.</value>
        /// <remarks>none</remarks>
        public UpdateState Status { get; set; }

        /// <summary>Gets or sets the version.</summary>
        /// <value>The version.</value>
        /// <remarks>none</remarks>
        public string Version { get; set; } 
        #endregion
    }
}
