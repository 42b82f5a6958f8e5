/*
 * Builds the formatted result documents for a seismic bolt (screw) verification, either for the
 * proof chosen across all load cases or for the proof of a single load case. Both public overrides
 * add paragraphs in the same fixed order: a description with the pass/fail verdict, the
 * conditions, the position checked, the tension proof, the shear proof and the interaction.
 * Quantities are formatted in the units currently selected on MeasurementService. The shear
 * paragraph switches to a lever-arm layout when the positioned bolt is a stand-off fixing whose
 * lever arm exceeds 0.001 in the main length unit.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System.Drawing;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota;

/// <summary>
/// Seismic variant of BoltFactory that overrides only the two document builders and reads
/// CalculationService, MeasurementService and Position, none of which is declared in this class.
/// </summary>
public class SeismicBoltFactory : BoltFactory
{
    public SeismicBoltFactory() : base()
    {

    }

    /// <summary>
    /// Returns an empty document when boltProofTotal is null or no bolt is selected, and a document
    /// with only the description when there is no selected proof. The bolt name and diameter come
    /// from the calculation service's selected bolt, not from the proof.
    /// </summary>
    public override Document CreateBoltsDetailsProofDocument(IBoltProofTotalEOTA boltProofTotal)
    {
        Document document = new Document();
        if (boltProofTotal != null)
        {
            ICalculationService calculationService = this.CalculationService;
            MeasurementUnit<Linear> lengthUnit = this.MeasurementService.MainLinearUnit;
            if (calculationService.SelectedBolt == null)
            {
                return document;
            }

            Paragraph paragraph = this.CreateDescriptionParagraph(calculationService.SelectedBolt.Name, calculationService.SelectedBolt.Geometry.Diameter, boltProofTotal.IsSuccessful);
            document.Blocks.Add(paragraph);
            if (boltProofTotal.SelectedBoltProof == null)
            {
                return document;
            }

            IBoltProofEOTA selectedBoltProof = boltProofTotal.SelectedBoltProof;

            paragraph = this.CreateConditionParagraph(selectedBoltProof);
            document.Blocks.Add(paragraph);

            // The header here is BindingProof, while the per-load builder uses Verification.
            // SelectedBoltProofIndex is passed on unchanged and shown one-based.
            paragraph = this.CreateVerificationParagraph(GeneralResource.BindingProof, boltProofTotal.SelectedBoltProofIndex, selectedBoltProof.x);
            document.Blocks.Add(paragraph);

            paragraph = this.CreateTensionProofParagraph(selectedBoltProof);
            document.Blocks.Add(paragraph);
            // The tension utilisation is appended to the paragraph after it is already in Blocks,
            // so it still appears inside that paragraph because the same object is modified.
            this.printBetaWithKey("BetaNd_s", selectedBoltProof.BetaNd_s, paragraph);

            // LeverArm is read in the main length unit, so the 0.001 threshold depends on which
            // unit is selected. A stand-off fixing with a lever arm of 0.0005 in that unit still
            // gets the plain shear layout.
            paragraph = this.CreateShearProofParagraph(selectedBoltProof, this.Position.Bolt.IsStandOffFixing && this.Position.Bolt.LeverArm[lengthUnit] > 0.001);
            document.Blocks.Add(paragraph);
            this.printBetaWithKey("BetaVd_s", selectedBoltProof.BetaVd_s, paragraph);

            paragraph = this.CreateInteractionParagraph(selectedBoltProof);
            document.Blocks.Add(paragraph);
        }
        return document;
    }

    /// <summary>
    /// Unlike the total builder, boltProof itself is dereferenced without a null check, and the
    /// name and diameter come from the proof's own Bolt. The caller supplies the zero-based index.
    /// </summary>
    public override Document CreateBoltsProofDocument(IBoltProofsPerLoadEOTA boltProof, int index)
    {
        Document document = new Document();
        MeasurementUnit<Linear> lengthUnit = this.MeasurementService.MainLinearUnit;
        if (boltProof.SelectedBoltProof == null)
        {
            return document;
        }

        Paragraph paragraph = this.CreateDescriptionParagraph(boltProof.SelectedBoltProof.Bolt.Name, boltProof.SelectedBoltProof.Bolt.Geometry.Diameter, boltProof.IsSuccessful);
        document.Blocks.Add(paragraph);

        IBoltProofEOTA selectedBoltProof = boltProof.SelectedBoltProof;
        paragraph = this.CreateConditionParagraph(selectedBoltProof);
        document.Blocks.Add(paragraph);

        paragraph = this.CreateVerificationParagraph(GeneralResource.Verification, index, selectedBoltProof.x);
        document.Blocks.Add(paragraph);

        paragraph = this.CreateTensionProofParagraph(selectedBoltProof);
        document.Blocks.Add(paragraph);
        this.printBetaWithKey("BetaNd_s", selectedBoltProof.BetaNd_s, paragraph);

        paragraph = this.CreateShearProofParagraph(selectedBoltProof, this.Position.Bolt.IsStandOffFixing && this.Position.Bolt.LeverArm[lengthUnit] > 0.001);
        document.Blocks.Add(paragraph);
        this.printBetaWithKey("BetaVd_s", selectedBoltProof.BetaVd_s, paragraph);

        paragraph = this.CreateInteractionParagraph(selectedBoltProof);
        document.Blocks.Add(paragraph);

        return document;
    }

    /// <summary>
    /// The name goes in brackets, followed by a blank line, the diameter in the main length unit
    /// and another blank line. The last line is the verdict, in green when isSuccessful is true and
    /// in red otherwise.
    /// </summary>
    private Paragraph CreateDescriptionParagraph(string name, Linear diameter, bool isSuccessful)
    {
        MeasurementUnit<Linear> lengthUnit = this.MeasurementService.MainLinearUnit;

        Paragraph paragraph = new Paragraph();
        paragraph.AddLine($"[{name}]");
        paragraph.AddLine();
        paragraph.AddLine($"[{diameter.ToString(lengthUnit)} - {GeneralResource.ScrewDiameter}]");
        paragraph.AddLine();

        if (isSuccessful)
        {
            paragraph.AddLine(GeneralResource.VerificationOfScrewSuccessful,
                                Color.Green, true);
        }
        else
        {
            paragraph.AddLine(GeneralResource.VerificationOfScrewNotSuccessful,
                                Color.Red, true);
        }

        return paragraph;
    }

    /// <summary>
    /// Lists every validation message in red when validation failed. A failed validation with an
    /// empty message list leaves only the header.
    /// </summary>
    private Paragraph CreateConditionParagraph(IBoltProofEOTA proof)
    {
        Paragraph paragraph = createParagraph(GeneralResource.Conditions);

        if (proof.ValidationProof.IsSuccessful)
        {
            paragraph.AddLine(GeneralResource.AllNecessaryConditionsAreComplied);
        }
        else
        {
            for (int i = 0; i < proof.ValidationProof.MessageList.Count; i++)
            {
                paragraph.AddLine(proof.ValidationProof.MessageList[i].Message, foreground: Color.Red);
            }
        }

        return paragraph;
    }

    private Paragraph CreateVerificationParagraph(string header, int index, Linear x)
    {
        MeasurementUnit<Linear> lengthUnit = this.MeasurementService.MainLinearUnit;

        Paragraph paragraph = createParagraph(header, null);
        // The index is zero-based, so an index of 0 is printed as "= 1".
        paragraph.AddLine($"{GeneralResource.Index} ({GeneralResource.LeftSided}) = {index + 1}");
        paragraph.AddLine($"{GeneralResource.Distance} ({GeneralResource.LeftSided}) = {x.ToString(lengthUnit)}");
        return paragraph;
    }

    /// <summary>
    /// Forces are formatted in the main point-load unit, while the partial safety factor Gamma_MsN
    /// is passed as a raw value without any unit.
    /// </summary>
    private Paragraph CreateTensionProofParagraph(IBoltProofEOTA proof)
    {
        var pointloadUnit = this.MeasurementService.MainPointloadUnit;

        return this.createParagraph(GeneralResource.TensionProof,
            new System.Collections.DictionaryEntry("Nd", proof.Nd.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("NRd_s_s_eq", proof.NRdss.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("Gamma_Mss_N", proof.Gamma_MsN));
    }

    /// <summary>
    /// The lever-arm layout appends M0Rks, taken from the bolt's EOTA values through a cast to
    /// IBoltProof, then MRkss and the moment-related values. Both moments are shown in the
    /// point-moment unit, la in the length unit, and AlphaM with two decimals.
    /// </summary>
    private Paragraph CreateShearProofParagraph(IBoltProofEOTA proof, bool withLeverArm)
    {
        var pointloadUnit = this.MeasurementService.MainPointloadUnit;
        var linearUnit = this.MeasurementService.MainLinearUnit;
        if (withLeverArm)
        {
            var pointMomentUnit = this.MeasurementService.MainPointMomentUnit;
            return this.createParagraph(GeneralResource.ShearProof + " " + GeneralResource.WithLevelArm,
                new System.Collections.DictionaryEntry("VbEd_x", proof.Vd_x.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("VbEd_y", proof.Vd_y.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("VbEd", proof.VbEd.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("VRd_s_s_eq", proof.VRdss.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("Gamma_Mss_V", proof.Gamma_MsV),
            new System.Collections.DictionaryEntry("M0Rkss", ((IBoltProof)proof).Bolt.ValuesAs<IBoltValuesEOTA>().M0Rks.ToString(pointMomentUnit)),
            new System.Collections.DictionaryEntry("MRkss", proof.MRkss.ToString(pointMomentUnit)),
            new System.Collections.DictionaryEntry("la", proof.la.ToString(linearUnit)),
            new System.Collections.DictionaryEntry("AlphaM", proof.AlphaM.ToString("0.00")));
        }
        else
        {
            return this.createParagraph(GeneralResource.ShearProof,
            new System.Collections.DictionaryEntry("VbEd_x", proof.Vd_x.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("VbEd_y", proof.Vd_y.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("VbEd", proof.VbEd.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("VRd_s_s_eq", proof.VRdss.ToString(pointloadUnit)),
            new System.Collections.DictionaryEntry("Gamma_Mss_V", proof.Gamma_MsV));
        }
    }

    private Paragraph CreateInteractionParagraph(IBoltProofEOTA proof)
    {
        Paragraph paragraph = this.createParagraph(GeneralResource.Interaction, null);
        // The combined utilisation is printed only when it exceeds 0.001. A value of 0 or 0.0005
        // prints VerificationNotNecessary instead.
        if (proof.BetaNds_BetaVds_eq > 0.001)
        {
            this.printBetaWithKey("BetaNds_BetaVds", proof.BetaNds_BetaVds_eq, paragraph);
        }
        else
        {
            paragraph.AddLine(GeneralResource.VerificationNotNecessary);
        }

        return paragraph;
    }
}
