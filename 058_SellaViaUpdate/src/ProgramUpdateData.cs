namespace SellaVia.Update
{
    using SellaVia.Update.Contracts;

    /// <summary>Class providing data for the program that is updated by the SellaViaUpdate library</summary>
    public class ProgramUpdateData : IProgramData
    {
        #region Properties

        /// <summary>Gets or sets the name of the tool that should be updated</summary>
        /// <value>The name of the tool that should be updated</value>
        /// <remarks>none</remarks>
        public string Name { get; set; }

        /// <summary>Gets or sets the major release number of the tool</summary>
        /// <value>The major release number</value>
        /// <remarks>This number is the '2' of the version information like '2.2.45.12'</remarks>
        public string MajorRelease { get; set; }

        /// <summary>Gets or sets the minor release number of the tool</summary>
        /// <value>Minor release number of the tool</value>
        /// <remarks>This number is the '2' of the version information like '1.2.45.12'</remarks>
        public string MinorRelease { get; set; }

        /// <summary>Gets or sets the revision number of the tool version</summary>
        /// <value>The revision number of the tool version</value>
        /// <remarks>This number is the '45' of the version information like '1.2.45.12'</remarks>
        public string Revision { get; set; }

        /// <summary>Gets or sets the build number of the tool version</summary>
        /// <value>The build number of the tool version</value>
        /// <remarks>This number is the '12' of the version information like '1.2.45.12'</remarks>
        public string Build { get; set; }

        /// <summary>Gets or sets the location which the update package should be downloaded from </summary>
        /// <value>The URL of the update package</value>
        public string Link { get; set; }
        #endregion
    }
}
