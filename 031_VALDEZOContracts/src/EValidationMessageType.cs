/*
 * Severities: Note is 1, Warning is 16 (Note shifted left by four), and Error is 17 (Warning OR
 * 1).
 */
namespace VALDEZO.Contracts
{
    public enum EValidationMessageType
    {
        Note = 1,
        Warning = Note << 4,
        Error = Warning | 1
    }
}
