/*
 * Checks that the ETA utilization proof factory returns no utilization proof for the tension
 * anchor proof N_c when that anchor proof is missing or carries no utilization. The factory and
 * its two resolver interfaces are loaded by name from VALDEZO.BusinessModel. Both resolvers are
 * replaced by DispatchProxy fakes that answer from a dictionary, and the factory's
 * GetAnchorProof_Nc is then invoked through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using VALDEZO.Contracts;
using Xunit;

namespace VALDEZO.Tests.Project
{
    /// <summary>
    /// The ETA proof provider's utilization proofs (052). Judging a utilization against
    /// ProgramProperties.MaxStressUtilization needs WPF here (ProgramProperties reads the keyboard),
    /// so these cover the rule beneath it: which proofs yield a utilization at all.
    /// </summary>
    public class UtilizationProofTests
    {
        /// <summary>
        /// Answers each call with the value stored under the member's name (getters without "get_").
        /// </summary>
        public class Fake : DispatchProxy
        {
            public Dictionary<string, object> Values = new Dictionary<string, object>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // A property getter such as get_Beta_N_c is looked up as Beta_N_c, while an
                // ordinary method such as the resolver's GetAnchorProof_Nc keeps its full name.
                string name = targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name;
                object value;
                if (Values.TryGetValue(name, out value))
                    return value;
                // A member with no stored value returns its type's default instead of failing, so
                // an unset double reads 0 and an unset bool reads false.
                return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        private static object Create(Type type, Dictionary<string, object> values)
        {
            object proxy = DispatchProxy.Create(type, typeof(Fake));
            ((Fake)proxy).Values = values;
            return proxy;
        }

        private static IUtilizationProof AnchorProofNc(ITensionAnchorProofETAD proof)
        {
            Assembly model = Assembly.Load("VALDEZO.BusinessModel");
            Type resolverType = model.GetType("VALDEZO.BusinessModel.ProofProvider.Eta.IProofResolver");
            Type symbolsType = model.GetType("VALDEZO.BusinessModel.ProofProvider.Eta.ISymbolResolver");
            // The resolver's only answer is the proof under test, returned from GetAnchorProof_Nc;
            // the symbol resolver answers every call with a default.
            object resolver = Create(resolverType, new Dictionary<string, object> { { "GetAnchorProof_Nc", proof } });
            object symbols = Create(symbolsType, new Dictionary<string, object>());
            object factory = Activator.CreateInstance(model.GetType("VALDEZO.BusinessModel.ProofProvider.Eta.UtilizationProofFactory"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { resolver, symbols }, null);
            return (IUtilizationProof)factory.GetType().GetMethod("GetAnchorProof_Nc").Invoke(factory, null);
        }

        [Fact]
        public void UtilizationProof_IsLeftOutForAMissingProofOrAProofWithoutUtilization()
        {
            Assert.Null(AnchorProofNc(null));

            var withoutUtilization = (ITensionAnchorProofETAD)Create(typeof(ITensionAnchorProofETAD),
                new Dictionary<string, object> { { "Beta_N_c", -1.0 }, { "IsSuccessful", true } });
            // This proof reports success but has a negative Beta_N_c, which the test treats as a
            // proof without utilization, so no utilization proof may come back.
            Assert.Null(AnchorProofNc(withoutUtilization));
        }
    }
}
