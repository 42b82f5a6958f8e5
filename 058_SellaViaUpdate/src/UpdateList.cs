/*
 * Downloads the update info XML from the FTP address in UpdateEnvironment on the first read of
 * Programs and keeps the parsed list for the life of the instance. The Lazy field runs
 * createInfoModel once; that method calls getUpdateXml and parses the text with UpdateInfoModel.
 */
using SellaVia.Update.Contracts;
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace SellaVia.Update
{
    public class UpdateList
    {
        #region Fields

        private readonly Lazy<UpdateInfoModel> m_data;
        #endregion

        #region Constructors & Destructors

        public UpdateList()
        {
            // Nothing is downloaded here. A failed download yields an empty model that is cached
            // and not retried.
            m_data = new Lazy<UpdateInfoModel>(createInfoModel);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the available programs, which can be updated.
        /// </summary>
        /// <value>
        /// List of programs, which can be updated
        /// </value>
        /// <remarks>
        /// none
        /// </remarks>
        public IEnumerable<ProgramUpdateData> Programs
        {
            get
            {
                return m_data.Value.Programs;
            }
        }
        #endregion

        #region Methods

        private UpdateInfoModel createInfoModel()
        {
            UpdateInfoModel model = new UpdateInfoModel();
            String xml = getUpdateXml();

            // An empty string, which is what a failed download returns, leaves the model with no
            // programs.
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                model.Load(xmlDoc);
            }

            return model;
        }

        private string getUpdateXml()
        {
            var client = new WebClient();
            
            client.Credentials = new NetworkCredential(UpdateEnvironment.ftpUser, UpdateEnvironment.ftpPass);
            string result = string.Empty;

            // Every download exception is swallowed, so callers see only an empty list.
            try
            {
                result = client.DownloadString(UpdateEnvironment.ftpPath);
            }
            catch
            {
            }
            return result;
        }
        #endregion
    }
}
