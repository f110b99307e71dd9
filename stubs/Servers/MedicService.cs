// Stand-in for the Medic REST service (AMTS), served under /medic/1/ (see StubServer); data from Data/medic.json.
// Paths (the same as DalteRen.Medic.MedicClient's), each answered with {"status":{"code","text"},"resultObject":…}
// (status 200 OK, 401 session or auto-login key invalid, 404 not found) except the PDF:
//   POST session/login/              form partnerId, autoLoginKey (an auto-login key of a Dalverex stand-in user) → session id
//   GET  session/check/              1 if the session is valid, else 0
//   GET  metadata/                   {metaDataEntries:{metaDataEntry:[{id,name,value}]}}
//   GET  documents/{documentId}/     query documentTypeCode → {STATUS,COUNT,DOCUMENT:[…]} (SPC documents)
//   GET  interactions/               query productIds=1,2,… → the AMTS check result as JSON text, one message per interacting pair
//   GET  vigiea/{pzn}/               {lines:[…]}
//   GET  redhandletters/             query page (from 1), pageSize (0: the count only) → {RETURNOBJECT:[…],COUNT}
//   GET  redhandletters/{id}/pdf/    the letter as a PDF
// Every call but the login carries the query parameter sessionId.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed class MedicService : IStubService
    {
        private readonly JObject _Data;
        private readonly DalverexService _Dalverex;
        private readonly ConcurrentDictionary<string, string> _Sessions = new ConcurrentDictionary<string, string>();

        public MedicService(string dataFolder, DalverexService dalverex)
        {
            _Data = JObject.Parse(File.ReadAllText(Path.Combine(dataFolder, "medic.json")));
            _Dalverex = dalverex;
        }

        public void Handle(HttpListenerContext context, string path)
        {
            var query = context.Request.QueryString;
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length < 2 || segments[0] != "1")
            {
                StubServer.WriteText(context, 404, "not found");
                return;
            }
            var route = string.Join("/", segments.Skip(1));

            if (route == "session/login")
            {
                var form = DalverexService.ReadForm(context);
                var key = form.TryGetValue("autoLoginKey", out var k) ? k : null;
                if (!form.TryGetValue("partnerId", out var partnerId) || string.IsNullOrEmpty(partnerId) || !_Dalverex.IsAutoLoginKey(key))
                {
                    Write(context, 401, "auto-login key invalid", null);
                    return;
                }
                var sessionId = Guid.NewGuid().ToString("N");
                _Sessions[sessionId] = key;
                Write(context, 200, "OK", sessionId);
                return;
            }

            var session = query["sessionId"];
            var valid = session != null && _Sessions.TryGetValue(session, out var sessionKey) && _Dalverex.IsAutoLoginKey(sessionKey);
            if (route == "session/check")
            {
                Write(context, 200, "OK", valid ? 1 : 0);
                return;
            }
            if (!valid)
            {
                Write(context, 401, "session invalid", null);
                return;
            }

            switch (segments[1])
            {
                case "metadata" when segments.Length == 2:
                    Write(context, 200, "OK", new JObject { ["metaDataEntries"] = new JObject { ["metaDataEntry"] = _Data["metadata"] } });
                    return;
                case "documents" when segments.Length == 3:
                    var documents = _Data["documents"].Where(d => (string)d["ID"] == segments[2] && (string)d["DOCUMENTTYPECODE"] == query["documentTypeCode"]).ToArray();
                    Write(context, 200, "OK", new JObject
                    {
                        ["STATUS"] = new JObject { ["code"] = documents.Length == 0 ? 1 : 0, ["message"] = documents.Length == 0 ? "no result" : "OK" },
                        ["COUNT"] = documents.Length,
                        ["DOCUMENT"] = new JArray(documents)
                    });
                    return;
                case "interactions" when segments.Length == 2:
                    Write(context, 200, "OK", Interactions((query["productIds"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).ToString(Formatting.None));
                    return;
                case "vigiea" when segments.Length == 3:
                    Write(context, 200, "OK", new JObject { ["lines"] = _Data["vigieA"][segments[2]] ?? new JArray() });
                    return;
                case "redhandletters" when segments.Length == 2:
                    var letters = _Data["redHandLetters"].OrderByDescending(l => (string)l["from"]).ToArray();
                    var pageSize = int.Parse(query["pageSize"] ?? "0");
                    var page = Math.Max(1, int.Parse(query["page"] ?? "1"));
                    Write(context, 200, "OK", new JObject
                    {
                        ["RETURNOBJECT"] = new JArray(letters.Skip((page - 1) * pageSize).Take(pageSize).Select(RedHandLetter)),
                        ["COUNT"] = letters.Length
                    });
                    return;
                case "redhandletters" when segments.Length == 4 && segments[3] == "pdf":
                    var letter = _Data["redHandLetters"].FirstOrDefault(l => string.Equals((string)l["id"], segments[2], StringComparison.OrdinalIgnoreCase));
                    if (letter == null)
                        Write(context, 404, "not found", null);
                    else
                        StubServer.WriteBytes(context, 200, "application/pdf", Pdf((string)letter["name"], (string)letter["descriptionHtml"]));
                    return;
            }
            Write(context, 404, "not found", null);
        }

        private static void Write(HttpListenerContext context, int code, string text, object resultObject) =>
            StubServer.WriteJson(context, 200, new { status = new { code, text }, resultObject });

        /// <summary>
        /// The AMTS check: one message for each pair of the asked products that the data names as interacting.
        /// </summary>
        private JObject Interactions(string[] productIds)
        {
            var messages = new JArray();
            for (var i = 0; i < productIds.Length; i++)
                for (var j = i + 1; j < productIds.Length; j++)
                {
                    var pair = new[] { productIds[i], productIds[j] };
                    var entry = _Data["interactions"].FirstOrDefault(e => e["products"].Select(p => (string)p).OrderBy(p => p).SequenceEqual(pair.OrderBy(p => p)));
                    if (entry == null)
                        continue;
                    var first = (string)entry["products"][0] == pair[0] ? 0 : 1;
                    messages.Add(new JObject
                    {
                        ["severity"] = new JObject { ["level"] = entry["severity"] },
                        ["reference"] = new JObject { ["source"] = new JObject { ["name"] = entry["source"] } },
                        ["data"] = new JObject
                        {
                            ["interaction"] = new JObject
                            {
                                ["notes"] = entry["notes"],
                                ["precaution"] = entry["precaution"],
                                ["medicine"] = new JArray(pair.Select(id => new JObject { ["code"] = new JObject { ["code"] = id } }))
                            }
                        },
                        ["description"] = $"{entry["classes"][first]} <> {entry["classes"][1 - first]}<br>{entry["notes"]}"
                    });
                }
            return new JObject { ["drugSafetyCheckMessages"] = new JObject { ["drugSafetyCheckMessage"] = messages } };
        }

        private static JObject RedHandLetter(JToken letter) => new JObject
        {
            ["DOCUMENTID"] = letter["id"],
            ["NAME"] = letter["name"],
            ["NAME_HTMLSHORT"] = letter["nameHtml"],
            ["DESCRIPTION_HTMLSHORT"] = letter["descriptionHtml"],
            ["DATEPUBLISHFROM"] = UnixMilliseconds((string)letter["from"]),
            ["DATEPUBLISHTO"] = UnixMilliseconds((string)letter["to"]),
            ["DOCUMENTFILEOBJECT"] = new JObject { ["ID"] = letter["fileId"], ["ORIGINALNAME"] = letter["fileName"] }
        };

        private static long UnixMilliseconds(string date) =>
            (long)(DateTime.SpecifyKind(DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

        /// <summary>
        /// A one-page PDF showing the title and the text.
        /// </summary>
        private static byte[] Pdf(string title, string text)
        {
            string Escape(string s) => System.Text.RegularExpressions.Regex.Replace(WebUtility.HtmlDecode(s ?? ""), "<[^>]*>", "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var content = $"BT /F1 14 Tf 50 780 Td ({Escape(title)}) Tj 0 -24 Td /F1 11 Tf ({Escape(text)}) Tj ET";
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {Encoding.GetEncoding(1252).GetByteCount(content)} >>\nstream\n{content}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.GetEncoding(1252).GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = Encoding.GetEncoding(1252).GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.GetEncoding(1252).GetBytes(pdf.ToString());
        }
    }
}
