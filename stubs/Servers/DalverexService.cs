// Stand-in for the Dalverex REST service (accounts and licences), served under /dalverex/api/v2/ (see StubServer).
// A plain stand-in for a sign-in service: titles and salutations from Data/dalverex.json, users kept in memory
// (created, logged in with a new auto-login key each time, updated, password changed or reset), every call needs
// the query parameter token. Licence requests are always refused: a user holds no licence, and creating or
// changing one answers 403. Errors are HTTP errors with the body {status, property, message, devMessage, errorCode, link}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed class DalverexService : IStubService
    {
        private static readonly string[] UserFields =
        {
            "email_user", "firstname_user", "name_user", "id_title", "id_second_title", "address_user",
            "postal_code_user", "city_user", "id_profession", "id_specialty", "rpps_user"
        };

        private readonly JObject _Titles;
        private readonly List<JObject> _Users = new List<JObject>();
        private readonly Dictionary<int, string> _Passwords = new Dictionary<int, string>();

        public DalverexService(string dataFolder)
        {
            _Titles = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(dataFolder, "dalverex.json")))["titles"];
        }

        /// <summary>
        /// TRUE if the key is the current auto-login key of a user (for the Medic stand-in's login).
        /// </summary>
        public bool IsAutoLoginKey(string key)
        {
            lock (_Users)
                return !string.IsNullOrEmpty(key) && _Users.Any(user => (string)user["autolog_key_user"] == key);
        }

        /// <summary>
        /// TRUE if a user has this uuid (for the GelbeListe stand-in).
        /// </summary>
        public bool IsUser(string guid)
        {
            lock (_Users)
                return _Users.Any(user => string.Equals((string)user["uuid_user"], guid, StringComparison.OrdinalIgnoreCase));
        }

        public void Handle(HttpListenerContext context, string path)
        {
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            if (segments.Length < 3 || segments[0] != "api" || segments[1] != "v2")
            {
                Error(context, 404, null, "ERR_NOT_FOUND");
                return;
            }
            if (string.IsNullOrEmpty(context.Request.QueryString["token"]))
            {
                Error(context, 401, "token", "ERR_TOKEN_INVALID");
                return;
            }
            var route = segments.Skip(2).ToArray();
            var method = context.Request.HttpMethod;
            if (context.Request.HasEntityBody && !StubServer.HasContentType(context, "application/x-www-form-urlencoded"))
            {
                Error(context, 415, null, "ERR_UNSUPPORTED_MEDIA_TYPE");
                return;
            }
            var form = method == "GET" ? new Dictionary<string, string>() : ReadForm(context);

            lock (_Users)
            {
                if (method == "GET" && route.Length == 3 && route[0] == "titles" && route[1] == "level")
                {
                    StubServer.WriteJson(context, 200, _Titles[route[2]] ?? new JArray());
                    return;
                }
                if (route.Length < 2 || route[0] != "users")
                {
                    Error(context, 404, null, "ERR_NOT_FOUND");
                    return;
                }
                if (method == "POST" && route.Length == 2 && route[1] == "login")
                {
                    var user = Find("email_user", form.TryGetValue("email_user", out var email) ? email : null);
                    if (user == null || !form.TryGetValue("password_user", out var password) || _Passwords[(int)user["id_user"]] != password)
                    {
                        Error(context, 401, "password_user", "ERR_USER_LOGIN_INVALID");
                        return;
                    }
                    user["autolog_key_user"] = Guid.NewGuid().ToString("N");
                    StubServer.WriteJson(context, 200, user);
                    return;
                }
                if (method == "POST" && route.Length == 2 && route[1] == "generic")
                {
                    if (!form.TryGetValue("email_user", out var email) || string.IsNullOrEmpty(email) || !form.TryGetValue("password_user", out var password) || string.IsNullOrEmpty(password))
                    {
                        Error(context, 400, "email_user", "ERR_PARAMETER_MISSING");
                        return;
                    }
                    if (Find("email_user", email) != null)
                    {
                        Error(context, 409, "email_user", "ERR_USER_EXIST");
                        return;
                    }
                    var user = new JObject { ["id_user"] = _Users.Count + 1, ["uuid_user"] = Guid.NewGuid().ToString(), ["active_user"] = "1", ["valid_user"] = "1" };
                    Update(user, form);
                    _Users.Add(user);
                    _Passwords[(int)user["id_user"]] = password;
                    StubServer.WriteJson(context, 201, user);
                    return;
                }
                if (route.Length >= 3 && route[2] == "licenses")
                {
                    if (Find("uuid_user", route[1]) == null)
                        Error(context, 404, "uuid_user", "ERR_USER_NOT_EXIST");
                    else if (method == "GET")
                        StubServer.WriteJson(context, 200, new JArray());
                    else
                        Error(context, 403, "key_license", "ERR_LICENSE_REFUSED");
                    return;
                }
                if (method == "PUT" && route.Length == 4 && route[2] == "password" && route[3] == "forgotten")
                {
                    if (Find("email_user", route[1]) == null)
                        Error(context, 404, "email_user", "ERR_USER_NOT_EXIST");
                    else
                        StubServer.WriteJson(context, 200, new JObject());
                    return;
                }

                var target = Find("id_user", route[1]);
                if (target == null)
                {
                    Error(context, 404, "id_user", "ERR_USER_NOT_EXIST");
                    return;
                }
                if (method == "PUT" && route.Length == 2)
                {
                    if (form.TryGetValue("email_user", out var email) && Find("email_user", email) is JObject other && other != target)
                    {
                        Error(context, 409, "email_user", "ERR_USER_EXIST");
                        return;
                    }
                    Update(target, form);
                    StubServer.WriteJson(context, 200, target);
                }
                else if (method == "POST" && route.Length == 5 && route[2] == "specialties" && route[3] == "main")
                {
                    Update(target, new Dictionary<string, string> { ["id_specialty"] = route[4] });
                    StubServer.WriteJson(context, 200, target);
                }
                else if (method == "PUT" && route.Length == 3 && route[2] == "password" && form.TryGetValue("password_user", out var password) && !string.IsNullOrEmpty(password))
                {
                    _Passwords[(int)target["id_user"]] = password;
                    StubServer.WriteJson(context, 200, target);
                }
                else
                    Error(context, 404, null, "ERR_NOT_FOUND");
            }
        }

        private JObject Find(string field, string value) =>
            value == null ? null : _Users.FirstOrDefault(user => string.Equals(user[field]?.ToString(), value, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Sets the fields given in the form (texts HTML-encoded as Dalverex stores them) and the title names.
        /// </summary>
        private void Update(JObject user, Dictionary<string, string> form)
        {
            foreach (var field in UserFields.Where(form.ContainsKey))
            {
                var value = string.IsNullOrEmpty(form[field]) ? null : form[field];
                user[field] = value == null ? JValue.CreateNull() : field.StartsWith("id_") ? (JToken)int.Parse(value) : WebUtility.HtmlEncode(value);
            }
            user["name_title"] = TitleName("0", user["id_title"]);
            user["name_second_title"] = TitleName("1", user["id_second_title"]);
        }

        private JToken TitleName(string level, JToken id) =>
            _Titles[level]?.FirstOrDefault(title => id != null && id.Type == JTokenType.Integer && (int)title["id_title"] == (int)id)?["name_title"] ?? JValue.CreateNull();

        private static void Error(HttpListenerContext context, int status, string property, string errorCode) =>
            StubServer.WriteJson(context, status, new { status, property, message = errorCode, devMessage = errorCode, errorCode, link = (string)null });

        /// <summary>
        /// The fields of a form-encoded request body.
        /// </summary>
        public static Dictionary<string, string> ReadForm(HttpListenerContext context) =>
            StubServer.ReadBody(context).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .GroupBy(pair => WebUtility.UrlDecode(pair[0]))
                .ToDictionary(group => group.Key, group => WebUtility.UrlDecode(group.Last().Length > 1 ? group.Last()[1] : ""));
    }
}
