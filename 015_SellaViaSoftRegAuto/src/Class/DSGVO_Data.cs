/*
 * Holds the user's data-protection consent state: three consent flags, whether the consent form
 * was closed through its accept button, whether the data has been sent, and three timestamps.
 * DialogHelper hands the instance loaded by HandleDSGVO to DsgvoViewModel for editing.
 */
using System;

namespace SellaVia.SoftReg.Auto.Class
{
    [Serializable]
    public class DSGVO_Data
    {
        public DSGVO_Data()
        {
        }

        /// <summary>
        /// Both flags start false and stay so until they are set through their properties.
        /// </summary>
        private bool _IsDSGVOFormClosedViaAcceptedButton = false;
        private bool _HasBeenSentToDalnono = false;

        /// <summary>
        /// NonSerialized keeps the three timestamp fields out of formatter-based serialization, so
        /// after a binary round trip they read DateTime.MinValue. XmlSerializer ignores this
        /// attribute and uses the public properties instead.
        /// </summary>
        [NonSerialized]
        private DateTime _TimeStampLastModified;

        [NonSerialized]
        private DateTime _TimestampDataCreated;

        [NonSerialized]
        private DateTime _TimeStampLastSendingToDalnono;
        /// <summary>
        /// The consent flags default to false; nothing in this class links them to each other or to
        /// the accept flag.
        /// </summary>
        private bool _IsConsentRegistration;
        private bool _IsConsentInformation;
        private bool _IsConsentMarketing;

        public DateTime TimestampDataCreated
        {
            get
            {
                return this._TimestampDataCreated;
            }
            set
            {
                this._TimestampDataCreated = value;
            }
        }

        public DateTime TimeStampLastModified
        {
            get
            {
                return this._TimeStampLastModified;
            }
            set
            {
                this._TimeStampLastModified = value;
            }
        }

        public DateTime TimeStampLastSendingToDalnono
        {
            get
            {
                return this._TimeStampLastSendingToDalnono;
            }
            set
            {
                this._TimeStampLastSendingToDalnono = value;
            }
        }

        public bool IsConsentMarketing
        {
            get { return _IsConsentMarketing; }
            set { _IsConsentMarketing = value; }
        }

        public bool IsConsentInformation
        {
            get { return _IsConsentInformation; }
            set { _IsConsentInformation = value; }
        }

        public bool IsConsentRegistration
        {
            get { return _IsConsentRegistration; }
            set { _IsConsentRegistration = value; }
        }

        public bool IsDSGVOFormClosedViaAcceptedButton
        {
            get
            {
                return _IsDSGVOFormClosedViaAcceptedButton;
            }
            set
            {
                _IsDSGVOFormClosedViaAcceptedButton = value;
            }
        }

        public bool HasBeenSentToDalnono
        {
            get { return _HasBeenSentToDalnono; }
            set { _HasBeenSentToDalnono = value; }
        }
    }
}
