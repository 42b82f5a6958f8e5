/*
 * Maps one row of anchor profile properties and links it to the already mapped Profile and
 * geometry that share its profile id. Lengths are read in millimetres, areas in square millimetres
 * and strengths in N/mm². Every measurement column is cast to double, so a DBNull value throws
 * InvalidCastException. Profiles and geometries therefore have to be mapped first and passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Data.Elements.Anchors;
using VALDEZO.Data.Elements.Anchors.Geometrie;

namespace VALDEZO.Data.Mapping.Mappers.Anchors
{
    public class AnchorPropertiesMapper : IDataRecordMapper<Properties>
    {
        private readonly IEnumerable<Profile> m_profiles;
        private readonly IEnumerable<AbstractGeometry> m_geometries;

        public AnchorPropertiesMapper(
            IEnumerable<Profile> profiles,
            IEnumerable<AbstractGeometry> geometries)
        {
            if (profiles == null)
            {
                throw new ArgumentNullException(nameof(profiles));
            }

            m_profiles = profiles.ToList();

            if (geometries == null)
            {
                throw new ArgumentNullException(nameof(geometries));
            }

            // Unlike the profiles, the geometries are kept as passed in and are enumerated again
            // on every Map call.
            m_geometries = geometries;
        }

        public Properties Map(IDataRecord record)
        {
            // This id is matched both against Profile.Id and against the Id of each geometry's
            // Profile.
            var profileId = (int)record["APDesignCodeProfileID"];

            // Both lookups give null when nothing matches and throw when the id occurs more than
            // once. The geometry lookup also casts each geometry's Profile to Profile, so a
            // profile of any other type throws InvalidCastException.
            return new Properties
            {
                ProfileId = profileId,
                D1 = Linear.Create((double)record["AnchorProfileD1"], Linear.mm),
                D2 = Linear.Create((double)record["AnchorProfileD2"], Linear.mm),
                Delta = Linear.Create((double)record["AnchorProfileDelta"], Linear.mm),
                Aw = Linear.Create((double)record["AnchorProfileAw"], Linear.mm),
                HeadHeight = Linear.Create((double)record["AnchorProfileHeadHeight"], Linear.mm),
                ShaftHeight = Linear.Create((double)record["AnchorProfileShaftHeight"], Linear.mm),
                Smin = Linear.Create((double)record["AnchorProfileSmin"], Linear.mm),
                Smax = Linear.Create((double)record["AnchorProfileSmax"], Linear.mm),
                x = Linear.Create((double)record["AnchorProfileX"], Linear.mm),
                Lw = Linear.Create((double)record["AnchorProfileLw"], Linear.mm),

                Aa = Surface.Create((double)record["AnchorProfileAa"], Surface.mm2),
                Ah = Surface.Create((double)record["AnchorProfileAh"], Surface.mm2),
                AShaft = Surface.Create((double)record["AnchorProfileAShaft"], Surface.mm2),

                MinFuk = Distributedload.Create((double)record["AnchorProfileMinFuk"], Distributedload.N_mm2),
                MinFyk = Distributedload.Create((double)record["AnchorProfileMinFyk"], Distributedload.N_mm2),
                Fuk = Distributedload.Create((double)record["AnchorProfileFuk"], Distributedload.N_mm2),
                Fyk = Distributedload.Create((double)record["AnchorProfileFyk"], Distributedload.N_mm2),

                Profile = m_profiles.Where(p => p.Id == profileId).SingleOrDefault(),
                Geometry = m_geometries.Where(geo => ((Profile)geo.Profile).Id == profileId).SingleOrDefault(),
            };
        }
    }
}
