/*
 * Bolt validation result that reports success: the constructor sets the flag to true, and the
 * message list starts empty and gets no entries in this class.
 */
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// Bolt Validation Proof for German Detailvalidation
    /// </summary>
    internal class BoltValidationProofDIBt : IBoltValidationProof, IProof
    {
        #region Fields

        private bool isSuccessful = false;

        private IList<IValidationMessage> messageList = new List<IValidationMessage>();


        #endregion

        #region Constructors

        public BoltValidationProofDIBt(IApplicationService applicationService, IPosition position, IBolt bolt, Linear x)
        {
            this.isSuccessful = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the list instance itself, so entries a caller adds show up on later reads.
        /// </summary>
        public IList<IValidationMessage> MessageList
        {
            get { return this.messageList; }
        }

        public bool IsSuccessful
        {
            get { return this.isSuccessful; }
        }

        #endregion

    }
}
