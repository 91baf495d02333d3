/*
 * Serializable record linking a user login name to one set of account details, exposed as
 * UserQQNumber, UserQQPassword, UserQQPhoto and UserQQLoginStata, under a nullable ID. Each
 * property directly reads or writes its private field without checks.
 */
using System;

namespace BRAVIRIA.Model
{
    [Serializable]
    public class TUserQQList
    {
        private int? _id;
        
        private string _userloginname;
        /// <summary>
        /// Kept as a string, so any text, including leading zeros, is stored exactly as given.
        /// </summary>
        private string _userqqnumber;
        private string _userqqpassword;
        private string _userqqphoto;
        
        private string _userqqloginstata;

        /// <summary>
        /// All fields start null.
        /// </summary>
        public TUserQQList()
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
        public string UserQQNumber
        {
            set { _userqqnumber = value; }
            get { return _userqqnumber;}
        }
        public string UserQQPassword
        {
            set { _userqqpassword = value; }
            get { return _userqqpassword;}
        }
        public string UserQQPhoto
        {
            set { _userqqphoto = value; }
            get { return _userqqphoto;}
        }
        public string UserQQLoginStata
        {
            set { _userqqloginstata = value; }
            get { return _userqqloginstata;}
        }
    }
}
