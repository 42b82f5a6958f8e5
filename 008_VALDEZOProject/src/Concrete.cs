/*
 * Models a concrete grade. The constructor stores a name and three strengths given in N/mm², then
 * SetValues derives Fbd from the cylinder strength and the partial factor gammaMc.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Project
{
    [Serializable]
    class Concrete : IConcrete
    {        

        public Concrete(string name, double emodul, double fckCyl, double fckCube)
        {
            this.Name = name;
            this.EModul = Distributedload.Create(emodul, Distributedload.N_mm2);
            this.FckCube = Distributedload.Create(fckCube, Distributedload.N_mm2);
            this.FckCyl = Distributedload.Create(fckCyl, Distributedload.N_mm2);
            // SetValues reads FckCyl, so it must run after the three assignments above.
            this.SetValues();
        }

        public Distributedload EModul { get; private set; }

        public string Name { get; private set; }

        public Distributedload FckCube { get; private set; }

        public Distributedload FckCyl { get; private set; }

        public Distributedload Fbd { get; private set; }

        protected double gammaMc = 1.5;
        public double GammaMc { get { return gammaMc; } }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Concrete))
            {
                return false;
            }

            Concrete concrete = (Concrete)obj;
            // Two grades match when their names are equal and their moduli differ by less than
            // 0.001 N/mm². The strengths and Fbd are not compared.
            return this.Name == concrete.Name && Math.Abs(this.EModul.Value(Distributedload.N_mm2) - concrete.EModul.Value(Distributedload.N_mm2)) < 0.001;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        protected virtual void SetValues()
        {
            // Values are read in MN/m², which is numerically the same as N/mm². Example with
            // FckCyl 30: eta = 0.3·30^(2/3) ≈ 2.897, n = 0.7·2.897 ≈ 2.028, and Fbd =
            // round(2.25·2.028/1.5, 2) = 3.04. Above 50 the log branch is used (55 gives eta ≈
            // 4.214). Above 60, n is fixed at 3.05.
            double fcm = this.FckCyl.Value(Distributedload.MN_m2);
            double deltaEps = fcm + 8;

            double eta = 0;
            if (fcm <= 50.001)
                eta = (float)(0.3 * Math.Pow(fcm, 2f / 3f));
            else
                eta = (float)(2.12 * Math.Log(1 + deltaEps / 10));

            double n = 0.7 * eta;
            if (fcm > 59.9999)
                n = 3.05f;
            double fcd = Math.Round((2.25 * n) / gammaMc, 2);
            this.Fbd = Distributedload.Create(fcd, Distributedload.N_mm2);
        }
    }
}
