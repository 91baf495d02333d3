namespace BRAVIRIA.Services
{
    /// <summary>
    /// The number on the app's launcher icon; each platform project implements it.
    /// </summary>
    public interface IBadgeService
    {
        void SetBadgeNumber(int number);
        void ClearBadgeNumber();
    }
}
