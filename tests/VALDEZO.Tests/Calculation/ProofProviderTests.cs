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
    /// The proof providers (052) on faked calculation results: the EOTA list of checks from which
    /// the decisive proof is taken.
    /// </summary>
    public class ProofProviderTests
    {
        private static List<IUtilizationProof> eotaProofList(Dictionary<string, object> checks)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var type = Assembly.Load("VALDEZO.BusinessModel").GetType("VALDEZO.BusinessModel.ProofProvider.Eota.ProofProvider", true);
            object provider = Activator.CreateInstance(type, flags, null, new object[] { Fake.Of<IApplicationService>() }, null);
            type.GetField("m_utilizationFactory", flags).SetValue(provider, Fake.Of<IUtilizationProofFactory>(checks));
            return (List<IUtilizationProof>)type.GetMethod("GetProofList", flags).Invoke(provider, null);
        }

        [Fact]
        public void EotaProofList_HoldsEachConcreteCheckOnce_WithAndWithoutReinforcement()
        {
            var checks = typeof(IUtilizationProofFactory).GetMethods()
                .Where(m => !m.Name.StartsWith("GetReinforcementProof"))
                .ToDictionary(m => m.Name, m => (object)Fake.Of<IUtilizationProof>());
            var vc = (IUtilizationProof)checks["GetAnchorProof_Vc"];
            var interaction = (IUtilizationProof)checks["GetAnchorProof_Nc_p_sp_Vc_cp_Interaction"];

            var withoutReinforcement = eotaProofList(checks);
            Assert.Single(withoutReinforcement, vc);
            Assert.Single(withoutReinforcement, interaction);

            var reinforcement = Fake.Of<IUtilizationProof>();
            checks["GetReinforcementProof_VrdRe"] = reinforcement;
            var withReinforcement = eotaProofList(checks);
            Assert.Single(withReinforcement, vc);
            Assert.Single(withReinforcement, interaction);
            Assert.Single(withReinforcement, reinforcement);
        }
    }
}
