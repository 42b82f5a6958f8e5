namespace SellaVia.Update.Contracts
{
    /// <summary>
    /// Name and version (as number strings) of a program that searches for updates.
    /// </summary>
    public interface IProgramData
    {
        /// <summary>Name of the program.</summary>
        string Name { get; set; }

        /// <summary>Major release number, the '2' of '2.1.45.12'.</summary>
        string MajorRelease { get; set; }

        /// <summary>Minor release number, the '1' of '2.1.45.12'.</summary>
        string MinorRelease { get; set; }

        /// <summary>Revision number, the '45' of '2.1.45.12'.</summary>
        string Revision { get; set; }

        /// <summary>Build number, the '12' of '2.1.45.12'.</summary>
        string Build { get; set; }
    }
}
