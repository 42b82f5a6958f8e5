/*
 * Declares two contracts: one that checks, adds and removes a key and reports whether its data is
 * valid, and one that exposes key strings together with program-ID and check-digit results.
 */
namespace SellaVia.SoftReg.Auto.Class
{
    public interface IHandlePlusKey
    {
        bool DataOk { get; }

        bool HasKey();
        void AddKey();
        void RemoveKey();
    }

    // Nur wenn man PlusKey portable hat
    public interface IPlusKeyPortable
    {
        bool ProgramIdCheckOk { get; }
        bool CheckDigitOk { get; }
        string Get_AuthorisationKeyFromPlusKey { get; }
        string GetPlusKey { get; }

        bool VerifyCorrektProgramID();
    }
}
