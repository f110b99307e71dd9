/*
 * Wraps the Dalverex REST API for user accounts, titles and licenses, and turns its responses and
 * error codes into result objects. Every public call runs inside Log.Method and goes through one
 * of the two Request overrides. Those overrides add the stored token as a query parameter. On a
 * RestException they log the status, property and error code parsed from the response body, then
 * rethrow. Public methods then catch the exception and map known error codes such as
 * ERR_USER_EXIST to specific results, or fall back to a generic error. License writes send a
 * form-encoded body built by hand that carries a freshly generated license key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using Newtonsoft.Json;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.Mathematics;
using ValbeRia.Entities.Serialization;
using ValbeRia.Json;
using ValbeRia.Rest;
using ValbeRia.Logging;
using DalteRen.Configuration;
using DalteRen.Dalverex.Entities;
using DalteRen.Dalverex.Results;

namespace DalteRen.Dalverex
{
    public sealed class DalverexClient : RestClientBase
    {
        /// <summary>
        /// API token sent with every request as the "token" query parameter by
        /// AddDefaultParameters; it is set once in the constructor.
        /// </summary>
        private readonly string Token;

        public DalverexClient(string baseUrl, string token)
            : base(baseUrl)
        {
            Token = token;
        }

        /// <summary>
        /// Level 0 of the titles resource holds salutations, and GetTitles reads level 1 the same
        /// way; each entry is replaced by a copy with an HTML-decoded name.
        /// </summary>
        public DalverexTitle[] GetSalutations() => Log.Method(LogEntrySource.Dalverex, () => Request<DalverexTitle[]>("titles/level/0/", RestMethod.GET).Select(title => title.Decode()).ToArray());
        public DalverexTitle[] GetTitles() => Log.Method(LogEntrySource.Dalverex, () => Request<DalverexTitle[]>("titles/level/1/", RestMethod.GET).Select(title => title.Decode()).ToArray());

        public DalverexLogin Login(string email, string password) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            try
            {
                return new DalverexLogin(DalverexLoginResult.Success, Request<DalverexUser>("users/login/", RestMethod.POST, new RestPostParameter("email_user", email), new RestPostParameter("password_user", password)).Decode());
            }
            catch (RestException exception)
            {
                var response = GetDalverexErrorResponse(exception);

                // The error body may not parse, which gives null. Only the invalid-login code
                // yields LoginInvalid; every other REST failure is logged and reported as Error.
                if (response != null && response.ErrorCode == "ERR_USER_LOGIN_INVALID")
                    return new DalverexLogin(DalverexLoginResult.LoginInvalid);

                Log.Write(LogEntrySeverity.Error, LogEntrySource.Dalverex, LogEntryType.Default, "Exception caught during dalverex login.");
                Log.Exception(LogEntrySeverity.Error, LogEntrySource.Dalverex, exception);

                return new DalverexLogin(DalverexLoginResult.Error);
            }
            catch (Exception exception)
            {
                Log.Write(LogEntrySeverity.Error, LogEntrySource.Dalverex, LogEntryType.Default, "Exception caught during dalverex login.");
                Log.Exception(LogEntrySeverity.Error, LogEntrySource.Dalverex, exception);

                // Failures that are not REST errors are logged and rethrown rather than mapped to
                // a result.
                throw;
            }
        });

        public DalverexUpdateUserResult UpdateUser(DalverexUser user) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            try
            {
                // Dalverex API ignores changes of "specialty field" when sent together with other fields.
                Request(
                    "users/{userId}/",
                    RestMethod.PUT,
                    new RestUrlParameter("userId", user.Id.ToString()),
                    new RestPostParameter("firstname_user", user.FirstName),
                    new RestPostParameter("name_user", user.LastName),
                    new RestPostParameter("id_title", user.SalutationId?.ToString()),
                    new RestPostParameter("id_second_title", user.TitleId?.ToString()),
                    new RestPostParameter("address_user", user.Street),
                    new RestPostParameter("postal_code_user", user.ZipCode),
                    new RestPostParameter("city_user", user.City),
                    new RestPostParameter("id_profession", user.ProfessionId?.ToString()));

                // Sent only when a discipline is set. If the first PUT throws, this call is
                // skipped. If this call throws after the PUT succeeded, the field changes stay
                // saved while Error is returned.
                if (user.DisciplineId != null)
                    Request("users/{userId}/specialties/main/{disciplineId}/", RestMethod.POST, new RestUrlParameter("userId", user.Id.ToString()), new RestUrlParameter("disciplineId", user.DisciplineId.ToString()));

                return DalverexUpdateUserResult.Success;
            }
            catch (Exception)
            {
                // Any exception, REST or not, maps to Error; the Request override has already
                // logged the details of REST errors.
                return DalverexUpdateUserResult.Error;
            }
        });

        /// <summary>
        /// Only RestException is caught and gives false; other exceptions reach the caller.
        /// </summary>
        public bool ChangePassword(DalverexUser user, string newPassword) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            try
            {
                Request("users/{userId}/password/", RestMethod.PUT, new RestUrlParameter("userId", user.Id.ToString()), new RestPostParameter("password_user", newPassword));

                return true;
            }
            catch (RestException)
            {
                return false;
            }
        });

        public DalverexResetPasswordResult ResetPassword(string email) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            try
            {
                // The email is percent-escaped because it forms a path segment, so characters such
                // as @ and + become %40 and %2B.
                Request("users/" + Uri.EscapeDataString(email) + "/password/forgotten/", RestMethod.PUT);

                return DalverexResetPasswordResult.Success;
            }
            catch (RestException restException)
            {
                var response = GetDalverexErrorResponse(restException);

                // ERR_USER_NOT_EXIST maps to UserNotFound. Any other REST failure, including a
                // body that does not parse, maps to Error. Exceptions that are not REST errors
                // propagate.
                if (response != null && response.ErrorCode == "ERR_USER_NOT_EXIST")
                    return DalverexResetPasswordResult.UserNotFound;

                return DalverexResetPasswordResult.Error;
            }
        });

        public DalverexCreateUser CreateUser(DalverexUser user, string password) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            try
            {
                // Unlike UpdateUser, this sends the specialty in the same request as the other
                // fields, and unset nullable IDs are passed as null. On Success, the user returned
                // in the response is passed back.
                var newUser = Request<DalverexUser>(
                    "users/generic/",
                    RestMethod.POST,
                    new RestPostParameter("email_user", user.Email),
                    new RestPostParameter("password_user", password),
                    new RestPostParameter("firstname_user", user.FirstName),
                    new RestPostParameter("name_user", user.LastName),
                    new RestPostParameter("id_title", user.SalutationId?.ToString()),
                    new RestPostParameter("id_second_title", user.TitleId?.ToString()),
                    new RestPostParameter("address_user", user.Street),
                    new RestPostParameter("postal_code_user", user.ZipCode),
                    new RestPostParameter("city_user", user.City),
                    new RestPostParameter("id_profession", user.ProfessionId?.ToString()),
                    new RestPostParameter("id_specialty", user.DisciplineId?.ToString()),
                    new RestPostParameter("rpps_user", user.Lanr?.ToString()));

                return new DalverexCreateUser(DalverexCreateUserResult.Success, newUser);
            }
            catch (RestException exception)
            {
                var response = GetDalverexErrorResponse(exception);

                // ERR_USER_EXIST maps to UserExists, and any other REST failure maps to Error.
                if (response != null && response.ErrorCode == "ERR_USER_EXIST")
                    return new DalverexCreateUser(DalverexCreateUserResult.UserExists);

                return new DalverexCreateUser(DalverexCreateUserResult.Error);
            }
        });

        public DalverexLicense[] GetUserLicenses(string userGuid, bool ignoreExpiry) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            var result = Request<DalverexLicense[]>("users/{guid}/licenses/?lang=en", RestMethod.GET, new RestUrlParameter("guid", userGuid));

            if (ignoreExpiry)
                return result;

            // Compares dates only, so a license expiring at any time today is kept and one that
            // ended yesterday is dropped; a null response stays null.
            return result?.Where(license => license.ExpiryDate.Date >= DateTime.Today).ToArray();
        });

        /// <summary>
        /// Overload that returns only licenses that have not yet expired.
        /// </summary>
        public DalverexLicense[] GetUserLicenses(string userGuid) => GetUserLicenses(userGuid, false);

        public void CreateUserLicense(string userGuid, DalverexLicense license) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            // The response string is read and discarded. The body is a form-urlencoded string:
            // each value is URL-encoded, null values become empty, pairs are joined with "&", and
            // dates are written with the time fixed to midnight. Each call generates a new random
            // key.
            Request<string>(
                "users/{guid}/licenses/?lang=en",
                RestMethod.PATCH,
                new RestUrlParameter("guid", userGuid),
                new RestBodyParameter(
                    new Dictionary<string, string>
                    {
                        { "id_product", license.Product },
                        { "creation_date_license", license.CreatedDate.ToStringInvariant("yyyy-MM-dd 00:00:00") },
                        { "validity_date_license", license.ExpiryDate.ToStringInvariant("yyyy-MM-dd 00:00:00") },
                        { "erp_code_license", license.PromoCode },
                        { "key_license", CreateLicenseKey() }
                    }
                    .Select(item => item.Key + "=" + HttpUtility.UrlEncode(item.Value ?? ""))
                    .AsString("&")));
        });

        public void UpdateUserLicense(string userGuid, DalverexLicense license) => Log.Method(LogEntrySource.Dalverex, () =>
        {
            // The existing license.Key selects the license in the URL, while the body's
            // key_license carries a new key from ChangeLicenseKey, so the stored key changes on
            // each update; the body is built as in CreateUserLicense.
            Request<string>(
                "users/{guid}/licenses/{key}/?lang=en",
                RestMethod.PUT,
                new RestUrlParameter("guid", userGuid),
                new RestUrlParameter("key", license.Key),
                new RestBodyParameter(
                    new Dictionary<string, string>
                    {
                        { "id_product", license.Product },
                        { "creation_date_license", license.CreatedDate.ToStringInvariant("yyyy-MM-dd 00:00:00") },
                        { "validity_date_license", license.ExpiryDate.ToStringInvariant("yyyy-MM-dd 00:00:00") },
                        { "erp_code_license", license.PromoCode },
                        { "key_license", ChangeLicenseKey() }
                    }
                    .Select(item => item.Key + "=" + HttpUtility.UrlEncode(item.Value ?? ""))
                    .AsString("&")));
        });

        /// <summary>
        /// Builds four groups of four uppercase hex digits joined by hyphens, 19 characters in all.
        /// Each digit is the low four bits of a random byte, so a byte of 0xB7 yields "7".
        /// </summary>
        internal static string CreateLicenseKey() => Enumerable.Range(0, 4).Select(_ => Enumerable.Range(0, 4).Select(__ => (MathEx.RandomNumberGenerator.GetByte() & 0xf).ToString("X")).AsString()).AsString("-");
        /// <summary>
        /// Produces keys in the same four-by-four hex format as CreateLicenseKey.
        /// </summary>
        internal static string ChangeLicenseKey() => Enumerable.Range(0, 4).Select(_ => Enumerable.Range(0, 4).Select(__ => (MathEx.RandomNumberGenerator.GetByte() & 0xf).ToString("X")).AsString()).AsString("-");

        /// <summary>
        /// Both Request overrides add the token and log the parsed error on failure before
        /// rethrowing, so the catch blocks in calling methods still receive the original exception.
        /// </summary>
        protected override string Request(string resource, RestMethod method, params IRestParameter[] parameters)
        {
            try
            {
                return base.Request(resource, method, AddDefaultParameters(parameters));
            }
            catch (RestException exception)
            {
                HandleRestException(exception);

                throw;
            }
        }

        protected override T Request<T>(string resource, RestMethod method, params IRestParameter[] parameters)
        {
            try
            {
                return base.Request<T>(resource, method, AddDefaultParameters(parameters));
            }
            catch (RestException exception)
            {
                HandleRestException(exception);

                throw;
            }
        }

        /// <summary>
        /// Places the token after the caller's parameters in a new array, leaving the caller's
        /// array unchanged.
        /// </summary>
        private IRestParameter[] AddDefaultParameters(IRestParameter[] parameters) => parameters.Concat(new RestGetParameter("token", Token)).ToArray();

        private void HandleRestException(RestException exception)
        {
            var response = GetDalverexErrorResponse(exception);

            // Nothing is logged here when the body cannot be parsed into an error response.
            if (response != null)
                Log.Write(LogEntrySeverity.Error, LogEntrySource.Dalverex, LogEntryType.Default, "Dalverex response error. Status: " + response.ResponseStatusCode + ", Property: " + response.Property + ", Error Code: " + response.ErrorCode);
        }

        /// <summary>
        /// Parses the response body as a Dalverex error through CSharp.Try; every caller checks the
        /// result for null before reading it.
        /// </summary>
        private static DalverexErrorResponse GetDalverexErrorResponse(RestException exception) => CSharp.Try(() => JSerialize.Deserialize<DalverexErrorResponse>(exception.ResponseContent));
    }
}
