/*
 * Keeps the last badge number in memory and prints it to the console; clearing sets zero through
 * SetBadgeNumber, so a clear is printed too.
 */
using System;
using BRAVIRIA.Services;

[assembly: Xamarin.Forms.Dependency(typeof(BRAVIRIA.Droid.BadgeService))]
namespace BRAVIRIA.Droid
{
    /// <summary>
    /// Keeps the number shown on the launcher icon.
    /// </summary>
    public class BadgeService : IBadgeService
    {
        public int BadgeNumber { get; private set; }

        public void SetBadgeNumber(int number)
        {
            BadgeNumber = number;
            Console.WriteLine($"Badge: {number}");
        }

        public void ClearBadgeNumber()
        {
            SetBadgeNumber(0);
        }
    }
}
