/*
 * Declares the application's view controller service with undo and redo, model change checks and a
 * calculation start. It also declares event arguments that carry a message, a handler delegate for
 * them, and a log item type enum.
 */
using System;
using System.Collections;
using SellaVia.Common;
using SellaVia.Data;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// The base is fully qualified because inside this namespace the bare name IViewController
    /// would refer to this interface itself.
    /// </summary>
    public interface IViewController : IService, SellaVia.Common.IViewController
    {
        IEnumerable MemoryUndo { get; }
        IEnumerable MemoryRedo { get; }

        bool HasPositionChanged();

        bool CanUndo();
        bool CanRedo();
        void Undo();
        void Redo();

        /// <summary>
        /// These overloads take a parameter; the parameterless Undo and Redo are separate members.
        /// </summary>
        void Undo(object parameter);
        void Redo(object parameter);

        void Clear();
        bool IsDataWritingBack { get; }
        void StartCalculation();
       
        /// <summary>
        /// This setter pairs with the IsDataWritingBack flag above.
        /// </summary>
        void SetModelWithIsDataWritingBack(IModel model);

        void ReplaceDataElement(StructureElement oldElement, StructureElement newElement);
    }
    public class NotifyInformationEventArgs : EventArgs
    {
        /// <summary>
        /// The message can only be set here, since the Message setter is private.
        /// </summary>
        public NotifyInformationEventArgs(string message)
        {
            this.Message = message;
        }
        public string Message { get; private set; }
    }
    public delegate void NotifyInformationEventHandler(object sender, NotifyInformationEventArgs args);

    /// <summary>
    /// Members are unnumbered, so Error is zero and Info is two.
    /// </summary>
    public enum LogItemType
    {
        Error,
        Warning,
        Info
    }
}
