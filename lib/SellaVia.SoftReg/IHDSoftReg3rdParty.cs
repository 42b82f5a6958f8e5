namespace SellaVia.SoftReg
{
    /// <summary>
    /// Registration of a third-party program through the same dialog; the dialog saves its licence
    /// under the third-party program's name.
    /// </summary>
    public interface IHDSoftReg3rdParty : IHDSoftReg
    {
    }
}
