/*
 * Loads anchor profiles from the qryAnchorProfiles stored procedure through AnchorProfileMapper
 * and offers them both as a sequence of IAnchorProfile and as a lookup by id. Geometry and
 * Properties each build their own instance on their reader to feed their mappers.
 */
using SellaVia.DataBase;
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Anchors;
using VALDEZO.Data.Mapping.Mappers;
using VALDEZO.Data.Mapping.Mappers.Anchors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VALDEZO.Data.Repositories.Anchors
{
    internal class Profile : AbstractDataRecordEnumeratorRepository<Elements.Anchors.Profile>, IAnchorProfileFilter
    {
        public Profile(IDataSourceReader reader) : base(reader)
        {
        }

        /// <summary>
        /// Hides the base enumerator so callers get IAnchorProfile items; the concrete profile
        /// enumerator converts through interface covariance.
        /// </summary>
        public new IEnumerator<IAnchorProfile> GetEnumerator()
        {
            return base.GetEnumerator();
        }
        public IAnchorProfile FindById(long id)
        {
            // Single throws if no profile or more than one profile carries this id.
            return this.Where((anchor) => anchor.Id == id)
                           .Single();
        }

        protected override Action<IDbCommand> createSelectSetup()
        {
            return (cmd) =>
            {
                cmd.CommandText = "qryAnchorProfiles";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
            };
        }
        protected override IDataRecordMapper<Elements.Anchors.Profile> createMapper()
        {
            return new AnchorProfileMapper();
        }
    }
}
