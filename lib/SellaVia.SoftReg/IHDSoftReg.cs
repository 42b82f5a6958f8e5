using System;

namespace SellaVia.SoftReg
{
    /// <summary>
    /// Licence registration of one program: the machine's request key, the answer key the vendor
    /// issues for it, and the term that the answer key grants.
    /// </summary>
    public interface IHDSoftReg
    {
        /// <summary>Program ID the registration was started with, e.g. "EC0".</summary>
        string ProgramID { get; }

        /// <summary>
        /// Program-wide key issued by the vendor; empty while none is issued, so no answer equals it.
        /// </summary>
        string GeneralKey { get; }

        /// <summary>Request key of this machine and program, sent to the vendor.</summary>
        string Requestkey { get; }

        /// <summary>Answer key in use; a new value counts only after Check.</summary>
        string Answerkey { get; set; }

        /// <summary>Last day of the licence; today while no answer key passed the check.</summary>
        DateTime ExpirationDate { get; }

        /// <summary>Days left from today, grace days included; 0 while unregistered.</summary>
        int RemainingTerm { get; }

        /// <summary>True once an answer key passed the check, so the term may be renewed online.</summary>
        bool IsAutomaticActivationAllowed { get; }

        /// <summary>Licence file that Save() writes and CheckFromSettings() reads.</summary>
        string FileName { get; }

        /// <summary>Checks the current answer key against the request key.</summary>
        bool Check();

        /// <summary>Takes the answer key and checks it.</summary>
        bool Check(string answerkey);

        /// <summary>Reads the answer key from the licence file and checks it with the default grace days.</summary>
        bool CheckFromSettings();

        /// <summary>Reads the answer key from the licence file and checks it with the given grace days.</summary>
        bool CheckFromSettings(int graceDays);

        /// <summary>Writes the answer key to the licence file.</summary>
        void Save();

        /// <summary>Writes the answer key to the given file.</summary>
        void Save(string fileName);
    }
}
