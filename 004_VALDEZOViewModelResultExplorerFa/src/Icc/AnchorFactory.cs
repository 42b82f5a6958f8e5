/*
 * Turns the per-check results held in an IAnchorProofICC into Document objects, one public method
 * per check. Each method reads one entry from proof.MaxProofs and returns an empty Document when
 * that entry is null. Otherwise it appends paragraphs in a fixed order: anchor position and load
 * offset, then the acting load, then the resistance values followed by the check's beta line.
 * Forces and lengths are shown in the main units MeasurementService reports when the method runs.
 * The Anchor property must be set before a call if the anchor's x position should appear. The
 * private helper printLoadOffset writes the position and offset lines for most checks.
 */
using System.Collections;
using System.Linq;
using SellaVia.Measurement;
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using VALDEZO.Contracts;
using VALDEZO.Services;
using RD = VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Icc
{
    /// <summary>
    /// ICC fabrikasında, öğeleri dökümantasyona kaydeden interaksiyon fabrikasını temsil eder.
    /// </summary>
    public class AnchorFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofICC>
    {
        /// <summary>
        /// <see cref="AnchorFactory"/> sınıfı için yeni bir örnek oluşturur.
        /// </summary>
        public AnchorFactory() : base(DocumentVarnameFactory.Icc) { }

        /// <summary>
        /// Ankkaij kesit özelliklerini alır veya ayarlar
        /// </summary>
        public IAnchor Anchor { get; set; }

        /// <summary>
        /// Beton Çekme Dağılma koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Çekme Dağılma koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofICC proof)
        {
            // Only the inner Npn result may be null. proof, MaxProofs and N_p are dereferenced
            // directly, so a null at any of those levels throws rather than giving an empty
            // document.
            var proof_Npn = proof.MaxProofs.N_p.Npn;

            // The document is created before the null check, so the caller always gets a Document
            // back. When no Npn result exists, it has no blocks.
            var doc = new Document();

            // Everything below runs only for an existing result, so the three paragraphs are
            // either all present or all absent.
            if (proof_Npn is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                // The unit is read once per call, so every force in this document uses the same
                // unit. The text is fixed when it is built, so later unit changes don't alter an
                // already created document.
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x, dx
                par = new Paragraph();
                // printLoadOffset takes the max-effect entry N_p, not its inner Npn, because it
                // needs dx. It writes the anchor x line (only when Anchor is set) and the dx/xs1
                // line into this first paragraph.
                printLoadOffset(proof.MaxProofs.N_p, par);
                doc.Blocks.Add(par);

                // Nua
                par = createParagraph(RD.Influence, ("Nua", proof_Npn.Nua.ToString(unitForce)));
                // The influence paragraph holds just the acting load Nua, formatted in the force
                // unit, under the RD.Influence heading.
                doc.Blocks.Add(par);

                // Np, Npn, Phi_Npn
                par = createParagraph($"{RD.ConcreteCollapse} - {RD.Extraction}",
                                      ("Np", proof_Npn.Np.ToString(unitForce)),
                                      ("Psi_cP", proof_Npn.Psi_cp),
                                      ("Npn", proof_Npn.Npn.ToString(unitForce)),
                                      ("Phi_Npn", proof_Npn.Phi_pn),
                                      (Position.DesignCodeOptions.Icc.IsSeismicDesign ? "Phi_x_Npn_x_075" : "Phi_x_Npn", proof_Npn.Phi_x_Npn.ToString(unitForce)));

                // The last label in the list above becomes Phi_x_Npn_x_075 when
                // Position.DesignCodeOptions.Icc.IsSeismicDesign is true. The value shown is
                // Phi_x_Npn either way; only the label changes. printBeta then appends the beta
                // line to the same paragraph before it is added, so the beta follows the listed
                // values.
                printBeta(proof_Npn.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Çelik Kırılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Çelik Kırılma koşulunun ilgili dökümantasyonu</returns>
        public Document CreateSteelCollapseAnchorNProofDocument(IAnchorProofICC proof)
        {
            // Same three-paragraph layout as the Npn document, driven by the inner Nsa result of
            // N_sa. N_sa itself must be non-null.
            var proof_Nsa = proof.MaxProofs.N_sa.Nsa;

            var doc = new Document();

            if (proof_Nsa is not null)
            {
                // Only the force unit is needed here, because every value in this document is
                // either a force or a plain factor.
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x, dx
                par = new Paragraph();
                // The offset comes from N_sa, the max-effect entry, while the printed values come
                // from its Nsa result.
                printLoadOffset(proof.MaxProofs.N_sa, par);
                doc.Blocks.Add(par);

                // Nua
                par = createParagraph(RD.Influence, ("Nua", proof_Nsa.Nua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Nsa
                par = createParagraph(RD.SteelFailureAnchor,
                                      ("Nsa", proof_Nsa.Nsa.ToString(unitForce)),
                                      ("Phi_Nsa", proof_Nsa.Phi_Nsa),
                                      ("Phi_x_Nsa", proof_Nsa.Phi_x_Nsa.ToString(unitForce)));

                // This check has no seismic label switch; Phi_x_Nsa is always shown under its own
                // name.
                printBeta(proof_Nsa.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Anker Kesitiyle Kanal Bağlantısındaki çelik Kırılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Anker Kesitiyle Kanal Bağlantısındaki çelik Kırılma koşulunun ilgili dökümantasyonu</returns>
        public Document CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Nsc result of N_sc. An empty document comes back when it is null; a
            // null N_sc throws.
            var proof_Nsc = proof.MaxProofs.N_sc.Nsc;

            var doc = new Document();

            if (proof_Nsc is not null)
            {
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x, dx
                par = new Paragraph();
                // The position/offset paragraph is built from N_sc so that dx matches the case the
                // Nsc values belong to.
                printLoadOffset(proof.MaxProofs.N_sc, par);
                doc.Blocks.Add(par);

                // Nua
                par = createParagraph(RD.Influence, ("Nua", proof_Nsc.Nua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Nsc
                par = createParagraph(RD.SteelFailureConnectionBetweenAnchorAndChannel,
                                      ("Nsc", proof_Nsc.Nsc.ToString(unitForce)),
                                      ("Phi_Nsc", proof_Nsc.Phi_Nsc),
                                      ("Phi_x_Nsc", proof_Nsc.Phi_x_Nsc.ToString(unitForce)));

                // The beta line is appended to the Nsc resistance paragraph, which is then added
                // as the third block.
                printBeta(proof_Nsc.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Beton Koni Kırılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Koni Kırılma tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Ncb result of N_cb. The layout matches the other tension checks,
            // with the length values S_cr_N and C_cr_N added.
            var proof_Ncb = proof.MaxProofs.N_cb.Ncb;

            var doc = new Document();

            if (proof_Ncb is not null)
            {
                // Both units are used here: force for Nb, Ncb and Phi_x_Ncb, and length for S_cr_N
                // and C_cr_N. The Psi factors are passed as they are.
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // The first block comes from N_cb through printLoadOffset, as in the other tension
                // checks.
                printLoadOffset(proof.MaxProofs.N_cb, par);
                doc.Blocks.Add(par);

                // Nua görselleme
                par = createParagraph(RD.Influence, ("Nua", proof_Ncb.Nua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Nb, Ncb, Phi_Ncb, Phi_x_Ncb
                par = createParagraph(RD.ConcreteConeFailure,
                                      ("Nb", proof_Ncb.Nb.ToString(unitForce)),
                                      ("Ncb", proof_Ncb.Ncb.ToString(unitForce)),
                                      ("Phi_Ncb", proof_Ncb.Phi_Ncb),
                                      (Position.DesignCodeOptions.Icc.IsSeismicDesign ? "Phi_x_Ncb_x_075" : "Phi_x_Ncb", proof_Ncb.Phi_x_Ncb.ToString(unitForce)),
                                      ("Psi_cN", proof_Ncb.Psi_cN),
                                      ("Psi_coN", proof_Ncb.Psi_coN),
                                      ("Psi_cpN", proof_Ncb.Psi_cpN),
                                      ("Psi_edN", proof_Ncb.Psi_edN),
                                      ("Psi_sN", proof_Ncb.Psi_sN),
                                      ("S_cr_N", proof_Ncb.S_cr_N.ToString(unitLinear)),
                                      ("C_cr_N", proof_Ncb.C_cr_N.ToString(unitLinear)));

                // As in the Npn document, the Phi_x_Ncb label gains the _x_075 suffix under
                // seismic design while the value stays the same. The beta line closes the
                // resistance paragraph.
                printBeta(proof_Ncb.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Beton Yanal Yüzey Dağılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Yanal Yüzey Dağılma tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapseConcreteSideFaceBlowoutProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Nsb result of N_sb and writes the side-face blowout values.
            var proof_Nsb = proof.MaxProofs.N_sb.Nsb;

            var doc = new Document();

            if (proof_Nsb is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // The offset paragraph is built from N_sb, the max-effect entry that carries dx.
                printLoadOffset(proof.MaxProofs.N_sb, par);
                doc.Blocks.Add(par);

                // Nua görselleme
                par = createParagraph(RD.Influence, ("Nua", proof_Nsb.Nua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // N0sb, Nsb, Phi_Nsb, Phi_x_Nsb
                par = createParagraph(RD.ConcreteSideFaceBlowout,
                                      ("N0sb", proof_Nsb.N0sb.ToString(unitForce)),
                                      ("Nsb", proof_Nsb.Nsb.ToString(unitForce)),
                                      ("Phi_Nsb", proof_Nsb.Phi_Nc),
                                      (Position.DesignCodeOptions.Icc.IsSeismicDesign ? "Phi_x_Nsb_x_075" : "Phi_x_Nsb", proof_Nsb.Phi_x_Nsb.ToString(unitForce)),
                                      ("Psi_cNb", proof_Nsb.Psi_c_Nb),
                                      ("Psi_coNb", proof_Nsb.Psi_co_Nb),
                                      ("Psi_gNb", proof_Nsb.Psi_g_Nb),
                                      ("Psi_hNb", proof_Nsb.Psi_h_Nb),
                                      ("Psi_sNb", proof_Nsb.Psi_s_Nb),
                                      ("S_cr_Nb", proof_Nsb.s_cr_Nb.ToString(unitLinear)),
                                      ("C_cr_Nb", proof_Nsb.c_cr_Nb.ToString(unitLinear)));

                // The Phi_Nsb label shows the Phi_Nc property of the result. The seismic label
                // switch applies to Phi_x_Nsb. The beta line is appended last.
                printBeta(proof_Nsb.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// 90° Tek Yönlü Anker Kolonlardaki Beton Yanal Yüzey Dağılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>90° Tek Yönlü Anker Kolonlardaki Beton Yanal Yüzey Dağılma tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapseConcreteSideFaceBlowout90ProofDocument(IAnchorProofICC proof)
        {
            // Variant for the N_sb90 entry. Its list leaves out Psi_gNb and Psi_sNb, which the
            // N_sb document includes. It reuses the ConcreteSideFaceBlowout heading and the same
            // labels.
            var proof_Nsb90 = proof.MaxProofs.N_sb90.Nsb90;

            var doc = new Document();

            if (proof_Nsb90 is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // The offset is taken from N_sb90 so dx belongs to this check's governing case.
                printLoadOffset(proof.MaxProofs.N_sb90, par);
                doc.Blocks.Add(par);

                // Nua görselleme
                par = createParagraph(RD.Influence, ("Nua", proof_Nsb90.Nua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // N0sb, Nsb, Phi_Nsb, Phi_x_Nsb
                par = createParagraph(RD.ConcreteSideFaceBlowout,
                                      ("N0sb", proof_Nsb90.N0sb.ToString(unitForce)),
                                      ("Nsb", proof_Nsb90.Nsb.ToString(unitForce)),
                                      ("Phi_Nsb", proof_Nsb90.Phi_Nc),
                                      (Position.DesignCodeOptions.Icc.IsSeismicDesign ? "Phi_x_Nsb_x_075" : "Phi_x_Nsb", proof_Nsb90.Phi_x_Nsb.ToString(unitForce)),
                                      ("Psi_cNb", proof_Nsb90.Psi_c_Nb),
                                      ("Psi_coNb", proof_Nsb90.Psi_co_Nb),
                                      ("Psi_hNb", proof_Nsb90.Psi_h_Nb),
                                      ("S_cr_Nb", proof_Nsb90.s_cr_Nb.ToString(unitLinear)),
                                      ("C_cr_Nb", proof_Nsb90.c_cr_Nb.ToString(unitLinear)));

                // Same seismic label switch and beta placement as the N_sb document.
                printBeta(proof_Nsb90.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Beton Kesitinden Dışlama tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Kesitinden Dışlama tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Vcp result of V_cp. This is a shear check, so the acting load shown
            // is Vua instead of Nua.
            var proof_Vcp = proof.MaxProofs.V_cp.Vcp;

            var doc = new Document();

            if (proof_Vcp is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x, dx
                par = new Paragraph();
                // printLoadOffset receives V_cp, which supplies the dx shown for this shear check.
                printLoadOffset(proof.MaxProofs.V_cp, par);
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua", proof_Vcp.Vua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Nb, Ncb, Vcp, Phi_Vcp
                par = createParagraph(RD.PryOutFailure,
                                      ("Nb", proof_Vcp.Nb.ToString(unitForce)),
                                      ("Ncb", proof_Vcp.Ncb.ToString(unitForce)),
                                      ("kcp", proof_Vcp.kcp),
                                      ("Phi_Vcp", proof_Vcp.Phi_Vcp),
                                      ("Vcp", proof_Vcp.Vcp.ToString(unitForce)),
                                      ("Phi_x_Vcp", proof_Vcp.Phi_x_Vcp.ToString(unitForce)),
                                      ("Psi_cN", proof_Vcp.Psi_cN),
                                      ("Psi_coN", proof_Vcp.Psi_coN),
                                      ("Psi_cpN", proof_Vcp.Psi_cpN),
                                      ("Psi_edN", proof_Vcp.Psi_edN),
                                      ("Psi_sV", proof_Vcp.Psi_sV));

                // The list mixes tension terms (Nb, Ncb and the Psi_*N factors) with kcp and the
                // shear values, under the PryOutFailure heading. The beta line follows them.
                printBeta(proof_Vcp.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Beton Kesitinden Dışlama Tespiti x doğrultusu tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Kesitinden Dışlama Tespiti x doğrultusu tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapsePryOutFailureProofDocument_x(IAnchorProofICC proof)
        {
            // Vcp_x is taken straight from MaxProofs with no inner result property. No
            // printLoadOffset call follows, so no dx line is written for this check.
            var proof_Vcp_x = proof.MaxProofs.Vcp_x;

            var doc = new Document();

            if (proof_Vcp_x is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                
                // The first paragraph holds only the anchor x line. When Anchor is null, it is
                // still added, but with no lines.
                if (Anchor is not null)
                    par.AddLine($"{RD.AnchorPosition}: x = {Anchor.x.ToString(unitLinear)}");
                
                // Adding the first block even when it is empty keeps the three-block order the
                // same as in the other documents.
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua_x", proof_Vcp_x.Vua_x.ToString(unitForce)));
                // The acting load here is Vua_x, formatted like the other forces.
                doc.Blocks.Add(par);

                // Nb, Ncb_x, Vcp_x, Phi_x_Vcp_x
                par = createParagraph(RD.PryOutFailure,
                                      ("Nb", proof_Vcp_x.Nb.ToString(unitForce)),
                                      ("Ncb_x", proof_Vcp_x.Ncb_x.ToString(unitForce)),
                                      ("kcp", proof_Vcp_x.kcp),
                                      ("Phi_cN", proof_Vcp_x.Phi_cN),
                                      ("Vcp_x", proof_Vcp_x.Vcp_x.ToString(unitForce)),
                                      ("Phi_x_Vcp_x", proof_Vcp_x.Phi_x_Vcp_x.ToString(unitForce)),
                                      ("Psi_sN_x", proof_Vcp_x.Psi_sN_x),
                                      ("Psi_coN", proof_Vcp_x.Psi_coN_x),
                                      ("Psi_cN", proof_Vcp_x.Psi_cN),
                                      ("Psi_edN", proof_Vcp_x.Psi_edN_x));

                // The Psi_coN and Psi_edN labels show the _x properties of the result. The beta
                // line is appended to the pry-out paragraph.
                printBeta(proof_Vcp_x.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Çelik Kesitinden Dışlama tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Çelik Kesitinden Dışlama tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateSteelCollapseAnchorVProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Vsa result of V_sa. The resistance paragraph has two layouts, chosen
            // by comparing Vsa with Nsa.
            var proof_Vsa = proof.MaxProofs.V_sa.Vsa;

            var doc = new Document();

            if (proof_Vsa is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x, dx
                par = new Paragraph();
                // The first block is built from V_sa with printLoadOffset, giving the anchor x
                // line and the dx line.
                printLoadOffset(proof.MaxProofs.V_sa, par);
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua", proof_Vsa.Vua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Vsa
                if (proof_Vsa.Vsa.ValueSI <= proof_Vsa.Nsa.ValueSI)
                {
                    // This branch is taken when Vsa.ValueSI <= Nsa.ValueSI. Comparing SI values
                    // keeps the choice independent of the display unit. For example, Vsa = 10 kN
                    // and Nsa = 12 kN take this branch and write a single beta line; Vsa = 15 kN
                    // with the same Nsa takes the else branch.
                    par = createParagraph(RD.SteelFailureAnchor,
                                          ("Vsa", proof_Vsa.Vsa.ToString(unitForce)),
                                          ("Phi_Vsa", proof_Vsa.Phi_Vsa),
                                          ("Phi_x_Vsa", proof_Vsa.Phi_x_Vsa.ToString(unitForce)));

                    printBeta(proof_Vsa.Beta, par);
                }

                // Vsa,red
                else
                {
                    // This branch lists both Vsa and Vsa_red with their Phi products under the
                    // anchor-channel connection heading.
                    par = createParagraph(RD.SteelFailureConnectionBetweenAnchorAndChannel,
                                          ("Vsa", proof_Vsa.Vsa.ToString(unitForce)),
                                          ("Vsa_red", proof_Vsa.Vsa_red.ToString(unitForce)),
                                          ("Phi_Vsa", proof_Vsa.Phi_Vsa),
                                          ("Phi_x_Vsa", proof_Vsa.Phi_x_Vsa.ToString(unitForce)),
                                          ("Phi_x_Vsa_red", proof_Vsa.Phi_x_Vsa_red.ToString(unitForce)));

                    // Two labelled beta lines are written, Vsa first and then Vsa,red, each from
                    // its own property, instead of the single unlabelled Beta.
                    printBeta("Vsa", proof_Vsa.Beta_Vsa, par);
                    printBeta("Vsa,red", proof_Vsa.Beta_Vsa_red, par);
                }

                // par holds whichever branch's paragraph was built, so exactly one resistance
                // block is added.
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Çelik Kesitinden Dışlama tespiti x doğrultusu tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Çelik Kesitinden Dışlama tespiti x doğrultusu tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateSteelCollapseAnchorVProofDocument_x(IAnchorProofICC proof)
        {
            // Reads Vsa_x directly from MaxProofs. As with the other _x documents, the first block
            // shows only the anchor position, with no dx.
            var proof_Vsa_x = proof.MaxProofs.Vsa_x;

            var doc = new Document();

            if (proof_Vsa_x is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                
                // The anchor x line is written only when Anchor is set; otherwise the first block
                // is added empty.
                if (Anchor is not null)
                    par.AddLine($"{RD.AnchorPosition}: x = {Anchor.x.ToString(unitLinear)}");

                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua_x", proof_Vsa_x.Vua_x.ToString(unitForce)));
                doc.Blocks.Add(par);

                // The SteelFailureAnchor heading is used with the _x values of the result.
                par = createParagraph(RD.SteelFailureAnchor,
                                      ("Vsa_x", proof_Vsa_x.Vsa_x.ToString(unitForce)),
                                      ("Phi_Vsa_x", proof_Vsa_x.Phi_Vsa_x),
                                      ("Phi_x_Vsa_x", proof_Vsa_x.Phi_x_Vsa_x.ToString(unitForce)));

                // A single unlabelled beta line closes the paragraph.
                printBeta(proof_Vsa_x.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Anker Kesitiyle Kanal Bağlantısındaki Çelik Tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Anker Kesitiyle Kanal Bağlantısındaki Çelik Tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Vsc result of V_sc. The layout mirrors the Vsa document, with Vsc
            // compared against Nsc.
            var proof_Vsc = proof.MaxProofs.V_sc.Vsc;

            var doc = new Document();

            if (proof_Vsc is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // The offset paragraph is built from V_sc through printLoadOffset.
                printLoadOffset(proof.MaxProofs.V_sc, par);
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua", proof_Vsc.Vua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // The branch is chosen on SI values. When Vsc is not greater than Nsc, only Vsc
                // and its Phi product are listed, with one beta line.
                if (proof_Vsc.Vsc.ValueSI <= proof_Vsc.Nsc.ValueSI)
                {
                    par = createParagraph(RD.SteelFailureConnectionBetweenAnchorAndChannel,
                                          ("Vsc", proof_Vsc.Vsc.ToString(unitForce)),
                                          ("Phi_Vsc", proof_Vsc.Phi_Vsc),
                                          ("Phi_x_Vsc", proof_Vsc.Phi_x_Vsc.ToString(unitForce)));

                    printBeta(proof_Vsc.Beta, par);
                }
                else
                {
                    // The reduced layout adds Vsc_red and Phi_x_Vsc_red. Both branches use the
                    // same anchor-channel connection heading.
                    par = createParagraph(RD.SteelFailureConnectionBetweenAnchorAndChannel,
                                          ("Vsc", proof_Vsc.Vsc.ToString(unitForce)),
                                          ("Vsc_red", proof_Vsc.Vsc_red.ToString(unitForce)),
                                          ("Phi_Vsc", proof_Vsc.Phi_Vsc),
                                          ("Phi_x_Vsc", proof_Vsc.Phi_x_Vsc.ToString(unitForce)),
                                          ("Phi_x_Vsc_red", proof_Vsc.Phi_x_Vsc_red.ToString(unitForce)));

                    // Two labelled beta lines are written, Vsc and then Vsc,red.
                    printBeta("Vsc", proof_Vsc.Beta_Vsc, par);
                    printBeta("Vsc,red", proof_Vsc.Beta_Vsc_red, par);
                }

                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Anker Kesitiyle Kanal Bağlantısındaki Çelik Tespiti koşulunun ilgili koordinat dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Anker Kesitiyle Kanal Bağlantısındaki Çelik Tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateSteelCollapseConnectionAnchorChannelVProofDocument_x(IAnchorProofICC proof)
        {
            // Reads Vsc_x directly from MaxProofs. The first block carries only the anchor x line.
            var proof_Vsc_x = proof.MaxProofs.Vsc_x;

            var doc = new Document();

            if (proof_Vsc_x is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x
                par = new Paragraph();

                // With Anchor null the first paragraph stays empty but is still added, so the
                // block order does not change.
                if (Anchor is not null)
                    par.AddLine($"{RD.AnchorPosition}: x = {Anchor.x.ToString(unitLinear)}");

                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua_x", proof_Vsc_x.Vua_x.ToString(unitForce)));
                doc.Blocks.Add(par);

                // The values are listed under the SteelFailureAnchor heading.
                par = createParagraph(RD.SteelFailureAnchor,
                                      ("Vsc_x", proof_Vsc_x.Vsc_x.ToString(unitForce)),
                                      ("Phi_Vsc_x", proof_Vsc_x.Phi_Vsc_x),
                                      ("Phi_x_Vsc_x", proof_Vsc_x.Phi_x_Vsc_x.ToString(unitForce)));

                // The beta line comes from the Beta of Vsc_x.
                printBeta(proof_Vsc_x.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Beton Kenar Dağılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Kenar Dağılma tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Vcb result of V_cb. It lists the edge-failure factors, the lengths
            // C_cr_V and S_cr_V, then the resistance values.
            var proof_Vcb = proof.MaxProofs.V_cb.Vcb;

            var doc = new Document();

            if (proof_Vcb is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // The offset paragraph for the shear edge check comes from V_cb.
                printLoadOffset(proof.MaxProofs.V_cb, par);
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua", proof_Vcb.Vua.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Vb, Vcb, Phi_Vcb, Phi_x_Vcb
                par = createParagraph(RD.ConcreteEdgeFailure,
                                      ("Vb", proof_Vcb.Vb.ToString(unitForce)),
                                      ("C_cr_V", proof_Vcb.C_cr_V.ToString(unitLinear)),
                                      ("Psi_coV", proof_Vcb.Psi_coV),
                                      ("Psi_cV", proof_Vcb.Psi_cV),
                                      ("Psi_hV", proof_Vcb.Psi_hV),
                                      ("Psi_sV", proof_Vcb.Psi_sV),
                                      ("S_cr_V", proof_Vcb.S_cr_V.ToString(unitLinear)),
                                      ("Vcb", proof_Vcb.Vcb.ToString(unitForce)),
                                      ("Phi_Vcb", proof_Vcb.Phi_Vcb),
                                      ("Phi_x_Vcb", proof_Vcb.Phi_x_Vcb.ToString(unitForce)));

                // The beta line closes the edge-failure paragraph.
                printBeta(proof_Vcb.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Builds the edge-failure document for the Vcb_x entry. The first block holds only the
        /// anchor x line, and the resistance paragraph includes two area values.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeFailureProofDocument_x(IAnchorProofICC proof)
        {
            var proof_Vcb_x = proof.MaxProofs.Vcb_x;

            var doc = new Document();

            if (proof_Vcb_x is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                // The area values AVc and AVco below are formatted by hand. Each is the number
                // from get_Value in this unit, formatted with MeasurementService.Format for the
                // unit, followed by the unit's symbol. Forces and lengths use ToString(unit)
                // instead.
                var unitArea = MeasurementService.MainSurfaceUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();

                // The anchor x line appears only when Anchor is set; no dx line is written for
                // this check.
                if (Anchor is not null)
                    par.AddLine($"{RD.AnchorPosition}: x = {Anchor.x.ToString(unitLinear)}");

                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua_x", proof_Vcb_x.Vua_x.ToString(unitForce)));
                // The acting load is Vua_x.
                doc.Blocks.Add(par);

                // AVc, AVco, Vb_x, Vcb_x, Phi_x_Vcb_x
                par = createParagraph(RD.ConcreteEdgeFailure,
                                      ("AVc", $"{proof_Vcb_x.AVc.get_Value(unitArea).ToString(MeasurementService.Format(unitArea))} {unitArea.Symbol}"),
                                      ("AVco", $"{proof_Vcb_x.AVco.get_Value(unitArea).ToString(MeasurementService.Format(unitArea))} {unitArea.Symbol}"),
                                      ("Ca2_red", proof_Vcb_x.ca2_red.ToString(unitLinear)),
                                      ("Psi_cV", proof_Vcb_x.Psi_cV),
                                      ("Psi_edV", proof_Vcb_x.Psi_edV),
                                      ("Psi_hV", proof_Vcb_x.Psi_hV),
                                      ("Phi_cV", proof_Vcb_x.Phi_cV),
                                      ("Vb_x", proof_Vcb_x.Vb_x.ToString(unitForce)),
                                      ("Vcb_x", proof_Vcb_x.Vcb_x.ToString(unitForce)),
                                      ("Phi_x_Vcb_x", proof_Vcb_x.Phi_cV_x_Vcb_x.ToString(unitForce)));

                // The label Phi_x_Vcb_x shows the Phi_cV_x_Vcb_x property. The beta line follows
                // the list.
                printBeta(proof_Vcb_x.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Same layout as the Vcb_x document, for the Vcb_x1 entry. It lists one area, AVco_x1, and
        /// the length Ca1_red.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeFailureProofDocument_x1(IAnchorProofICC proof)
        {
            var proof_Vcb_x1 = proof.MaxProofs.Vcb_x1;

            var doc = new Document();

            if (proof_Vcb_x1 is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                // The area unit is used only for AVco_x1, with the same hand-built formatting as
                // in the Vcb_x document.
                var unitArea = MeasurementService.MainSurfaceUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();

                // When Anchor is null, the first block is added without lines.
                if (Anchor is not null)
                    par.AddLine($"{RD.AnchorPosition}: x = {Anchor.x.ToString(unitLinear)}");

                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence, ("Vua_x", proof_Vcb_x1.Vua_x.ToString(unitForce)));
                doc.Blocks.Add(par);

                // AVco_x1, Vb_x1, Vcb_x1, Phi_x_Vcb_x1
                par = createParagraph(RD.ConcreteEdgeFailure,
                                      ("AVco_x1", $"{proof_Vcb_x1.AVco_x1.get_Value(unitArea).ToString(MeasurementService.Format(unitArea))} {unitArea.Symbol}"),
                                      ("Ca1_red", proof_Vcb_x1.ca1_red.ToString(unitLinear)),
                                      ("Psi_cV", proof_Vcb_x1.Psi_cV),
                                      ("Psi_hV", proof_Vcb_x1.Psi_hV),
                                      ("Phi_cV", proof_Vcb_x1.Phi_cV),
                                      ("Vb_x1", proof_Vcb_x1.Vb_x1.ToString(unitForce)),
                                      ("Vcb_x1", proof_Vcb_x1.Vcb_x1.ToString(unitForce)),
                                      ("Phi_x_Vcb_x1", proof_Vcb_x1.Phi_cV_x_Vcb_x1.ToString(unitForce)));

                // The beta line from Vcb_x1 closes the resistance paragraph.
                printBeta(proof_Vcb_x1.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Returns a new empty Document whatever proof holds; proof is not read.
        /// </summary>
        public Document CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofICC proof)
        {
            return new Document();
        }

        /// <summary>
        /// Returns a new empty Document; proof is not read.
        /// </summary>
        public Document CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofICC proof)
        {
            return new Document();
        }

        /// <summary>
        /// Returns a new empty Document; proof is not read.
        /// </summary>
        public Document CreateInteractionAnchorProofDocument(IAnchorProofICC proof)
        {
            return new Document();
        }

        /// <summary>
        /// Returns a new empty Document; proof is not read.
        /// </summary>
        public Document CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofICC proof)
        {
            return new Document();
        }

        /// <summary>
        /// Builds the combined steel interaction document from NsaNsc_VsaVsc_VsaxVscxInteraction.
        /// Each part (tension, shear and the two x results) is written only when it exists, and the
        /// combined beta comes last.
        /// </summary>
        public Document CreateInteractionConnectionAnchorChannelProofDocument_X(IAnchorProofICC proof)
        {
            var proof_NsaNsc_VsaVsc_VsaxVscx = proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;

            var doc = new Document();

            if (proof_NsaNsc_VsaVsc_VsaxVscx is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // x, dx
                par = new Paragraph();
                // The same interaction entry supplies dx to printLoadOffset.
                printLoadOffset(proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction, par);
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence);

                // The list gathers only the acting loads that exist, so missing parts leave no
                // empty label. If none exist, AddLines receives an empty array.
                var pairs = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();
                
                // The null-conditional chain skips Nua when either TensionAnchorProof or its Na_ua
                // is null.
                if (proof_NsaNsc_VsaVsc_VsaxVscx?.TensionAnchorProof?.Na_ua != null)
                    pairs.Add(new("Nua", proof_NsaNsc_VsaVsc_VsaxVscx.TensionAnchorProof.Na_ua.ToString(unitForce)));

                // Vua is added only when ShearAnchorProof and its Va_ua are present.
                if (proof_NsaNsc_VsaVsc_VsaxVscx?.ShearAnchorProof?.Va_ua != null)
                    pairs.Add(new("Vua", proof_NsaNsc_VsaVsc_VsaxVscx.ShearAnchorProof.Va_ua.ToString(unitForce)));

                // Vua_x comes from the Vsa_x part; the Vsc_x part is not used for the acting load.
                if (proof_NsaNsc_VsaVsc_VsaxVscx?.Vsa_x?.Vua_x != null)
                    pairs.Add(new("Vua_x", proof_NsaNsc_VsaVsc_VsaxVscx.Vsa_x.Vua_x.ToString(unitForce)));

                // AddLines writes the collected entries into the influence paragraph, in the order
                // they were added.
                AddLines(par, pairs.ToArray());

                doc.Blocks.Add(par);

                // The second paragraph starts with just the heading. The lines added to it below
                // are beta lines only.
                par = createParagraph(RD.SteelFailureConnectionBetweenAnchorAndChannel);

                // Each partial beta line is written only when its part exists, labelled with the
                // part's name. For example, a proof with only tension parts writes Nsa and Nsc
                // lines and then the combined line.
                if (proof_NsaNsc_VsaVsc_VsaxVscx?.TensionAnchorProof?.Nsa is not null)
                    printBeta("Nsa", proof_NsaNsc_VsaVsc_VsaxVscx.TensionAnchorProof.Nsa.Beta, par);

                if (proof_NsaNsc_VsaVsc_VsaxVscx?.TensionAnchorProof?.Nsc is not null)
                    printBeta("Nsc", proof_NsaNsc_VsaVsc_VsaxVscx.TensionAnchorProof.Nsc.Beta, par);

                // The shear parts use Beta_Vsa and Beta_Vsc, not a plain Beta.
                if (proof_NsaNsc_VsaVsc_VsaxVscx?.ShearAnchorProof?.Vsa is not null)
                    printBeta("Vsa", proof_NsaNsc_VsaVsc_VsaxVscx.ShearAnchorProof.Vsa.Beta_Vsa, par);

                if (proof_NsaNsc_VsaVsc_VsaxVscx?.ShearAnchorProof?.Vsc is not null)
                    printBeta("Vsc", proof_NsaNsc_VsaVsc_VsaxVscx.ShearAnchorProof.Vsc.Beta_Vsc, par);

                if (proof_NsaNsc_VsaVsc_VsaxVscx?.Vsa_x is not null)
                    printBeta("Vsa,x", proof_NsaNsc_VsaVsc_VsaxVscx.Vsa_x.Beta, par);

                if (proof_NsaNsc_VsaVsc_VsaxVscx?.Vsc_x is not null)
                    printBeta("Vsc,x", proof_NsaNsc_VsaVsc_VsaxVscx.Vsc_x.Beta, par);

                // The combined beta is always written. The entry was checked for null above, so
                // Beta can be read directly.
                printBeta("Nsa,Nsc,Vsa,Vsc,Vsax,Vscx", proof_NsaNsc_VsaVsc_VsaxVscx.Beta, par);

                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Builds the concrete interaction document from Nnc_Vncy_VncxInteraction. It has two
        /// blocks: the offset paragraph and one paragraph holding loads, Phi products and the beta
        /// line.
        /// </summary>
        public Document CreateInteractionConcreteCollapse(IAnchorProofICC proof)
        {
            var proof_Nnc_VncY_VncX = proof.MaxProofs.Nnc_Vncy_VncxInteraction;

            var doc = new Document();

            if (proof_Nnc_VncY_VncX is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // printLoadOffset receives the interaction entry itself, which carries dx.
                printLoadOffset(proof.MaxProofs.Nnc_Vncy_VncxInteraction, par);
                doc.Blocks.Add(par);

                // Vua görselleme
                par = createParagraph(RD.Influence);

                // As in the steel interaction, only the values that exist are collected, so the
                // paragraph can hold anything from zero to six lines.
                var pairs = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();

                // The loads come first: Nua from Na_ua, Vua from Va_uaY and Vua_x from Va_uaX.
                if (proof_Nnc_VncY_VncX?.Na_ua != null)
                    pairs.Add(new DictionaryEntry("Nua", proof_Nnc_VncY_VncX.Na_ua.ToString(unitForce)));

                if (proof_Nnc_VncY_VncX?.Va_uaY != null)
                    pairs.Add(new DictionaryEntry("Vua", proof_Nnc_VncY_VncX.Va_uaY.ToString(unitForce)));

                if (proof_Nnc_VncY_VncX?.Va_uaX != null)
                    pairs.Add(new DictionaryEntry("Vua_x", proof_Nnc_VncY_VncX.Va_uaX.ToString(unitForce)));

                // The three Phi products follow the loads, under the labels given here.
                if (proof_Nnc_VncY_VncX?.Phi_x_Nnc != null)
                    pairs.Add(new DictionaryEntry("Phi_x_Nnc", proof_Nnc_VncY_VncX.Phi_x_Nnc.ToString(unitForce)));

                if (proof_Nnc_VncY_VncX?.Phi_x_VncY != null)
                    pairs.Add(new DictionaryEntry("Phi_x_NncY", proof_Nnc_VncY_VncX.Phi_x_VncY.ToString(unitForce)));

                if (proof_Nnc_VncY_VncX?.Phi_x_VncX != null)
                    pairs.Add(new DictionaryEntry("Phi_x_NncX", proof_Nnc_VncY_VncX.Phi_x_VncX.ToString(unitForce)));

                // AddLines writes all the collected entries under the RD.Influence heading; no
                // separate resistance paragraph is made.
                AddLines(par, pairs.ToArray());

                doc.Blocks.Add(par);
                // Here the beta line is written after par has been added to doc.Blocks, so it is
                // the last item written to that paragraph.
                printBeta(proof_Nnc_VncY_VncX.Beta, par);
            }

            return doc;
        }

        /// <summary>
        /// Beton Kenar Paralel Dağılma tespiti koşulunun ilgili dökümantasyonunu oluşturur.
        /// </summary>
        /// <param name="proof">Hesap detayı</param>
        /// <returns>Beton Kenar Dağılma tespiti koşulunun ilgili dökümantasyonu</returns>
        public Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofICC proof)
        {
            // Reads the inner Vcb90 result of V_cb90. The document uses the ConcreteEdgeFailure
            // heading.
            var proof_Vcb90 = proof.MaxProofs.V_cb90.Vcb90;

            var doc = new Document();

            if (proof_Vcb90 is not null)
            {
                var unitLinear = MeasurementService.MainLinearUnit;
                var unitForce = MeasurementService.MainPointloadUnit;
                Paragraph par;

                // kesit, x, dx
                par = new Paragraph();
                // The offset paragraph comes from V_cb90.
                printLoadOffset(proof.MaxProofs.V_cb90, par);
                doc.Blocks.Add(par);

                // Vcb90 görselleme
                par = createParagraph(RD.Influence, ("Vcb90", proof_Vcb90.Vcb90.ToString(unitForce)));
                doc.Blocks.Add(par);

                // Vb, Phi_Vcb, Phi_x_Vcb90
                par = createParagraph(RD.ConcreteEdgeFailure,
                                      ("C_cr_V", proof_Vcb90.C_cr_V.ToString(unitLinear)),
                                      ("Phi_Vcb", proof_Vcb90.Phi_Vcb),
                                      ("Phi_x_Vcb90", proof_Vcb90.Phi_x_Vcb90.ToString(unitForce)),
                                      ("Psi_coV", proof_Vcb90.Psi_coV),
                                      ("Psi_cV", proof_Vcb90.Psi_cV),
                                      ("Psi_hV", proof_Vcb90.Psi_hV),
                                      ("S_cr_V", proof_Vcb90.S_cr_V.ToString(unitLinear)),
                                      ("Vb", proof_Vcb90.Vb.ToString(unitForce)),
                                      ("Vua", proof_Vcb90.Vua.ToString(unitForce)));

                // The beta line is appended after the resistance values.
                printBeta(proof_Vcb90.Beta, par);
                doc.Blocks.Add(par);
            }

            return doc;
        }

        /// <summary>
        /// Returns a new empty Document; proof is not read.
        /// </summary>
        public Document CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofICC proof)
        {
            return new Document();
        }

        #region Helpers

        /// <summary>
        /// Writes the anchor x line, when Anchor is set, and one load-offset line into the given
        /// paragraph. It does not add the paragraph to a document; the caller does that.
        /// </summary>
        private void printLoadOffset(IAnchorProofMaxEffect proof, Paragraph paragraph)
        {
            var unitLinear = MeasurementService.MainLinearUnit;
            var text = string.Empty;

            if (Anchor is not null)
                paragraph.AddLine($"{RD.AnchorPosition}: x = {Anchor.x.ToString(unitLinear)}");

            // With no point loads, only dx is written, for example "dx = 0.50 m" in the main
            // linear unit.
            if (Position.Loads.Pointloads.Count == 0)
            {
                text = $"{RD.LoadOffset}: dx = {proof.dx.ToString(unitLinear)}";
            }
            else
            {
                // Only the first point load is used, even when Position.Loads.Pointloads holds
                // more than one.
                var pl = Position.Loads.Pointloads[0];

                // xs1 is the point load's x plus dx, both read in unitLinear, then formatted with
                // that unit's format and symbol. For example, x = 2.00 m and dx = 0.50 m give xs1
                // = 2.50 m.
                text = $"{RD.LoadOffset}: dx = {proof.dx.ToString(unitLinear)}; " +
                       $"xs1 = {(pl.x[unitLinear]+proof.dx.get_Value(unitLinear)).ToString(MeasurementService.Format(unitLinear))} {unitLinear.Symbol}";
            }

            // The offset text goes in as a single line after the anchor line, so the anchor
            // position always comes first.
            paragraph.AddLine(text);
        }

        #endregion
    }
}
