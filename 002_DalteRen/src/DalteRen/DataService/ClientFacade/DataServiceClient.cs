/*
 * Wraps a PRO client and a Medic client behind one facade. Most methods run their work inside
 * Log.Method, call a client method, and pass the raw result to a private Request helper. Request
 * turns PRO status 0 into converted data, status 1 into an empty default-constructed result, and
 * any other status into a logged DataServiceException. The converters are built with a reference
 * back to this instance and supply the conversion delegates. On top of the plain calls the class
 * adds client-side work: paging driven by a count request, removal of sample items, house lists
 * created on demand, PZN checks for medication plans, formatting of change-log CSV files, and word
 * lists for autocomplete.
 */
#pragma warning disable CA1049

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DalteRen.DataService.Converters;
using DalteRen.DataService.Entities;
using DalteRen.DataService.Enums;
using DalteRen.DataService.Results;
using DalteRen.Medic;
using DalteRen.Medic.Entities;
using DalteRen.Medic.Results;
using DalteRen.Pro;
using DalteRen.Pro.Entities;
using DalteRen.Pro.Results;
using GalsavanFramework.Data;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO.Csv;
using ValbeRia.Cache;
using ValbeRia.Json;
using ValbeRia.Logging;
using StringConvertExtensions = GalsavanFramework.Extensions.StringConvertExtensions;

namespace DalteRen.DataService
{
    //---------------------------------------------------------------------------------------------

    /// <summary>
    /// This class implements a client to communicate with the Pharmindex service.
    /// Pharmindex PRO and Pharmindex AMTS are accessed via RESTful interfaces and JSON.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The data service client is used instead of the direct REST-based Pharmindex client
    /// to (1) provide logging and exception handling, and (2) add some additional client-side
    /// methods. It shoud be used instead of the Pharmindex clients.
    /// </para>
    /// </remarks>
    public sealed class DataServiceClient
    {
        #region Fields

        /// <summary>
        /// Performs the PRO calls. Its result objects carry a Status that the Request helpers
        /// inspect, although a few methods here read raw results directly and skip that check.
        /// </summary>
        internal readonly ProClient ProClient;
        /// <summary>
        /// Performs the calls that need a Medic session id: metadata, interactions, red hand
        /// letters and extended documents. Its results use HTTP-like status codes such as 200 and
        /// 204 rather than the PRO 0 and 1 codes.
        /// </summary>
        internal readonly MedicClient MedicClient;
        /// <summary>
        /// Maps PRO result objects to the Galsavan collections. Its methods are passed as the
        /// convert delegate to Request.
        /// </summary>
        private readonly ProResultConverter ProResultConverter;
        /// <summary>
        /// Used directly in GetPackagesHouseList to convert single raw packages, bypassing
        /// ProResultConverter.
        /// </summary>
        internal readonly ProEntityConverter ProEntityConverter;
        internal readonly MedicResultConverter MedicResultConverter;
        internal readonly MedicEntityConverter MedicEntityConverter;

        #endregion

        #region Constructors

        /// <summary>
        /// proCacheProvider goes only to the PRO client. The Medic partner id, the Dalverex URL and
        /// the token go only to the Medic client.
        /// </summary>
        public DataServiceClient(string proUrl, string medicUrl, string medicPartnerId,
            string dalverexUrl, string dalverexToken, ICacheProvider proCacheProvider)
        {
            // ProServiceName is an expression-bodied property that reads no field, so it is safe
            // to read here before any converter exists.
            ProClient = new ProClient(proUrl, "<PRO_PARTNER_ID>", "<PRO_API_KEY>", proCacheProvider, ProServiceName);
            MedicClient = new MedicClient(medicUrl, medicPartnerId, dalverexUrl, dalverexToken);

            // The converters are created after both clients are assigned and receive this
            // instance, so an instance they receive already holds both clients.
            ProResultConverter = new ProResultConverter(this);
            ProEntityConverter = new ProEntityConverter(this);
            MedicResultConverter = new MedicResultConverter(this);
            MedicEntityConverter = new MedicEntityConverter(this);
        }

        #endregion

        #region Health Check

        /// <summary>
        /// Has four outcomes. ConfigurationNotFound means the PRO base URL is null or empty. Online
        /// means the metadata request finished with status 0 or 1. ProError means Request threw
        /// DataServiceException for another status. Error covers any other exception.
        /// </summary>
        public DataServiceClientAvailability TestConnection()
        {
            // The try block sits inside the Log.Method lambda, so every failure becomes an
            // availability value before it leaves the lambda, and callers never see an exception
            // from here.
            return Log.Method(() =>
            {
                try
                {
                    if (ProClient.BaseUrl.IsNullOrEmpty())
                        return DataServiceClientAvailability.ConfigurationNotFound;
                    // The result is discarded. Only whether Request throws matters, which is why
                    // the overload without a conversion is used.
                    Request(ProClient.GetMetaData());
                    return DataServiceClientAvailability.Online;
                }
                catch (DataServiceException) { return DataServiceClientAvailability.ProError; }
                catch { return DataServiceClientAvailability.Error; }
            });
        }

        #endregion

        #region PRO: Meta Data

        public GalsavanProMetaData GetMetaData()
        {
            return Log.Method(() =>
            {
                // With status 1 the caller gets a new, default-constructed GalsavanProMetaData
                // instead of an exception.
                return Request(ProClient.GetMetaData(), ProResultConverter.GetMetaData);
            });
        }

        public string GetMetaDataString()
        {
            // Takes the raw JSON text and re-serialises it with indentation for display. Request
            // is not used here, so no status is checked, and malformed text makes JToken.Parse
            // throw a JsonReaderException.
            return Log.Method(() => JToken.Parse(ProClient.GetMetaDataString()).ToString(Formatting.Indented));
        }

