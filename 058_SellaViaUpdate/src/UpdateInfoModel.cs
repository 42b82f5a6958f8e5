/*
 * Reads an update info XML document into a list of program entries, one per Program element under
 * the root's Programs child. Load(string) parses a file and passes the document to
 * Load(XmlDocument), which does the extraction. Entries are appended to Programs, so a second load
 * adds to the entries already there.
 */
namespace SellaVia.Update
{
    using System.Collections.Generic;
    using System.Xml;
    internal class UpdateInfoModel
    {
        #region Constructors & Destructors

        /// <summary>Initializes a new instance of the <see cref="UpdateInfoModel" /> class.</summary>
        public UpdateInfoModel()
        {
            this.Programs = new List<ProgramUpdateData>();
        }
        #endregion

        #region Properties

        /// <summary>Gets or sets the programs.</summary>
        /// <value>
        ///   <para><c>list</c> of structure of type <see cref="ProgramUpdateData"></see>.</para>
        /// </value>
        public List<ProgramUpdateData> Programs { get; set; } 
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Parses the file at fileName. A missing file or malformed XML throws from
        /// XmlDocument.Load before any entry is added.
        /// </summary>
        public void Load(string fileName)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);

            this.Load(doc);
        }

        /// <summary>Loads an instance of <see cref="UpdateInfoModel"></see> from a xml document.</summary>
        /// <param name="xmlDoc">The document, which contains the update informations.</param>
        public void Load(XmlDocument xmlDoc)
        {
            // An empty document has no root element, so it is skipped and Programs stays as it
            // was.
            if (xmlDoc.InnerXml.Length > 0)
            {
                var nodePrograms = xmlDoc.DocumentElement.SelectSingleNode("Programs");
                if (nodePrograms != null)
                {
                    var nodes = nodePrograms.SelectNodes("Program");
                    foreach (XmlNode node in nodes)
                    {
                        // Every Program element needs a Name attribute and MajorRelease,
                        // MinorRelease, Build, PatchLevel and Link children with their attributes.
                        // A missing one throws a NullReferenceException partway through.
                        // PatchLevel fills Revision.
                        var data = new ProgramUpdateData
                        {
                            Name = node.Attributes["Name"].Value, 
                            MajorRelease = node.SelectSingleNode("MajorRelease").Attributes["Number"].Value, 
                            MinorRelease = node.SelectSingleNode("MinorRelease").Attributes["Number"].Value, 
                            Build = node.SelectSingleNode("Build").Attributes["Number"].Value, 
                            Revision = node.SelectSingleNode("PatchLevel").Attributes["Number"].Value,
                            Link = node.SelectSingleNode("Link").Attributes["Uri"].Value
                        };
                        this.Programs.Add(data);
                    }
                }
            }
        }
        #endregion
    }
}
