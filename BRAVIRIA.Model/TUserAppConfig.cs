/*
 * Serializable settings object pairing a user login name with a current skin string under a
 * nullable ID; properties pass values straight through to private fields.
 */
using System;

namespace BRAVIRIA.Model
{
    [Serializable]
    public class TUserAppConfig
    {
        private int? _id;
        private string _userloginname;
        private string _usercurrentskin;
        /// <summary>
        /// Leaves all three fields null.
        /// </summary>
        public TUserAppConfig()
        {}
        public int? ID
        {
            set { _id = value; }
            get { return _id;}
        }
        public string UserLoginName
        {
            set { _userloginname = value; }
            get { return _userloginname;}
        }
        public string UserCurrentSkin
        {
            set { _usercurrentskin = value; }
            get { return _usercurrentskin;}
        }
    }
}
