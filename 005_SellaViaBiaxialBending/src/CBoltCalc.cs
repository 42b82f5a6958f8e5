/*
 * Holds a bolt's area, diameter, tension and m_epsS as public fields, each set to zero on
 * construction.
 */
namespace SellaVia.BiaxialBending
{
    public class CBoltCalc
    {
        public double m_ABolt; // 螺栓横截面积
        public double m_d; // 螺栓直径
        public double m_epsS;
        public double m_Ts; // 螺栓拉力
        public CBoltCalc()
        {
            m_ABolt = 0;
            m_d = 0;
            m_epsS = 0.0;
            m_Ts = 0.0;
        }
    }
}
