/*
 * Extends the base bolt geometry with B1, B2 and K, each converted from a plain number in
 * millimetres into a Linear in the constructor and read-only afterwards.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class BoltGeometry2 : BoltGeometry, IBoltGeometry2, IBoltGeometry
    {
        public BoltGeometry2(double diameter, double length, double b1, double b2, double k) : base(diameter, length)
        {
            B1 = Linear.Create(b1, Linear.mm);
            B2 = Linear.Create(b2, Linear.mm);
            K = Linear.Create(k, Linear.mm);
        }
        public Linear B1 { get; private set; }
        public Linear B2 { get; private set; }
        public Linear K { get; private set; }
    }
}
