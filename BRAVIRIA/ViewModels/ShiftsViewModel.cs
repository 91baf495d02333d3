/*
 * Turns loaded Shift entities into per-row view models and keeps an app badge equal to the number
 * of shifts not yet accepted. ShiftItemViewModel formats a shift's date and details once in its
 * constructor and lets the user confirm the shift through ShiftService. On success it sets the
 * entity's state to 5 and raises a "HasAcceptedShift" change. ShiftsViewModel.RefreshAsync
 * replaces ShiftItems, subscribes to each row not yet accepted, and recounts the badge. When a
 * subscribed row raises that change, ShiftsViewModel unsubscribes from it and recounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using BRAVIRIA.Model.Entity;
using BRAVIRIA.Services;
using Xamarin.Forms;

namespace BRAVIRIA.ViewModels
{
    public class ShiftItemViewModel : BaseViewModel
    {
        /// <summary>
        /// The entity is kept and changed on confirmation. HasAcceptedShift reads it afresh on
        /// every get.
        /// </summary>
        readonly Shift shift;
        Color shiftBackgroundColor;

        public ICommand ConfirmShiftCommand { get; }

        public ShiftItemViewModel(Shift shift)
        {
            this.shift = shift;

            // The roster day of the week, e.g. "Monday"
            var dateTime = DateTime.ParseExact(shift.RosterDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            // RosterDate must be exactly day/month/four-digit year, for example "23/03/2020", or
            // ParseExact throws and the row is not created. "dddd" uses the current culture, so
            // the day name follows the device's language.
            rosterDay = dateTime.ToString("dddd");

            // The roster date, e.g. "23rd Mar 2020"
            rosterDate = FormatDayth(dateTime);

            // Only shifts the user can respond to get a start time, site, supervisor and button
            // state. The others keep only the date, absence text and background colour.
            hasShiftDetails = shift.IsUserCanRespond;
            if (hasShiftDetails)
            {
                startTime = shift.StartTime;

                // A blank or missing site shows "Not Available". The other fields are copied as
                // given.
                startSite = string.IsNullOrWhiteSpace(shift.StartSite) ? "Not Available" : shift.StartSite;

                supervisor = shift.Supervisor;
                supervisorPhone = shift.SupervisorMPhone;
                shiftButtonText = string.Empty;
                shiftNonButtonText = shift.AbsenceDetail;
                errorMessage = string.Empty;
                // Called after the fields are set, so it writes the initial button colour and
                // text.
                UpdateButtonState();
            }
            else
            {
                startTime = string.Empty;
                startSite = string.Empty;
                supervisor = string.Empty;
                supervisorPhone = string.Empty;
                shiftButtonText = string.Empty;
                shiftNonButtonText = shift.AbsenceDetail;
                errorMessage = string.Empty;
            }

            // Read as a hex colour string for every shift, including shifts without details.
            shiftBackgroundColor = Color.FromHex(shift.BackgroundColour);

            ConfirmShiftCommand = new Command(OnConfirmShiftClicked);
        }

        /// <summary>
        /// Numbers ending in 1, 2 or 3 get "st", "nd" or "rd", except 11, 12 and 13, which get
        /// "th". For example, 1 gives "1st", 12 gives "12th", 22 gives "22nd" and 31 gives "31st".
        /// The format then adds the abbreviated month and the year, in the current culture, giving
        /// "23rd Mar 2020".
        /// </summary>
        static string FormatDayth(DateTime dt)
        {
            var s = dt.Day.ToString();

            var suffix = s.EndsWith("1") && s != "11"
                         ? "st"
                         : s.EndsWith("2") && s != "12"
                         ? "nd"
                         : s.EndsWith("3") && s != "13"
                         ? "rd"
                         : "th";

            return string.Format("{0}{1} {2:MMM yyyy}", s, suffix, dt);
        }

        ///<summary>
        /// A shift is considered accepted if either:
        ///  * It's already been confirmed (EmployeeStateID == 5), or
        ///  * We can't respond to it (IsUserCanRespond == false)
        ///</summary>
        public bool HasAcceptedShift => !shift.IsUserCanRespond || shift.EmployeeStateID == 5;

        /// <summary>
        /// The else branch is reached only from the constructor, because the other caller runs
        /// after the state is set to 5. It therefore writes shiftButtonText directly, without
        /// raising a change.
        /// </summary>
        void UpdateButtonState()
        {
            if (HasAcceptedShift)
            {
                ShiftButtonBackgroundColor = Color.LawnGreen;
                ShiftButtonText = "Confirmed";
            }
            else
            {
                ShiftButtonBackgroundColor = Color.White;
                shiftButtonText = "Confirm";
            }
        }

        /// <summary>
        /// Set from the entity at construction. Nothing in this code changes it later.
        /// </summary>
        public Color ShiftBackgroundColor
        {
            get => shiftBackgroundColor;
            set => SetProperty(ref shiftBackgroundColor, value);
        }

        Color shiftButtonBackgroundColor;
        public Color ShiftButtonBackgroundColor
        {
            get => shiftButtonBackgroundColor;
            set => SetProperty(ref shiftButtonBackgroundColor, value);
        }

        bool hasShiftDetails;
        public bool HasShiftDetails
        {
            get => hasShiftDetails;
            set
            {
                // IsConfirmButtonVisible depends on this and on IsBusy, so each of their setters
                // raises its change.
                if (SetProperty(ref hasShiftDetails, value))
                    OnPropertyChanged("IsConfirmButtonVisible");
            }
        }

        bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                if (SetProperty(ref isBusy, value))
                    OnPropertyChanged("IsConfirmButtonVisible");
            }
        }

        /// <summary>
        /// False for rows without details and while a confirmation request is in flight.
        /// </summary>
        public bool IsConfirmButtonVisible => HasShiftDetails && !IsBusy;

        string rosterDay;
        public string RosterDay
        {
            get => rosterDay;
            set => SetProperty(ref rosterDay, value);
        }

        string rosterDate;
        public string RosterDate
        {
            get => rosterDate;
            set => SetProperty(ref rosterDate, value);
        }

        string startTime;
        public string StartTime
        {
            get => startTime;
            set => SetProperty(ref startTime, value);
        }

        string startSite;
        public string StartSite
        {
            get => startSite;
            set => SetProperty(ref startSite, value);
        }

        string supervisor;
        public string Supervisor
        {
            get => supervisor;
            set => SetProperty(ref supervisor, value);
        }

        string supervisorPhone;
        public string SupervisorPhone
        {
            get => supervisorPhone;
            set => SetProperty(ref supervisorPhone, value);
        }

        string shiftButtonText;
        public string ShiftButtonText
        {
            get => shiftButtonText;
            set => SetProperty(ref shiftButtonText, value);
        }

        string shiftNonButtonText;
        public string ShiftNonButtonText
        {
            get => shiftNonButtonText;
            set => SetProperty(ref shiftNonButtonText, value);
        }

        string errorMessage;
        public string ErrorMessage
        {
            get => errorMessage;
            set
            {
                if (SetProperty(ref errorMessage, value))
                {
                    OnPropertyChanged("HasErrorMessage");
                }
            }
        }

        public bool HasErrorMessage => !string.IsNullOrWhiteSpace(errorMessage);

        /// <summary>
        /// Declared async void so it can serve as the command's handler. IsBusy is reset in finally
        /// whether the call returns or throws.
        /// </summary>
        public async void OnConfirmShiftClicked()
        {
            // Rows already confirmed, or that the user cannot respond to, do nothing, so taps
            // after a success send no second request.
            if (HasAcceptedShift)
                return;
            IsBusy = true;

            try
            {
                var shiftService = DependencyService.Get<ShiftService>();
                // ShiftService is resolved on each tap rather than stored.
                var confirmed = await shiftService.ConfirmShiftAsync(shift.RosterID, CancellationToken.None);
                if (confirmed)
                {
                    // 5 is the state HasAcceptedShift tests for, so this makes it true. The
                    // explicit notification is what ShiftsViewModel listens for to recount the
                    // badge.
                    shift.EmployeeStateID = 5;
                    this.OnPropertyChanged("HasAcceptedShift");
                    this.UpdateButtonState();
                    ErrorMessage = string.Empty;
                }
                else
                {
                    // The shift stays unconfirmed, so the user can try again.
                    ErrorMessage = "Unable to confirm shift";
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }

    public class ShiftsViewModel : BaseViewModel
    {
        List<ShiftItemViewModel> shiftItems;
        public List<ShiftItemViewModel> ShiftItems
        {
            get => shiftItems;
            internal set
            {
                if (SetProperty(ref shiftItems, value))
                {
                    OnPropertyChanged("HasShiftItems");
                }
            }
        }

        /// <summary>
        /// The constructor starts with an empty list, so this reads false before the first refresh.
        /// A null list would make it throw.
        /// </summary>
        public bool HasShiftItems => ShiftItems.Count > 0;

        readonly ShiftService shiftService;

        public ShiftsViewModel()
        {
            shiftService = DependencyService.Get<ShiftService>();

            shiftItems = new List<ShiftItemViewModel>();

            Title = "Shifts";
        }

        public async Task RefreshAsync(CancellationToken cancellationToken)
        {
            // The assignment raises ShiftItems and HasShiftItems changes when the service returns
            // a different list.
            ShiftItems = await shiftService.LoadShiftItemsAsync(cancellationToken);
            // Must follow the assignment, so that the handlers attach to the new rows.
            RegisterForShiftAcceptedChanges();
            UpdateShiftBadgeCount();
        }

        void RegisterForShiftAcceptedChanges()
        {
            if (ShiftItems != null)
            {
                foreach (var item in ShiftItems)
                {
                    // Removing the handler first leaves each row with at most one subscription,
                    // even if this runs again for the same objects. Accepted rows are not
                    // subscribed, since OnConfirmShiftClicked returns early for them.
                    item.PropertyChanged -= OnShiftAccepted_PropertyChanged;
                    if (!item.HasAcceptedShift)
                        item.PropertyChanged += OnShiftAccepted_PropertyChanged;
                }
            }
        }

        void UpdateShiftBadgeCount()
        {
            // An empty list counts too, so the badge drops to zero when no shift is left.
            if (ShiftItems != null)
            {
                // Update shifts badge count
                var count = ShiftItems.Where(x => !x.HasAcceptedShift).Count();
                // Resolved on every recount. For example, five rows with two accepted set the
                // badge to 3.
                var badgeService = DependencyService.Get<IBadgeService>();
                badgeService.SetBadgeNumber(count);
            }
        }

        void OnShiftAccepted_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasAcceptedShift")
            {
                // A row is unsubscribed after its first acceptance notice, because nothing here
                // turns it back to unaccepted.
                var itemVM = sender as ShiftItemViewModel;
                if (itemVM != null)
                    itemVM.PropertyChanged -= OnShiftAccepted_PropertyChanged;

                // Recounts the whole current list, not just this row.
                UpdateShiftBadgeCount();
            }
        }
    }
}
