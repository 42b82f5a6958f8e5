/*
 * Base class for repositories that stream rows. The reader returned by the query is wrapped in a
 * DataReaderEnumeratorBase, which turns each record into an entity with the repository's mapper.
 */
using VALDEZO.Data.Mapping.Enumerators;
using VALDEZO.Data.Mapping.Mappers;
using SellaVia.DataBase;
using System.Collections.Generic;
using System.Data;
using System;

namespace VALDEZO.Data.Repositories
{
    internal abstract class AbstractDataRecordEnumeratorRepository<EntityType>
        :
        AbstractDataSourceRepository<EntityType>
    {
        private readonly Lazy<IDataRecordMapper<EntityType>> m_mapper;

        public AbstractDataRecordEnumeratorRepository(IDataSourceReader reader)
            : base(reader)
        {
            // The mapper is built on first enumeration, not in the constructor, so a createMapper
            // override runs only after the derived object is fully constructed. Lazy also builds
            // it once and reuses it.
            m_mapper = new Lazy<IDataRecordMapper<EntityType>>(this.createMapper);
        }

        protected abstract IDataRecordMapper<EntityType> createMapper();

        protected override IEnumerator<EntityType> GetEnumerator(IDataReader reader)
        {
            return new DataReaderEnumeratorBase<EntityType>(reader, m_mapper.Value);
        }
    }
}
