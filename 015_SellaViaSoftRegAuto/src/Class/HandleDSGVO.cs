/*
 * Keeps the user's privacy consents in one shared instance, read from and written to a binary
 * file, and reads and writes the list of privacy policy links as XML, both in
 * SRFactory.DataDirectory. Read_DSGVO_Data must run before DataDSGVO is used;
 * IsRegistrationAllowed does this itself, so each call sees the file as it is at that moment. Both
 * writers create the data folder first and replace any file already there.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Xml.Serialization;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// The user's privacy consents (DSGVO.dat, binary) and the list of privacy policy links
    /// (WebLinks.xml), both in the registration's data folder.
    /// </summary>
    public class HandleDSGVO
    {
        /// <summary>
        /// The single instance, built when the class is first used; the private constructor keeps
        /// it the only one.
        /// </summary>
        private static readonly HandleDSGVO m_instance = new HandleDSGVO();

        private HandleDSGVO()
        {
        }

        public static HandleDSGVO GetInstance()
        {
            return m_instance;
        }

        /// <summary>Consents as last read or accepted.</summary>
        public DSGVO_Data DataDSGVO { get; private set; }

        /// <summary>
        /// Reads the stored consents; without a file a new record created now, with no consent given.
        /// </summary>
        public void Read_DSGVO_Data()
        {
            string fileName = GetFilename_DSGVO();
            if (File.Exists(fileName))
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
#pragma warning disable SYSLIB0011
                    DataDSGVO = (DSGVO_Data)new BinaryFormatter().Deserialize(stream);
#pragma warning restore SYSLIB0011
                }
            }
            else
            {
                // The creation time is set here but lives only in memory until Write_DSGVO_Data
                // stores the record.
                DataDSGVO = new DSGVO_Data { TimestampDataCreated = DateTime.Now };
            }
        }

        /// <summary>Stores the consents.</summary>
        public void Write_DSGVO_Data()
        {
            // Nothing has been read or created yet, so there is nothing to store and any existing
            // file stays as it is.
            if (DataDSGVO == null)
                return;

            // The folder may not exist on first use, and the FileStream would fail without it;
            // FileMode.Create then replaces an older file.
            Directory.CreateDirectory(SellaVia.SoftReg.SRFactory.DataDirectory);
            using (var stream = new FileStream(GetFilename_DSGVO(), FileMode.Create))
            {
#pragma warning disable SYSLIB0011
                new BinaryFormatter().Serialize(stream, DataDSGVO);
#pragma warning restore SYSLIB0011
            }
        }

        /// <summary>True only when the user consented to the registration.</summary>
        public static bool IsRegistrationAllowed()
        {
            // Rereads the file on every call, so consents written elsewhere count at once;
            // afterwards DataDSGVO is never null.
            m_instance.Read_DSGVO_Data();
            return m_instance.DataDSGVO.IsConsentRegistration;
        }

        public static void Msg_NoRegistrationWithoutConsent()
        {
            MessageDisplay.Show(Properties.DsgvoResource.Msg_NoRegistrationWithoutConsent, Properties.Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static string GetFilename_DSGVO()
        {
            return Path.Combine(SellaVia.SoftReg.SRFactory.DataDirectory, "DSGVO.dat");
        }

        public static string GetFilename_WebLinkList()
        {
            return Path.Combine(SellaVia.SoftReg.SRFactory.DataDirectory, "WebLinks.xml");
        }

        public static WebLinkData Read_WebLink_Data()
        {
            // FileMode.Open throws when WebLinks.xml does not exist; unlike the consents, there is
            // no new default here.
            using (var stream = new FileStream(GetFilename_WebLinkList(), FileMode.Open, FileAccess.Read))
            {
                return (WebLinkData)new XmlSerializer(typeof(WebLinkData)).Deserialize(stream);
            }
        }

        public static void Write_WebLink_Data(WebLinkData data)
        {
            Directory.CreateDirectory(SellaVia.SoftReg.SRFactory.DataDirectory);
            using (var stream = new FileStream(GetFilename_WebLinkList(), FileMode.Create))
            {
                new XmlSerializer(typeof(WebLinkData)).Serialize(stream, data);
            }
        }
    }
}
