/*
 * Reads anchor geometries by running the qryAnchorGeometries stored procedure and turning each
 * record into an AbstractGeometry with AnchorGeometryMapper, which is given a Profile repository
 * built on the same reader.
 */
using SellaVia.DataBase;
using VALDEZO.Data.Elements.Anchors;
using VALDEZO.Data.Elements.Anchors.Geometrie;
using VALDEZO.Data.Mapping.Mappers;
using VALDEZO.Data.Mapping.Mappers.Anchors;
using System;
using System.Data;

namespace VALDEZO.Data.Repositories.Anchors
{
    internal class Geometry : AbstractDataRecordEnumeratorRepository<AbstractGeometry>
    {
        private readonly Profile m_profiles;

        public Geometry(IDataSourceReader reader) : base(reader)
        {
            // Created once, so every mapper that createMapper returns shares this one profile
            // source.
            m_profiles = new Profile(reader);
        }

        protected override Action<IDbCommand> createSelectSetup()
        {
            return (cmd) =>
            {
                cmd.CommandText = "qryAnchorGeometries";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
            };
        }
        protected override IDataRecordMapper<AbstractGeometry> createMapper()
        {
            return new AnchorGeometryMapper(m_profiles);
        }
    }
}
