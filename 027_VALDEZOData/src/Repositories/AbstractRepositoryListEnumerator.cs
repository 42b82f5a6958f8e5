/*
 * Reads every row into a list through FromRecord and closes the reader before handing out a list
 * enumerator. Callers then iterate rows that no longer depend on an open reader.
 */
using SellaVia.DataBase;
using System.Collections.Generic;
using System.Data;

namespace VALDEZO.Data.Repositories
{
    internal abstract class AbstractRepositoryListEnumerator<TType> :
        AbstractDataSourceRepository<TType>
    {
        public AbstractRepositoryListEnumerator(IDataSourceReader reader) : base(reader)
        {
        }

        protected override IEnumerator<TType> GetEnumerator(IDataReader reader)
        {
            List<TType> list = new List<TType>();

            while (reader.Read())
                list.Add(this.FromRecord(reader));

            reader.Close();

            return list.GetEnumerator();
        }

        protected abstract TType FromRecord(IDataRecord record);
    }
}
