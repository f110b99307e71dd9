// Stand-in for the GelbeListe newsletter REST service, served under /gelbeliste/ (see StubServer): the newsletter
// preference of each Dalverex stand-in user, kept in memory.
//   POST {dalverex_guid}/preferences/subscriptions.newsletter.gelbe_list/  query token, value_preference 1 (ordered) or 0 (cancelled)
//   GET  {dalverex_guid}/preferences/subscriptions.newsletter.gelbe_list/  query token → {label_preference, alias_preference, value_preference}
using System;
using System.Collections.Concurrent;
using System.Net;

namespace Servers
{
    public sealed class GelbeListeService : IStubService
    {
        private const string Alias = "subscriptions.newsletter.gelbe_list";

        private readonly DalverexService _Dalverex;
        private readonly ConcurrentDictionary<string, string> _Preferences = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public GelbeListeService(DalverexService dalverex)
        {
            _Dalverex = dalverex;
        }

        public void Handle(HttpListenerContext context, string path)
        {
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var query = context.Request.QueryString;
            if (segments.Length != 3 || segments[1] != "preferences" || segments[2] != Alias)
                StubServer.WriteText(context, 404, "not found");
            else if (string.IsNullOrEmpty(query["token"]))
                StubServer.WriteJson(context, 401, new { status = 401, property = "token", errorCode = "ERR_TOKEN_INVALID" });
            else if (!_Dalverex.IsUser(segments[0]))
                StubServer.WriteJson(context, 404, new { status = 404, property = "uuid_user", errorCode = "ERR_USER_NOT_EXIST" });
            else if (context.Request.HttpMethod == "POST" && (query["value_preference"] == "1" || query["value_preference"] == "0"))
            {
                _Preferences[segments[0]] = query["value_preference"];
                Write(context, segments[0]);
            }
            else if (context.Request.HttpMethod == "GET")
                Write(context, segments[0]);
            else
                StubServer.WriteJson(context, 400, new { status = 400, property = "value_preference", errorCode = "ERR_PARAMETER_INVALID" });
        }

        private void Write(HttpListenerContext context, string guid) =>
            StubServer.WriteJson(context, 200, new
            {
                label_preference = "Newsletter Gelbe Liste",
                alias_preference = Alias,
                value_preference = _Preferences.TryGetValue(guid, out var value) ? value : "0"
            });
    }
}
