using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using VALDEZO.Data.Mapping.Mappers;

namespace VALDEZO.Data.Mapping.Enumerators
{
    /// <summary>
    /// Base enumerator class, to create a custom enumerator, inherit from this class.
    /// </summary>
    /// <typeparam name="EntityType">Entity type of => IEnumerator</typeparam>
    public class DataReaderEnumeratorBase<EntityType>
        : IEnumerator<EntityType>
    {
        #region Member variables

        /// <summary>
        /// Database reader to retrieve records.
        /// </summary>
        private readonly IDataReader m_reader;

        /// <summary>
        /// Mapper to map data to business objects
        /// </summary>
        private readonly IDataRecordMapper<EntityType> m_mapper;

        #endregion

        /// <summary>
        /// Wraps an open reader and a mapper. The enumerator takes ownership of the reader and
        /// closes it on Dispose.
        /// </summary>
        public DataReaderEnumeratorBase(IDataReader reader, IDataRecordMapper<EntityType> mapper)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            m_reader = reader;

            if (mapper == null)
            {
                throw new ArgumentNullException(nameof(mapper));
            }

            m_mapper = mapper;
        }

        #region IEnumerator implementation

        /// <summary>
        /// Disposing the enumerator disposes the reader, so it cannot be reused for another query
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            m_reader.Dispose();
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        /// <summary>
        /// Each call advances the reader by one row; false once rows run out.
        /// </summary>
        public bool MoveNext()
        {
            return m_reader.Read();
        }

        /// <summary>
        /// A forward-only data reader cannot rewind, so the sequence can be read only once.
        /// </summary>
        public void Reset()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps the current row on every access, so reading Current twice builds two separate
        /// objects. It must not be read before MoveNext has returned true.
        /// </summary>
        public EntityType Current
        {
            get
            {
                return m_mapper.Map(m_reader);
            }
        }

        #endregion
    }
}
