/*
 * Signs a user in and out against the remote user-auth endpoints, and keeps the resulting employee
 * id and access token in secure storage. LoginAsync and TryAutomaticLoginAsync write both keys on
 * success and then register the device's push token; LoginAsync also asks for keep-logged-in.
 * Every later call reads the token back through GetUserAuthToken and hands it to HttpService,
 * which turns it into the Authorization header. The login, password and logout methods catch every
 * exception and report failure as false (LogoutAsync just returns). GetUserAuthToken and
 * UpdateDevicePushNotificationTokenAsync let their exceptions reach the caller.
 */
using BRAVIRIA.Model.Entity;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BRAVIRIA.Services
{
    /// <summary>
    /// Wraps the raw access token string. A null, empty or whitespace value counts as no token, and
    /// HttpService then sends no Authorization header.
    /// </summary>
    public class AuthToken
    {
        public string Value { get; }
        /// <summary>
        /// Shared empty token for calls made before sign-in: login, automatic login and
        /// forgot-password.
        /// </summary>
        public static readonly AuthToken Anonymous = new AuthToken(string.Empty);

        public AuthToken(string authToken)
        {
            Value = authToken;
        }

        public bool IsEmpty => string.IsNullOrWhiteSpace(Value);
    }

    public class AuthService
    {
        /// <summary>
        /// Built once, when the type is first used, from the environment variable's value if it is
        /// set and a built-in host otherwise, followed by /UserAuth. Each endpoint below appends
        /// its own segment, and changing the variable after that point has no effect.
        /// </summary>
        private static readonly string kUserAuthServiceURL = $"{Environment.GetEnvironmentVariable("BRAVIRIA_SERVICE_URL") ?? @"https://m.crewportal.example"}/UserAuth";
        /// <summary>
        /// These two secure storage keys are written together on success and cleared together when
        /// automatic login fails.
        /// </summary>
        private const string kSecureEmployeeID = "EmployeeID";
        private const string kSecureUserAuthToken = "AccessToken";

        private readonly DeviceService deviceService;
        private readonly HttpService httpService;

        /// <summary>
        /// Both helpers are fetched once here, so they must already be registered with
        /// DependencyService when this service is constructed.
        /// </summary>
        public AuthService()
        {
            deviceService = DependencyService.Get<DeviceService>();
            httpService = DependencyService.Get<HttpService>();
        }

        /// <summary>
        /// Always returns an object. When nothing is stored, SecureStorage yields null and the
        /// wrapped token reports IsEmpty. The same holds after the empty strings written by a
        /// failed automatic login.
        /// </summary>
        public async Task<AuthToken> GetUserAuthToken()
        {
            return new AuthToken(await SecureStorage.GetAsync(kSecureUserAuthToken));
        }

        /// <summary>
        /// Returns true only when the server reports both a successful login and keep-logged-in for
        /// this device id. Any other reply clears the stored id and token. Any exception,
        /// cancellation included, is swallowed and gives false, possibly after only part of the
        /// storage has been written.
        /// </summary>
        public async Task<bool> TryAutomaticLoginAsync(CancellationToken cancellationToken)
        {
            try
            {
                Uri uriToLoad = new Uri($@"{kUserAuthServiceURL}/getkeeplogin?userrefnumber={deviceService.DeviceID}");
                // Sent anonymously; the only user-specific data in the request is the device id in
                // the query.
                var response = await httpService.GetAsync<User>(uriToLoad, AuthToken.Anonymous, cancellationToken);
                if (response != null && response.LoginStatus && response.KeepLoggedStatus)
                {
                    await SecureStorage.SetAsync(kSecureEmployeeID, response.Employeeid);
                    await SecureStorage.SetAsync(kSecureUserAuthToken, response.GUID);

                    // Runs after the token is stored because the push registration call reads it
                    // from secure storage; a failure in it leaves the sign-in standing.
                    try
                    {
                        await UpdateDevicePushNotificationTokenAsync(cancellationToken);
                    }
                    catch { }
                    return true;
                }
                else
                {
                    // Empty strings are written rather than the keys being removed, and
                    // GetUserAuthToken still turns them into an empty token afterwards.
                    await SecureStorage.SetAsync(kSecureEmployeeID, string.Empty);
                    await SecureStorage.SetAsync(kSecureUserAuthToken, string.Empty);
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Posts {"notification": &lt;push token&gt;} with the stored access token. The push token
        /// comes from Preferences and is an empty string if none was ever saved. Exceptions are not
        /// caught here, so both login paths wrap this call themselves.
        /// </summary>
        public async Task UpdateDevicePushNotificationTokenAsync(CancellationToken cancellationToken)
        {
            var authToken = await GetUserAuthToken();
            if (authToken != null)
            {
                Uri uriToSend = new Uri($@"{kUserAuthServiceURL}/notification");
                string jsonString = JsonConvert.SerializeObject(new { notification = deviceService.DevicePushNotificationToken });
                await httpService.PostAsync(uriToSend, authToken, jsonString, cancellationToken);
            }
        }

        /// <summary>
        /// Asks the server to keep this device id signed in; it is the same id that
        /// TryAutomaticLoginAsync later sends in its query.
        /// </summary>
        private async Task UpdateKeepLoggedInAsync(CancellationToken cancellationToken)
        {
            var authToken = await GetUserAuthToken();
            if (authToken != null)
            {
                Uri uriToSend = new Uri($@"{kUserAuthServiceURL}/keeplogin");
                string jsonString = JsonConvert.SerializeObject(new { userrefnumber = deviceService.DeviceID, keepLoggedStatus = true });
                await httpService.PostAsync(uriToSend, authToken, jsonString, cancellationToken);
            }
        }

        /// <summary>
        /// Returns true when the reply has LoginStatus set. The credentials are stored before the
        /// follow-up calls run, because those calls read the token back from storage. A rejected
        /// login leaves any previously stored id and token untouched, unlike a failed automatic
        /// login. Exceptions and cancellation give false.
        /// </summary>
        public async Task<bool> LoginAsync(string username, string password, CancellationToken cancellationToken)
        {
            try
            {
                Uri uriToLoad = new Uri($@"{kUserAuthServiceURL}/verifylogin");
                // The device id travels with the credentials; the keep-login calls later use the
                // same id.
                string jsonString = JsonConvert.SerializeObject(new { username = username, password = password, userDevId = deviceService.DeviceID });
                var loginResponse = await httpService.PostAsync<User>(uriToLoad, AuthToken.Anonymous, jsonString, cancellationToken);
                if (loginResponse != null && loginResponse.LoginStatus)
                {
                    await SecureStorage.SetAsync(kSecureEmployeeID, loginResponse.Employeeid);
                    await SecureStorage.SetAsync(kSecureUserAuthToken, loginResponse.GUID);

                    await GetUserAuthToken();

                    // The credentials are already stored, so a failure in either follow-up call
                    // is ignored and the login still succeeds.
                    try
                    {
                        await UpdateDevicePushNotificationTokenAsync(cancellationToken);
                    }
                    catch { }
                    try
                    {
                        await UpdateKeepLoggedInAsync(cancellationToken);
                    }
                    catch { }

                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Success means any non-blank body returned with a success status; the body itself is not
        /// parsed. The posted User has only Emailid set, filled from the username argument.
        /// </summary>
        public async Task<bool> ForgotPasswordAsync(string username, CancellationToken cancellationToken)
        {
            try
            {
                Uri uriToLoad = new Uri($@"{kUserAuthServiceURL}/forgotpassword");
                string postData = JsonConvert.SerializeObject(new User() { Emailid = username });
                if (!string.IsNullOrWhiteSpace(await httpService.PostAsync(uriToLoad, AuthToken.Anonymous, postData, cancellationToken)))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Sends the stored token to the logout endpoint and ignores both the reply and any error.
        /// It does not clear the id or token held in secure storage.
        /// </summary>
        public async Task LogoutAsync(CancellationToken cancellationToken)
        {
            try
            {
                Uri uriToLoad = new Uri($@"{kUserAuthServiceURL}/logout");
                var authToken = await GetUserAuthToken();
                await httpService.GetAsync<ResponseStatus>(uriToLoad, authToken, cancellationToken);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// True only when the reply parses to a ResponseStatus whose Status is true. A non-success
        /// HTTP status gives a null reply and so false.
        /// </summary>
        public async Task<bool> ChangePasswordAsync(string oldPassword, string newPassword, CancellationToken cancellationToken)
        {
            try
            {
                Uri uriToLoad = new Uri($@"{kUserAuthServiceURL}/changepassword");
                var postData = new { OldPassword = oldPassword, NewPassword = newPassword };
                string jsonData = JsonConvert.SerializeObject(postData);
                var authToken = await GetUserAuthToken();

                var status = await httpService.PostAsync<ResponseStatus>(uriToLoad, authToken, jsonData, cancellationToken);
                if (status != null && status.Status)
                {
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }
    }
}
