namespace VALDEZO.ViewModel.ResultExplorer.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GeneralResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Eigenschaft wird herangezogen.")]
        internal GeneralResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALDEZO.ViewModel.ResultExplorer.Resources.GeneralResource", typeof(GeneralResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AllNecessaryConditionsAreComplied {
            get {
                return ResourceManager.GetString("AllNecessaryConditionsAreComplied", resourceCulture);
            }
        }
        
        internal static string AllSingleProofsAreSuccessful {
            get {
                return ResourceManager.GetString("AllSingleProofsAreSuccessful", resourceCulture);
            }
        }
        
        internal static string Anchor {
            get {
                return ResourceManager.GetString("Anchor", resourceCulture);
            }
        }
        
        internal static string AnchorFailure {
            get {
                return ResourceManager.GetString("AnchorFailure", resourceCulture);
            }
        }
        
        internal static string AnchorPosition {
            get {
                return ResourceManager.GetString("AnchorPosition", resourceCulture);
            }
        }
        
        internal static string AnchorProof {
            get {
                return ResourceManager.GetString("AnchorProof", resourceCulture);
            }
        }
        
        internal static string AnchorProofs {
            get {
                return ResourceManager.GetString("AnchorProofs", resourceCulture);
            }
        }
        
        internal static string AreNotSuccessful {
            get {
                return ResourceManager.GetString("AreNotSuccessful", resourceCulture);
            }
        }
        
        internal static string AreSuccessful {
            get {
                return ResourceManager.GetString("AreSuccessful", resourceCulture);
            }
        }
        
        internal static string AtTheMomentThereAreNoResultsAvailable {
            get {
                return ResourceManager.GetString("AtTheMomentThereAreNoResultsAvailable", resourceCulture);
            }
        }
        
        internal static string BendingFailure {
            get {
                return ResourceManager.GetString("BendingFailure", resourceCulture);
            }
        }
        
        internal static string BendingProofResistance {
            get {
                return ResourceManager.GetString("BendingProofResistance", resourceCulture);
            }
        }
        
        internal static string BendingResistanceProof {
            get {
                return ResourceManager.GetString("BendingResistanceProof", resourceCulture);
            }
        }
        
        internal static string BindingProof {
            get {
                return ResourceManager.GetString("BindingProof", resourceCulture);
            }
        }
        
        internal static string BlowoutFailure {
            get {
                return ResourceManager.GetString("BlowoutFailure", resourceCulture);
            }
        }
        
        internal static string CENReinforcement {
            get {
                return ResourceManager.GetString("CENReinforcement", resourceCulture);
            }
        }
        
        internal static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }
        
        internal static string ChannelLipFailure {
            get {
                return ResourceManager.GetString("ChannelLipFailure", resourceCulture);
            }
        }
        
        internal static string Combinated {
            get {
                return ResourceManager.GetString("Combinated", resourceCulture);
            }
        }
        
        internal static string CombinationOfTensionAndShearLoading {
            get {
                return ResourceManager.GetString("CombinationOfTensionAndShearLoading", resourceCulture);
            }
        }
        
        internal static string ConcreteChamfer {
            get {
                return ResourceManager.GetString("ConcreteChamfer", resourceCulture);
            }
        }
        
        internal static string ConcreteCollapse {
            get {
                return ResourceManager.GetString("ConcreteCollapse", resourceCulture);
            }
        }
        
        internal static string ConcreteConeFailure {
            get {
                return ResourceManager.GetString("ConcreteConeFailure", resourceCulture);
            }
        }
        
        internal static string ConcreteEdgeFailure {
            get {
                return ResourceManager.GetString("ConcreteEdgeFailure", resourceCulture);
            }
        }
        
        internal static string ConcreteExcavation {
            get {
                return ResourceManager.GetString("ConcreteExcavation", resourceCulture);
            }
        }
        
        internal static string ConcreteSideFaceBlowout {
            get {
                return ResourceManager.GetString("ConcreteSideFaceBlowout", resourceCulture);
            }
        }
        
        internal static string ConcreteSplitting {
            get {
                return ResourceManager.GetString("ConcreteSplitting", resourceCulture);
            }
        }
        
        internal static string Conditions {
            get {
                return ResourceManager.GetString("Conditions", resourceCulture);
            }
        }
        
        internal static string ConnectionRailAnchor {
            get {
                return ResourceManager.GetString("ConnectionRailAnchor", resourceCulture);
            }
        }
        
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        internal static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        internal static string ETAReinforcement {
            get {
                return ResourceManager.GetString("ETAReinforcement", resourceCulture);
            }
        }
        
        internal static string Extraction {
            get {
                return ResourceManager.GetString("Extraction", resourceCulture);
            }
        }
        
        internal static string FatigueLoading {
            get {
                return ResourceManager.GetString("FatigueLoading", resourceCulture);
            }
        }
        
        internal static string FireExposure {
            get {
                return ResourceManager.GetString("FireExposure", resourceCulture);
            }
        }
        
        internal static string GeometricConditionsOfChannel {
            get {
                return ResourceManager.GetString("GeometricConditionsOfChannel", resourceCulture);
            }
        }
        
        internal static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        internal static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        internal static string Influence {
            get {
                return ResourceManager.GetString("Influence", resourceCulture);
            }
        }
        
        internal static string Interaction {
            get {
                return ResourceManager.GetString("Interaction", resourceCulture);
            }
        }
        
        internal static string LateralTensionLoad {
            get {
                return ResourceManager.GetString("LateralTensionLoad", resourceCulture);
            }
        }
        
        internal static string LeftSided {
            get {
                return ResourceManager.GetString("LeftSided", resourceCulture);
            }
        }
        
        internal static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        internal static string LoadOffset {
            get {
                return ResourceManager.GetString("LoadOffset", resourceCulture);
            }
        }
        
        internal static string LoadShift {
            get {
                return ResourceManager.GetString("LoadShift", resourceCulture);
            }
        }
        
        internal static string MaximumLoad {
            get {
                return ResourceManager.GetString("MaximumLoad", resourceCulture);
            }
        }
        
        internal static string MaxOccupancy {
            get {
                return ResourceManager.GetString("MaxOccupancy", resourceCulture);
            }
        }
        
        internal static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        internal static string NotAllSingleProofsAreSuccessful {
            get {
                return ResourceManager.GetString("NotAllSingleProofsAreSuccessful", resourceCulture);
            }
        }
        
        internal static string Occupancy {
            get {
                return ResourceManager.GetString("Occupancy", resourceCulture);
            }
        }
        
        internal static string PleasePerformNewCalculation {
            get {
                return ResourceManager.GetString("PleasePerformNewCalculation", resourceCulture);
            }
        }
        
        internal static string Proof {
            get {
                return ResourceManager.GetString("Proof", resourceCulture);
            }
        }
        
        internal static string ProofNotSuccessfulWarning {
            get {
                return ResourceManager.GetString("ProofNotSuccessfulWarning", resourceCulture);
            }
        }
        
        internal static string ProofOfChannelLips {
            get {
                return ResourceManager.GetString("ProofOfChannelLips", resourceCulture);
            }
        }
        
        internal static string ProofPoint {
            get {
                return ResourceManager.GetString("ProofPoint", resourceCulture);
            }
        }
        
        internal static string ProofPointLoadPair {
            get {
                return ResourceManager.GetString("ProofPointLoadPair", resourceCulture);
            }
        }
        
        internal static string ProofPointPosition {
            get {
                return ResourceManager.GetString("ProofPointPosition", resourceCulture);
            }
        }
        
        internal static string ProofPoints {
            get {
                return ResourceManager.GetString("ProofPoints", resourceCulture);
            }
        }
        
        internal static string ProofPointSingleLoad {
            get {
                return ResourceManager.GetString("ProofPointSingleLoad", resourceCulture);
            }
        }
        
        internal static string PryOutFailure {
            get {
                return ResourceManager.GetString("PryOutFailure", resourceCulture);
            }
        }
        
        internal static string PullOutFailure {
            get {
                return ResourceManager.GetString("PullOutFailure", resourceCulture);
            }
        }
        
        internal static string RailLength {
            get {
                return ResourceManager.GetString("RailLength", resourceCulture);
            }
        }
        
        internal static string RailOccupancy {
            get {
                return ResourceManager.GetString("RailOccupancy", resourceCulture);
            }
        }
        
        internal static string ResultOverview {
            get {
                return ResourceManager.GetString("ResultOverview", resourceCulture);
            }
        }
        
        internal static string ResultOverview2ForChannelLipsFailure {
            get {
                return ResourceManager.GetString("ResultOverview2ForChannelLipsFailure", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForAnchorProofs {
            get {
                return ResourceManager.GetString("ResultOverviewForAnchorProofs", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForBendingFailure {
            get {
                return ResourceManager.GetString("ResultOverviewForBendingFailure", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForChannelLipFailure {
            get {
                return ResourceManager.GetString("ResultOverviewForChannelLipFailure", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForChannelProof {
            get {
                return ResourceManager.GetString("ResultOverviewForChannelProof", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForFatigueLoading {
            get {
                return ResourceManager.GetString("ResultOverviewForFatigueLoading", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForFireExposure {
            get {
                return ResourceManager.GetString("ResultOverviewForFireExposure", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForRailOccupancy {
            get {
                return ResourceManager.GetString("ResultOverviewForRailOccupancy", resourceCulture);
            }
        }
        
        internal static string ResultOverviewForScrew {
            get {
                return ResourceManager.GetString("ResultOverviewForScrew", resourceCulture);
            }
        }
        
        internal static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        internal static string ReverseConcreteExcavation {
            get {
                return ResourceManager.GetString("ReverseConcreteExcavation", resourceCulture);
            }
        }
        
        internal static string Screw {
            get {
                return ResourceManager.GetString("Screw", resourceCulture);
            }
        }
        
        internal static string ScrewDiameter {
            get {
                return ResourceManager.GetString("ScrewDiameter", resourceCulture);
            }
        }
        
        internal static string ScrewProof {
            get {
                return ResourceManager.GetString("ScrewProof", resourceCulture);
            }
        }
        
        internal static string ShearProof {
            get {
                return ResourceManager.GetString("ShearProof", resourceCulture);
            }
        }
        
        internal static string SingleProof {
            get {
                return ResourceManager.GetString("SingleProof", resourceCulture);
            }
        }
        
        internal static string SingleProofOfChannel {
            get {
                return ResourceManager.GetString("SingleProofOfChannel", resourceCulture);
            }
        }
        
        internal static string SingleProofOfScrews {
            get {
                return ResourceManager.GetString("SingleProofOfScrews", resourceCulture);
            }
        }
        
        internal static string SpecificPrintingSubjectICCBase_printInput_NoChannelBoltWithPredefinedCharacteristicsMaterialLengthAvailable {
            get {
                return ResourceManager.GetString("SpecificPrintingSubjectICCBase_printInput_NoChannelBoltWithPredefinedCharacteristicsMateri" +
                        "alLengthAvailable", resourceCulture);
            }
        }
        
        internal static string SplittingFailure {
            get {
                return ResourceManager.GetString("SplittingFailure", resourceCulture);
            }
        }
        
        internal static string SteelCollapse {
            get {
                return ResourceManager.GetString("SteelCollapse", resourceCulture);
            }
        }
        
        internal static string SteelFailure {
            get {
                return ResourceManager.GetString("SteelFailure", resourceCulture);
            }
        }
        
        internal static string SteelFailureAnchor {
            get {
                return ResourceManager.GetString("SteelFailureAnchor", resourceCulture);
            }
        }
        
        internal static string SteelFailureAnchorNode {
            get {
                return ResourceManager.GetString("SteelFailureAnchorNode", resourceCulture);
            }
        }
        
        internal static string SteelFailureConnectionBetweenAnchorAndChannel {
            get {
                return ResourceManager.GetString("SteelFailureConnectionBetweenAnchorAndChannel", resourceCulture);
            }
        }
        
        internal static string SteelFailureInteractionAnchorNode {
            get {
                return ResourceManager.GetString("SteelFailureInteractionAnchorNode", resourceCulture);
            }
        }
        
        internal static string SupplementaryReinforcement {
            get {
                return ResourceManager.GetString("SupplementaryReinforcement", resourceCulture);
            }
        }
        
        internal static string TensionLoad {
            get {
                return ResourceManager.GetString("TensionLoad", resourceCulture);
            }
        }
        
        internal static string TensionProof {
            get {
                return ResourceManager.GetString("TensionProof", resourceCulture);
            }
        }

        internal static string TheVerification0IsNotSuccessful {
            get {
                return ResourceManager.GetString("TheVerification0IsNotSuccessful", resourceCulture);
            }
        }
        
        internal static string TheVerificationOf0IsNotSuccessfulFormat {
            get {
                return ResourceManager.GetString("TheVerificationOf0IsNotSuccessfulFormat", resourceCulture);
            }
        }
        
        internal static string TheVerificationOf0IsSuccessfulFormat {
            get {
                return ResourceManager.GetString("TheVerificationOf0IsSuccessfulFormat", resourceCulture);
            }
        }
        
        internal static string utilization {
            get {
                return ResourceManager.GetString("utilization", resourceCulture);
            }
        }
        
        internal static string Verification {
            get {
                return ResourceManager.GetString("Verification", resourceCulture);
            }
        }
        
        internal static string VerificationAccordingTo0Format {
            get {
                return ResourceManager.GetString("VerificationAccordingTo0Format", resourceCulture);
            }
        }
        
        internal static string VerificationNotNecessary {
            get {
                return ResourceManager.GetString("VerificationNotNecessary", resourceCulture);
            }
        }
        
        internal static string VerificationOfAllProofPointsNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfAllProofPointsNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfAllProofPointsSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfAllProofPointsSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfAnchorNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfAnchorNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfAnchorSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfAnchorSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfBendingNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfBendingNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfBendingSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfBendingSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfChannelLipsNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfChannelLipsNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfChannelLipsSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfChannelLipsSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfFatigueLoadingNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfFatigueLoadingNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfFatigueLoadingSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfFatigueLoadingSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfFireExposureNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfFireExposureNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfFireExposureSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfFireExposureSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfProofPointNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfProofPointNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfProofPointSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfProofPointSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfScrewNotSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfScrewNotSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationOfScrewSuccessful {
            get {
                return ResourceManager.GetString("VerificationOfScrewSuccessful", resourceCulture);
            }
        }
        
        internal static string VerificationsForAnchorChannelLoadedInShearWithReinforcement {
            get {
                return ResourceManager.GetString("VerificationsForAnchorChannelLoadedInShearWithReinforcement", resourceCulture);
            }
        }
        
        internal static string VerificationsForAnchorChannelsLoadedInShear {
            get {
                return ResourceManager.GetString("VerificationsForAnchorChannelsLoadedInShear", resourceCulture);
            }
        }
        
        internal static string VerificationsForAnchorChannelsUnderTensionLoading {
            get {
                return ResourceManager.GetString("VerificationsForAnchorChannelsUnderTensionLoading", resourceCulture);
            }
        }
        
        internal static string VerificationsForLoadLoadedInShear {
            get {
                return ResourceManager.GetString("VerificationsForLoadLoadedInShear", resourceCulture);
            }
        }
        
        internal static string WithLevelArm {
            get {
                return ResourceManager.GetString("WithLevelArm", resourceCulture);
            }
        }
        
        internal static string WithStandOffFixing {
            get {
                return ResourceManager.GetString("WithStandOffFixing", resourceCulture);
            }
        }
    }
}
