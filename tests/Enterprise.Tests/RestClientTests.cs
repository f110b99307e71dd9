/*
 * Exercises the REST clients for the Dalverex account service, the Medic drug-information service
 * and the GelbeListe newsletter against a StubServer on a free port. Each client's URL is the
 * server's BaseUrl plus its own path prefix, so all three talk to the same process. Tests that
 * need an account first create and log in a user through Dalverex. They then pass its Guid or
 * AutoLoginKey to the other clients, so user state on the server links the services. HTTP failures
 * surface as RestException carrying the response body.
 */
using System;
using System.Linq;
using System.Text;
using DalteRen.Dalverex;
using DalteRen.Dalverex.Entities;
using DalteRen.Dalverex.Results;
using DalteRen.GelbeListeNewsletter;
using DalteRen.Medic;
using Servers;
using ValbeRia.Rest;
using Xunit;

namespace Enterprise.Tests
{
    public sealed class RestClientTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test starts against a separate
        /// server, released by Dispose below.
        /// </summary>
        private readonly StubServer Server = new StubServer(StubServer.FreePort());

        public void Dispose() => Server.Dispose();

        private DalverexClient Dalverex() => new DalverexClient(Server.BaseUrl + "dalverex/api/v2/", "token");

        /// <summary>
        /// Registers a user and logs in as it, returning the user with the Guid and AutoLoginKey
        /// that the Medic and newsletter tests key on; the CreateUser result is ignored and only
        /// the Login has to succeed.
        /// </summary>
        private DalverexUser LoggedInUser()
        {
            Dalverex().CreateUser(new DalverexUser { Email = "a@b.de", LastName = "Müller", SalutationId = 2 }, "pw");
            return Dalverex().Login("a@b.de", "pw").User;
        }

        /// <summary>
        /// Medic gets both its own base URL and the Dalverex one with its token, and the tests log
        /// into Medic with the AutoLoginKey of a Dalverex user.
        /// </summary>
        private MedicClient Medic() => new MedicClient(Server.BaseUrl + "medic/1/", "partner", Server.BaseUrl + "dalverex/api/v2/", "token");

        [Fact]
        public void DalverexAccount()
        {
            var dalverex = Dalverex();
            // Equal compares the sequences element by element, so the order the server returns the
            // salutations in counts.
            Assert.Equal(new[] { "Herr", "Frau", "Divers" }, dalverex.GetSalutations().Select(title => title.Name));
            var user = new DalverexUser { Email = "a@b.de", FirstName = "Eva", LastName = "Müller & Co", SalutationId = 2, TitleId = 11, ProfessionId = 3 };
            var created = dalverex.CreateUser(user, "pw");
            Assert.Equal(DalverexCreateUserResult.Success, created.Result);
            // A second CreateUser with the same email reports UserExists even though the password
            // differs.
            Assert.Equal(DalverexCreateUserResult.UserExists, dalverex.CreateUser(user, "other").Result);
            Assert.Equal(DalverexLoginResult.LoginInvalid, dalverex.Login("a@b.de", "wrong").Result);

            var login = dalverex.Login("a@b.de", "pw");
            Assert.Equal(DalverexLoginResult.Success, login.Result);
            // Salutation and Title come back as names resolved from the ids given at creation, the
            // '&' in the last name survives the round trip, and the Guid equals the one CreateUser
            // returned.
            Assert.Equal(("Müller & Co", "Frau", "Dr.", created.User.Guid), (login.User.LastName, login.User.Salutation, login.User.Title, login.User.Guid));
            Assert.True(login.User.IsActive);

            login.User.City = "Köln";
            login.User.DisciplineId = 7;
            Assert.Equal(DalverexUpdateUserResult.Success, dalverex.UpdateUser(login.User));
            Assert.True(dalverex.ChangePassword(login.User, "new"));
            // After ChangePassword the old password no longer logs in.
            Assert.Equal(DalverexLoginResult.LoginInvalid, dalverex.Login("a@b.de", "pw").Result);
            var changed = dalverex.Login("a@b.de", "new").User;
            // City and DisciplineId come from the update while ProfessionId 3 from the creation is
            // still there.
            Assert.Equal(("Köln", 7, 3), (changed.City, changed.DisciplineId, changed.ProfessionId));

            Assert.Equal(DalverexResetPasswordResult.Success, dalverex.ResetPassword("a@b.de"));
            Assert.Equal(DalverexResetPasswordResult.UserNotFound, dalverex.ResetPassword("x@b.de"));
            // A user the server does not know, given only Id 99, yields Error rather than an
            // exception.
            Assert.Equal(DalverexUpdateUserResult.Error, dalverex.UpdateUser(new DalverexUser { Id = 99 }));
        }

