/*
 * Print settings that can be cloned, or overwritten from another instance through AdjustValues,
 * with a nested side-notation object.
 */
namespace VALDEZO.Contracts
{
    public interface IPrintOption : IClonable<IPrintOption>
    {
        bool LongPrinting { get; set; }
        bool OptimizedForFax { get; set; }
        bool ColorBlackWhite { get; set; }

        IPrintSideNotation PrintSideNotation { get; }
        string Address { get; set; }
        void AdjustValues(IPrintOption values);
    }

    /// <summary>
    /// Side notation made of a prefix, a start number, a suffix and an Enabled flag.
    /// </summary>
    public interface IPrintSideNotation
    {
        string SidePreFix { get; set; }
        int SideStartNumber { get; set; }
        string SideSuffix { get; set; }
        bool Enabled { get; set; }
    }
}
