/*
 * Describes a data-protection consent record: three consent flags, whether the form closed via its
 * accept button, two timestamps and a sent flag.
 */
using System;

namespace SellaVia.SoftReg.Auto.Class
{
    public interface IDSGVOData
    {
        bool IsConsentInformation { get; set; }
        bool IsConsentMarketing { get; set; }
        bool IsConsentRegistration { get; set; }
        bool IsDSGVOFormClosedViaAcceptedButton { get; set; }
        DateTime TimestampFirstRead { get; set; }
        DateTime TimeStampLastModified { get; set; }
        bool WasSendToDalnono { get; set; }
    }
}
