/*
 * Makes a database query enumerable. Each GetEnumerator call runs the select through the
 * IDataSourceReader, using the command setup a subclass supplies, and hands the reader to the
 * subclass to turn into entities. Rows are therefore queried again on every enumeration and never
 * cached here.
 */
using SellaVia.DataBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VALDEZO.Data.Repositories
{
    public abstract class AbstractDataSourceRepository<EntityType>
        :
        IEnumerable<EntityType>
    {
        private readonly IDataSourceReader m_dataSourceReader;
        private readonly Lazy<Action<IDbCommand>> m_selectSetup;

        private AbstractDataSourceRepository()
        {
            // The private constructor sets up the lazy select so every public constructor that
            // chains to it gets one. The setup delegate is created once, on first enumeration.
            this.m_selectSetup = new Lazy<Action<IDbCommand>>(this.createSelectSetup);
        }

        public AbstractDataSourceRepository(IDataSourceReader reader)
            : this()
        {
            // A null reader fails here rather than on first enumeration.
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            this.m_dataSourceReader = reader;
        }

        protected abstract Action<IDbCommand> createSelectSetup();
        protected abstract IEnumerator<EntityType> GetEnumerator(IDataReader reader);

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<EntityType> GetEnumerator()
        {
            IDataReader reader = this.m_dataSourceReader.Query(this.m_selectSetup.Value);
            return this.GetEnumerator(reader);
        }
    }
}
