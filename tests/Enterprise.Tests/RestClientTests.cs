using System;
using System.Linq;
using System.Net;
using System.Text;
using DalteRen.GelbeListeNewsletter;
using DalteRen.Medic;
using Newtonsoft.Json.Linq;
using Servers;
using ValbeRia.Rest;
using Xunit;

namespace Enterprise.Tests
{
    public sealed class RestClientTests : IDisposable
    {
        private readonly StubServer Server = new StubServer(StubServer.FreePort());

        public void Dispose() => Server.Dispose();

        private JObject LoggedInUser()
        {
            using var web = new WebClient();
            web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            web.UploadString(Server.BaseUrl + "dalverex/api/v2/users/generic/?token=t", "email_user=a%40b.de&password_user=pw");
            web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return JObject.Parse(web.UploadString(Server.BaseUrl + "dalverex/api/v2/users/login/?token=t", "email_user=a%40b.de&password_user=pw"));
        }

        private string AutoLoginKey() => (string)LoggedInUser()["autolog_key_user"];

        private MedicClient Medic() => new MedicClient(Server.BaseUrl + "medic/1/", "partner", Server.BaseUrl + "dalverex/api/v2/", "token");

        [Fact]
        public void MedicSession()
        {
            var medic = Medic();
            Assert.Null(medic.Login("unknown"));
            var session = medic.Login(AutoLoginKey());
            Assert.Equal(1, medic.CheckSessionId(session).ResultObject);
            Assert.Equal(0, medic.CheckSessionId("other").ResultObject);
            Assert.Equal("1.0.0", medic.GetMetadata(session).Metadata.Single(entry => entry.Id == "APPLICATION_VERSION").Value);
            Assert.Equal(2, medic.GetVigieA(session, "01234567").Documents.Length);
            var doc = medic.GetDocuments(session, 501, "SPC");
            Assert.Equal(2, doc.ResultObject.Documents[0].CATEGORY_LIST.Length);
            var pdf = medic.GetRedHandLetterPdf(session, Guid.Parse("0f6a3b2e-5d0c-4a8e-9a51-3f2f0b1c7a01"));
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf));
        }

        [Fact]
        public void MedicInteractions()
        {
            var medic = Medic();
            var session = medic.Login(AutoLoginKey());
            var result = medic.GetInteractions(session, new[] { 1002, 1001, 1003 });
            Assert.Equal(200, result.Status.Code);
            var message = Assert.Single(result.ResultObjectInner.DrugSafety.Messages);
            Assert.Equal(new[] { "1002", "1001" }, message.Data.Interaction.Medicine.Select(m => m.Code.Code));
            Assert.Equal(2, message.Severity.Level.Id);
            Assert.StartsWith("Acetylsalicylsäure <> Phenprocoumon<br>", message.Description);
            Assert.Empty(medic.GetInteractions(session, new[] { 1002, 1003 }).ResultObjectInner.DrugSafety.Messages);
        }

        [Fact]
        public void MedicRedHandLetters()
        {
            var medic = Medic();
            var session = medic.Login(AutoLoginKey());
            Assert.Equal(3, medic.GetRedHandLettersMaxCount(session).ResultObject.Count);
            var page = medic.GetRedHandLetters(session, 2, 2).ResultObject;
            var letter = Assert.Single(page.RedHandLetters);
            Assert.Equal("Wirkstoff C", letter.NameShort);
            Assert.Equal(new DateTime(2023, 11, 20), letter.ValidFrom.Date);
            Assert.Equal("Wirkstoff B", medic.GetRedHandLetters(session, 1, 2).ResultObject.RedHandLetters[1].NameShort);
        }
    
        [Fact]
        public void Newsletter()
        {
            var guid = (string)LoggedInUser()["uuid_user"];
            var newsletter = new GelbeListeClient(Server.BaseUrl + "gelbeliste/", "token");
            Assert.False(newsletter.IsNewsletterOrdered(guid));
            newsletter.OrderNewsletter(guid);
            Assert.True(newsletter.IsNewsletterOrdered(guid));
            newsletter.OrderNewsletter(guid, false);
            Assert.False(newsletter.IsNewsletterOrdered(guid));
        }

        [Fact]
        public void HttpErrorBecomesRestExceptionWithTheBody()
        {
            var exception = Assert.Throws<RestException>(() => new GelbeListeClient(Server.BaseUrl + "gelbeliste/", "token").IsNewsletterOrdered(Guid.NewGuid().ToString()));
            Assert.Contains("ERR_USER_NOT_EXIST", exception.ResponseContent);
        }
    }
}
