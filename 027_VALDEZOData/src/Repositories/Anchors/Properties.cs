/*
 * Loads anchor properties from the qryAnchorProperties stored procedure; AnchorPropertiesMapper
 * builds each entry using a profile repository and a geometry repository created on the same
 * reader. Geometry builds its own Profile as well, so each instance holds two profile
 * repositories. LazyProperties wraps this class to cache its output.
 */
using SellaVia.DataBase;
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Anchors;
using VALDEZO.Data.Elements.Anchors.Geometrie;
using VALDEZO.Data.Mapping.Mappers;
using VALDEZO.Data.Mapping.Mappers.Anchors;
using System;
using System.Data;
using System.Linq;

namespace VALDEZO.Data.Repositories.Anchors
{
    internal class Properties : AbstractDataRecordEnumeratorRepository<Elements.Anchors.Properties>, IDataElementFilter<Elements.Anchors.Properties>
    {
        private readonly Profile m_profiles;
        private readonly Geometry m_geometries;

        public Properties(IDataSourceReader reader) : base(reader)
        {
            m_profiles = new Profile(reader);
            m_geometries = new Geometry(reader);
        }

        protected override Action<IDbCommand> createSelectSetup()
        {
            return (cmd) =>
            {
                cmd.CommandText = "qryAnchorProperties";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
            };
        }
        protected override IDataRecordMapper<Elements.Anchors.Properties> createMapper()
        {
            return new AnchorPropertiesMapper(m_profiles, m_geometries);
        }
        public Elements.Anchors.Properties FindById(long id)
        {
            // The id is a profile id: the lookup matches ProfileId, and Single throws unless
            // exactly one entry has it.
            return this.Where(properties => properties.ProfileId == id)
                              .Single();
        }
    }
}
