namespace SellaVia.Kernel
{
    /// <summary>
    /// A program that ObjectFactory starts: the Windows program (038) or the batch program (009).
    /// </summary>
    public interface IMain
    {
        void Main(string[] args);
    }
}
