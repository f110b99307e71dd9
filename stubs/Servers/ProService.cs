// Stand-in for the PRO drug-data REST service (Pharmindex, rest/pharmindexv2/…; see StubServer): answers every resource
// that DalteRen's ProClient calls from Data/pro.json in the PRO result shapes, filtered and paged by the request.
// House lists are kept in memory; medication plans are encoded to carrier segments (one XML segment per carrier block)
// and decoded back; GetMPBinary renders the decoded plan as a one-page PDF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed class ProService : IStubService
    {
        private const int Ok = 0, Empty = 1, InvalidRequest = 2, HouseListStatus = 70;

        private readonly JObject _Data;

        /// <summary>
        /// House lists by name: the ids of their packages.
        /// </summary>
        private readonly Dictionary<string, List<int>> _HouseLists = new Dictionary<string, List<int>>();

        public ProService(string dataFolder)
        {
            var file = Path.Combine(dataFolder, "pro.json");
            _Data = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        }

        public void Handle(HttpListenerContext context, string path)
        {
            // The request JSON of a GET is one URL-encoded path segment: split the raw URL before decoding.
            var rawUrl = context.Request.RawUrl.Split('?');
            var segments = rawUrl[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(Uri.UnescapeDataString).ToArray();
            var query = (rawUrl.Length > 1 ? rawUrl[1] : "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : "");

            if (segments.Length == 1 && segments[0] == "GetBinary")
            {
                var csv = HouseListChangeLogCsv(query.TryGetValue("binarytypecode", out var type) ? type : null, query.TryGetValue("binarycode", out var code) ? code : null);
                if (csv == null)
                    StubServer.WriteText(context, 404, "binary not found");
                else
                    StubServer.WriteBytes(context, 200, "text/csv; charset=utf-8", Encoding.UTF8.GetBytes(csv));
            }
            else if (segments.Length == 1 && segments[0] == "GetMPBinary" && context.Request.HttpMethod == "POST")
            {
                var plan = query.TryGetValue("content", out var content) ? DecodeMedicationPlan(content) : null;
                if (plan == null)
                    StubServer.WriteText(context, 400, "invalid medication plan");
                else
                    StubServer.WriteBytes(context, 200, "application/pdf", Pdf(MedicationPlanLines(plan, query.TryGetValue("footer", out var footer) ? footer : null)));
            }
            else if (segments.Length >= 3 && segments[0] == "rest" && segments[1] == "pharmindexv2")
            {
                if (context.Request.HttpMethod == "POST" && !StubServer.HasContentType(context, "application/json"))
                {
                    StubServer.WriteText(context, 415, "unsupported media type " + context.Request.ContentType);
                    return;
                }
                JObject request;
                try
                {
                    var json = context.Request.HttpMethod == "POST" ? StubServer.ReadBody(context) : segments.Length > 5 ? segments[5] : null;
                    request = string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json);
                }
                catch (Newtonsoft.Json.JsonException)
                {
                    StubServer.WriteJson(context, 200, Status(InvalidRequest, "invalid request"));
                    return;
                }

                var answer = Answer(segments[2], request);
                if (answer == null)
                    StubServer.WriteText(context, 404, "unknown resource " + segments[2]);
                else
                    StubServer.WriteJson(context, 200, answer);
            }
            else
                StubServer.WriteText(context, 404, "not found");
        }

        private JObject Answer(string resource, JObject request)
        {
            switch (resource)
            {
                case "getMetadata":
                    return Status(Ok, null, 1, new JObject { ["METADATA"] = _Data["METADATA"] });

                case "checkWeldelorSetting":
                    return Contracts().Any() ? Status(Ok, null) : null;

                case "getLastImportedWeldelorVersion":
                    return new JObject { ["lastImportedWeldelorVersion"] = Contracts().LastOrDefault()?["version"], ["statusCode"] = "0" };

                case "getCatalogEntries":
                    var catalog = _Data["CATALOGS"]?[(string)request["name"] ?? ""];
                    return catalog == null ? Status(InvalidRequest, "unknown catalog " + request["name"]) : List("CATALOGENTRY", catalog, request);

                case "getARVIndicationTrees":
                    return IndicationTree(request);

                case "diga":
                    var status = (string)request["status"];
                    return List("DIGA", Items("DIGA").Where(diga => string.IsNullOrEmpty(status) || (string)diga["STATUS"] == status));

                case "getProducts":
                    return List("PRODUCT", SelectProducts(request).Select(product => WithoutSamples(product, request)));

                case "getPackages":
                    return List("PPACKAGE", SelectPackages(request), request);

                case "getThinProducts":
                    return List("products", SelectProducts(request).Select(ThinProduct));

                case "getArchivedProducts":
                    var pzns = Strings(request["pzns"]);
                    return List("products", Items("ARCHIVEDPRODUCT").Where(product => product["packages"].Any(package => pzns.Contains((string)package["pzn"]))));

                case "getMolecules":
                    var name = (string)request["name"] ?? "";
                    return List("MOLECULE", Items("MOLECULE").Where(molecule => Contains((string)molecule["NAME"], name)));

                case "getWeldelorAuxiliaryTree":
                    return List("groups", Items("WELDELORAUXILIARYTREE"), request);

                case "getHMVProducts":
                    return List("HMVPRODUCT", Items("HMVPRODUCT").Where(product =>
                        ((string)product["HMVCLASSIFICATIONCODE"] ?? "").StartsWith((string)request["hmvClassificationCode"] ?? "")
                        && ((string)request["hmvProductCode"] == null || (string)product["HMVPRODUCTCODE"] == (string)request["hmvProductCode"])
                        && Contains((string)product["NAME"], (string)request["name"])
                        && Contains((string)product["COMPANYNAME"], (string)request["companyName"])
                        && (Contains((string)product["NAME"], (string)request["keyword"]) || Contains((string)product["description"], (string)request["keyword"]))));

                case "productSearch":
                    return AlwaysFound(ProductSearch(request));

                case "getWeldelorData":
                    var contract = Contract(request);
                    return AlwaysFound(List("heavgData", contract == null ? new JObject[0] : Products()
                        .Select(product => Packages(product).Select(package => contract["packages"][(string)package["PZN"]]).FirstOrDefault(entry => entry != null) is JToken entry
                            ? new JObject { ["productId"] = product["ID"], ["arzneimittelKategorieName"] = entry["category"] }
                            : null)
                        .Where(data => data != null)));

                case "getWeldelorSubstitutionPackages":
                    return List("SUBSTITUTIONEN", SubstitutionPackages(request));

                case "getInsuranceCompanyGroups":
                    return List("INSURANCECOMPANYGROUP", Items("INSURANCECOMPANYGROUP"));

                case "getARV":
                    return List("ARV", Arv((int?)request["packageId"] ?? 0));

                case "getAMR":
                    return List("AMR", (_Data["AMR"]?[((int?)request["productId"] ?? 0).ToString()] as JArray) ?? new JArray());

                case "getCompanies":
                    var companyIds = Ints(request["productIds"]).Select(id => (int?)Product(id)?["COMPANYID"]).ToArray();
                    return List("COMPANY", Items("COMPANY").Where(company => companyIds.Contains((int?)company["ID"])));

                case "getDocuments":
                    return List("DOCUMENT", Documents(request));

                case "houselistManage":
                    lock (_HouseLists)
                        return HouseList((string)request["action"], (string)request["name"], request);

                case "medicationplanManage":
                    return MedicationPlan(request);

                case "getHouselistChangeLogs":
                    return List("houselistChangeLogs", Items("HOUSELISTCHANGELOG")
                        .OrderByDescending(log => DateTime.ParseExact((string)log["dateCreated"], "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture))
                        .Select(log => new JObject { ["id"] = log["id"], ["dateCreated"] = log["dateCreated"] }));

                case "rmAlternatives":
                    var alternatives = _Data["RMALTERNATIVES"]?[((int?)request["packageid"] ?? 0).ToString()] as JObject;
                    return alternatives == null ? Status(Empty, "no alternatives") : Status(Ok, null, 1, alternatives);

                default:
                    return null;
            }
        }

        #region Results

        private static JObject Status(int code, string message, int count = 0, JObject result = null)
        {
            result = result == null ? new JObject() : (JObject)result.DeepClone();
            result["STATUS"] = new JObject { ["code"] = code, ["message"] = message ?? (code == Empty ? "no results" : "ok") };
            result["COUNT"] = count;
            return result;
        }

        /// <summary>
        /// The items under the given name, paged by the request's start, limit (0: all) and onlyCount.
        /// </summary>
        private static JObject List(string name, IEnumerable<JToken> items, JObject request = null)
        {
            var all = items.ToList();
            var limit = (int?)request?["limit"] ?? 0;
            var page = (bool?)request?["onlyCount"] == true ? new JToken[0] : all.Skip((int?)request?["start"] ?? 0).Take(limit > 0 ? limit : int.MaxValue);
            return Status(all.Count == 0 ? Empty : Ok, null, all.Count, new JObject { [name] = new JArray(page) });
        }

        /// <summary>
        /// Status 0 also for no hits: DalteRen's results of productSearch and getWeldelorData can't be created empty.
        /// </summary>
        private static JObject AlwaysFound(JObject result)
        {
            result["STATUS"] = new JObject { ["code"] = Ok, ["message"] = "ok" };
            return result;
        }

        private IEnumerable<JObject> Items(string name) => (_Data[name] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>();

        private static string[] Strings(JToken array) => array?.Type == JTokenType.Array ? array.Values<string>().ToArray() : new string[0];

        private static int[] Ints(JToken array) => array?.Type == JTokenType.Array ? array.Values<int>().ToArray() : new int[0];

        private static bool Contains(string text, string part) => string.IsNullOrEmpty(part) || (text ?? "").IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// Whether samples are asked for: "YES"/"NO" or a boolean.
        /// </summary>
        private static bool IncludeSamples(JObject request) =>
            request["includeSampleProducts"]?.Type == JTokenType.Boolean ? (bool)request["includeSampleProducts"] : (string)request["includeSampleProducts"] == "YES";

        #endregion

        #region Products and packages

        private IEnumerable<JObject> Products() => Items("PRODUCT");

        private JObject Product(int id) => Products().FirstOrDefault(product => (int?)product["ID"] == id);

        private static IEnumerable<JObject> Packages(JObject product) => (product["PACKAGE_LIST"] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>();

        private static IEnumerable<JObject> ItemList(JObject product) => (product["ITEM_LIST"] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>();

        private static bool IsSample(JObject package) => (int?)package["SAMPLEPACKAGE_FLAG"] == 1;

        private static bool IsSampleProduct(JObject product) => Packages(product).Any() && Packages(product).All(IsSample);

        private static IEnumerable<string> AtcCodes(JObject product) => ItemList(product).SelectMany(item => item["ATCCODE_LIST"]?.Select(atc => (string)atc["CODE"]) ?? new string[0]);

        private IEnumerable<JObject> SelectProducts(JObject request)
        {
            var ids = Ints(request["ids"]);
            var pzns = Strings(request["pzns"]);
            return Products().Where(product => ids.Contains((int?)product["ID"] ?? 0) || Packages(product).Any(package => pzns.Contains((string)package["PZN"])));
        }

        private static JObject WithoutSamples(JObject product, JObject request)
        {
            if (IncludeSamples(request))
                return product;
            var result = (JObject)product.DeepClone();
            result["PACKAGE_LIST"] = new JArray(Packages(product).Where(package => !IsSample(package)));
            return result;
        }

        private IEnumerable<JObject> SelectPackages(JObject request)
        {
            var packageIds = Ints(request["packageIds"]);
            var pzns = Strings(request["pzns"]);
            var atc = Strings(request["atc"]).FirstOrDefault();
            var icd = Strings(request["icd"]).FirstOrDefault();
            var moleculesOr = Ints(request["moleculeids"]);
            var moleculesAnd = Ints(request["moleculeIdsAnd"]);
            var priceComparison = (int?)request["pricecomparisonids"];
            var contract = request["weldelorData"] != null ? Contract(request) : null;

            return Products().SelectMany(product => Packages(product).Select(package => new { Product = product, Package = package }))
                .Where(pair => IncludeSamples(request) || !IsSample(pair.Package))
                .Where(pair =>
                {
                    var molecules = ItemList(pair.Product).SelectMany(item => item["COMPOSITIONELEMENTS_LIST"]?.Select(element => (int)element["MOLECULEID"]) ?? new int[0]).ToArray();
                    return packageIds.Contains((int?)pair.Package["ID"] ?? 0)
                        || pzns.Contains((string)pair.Package["PZN"])
                        || (atc != null || icd != null)
                           && (atc == null || AtcCodes(pair.Product).Any(code => code.StartsWith(atc)))
                           && (icd == null || pair.Product["ICD10CODE_LIST"]?.Any(entry => ((string)entry["CODE"]).StartsWith(icd)) == true)
                        || (moleculesOr.Length > 0 || moleculesAnd.Length > 0)
                           && (moleculesOr.Length == 0 || moleculesOr.Intersect(molecules).Any()) && moleculesAnd.All(molecules.Contains)
                        || priceComparison != null && (int?)pair.Package["PRICE_COMPARISONGROUP1"] == priceComparison;
                })
                .Select(pair =>
                {
                    var package = Package(pair.Product, pair.Package);
                    if (contract?["packages"][(string)pair.Package["PZN"]] != null)
                        package["haevgpackage"] = WeldelorPackage(contract, pair.Product, pair.Package);
                    return package;
                });
        }

        /// <summary>
        /// A package in the PPACKAGE shape: the package with its product's company and items.
        /// </summary>
        private static JObject Package(JObject product, JObject package)
        {
            var result = (JObject)package.DeepClone();
            result["PRODUCTID"] = product["ID"];
            result["COMPANYID"] = product["COMPANYID"];
            result["COMPANYNAME"] = product["COMPANYNAME"];
            result["PHARMFORMCODE_IFA"] = ItemList(product).FirstOrDefault()?["PHARMFORMCODE"];
            result["PACKAGE_ITEM_COUNT"] = ItemList(product).Count();
            result["CONTAINER_LIST"] = new JArray(new JObject { ["ID"] = package["ID"], ["ITEM_LIST"] = product["ITEM_LIST"] });
            return result;
        }

        private JObject ThinProduct(JObject product)
        {
            var amrTypes = _Data["AMR"]?[(string)product["ID"]]?.Select(amr => (string)amr["REGULATIONTYPECODE"]).ToArray() ?? new string[0];
            return new JObject
            {
                ["id"] = product["ID"],
                ["name"] = product["NAME"],
                ["companyName"] = product["COMPANYNAME"],
                ["sampleProductFlag"] = IsSampleProduct(product) ? 1 : 0,
                ["lifeStyleFlag"] = product["LIFESTYLE_FLAG"],
                ["negativeFlag"] = product["NEGATIVE_FLAG"],
                ["dispensingTypeCode"] = product["DISPENSINGTYPECODE"],
                ["transfusionLawFlag"] = product["TRANSFUSIONLAW_FLAG"],
                ["therapyHintName"] = product["THERAPYHINTNAME"],
                ["importFlag"] = product["IMPORT_FLAG"],
                ["hasAmr1Flag"] = amrTypes.Contains("1") ? 1 : 0,
                ["hasAmr3ConstraintFlag"] = amrTypes.Contains("3") ? 1 : 0,
                ["packages"] = new JArray(Packages(product).Select(package => new JObject
                {
                    ["id"] = package["ID"],
                    ["name"] = package["NAME"],
                    ["sizeNormSizeCode"] = package["SIZE_NORMSIZECODE"],
                    ["sizeAmount"] = package["SIZE_AMOUNT"],
                    ["sizeUnitCode"] = package["SIZE_UNITCODE"],
                    ["factor1"] = package["FACTOR1"],
                    ["factor2"] = package["FACTOR2"],
                    ["salesStatusCode"] = package["SALESSTATUSCODE"],
                    ["disAgrFlag"] = package["DISAGR_TYPECODE"] != null ? 1 : 0,
                    ["pricePharmacySale"] = package["PRICE_PHARMACYSALE"],
                    ["pricePatientPayment"] = package["PRICE_PATIENTPAYMENT"],
                    ["priceFixed"] = package["PRICE_FIXED"],
                    ["patientPaymentHint"] = package["PATIENTPAYMENTHINT"],
                    ["hasArvFlag"] = _Data["ARV"]?[(string)package["ID"]] != null,
                    ["samplePackageFlag"] = package["SAMPLEPACKAGE_FLAG"],
                    ["houseListNames"] = new JArray(HouseListNames((int)package["ID"]))
                })),
                ["items"] = new JArray(ItemList(product).Select(item => new JObject
                {
                    ["id"] = item["ID"],
                    ["pharmFormName"] = _Data["CATALOGS"]?["PHARMFORM"]?.FirstOrDefault(entry => (string)entry["CODE"] == (string)item["PHARMFORMCODE"])?["NAME"],
                    ["compositionElements"] = new JArray(item["COMPOSITIONELEMENTS_LIST"]?.Select(element => new JObject
                    {
                        ["moleculeName"] = element["MOLECULENAME"],
                        ["moleculeUnitCode"] = element["MOLECULEUNITCODE"],
                        ["moleculeTypeCode"] = element["MOLECULETYPECODE"],
                        ["massFrom"] = element["MASSFROM"]
                    }) ?? new JObject[0])
                }))
            };
        }

        private JObject ProductSearch(JObject request)
        {
            var words = ((string)request["searchphrase"] ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var objects = Strings(request["objects"]);
            var atc = Strings(request["atc"]).FirstOrDefault();
            var icd = Strings(request["icd"]).FirstOrDefault();
            var houseList = (string)request["houselistname"];

            IEnumerable<string> Texts(JObject product) =>
                (objects.Length == 0 || objects.Contains("PRODUCT") ? new[] { (string)product["NAME"] } : new string[0])
                .Concat(objects.Contains("COMPANY") ? new[] { (string)product["COMPANYNAME"] } : new string[0])
                .Concat(objects.Contains("ACTIVE_SUBSTANCES") ? ItemList(product).SelectMany(item => item["COMPOSITIONELEMENTS_LIST"]?.Select(element => (string)element["MOLECULENAME"]) ?? new string[0]) : new string[0]);

            // Filters (facets): their values for a product.
            var facets = new Dictionary<string, Func<JObject, IEnumerable<string>>>
            {
                ["Packungsnormgröße"] = product => Packages(product).Select(package => (string)package["SIZE_NORMSIZECODE"]).Where(code => code == "1" || code == "2" || code == "3" || code == "A")
                    .Select(code => code == "A" ? code : "N" + code),
                ["Darreichungsform"] = product => ItemList(product).Select(item => (string)_Data["CATALOGS"]?["PHARMFORM"]?.FirstOrDefault(entry => (string)entry["CODE"] == (string)item["PHARMFORMCODE"])?["NAME"]).Where(name => name != null),
                ["Hersteller"] = product => new[] { (string)product["COMPANYNAME"] }
            };
            if (houseList != null)
                facets["Hausliste"] = product => new[] { Packages(product).Any(package => HouseListNames((int)package["ID"]).Contains(houseList)) ? "in Hausliste enthalten" : "nicht in Hausliste enthalten" };

            var hits = Products()
                .Where(product => IncludeSamples(request) || !IsSampleProduct(product))
                .Where(product => words.All(word => Texts(product).Any(text => Contains(text, word))))
                .Where(product => atc == null || AtcCodes(product).Any(code => code.StartsWith(atc)))
                .Where(product => icd == null || product["ICD10CODE_LIST"]?.Any(entry => ((string)entry["CODE"]).StartsWith(icd)) == true);
            foreach (var filter in (request["filter"] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>())
                if (facets.TryGetValue((string)filter["filterName"], out var facet))
                {
                    var values = filter["filterValues"]?.Select(value => (string)value["filterValue"]).ToArray() ?? new string[0];
                    hits = hits.Where(product => facet(product).Intersect(values).Any());
                }
            var found = hits.OrderBy(product => (string)product["NAME"]).ToList();

            var result = List("products", found.Select(product => new JObject { ["id"] = product["ID"], ["name"] = product["NAME"] }), request);
            result["filters"] = new JArray(facets.Select(facet => new JObject
            {
                ["name"] = facet.Key,
                ["values"] = new JArray(found.SelectMany(product => facet.Value(product).Distinct()).GroupBy(value => value)
                    .Select(group => new JObject { ["name"] = group.Key, ["count"] = group.Count() }))
            }));
            return result;
        }

        #endregion

        #region Prescribing rules, indications and documents

        private IEnumerable<JObject> Arv(int packageId)
        {
            foreach (var arv in (_Data["ARV"]?[packageId.ToString()] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>())
            {
                var result = (JObject)arv.DeepClone();
                foreach (var alternative in result["ALTERNATIVEPACKAGEGROUP"]?["PACKAGE_LIST"]?.Children<JObject>() ?? Enumerable.Empty<JObject>())
                {
                    var product = Products().FirstOrDefault(candidate => Packages(candidate).Any(package => (int?)package["ID"] == (int?)alternative["PACKAGEID"]));
                    if (product != null)
                        alternative["PACKAGE"] = Package(product, Packages(product).First(package => (int?)package["ID"] == (int?)alternative["PACKAGEID"]));
                }
                yield return result;
            }
        }

        /// <summary>
        /// The IWW indications of the KV region (the BSNR's first two digits): the top level, or one indication with its children.
        /// </summary>
        private JObject IndicationTree(JObject request)
        {
            var region = ((string)request["BSNR"] ?? "").PadRight(2).Substring(0, 2);
            var indications = (_Data["IWW"]?[region] as JArray)?.Children<JObject>().ToList() ?? new List<JObject>();
            var indicationId = (int?)request["indicationId"];
            var withMolecules = Strings(request["showadditionalmedication"]).Contains("ARVIWWIndMolecule");

            var selected = indicationId == null
                ? indications.Select(indication =>
                {
                    var top = (JObject)indication.DeepClone();
                    top.Remove("CHILDREN");
                    if (!withMolecules)
                        top.Remove("MOLECULES");
                    return top;
                }).ToList()
                : indications.Where(indication => (int?)indication["ID"] == indicationId).ToList();
            return Status(selected.Count == 0 ? Empty : Ok, null, selected.Count, new JObject { ["INDICATIONTREE"] = new JObject { ["INDICATIONS"] = new JArray(selected) } });
        }

        /// <summary>
        /// A document by its id, or the document of the type for the product of a PZN.
        /// </summary>
        private IEnumerable<JObject> Documents(JObject request)
        {
            var type = (string)request["documentTypeCode"];
            var id = (int?)request["documentId"] ?? 0;
            if (id <= 0 && request["pzn"] != null)
            {
                var product = Products().FirstOrDefault(candidate => Packages(candidate).Any(package => (string)package["PZN"] == (string)request["pzn"]));
                id = (int?)product?[type == "SPC" ? "TEXT_SPC_ID" : "TEXT_BASEINFO_ID"] ?? 0;
            }
            return Items("DOCUMENT").Where(document => (int?)document["ID"] == id && (string)document["DOCUMENTTYPECODE"] == type);
        }

        #endregion

        #region Weldelor contracts

        private IEnumerable<JObject> Contracts() => Items("WELDELOR");

        /// <summary>
        /// The contract of the request's weldelorData (the latest without a contract id), if it holds the insurance.
        /// </summary>
        private JObject Contract(JObject request)
        {
            var data = request["weldelorData"];
            var contractId = (string)data?["contractId"];
            var ikNr = (long?)data?["ikNr"];
            var contract = contractId == null ? Contracts().LastOrDefault() : Contracts().FirstOrDefault(candidate => (string)candidate["contractId"] == contractId);
            return contract != null && (ikNr == null || contract["ikNrs"].Values<long>().Contains(ikNr.Value)) ? contract : null;
        }

        private static JObject WeldelorPackage(JObject contract, JObject product, JObject package)
        {
            string Price(JToken value) => ((decimal?)value)?.ToString("0.00", CultureInfo.InvariantCulture);
            var entry = contract["packages"][(string)package["PZN"]];
            var element = ItemList(product).FirstOrDefault()?["COMPOSITIONELEMENTS_LIST"]?.FirstOrDefault();
            return new JObject
            {
                ["name"] = package["NAME"],
                ["pzn"] = package["PZN"],
                ["istnegativliste"] = (int?)product["NEGATIVE_FLAG"] == 1,
                ["arzneimittelkategorie"] = entry?["category"],
                ["herstellername"] = product["COMPANYNAME"],
                ["ausservertrieb"] = (string)package["SALESSTATUSCODE"] != "N",
                ["packungsgroesse"] = $"{package["SIZE_AMOUNT"]} {package["SIZE_UNITCODE"]}",
                ["istotc"] = (int?)product["OTC_FLAG"] == 1,
                ["sortierung"] = entry?["sorting"],
                ["preis"] = Price(package["PRICE_PHARMACYSALE"]),
                ["wirkstaerke"] = element == null ? null : $"{element["MASSFROM"]} {element["MOLECULEUNITCODE"]}".ToLowerInvariant(),
                ["meldungen"] = new JObject { ["meldung"] = entry?["notifications"] ?? new JArray() },
                ["festbetrag"] = Price(package["PRICE_FIXED"]),
                ["istbtm"] = (string)product["DISPENSINGTYPECODE"] == "3",
                ["istlifestyle"] = (int?)product["LIFESTYLE_FLAG"] > 0,
                ["zuzahlung"] = Price(package["PRICE_PATIENTPAYMENT"])
            };
        }

        /// <summary>
        /// The contract's other packages of the same ATC code as the PZN's package, in the contract's order.
        /// </summary>
        private IEnumerable<JObject> SubstitutionPackages(JObject request)
        {
            var contract = Contract(request);
            var product = Products().FirstOrDefault(candidate => Packages(candidate).Any(package => (string)package["PZN"] == (string)request["pzn"]));
            var atc = product == null ? null : ItemList(product).FirstOrDefault()?["ATCCODE_LIST"]?.FirstOrDefault();
            if (contract == null || atc == null)
                yield break;

            var packages = Products().Where(candidate => AtcCodes(candidate).Contains((string)atc["CODE"]))
                .SelectMany(candidate => Packages(candidate).Where(package => contract["packages"][(string)package["PZN"]] != null && (string)package["PZN"] != (string)request["pzn"])
                    .Select(package => WeldelorPackage(contract, candidate, package)))
                .OrderBy(package => (int?)package["sortierung"]).ToList();
            if (packages.Count > 0)
                yield return new JObject { ["atccode"] = atc["CODE"], ["atcname"] = atc["NAME"], ["PACKUNGEN"] = new JArray(packages) };
        }

        #endregion

        #region House lists

        private string[] HouseListNames(int packageId)
        {
            lock (_HouseLists)
                return _HouseLists.Where(houseList => houseList.Value.Contains(packageId)).Select(houseList => houseList.Key).ToArray();
        }

        private JObject HouseList(string action, string name, JObject request)
        {
            var exists = name != null && _HouseLists.ContainsKey(name);
            if (action == "createHouselist")
            {
                if (exists || name == null)
                    return Status(HouseListStatus, "house list " + name + " exists");
                _HouseLists[name] = new List<int>();
                return Status(Ok, null);
            }
            if (!exists)
                return Status(HouseListStatus, "house list " + name + " not found");

            var entries = _HouseLists[name];
            var packages = Products().SelectMany(product => Packages(product).Select(package => new { Product = product, Package = package })).ToList();
            var ids = Ints(request["packageIds"]).Concat(packages.Where(pair => Strings(request["pzns"]).Contains((string)pair.Package["PZN"])).Select(pair => (int)pair.Package["ID"]));
            switch (action)
            {
                case "getEntries":
                    return Status(Ok, null, 1, new JObject
                    {
                        ["HOUSELIST_LIST"] = new JArray(new JObject
                        {
                            ["NAME"] = name,
                            ["ENTRIES"] = new JArray(entries.Select(id => packages.First(pair => (int)pair.Package["ID"] == id))
                                .Select(pair => new JObject { ["PRODUCTID"] = pair.Product["ID"], ["PACKAGEID"] = pair.Package["ID"], ["PZN"] = pair.Package["PZN"] }))
                        })
                    });
                case "deleteHouselist":
                    _HouseLists.Remove(name);
                    return Status(Ok, null);
                case "insertPackage":
                    entries.AddRange(ids.Where(id => !entries.Contains(id) && packages.Any(pair => (int)pair.Package["ID"] == id)).Distinct().ToList());
                    return Status(Ok, null);
                case "deletePackage":
                    entries.RemoveAll(ids.Contains);
                    return Status(Ok, null);
                default:
                    return Status(InvalidRequest, "unknown action " + action);
            }
        }

        private string HouseListChangeLogCsv(string type, string code)
        {
            var log = type == "HOUSELISTCHANGELOGCSV" ? Items("HOUSELISTCHANGELOG").FirstOrDefault(candidate => (string)candidate["id"] == code) : null;
            return log == null ? null : "PZN;name;property;old;new\r\n" + string.Concat(log["rows"].Select(row => string.Join(";", row.Values<string>()) + "\r\n"));
        }

        #endregion

        #region Medication plans

        private JObject MedicationPlan(JObject request)
        {
            var action = (string)request["action"];
            if (action == "encode" || action == "encodeEMedicationPlan")
            {
                if (!(request["medicationPlan"] is JObject plan))
                    return Status(InvalidRequest, "no medication plan");
                var segments = new JArray(EncodeMedicationPlan(plan, (string)request["medPlanId"]));
                var result = new JObject { ["CARRIERSEGMENTS"] = segments };
                if (action == "encodeEMedicationPlan")
                    result["bmpPdfXml"] = segments;
                return Status(Ok, null, segments.Count, result);
            }
            if (action == "decode" || action == "decodeEMedicationPlan")
            {
                var plan = DecodeMedicationPlan((string)request["carrierSegment"]);
                return plan == null
                    ? Status(InvalidRequest, "invalid carrier segment")
                    : Status(Ok, null, 1, new JObject { [action == "decode" ? "MEDICATIONPLAN" : "EMEDICATIONPLAN"] = plan });
            }
            return Status(InvalidRequest, "unknown action " + action);
        }

        /// <summary>
        /// One carrier segment per carrier block (page): &lt;MP v="version"&gt; with the plan's identification, patient and author and that block.
        /// </summary>
        private static IEnumerable<string> EncodeMedicationPlan(JObject plan, string version)
        {
            var blocks = (plan["CARRIERBLOCKS"] as JArray)?.Children<JObject>().ToList() ?? new List<JObject>();
            if (blocks.Count == 0)
                blocks.Add(new JObject { ["PAGENUMBER"] = 1, ["PAGECOUNT"] = 1 });
            foreach (var block in blocks)
            {
                var segment = (JObject)plan.DeepClone();
                segment["CARRIERBLOCKS"] = new JArray(block);
                var element = ToXml("MP", segment);
                element.SetAttributeValue("v", version);
                yield return element.ToString(SaveOptions.DisableFormatting);
            }
        }

        /// <summary>
        /// The plan of the carrier segments (as ProClient joins them), its blocks in page order; null if they are no carrier segments.
        /// </summary>
        private static JObject DecodeMedicationPlan(string carrierSegments)
        {
            List<JObject> segments;
            try
            {
                segments = XElement.Parse("<R>" + carrierSegments + "</R>").Elements("MP").Select(FromXml).ToList();
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
            if (segments.Count == 0)
                return null;

            var plan = segments[0];
            plan.Remove("v");
            plan["CARRIERBLOCKS"] = new JArray(segments.SelectMany(segment => segment["CARRIERBLOCKS"] as JArray ?? new JArray())
                .OrderBy(block => (int?)block["PAGENUMBER"]));
            return plan;
        }

        /// <summary>
        /// Values as attributes, objects as child elements, arrays as a child element with one &lt;i&gt; per item.
        /// </summary>
        private static XElement ToXml(string name, JObject value) =>
            new XElement(name, value.Properties()
                .Where(property => property.Value.Type != JTokenType.Null && !(property.Value is JArray array && array.Count == 0))
                .Select(property => property.Value is JObject child ? ToXml(property.Name, child)
                    : property.Value is JArray items ? new XElement(property.Name, items.Children<JObject>().Select(item => ToXml("i", item)))
                    : (object)new XAttribute(property.Name, (string)property.Value)));

        private static JObject FromXml(XElement element)
        {
            var result = new JObject();
            foreach (var attribute in element.Attributes())
                result[attribute.Name.LocalName] = attribute.Value;
            foreach (var child in element.Elements())
                result[child.Name.LocalName] = !child.HasAttributes && child.Elements().Any() && child.Elements().All(item => item.Name == "i")
                    ? new JArray(child.Elements().Select(FromXml))
                    : (JToken)FromXml(child);
            return result;
        }

        private static IEnumerable<string> MedicationPlanLines(JObject plan, string footer)
        {
            yield return "Medikationsplan";
            yield return $"für: {plan["PATIENT"]?["FIRSTNAME"]} {plan["PATIENT"]?["LASTNAME"]}   geb. am: {plan["PATIENT"]?["BIRTHDATE"]}";
            yield return $"ausgedruckt von: {plan["AUTHOR"]?["NAME"]}";
            foreach (var entry in plan["CARRIERBLOCKS"].SelectMany(block => block["MEDICATIONENTRIES"] as JArray ?? new JArray()))
                yield return string.Join("  ", new[] { "SUBHEADING", "DRUGNAME", "ACTIVESUBSTANCENAME", "STRENGTH", "PHARMFORM", "DOSAGESCHEDULE", "FREETEXT", "PZN" }
                    .Select(field => (string)entry[field]).Where(text => !string.IsNullOrEmpty(text)));
            if (footer != null)
                yield return footer;
        }

        /// <summary>
        /// A one-page PDF (Helvetica, WinAnsi) with the lines.
        /// </summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            string Escape(string line) => line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var content = "BT /F1 11 Tf 14 TL 50 810 Td" + string.Concat(lines.Select(line => " (" + Escape(line) + ") '")) + " ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.GetEncoding(28591).GetBytes(pdf.ToString()); // Latin-1: one byte per character, as the offsets count
        }

        #endregion
    }
}
