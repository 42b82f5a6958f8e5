/*
 * Four edge line names numbered 1 to 4; zero matches no member.
 */
namespace VALDEZO.Windows.Controls.Graphic3D.New.Enum
{
    public enum EEdgeLines
    {
        e1 = 1,
        e2 = 2,
        c11 = 3,
        c12 = 4,
    }
}