        [Fact]
        public void DalverexLicensesRefused()
        {
            var guid = LoggedInUser().Guid;
            // A fresh user has no licenses, and the server refuses to create one, which the client
            // turns into a RestException.
            Assert.Empty(Dalverex().GetUserLicenses(guid, true));
            var license = new DalverexLicense { Product = DalverexLicenseNames.Base, CreatedDate = DateTime.Today, ExpiryDate = DateTime.Today.AddYears(1) };
            Assert.Throws<RestException>(() => Dalverex().CreateUserLicense(guid, license));
        }

        [Fact]
        public void MedicSession()
        {
            var medic = Medic();
            // An unknown auto-login key gives null instead of throwing.
            Assert.Null(medic.Login("unknown"));
            var session = medic.Login(LoggedInUser().AutoLoginKey);
            // CheckSessionId answers 1 for the live session and 0 for any other id.
            Assert.Equal(1, medic.CheckSessionId(session).ResultObject);
            Assert.Equal(0, medic.CheckSessionId("other").ResultObject);
            Assert.Equal("1.0.0", medic.GetMetadata(session).Metadata.Single(entry => entry.Id == "APPLICATION_VERSION").Value);
            Assert.Equal(2, medic.GetVigieA(session, "01234567").Documents.Length);
            var doc = medic.GetDocuments(session, 501, "SPC");
            Assert.Equal(2, doc.ResultObject.Documents[0].CATEGORY_LIST.Length);
            var pdf = medic.GetRedHandLetterPdf(session, Guid.Parse("0f6a3b2e-5d0c-4a8e-9a51-3f2f0b1c7a01"));
            // The PDF endpoint returns raw bytes, and the '%PDF' header shows they arrive as the
            // file's own bytes.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf));
        }

        [Fact]
        public void MedicInteractions()
        {
            var medic = Medic();
            var session = medic.Login(LoggedInUser().AutoLoginKey);
            // Of the three ids only the pair 1002 and 1001 interacts, and the message lists that
            // pair as 1002 then 1001.
            var result = medic.GetInteractions(session, new[] { 1002, 1001, 1003 });
            Assert.Equal(200, result.Status.Code);
            var message = Assert.Single(result.ResultObjectInner.DrugSafety.Messages);
            Assert.Equal(new[] { "1002", "1001" }, message.Data.Interaction.Medicine.Select(m => m.Code.Code));
            Assert.Equal(2, message.Severity.Level.Id);
            Assert.StartsWith("Acetylsalicylsäure <> Phenprocoumon<br>", message.Description);
            // Without 1001 no pair interacts, and the message list is empty rather than null.
            Assert.Empty(medic.GetInteractions(session, new[] { 1002, 1003 }).ResultObjectInner.DrugSafety.Messages);
        }

        [Fact]
        public void MedicRedHandLetters()
        {
            var medic = Medic();
            var session = medic.Login(LoggedInUser().AutoLoginKey);
            // With three letters and two per page, page 2 holds only the third letter, while page
            // 1 holds the first two, checked below with index 1.
            Assert.Equal(3, medic.GetRedHandLettersMaxCount(session).ResultObject.Count);
            var page = medic.GetRedHandLetters(session, 2, 2).ResultObject;
            var letter = Assert.Single(page.RedHandLetters);
            Assert.Equal("Wirkstoff C", letter.NameShort);
            // ValidFrom is compared in UTC, so the check does not depend on the machine's time
            // zone.
            Assert.Equal(new DateTime(2023, 11, 20), letter.ValidFrom.ToUniversalTime());
            Assert.Equal("Wirkstoff B", medic.GetRedHandLetters(session, 1, 2).ResultObject.RedHandLetters[1].NameShort);
        }

        [Fact]
        public void Newsletter()
        {
            var guid = LoggedInUser().Guid;
            var newsletter = new GelbeListeClient(Server.BaseUrl + "gelbeliste/", "token");
            Assert.False(newsletter.IsNewsletterOrdered(guid));
            newsletter.OrderNewsletter(guid);
            Assert.True(newsletter.IsNewsletterOrdered(guid));
            // Passing false cancels the subscription; the call without it orders.
            newsletter.OrderNewsletter(guid, false);
            Assert.False(newsletter.IsNewsletterOrdered(guid));
        }

        [Fact]
        public void HttpErrorBecomesRestExceptionWithTheBody()
        {
            // A random Guid is unknown to the server, whose error status becomes a RestException
            // with the body kept in ResponseContent.
            var exception = Assert.Throws<RestException>(() => new GelbeListeClient(Server.BaseUrl + "gelbeliste/", "token").IsNewsletterOrdered(Guid.NewGuid().ToString()));
            Assert.Contains("ERR_USER_NOT_EXIST", exception.ResponseContent);
        }
    }
}
