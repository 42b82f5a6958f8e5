using System;
using System.Xml;
using SellaVia.UserInfo;

namespace SellaVia.Data
{
    /// <summary>
    /// Status of a calculated position.
    /// </summary>
    public enum PositionStatus
    {
        NotCalculated,
        Fulfilled,
        NotFulfilled
    }

    /// <summary>
    /// A position of the project tree; its values are stored through IDataXMLValues.
    /// </summary>
    [Serializable]
    public abstract class StructurePosition : StructureElement, IDataXMLValues
    {
        /// <summary>
        /// The position name, the same as Text.
        /// </summary>
        public string Position
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The user who calculated the position.
        /// </summary>
        public IUser User { get; set; }

        public virtual PositionStatus Status
        {
            get { return PositionStatus.NotCalculated; }
        }

        public abstract string GetXMLValues();

        public abstract void SetXMLValues(XmlNode xmlNode);
    }
}
