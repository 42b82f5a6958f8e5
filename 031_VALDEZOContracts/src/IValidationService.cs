/*
 * Defines a service that holds the current validation messages, reports success, can be enabled or
 * disabled, refreshes, and accepts added messages.
 */
using System;
using System.Collections.Generic;
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IValidationService : IService
    {
        /// <summary>
        /// MessageListChanged uses a plain EventHandler, so listeners get no details and must read
        /// MessageList again.
        /// </summary>
        event EventHandler MessageListChanged;

        IList<IValidationMessage> MessageList { get; }
        bool IsSuccess { get; }
        bool Enabled { get; set; }
        void Refresh();

        /// <summary>
        /// Messages can also be added here directly, beyond those the service builds itself.
        /// </summary>
        void AddCalculationMessage(IValidationMessage validationMessage);
       
    }
   
}
