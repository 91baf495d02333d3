/*
 * Serializable data object for one user record: login name, password, a question and answer pair
 * and photo text, plus a nullable ID. Every property only reads or writes its private field, so no
 * validation or defaults apply.
 */
using System;

namespace BRAVIRIA.Model
{
    [Serializable]
    public class TUser
    {
        private int? _id;
        
        private string _userloginname;
        
        private string _userpassword;
        private string _question;
        private string _answer;
        private string _userphoto;

        /// <summary>
        /// Sets nothing, so ID stays null and every string stays null until assigned.
        /// </summary>
        public TUser()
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
        public string UserPassword
        {
            set { _userpassword = value; }
            get { return _userpassword;}
        }
        public string Question
        {
            set { _question = value; }
            get { return _question;}
        }
        public string Answer
        {
            set { _answer = value; }
            get { return _answer;}
        }
        public string UserPhoto
        {
            set { _userphoto = value; }
            get { return _userphoto;}
        }
    }
}
