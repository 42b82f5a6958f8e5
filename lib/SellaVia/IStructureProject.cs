namespace SellaVia
{
    /// <summary>
    /// Project data printed in page headers: project number, building project lines and address
    /// lines.
    /// </summary>
    public interface IStructureProject
    {
        /// <summary>Project number.</summary>
        string PrNr { get; set; }

        /// <summary>Returns building project line index.</summary>
        string get_BP(int index);

        /// <summary>Returns address line index.</summary>
        string get_Adr(int index);
    }
}
