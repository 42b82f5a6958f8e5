/*
 * Helpers for validation message collections: Set stores a message under its ID, replacing any
 * earlier one, and ChangeIds maps messages to copies with new IDs.
 */
using VALDEZO.Contracts;
using FentaVan.Extensions;
using System;
using System.Collections.Generic;

namespace VALDEZO.Validation.Extensions
{
    internal static class ValidationMessageExtensions
    {
        public static ValidationMessage Set(this Dictionary<EValidationMessageID, IValidationMessage> dictionary,
            EValidationMessageType type, EValidationMessageID id, string messageString)
        {
            var message = new ValidationMessage(id, type, messageString);

            dictionary.ThrowIfNull(nameof(dictionary));

            // Keeps one message per ID; the newest call wins.
            if (dictionary.ContainsKey(id))
            {
                dictionary[id] = message;
            }
            else
            {
                dictionary.Add(id, message);
            }

            return message;
        }

        public static IEnumerable<IValidationMessage> ChangeIds(this IEnumerable<IValidationMessage> messages, Func<EValidationMessageID, EValidationMessageID> idChanger)
        {
            // Because this is an iterator, the null check runs only when enumeration starts, not
            // when ChangeIds is called.
            messages.ThrowIfNull(nameof(messages));

            foreach (var message in messages)
            {
                // Each message is copied with the mapped ID; type and text are kept and the
                // originals are left unchanged.
                yield return new ValidationMessage(idChanger((EValidationMessageID)message.ID), message.Type, message.Message);
            }
        }
    }
}
