/*
 * Service that owns the StructureData tree under Root, where StructureElements are added, replaced
 * or copied. It also handles element selection through IDataSelectedElementHandling and takes part
 * in ISerializable serialization.
 */
using SellaVia.Common;
using SellaVia.Data;

namespace VALDEZO.Contracts
{
    public interface IDataElementService : IService, IDataSelectedElementHandling, System.Runtime.Serialization.ISerializable
    {
        void ReplaceDataElement(StructureElement oldElement, StructureElement newElement);
        void Add(StructureElement element);
        /// <summary>
        /// doSelect tells whether the added element is also selected; the one-argument Add leaves
        /// that to the implementation.
        /// </summary>
        void Add(StructureElement element, bool doSelect);
        bool Constains(DataElement element);
        StructureElement GetCurrentComponentElement(DataElement element);
        StructureData Root { get; }
        void CopyDataElement();

    }
}
