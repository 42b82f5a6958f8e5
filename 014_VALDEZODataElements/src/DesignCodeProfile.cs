/*
 * Base profile record with a name, a design code and a long Id. The anchor and bolt Profile
 * classes derive from it, and only the anchor one compares instances by Id.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements
{
    public class DesignCodeProfile : IDesignCodeProfile
    {
        public DesignCodeProfile()
        {

        }



        /// <summary>
        /// Getter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Getter
        /// </summary>
        public EDesignCode DesignCode { get; set; }

        /// <summary>
        /// Getter
        /// </summary>
        public long Id { get; set; }
    }
}
