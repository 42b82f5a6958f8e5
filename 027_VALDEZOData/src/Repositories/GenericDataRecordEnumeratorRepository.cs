/*
 * Repository whose select setup is passed in rather than overridden. Its rows become entities
 * through an enumerator from a RepositoryEnumeratorFactory, so one class can serve any entity type
 * without a subclass.
 */
using SellaVia.DataBase;
using System;
using System.Collections.Generic;
using System.Data;

namespace VALDEZO.Data.Repositories
{
    internal class GenericDataRecordEnumeratorRepository<EntityType>
        :
        AbstractDataSourceRepository<EntityType>
    {
        private readonly Lazy<RepositoryEnumeratorFactory> m_factory;
        private readonly Action<IDbCommand> m_selectStatementFactory;

        public GenericDataRecordEnumeratorRepository(
            Action<IDbCommand> selectStatementFactory,
            IDataSourceReader reader)
        : base(reader)
        {
            // The factory is created with its parameterless constructor on first enumeration.
            m_factory = new Lazy<RepositoryEnumeratorFactory>();
            m_selectStatementFactory = selectStatementFactory;
        }

        protected override IEnumerator<EntityType> GetEnumerator(IDataReader reader)
        {
            return this.m_factory.Value.CreateEnumerator<EntityType>(reader);
        }

        protected override Action<IDbCommand> createSelectSetup()
        {
            // The same delegate is returned each time; the base class asks for it once and keeps
            // it.
            return this.m_selectStatementFactory;
        }
    }
}
