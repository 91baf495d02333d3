namespace BRAVIRIA.Services
{
    /// <summary>
    /// Each platform project implements it with an identifier for this device.
    /// </summary>
    public interface IDeviceService
    {
        string GetDeviceID();
    }
}
