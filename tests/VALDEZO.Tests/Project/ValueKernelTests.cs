using System;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using Xunit;

namespace VALDEZO.Tests.Project
{
    /// <summary>
    /// The design-code value kernels (008): their built-in tables pick values by rail material and
    /// edge case, through the 031 members the kernels were pointed at.
    /// </summary>
    public class ValueKernelTests
    {
        private static T Kernel<T>(string name)
        {
            Type type = Type.GetType("VALDEZO.Project.ValueKernels." + name + ", VALDEZO.Project", true);
            return (T)Activator.CreateInstance(type, new object[] { null });
        }

        [Fact]
        public void Kernel_values_follow_rail_material_and_edge_case()
        {
            var icc = Kernel<IValueKernelICC>("ValueKernelICC");
            Assert.Equal(310000, icc.getMsflex("28/15", ERailMaterial.fv).get_Value(PointMoment.Nmm));
            Assert.Equal(593000, icc.getMsflex("38/17", ERailMaterial.HCR).get_Value(PointMoment.Nmm));
            Assert.Equal(0, icc.getMsflex("40/25", ERailMaterial.HCR).get_Value(PointMoment.Nmm));

            var eota = Kernel<IValueKernelEOTA>("ValueKernelEOTA");
            Assert.Equal(7.7, eota.getK12("30/10", ECrackedConcreteType.Cracked, ERailMaterial.fv));
            Assert.Equal(7.3, eota.getK12("30/10", ECrackedConcreteType.Cracked, ERailMaterial.A4));

            var eta = Kernel<IValueKernelETA>("ValueKernelETA");
            Assert.Equal(1.2, eta.getPsi_reV("28/15", EConcreteEdgeFailureType.CrackedConcreteAndReinforcement, ECrackedConcreteType.NonCracked));
            Assert.Equal(1.4, eta.getPsi_reV("28/15", EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance, ECrackedConcreteType.NonCracked));
            Assert.Equal(1, eta.getPsi_reV("28/15", EConcreteEdgeFailureType.CalculatedReinforcement, ECrackedConcreteType.NonCracked));
        }

        [Fact]
        public void Icc_values_match_the_profiles_of_the_same_family()
        {
            var icc = Kernel<IValueKernelICC>("ValueKernelICC");
            // 54/33 takes the pull-out value of 52/34, like its other values (NpI, Hef, Abrg).
            Assert.Equal(51400, icc.getNpB6("54/33", ERailMaterial.fv).get_Value(Pointload.N));
            Assert.Equal(51400, icc.getNpB6("54/33", ERailMaterial.A4).get_Value(Pointload.N));
            // The A4 and HCR rows of the R and TA variants take Vsl of their fv row.
            Assert.Equal(100000, icc.getVsl("55/42 R", ERailMaterial.A4).get_Value(Pointload.N));
            Assert.Equal(100000, icc.getVsl("55/42 R", ERailMaterial.HCR).get_Value(Pointload.N));
            Assert.Equal(100000, icc.getVsl("55/42 TA", ERailMaterial.A4).get_Value(Pointload.N));
            Assert.Equal(100000, icc.getVsl("55/42 TA", ERailMaterial.HCR).get_Value(Pointload.N));
        }
    }
}
