/*
 * Stores a rail's geometric and material data as typed measurement values. The constructor takes
 * plain numbers and fixes their units: lengths in mm, strengths in N/mm², Wpl in mm³ and Iy in
 * mm⁴. Equality compares only the cross-section dimensions and the length.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Project
{
    public class RailProperties : IRailProperties
    {
        #region Constructors
        /// <summary>
        /// Callers must pass values already in these units, because no conversion is done here.
        /// </summary>
        public RailProperties(double bch, double hch, double tnomb, double tnoml, double d, double f, double fuk, double fyk, double wpl, double iy, double length, double cMin, ERailMaterial material)
        {
            Bch = Linear.Create(bch, Linear.mm);
            Hch = Linear.Create(hch, Linear.mm);
            TnomB = Linear.Create(tnomb, Linear.mm);
            TnomL = Linear.Create(tnoml, Linear.mm);
            D = Linear.Create(d, Linear.mm);
            F = Linear.Create(f, Linear.mm);
            Fuk = Distributedload.Create(fuk, Distributedload.N_mm2);
            Fyk = Distributedload.Create(fyk, Distributedload.N_mm2);
            Wpl = Volume.Create(wpl, Volume.mm3);
            Iy = Inertia.Create(iy, Inertia.mm4);
            Length = Linear.Create(length, Linear.mm);
            CMin = Linear.Create(cMin, Linear.mm);
            Material = material;
        }
        #endregion

        #region properties
        public Linear Bch { get; private set; }

        public Linear Hch { get; private set; }

        public Linear TnomB { get; private set; }

        public Linear TnomL { get; private set; }

        public Linear D { get; private set; }

        public Linear F { get; private set; }

        public Distributedload Fuk { get; private set; }

        public Distributedload Fyk { get; private set; }

        public Volume Wpl { get; private set; }

        public SellaVia.Measurement.Inertia Iy { get; private set; }

        public Linear Length { get; private set; }

        public Linear CMin { get; private set; }

        public ERailMaterial Material { get; private set; }

        /// <summary>
        /// The constructor does not set this. It stays null until code in the same assembly assigns
        /// it.
        /// </summary>
        public  IMeasurementProperty<Linear> hef { get; internal set; }

        #endregion

        public override bool Equals(object obj)
        {
            // Any IRailProperties is compared by its dimensions, and any other object falls back
            // to the base Equals, which compares references.
            if (obj is IRailProperties) { return Equals((IRailProperties)obj); }
            else { return base.Equals(obj); }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public bool Equals(IRailProperties obj)
        {
            if (obj == null) { return false; }

            // Fuk, Fyk, Wpl, Iy, CMin, Material and hef are not compared. Two rails that differ
            // only in material or strength therefore count as equal. Each comparison uses the
            // measurement type's == operator.
            return Bch == obj.Bch && Hch == obj.Hch && TnomB == obj.TnomB && TnomL == obj.TnomL && D == obj.D && F == obj.F && Length == obj.Length;
        }
    }
}
