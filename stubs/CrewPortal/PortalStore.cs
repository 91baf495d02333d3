// Part of the crew-portal stand-in: its users, shifts and sessions, read from the data file and
// changed in memory only.
using System.Text.Json;
using BRAVIRIA.Model.Entity;

public class PortalUser
{
    public string UserName { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string Employeeid { get; set; }
    public List<Shift> Shifts { get; set; } = new List<Shift>();
    public string PushToken { get; set; }
    public int PasswordResetsSent { get; set; }
    public DateTime? RosterLastViewed { get; set; }
}

public class Session
{
    public string GUID { get; init; }
    public PortalUser User { get; init; }
    public string DeviceID { get; init; }
}

public class PortalStore
{
    readonly object storeLock = new object();
    readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
    readonly Dictionary<string, PortalUser> keptDevices = new Dictionary<string, PortalUser>();

    public List<PortalUser> Users { get; }

    public PortalStore(string dataFile)
    {
        Users = JsonSerializer.Deserialize<List<PortalUser>>(File.ReadAllText(dataFile));
    }

    /// <summary>The user whose user name or email this is, ignoring case.</summary>
    public PortalUser FindUser(string name)
    {
        lock (storeLock)
            return Users.FirstOrDefault(u =>
                string.Equals(u.UserName, name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(u.Email, name, StringComparison.OrdinalIgnoreCase));
    }

    public Session StartSession(PortalUser user, string deviceID)
    {
        var session = new Session { GUID = Guid.NewGuid().ToString(), User = user, DeviceID = deviceID };
        lock (storeLock)
            sessions[session.GUID] = session;
        return session;
    }

    public Session FindSession(string guid)
    {
        lock (storeLock)
            return sessions.GetValueOrDefault(guid);
    }

    public IReadOnlyList<Session> SessionsOf(PortalUser user)
    {
        lock (storeLock)
            return sessions.Values.Where(s => s.User == user).ToList();
    }

    /// <summary>Ends the session and forgets its device as kept signed in.</summary>
    public void EndSession(Session session)
    {
        lock (storeLock)
        {
            sessions.Remove(session.GUID);
            if (session.DeviceID != null)
                keptDevices.Remove(session.DeviceID);
        }
    }

    public void KeepLoggedIn(PortalUser user, string deviceID, bool keep)
    {
        lock (storeLock)
        {
            if (keep)
                keptDevices[deviceID] = user;
            else
                keptDevices.Remove(deviceID);
        }
    }

    public PortalUser KeptUser(string deviceID)
    {
        lock (storeLock)
            return deviceID == null ? null : keptDevices.GetValueOrDefault(deviceID);
    }

    public void SetPushToken(PortalUser user, string token)
    {
        lock (storeLock)
            user.PushToken = token;
    }

    public void SendPasswordReset(PortalUser user)
    {
        lock (storeLock)
            user.PasswordResetsSent++;
        Console.WriteLine($"CrewPortal: password reset sent to {user.Email}");
    }

    public bool ChangePassword(PortalUser user, string oldPassword, string newPassword)
    {
        lock (storeLock)
        {
            if (user.Password != oldPassword)
                return false;
            user.Password = newPassword;
            return true;
        }
    }

    public List<Shift> ShiftsOf(PortalUser user)
    {
        lock (storeLock)
            return user.Shifts.ToList();
    }

    public void RosterViewed(PortalUser user)
    {
        lock (storeLock)
            user.RosterLastViewed = DateTime.UtcNow;
    }

    public bool UpdateShift(PortalUser user, int shiftID, int status)
    {
        lock (storeLock)
        {
            var shift = user.Shifts.FirstOrDefault(s => s.RosterID == shiftID);
            if (shift == null)
                return false;
            shift.EmployeeStateID = status;
            return true;
        }
    }
}
