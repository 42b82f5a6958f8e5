namespace VALDEZO.Windows.Controls.Graphic3D.New.Enum
{
    public enum EDimensionLines
    {
        // Rail
        RailLength = 1,
        /// <summary>
        /// e1, e2, c11 and c12 are 2 to 5 here, one higher than the same names in EEdgeLines, so
        /// casting between them by value mismatches.
        /// </summary>
        e1 = 2,
        e2 = 3,
        c11 = 4,
        c12 = 5,
        // Component
        ComponentThickness = 6,

        Load = 7,
        // Bracket
        Bracket_Distance = 8,
        Bracket_Width = 9,
        Bracket_Length = 10,
        Bracket_BoltSpacing = 11,
        Bracket_FrontProtrusion = 12,
        Bracket_Height = 13,
        Bracket_Thickness = 14,
        Bracket_Distance_Top_Rail = 15,
        Bracket_Web_Spacing = 16,
        Bracket_Distance_Top_Load = 17,
        Bracket_Distance_Load_Concrete = 18,
        Bracket_zFx = 19,
        Bracket_zFy = 20,
    }
}
