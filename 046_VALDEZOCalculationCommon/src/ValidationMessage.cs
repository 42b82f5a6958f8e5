/*
 * Immutable validation message whose ID is the integer value of its enum ValidationID. Equality
 * and hashing use Type, that ID and the text, so two instances with matching fields count as the
 * same message.
 */
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.Common
{
    public class ValidationMessage : IValidationMessage
    {
        public ValidationMessage(EValidationMessageID id, EValidationMessageType type, string message)
        {
            ValidationID = id;
            Type = type;
            Message = message;
        }
        public int ID { get { return (int)ValidationID; } }

        public EValidationMessageType Type { get; private set; }

        public string Message { get; private set; }

        public EValidationMessageID ValidationID { get; private set; }

        public override int GetHashCode()
        {
            // Combines the same fields that Equals compares, so equal messages share a hash.
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + Type.GetHashCode();
                hash = hash * 23 + ID;
                hash = hash * 23 + (Message != null ? Message.GetHashCode() : 0);
                return hash;
            }
        }

        public override bool Equals(object obj)
        {
            // A non-IValidationMessage argument turns into null through "as", so the result is
            // false instead of an exception.
            return Equals(obj as IValidationMessage);
        }

        public bool Equals(IValidationMessage obj)
        {
            // The static string.Equals compares ordinally and treats two null texts as equal.
            return obj != null &&
                   Type == obj.Type &&
                   ID == obj.ID &&
                   string.Equals(Message, obj.Message);
        }
    }
}
