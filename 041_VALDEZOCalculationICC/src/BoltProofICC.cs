/*
 * Checks one bolt against one design load. It takes the axial load and two shear components,
 * combines the shears into a resultant, and copies the bolt's capacities and resistance factors
 * into its own measurement objects. From these it computes utilization ratios for tension, shear,
 * combined tension and shear, and, for stand-off fixings with a lever arm, shear from bending. The
 * reduced moment Mss depends on BetaN_ss, so _Nua and _Nss must be set before it. A separate
 * validation proof is built alongside, and overall success needs both the utilization checks and
 * that validation to pass.
 */
namespace VALDEZO.Calculation.ICC
{
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using VALDEZO.Validation;
    using System;

    internal class BoltProofICC : IBoltProofICC, IBoltProof, IProof
    {
        private IBolt bolt;
        private Pointload _Nua;
        private Pointload _Vua_x;
        private Pointload _Vua_y;
        private Pointload _Vbua;
        private Linear _x;
        private Pointload _Vss;
        private Pointload _VssM;
        private Pointload _Nss;
        private PointMoment _M0ss;
        private PointMoment _Mss;
        private IBoltValidationProof boltValidationProof;
        private IBoltValuesICC boltValues;
        private EFixture bracketType;

        public BoltProofICC(IApplicationService applicationService, IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            _x = Linear.Create();
            _Vss = Pointload.Create();
            _Nss = Pointload.Create();
            _M0ss = PointMoment.Create();
            _Mss = PointMoment.Create();

            this.bolt = bolt;
            _Nua = nd;
            _Vua_x = nxd;
            _Vua_y = vd;
            // Resultant of the two shear components in N; for example vd = 3 kN and nxd = 4 kN
            // give 5 kN.
            _Vbua = Pointload.Create(Math.Sqrt(Math.Pow(vd.get_Value(Pointload.N), 2) + Math.Pow(nxd.get_Value(Pointload.N), 2)), Pointload.N);
            _x.set_Value(Linear.mm, x.get_Value(Linear.mm));

            boltValues = bolt.ValuesAs<IBoltValuesICC>();

            _Vss.set_Value(Pointload.N, boltValues.Vss.get_Value(Pointload.N));
            _Nss.set_Value(Pointload.N, boltValues.Nss.get_Value(Pointload.N));
            _M0ss.set_Value(PointMoment.kNm, boltValues.M0ss.get_Value(PointMoment.kNm));
            // The moment capacity is reduced by the tension utilization: with M0ss = 2 kNm and
            // BetaN_ss = 0.25 this gives 1.5 kNm, and any BetaN_ss of 1 or more gives 0.
            _Mss.set_Value(PointMoment.kNm, boltValues.M0ss.get_Value(PointMoment.kNm) * Math.Max(0, 1 - BetaN_ss));

            bracketType = position.Common.BracketType;
            // The 0.001 mm threshold keeps a near-zero lever arm out of the division below;
            // otherwise _VssM stays null, which the properties below read as "no bending-shear
            // check".
            if (position.Bolt.IsStandOffFixing && position.Bolt.LeverArm[Linear.mm] > 0.001)
            {
                _VssM = Pointload.Create();
                // Shear capacity from bending in kN is degree of restraint times Mss in kNm over
                // the lever arm in m; for example 0.5 × 1.5 / 0.05 = 15 kN.
                _VssM.set_Value(Pointload.kN, position.Bolt.DegreeOfRestraint * _Mss.get_Value(PointMoment.kNm) / position.Bolt.LeverArm[Linear.m]);
            }

            boltValidationProof = new BoltValidationProofICC(applicationService, position, bolt, nd, nxd, vd, x, model);
        }
        public double BetaN_ss
        {
            get { return _Nua / Phi_x_Nss; }
        }
        public double BetaNss2_BetaVss2
        {
            get
            {
                // When tension or shear is practically zero the interaction term is dropped, so it
                // only counts when both act together.
                if (Math.Abs(BetaN_ss * BetaV_ss) < 0.0001)
                    return 0;
                return Math.Pow(BetaN_ss, 2) + Math.Pow(BetaV_ss, 2);
            }
        }
        public double BetaNx_ss
        {
            get { return 0; }
        }
        public double BetaV_ss
        {
            get { return _Vbua / Phi_x_Vss; }
        }
        public double BetaV_ssM
        {
            get
            {
                // Without a stand-off lever arm there is no bending-shear capacity, so this ratio
                // is reported as zero.
                if (_VssM == null)
                    return 0;
                // TOS brackets check the resultant shear against the moment capacity; other
                // brackets check only the y shear.
                return (bracketType == EFixture.TOS ? _Vbua : _Vua_y) / Phi_x_VssM;
            }
        }
        public IBolt Bolt
        {
            get { return bolt; }
        }
        public bool IsCalculationSuccessful
        {
            get
            {
                // All single ratios must stay below the limit. With a bending-shear check the
                // quadratic interaction is skipped. Otherwise it must also pass; for example 0.6²
                // + 0.7² = 0.85.
                if (BetaN_ss < ProgramProperties.MaxStressUtilization
                    && BetaV_ss < ProgramProperties.MaxStressUtilization
                    && BetaV_ssM < ProgramProperties.MaxStressUtilization)
                {
                    if (!(_VssM == null))
                        return true;
                    return BetaNss2_BetaVss2 < ProgramProperties.MaxStressUtilization;
                }
                return false;
            }
        }
        public PointMoment M0ss
        {
            get { return _M0ss; }
        }
        public PointMoment Mss
        {
            get { return _Mss; }
        }
        public Pointload Nss
        {
            get { return _Nss; }
        }
        public Pointload Nua
        {
            get { return _Nua; }
        }
        public Pointload Vua_x
        {
            get { return _Vua_x; }
        }
        public double Phi_M0ss
        {
            get { return boltValues.PhiVss; }
        }
        public double Phi_Nss
        {
            get { return boltValues.PhiNss; }
        }
        public double Phi_Vss
        {
            get { return boltValues.PhiVss; }
        }
        public double Phi_VssM
        {
            get { return boltValues.PhiNss; }
        }
        public Pointload Phi_x_Nss
        {
            get
            {
                return Phi_Nss * Nss;
            }
        }
        public Pointload Phi_x_Vss
        {
            get
            {
                return Phi_Vss * Vss;
            }
        }
        public Pointload Phi_x_VssM
        {
            get
            {
                // Null mirrors _VssM being absent, so callers must check before using it.
                if (_VssM == null)
                    return null;
                return Phi_VssM * VssM;
            }
        }
        public IBoltValidationProof ValidationProof
        {
            get { return boltValidationProof; }
        }
        public Pointload Vss
        {
            get { return _Vss; }
        }
        public Pointload VssM
        {
            get { return _VssM; }
        }

        public Pointload Vua
        {
            get { return _Vua_y; }
        }

        public Pointload Vbua
        {
            get { return _Vbua; }
        }

        public Linear x
        {
            get { return _x; }
        }

        public bool IsSuccessful
        {
            get
            {
                // The calculation checks and the separate validation proof must both pass.
                return IsCalculationSuccessful && boltValidationProof.IsSuccessful;
            }
        }
    }
}
