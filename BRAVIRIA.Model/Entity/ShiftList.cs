using System;

namespace BRAVIRIA.Model.Entity
{
    /// <summary>
    /// ShiftItemList holds the JSON text of a Shift array, not the array itself.
    /// </summary>
    [Serializable]
    public class ShiftList
    {
        public int ShiftItemCount { get; set; }
        public string ShiftItemList { get; set; }
    }
}
