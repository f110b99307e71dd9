/*
 * xUnit tests that exercise DataServiceClient end to end against a local Servers.StubServer
 * started on a free port with the temp directory. xUnit creates a new class instance for every
 * test and disposes it afterwards, so each test gets its own server, client and empty in-memory
 * cache. State built in one test, such as house list 7, does not carry over. Each test calls the
 * client, then checks concrete values for metadata, catalogs, products, rules, search, house
 * lists, medication plans, contract data, apps, documents, Medic sessions and error codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DalteRen.Data;
using DalteRen.DataService;
using DalteRen.DataService.Entities;
using DalteRen.DataService.Enums;
using ValbeRia.Cache;
using Newtonsoft.Json.Linq;
using ValbeRia.Data;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// DataServiceClient against the stand-in server's PRO and Medic parts (stubs/Servers, Data/pro.json).
    /// </summary>
    public sealed class DataServiceTests : IDisposable
    {
        /// <summary>
        /// The server is created in the field initializer, which runs before the constructor, so
        /// BaseUrl is available when the client is built.
        /// </summary>
        private readonly Servers.StubServer Server = new Servers.StubServer(Servers.StubServer.FreePort(), Path.GetTempPath());
        private readonly DataServiceClient Client;

        public DataServiceTests()
        {
            // The first, second and fourth arguments point at the PRO, Medic and Dalverex paths of
            // the same server, so the client reaches all three services through one port.
            Client = new DataServiceClient(Server.BaseUrl + "pro/rest/pharmindexv2/", Server.BaseUrl + "medic/1/", "partner", Server.BaseUrl + "dalverex/api/v2/", "token", new MemoryCache());
        }

        /// <summary>
        /// Shuts down the server after each test, releasing the port taken by FreePort.
        /// </summary>
        public void Dispose() => Server.Dispose();

        /// <summary>
        /// A minimal ICacheProvider backed by a dictionary and local to one test instance.
        /// </summary>
        private sealed class MemoryCache : ICacheProvider
        {
            /// <summary>
            /// The key pairs the requested type with the caller's key, so the same key stored under
            /// two types keeps two separate entries.
            /// </summary>
            private readonly Dictionary<(Type, object), object> Data = new Dictionary<(Type, object), object>();

            public bool HasData<T>(object key) => Data.ContainsKey((typeof(T), key));

            /// <summary>
            /// The dictionary indexer throws on a missing entry, so a caller must check HasData
            /// with the same T first.
            /// </summary>
            public T GetData<T>(object key) => (T)Data[(typeof(T), key)];

            /// <summary>
            /// Overwrites any earlier value under the same type and key instead of throwing on a
            /// duplicate.
            /// </summary>
            public void SetData<T>(T data, object key) => Data[(typeof(T), key)] = data;
        }

        [Fact]
        public void MetaDataAndCatalogs()
        {
            // Connection test comes first, so the later calls fail fast if the server is
            // unreachable.
            Assert.Equal(DataServiceClientAvailability.Online, Client.TestConnection());
            var metaData = Client.GetMetaData();
            Assert.Equal("2025.03", metaData.Version);
            Assert.Equal(new DateTime(2025, 3, 15), metaData.DatabasePriceDate);
            Assert.Contains("DATABASE_DRUG_DATE", Client.GetMetaDataString());

            var atc = Client.GetAtcCatalog();
            // Top-level ATC codes are expected in the order served, M before A, not sorted.
            Assert.Equal(new[] { "M", "A" }, atc.Select(entry => entry.Code));
            // Walks four levels below the first top-level entry to reach a leaf code.
            Assert.Equal("M01AE01", atc[0].Children[0].Children[0].Children[0].Code);
            Assert.Equal("M54.5", Client.GetIcdCatalog()[0].Children.Single().Code);
            Assert.Contains("diabetes", Client.GetIcdSearchAutoComplete());
        }

        [Fact]
        public void ProductsAndPackages()
        {
            // One PZN yields one product, and that product lists both of its packages.
            var product = Client.GetProductsByPzn(new[] { "10000011" }, null).Single();
            Assert.Equal(1001, product.Id);
            Assert.Equal(new[] { "10000011", "10000012" }, product.Packages.Select(package => package.Pzn));
            Assert.Equal("Filmtabletten", product.Items[0].PharmForm);        // from the PHARMFORM catalog
            Assert.Equal("mg", product.Items[0].CompositionElements[0].Unit); // from the MOLECULEUNIT catalog

            // Clinic packages (A) are left out, samples only when asked for; the calls page by 50.
            Assert.Equal(new[] { 4001, 4002, 4003 }, Client.GetPackagesByCatalogEntry("M01AE", null, null, false).Select(package => package.Id));
            // Without samples only 4005 comes back for this molecule; the next call, with samples,
            // returns 2, so one sample package is included.
            Assert.Equal(new[] { 4005 }, Client.GetPackagesByMolecule(new[] { 3004 }, null, null, false).Select(package => package.Id));
            Assert.Equal(2, Client.GetPackagesByMolecule(new[] { 3004 }, null, null, true).Count);
            // Only the first two results are compared, and they appear in the requested ID order.
            Assert.Equal(new[] { 4001, 4002 }, Client.GetPackagesById(new[] { 4001, 4002, 4005 }, null, false, 1).Take(2).Select(package => package.Id));
            Assert.Equal(3, Client.GetPackagesPriceComparison(77, null, false).Count);

            // The thin product for this PZN carries one package and the AMR3 flag that the full
            // product also implies.
            var thin = Client.GetThinProductsByPzn(new[] { "10000035" }, null, null, null, false).Single();
            Assert.Equal(new[] { 4005 }, thin.Packages.Select(package => package.Id));
            Assert.True(thin.HasAmr3Constraint);
            Assert.Equal("Ulm", Client.GetCompanies(new[] { 1002 }).Single().Address.City);
            Assert.Equal(new[] { "Ibuprofen" }, Client.GetMolecules("ibu").Select(molecule => molecule.Name));
            Assert.Equal("AOK Baden-Württemberg", Client.GetInsuranceCompanyGroups()[0].InsuranceCompanies[0].Name);
            Assert.Equal(GalsavanRmStatusCode.ClinicAlternativeNorm, Client.GetRmPackageAlternatives(4004).StatusCode);

            // An unknown PZN: PRO's empty result.
            Assert.Empty(Client.GetPackagesByPzn(new[] { "99999998" }, null, true));
        }

        [Fact]
        public void PrescribingRulesAndMedicalAids()
        {
            // The ARV lookup for package 4003 yields one rule whose alternative group holds a
            // single package.
            var arv = Client.GetArv(4003, null, null).Single();
            Assert.Equal("Leitsubstanz", arv.Type.Name);
            Assert.Equal("10000012", arv.AlternativePackageGroup.PackageList.Single().Package.Pzn);
            Assert.Equal(GalsavanAmrType.Amr3, Client.GetAmr(1003).Single().Type);

            var iww = Client.GetIwwTree("38").Single();
            Assert.Equal("Diabetes mellitus Typ 2", iww.Name);
            var molecule = iww.Children.Single().Molecules.Single();
            // The Color property is read by reflection, so the test needs no compile-time
            // reference to its type; the ToString form is an ARGB hex string.
            Assert.Equal("#FF00A000", molecule.GetType().GetProperty("Color").GetValue(molecule).ToString()); // WPF's Color, here the stand-in
            // An IWW code with no data returns an empty tree, not null.
            Assert.Empty(Client.GetIwwTree("1"));

            // The classification code returns two aids, whose fields are then checked by ID.
            var aids = Client.GetHMVProductsByClassificationCode("17.06");
            Assert.Equal(2, aids.Count);
            Assert.Equal("Art. 4711, 4712", aids.Single(aid => aid.Id == 7001).Articles);
            Assert.Null(aids.Single(aid => aid.Id == 7002).Description); // "nicht besetzt"
        }

        [Fact]
        public void Search()
        {
            var result = Client.SearchProducts("ibuprofen", null, null, 0, 10, null, null, false, true, true, true);
            Assert.Equal(new[] { "Ibuprofen AL 400 mg Filmtabletten", "Ibuprofen-ratiopharm 600 mg Filmtabletten" }, result.Products.Select(product => product.Name));
            Assert.Equal(new[] { "N1", "N2", "N3" }, result.Filters.Single(filter => filter.Name == GalsavanFilterName.NormSize).Values.Select(value => value.Name));

            // A Company filter with one value narrows the earlier two-product result to the single
            // ratiopharm product.
            var filters = new GalsavanFilterCollection(new[] { new GalsavanFilter { Name = GalsavanFilterName.Company, Values = new GalsavanFilterValueCollection(new[] { new GalsavanFilterValue { Name = "ratiopharm GmbH" } }) } });
            Assert.Equal(1002, Client.SearchProducts("ibuprofen", null, null, 0, 10, filters, null, false, true, true, true).Products.Single().Id);
            // Passing "E11" as the third argument and false for three of the flags still finds one
            // product by the term "winthrop".
            Assert.Equal(1003, Client.SearchProducts("winthrop", null, "E11", 0, 10, null, null, false, false, false, true).Products.Single().Id);
            Assert.Contains("ibuprofen", Client.GetProductSearchAutoComplete());
            // A search with no hits returns an empty Products list rather than null.
            Assert.Empty(Client.SearchProducts("zzzz", null, null, 0, 10, null, null, false, true, true, true).Products);
        }

        [Fact]
        public void HouseLists()
        {
            // Order matters here: the list does not exist yet, so the read returns null.
            Assert.Null(Client.GetHouseListEntries(7));                       // missing house list: status 70
            // Adding PZNs to a missing list creates it, so the next line finds it already there.
            Client.AddHouseListPzns(7, new[] { "10000011", "10000035" });    // creates it on status 70
            // Creating an existing list raises no exception.
            Client.CreateHouseList(7);                                      // exists: status 70 is kept quiet
            // The add and delete of 4003 cancel out, leaving only the two PZNs added earlier.
            Client.AddHouseListPackages(7, new[] { 4003 });
            Client.DeleteHouseListPackages(7, new[] { 4003 });
            Assert.Equal(new[] { "10000011", "10000035" }, Client.GetHouseListEntries(7).Entries.Select(entry => entry.Pzn));
            // Package order is not asserted, so IDs are sorted before comparing.
            Assert.Equal(new[] { 4001, 4005 }, Client.GetPackagesHouseList(7, null, null, false).Select(package => package.Id).OrderBy(id => id));

            var changeLog = Client.GetHouselistChangeLog(7);
            // The first change-log day holds two changes; the expected old price is a formatted
            // text value, not a number.
            Assert.Equal(new DateTime(2025, 3, 1, 6, 0, 0), changeLog[0].Date);
            Assert.Equal(new[] { "Vertriebsstatus", "Preis" }, changeLog[0].Entries.Select(entry => entry.ChangedProperty));
            Assert.Equal("13,89 €", changeLog[0].Entries[1].OldValue);
            Assert.Equal("5,2 €", changeLog[1].Entries.Single().NewValue);

            // After deletion both reads behave as for a list that never existed: null entries and
            // an empty change log.
            Client.DeleteHouseList(7);
            Assert.Null(Client.GetHouseListEntries(7));
            Assert.Empty(Client.GetHouselistChangeLog(7));
        }

        [Fact]
        public void MedicationPlanEncodeThenDecode()
        {
            // The plan has one block with three entries: a PZN with text dosage, an entry with
            // only a drug name, and the first PZN again with a schema dosage.
            var medPlan = new GalsavanMedPlan
            {
                Identification = new GalsavanMedPlanIdentification { IdentificationName = "MP", LanguageCode = "de-DE", Version = "025", PrintDate = new DateTime(2025, 3, 20, 10, 0, 0) },
                Author = new GalsavanMedPlanAuthor { Name = "Praxis Dr. Muster", Lanr = "123456701" },
                Patient = new GalsavanMedPlanPatient { FirstName = "Erika", LastName = "Mustermann", Birthday = new PartialDate { Year = 1964, Month = 8, Day = 12 }, Gender = GalsavanMedPlanPatientGender.Female }
            };
            var block = new GalsavanMedPlanBlock { Page = 1, PageCount = 1 };
            block.Entries.Add(new GalsavanMedPlanBlockEntry { Type = GalsavanMedPlanBlockEntryType.LabeledDrug, Pzn = "10000011", Dosage = new Dosage(DosageMode.Text) { Text = "1-0-1-0" } });
            block.Entries.Add(new GalsavanMedPlanBlockEntry { Type = GalsavanMedPlanBlockEntryType.LabeledDrug, DrugName = "99999999" });
            // the same PZN a second time, with half a tablet in the morning
            block.Entries.Add(new GalsavanMedPlanBlockEntry { Type = GalsavanMedPlanBlockEntryType.LabeledDrug, Pzn = "10000011", Dosage = new Dosage(DosageMode.Schema) { Dosage1 = new DosageValue { Number = 0.5m } } });
            medPlan.Blocks.Add(block);

            // The encoded segments feed straight into decoding, so this checks a round trip
            // through the server.
            var segments = Client.EncodeMedPlan(medPlan);
            var decoded = Client.DecodeMedPlan(segments, out var invalidPzns);
            Assert.Equal("Mustermann", decoded.Patient.LastName);
            Assert.Equal(GalsavanMedPlanPatientGender.Female, decoded.Patient.Gender);
            // The partial birthday comes back complete as year, month, day.
            Assert.Equal("19640812", decoded.Patient.Birthday.AsString(PartialDateFormat.YMD));
            var entry = decoded.Blocks.Single().Entries[0];
            // The decoded entry gets its full name from the PZN, and its text dosage "1-0-1-0"
            // returns in Schema mode.
            Assert.Equal("Ibuprofen AL 400 mg 20 Filmtabletten", entry.DrugName);
            Assert.Equal(DosageMode.Schema, entry.Dosage.Mode);
            var again = decoded.Blocks.Single().Entries[2];
            // The repeated PZN keeps its half tablet and receives the same resolved name.
            Assert.Equal(("Ibuprofen AL 400 mg 20 Filmtabletten", (decimal?)0.5m), (again.DrugName, again.Dosage.Dosage1.Number));
            // Changing the copy leaves the decoded dosage at 0.5, which shows the copy constructor
            // duplicates Dosage1 instead of sharing it.
            var copy = new Dosage(again.Dosage); // a copied dosage is edited on its own
            copy.Dosage1.Number = 1;
            Assert.Equal(0.5m, again.Dosage.Dosage1.Number);
            // The name-only entry's text is reported as the one invalid PZN.
            Assert.Equal(new[] { "99999999" }, invalidPzns);

            // The electronic plan uses its own encoder and decoder; only the carrier segments are
            // passed back.
            var eSegments = Client.EncodeEMedPlan(medPlan).CarrierSegments;
            Assert.Equal("Erika", Client.DecodeEMedPlan(eSegments, out _).Patient.FirstName);
            // The binary is checked by the leading "%PDF" bytes only.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Client.GetMedPlanBinary(segments)));
        }

        [Fact]
        public void Weldelor()
        {
            // The contract tests run against IK 108310400, which has data, and 101575519, which
            // has none.
            Assert.True(Client.WeldelorTestConnection());
            Assert.Equal("2025Q1", Client.LastImportedWeldelorVersion());
            Assert.Equal(GalsavanWeldelorCategory.Blue, Client.WeldelorData("HZV-BW", 108310400).WeldelorData.Single(data => data.ProductId == 1002).WeldelorCategory);
            Assert.Empty(Client.WeldelorData("HZV-BW", 101575519).WeldelorData); // no contract data for this IK

            var package = Client.GetWeldelorPackageData(4003, "HZV-BW", 108310400);
            Assert.Equal(GalsavanWeldelorCategory.Blue, package.Category);
            Assert.Equal("HÄVG Meldung: Rabattvertrag der AOK beachten.", package.Notification);
            // For the IK without contract data the package category is None rather than an error.
            Assert.Equal(GalsavanWeldelorCategory.None, Client.GetWeldelorPackageData(4003, "HZV-BW", 101575519).Category); // not in the contract

            Assert.Equal(new[] { "10000011", "10000012" }, Client.GetWeldelorSubstitutionPackages("10000023", "HZV-BW", 108310400).Select(substitute => substitute.Pzn));
            var tree = Client.GetWeldelorAuxiliaryTree(0, 10, false);
            // Auxiliary groups are expected in served order, 17 before 10.
            Assert.Equal(new[] { 17, 10 }, tree.Select(group => group.Id));
            Assert.Equal("17.6.1", tree[0].WeldelorAuxiliaryPlaces[0].WeldelorAuxiliarySubGroups[0].WeldelorAuxiliaryTypes.Single().ParentCode);
        }

        [Fact]
        public void Digas()
        {
            // The single app's first module must point back to the very same app object, so the
            // parent link is not a copy.
            var diga = Client.GetAllDigas().Single();
            Assert.Equal("somnio", diga.Name);
            Assert.Same(diga, diga.Modules[0].Diga);
            Assert.Equal(new[] { "Webanwendung", "Apple App Store" }, diga.Modules[0].Platforms.Select(platform => platform.Name));
            Assert.Equal("F51.0", diga.Modules[0].PrescriptionUnits[0].Indications[0].Code);
            Assert.Equal((224m, 464m), (diga.Modules[0].PrescriptionUnits[0].PriceValue, diga.Modules[0].PrescriptionUnits[0].MaximumPriceValue));
        }

        [Fact]
        public void DocumentsAndBinaries()
        {
            // Document 9001 is fetched by ID with no PZN; the next call passes ID 0 and a PZN
            // instead.
            Assert.Equal(new[] { "Anwendungsgebiete", "Dosierung" }, Client.GetDocuments(9001, null, GalsavanDocumentType.BasicInformation, null).Single().Categories.Select(category => category.Name));
            Assert.Equal(9002, Client.GetDocuments(0, "10000011", GalsavanDocumentType.ExtendedInformation, null).Single().Id);
            // The binary is decoded as UTF-8 and only its CSV header line is checked.
            Assert.StartsWith("PZN;name;property;old;new", Encoding.UTF8.GetString(Client.GetBinary("HOUSELISTCHANGELOGCSV", "1")));
        }

        [Fact]
        public void MedicInteractionsAndRedHandLetters()
        {
            // A Dalverex stand-in user's auto-login key opens the Medic session.
            using var web = new WebClient();
            // The content type is set before each upload; the first call registers the user, the
            // second logs in and yields the auto-login key.
            web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            web.UploadString(Server.BaseUrl + "dalverex/api/v2/users/generic/?token=t", "email_user=a%40b.de&password_user=pw");
            web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            var autoLoginKey = (string)JObject.Parse(web.UploadString(Server.BaseUrl + "dalverex/api/v2/users/login/?token=t", "email_user=a%40b.de&password_user=pw"))["autolog_key_user"];

            Assert.True(Client.IsMedicAvailable());
            // An "expired" session ID plus the auto-login key produces a new session.
            var session = Client.GetMedicSessionId("expired", autoLoginKey);
            // The fresh session checks as 1, and passing it back returns it unchanged.
            Assert.Equal(1, Client.CheckMedicSessionOnly(session));
            Assert.Equal(session, Client.GetMedicSessionId(session, autoLoginKey));
            // Only the version output is used from the seven out values.
            Assert.True(Client.GetAmtsMetadata(session, out _, out _, out _, out var version, out _, out _, out _));
            Assert.Equal("1.0.0", version.Value);

            // With threshold None, the three products yield one severe pair.
            var interaction = Client.GetInteractions(session, new[] { 1001, 1002, 1003 }, GalsavanInteractionSeverity.None).Single();
            Assert.Equal((1001, 1002, GalsavanInteractionSeverity.Severe), (interaction.ProductId1, interaction.ProductId2, interaction.SeverityId));
            Assert.Equal(("Phenprocoumon", "Acetylsalicylsäure"), (interaction.ClassName1, interaction.ClassName2));
            // Raising the threshold to Contraindicated drops that severe pair, leaving nothing.
            Assert.Empty(Client.GetInteractions(session, new[] { 1001, 1002 }, GalsavanInteractionSeverity.Contraindicated));

            Assert.Equal(2, Client.GetVigieA(session, "01234567").Documents.Length);
            Assert.Equal(3, Client.GetRedHandLetterMaxCount(session));
            // With three letters in total, requesting page 2 of size 2 yields exactly one letter.
            Assert.Equal("Wirkstoff C", Client.GetRedHandLettersByPage(session, 2, 2).RedHandLetters.Single().NameShort);
            var pdf = Client.GetRedHandLetterPdf(session, Guid.Parse("0f6a3b2e-5d0c-4a8e-9a51-3f2f0b1c7a01"), "rhb.pdf");
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf.Data));
            // An unknown letter GUID surfaces as a DataServiceException with ErrorCode 404.
            Assert.Equal(404, Assert.Throws<DataServiceException>(() => Client.GetRedHandLetterPdf(session, Guid.Empty, "rhb.pdf")).ErrorCode);
            Assert.Equal("Fachinformation Wirkstoff A 100 mg", Client.GetDocuments(501, null, GalsavanDocumentType.ExtendedInformation, session).Single().Name); // SPC from Medic
            // A session the server does not know makes Medic calls throw instead of returning a
            // default.
            Assert.Throws<DataServiceException>(() => Client.GetRedHandLetterMaxCount("expired"));
        }

        [Fact]
        public void ErrorPaths()
        {
            // An unknown catalog name gives ErrorCode 2.
            var error = Assert.Throws<DataServiceException>(() => Client.GetCatalogEntries("UNKNOWN", false));
            Assert.Equal(2, error.ErrorCode);
            // A client with all-null URLs and keys reports ConfigurationNotFound from
            // TestConnection rather than throwing.
            Assert.Equal(DataServiceClientAvailability.ConfigurationNotFound, new DataServiceClient(null, null, null, null, null, new MemoryCache()).TestConnection());
        }
    }
}
