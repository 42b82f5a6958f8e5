namespace VALDEZO.Windows.Controls.Graphic3D.New
{
    /// <summary>
    /// The drawn element kinds; their names name the viewer layers ("Bracket" as "Bracket_0",
    /// "Bracket_1", ... per bracket) and lead the load dimension keys ("Load-1-False").
    /// </summary>
    public enum EElements
    {
        Slab = 1,
        Rail = 2,
        Load = 3,
        Bracket = 4,
        Labeltext = 5,
    }
}
