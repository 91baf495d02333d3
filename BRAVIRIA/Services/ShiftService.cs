/*
 * Loads shifts and confirms a shift through the operations endpoints, authenticating each call
 * with the token AuthService reads from secure storage. The loadshift reply carries its shifts as
 * a JSON string inside ShiftList. That string is deserialized a second time, and each Shift is
 * wrapped in a ShiftItemViewModel. Errors never reach callers: loading returns an empty list and
 * confirming returns false.
 */
using BRAVIRIA.Model.Entity;
using BRAVIRIA.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BRAVIRIA.Services
{
    public class ShiftService
    {
        /// <summary>
        /// Same base as the auth service (the environment variable or the built-in host), with
        /// /Operations appended. It is computed once per process.
        /// </summary>
        private static readonly string kOperationServiceURL = $"{Environment.GetEnvironmentVariable("BRAVIRIA_SERVICE_URL") ?? @"https://m.crewportal.example"}/Operations";

        private readonly AuthService authService;
        private readonly HttpService httpService;

        public ShiftService()
        {
            authService = DependencyService.Get<AuthService>();
            httpService = DependencyService.Get<HttpService>();
        }

        public async Task<List<ShiftItemViewModel>> LoadShiftItemsAsync(CancellationToken cancellationToken)
        {
            List<ShiftItemViewModel> result = null;

            try
            {
                Uri loadShiftItemsUri = new Uri($@"{kOperationServiceURL}/loadshift");
                var authToken = await authService.GetUserAuthToken();
                ShiftList shiftList = await httpService.GetAsync<ShiftList>(loadShiftItemsUri, authToken, cancellationToken);
                // The inner list is parsed only when ShiftItemCount is positive, so a zero count
                // yields no items even if ShiftItemList has content.
                if (shiftList != null && shiftList.ShiftItemCount > 0)
                {
                    var shiftItems = JsonConvert.DeserializeObject<List<Shift>>(shiftList.ShiftItemList);
                    if (shiftItems != null)
                    {
                        result = shiftItems
                            .Select(x => new ShiftItemViewModel(x))
                            .ToList();
                    }
                }

                // Update the roster status.
                try
                {
                    // Posted with an empty body after every load that did not throw, whether or
                    // not shifts were found. An exception before this point, such as a failed
                    // request or malformed inner JSON, skips it.
                    Uri rosterUri = new Uri($@"{kOperationServiceURL}/updaterosterstatus");
                    await httpService.PostAsync(rosterUri, authToken, string.Empty, cancellationToken);
                }
                catch { }
            }
            catch (Exception) { }

            // Callers always get a list, empty when the load failed or found nothing.
            return result ?? new List<ShiftItemViewModel>();
        }

        public async Task<bool> ConfirmShiftAsync(int shiftID, CancellationToken cancellationToken)
        {
            try
            {
                Uri uriToLoad = new Uri($@"{kOperationServiceURL}/updateshift");
                // note: shift status '5' is confirmed.
                var shiftStatusUpdateInfo = new { shiftID = shiftID, status = 5 };
                string jsonData = JsonConvert.SerializeObject(shiftStatusUpdateInfo);
                var authToken = await authService.GetUserAuthToken();

                // Any non-blank body returned with a success status counts as confirmed; the body
                // is not parsed.
                if (!string.IsNullOrWhiteSpace(await httpService.PostAsync(uriToLoad, authToken, jsonData, cancellationToken)))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
