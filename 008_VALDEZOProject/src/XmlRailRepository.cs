namespace VALDEZO.Project
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    using VALDEZO.Contracts;

    /// <summary>
    ///     Defines a repository for <see cref="Rail" />s.
    /// </summary>
    [Serializable]
    [XmlRoot("Repository")]
    public class XmlRailRepository : IRepository<Rail>
    {
        /// <summary>
        ///     The serializer.
        /// </summary>
        protected static readonly XmlSerializer m_serializer = new XmlSerializer(typeof(XmlRailRepository));

        /// <summary>
        ///     Initializes a new instance of the <see cref="XmlRailRepository" /> class.
        /// </summary>
        public XmlRailRepository()
        {
        }

        /// <summary>
        ///     Gets or sets the path of the file assosicate with this repository.
        /// </summary>
        [XmlIgnore]
        protected string Path { get; set; }

        /// <summary>
        ///     Gets or sets the list of rails.
        /// </summary>
        [XmlArray]
        public List<Rail> Rails { get; set; }

        /// <summary>
        /// Loads a repository and remembers its path so Submit writes back to the same file.
        /// </summary>
        public static XmlRailRepository LoadFromXml(string xmlFile)
        {
            XmlRailRepository repository = null;

            using (var fs = File.OpenRead(xmlFile))
            {
                // DTD processing is refused and no external resolver is used, so the file cannot
                // pull in external entities.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var reader = XmlReader.Create(fs, settings))
                {
                    repository = (XmlRailRepository)m_serializer.Deserialize(reader);
                }

                // Path is XmlIgnore, so it must be set after deserializing; repositories built
                // some other way keep a null Path and Submit will fail.
                repository.Path = xmlFile;
            }

            return repository;
        }

        /// <summary>
        ///     Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns> A <see cref="T:System.Collections.IEnumerator" /> that can be used to iterate through the collection. </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Rails may be null if the constructor was used without loading or assigning it, so
            // enumeration would throw.
            return this.Rails.GetEnumerator();
        }

        /// <summary>
        ///     Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns> A <see cref="T:System.Collections.IEnumerator" /> that can be used to iterate through the collection. </returns>
        public IEnumerator<Rail> GetEnumerator()
        {
            return this.Rails.GetEnumerator();
        }

        /// <summary>
        ///     Adds the specified item.
        /// </summary>
        /// <param name="item"> The item. </param>
        public void Insert(Rail item)
        {
            if (this.Rails == null) { this.Rails = new List<Rail>(); }
            this.Rails.Add(item);
        }

        /// <summary>
        ///     Updates the specified item.
        /// </summary>
        /// <param name="item"> The item. </param>
        public void Update(Rail item)
        {
            // The item must already be in the list; otherwise IndexOf returns -1 and the indexer
            // throws.
            this.Rails[this.Rails.IndexOf(item)] = item;
        }

        /// <summary>
        ///     Deletes the specified rail.
        /// </summary>
        /// <param name="item"> The rail. </param>
        public void Delete(Rail item)
        {
            this.Rails.Remove(item);
        }

        /// <summary>
        ///     Stores any changes to the underlying data store.
        /// </summary>
        public void Submit()
        {
            // File.Create truncates any existing file, so a failing Serialize can leave it partly
            // written.
            using (var stream = File.Create(this.Path))
            {
                m_serializer.Serialize(stream, this);
            }
        }

        public Rail CreateNew()
        {
            throw new NotSupportedException();
        }
    }
}
