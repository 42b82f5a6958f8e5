/*
 * Fifteen load names: 1 to 9 rail loads, 10 to 15 bracket loads; zero matches none.
 */
namespace VALDEZO.Windows.Controls.Graphic3D.New.Enum
{
    public enum ELoads
    {
        //Loads Rail
        NEd = 1,
        VEd = 2,
        NEkg = 3,
        NEkq = 4,
        VEkg = 5,
        VEkq = 6,
        Nxd = 7,
        Nxkg = 8,
        Nxkq = 9,
        // Bracket Loads
        Fx = 10,
        Fy = 11,
        Fz = 12,
        Mx = 13,
        My = 14,
        Mz = 15,
    }
}