        /// <summary>
        /// Fetches metadata about the Dalverex application for recording a 'transaction' in the DRA audit log.
        /// The metadata includes the Dalverex software name, manufacturer name, version, UDI, and build date.
        /// UDI is "Unique device identifier"
        /// </summary>
        public bool GetAmtsMetadata(string medicSessionId,
            out AmtsMetadataDetails name, out AmtsMetadataDetails description,
            out AmtsMetadataDetails manufacturer, out AmtsMetadataDetails version,
            out AmtsMetadataDetails udi, out AmtsMetadataDetails date, out AmtsMetadataDetails drugDate)
        {
            // All seven outputs start as null so the method can return false without leaving any
            // out parameter unassigned.
            name = null;
            description = null;
            manufacturer = null;
            version = null;
            udi = null;
            date = null;
            drugDate = null;

            // Unlike most public methods here, this one is not wrapped in Log.Method, and
            // exceptions from the Medic client propagate unchanged.
            var result = MedicClient.GetMetadata(medicSessionId);
            // Only status 200 counts as success. Any other code returns false with every output
            // still null.
            if (result.Status.Code == 200)
            {
                // SingleOrDefault leaves an output null when its id is absent. It throws
                // InvalidOperationException if the metadata list holds the same id twice.
                name = result.Metadata.SingleOrDefault(entry => entry.Id == "APPLICATION_NAME");
                description = result.Metadata.SingleOrDefault(entry => entry.Id == "APPLICATION_DESCRIPTION");
                manufacturer = result.Metadata.SingleOrDefault(entry => entry.Id == "APPLICATION_MANUFACTURER");
                version = result.Metadata.SingleOrDefault(entry => entry.Id == "APPLICATION_VERSION");
                udi = result.Metadata.SingleOrDefault(entry => entry.Id == "APPLICATION_UDI");
                date = result.Metadata.SingleOrDefault(entry => entry.Id == "APPLICATION_BUILD_DATE");
                drugDate = result.Metadata.SingleOrDefault(entry => entry.Id == "DATABASE_DRUGINFORMATION_DATE");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests the connection to the Weldelor data files (e.g. wechselmodell.xml, verzeichnis.xml).
        /// </summary>
        /// <returns>
        /// True if no data file is missing or broken. False if a data file is missing or broken.
        /// </returns>
        public bool WeldelorTestConnection()
        {
            return Log.Method(() =>
            {
                try
                {
                    // Success is judged only by whether this call throws. Every exception, of any
                    // type, maps to false.
                    ProClient.CheckWeldelorSetting();
                    return true;
                }
                catch (Exception) { return false; }
            });
        }

        /// <summary>
        /// Gets the version of the last imported Weldelor files. Return null in case of no imported weldelor.
        /// </summary>
        public string LastImportedWeldelorVersion()
        {
            return Log.Method(() =>
            {
                // A null deserialisation result and any exception both give null. Callers
                // therefore cannot tell a failure apart from the case where nothing has been
                // imported.
                try { return ProClient.GetLastImportedWeldelorVersion().Deserialize<ProLastImportedWeldelorVersion>()?.LastImportedWeldelorVersion; }
                catch (Exception) { return null; }
            });
        }

        #endregion

        #region PRO: Catalog

        public GalsavanCatalogEntryCollection GetAtcCatalog()
        {
            return Log.Method(() =>
            {
                // Sends the catalog code "ATC" with false as the second argument. GetIcdCatalog
                // uses the same pattern with "ICD10".
                return Request(ProClient.GetCatalogEntries("ATC", false), ProResultConverter.GetCatalog);
            });
        }

        public GalsavanCatalogEntryCollection GetIcdCatalog()
        {
            return Log.Method(() =>
            {
                // Status 1 gives an empty catalog collection instead of an error.
                return Request(ProClient.GetCatalogEntries("ICD10", false), ProResultConverter.GetCatalog);
            });
        }

        #endregion

        #region PRO: Indication

        public GalsavanIwwIndicationCollection GetIwwTree(string bsnr)
        {
            return Log.Method(() =>
            {
                // Because && binds tighter than ||, this accepts either a two-digit string or a
                // nine-digit value that passes IsValidBsnr. For example "12" and "123456789" pass.
                // "1234" and null return an empty collection without any request.
                if (bsnr?.Length == 2 && GalsavanFramework.Validate.OnlyDigits(bsnr) || IsValidBsnr(bsnr))
                {
                    // Only the first two digits are sent. "123456789" becomes "12", and a
                    // two-digit input stays as it is.
                    bsnr = bsnr.Left(2);

                    // Fetch the children of each indication with a separate request.
                    var iwwTree = Request(ProClient.GetIwwTree(bsnr), ProResultConverter.GetIwwTree);
                    // Makes one extra request per top-level indication, so N roots cost N+1 calls.
                    // Only the Children of the first converted node are taken, and First() throws
                    // InvalidOperationException if a child request converts to an empty
                    // collection, for example on status 1.
                    foreach (var iww in iwwTree)
                        iww.Children = Request(ProClient.GetIwwTree(bsnr, iww.Id), ProResultConverter.GetIwwTree).First().Children;
                    return iwwTree;
                }
                return new GalsavanIwwIndicationCollection();
            });
        }

        public GalsavanWeldelorAuxiliaryGroupCollection GetWeldelorAuxiliaryTree(int startIndex, int maxResults, bool onlyCount)
        {
            return Log.Method(() =>
            {
                // Paging values and the count-only switch are forwarded unchanged. No client-side
                // paging happens here.
                return Request(ProClient.GetWeldelorAuxiliaryTree(startIndex, maxResults, onlyCount), ProResultConverter.GetGalsavanWeldelorAuxiliaryTree);
            });
        }

        #endregion

        #region PRO: HMV

        public GalsavanHmvProductCollection GetHMVProductsByClassificationCode(string hmvClassificationCode)
        {
            // Shorthand that sets only the classification code and passes null for the other four
            // filters.
            return GetHMVProducts(hmvClassificationCode, null, null, null, null);
        }

        /// <summary>
        /// Fixed service name handed to the PRO client in the constructor.
        /// </summary>
        public string ProServiceName => "MMI-Pharmindex-Pro-solnorex";

        public GalsavanHmvProductCollection GetHMVProducts(string hmvClassificationCode, string hmvProductCode,
            string name, string companyName, string keyword)
        {
            return Log.Method(() =>
            {
                // Arguments are passed by name, so reordering the string parameters of either
                // method cannot silently swap two filters.
                return Request(
                    ProClient.GetHMVProducts(
                        hmvProductCode: hmvProductCode,
                        hmvClassificationCode: hmvClassificationCode,
                        name: name,
                        companyName: companyName,
                        keyword: keyword),
                    ProResultConverter.GetGalsavanHmvProduct);
            });
        }

        #endregion

        #region PRO: Packages

        public GalsavanProductCollection GetProductsById(int[] ids, int? insuranceIkNr)
        {
            return Log.Method(() =>
            {
                // Always passes true as the third PRO argument. Unlike the package methods, no
                // client-side sample filtering is applied here.
                return Request(ProClient.GetProductsById(ids, insuranceIkNr, true), ProResultConverter.GetProducts);
            });
        }

        public GalsavanProductCollection GetProductsByPzn(string[] pzns, int? insuranceIkNr)
        {
            // Overload that keeps disableObjects false.
            return GetProductsByPzn(pzns, insuranceIkNr, false);
        }

        public GalsavanProductCollection GetProductsByPzn(string[] pzns, int? insuranceIkNr, bool disableObjects)
        {
            return Log.Method(() =>
            {
                // disableObjects is forwarded as the fourth PRO argument, while the third is fixed
                // to true.
                return Request(ProClient.GetProductsByPzn(pzns, insuranceIkNr, true, disableObjects), ProResultConverter.GetProducts);
            });
        }

        public GalsavanProductPackageCollection GetPackagesById(int[] packageIds, int? insuranceIkNr, bool includeSamples)
        {
            // An empty id array returns an empty collection before any request or logging. A null
            // array throws NullReferenceException here.
            if (packageIds.Length == 0) return new GalsavanProductPackageCollection();

            return Log.Method(() =>
            {
                var packages = Request(ProClient.GetPackagesById(packageIds, insuranceIkNr, includeSamples), ProResultConverter.GetPackages);
                // When samples are excluded, RemoveSamples keeps only packages whose
                // IsSamplePackage equals false, after includeSamples=false has already been sent
                // to the service.
                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesById(int[] packageIds, int? insuranceIkNr, bool includeSamples, int pageSize)
        {
            return Log.Method(() =>
            {
                // Requests start 0 and size 0 with the count switch on, and reads only Count. This
                // raw result bypasses Request, so its status is not checked.
                var totalHitNr = ProClient.GetPackagesById(packageIds, insuranceIkNr, includeSamples, 0, 0, true).Count;

                // The page count is a ceiling division. With 120 hits and pageSize 50, (120+49)/50
                // = 3 pages at offsets 0, 50 and 100. With 0 hits there are no pages and the
                // collection is empty. pageSize must be positive, because 0 divides by zero.
                var packages = new GalsavanProductPackageCollection(
                    Enumerable.Range(0, (totalHitNr + pageSize - 1) / pageSize)
                        .SelectMany(page => Request(
                            ProClient.GetPackagesById(packageIds, insuranceIkNr, includeSamples, page * pageSize, pageSize, false),
                            ProResultConverter.GetPackages)));

                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesByPzn(string[] pzns, int? insuranceIkNr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // Single request for every PZN given, followed by the usual sample filtering.
                var packages = Request(ProClient.GetPackagesByPzn(pzns, insuranceIkNr, includeSamples), ProResultConverter.GetPackages);
                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesByPzn(string[] pzns, int? insuranceIkNr, bool includeSamples, int pageSize)
        {
            return Log.Method(() =>
            {
                // Uses the same count-then-page scheme as the paged GetPackagesById, here keyed by
                // PZN.
                var totalHitNr = ProClient.GetPackagesByPzn(pzns, insuranceIkNr, includeSamples, 0, 0, true).Count;

                var packages = new GalsavanProductPackageCollection(
                    Enumerable.Range(0, (totalHitNr + pageSize - 1) / pageSize)
                        .SelectMany(page => Request(
                            ProClient.GetPackagesByPzn(pzns, insuranceIkNr, includeSamples, page * pageSize, pageSize, false),
                            ProResultConverter.GetPackages)));

                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesByCatalogEntry(string atc, string icd, int? insuranceIkNr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // Fixed page size, so 101 hits lead to (101+49)/50 = 3 page requests of at most 50
                // packages each.
                var pageSize = 50;
                // Both atc and icd are forwarded as given, null included, to the count call and to
                // every page call.
                var totalHitNr = ProClient.GetPackagesByCatalogEntry(atc, icd, insuranceIkNr, includeSamples, 0, 0, true).Count;

                var packages = new GalsavanProductPackageCollection(
                    Enumerable.Range(0, (totalHitNr + pageSize - 1) / pageSize)
                        .SelectMany(page => Request(
                            ProClient.GetPackagesByCatalogEntry(atc, icd, insuranceIkNr, includeSamples, page * pageSize, pageSize, false),
                            ProResultConverter.GetPackages)));

                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesByMolecule(int[] moleculeOrIds, int[] moleculeAndIds, int? insuranceIkNr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // Uses the same fixed page size of 50 and the same count-then-page scheme. Both
                // molecule id arrays are forwarded unchanged.
                var pageSize = 50;
                var totalHitNr = ProClient.GetPackagesByMolecule(moleculeOrIds, moleculeAndIds, insuranceIkNr, includeSamples, 0, 0, true).Count;

                var packages = new GalsavanProductPackageCollection(
                    Enumerable.Range(0, (totalHitNr + pageSize - 1) / pageSize)
                        .SelectMany(page => Request(
                            ProClient.GetPackagesByMolecule(moleculeOrIds, moleculeAndIds, insuranceIkNr, includeSamples, page * pageSize, pageSize, false),
                            ProResultConverter.GetPackages)));

                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesPriceComparison(int priceComparisonGroupId, int? insuranceIkNr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // Single request for one price comparison group, followed by the usual sample
                // filtering.
                var packages = Request(ProClient.GetPackagesPriceComparison(priceComparisonGroupId, insuranceIkNr, includeSamples), ProResultConverter.GetPackages);
                return !includeSamples ? RemoveSamples(packages) : packages;
            });
        }

        public GalsavanProductPackageCollection GetPackagesHouseList(int businessUnitId, string bsnr, string lanr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // Name of the form "d4d_bu_" plus the id, so business unit 7 gives "d4d_bu_7".
                var houseListName = DataServiceClient.GetHouseListName(businessUnitId);

                // Asks for every hit at once through Int32.MaxValue. The raw result is used
                // without Request, so a non-zero status is not turned into an exception.
                var result = ProClient.SearchProducts(
                    search: null,
                    atc: null,
                    icd: null,
                    startIndex: 0,
                    maxResults: Int32.MaxValue,
                    filters: new[]
                    {
                        new ProFilter
                        {
                            // The filter name and value are sent verbatim and have to match the
                            // service's filter names exactly.
                            name = "Hausliste",
                            values = new[] { new ProFilterValue { name = "in Hausliste enthalten" } }
                        }
                    },
                    houseListName: houseListName,
                    includeSampleProducts: includeSamples,
                    searchInProductName: false,
                    searchInActiveComponents: false,
                    searchInCompanyName: false);

                // Chunk(500) batches the ids, so 1,234 products give requests of 500, 500 and 234
                // ids. bsnr and lanr are sent only when each is nine digits. A package is kept
                // only if its houseListNames contains this list; a null list of names counts as
                // not contained. The final lookup sends null insurance and converts each raw
                // package with ProEntityConverter.Package.
                return new GalsavanProductPackageCollection(
                    result.Products
                        .Select(product => product.id.Value)
                        .Chunk(500)
                        .SelectMany(chunk => ProClient.GetThinProductsById(chunk.ToArray(), null,
                            IsValidBsnr(bsnr) ? bsnr : null, IsValidLanr(lanr) ? lanr : null).Products)
                        .SelectMany(product => product.packages)
                        .Where(package => includeSamples || !ProValueConverter.Boolean(package.samplePackageFlag)) // Remove samples if asked for.
                        .Where(package => package.houseListNames?.Contains(houseListName) == true)
                        .Select(package => package.id.Value)
                        .Chunk(500)
                        .SelectMany(chunk => ProClient.GetPackagesById(chunk.ToArray(), null, includeSamples).Packages)
                        .Select(package => ProEntityConverter.Package(package)));
            });
        }

        public GalsavanRmPackageAlternatives GetRmPackageAlternatives(int packageId)
        {
            return Log.Method(() =>
            {
                // Single PRO request for one package id. Status 1 gives a default-constructed
                // result.
                return Request(ProClient.GetRmPackageAlternatives(packageId), ProResultConverter.GetRmPackageAlternatives);
            });
        }

        public GalsavanProductThinCollection GetThinProductsById(int[] ids, int? insuranceIkNr, string bsnr, string lanr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // If either bsnr or lanr is not exactly nine digits, both are dropped together.
                // GetArv and GetPackagesHouseList check each one separately instead.
                if (!IsValidBsnr(bsnr) || !IsValidLanr(lanr)) { bsnr = null; lanr = null; }
                var thinProducts = Request(ProClient.GetThinProductsById(ids, insuranceIkNr, bsnr, lanr), ProResultConverter.GetThinProducts);

                // This RemoveSamples overload drops sample products and also the sample packages
                // inside each remaining product.
                return !includeSamples ? RemoveSamples(thinProducts) : thinProducts;
            });
        }

        public GalsavanProductThinCollection GetThinProductsByPzn(string[] pzns, int? insuranceIkNr, string bsnr, string lanr, bool includeSamples)
        {
            return Log.Method(() =>
            {
                // Same paired bsnr and lanr validation as GetThinProductsById.
                if (!IsValidBsnr(bsnr) || !IsValidLanr(lanr)) { bsnr = null; lanr = null; }
                var thinProducts = Request(ProClient.GetThinProductsByPzn(pzns, insuranceIkNr, bsnr, lanr), ProResultConverter.GetThinProducts);

                return !includeSamples ? RemoveSamples(thinProducts) : thinProducts;
            });
        }

        public GalsavanMoleculeCollection GetMolecules(string name)
        {
            return Log.Method(() =>
            {
                // The name is forwarded verbatim, and status 1 gives an empty collection.
                return Request(ProClient.GetMolecules(name), ProResultConverter.GetMolecules);
            });
        }

        #endregion

        #region PRO: Search

        public GalsavanSearchProductsResult SearchProducts(string search, string atc, string icd,
            int startIndex, int maxResults, GalsavanFilterCollection filters, int? businessUnitId,
            bool includeSamples, bool searchInProductName, bool searchInActiveComponents, bool searchInCompanyName)
        {
            // Galsavan filters are copied into PRO filters with their names and value names only.
            // A null filter collection is sent as null, and a null businessUnitId means no
            // house-list name is sent.
            return Log.Method(() => Request(
                ProClient.SearchProducts(search, atc, icd, startIndex, maxResults,
                    filters?.Select(filter => new ProFilter
                    {
                        name = filter.Name,
                        values = (filter.Values.Select(filterValue => new ProFilterValue
                        {
                            name = filterValue.Name
                        })).ToArray()
                    }).ToArray(),
                    businessUnitId == null ? null : GetHouseListName(businessUnitId.Value),
                    includeSamples, searchInProductName, searchInActiveComponents, searchInCompanyName), ProResultConverter.SearchProducts));
        }

        #endregion

        #region PRO: Digas

        public GalsavanDigaCollection GetAllDigas()
        {
            return Log.Method(() =>
            {
                // Single request with no parameters, converted by GetDigas.
                return Request(ProClient.GetAllDigas(), ProResultConverter.GetDigas);
            });
        }

        #endregion

        #region PRO: Weldelor Accounting

        /// <summary>
        /// Gets data based on the weldelor files (e.g. wechselmodell.xml, verzeichnis.xml).
        /// </summary>
        /// <param name="weldelorContractId">A weldelor contract ID (e.g. HMV or KVRW) or null.</param>
        /// <param name="insuranceIkNr">An insurance IK number.</param>
        /// <returns>Weldelor data of a passed weldelor contract or of the lastest weldelor version.</returns>
        public GalsavanWeldelorDataResult WeldelorData(string weldelorContractId, int insuranceIkNr)
        {
            return Log.Method(() =>
            {
                // weldelorContractId may be null and is forwarded unchanged.
                return Request(ProClient.GetWeldelorData(weldelorContractId, insuranceIkNr), ProResultConverter.GetWeldelorData);
            });
        }

        public GalsavanWeldelorPackageDataResult GetWeldelorPackageData(int packageId, string weldelorContractId, int insuranceIkNr)
        {
            return Log.Method(() =>
            {
                // The single package id is wrapped in a one-element array because the PRO call
                // takes several ids.
                return Request(ProClient.GetWeldelorPackageData(new[] { packageId }, weldelorContractId, insuranceIkNr), ProResultConverter.GetWeldelorPackageData);
            });
        }

        public GalsavanWeldelorSubstitutionPackageCollection GetWeldelorSubstitutionPackages(string pzn, string weldelorContractId, int insuranceIkNr)
        {
            return Log.Method(() =>
            {
                // One PZN, the contract id and the insurance number are forwarded unchanged.
                return Request(ProClient.GetWeldelorSubstitutionPackages(pzn, weldelorContractId, insuranceIkNr), ProResultConverter.GetWeldelorSubstitutionPackages);
            });
        }

        #endregion

        #region PRO: InsuranceCompanyGroups

        public GalsavanInsuranceCompanyGroupCollection GetInsuranceCompanyGroups()
        {
            // Single parameterless request, converted by GetInsuranceCompanyGroups.
            return Log.Method(() => Request(ProClient.GetInsuranceCompanyGroups(), ProResultConverter.GetInsuranceCompanyGroups));
        }

        #endregion

        #region PRO: ARV

        public GalsavanArvCollection GetArv(int packageId, string bsnr, string lanr)
        {
            return Log.Method(() =>
            {
                // bsnr and lanr are validated independently, so a valid bsnr is still sent when
                // lanr is invalid.
                return Request(ProClient.GetArv(packageId, IsValidBsnr(bsnr) ? bsnr : null, IsValidLanr(lanr) ? lanr : null), ProResultConverter.GetArv);
            });
        }

        #endregion

        #region PRO: AMR

        public GalsavanAmrCollection GetAmr(int productId)
        {
            return Log.Method(() =>
            {
                // Single request keyed by product id, converted by GetAmr.
                return Request(ProClient.GetAmr(productId), ProResultConverter.GetAmr);
            });
        }

        #endregion

        #region PRO: Companies

        public GalsavanCompanyCollection GetCompanies(int[] productIds)
        {
            return Log.Method(() =>
            {
                // All product ids go out in one request, with no chunking.
                return Request(ProClient.GetCompanies(productIds), ProResultConverter.GetCompanies);
            });
        }

        #endregion

        #region PRO: Documents

        public GalsavanDocumentCollection GetDocuments(int documentId, string pzn,
            GalsavanDocumentType type, string medicSessionId)
        {
            return Log.Method(() =>
            {
                // Extended-information types go to the Medic client only when a session id is
                // present. Every other case goes to the PRO client, which is the only path that
                // also sends pzn. The type travels as its GetDescription2 text.
                if ((type == GalsavanDocumentType.ExtendedInformation || type == GalsavanDocumentType.ExtendedInformationOriginal) && !medicSessionId.IsNullOrEmpty())
                    return Request(
                        MedicClient.GetDocuments(medicSessionId, documentId, type.GetDescription2()),
                        ProResultConverter.GetDocuments);

                // Both paths share the ProResultConverter.GetDocuments converter. The Medic path
                // first needs status 200 and a non-null ResultObject.
                return Request(
                    ProClient.GetDocuments(documentId, pzn, type.GetDescription2()),
                    ProResultConverter.GetDocuments);
            });
        }

        #endregion

        #region PRO: House List

        public void CreateHouseList(int businessUnitId)
        {
            Log.Method(() =>
            {
                // A DataServiceException with code 70 is swallowed, so creating a list that
                // already exists counts as success. Any other code propagates.
                try { Request(ProClient.CreateHouseList(DataServiceClient.GetHouseListName(businessUnitId))); }
                catch (DataServiceException e)
                {
                    if (e.ErrorCode != 70) // Keep the solnorex duplicate name exception.
                        throw;
                }
            });
        }

        public GalsavanHouseList GetHouseListEntries(int businessUnitId)
        {
            return Log.Method(() =>
            {
                try
                {
                    // Returns the first converted house list. First() throws if the converter
                    // produces no list, for example on status 1.
                    return
                        Request(ProClient.GetHouseListEntries(DataServiceClient.GetHouseListName(businessUnitId)),
                            ProResultConverter.HouseList).First();
                }
                catch (DataServiceException e)
                {
                    // Code 70 is read per call. In CreateHouseList it marks a duplicate name;
                    // here, a missing list is returned as null rather than as an empty list.
                    if (e.ErrorCode == 70)  // 70: House List Not Found exception.
                        return null;
                    throw;
                }
            });
        }

        public void DeleteHouseList(int businessUnitId)
        {
            Log.Method(() =>
            {
                // Deleting a list that does not exist counts as success. Other errors propagate.
                try { Request(ProClient.DeleteHouseList(DataServiceClient.GetHouseListName(businessUnitId))); }
                catch (DataServiceException e)
                {
                    if (e.ErrorCode != 70) // 70: House List Not Found exception.
                        throw;
                }
            });
        }

        public void AddHouseListPackages(int businessUnitId, int[] packageIds)
        {
            Log.Method(() =>
            {
                // On code 70 the list is created and the add is repeated once. A failure in either
                // of those calls propagates with no further retry.
                try { Request(ProClient.AddHouseListPackages(DataServiceClient.GetHouseListName(businessUnitId), packageIds)); }
                catch (DataServiceException e)
                {
                    if (e.ErrorCode == 70)
                    {
                        // House list not found: create it and retry.
                        Request(ProClient.CreateHouseList(DataServiceClient.GetHouseListName(businessUnitId)));            // Create house list first.
                        // The list now exists, so the add repeats with the same name and package
                        // ids.
                        Request(ProClient.AddHouseListPackages(DataServiceClient.GetHouseListName(businessUnitId), packageIds));
                    }
                    else
                        throw;
                }
            });
        }

        public void AddHouseListPzns(int businessUnitId, string[] pzns)
        {
            Log.Method(() =>
            {
                try
                {
                    // Adds by PZN rather than package id, with the same create-and-retry handling
                    // on code 70.
                    Request(ProClient.AddHouseListPzns(DataServiceClient.GetHouseListName(businessUnitId), pzns));
                }
                catch (DataServiceException e)
                {
                    if (e.ErrorCode == 70)
                    {
                        // House list not found: create it and retry.
                        Request(ProClient.CreateHouseList(DataServiceClient.GetHouseListName(businessUnitId)));            // Create house list first.
                        // The add repeats once with the same PZNs after the list has been created.
                        Request(ProClient.AddHouseListPzns(DataServiceClient.GetHouseListName(businessUnitId), pzns));
                    }
                    else
                        throw;
                }
            });
        }

        public void DeleteHouseListPackages(int businessUnitId, int[] packageIds)
        {
            Log.Method(() =>
            {
                // A missing list is not handled here, so code 70 surfaces as a
                // DataServiceException, unlike in the add methods.
                Request(ProClient.DeleteHouseListPackages(DataServiceClient.GetHouseListName(businessUnitId), packageIds));
            });
        }

        #endregion

        #region PRO: MedPlan

        public GalsavanMedPlan DecodeMedPlan(string[] carrierSegments, out string[] invalidPzns)
        {
            // Log.Method returns a single value, so the plan and the unmatched PZNs travel as a
            // tuple and are split into the return value and the out parameter afterwards.
            var result = Log.Method(() =>
            {
                var medPlan = Request(ProClient.DecodeMedPlan(carrierSegments.AsString()), ProResultConverter.DecodeMedPlan);

                // Each PZN or active-substance entry gets the plan's print date as its recorded
                // date, is marked as printed and is marked as not historicised. EncodeEMedPlan
                // writes these fields as FirstEntryDate, PrintMedication and Historized.
                foreach (var block in medPlan.Blocks)
                foreach (var entry in block.Entries)
                    if (entry.Type == GalsavanMedPlanBlockEntryType.Pzn ||
                        entry.Type == GalsavanMedPlanBlockEntryType.ActiveSubstance)
                    {
                        entry.EmpRecordedDate = medPlan.Identification.PrintDate;
                        entry.EmpBmpIndicator = true;
                        entry.EmpHistoricized = false;
                    }

                var entries = medPlan.Blocks.SelectMany(block => block.Entries).ToArray();
                // Both Pzn and DrugName are candidates, and the matching below accepts either
                // field. Only 7- or 8-digit strings qualify: "01234567" does, while "1234" and
                // "0123456A" do not.
                var pzns = entries.SelectMany(entry => new[] { entry.Pzn, entry.DrugName })
                    .Where(pzn => (pzn?.Length == 7 || pzn?.Length == 8) && GalsavanFramework.Validate.OnlyDigits(pzn)).ToArray();

                // Stays empty when there are no candidate PZNs, so the invalidPzns output is never
                // null.
                var unmatchedPzns = new string[0];

                if (pzns.Any())
                {
                    // One request for all candidates, with null insurance and samples included, so
                    // sample packages can match too.
                    var productPackages = Request(ProClient.GetPackagesByPzn(pzns, null, true)).Packages;
                    foreach (var package in productPackages)
                    {
                        // Every matching entry gets the package PZN in Pzn and the package name in
                        // DrugName. IsChecked is set as a temporary marker.
                        foreach (var entry in entries.Where(e => e.Pzn == package.PZN || e.DrugName == package.PZN))
                        {
                            entry.Pzn = package.PZN;
                            entry.DrugName = package.NAME;
                            entry.IsChecked = true;
                        }
                    }

                    // Unchecked entries whose Pzn or DrugName is a candidate are reported, with
                    // Pzn preferred. An entry with an empty Pzn and DrugName "01234567" that
                    // matched no package reports "01234567".
                    unmatchedPzns = entries.Where(entry => !entry.IsChecked)
                        .Where(entry => pzns.Contains(entry.Pzn) || pzns.Contains(entry.DrugName))
                        .Select(entry => pzns.Contains(entry.Pzn) ? entry.Pzn : entry.DrugName).ToArray();

                    if (unmatchedPzns.Any())    // Will be invalid PZNs or from archived packages.
                    {
                        // Try to find archived packages.
                        var archivedProducts = Request(ProClient.GetArchivedProductsByPzn(unmatchedPzns)).Products;
                        foreach (var product in archivedProducts)
                        {
                            var package = product.packages.FirstOrDefault();
                            foreach (var entry in entries.Where(e => e.DrugName == package.pzn))
                            {
                                entry.ArchivedPzn = package.pzn;
                                entry.DrugName = package.name;
                            }
                        }
                    }

                    // IsChecked is reset on every entry once matching is done, so the marker does
                    // not reach the caller.
                    entries.ForEach(entry => entry.IsChecked = false);
                }

                return Tuple.Create(medPlan, unmatchedPzns);
            });
            invalidPzns = result.Item2;
            return result.Item1;
        }

        public GalsavanMedPlan DecodeEMedPlan(string[] carrierSegments, out string[] invalidPzns)
        {
            var result = Log.Method(() =>
            {
                // Uses the eMedPlan decoder and converter. Unlike DecodeMedPlan, it does not stamp
                // the Emp fields on the entries.
                var medPlan = Request(ProClient.DecodeEMedPlan(carrierSegments.AsString()), ProResultConverter.DecodeEMedPlan);

                var entries = medPlan.Blocks.SelectMany(block => block.Entries).ToArray();
                // Same 7- or 8-digit candidate rule over Pzn and DrugName as in DecodeMedPlan.
                var pzns = entries.SelectMany(entry => new[] { entry.Pzn, entry.DrugName })
                    .Where(pzn => (pzn?.Length == 7 || pzn?.Length == 8) && GalsavanFramework.Validate.OnlyDigits(pzn)).ToArray();

                var unmatchedPzns = new string[0];
                if (pzns.Any())
                {
                    // One request for all candidate PZNs, with null insurance and samples
                    // included.
                    var productPackages = Request(ProClient.GetPackagesByPzn(pzns, null, true)).Packages;
                    foreach (var package in productPackages)
                    {
                        foreach (var entry in entries.Where(e => e.Pzn == package.PZN || e.DrugName == package.PZN))
                        {
                            // The three updates run while Init is true, and Init ends false on
                            // every matched entry.
                            entry.Init = true;
                            entry.Pzn = package.PZN;
                            entry.DrugName = package.NAME;
                            entry.IsChecked = true;
                            entry.Init = false;
                        }
                    }

                    // Same reporting rule as DecodeMedPlan: unchecked candidate entries, with Pzn
                    // preferred over DrugName.
                    unmatchedPzns = entries.Where(entry => !entry.IsChecked)
                        .Where(entry => pzns.Contains(entry.Pzn) || pzns.Contains(entry.DrugName))
                        .Select(entry => pzns.Contains(entry.Pzn) ? entry.Pzn : entry.DrugName).ToArray();

                    if (unmatchedPzns.Any())    // Will be invalid PZNs or from archived packages.
                    {
                        // Try to find archived packages.
                        var archivedProducts = Request(ProClient.GetArchivedProductsByPzn(unmatchedPzns)).Products;
                        foreach (var product in archivedProducts)
                        {
                            var package = product.packages.FirstOrDefault();
                            foreach (var entry in entries.Where(e => e.DrugName == package.pzn))
                            {
                                entry.ArchivedPzn = package.pzn;
                                entry.DrugName = package.name;
                            }
                        }
                    }

                    // Clears the temporary marker on all entries before returning.
                    entries.ForEach(entry => entry.IsChecked = false);
                }

                return Tuple.Create(medPlan, unmatchedPzns);
            });
            invalidPzns = result.Item2;
            return result.Item1;
        }

        public string[] EncodeMedPlan(GalsavanMedPlan medPlan)
        {
            return Log.Method(() =>
            {
                // Records entries whose Pzn matched a current package. Only membership is read
                // later, never the stored value.
                var pznLookup = new Dictionary<GalsavanMedPlanBlockEntry, string>();

                var entries = medPlan.Blocks.SelectMany(block => block.Entries).ToArray();
                // Only Pzn is checked here; the decoders also consider DrugName.
                var pzns = entries.Select(entry => entry.Pzn)
                    .Where(pzn => (pzn?.Length == 7 || pzn?.Length == 8) && GalsavanFramework.Validate.OnlyDigits(pzn))
                    .ToArray();

                if (pzns.Any())
                {
                    // Entries whose PZN returns no package stay out of the lookup and are encoded
                    // by name.
                    var productPackages = Request(ProClient.GetPackagesByPzn(pzns, null, true)).Packages;
                    foreach (var package in productPackages)
                    {
                        foreach (var entry in entries.Where(e => e.Pzn == package.PZN))
                            pznLookup[entry] = package.PZN;
                    }
                }

                // A confirmed entry is sent with Pzn set and with ActiveSubstanceName, DrugName
                // and PharmFormCode null. An unconfirmed entry is sent with Pzn null, so an
                // eight-digit PZN unknown to the service is dropped and only the name data goes
                // out. Pregnancy and lactation become 1 or null, never 0, and free-text fields
                // pass through EscapeTilde.
                var medicationPlan = new ProMedicationPlan
                {
                    IDENTIFICATION = new ProIdentification
                    {
                        IDENTIFICATIONNAME = medPlan.Identification.IdentificationName,
                        LANGUAGECODE = medPlan.Identification.LanguageCode,
                        PRINTINGDATE = ProValueConverter.Back.DateTimeToInt64(medPlan.Identification.PrintDate),
                        VERSION = medPlan.Identification.Version
                    },
                    AUTHOR = new ProAssignedAuthor
                    {
                        NAME = medPlan.Author.Name,
                        EMAIL = medPlan.Author.Email,
                        PHONE = medPlan.Author.Phone,
                        STREET = medPlan.Author.Street,
                        ZIP = medPlan.Author.ZipCode,
                        CITY = medPlan.Author.City,
                        LANR = medPlan.Author.Lanr,
                        PHARMACYIDF = medPlan.Author.PharmacyIdf,
                        CLINICIK = medPlan.Author.ClinicIK
                    },
                    PATIENT = new ProPatient
                    {
                        PATIENTID = medPlan.Patient.InsuranceID,
                        FIRSTNAME = medPlan.Patient.FirstName,
                        LASTNAME = medPlan.Patient.LastName,
                        TITLE = medPlan.Patient.Title,
                        PREFIX = medPlan.Patient.PrefixWord,
                        NAMEAFFIX = medPlan.Patient.NameSuffix,
                        BIRTHDATE = ProValueConverter.Back.PartialDateToString(medPlan.Patient.Birthday),
                        PARAMETERS = new ProPatientParameters
                        {
                            GENDER = medPlan.Patient.Gender.GetDescription2(),
                            WEIGHT = medPlan.Patient.Weight,
                            HEIGHT = medPlan.Patient.Height,
                            CREATININE = medPlan.Patient.Creatinine,
                            PREGNANCY = medPlan.Patient.Pregnant ? 1 : (int?)null,
                            LACTATION = medPlan.Patient.BreastFeeding ? 1 : (int?)null,
                            ALLERGY = medPlan.Patient.Allergies,
                            PARAMETER1 = medPlan.Patient.Parameter1,
                            PARAMETER2 = medPlan.Patient.Parameter2,
                            PARAMETER3 = medPlan.Patient.Parameter3
                        }
                    },
                    CARRIERBLOCKS = medPlan.Blocks?.Select(block => new ProCarrierBlock
                    {
                        PAGECOUNT = block.PageCount,
                        PAGENUMBER = block.Page,
                        MEDICATIONENTRIES = block.Entries?.Select(entry => new ProMedicationEntry
                        {
                            ACTIVESUBSTANCENAME = pznLookup.ContainsKey(entry) ? null : ProValueConverter.EscapeTilde(entry.ActiveSubstanceName),
                            DOSAGESCHEDULE = ProValueConverter.Back.DosageToString(entry.Dosage),
                            DOSEQUANTITY = entry.DosageQuantity,
                            DOSEQUANTITYCODE = entry.DosageQuantityCode,
                            DRUGNAME = pznLookup.ContainsKey(entry) ? null : entry.DrugName,
                            PZN = pznLookup.ContainsKey(entry) ? entry.Pzn : null,
                            ENTRYTYPE = entry.Type.GetDescription2(),
                            FREETEXT = ProValueConverter.EscapeTilde(entry.FreeText),
                            OBSERVATION = ProValueConverter.EscapeTilde(entry.Observation),
                            PHARMFORM = entry.PharmForm,
                            PHARMFORMCODE = pznLookup.ContainsKey(entry) ? null : entry.PharmFormCode,
                            REFERENCE = ProValueConverter.EscapeTilde(entry.Reference),
                            STRENGTH = ProValueConverter.EscapeTilde(entry.Strength),
                            SUBHEADING = entry.Header,
                            SUBHEADINGCODE = entry.HeaderCode,
                            BINDTEXT = entry.AdditionalText
                        }).ToArray()
                    }).ToArray()
                };

                // Converts the encoded result into the string array returned to the caller.
                return Request(ProClient.EncodeMedPlan(medicationPlan), ProResultConverter.EncodeMedPlan);
            });
        }

        public ProEmpMedicationPlanResultAdapter EncodeEMedPlan(GalsavanMedPlan medPlan)
        {
            return Log.Method(() =>
            {
                // Same confirmed-PZN lookup as EncodeMedPlan, used to choose between PZN-only and
                // name-based entries.
                var pznLookup = new Dictionary<GalsavanMedPlanBlockEntry, string>();

                var entries = medPlan.Blocks.SelectMany(block => block.Entries).ToArray();
                var pzns = entries.Select(entry => entry.Pzn)
                    .Where(pzn => (pzn?.Length == 7 || pzn?.Length == 8) && GalsavanFramework.Validate.OnlyDigits(pzn))
                    .ToArray();

                if (pzns.Any())
                {
                    // One request with null insurance and samples included. Only exact Pzn matches
                    // count.
                    var productPackages = Request(ProClient.GetPackagesByPzn(pzns, null, true)).Packages;
                    foreach (var package in productPackages)
                    {
                        foreach (var entry in entries.Where(e => e.Pzn == package.PZN))
                            pznLookup[entry] = package.PZN;
                    }
                }

                // Nullable flags become "true" or "false" through ToString().ToLower(), or stay
                // null. Nullable dates become yyyy-MM-dd strings or null. Height is sent as text
                // here, and the PZN-or-name rule is the same as in EncodeMedPlan.
                var medicationPlan = new ProEmpMedicationPlan
                {
                    Identification = new ProEmpIdentification
                    {
                        IdentificationName = medPlan.Identification.IdentificationName,
                        LanguageCode = medPlan.Identification.LanguageCode,
                        PrintingDate = ProValueConverter.Back.DateTimeToInt64(medPlan.Identification.PrintDate),
                        Version = medPlan.Identification.Version,
                        EmpComment = medPlan.Identification.EmpHigherLevelLECommentary
                    },
                    Author = new ProEmpAssignedAuthor
                    {
                        Name = medPlan.Author.Name,
                        Email = medPlan.Author.Email,
                        Phone = medPlan.Author.Phone,
                        Street = medPlan.Author.Street,
                        Zip = medPlan.Author.ZipCode,
                        City = medPlan.Author.City,
                        Lanr = medPlan.Author.Lanr,
                        PharmacyIdf = medPlan.Author.PharmacyIdf,
                        ClinicIk = medPlan.Author.ClinicIK
                    },
                    Patient = new ProEmpPatient
                    {
                        PatientId = medPlan.Patient.InsuranceID,
                        FirstName = medPlan.Patient.FirstName,
                        LastName = medPlan.Patient.LastName,
                        Title = medPlan.Patient.Title,
                        Prefix = medPlan.Patient.PrefixWord,
                        NameAffix = medPlan.Patient.NameSuffix,
                        Birthdate = ProValueConverter.Back.PartialDateToString(medPlan.Patient.Birthday),
                        PrintGender = medPlan.Patient.EmpPrintIndicatorGender?.ToString().ToLower(),
                        Parameters = new ProEmpPatientParameters
                        {
                            Gender = medPlan.Patient.Gender.GetDescription2(),
                            Weight = medPlan.Patient.Weight,
                            Height = medPlan.Patient.Height?.ToString(),
                            Creatinine = medPlan.Patient.Creatinine,
                            Pregnancy = medPlan.Patient.Pregnant ? 1 : (int?)null,
                            Lactation = medPlan.Patient.BreastFeeding ? 1 : (int?)null,
                            Allergy = medPlan.Patient.Allergies,
                            Parameter1 = medPlan.Patient.Parameter1,
                            Parameter2 = medPlan.Patient.Parameter2,
                            Parameter3 = medPlan.Patient.Parameter3,
                            PrintAllergies = medPlan.Patient.EmpAllergiesAndIntolerancesIndicator?.ToString().ToLower(),
                            PrintPregnancy = medPlan.Patient.EmpPregnancyIndicator?.ToString().ToLower(),
                            PrintBreastfeeding = medPlan.Patient.EmpBreastfeedingIndicator?.ToString().ToLower(),
                            PrintWeight = medPlan.Patient.EmpWeightIndicator?.ToString().ToLower(),
                            PrintHeight = medPlan.Patient.EmpHeightIndicator?.ToString().ToLower(),
                            DateCreatinineValue = medPlan.Patient.EmpCreatinineValueEntryDate?.ToString("yyyy-MM-dd"),
                            PrintCreatinineValue = medPlan.Patient.EmpCreatinineValuePressureIndicator?.ToString().ToLower(),
                            PrintFreetext = medPlan.Patient.EmpParameterFreeTextPrintIndicator?.ToString().ToLower(),
                            DateOfDelivery = medPlan.Patient.EmpDeliveryDate?.ToString("yyyy-MM-dd"),
                        }
                    },
                    Carrierblocks = medPlan.Blocks?.Select(block => new ProEmpCarrierBlock
                    {
                        PageCount = block.PageCount,
                        PageNumber = block.Page,
                        MedicationEntries = block.Entries?.Select(entry => new ProEmpMedicationEntry
                        {
                            ActiveSubstanceName = pznLookup.ContainsKey(entry) ? null : ProValueConverter.EscapeTilde(entry.ActiveSubstanceName),
                            DosageSchedule = ProValueConverter.Back.DosageToString(entry.Dosage),
                            DoseQuantity = entry.DosageQuantity,
                            DoseQuantityCode = entry.DosageQuantityCode,
                            DrugName = pznLookup.ContainsKey(entry) ? null : entry.DrugName,
                            Pzn = pznLookup.ContainsKey(entry) ? entry.Pzn : null,
                            EntryType = entry.Type.GetDescription2(),
                            FreeText = ProValueConverter.EscapeTilde(entry.FreeText),
                            Observation = ProValueConverter.EscapeTilde(entry.Observation),
                            Pharmform = entry.PharmForm,
                            PharmformCode = pznLookup.ContainsKey(entry) ? null : entry.PharmFormCode,
                            Reference = ProValueConverter.EscapeTilde(entry.Reference),
                            Strength = ProValueConverter.EscapeTilde(entry.Strength),
                            SubHeading = entry.Header,
                            SubHeadingCode = entry.HeaderCode,
                            BindText = entry.AdditionalText,
                            FirstEntryDate = entry.EmpRecordedDate?.ToString("yyyy-MM-dd"),
                            LastChangeDate = entry.EmpLastChangeDate?.ToString("yyyy-MM-dd"),
                            EndOfMedicationDate = entry.EmpEndDate?.ToString("yyyy-MM-dd"),
                            Comment = entry.EmpComment,
                            Historized = entry.EmpHistoricized?.ToString().ToLower(),
                            PermanentMedication = entry.EmpPermanentMedicationIndicator?.ToString().ToLower(),
                            PrintMedication = entry.EmpBmpIndicator?.ToString().ToLower(),
                            PznCodeSystem = entry.EmpPznCodeSystem
                        }).ToArray()
                    }).ToArray()
                };

                // The encoded eMedPlan result is returned through the EncodeEMedPlan converter as
                // an adapter object.
                return Request(ProClient.EncodeEMedPlan(medicationPlan), ProResultConverter.EncodeEMedPlan);
            });
        }

        #endregion

        #region PRO: Changelog

        public GalsavanHouseListChangeLogCollection GetHouselistChangeLog(int businessUnitId)
        {
            return Log.Method(() =>
            {
                // Holds the PZNs currently in the house list. Only rows for these PZNs are kept
                // from each CSV file.
                string[] houseList;
                try
                {
                    // Reads the raw PZNs of the first house list returned. Code 70 ends in an
                    // empty change-log collection, and other errors propagate.
                    houseList = Request(ProClient.GetHouseListEntries(DataServiceClient.GetHouseListName(businessUnitId)))
                        .HouseLists.First().ENTRIES.Select(entry => entry.PZN).ToArray();
                }
                catch (DataServiceException e)
                {
                    if (e.ErrorCode == 70)  // 70: House List Not Found exception.
                        return new GalsavanHouseListChangeLogCollection();
                    throw;
                }

                // Downloads one CSV file per change log, split on ';' with true as the third
                // argument. The columns are positional: 0 PZN, 1 name, 2 changed property, 3 old
                // value, 4 new value. dateCreated is parsed in the YmdHms format.
                return new GalsavanHouseListChangeLogCollection(

                    Request(ProClient.GetHouselistChangeLogs()).ChangeLogs.Select(changeLog => new GalsavanHouseListChangeLog

                    {
                        Date = ProValueConverter.DateTime(changeLog.dateCreated, ProValueConverter.DateTimeFormat.YmdHms).Value,
                        Entries = new GalsavanHouseListChangeLogEntryCollection(
                            CsvFile.FromBinary(ProClient.GetBinary("HOUSELISTCHANGELOGCSV", changeLog.id.ToString()), ";", true)
                                .Rows.Where(row => houseList.Contains(row[0].Value)) // Keep those entries that are currently in the house list.
                                .Select(row =>
                                {
                                    var change = new GalsavanHouseListChangeLogEntry
                                    {
                                        Pzn = row[0].Value,
                                        Name = row[1].Value,
                                        ChangedProperty = row[2].Value,
                                        OldValue = row[3].Value,
                                        NewValue = row[4].Value
                                    };

                                    // Replaces sales status codes with their enum description.
                                    // Null or Unknown results keep the raw text.
                                    if (change.ChangedProperty == "Vertriebsstatus")
                                    {
                                        var oldStatus = ProEnumConverter.SalesStatus(change.OldValue);
                                        if (oldStatus != null && oldStatus != GalsavanSalesStatus.Unknown)
                                            change.OldValue = oldStatus.Value.GetDescription();

                                        var newStatus = ProEnumConverter.SalesStatus(change.NewValue);
                                        if (newStatus != null && newStatus != GalsavanSalesStatus.Unknown)
                                            change.NewValue = newStatus.Value.GetDescription();
                                    }
                                    else if (change.ChangedProperty == "Preis")
                                    {
                                        // Prices are integer cents. "1299" becomes 12.99 and then
                                        // "12,99 €" with a comma as decimal separator. Text that
                                        // is not an integer is left unchanged.
                                        var oldValue = change.OldValue.ToInt32OrNull();
                                        if (oldValue != null)
                                            change.OldValue = ((decimal)oldValue.Value / 100).ToStringInvariant().Replace('.', ',') + " €";

                                        var newValue = change.NewValue.ToInt32OrNull();
                                        if (newValue != null)
                                            change.NewValue = ((decimal)newValue.Value / 100).ToStringInvariant().Replace('.', ',') + " €";
                                    }

                                    return change;
                                }))
                    }).ToArray());
            });
        }

        #endregion

        #region PRO: Binaries

        public byte[] GetBinary(string binaryTypeCode, string binaryCode)
        {
            return Log.Method(() =>
            {
                // Returns the raw bytes from the PRO client, with no status handling.
                return ProClient.GetBinary(binaryTypeCode, binaryCode);
            });
        }

        public byte[] GetMedPlanBinary(string[] carrierSegments)
        {
            return Log.Method(() =>
            {
                // The segments are joined with AsString before sending, and the bytes come back
                // unchanged.
                return ProClient.GetMedPlanBinary(carrierSegments.AsString());
            });
        }

        #endregion

        #region Autocomplete

        public string[] GetProductSearchAutoComplete()
        {
            return Log.Method(() =>
            {
                // Searches for a single space with no result cap and all three search-in flags on.
                // Product names are split into words and normalised, and the distinct words that
                // pass IsAutoCompleteName are returned by descending frequency, then
                // alphabetically. A word seen 3 times comes before one seen twice.
                return Request(ProClient.SearchProducts(" ", null, null, 0, Int32.MaxValue, null, null, false, true, true, true))
                    .Products.SelectMany(product => SearchableWords(product.name)).Select(name => AutoCompleteFormat(name))
                    .GroupBy(name => name).Select(group => new { Name = group.First(), Count = group.Count() })
                    .Where(group => IsAutoCompleteName(group.Name))
                    .OrderByDescending(group => group.Count).ThenBy(group => group.Name).Select(group => group.Name).ToArray();
            });
        }

        public string[] GetAtcSearchAutoComplete()
        {
            return Log.Method(() =>
            {
                // Wrapped in Log.Method here because the shared helper is not.
                return GetCatalogSearchAutoComplete("ATC");
            });
        }

        public string[] GetIcdSearchAutoComplete()
        {
            return Log.Method(() =>
            {
                // Same helper as the ATC list, fed from the ICD10 catalog.
                return GetCatalogSearchAutoComplete("ICD10");
            });
        }

        private string[] GetCatalogSearchAutoComplete(string catalog)
        {
            // Splits catalog names on spaces, commas, slashes and parentheses, trims dots, dashes
            // and colons, lower-cases the pieces and keeps those longer than two characters
            // without %, < or >. "Diabetes mellitus, Typ 2" yields "diabetes", "mellitus" and
            // "typ"; "2" and the empty pieces are dropped.
            return Request(ProClient.GetCatalogEntries(catalog, false)).Entries.SelectMany(entry => entry.NAME.Split(' ', ',', '/', '(', ')')).Select(name => name.Trim('.', '-', ':').ToLower())
                .GroupBy(name => name).Select(group => new { Name = group.First(), Count = group.Count() })
                .Where(group => group.Name.Length > 2 && group.Name.IndexOfAny(new[] { '%', '<', '>' }) == -1)
                .OrderByDescending(group => group.Count).ThenBy(group => group.Name).Select(group => group.Name).Distinct().ToArray();
        }

        private static string[] SearchableWords(string name)
        {
            // Splits on spaces and dots and drops empty pieces, so "Alpha 500 mg.Tabl" gives
            // "Alpha", "500", "mg" and "Tabl".
            return name.Split(new[] { ' ', '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string AutoCompleteFormat(string name)
        {
            // HTML-decodes first, so "&amp;" becomes "&". It then hands ® and © to ReplaceMultiple
            // with null as the replacement, trims . , - and + from both ends, and lower-cases the
            // result.
            return GalsavanFramework.Extensions.StringExtensions.ReplaceMultiple(HttpUtility.HtmlDecode(name), null, new[] { "®", "©" })
                .Trim('.', ',', '-', '+').ToLower();
        }

        private static bool IsAutoCompleteName(string name)
        {
            // Keeps words of at least four characters made only of letters, digits and hyphens
            // that do not start with a digit. "ibu-400" passes; "400mg" and "abc" fail.
            return name.Length > 3
                && name.All(c => GalsavanFramework.Extensions.CharExtensions.IsLetter(c) || GalsavanFramework.Extensions.CharExtensions.IsDigit(c) || c == '-')
                && !GalsavanFramework.Extensions.CharExtensions.IsDigit(name[0]);
        }

        #endregion

        #region Medic

        public bool IsMedicAvailable()
        {
            // Reads the Medic client's own availability flag without making any request.
            return MedicClient.IsClientAvailable;
        }

        public string GetMedicSessionId(string currentSessionId, string autoLoginKey)
        {
            return Log.Method(() =>
            {
                // The session is checked on every call, even when the Medic client is unavailable
                // or currentSessionId is blank.
                var currentMedicSessionStatusCode = CheckMedicSessionOnly(currentSessionId);

                if (MedicClient.IsClientAvailable)
                {
                    // Only status 1 counts as a live session. Otherwise it logs in with
                    // autoLoginKey and turns an empty or whitespace id into null.
                    if (currentSessionId.IsNullOrWhiteSpace() || currentMedicSessionStatusCode != 1)
                    {
                        var loggedInSessionId = MedicClient.Login(autoLoginKey);
                        return loggedInSessionId?.ToNullIfEmptyOrWhiteSpace();
                    }

                    return currentSessionId;
                }

                return currentSessionId;
            });
        }

        /// <summary>
        /// Checks MEDIC SessionId without auto login.
        /// </summary>
        public int CheckMedicSessionOnly(string sessionId)
        {
            // Returns the check's ResultObject as it is, without Log.Method. GetMedicSessionId
            // treats only 1 as valid.
            return MedicClient.CheckSessionId(sessionId).ResultObject;
        }

        public GalsavanInteraction[] GetInteractions(string medicSessionId, int[] productIds, GalsavanInteractionSeverity minimumSeverity)
        {
            return Log.Method(() =>
            {
                var medicResult = MedicClient.GetInteractions(medicSessionId, productIds);
                // Only messages naming exactly two medicines become interactions. Product ids come
                // from ToInt32OrDefault, and class names are cut around "<>" and "<br", so "A <>
                // B<br>..." gives "A" and "B". Ids up to minimumSeverity are kept and sorted
                // ascending, so lower ids are treated as more severe. A null DrugSafety gives an
                // empty array.
                if (medicResult.Status.Code == 200)
                    return (medicResult.ResultObjectInner.DrugSafety
                        ?.Messages.Where(message => message.Data.Interaction.Medicine?.Length == 2)
                        .Select(message => new GalsavanInteraction
                        {
                            ProductId1 = message.Data.Interaction.Medicine[0].Code.Code.ToInt32OrDefault(),
                            ProductId2 = message.Data.Interaction.Medicine[1].Code.Code.ToInt32OrDefault(),
                            SeverityId = (GalsavanInteractionSeverity)message.Severity.Level.Id,
                            Severity = message.Severity.Level.Name,
                            Precaution = message.Data.Interaction.Precaution,
                            Notes = message.Data.Interaction.Notes,
                            Reference = message.Reference.Source.Name,
                            ClassName1 = message.Description.SubstringUntil("<>").Trim(),
                            ClassName2 = message.Description.SubstringFrom("<>").SubstringUntil("<br").Trim()
                        }).Where(interaction => interaction.SeverityId <= minimumSeverity)
                        .OrderBy(interaction => interaction.SeverityId).ToArray()) ?? new GalsavanInteraction[0];
                // Status 204 is logged as an error but returns an empty array. Any other status
                // throws with the Medic status text.
                if (medicResult.Status.Code == 204)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.UnknownModule, LogEntryType.Normal, "Medic StatusCode 204(No Content)");
                    return new GalsavanInteraction[0];
                }
                throw new DataServiceException(medicResult.Status.Code, medicResult.Status.Text);
            });
        }

        public VigieA GetVigieA(string medicSessionId, string pzn)
        {
            return Log.Method(() =>
            {
                // Returns the Medic result unchanged, with no status check.
                return MedicClient.GetVigieA(medicSessionId, pzn);
            });
        }

        public int GetRedHandLetterMaxCount(string medicSessionId)
        {
            return Log.Method(() =>
            {
                var medicResult = MedicClient.GetRedHandLettersMaxCount(medicSessionId);
                // Only status 200 yields the count. Anything else throws a DataServiceException
                // with the Medic code and text.
                if (medicResult.Status.Code == 200)
                    return medicResult.ResultObject.Count;
                throw new DataServiceException(medicResult.Status.Code, medicResult.Status.Text);
            });
        }

        public RedHandLettersPackage GetRedHandLettersByPage(string medicSessionId, int page, int pageSize)
        {
            return Log.Method(() =>
            {
                var medicResult = MedicClient.GetRedHandLetters(medicSessionId, page, pageSize);
                // page and pageSize are forwarded unchanged. Only status 200 returns the package.
                if (medicResult.Status.Code == 200)
                    return medicResult.ResultObject;
                throw new DataServiceException(medicResult.Status.Code, medicResult.Status.Text);
            });
        }

        public Blob GetRedHandLetterPdf(string medicSessionId, Guid documentId, string filename)
        {
            return Log.Method(() =>
            {
                // Pairs the PDF bytes with the caller's file name. No status is checked here.
                return new Blob(filename, MedicClient.GetRedHandLetterPdf(medicSessionId, documentId));
            });
        }

        #endregion

        #region Utility Methods

        public GalsavanCatalogEntryCollection GetCatalogEntries(string catalog, bool cache)
        {
            return Log.Method(() =>
            {
                // General form of GetAtcCatalog and GetIcdCatalog for any catalog code. Status 1
                // gives an empty collection.
                return Request(ProClient.GetCatalogEntries(catalog, false), ProResultConverter.GetCatalog);
            });
        }

        /// <summary>
        /// Every house-list method derives its name here, so 42 gives "d4d_bu_42". Changing the
        /// format would stop existing lists from being found.
        /// </summary>
        public static string GetHouseListName(int businessUnitId) { return "d4d_bu_" + businessUnitId; }

        private static GalsavanProductThinCollection RemoveSamples(GalsavanProductThinCollection products)
        {
            // Keeps products whose IsSampleProduct equals false. The sequence is lazy, so Count()
            // and the constructor each enumerate it.
            var removedEnum = products.Where(product => product.IsSampleProduct == false);
            var result = new GalsavanProductThinCollection(removedEnum, removedEnum.Count());
            // Replaces the Packages of each kept product object with its filtered package
            // collection.
            result.ForEach(product => product.Packages = RemoveSamples(product.Packages));
            return result;
        }

        private static GalsavanProductPackageCollection RemoveSamples(GalsavanProductPackageCollection packages)
        {
            // Keeps packages whose IsSamplePackage equals false, in a new collection.
            return new GalsavanProductPackageCollection(packages.Where(package => package.IsSamplePackage == false));
        }

        private static GalsavanProductPackageThinCollection RemoveSamples(GalsavanProductPackageThinCollection packages)
        {
            // Thin-package counterpart, used on the Packages of each thin product.
            return new GalsavanProductPackageThinCollection(packages.Where(package => package.IsSamplePackage == false));
        }

        /// <summary>
        /// A BSNR is valid only as exactly nine digits; null fails. Callers replace an invalid
        /// value with null instead of rejecting the request.
        /// </summary>
        private static bool IsValidBsnr(string bsnr) { return bsnr?.Length == 9 && GalsavanFramework.Validate.OnlyDigits(bsnr); }

        /// <summary>
        /// Same nine-digit rule for LANR.
        /// </summary>
        private static bool IsValidLanr(string lanr) { return lanr?.Length == 9 && GalsavanFramework.Validate.OnlyDigits(lanr); }

        /// <summary>
        /// Status handling without conversion. On status 1 it returns a fresh instance of the raw
        /// result type itself.
        /// </summary>
        private T Request<T>(T result) where T : ProResult { return Request(result, r => r); }

        private TResult Request<TPro, TResult>(TPro result, Func<TPro, TResult> convert) where TPro : ProResult
        {
            // Status 0 is the only code that runs the convert delegate.
            if (result.Status.Code == 0)
                return convert(result); // ok

            // Returns a new TResult without calling convert. TResult needs a public parameterless
            // constructor, otherwise Activator throws MissingMethodException.
            if (result.Status.Code == 1)
                return Activator.CreateInstance<TResult>(); // no results

            // Every other code is logged and thrown with its code and message. The house-list
            // methods check these codes, such as 70.
            Log.Write(LogEntrySeverity.Error, LogEntrySource.UnknownModule, LogEntryType.Normal, "Pharmindex Pro Error. Code: " + result.Status.Code + ", Message: " + result.Status.Message);
            throw new DataServiceException(result.Status.Code, result.Status.Message);
        }

        private TResult Request<TPro, TResult>(MedicResult<TPro> result, Func<TPro, TResult> convert) where TPro : ProResult
        {
            // The Medic wrapper needs status 200 and a non-null ResultObject. The inner PRO status
            // then goes through the PRO rule, so an inner status 1 still gives an empty result.
            if (result.Status.Code == 200 && result.ResultObject != null)
                return Request(result.ResultObject, convert);

            // Any other case is logged with the Medic code and thrown with the Medic status text.
            Log.Write(LogEntrySeverity.Error, LogEntrySource.UnknownModule, LogEntryType.Normal, "Medic Error. Medic Code: " + result.Status.Code);
            throw new DataServiceException(result.Status.Code, result.Status.Text);
        }

        #endregion
    }
}
