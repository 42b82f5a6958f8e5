using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using SellaVia.SoftReg;
using SellaVia.SoftReg.Auto.Class;
using SoftRegService;
using Xunit;

namespace VALDEZO.Tests.SoftReg
{
    /// <summary>
    /// The registration dialog's data and requests (part 015): the licence file found through
    /// AccessFileSystem and the user data kept between starts, and the online request refused by
    /// the registration service's stand-in.
    /// </summary>
    [Collection("SRFactory.DataDirectory")]
    public class RegistrationRequestTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "SoftRegAutoTests-" + Guid.NewGuid().ToString("N"));

        public RegistrationRequestTests()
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
        public void Licence_file_and_user_data_are_saved_and_loaded_in_the_data_folder()
        {
            IHDSoftReg softReg = SRFactory.SoftReg("EC0", "test generation key");
            AccessFileSystem.Load();
            Assert.Equal(Path.Combine(m_folder, "EC0.dat"), AccessFileSystem.FileName);

            softReg.Answerkey = "ABCD-EFGH";
            softReg.Save(AccessFileSystem.FileName);
            IHDSoftReg next = SRFactory.SoftReg("EC0", "test generation key");
            Assert.Equal("ABCD-EFGH", next.Answerkey);
            Assert.False(next.CheckFromSettings());

            var userData = new UserData { GUID = Guid.NewGuid().ToString().ToUpper(), Email = "user@example.org", Lastname = "Muster", Marketing = 1, RequestCode = softReg.Requestkey, PlusKey = softReg.Requestkey };
            string fileName = Path.Combine(m_folder, "UserReg.dat");
            using (var stream = new FileStream(fileName, FileMode.Create))
                new XmlSerializer(typeof(UserData)).Serialize(stream, userData);

            var loaded = (UserData)HandleUserData.XMLDeSerialize<UserData>(fileName, out bool isException);
            Assert.False(isException);
            Assert.Equal(userData.GUID, loaded.GUID);
            Assert.Equal("user@example.org", loaded.Email);
            Assert.Equal(1, loaded.Marketing);
            Assert.True(ValidatingRegEx.TestGUID(loaded.GUID));
            Assert.True(new HandlePlusKey(loaded, softReg.Requestkey, fileName).HasKey());
        }

        [Fact]
        public void Wrong_activation_answer_is_refused_by_the_checks_Verify_rests_on()
        {
            IHDSoftReg softReg = SRFactory.SoftReg("EC0", "test generation key");

            Assert.True(ValidatingRegEx.TestAnswerKey("abcd-efgh"));
            Assert.False(ValidatingRegEx.TestAnswerKey("Passkey"));
            Assert.NotEqual(SoftwareRegistration.RegKeyVerifikation.CHECKSUM_OK, new SoftwareRegistration().VerifyRegKey(softReg.Requestkey, "ABCD-EFGH"));
            IPlusKeyPortable plusKey = new PlusKey(softReg.Requestkey, "ABCD+EFGH");
            Assert.True(plusKey.ProgramIdCheckOk);
            Assert.False(plusKey.CheckDigitOk);
        }

        [Fact]
        public void Online_request_is_refused_by_the_registration_service()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (var service = new RefusingRegistrationService())
            {
                WebRequest.DefaultWebProxy = new WebProxy(service.Address);
                CommonData.IsTest = true;
                CommonData.IsLocal = true;
                try
                {
                    var userData = new UserData { GUID = Guid.NewGuid().ToString().ToUpper(), Email = "user@example.org", RequestCode = "EC0-ABCD-EFGH" };
                    var request = new Webrequest(new BuildWebRequest(userData).RequestData, 6000);
                    var answer = new ErrorHandling(request.WebServiceAnswer, "VALDEZO", "1.0.0.0");

                    Assert.Equal(1, service.Requests);
                    Assert.Contains("requestcode=EC0-ABCD-EFGH", service.LastRequestData);
                    Assert.False(answer.Success);
                    Assert.Equal(RefusingRegistrationService.RefusalText, answer.Result);
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                    CommonData.IsTest = false;
                    CommonData.IsLocal = false;
                }
            }
        }
    }
}
