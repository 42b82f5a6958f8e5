namespace VALDEZO.Validation
{
    using VALDEZO.Contracts;

    /// <summary>
    /// Structure for Validation Message used to exchange the result of Validation Kernels to the GUI
    /// </summary>
    public struct ValidationMessage : IValidationMessage
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationMessage"/> structure.
        /// </summary>
        /// <param name="id">The message ID.</param>
        /// <param name="type">The message type.</param>
        /// <param name="message">The message string.</param>
        public ValidationMessage(EValidationMessageID id, EValidationMessageType type, string message)
            : this()
        {
            ValidationID = id;
            Type = type;
            Message = message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message ID.
        /// </summary>
        /// <value>
        /// The message ID.
        /// </value>
        public int ID
        {
            get
            {
                // Exposes the enum value as its underlying integer, which the comparer uses as the
                // secondary sort key.
                return (int)ValidationID;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public EValidationMessageType Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message
        {
            get;
            private set;
        }

        public EValidationMessageID ValidationID
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the default struct hash rather than one built from Type, ID and Message, so
            // keep it consistent with Equals before using these as dictionary or set keys.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Boxes this struct's peers through the interface; anything that is not an
            // IValidationMessage, including null, compares unequal.
            return Equals(obj as IValidationMessage);
        }

        /// <summary>
        /// Determines whether the specified <see cref="IValidationMessage" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="IValidationMessage" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="IValidationMessage" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IValidationMessage obj)
        {
            // Two messages are equal when type, numeric ID and text all match; the message text
            // comparison is ordinal and treats two null texts as equal.
            return obj != null && Type == obj.Type && ID == obj.ID && string.Equals(Message, obj.Message);
        }
    }
}
