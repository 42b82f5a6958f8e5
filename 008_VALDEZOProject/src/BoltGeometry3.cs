/*
 * Extends the base bolt geometry with B1, B2, B3 and K, each built from a plain millimetre number
 * in the constructor and read-only afterwards.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class BoltGeometry3 : BoltGeometry, IBoltGeometry3, IBoltGeometry
    {
        /// <summary>
        /// Diameter and length are passed straight to the base constructor.
        /// </summary>
        public BoltGeometry3(double diameter, double length, double b1, double b2, double b3, double k) : base(diameter, length)
        {
            B1 = Linear.Create(b1, Linear.mm);
            B2 = Linear.Create(b2, Linear.mm);
            B3 = Linear.Create(b3, Linear.mm);
            K = Linear.Create(k, Linear.mm);
        }

        public Linear B1 { get; private set; }
        public Linear B2 { get; private set; }
        public Linear B3 { get; private set; }
        public Linear K { get; private set; }
    }
}
