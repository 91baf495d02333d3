using System;

namespace BRAVIRIA.Model.Entity
{
    /// <summary>
    /// The crew-portal's answer to a sign-in, and the body of a forgot-password request.
    /// </summary>
    [Serializable]
    public class User
    {
        public string Emailid { get; set; }
        public string Employeeid { get; set; }
        public string GUID { get; set; }
        public bool LoginStatus { get; set; }
        public bool KeepLoggedStatus { get; set; }
    }
}
