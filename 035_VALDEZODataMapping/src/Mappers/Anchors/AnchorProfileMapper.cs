/*
 * Builds a Profile from one row by casting four columns, without lookups or checks.
 */
using System.Data;
using VALDEZO.Data.Elements.Anchors;

namespace VALDEZO.Data.Mapping.Mappers.Anchors
{
    public class AnchorProfileMapper : IDataRecordMapper<Profile>
    {
        public AnchorProfileMapper()
        {
        }

        public Profile Map(IDataRecord record)
        {
            var profile = new Profile();

            profile.Id = (int)record["AnchorProfileId"];
            profile.DesignCode = (Contracts.EDesignCode)(int)record["DesignCodeId"];
            profile.Name = (string)record["AnchorProfileName"];
            // Unlike DesignCodeId, this value is unboxed straight to the enum, which works only if
            // the column's boxed type is the enum's underlying type.
            profile.AnchorType = (Contracts.EAnchorType)record["AnchorType"];

            return profile;
        }
    }
}
