namespace VALDEZO.Contracts
{
    /// <summary>
    /// Bracket geometry that carries the front-end and the upstand values at once.
    /// </summary>
    public interface IBracketGeometryNeutral : IBracketGeometryFrontEnd, IBracketGeometryUpstand
    {
    }
}
