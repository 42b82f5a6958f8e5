using System;
using System.IO;
using SellaVia.SoftReg;
using Xunit;

namespace VALDEZO.Tests.SoftReg
{
    /// <summary>
    /// The licence check of the start (SRFactory.SoftReg, splash screen, activation tab): a wrong
    /// answer key is refused and the copy stays unregistered, also after saving and loading it.
    /// </summary>
    [Collection("SRFactory.DataDirectory")]
    public class LicenceCheckTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "SoftRegTests-" + Guid.NewGuid().ToString("N"));

        public LicenceCheckTests()
        {
            SRFactory.DataDirectory = m_folder;
        }

        public void Dispose()
        {
            SRFactory.DataDirectory = null;
            if (Directory.Exists(m_folder))
                Directory.Delete(m_folder, true);
        }

        [Fact]
        public void Wrong_answer_key_is_refused_and_the_copy_stays_unregistered()
        {
            IHDSoftReg softReg = SRFactory.SoftReg("EC0", "test generation key");
            var registration = new SoftwareRegistration();

            Assert.StartsWith("EC0-", softReg.Requestkey);
            Assert.Equal(SoftwareRegistration.RegKeyVerifikation.CHECKSUM_FALSCH, registration.VerifyRegKey(softReg.Requestkey, "ABCD-EFGH"));
            Assert.Equal(SoftwareRegistration.RegKeyVerifikation.FORMAT_FALSCH, registration.VerifyRegKey(softReg.Requestkey, "Passkey"));
            Assert.False(softReg.Check("ABCD-EFGH"));
            Assert.False(softReg.Check(softReg.GeneralKey));
            Assert.Equal(0, softReg.RemainingTerm);
            Assert.Equal(DateTime.Today, softReg.ExpirationDate);
            Assert.False(softReg.IsAutomaticActivationAllowed);
        }

        [Fact]
        public void Saved_answer_key_is_loaded_at_the_next_start_and_checked_again()
        {
            IHDSoftReg first = SRFactory.SoftReg("EC0", "test generation key");
            first.Answerkey = "ABCD-EFGH";
            first.Save();

            Assert.Equal(Path.Combine(m_folder, "EC0.dat"), first.FileName);
            Assert.True(File.Exists(first.FileName));

            IHDSoftReg next = SRFactory.SoftReg("EC0", "test generation key");
            Assert.Same(next, SRFactory.SoftReg());
            Assert.Equal("ABCD-EFGH", next.Answerkey);
            Assert.False(next.CheckFromSettings());
            Assert.False(next.CheckFromSettings(0));
            Assert.Equal(0, next.RemainingTerm);
        }
    }
}
