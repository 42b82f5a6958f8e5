/*
 * Declares one document-building method per anchor check, all with the same shape: the procedure's
 * anchor proof of type T goes in and a Document comes out. Since every method takes only the
 * proof, the proof object alone has to supply everything its document shows.
 */
using FentaVan.Documents.Model;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    /// <summary>
    ///     Erstellt die Nachweisdokumente eines Ankers für ein Zulassungsverfahren
    /// </summary>
    /// <typeparam name="T">Ankernachweis des Verfahrens</typeparam>
    public interface IAnchorDocumentFactory<T>
    {
        Document CreateConcreteCollapsePullOutFailureProofDocument(T proof);

        Document CreateSteelCollapseAnchorNProofDocument(T proof);

        Document CreateSteelCollapseConnectionAnchorChannelNProofDocument(T proof);

        Document CreateConcreteCollapseConcreteConeFailureProofDocument(T proof);

        Document CreateConcreteCollapsePryOutFailureProofDocument(T proof);

        Document CreateSteelCollapseAnchorVProofDocument(T proof);

        Document CreateSteelCollapseConnectionAnchorChannelVProofDocument(T proof);

        Document CreateConcreteCollapseConcreteEdgeFailureProofDocument(T proof);

        /// <summary>
        /// The Interaction methods take the same single proof as the separate checks, so that proof
        /// must also hold the results of both checks that interact.
        /// </summary>
        Document CreateInteractionConcreteConePryOutFailureProofDocument(T proof);

        Document CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(T proof);

        Document CreateInteractionAnchorProofDocument(T proof);

        Document CreateInteractionConnectionAnchorChannelProofDocument(T proof);

        Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(T proof);

        Document CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(T proof);
    }
}
