/*
 * Gives access to one EOTA shear anchor proof through a read-only property.
 */
namespace VALDEZO.Contracts
{
    public interface IShearAnchorProofEOTAProvider
    {
        IShearAnchorProofEOTA ShearAnchorProof { get; }
    }
}
