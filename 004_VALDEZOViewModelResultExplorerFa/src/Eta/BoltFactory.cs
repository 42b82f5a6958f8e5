/*
 * Builds the rich-text result documents for bolt verification, one from a bolt's overall proof and
 * one for a single indexed proof. Both add paragraphs to a new Document in a fixed order:
 * description, then the verification location, tension, shear and interaction; the indexed variant
 * also inserts a conditions paragraph after the description. Units come from MeasurementService at
 * each call, so the text follows the current unit settings. The shear paragraph switches to a
 * lever-arm variant when Position.Bolt is a stand-off fixing. Early returns hand back an empty or
 * partly filled document instead of failing.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta
{
    public class BoltFactory : AbstractDocumentFactory
    {
        public BoltFactory() : base(DocumentVarnameFactory.Eta)
        {

        }

        /// <summary>
        /// Returns an empty document when boltProofTotal is null or the calculation service has no
        /// SelectedBolt. It returns a description-only document when there is no SelectedBoltProof.
        /// </summary>
        public Document CreateBoltsDetailsProofDocument(IBoltProofTotalETAD boltProofTotal)
        {
            var document = new Document();

            if (boltProofTotal == null)
                return document;

            // Name and diameter are read from the calculation service's SelectedBolt rather than
            // from the proof, so the heading follows the service's current selection.
            var clonedCalService = (this.CalculationService as ICalculationService);
            var unit = MeasurementService.MainLinearUnit;
            if (clonedCalService.SelectedBolt == null)
                return document;

            var par = this.CreateDescriptionParagraph(clonedCalService.SelectedBolt.Name, clonedCalService.SelectedBolt.Geometry.Diameter, boltProofTotal.IsSuccessful);
            document.Blocks.Add(par);

            if (boltProofTotal.SelectedBoltProof == null)
                return document;

            var proof = boltProofTotal.SelectedBoltProof;

            // The index passed is SelectedBoltProofIndex, which CreateVerificationParagraph prints
            // one-based.
            par = this.CreateVerificationParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.BindingProof, boltProofTotal.SelectedBoltProofIndex, proof.x);
            document.Blocks.Add(par);

            var tensionProof = boltProofTotal.SelectedBoltProof;
            par = this.CreateTensionProofParagraph(tensionProof);
            document.Blocks.Add(par);
            // The beta line is appended to the paragraph object already placed in Blocks, so it
            // appears under the tension entries.
            this.printBetaWithKey("BetaNd_s", tensionProof.BetaNd_s, par);

            // The lever-arm variant applies only to a stand-off fixing whose lever arm exceeds
            // 0.001 in the main linear unit. For example, a lever arm of 0.0005 falls back to the
            // plain shear paragraph.
            par = this.CreateShearProofParagraph(tensionProof, Position.Bolt.IsStandOffFixing && (Position.Bolt.LeverArm[unit] > 0.001));
            document.Blocks.Add(par);
            this.printBetaWithKey("BetaVd_s", tensionProof.BetaVd_s, par);

            par = this.CreateInteractionParagraph(tensionProof);
            document.Blocks.Add(par);

            return document;
        }

        /// <summary>
        /// boltProof must not be null, since only its SelectedBoltProof is checked. Unlike the
        /// details document, the bolt comes from the proof itself and the index is supplied by the
        /// caller.
        /// </summary>
        public Document CreateBoltsProofDocument(IBoltProofsPerLoadETAD boltProof, int index)
        {
            var document = new Document();
            var unit = MeasurementService.MainLinearUnit;

            if (boltProof.SelectedBoltProof == null)
                return document;

            //Description
            var par = this.CreateDescriptionParagraph(boltProof.SelectedBoltProof.Bolt.Name, boltProof.SelectedBoltProof.Bolt.Geometry.Diameter, boltProof.IsSuccessful);
            document.Blocks.Add(par);

            var condition = boltProof.SelectedBoltProof;
            //Conditions
            par = this.CreateConditionParagraph(condition);
            document.Blocks.Add(par);

            par = this.CreateVerificationParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.Verification, index, condition.x);
            document.Blocks.Add(par);

            var tensionProof = condition;
            par = this.CreateTensionProofParagraph(tensionProof);
            document.Blocks.Add(par);
            this.printBetaWithKey("BetaNd_s", tensionProof.BetaNd_s, par);

            par = this.CreateShearProofParagraph(tensionProof, Position.Bolt.IsStandOffFixing && (Position.Bolt.LeverArm[unit] > 0.001));
            document.Blocks.Add(par);
            this.printBetaWithKey("BetaVd_s", tensionProof.BetaVd_s, par);

            par = this.CreateInteractionParagraph(tensionProof);
            document.Blocks.Add(par);

            return document;
        }

        /// <summary>
        /// Produces the bracketed bolt name, a blank line, and the diameter in the main linear unit
        /// with its label. After another blank line it adds a bold verdict, green on success and
        /// red on failure.
        /// </summary>
        private Paragraph CreateDescriptionParagraph(string name, Linear diameter, bool isSuccessful)
        {
            var unit = MeasurementService.MainLinearUnit;

            var parti = new Paragraph();
            parti.AddLine(string.Format("[{0}]", name));
            parti.AddLine();
            parti.AddLine(string.Format("[{0} - {1}]", diameter.ToString(unit), Resources.GeneralResource.ScrewDiameter));
            parti.AddLine();

            if (isSuccessful)
                parti.AddLine(Resources.GeneralResource.VerificationOfScrewSuccessful, Color.Green, isBold: true);
            else
                parti.AddLine(Resources.GeneralResource.VerificationOfScrewNotSuccessful, Color.Red, isBold: true);

            return parti;
        }

        /// <summary>
        /// When validation passed, a single compliance line is added. Otherwise each validation
        /// message is added in red, in list order. A failed validation with an empty message list
        /// adds nothing after the header.
        /// </summary>
        private Paragraph CreateConditionParagraph(IBoltProofETAD proof)
        {
            var parti = createParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.Conditions);

            if (proof.ValidationProof.IsSuccessful)
            {
                parti.AddLine(Resources.GeneralResource.AllNecessaryConditionsAreComplied);
            }
            else
            {
                for (int i = 0; i < proof.ValidationProof.MessageList.Count; i++)
                {
                    parti.AddLine(proof.ValidationProof.MessageList[i].Message, Color.Red);
                }
            }

            return parti;
        }

        private Paragraph CreateVerificationParagraph(string header, int index, Linear x)
        {
            var unit = MeasurementService.MainLinearUnit;

            var parti = createParagraph(header, null);

            // Argument 0 is placed last in the format, so index 0 is shown as 1 after the Index
            // and LeftSided labels.
            parti.AddLine(string.Format("{1} ({2}) = {0}", index + 1, Resources.GeneralResource.Index, Resources.GeneralResource.LeftSided));
            parti.AddLine(string.Format("{1} ({2}) = {0}", x.ToString(unit), Resources.GeneralResource.Distance, Resources.GeneralResource.LeftSided));

            return parti;
        }

        /// <summary>
        /// Nd and NRdss are formatted in the main point-load unit. GammaNMss is passed unformatted
        /// from the bolt's ETA values.
        /// </summary>
        private Paragraph CreateTensionProofParagraph(IBoltProofETAD proof)
        {
            var unit = MeasurementService.MainPointloadUnit;

            return createParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.TensionProof,
                new DictionaryEntry("Nd", proof.Nd.ToString(unit)),
                new DictionaryEntry("NRd_s_s", proof.NRdss.ToString(unit)),
                new DictionaryEntry("Gamma_Mss_N", proof.Bolt.ValuesAs<IBoltValuesETA>().GammaNMss));
        }

        /// <summary>
        /// Both variants share the Vd, VRdss and Gamma_Mss_V entries. The lever-arm variant appends
        /// the WithLevelArm text after a space and adds M0Rks and MRkss in the main point-moment
        /// unit. linearUnit is read here but is not used by either branch.
        /// </summary>
        private Paragraph CreateShearProofParagraph(IBoltProofETAD proof, bool withLeverArm)
        {
            var unit = MeasurementService.MainPointloadUnit;
            var linearUnit = MeasurementService.MainLinearUnit;

            if (withLeverArm)
            {
                var pointMomentUnit = MeasurementService.MainPointMomentUnit;
                return createParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.ShearProof + " " + VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.WithLevelArm,
                new DictionaryEntry("Vd", proof.Vd.ToString(unit)),
                new DictionaryEntry("VRd_s_s", proof.VRdss.ToString(unit)),
                new DictionaryEntry("Gamma_Mss_V", proof.Bolt.ValuesAs<IBoltValuesETA>().GammaMss),
                new DictionaryEntry("M0Rkss", proof.Bolt.ValuesAs<IBoltValuesETA>().M0Rks.ToString(pointMomentUnit)),
                new DictionaryEntry("MRkss", proof.MRkss.ToString(pointMomentUnit)));
            }
            return createParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.ShearProof,
                new DictionaryEntry("Vd", proof.Vd.ToString(unit)),
                new DictionaryEntry("VRd_s_s", proof.VRdss.ToString(unit)),
                new DictionaryEntry("Gamma_Mss_V", proof.Bolt.ValuesAs<IBoltValuesETA>().GammaMss));
        }

        /// <summary>
        /// Prints the combined beta only when it exceeds 0.001. For example, a value of 0 or 0.0008
        /// adds the VerificationNotNecessary line instead.
        /// </summary>
        private Paragraph CreateInteractionParagraph(IBoltProofETAD proof)
        {
            var par = createParagraph(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.Interaction, null);

            if (proof.BetaNds2_BetaVds2 > 0.001)
            {
                printBetaWithKey("BetaNds2_BetaVds2", proof.BetaNds2_BetaVds2, par);
            }
            else
            {
                par.AddLine(VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource.VerificationNotNecessary);
            }

            return par;
        }
    }
}
