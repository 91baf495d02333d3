using System;

namespace BRAVIRIA.Model.Entity
{
    /// <summary>
    /// One rostered shift. RosterDate is dd/MM/yyyy and BackgroundColour a hex colour such as
    /// "#FFFFFF"; an EmployeeStateID of 5 means confirmed.
    /// </summary>
    [Serializable]
    public class Shift
    {
        public int RosterID { get; set; }
        public int EmployeeStateID { get; set; }
        public string RosterDate { get; set; }
        public string StartTime { get; set; }
        public string StartSite { get; set; }
        public string Supervisor { get; set; }
        public string SupervisorMPhone { get; set; }
        public string AbsenceDetail { get; set; }
        public string BackgroundColour { get; set; }
        public bool IsUserCanRespond { get; set; }
    }
}
