namespace VALDEZO.Contracts
{
    /// <summary>
    /// Meta data of a bolt; <see cref="IBoltMetaMaterial"/> carries the material grades.
    /// </summary>
    public interface IBoltMetaData
    {
    }
}
