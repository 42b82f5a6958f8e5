namespace SellaVia.TestWriter.Contracts
{
    /// <summary>
    /// Writes the test source of the current calculation for one design code.
    /// </summary>
    public interface ITestWriterStrategy
    {
        /// <summary>Returns the test text.</summary>
        string GetTest();
    }
}
