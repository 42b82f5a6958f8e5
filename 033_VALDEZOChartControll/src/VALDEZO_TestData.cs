/*
 * Plain property bag for rail length, load point count and loads.
 */
namespace VALDEZO.ChartControll
{
    internal class VALDEZO_TestData
    {
        public double RaillLength { get; set; }
        public int LoadPoints { get; set; }
        public double Loads { get; set; }
    }
}
