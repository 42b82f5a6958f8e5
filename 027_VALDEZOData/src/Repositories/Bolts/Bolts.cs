/*
 * Bolt repository. Enumeration runs the saved query qryBoltsWithMaterial and maps each record to a
 * Bolt with BoltMapper, streaming rows through its base class's reader enumerator.
 */
using SellaVia.DataBase;
using VALDEZO.Contracts.Enum;
using VALDEZO.Data.Elements.Bolts;
using VALDEZO.Data.Mapping.Mappers;
using VALDEZO.Data.Mapping.Mappers.Bolts;
using System;
using System.Data;

namespace VALDEZO.Data.Repositories.Bolts
{
    internal class Bolts
        :
        AbstractDataRecordEnumeratorRepository<Bolt>
    {
        public Bolts(IDataSourceReader reader)
            :
            base(reader)
        {
        }

        protected override Action<IDbCommand> createSelectSetup()
        {
            return cmd =>
            {
                cmd.CommandText = "qryBoltsWithMaterial";
                // StoredProcedure makes the command text be treated as the name of a saved query,
                // not as SQL.
                cmd.CommandType = CommandType.StoredProcedure;
            };
        }
        protected override IDataRecordMapper<Bolt> createMapper()
        {
            return new BoltMapper();
        }
    }
}
