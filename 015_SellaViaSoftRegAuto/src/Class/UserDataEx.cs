using System;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// The user's settings of the licence check, kept as XML in UserRegEx.dat.
    /// </summary>
    [Serializable]
    public class UserDataEx
    {
        /// <summary>True when the user set the days before expiry himself.</summary>
        public bool IsLimitUserDefined { get; set; }

        /// <summary>Remaining days from which the term is renewed online.</summary>
        public int LimitDaysUserDefined { get; set; } = 30;

        /// <summary>Ask before the online renewal.</summary>
        public bool PromtUserBeforeCheck { get; set; }

        public bool UserHasChangedMarketingFlag { get; set; }

        public bool ChangedMarketingInfoWasSubmittedToDalnono { get; set; }
    }
}
