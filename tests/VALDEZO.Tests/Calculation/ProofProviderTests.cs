/*
 * Tests reach internal proof provider and resolver types in the VALDEZO.BusinessModel assembly by
 * reflection, and build them with faked application services. The EOTA test builds a provider,
 * swaps its utilization factory field for a fake that returns prepared proofs, and checks the list
 * from GetProofList twice, without and then with a reinforcement proof. The ICC test builds a
 * faked bolt proof total over two loads and checks that the resolver's GetProof_VssM returns the
 * bolt proof of the load indexed as governing the lever-arm shear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALDEZO.BusinessModel.ProofProvider.Eota;
using VALDEZO.Contracts;
using Xunit;
using Fake = VALDEZO.Tests.Services.Fake;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// The proof providers and resolvers (052) on faked calculation results: the EOTA list of
    /// checks from which the decisive proof is taken, and the ICC bolt proof a check is read from.
    /// </summary>
    public class ProofProviderTests
    {
        /// <summary>
        /// Each call builds a new provider, so the second list is not affected by the first call.
        /// </summary>
        private static List<IUtilizationProof> eotaProofList(Dictionary<string, object> checks)
        {
            // NonPublic is included so that members which are not public are found as well.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var type = Assembly.Load("VALDEZO.BusinessModel").GetType("VALDEZO.BusinessModel.ProofProvider.Eota.ProofProvider", true);
            object provider = Activator.CreateInstance(type, flags, null, new object[] { Fake.Of<IApplicationService>() }, null);
            // The field is set after construction and before GetProofList, so the list is built
            // from the fake's prepared proofs.
            type.GetField("m_utilizationFactory", flags).SetValue(provider, Fake.Of<IUtilizationProofFactory>(checks));
            return (List<IUtilizationProof>)type.GetMethod("GetProofList", flags).Invoke(provider, null);
        }

        [Fact]
        public void EotaProofList_HoldsEachConcreteCheckOnce_WithAndWithoutReinforcement()
        {
            // Every factory method except the reinforcement ones gets its own proof object, keyed
            // by method name. Because the objects are distinct, Assert.Single can tell whether one
            // check appears exactly once.
            var checks = typeof(IUtilizationProofFactory).GetMethods()
                .Where(m => !m.Name.StartsWith("GetReinforcementProof"))
                .ToDictionary(m => m.Name, m => (object)Fake.Of<IUtilizationProof>());
            var vc = (IUtilizationProof)checks["GetAnchorProof_Vc"];
            var interaction = (IUtilizationProof)checks["GetAnchorProof_Nc_p_sp_Vc_cp_Interaction"];

            // The first list is taken before any reinforcement proof is in the table.
            var withoutReinforcement = eotaProofList(checks);
            Assert.Single(withoutReinforcement, vc);
            Assert.Single(withoutReinforcement, interaction);

            var reinforcement = Fake.Of<IUtilizationProof>();
            // The reinforcement proof goes into the same table, and the earlier checks must still
            // appear only once.
            checks["GetReinforcementProof_VrdRe"] = reinforcement;
            var withReinforcement = eotaProofList(checks);
            Assert.Single(withReinforcement, vc);
            Assert.Single(withReinforcement, interaction);
            Assert.Single(withReinforcement, reinforcement);
        }

        /// <summary>
        /// Two loads on the ICC bolt: the first governs the shear without lever arm, the second the
        /// shear with lever arm (VssM), whose proof the resolver is to give.
        /// </summary>
        [Fact]
        public void IccResolver_VssM_IsTheProofOfTheLoadGoverningTheShearWithLeverArm()
        {
            var withoutLeverArm = Fake.Of<IBoltProofICC>(new Dictionary<string, object> { { "BetaV_ss", 0.8 }, { "BetaV_ssM", 0.1 } });
            var withLeverArm = Fake.Of<IBoltProofICC>(new Dictionary<string, object> { { "BetaV_ss", 0.2 }, { "BetaV_ssM", 0.7 } });
            // Index 0 governs Vss and index 1 governs Mss. The resolver must follow index 1 to
            // withLeverArm (BetaV_ssM 0.7), even though withoutLeverArm has the larger BetaV_ss
            // (0.8).
            var total = Fake.Of<IBoltProofTotalICC>(new Dictionary<string, object>
            {
                { "GetMaxBeta_Vss_BoltIndex", 0 },
                { "GetMaxBeta_Mss_BoltIndex", 1 },
                { "BoltProofsPerLoad", new List<IBoltProofsPerLoadICC>
                    {
                        Fake.Of<IBoltProofsPerLoadICC>(new Dictionary<string, object> { { "GetBoltProof", withoutLeverArm } }),
                        Fake.Of<IBoltProofsPerLoadICC>(new Dictionary<string, object> { { "GetBoltProof", withLeverArm } }),
                    }
                },
            });
            var services = Fake.Of<IApplicationService>(new Dictionary<string, object>
            {
                { nameof(ICalculationService), Fake.Of<ICalculationService>(new Dictionary<string, object> { { "BoltProofTotal", total } }) },
            });

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var type = Assembly.Load("VALDEZO.BusinessModel").GetType("VALDEZO.BusinessModel.ProofProvider.Icc.ProofResolver", true);
            object resolver = Activator.CreateInstance(type, flags, null, new object[] { services }, null);
            // Assert.Same checks identity, so a different proof object with equal values would
            // fail.
            Assert.Same(withLeverArm, type.GetMethod("GetProof_VssM").Invoke(resolver, null));
        }
    }
}
