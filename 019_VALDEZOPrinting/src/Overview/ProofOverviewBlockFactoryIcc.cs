/*
 * Builds the text lines for the proof overview. Each of the three block methods first fetches the
 * decisive proof from the provider and stores it in a field. It then emits a bold heading followed
 * by one line per check. getLine assembles each check line from three parts: a description chosen
 * by getDescription, the operand rewritten by ToPhi, and the provider's utilization, formatted or
 * replaced by the 'unnecessary' text. The stored decisive proof is the only state shared between
 * calls, and getLine reads it to mark the matching line. Column positions come from TabVarname and
 * TabValue.
 */
using FentaVan.Extensions;
using FentaVan.Formula;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Printing.Overview
{
    internal class ProofOverviewBlockFactoryIcc :
        IProofOverviewBlockFactory
    {
        private readonly IProofProviderIcc m_proofProvider;
        /// <summary>
        /// Set at the start of each block method and read by IsDecisiveProof. It stays null until
        /// the first of those calls, so no line can be marked before then.
        /// </summary>
        private IUtilizationProof m_decisiveProof = null;

        public ProofOverviewBlockFactoryIcc(IProofProviderIcc proofProvider)
        {
            // The provider is required because it supplies both the operand symbols and the
            // utilization proofs for every line.
            m_proofProvider = proofProvider.ThrowIfNull(nameof(proofProvider));
        }

        /// <summary>
        /// Tab position passed to ToTab for the operand column of each line. It stays at 0 unless
        /// the caller sets it before building lines.
        /// </summary>
        public double TabVarname { get; set; }

        /// <summary>
        /// Tab position passed to ToTab for the utilization column.
        /// </summary>
        public double TabValue { get; set; }

        /// <summary>
        /// Returns the same provider held in the field. The list entries read operands through this
        /// property and proofs through the field, so both come from one object.
        /// </summary>
        public IProofProviderIcc ProofProvider
        {
            get
            {
                return m_proofProvider;
            }
        }

        public string[] GetScrewProofs()
        {
            // Refreshed before the list initializer runs, so every getLine call below compares
            // against the provider's current decisive proof rather than one left over from an
            // earlier call.
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            // Lines come out in a fixed order: the heading, then tension, then shear without and
            // with level arm, then their interaction.
            return new List<string>
            {
                Resources.ResultResource.VerificationsForSpecialScrew.ToBold(),
                getLine(ProofProvider.Nss, m_proofProvider.GetUtilizationOfProof_Nss()),
                getLine(ProofProvider.Vss, m_proofProvider.GetUtilizationOfProof_Vss()),
                getLine(ProofProvider.VssM, m_proofProvider.GetUtilizationOfProof_VssM()),
                getLine(ProofProvider.NssVssInteraction, m_proofProvider.GetUtilizationOfProof_NssVssInteraction()),

            }.ToArray();
        }

        public string[] GetChannelProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            // The string.Empty entries yield blank lines that split the channel checks into three
            // groups: lip checks, bending checks, and anchor and connection checks.
            return new List<string>
            {
                Resources.ResultResource.VerificationsForAnchorChannel.ToBold(),

                getLine(ProofProvider.Nsl, m_proofProvider.GetUtilizationOfProof_Nsl()),
                getLine(ProofProvider.Vsl, m_proofProvider.GetUtilizationOfProof_Vsl()),
                getLine(ProofProvider.Vsl_x, m_proofProvider.GetUtilizationOfProof_Vsl_x()),
                getLine(ProofProvider.NslVslInteraction, m_proofProvider.GetUtilizationOfProof_NslVslInteraction()),
                string.Empty, //BlankLine
                getLine(ProofProvider.BendingResistance, m_proofProvider.GetUtilizationOfProof_BendingResistance()),
                getLine(ProofProvider.NslMslVslInteraction, m_proofProvider.GetUtilizationOfProof_NslMslVslInteraction()),

                string.Empty, //BlankLine

                getLine(ProofProvider.Nsa, m_proofProvider.GetUtilizationOfProof_Nsa()),
                getLine(ProofProvider.Nsc, m_proofProvider.GetUtilizationOfProof_Nsc()),
                getLine(ProofProvider.Vsa, m_proofProvider.GetUtilizationOfProof_Vsa()),
                getLine(ProofProvider.Vsc,m_proofProvider.GetUtilizationOfProof_Vsc()),
                getLine(ProofProvider.Vsa_x,m_proofProvider.GetUtilizationOfProof_Vsa_x()),
                getLine(ProofProvider.Vsc_x, m_proofProvider.GetUtilizationOfProof_Vsc_x()),
                getLine(ProofProvider.NsaNsc_VsaVsc_VsaxVscxInteraction, m_proofProvider.GetUtilizationOfProof_NsaNsc_VsaVsc_VsaxVscxInteraction()),

           }.ToArray();
        }

        public string[] GetConcreteProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            // Follows the screw block's pattern: the heading first, then one line per concrete
            // check in the order listed.
            return new List<string>
            {
                Resources.ResultResource.VerificationsForConcrete.ToBold(),

                getLine(ProofProvider.Np, m_proofProvider.GetUtilizationOfProof_Np()),
                getLine(ProofProvider.Ncb, m_proofProvider.GetUtilizationOfProof_Ncb()),
                getLine(ProofProvider.Vcb, m_proofProvider.GetUtilizationOfProof_Vcb()),
                getLine(ProofProvider.Vcb90, m_proofProvider.GetUtilizationOfProof_Vcb90()),
                getLine(ProofProvider.Vcp,  m_proofProvider.GetUtilizationOfProof_Vcp()),
                getLine(ProofProvider.Vcb_x,  m_proofProvider.GetUtilizationOfProof_Vcb_x()),
                getLine(ProofProvider.Vcb_x1,  m_proofProvider.GetUtilizationOfProof_Vcb_x1()),
                getLine(ProofProvider.Vcp_x,  m_proofProvider.GetUtilizationOfProof_Vcp_x()),
                getLine(ProofProvider.NncVncyVncxInteraction,  m_proofProvider.GetUtilizationOfProof_NncVncyVncxInteraction()),
            }.ToArray();
        }

        #region Other areas like Reinforcemnet, FireProof and Fatique, may apply later for IWC
        public string[] GetReinforcementProofs()
        {
            return null;
        }

        public string[] GetFireExposureProofs()
        {
            return null;
        }

        public string[] GetFatiqueLoadingProofs()
        {
            return null;
        }
        #endregion

        #region Utlities for IWC itself

        /// <summary>
        /// Builds one line from three segments: the description text, the operand after ToPhi, and
        /// the utilization text. The last two are positioned with ToTab at TabVarname and TabValue.
        /// </summary>
        private string getLine(IOperand operand, IUtilizationProof proof)
        {
            string[] segments = new string[3];

            segments[0] = getDescription(operand);
            if (operand != null)
            {
                segments[1] = ToPhi(operand).ToPrintableString();
            }

            if (proof == null)
            {
                // A null proof from the provider prints the 'verification unnecessary' resource
                // instead of a utilization value.
                segments[2] = Resources.ResultResource.VerificationUnnecessary;
            }
            else
            {
                segments[2] = UtilizationFormater.Format(proof);
            }



            // Runs after the value text is chosen, so the marker is appended to whichever text was
            // picked. A null proof never gets the marker because IsDecisiveProof returns false for
            // it.
            if (IsDecisiveProof(proof))
            {
                segments[2] = string.Format("{0} </Segoe_UI_Symbol_Bold/#8678/>", segments[2]);
            }

            return string.Format("{0}{1}{2}", segments[0], segments[1].ToTab(TabVarname), segments[2].ToTab(TabValue));
        }

        /// <summary>
        /// Matches by Symbol through object.Equals, not by reference. A proof instance that differs
        /// from the decisive one but carries an equal symbol is still marked. Returns false when no
        /// decisive proof is stored.
        /// </summary>
        private bool IsDecisiveProof(IUtilizationProof proof)
        {
            if (m_decisiveProof == null) return false;

            if (proof == null) return false;

            return object.Equals(proof.Symbol, m_decisiveProof.Symbol);
        }

        /// <summary>
        /// Compares the operand with each provider operand in turn and returns the text of the
        /// first match. For example, Vsl gives "ChannelLipsFailureShort - Shear Perpendicular"
        /// built from the resources. Several interaction operands share the plain Interaction text,
        /// so the line's order within its block is what sets them apart.
        /// </summary>
        private string getDescription(IOperand symbol)
        {
            if (object.Equals(symbol, m_proofProvider.Nss))
            {
                return Resources.ResultResource.Tension;
            }
            else if (object.Equals(symbol, m_proofProvider.Vss))
            {
                return string.Format("{0} {1}", Resources.ResultResource.Shear, ToLowerFirstChar(Resources.ResultResource.WithoutLevelArm));
            }
            else if (object.Equals(symbol, m_proofProvider.NssVssInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            else if (object.Equals(symbol, m_proofProvider.Nsl))
            {
                return string.Format("{0} - {1}", Resources.ResultResource.ChannelLipsFailureShort, Resources.ResultResource.Tension);
            }
            else if (object.Equals(symbol, m_proofProvider.Vsl))
            {
                return string.Format("{0} - {1} {2}", Resources.ResultResource.ChannelLipsFailureShort, Resources.ResultResource.Shear, Resources.ResultResource.Perpendicular);
            }
            else if (object.Equals(symbol, m_proofProvider.Vsl_x))
            {
                return string.Format("{0} - {1} {2}", Resources.ResultResource.ChannelLipsFailureShort, Resources.ResultResource.Shear, Resources.ResultResource.Longitudinal);
            }
            else if (object.Equals(symbol, m_proofProvider.NslVslInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            else if (object.Equals(symbol, m_proofProvider.BendingResistance))
            {
                return Resources.ResultResource.FlexureOfChannel;
            }
            else if (object.Equals(symbol, m_proofProvider.Nsa))
            {
                return string.Format("{0} - {1}", Resources.ResultResource.Tension, Resources.ResultResource.Anchor);
            }
            else if (object.Equals(symbol, m_proofProvider.Nsc))
            {
                return string.Format("{0} - {1}", Resources.ResultResource.Tension, Resources.ResultResource.ConnectionBetweenAnchorAndChannel);
            }
            else if (object.Equals(symbol, m_proofProvider.Vsa))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Perpendicular, Resources.ResultResource.Anchor);
            }
            else if (object.Equals(symbol, m_proofProvider.Vsa_x))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Longitudinal, Resources.ResultResource.Anchor);
            }
            else if (object.Equals(symbol, m_proofProvider.Vsc))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Perpendicular, Resources.ResultResource.ConnectionBetweenAnchorAndChannel);
            }
            else if (object.Equals(symbol, m_proofProvider.Vsc_x))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Longitudinal, Resources.ResultResource.ConnectionBetweenAnchorAndChannel);
            }
            else if (object.Equals(symbol, m_proofProvider.Np))
            {
                return string.Format("{0} - {1}", Resources.ResultResource.Tension, Resources.ResultResource.PullOutFailure);
            }
            else if (object.Equals(symbol, m_proofProvider.Ncb))
            {
                return string.Format("{0} - {1}", Resources.ResultResource.Tension, Resources.ResultResource.ConcreteConeFailure);
            }
            else if (object.Equals(symbol, m_proofProvider.Vcb))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Perpendicular, Resources.ResultResource.ConcreteEdgeFailure);
            }
            else if (object.Equals(symbol, m_proofProvider.Vcb_x))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Longitudinal, Resources.ResultResource.ConcreteEdgeFailure);
            }
            else if (object.Equals(symbol, m_proofProvider.Vcb_x1))
            {
                return string.Format("{0} {1} - {2} {3}", Resources.ResultResource.Shear, Resources.ResultResource.Longitudinal, Resources.ResultResource.ConcreteEdgeFailure, Resources.ResultResource.LoadParallel);
            }
            else if (object.Equals(symbol, m_proofProvider.Vcp))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Perpendicular, Resources.ResultResource.PryOutFailure);
            }
            else if (object.Equals(symbol, m_proofProvider.Vcp_x))
            {
                return string.Format("{0} {1} - {2}", Resources.ResultResource.Shear, Resources.ResultResource.Longitudinal, Resources.ResultResource.PryOutFailure);
            }
            else if (object.Equals(symbol, m_proofProvider.Vcb90))
            {
                // Unlike the Vcb_x1 text, this one puts a comma before the LoadParallel part.
                return string.Format("{0} {1} - {2}, {3}", Resources.ResultResource.Shear, Resources.ResultResource.Perpendicular, Resources.ResultResource.ConcreteEdgeFailure, Resources.ResultResource.LoadParallel);
            }
            else if (object.Equals(symbol, m_proofProvider.NcbVcpInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            else if (object.Equals(symbol, m_proofProvider.MuMsflexVslInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            else if (object.Equals(symbol, m_proofProvider.NsaNsc_VsaVsc_VsaxVscxInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            else if (object.Equals(symbol, m_proofProvider.VssM))
            {
                return string.Format("{0} {1}", Resources.ResultResource.Shear, ToLowerFirstChar(Resources.ResultResource.WithLevelArm));
            }
            else if (object.Equals(symbol, m_proofProvider.NslMslVslInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            else if (object.Equals(symbol, m_proofProvider.NncVncyVncxInteraction))
            {
                return Resources.ResultResource.Interaction;
            }
            // An operand that matches none of the cases gets a fallback text with its printable
            // form, so an unmapped check still shows up in the output.
            return string.Format("Missing Description for {0}.", symbol.ToPrintableString());
        }

        /// <summary>
        /// Turn the first CHAR of a string to lower case;
        /// </summary>
        /// <param name="value">The string need to be modified.</param>
        /// <returns>The string started with lowercase.</returns>
        protected string ToLowerFirstChar(string value)
        {
            // Null or empty input is returned unchanged, which avoids the index access below.
            if (string.IsNullOrEmpty(value)) return value;

            // For example, "Without level arm" becomes "without level arm". Only the first
            // character changes, and ToLower uses the current culture.
            return value[0].ToString().ToLower() + value.Substring(1);
        }

        /// <summary>
        /// Prefixes the marker string onto each VarnameOperand name and recurses into both sides of
        /// an Operation. Operands of any other type come back unchanged.
        /// </summary>
        protected IOperand ToPhi(IOperand operand)
        {
            // The operand is passed through ThrowIfNull before its runtime type picks a branch.
            // IsAssignableFrom also accepts subclasses of either type.
            var type = operand.ThrowIfNull(nameof(operand)).GetType();
            if (typeof(VarnameOperand).IsAssignableFrom(type))
            {
                var varname = (VarnameOperand)operand;
                // The prefix check keeps a name from being prefixed twice. A VarnameOperand that
                // already has the prefix falls through and is returned as the same instance.
                if (!varname.Name.StartsWith("</SYM/#102/>"))
                {
                    // A new operand is built rather than changing Name in place, so the provider's
                    // operand stays as it was for later lookups such as getDescription's
                    // comparisons.
                    return new VarnameOperand
                    {
                        Name = "</SYM/#102/>" + varname.Name,
                        Index = varname.Index
                    };
                }
            }
            else if (typeof(Operation).IsAssignableFrom(type))
            {
                var operation = (Operation)operand;
                // Rebuilds the operation from the converted sides and keeps its operator. For
                // example, an operation over two varnames yields one whose names are both
                // prefixed.
                return new Operation
                {
                    Operand1 = ToPhi(operation.Operand1),
                    Operator = operation.Operator,
                    Operand2 = ToPhi(operation.Operand2),
                };
            }
            return operand;
        }


        #endregion
    }
}
