/*
 * Builds requests for a pharmindexv2 REST service. Each public method pairs one resource name with
 * an anonymous parameter object. The private Request<T> chain serializes that object to JSON and
 * fills the URL template with the resource, license key and license user. For GET the JSON becomes
 * the last path segment, and for POST it becomes the body. The typed result gets its ResponseTime
 * set, and calls flagged as cached go through the ICacheProvider first. Methods that return
 * strings or byte arrays call the base Request directly with their own paths, so they are neither
 * timed nor cached.
 */
using System.Linq;
using ValbeRia.Cache;
using ValbeRia;
using DalteRen.Pro.Entities;
using DalteRen.Pro.Results;
using GalsavanFramework.Extensions;
using ValbeRia.Json;
using ValbeRia.Rest;

namespace DalteRen.Pro
{
    /// <summary>
    /// An instance keeps its license pair and cache provider for its whole lifetime, and its calls
    /// change no instance state. The one shared value is the static ProServiceName, which a
    /// constructor writes.
    /// </summary>
    internal sealed class ProClient : RestClientBase
    {
        /// <summary>
        /// Sentinel that Request&lt;T&gt; compares by reference. Passing this exact object selects
        /// the short template rest/pharmindexv2/{resource}, with no license or request segments.
        /// Any other object, even an empty one, gets the full template.
        /// </summary>
        private static readonly object SimpleRequest = new object();

        /// <summary>
        /// The license pair fills the {license_key} and {license_user} segments of every typed
        /// request and of the two raw string calls. The binary calls send it as licensekey and
        /// username parameters instead.
        /// </summary>
        private readonly string LicenseUser;
        private readonly string LicenseKey;

        /// <summary>
        /// Consulted only when Request&lt;T&gt; runs with cached true. The request object itself is
        /// the key, and the result type T is given as the generic argument.
        /// </summary>
        private readonly ICacheProvider CacheProvider;

        /// <summary>
        /// Every request path below begins with rest/pharmindexv2. The base URL is stripped of
        /// trailing slashes, passed to TrimEndString with that same segment, and then given a
        /// trailing slash before the base class receives it. A null baseUrl stays null through the
        /// ?. chain.
        /// </summary>
        public ProClient(string baseUrl, string licenseUser, string licenseKey, ICacheProvider cacheProvider) : base(
            baseUrl?.TrimEnd('/').TrimEndString("rest/pharmindexv2", true, true).EnsureEndsWith("/"))
        {
            LicenseUser = licenseUser;
            LicenseKey = licenseKey;
            CacheProvider = cacheProvider;

            // Only the resource parameter is listed. The license key, license user and request
            // JSON parameters are not among the names handed to the base class.
            LoggedParameterNames = new[] { "resource" };
        }

        /// <summary>
        /// Runs the four-argument constructor first, then writes the static ProServiceName.
        /// </summary>
        public ProClient(string baseUrl, string licenseUser, string licenseKey, ICacheProvider cacheProvider,
            string proServiceName) : this(baseUrl, licenseUser, licenseKey, cacheProvider)
        {
            // ProServiceName is static, so this assignment changes the value seen through every
            // ProClient. The four-argument constructor leaves it untouched, so the most recent
            // five-argument construction decides the value.
            ProServiceName = proServiceName;
        }

        public static string ProServiceName { get; private set; }

        /// <summary>
        /// Passes SimpleRequest, so the GET goes to rest/pharmindexv2/getMetadata with no license
        /// segments and no serialized request in the path.
        /// </summary>
        public ProGetMetaDataResult GetMetaData()
        {
            return Request<ProGetMetaDataResult>("getMetadata", SimpleRequest);
        }

        /// <summary>
        /// Calls the base string Request with a full path, so the response comes back as raw text
        /// without ResponseTime or caching. The license pair fills the two path segments.
        /// </summary>
        public string CheckWeldelorSetting()
        {
            return Request("rest/pharmindexv2/checkWeldelorSetting/{license_key}/{license_user}", RestMethod.GET,
                new RestUrlParameter("license_key", LicenseKey), new RestUrlParameter("license_user", LicenseUser));
        }

        /// <summary>
        /// Same shape as CheckWeldelorSetting; only the resource segment of the path differs.
        /// </summary>
        public string GetLastImportedWeldelorVersion()
        {
            return Request("rest/pharmindexv2/getLastImportedWeldelorVersion/{license_key}/{license_user}", RestMethod.GET,
                new RestUrlParameter("license_key", LicenseKey), new RestUrlParameter("license_user", LicenseUser));
        }

        /// <summary>
        /// Raw-text counterpart of GetMetaData: same path, no license segments, no ResponseTime.
        /// </summary>
        public string GetMetaDataString()
        {
            return Request("rest/pharmindexv2/getMetadata", RestMethod.GET);
        }

        /// <summary>
        /// The only public typed call that forwards a caller-chosen cache flag. It uses GET, so the
        /// JSON with name, start and limit becomes the {request} path segment.
        /// </summary>
        public ProGetCatalogEntriesResult GetCatalogEntries(string catalog, bool cache)
        {
            return Request<ProGetCatalogEntriesResult>(
                "getCatalogEntries",
                new
                {
                    name = catalog,
                    start = 0,
                    limit = 0
                }, false, cache);
        }

        /// <summary>
        /// Fetches the whole catalog through GetCatalogEntries and returns the first entry whose
        /// CODE equals code by ordinal string comparison, or the default value when none matches.
        /// Each call requests the catalog again unless cache is true and the provider already holds
        /// it.
        /// </summary>
        public ProCatalogEntry GetCatalogEntry(string catalog, string code, bool cache)
        {
            return GetCatalogEntries(catalog, cache).Entries.FirstOrDefault(entry => entry.CODE == code);
        }

        /// <summary>
        /// Asks for the indication tree of one BSNR with three additional medication kinds.
        /// </summary>
        public ProGetArvIndicationTreesResult GetIwwTree(string bsnr)
        {
            return Request<ProGetArvIndicationTreesResult>("getARVIndicationTrees",
                new
                {
                    BSNR = bsnr,
                    showadditionalmedication = new[]
                    {
                        "ARVIWWIndMolecule",
                        "ARVIWWIndMoleculePackage",
                        "ARVIWWHintLinkPackage"
                    }
                });
        }

        /// <summary>
        /// Adds an indicationId and requests only two additional medication kinds, leaving out
        /// ARVIWWIndMolecule.
        /// </summary>
        public ProGetArvIndicationTreesResult GetIwwTree(string bsnr, int indicationId)
        {
            return Request<ProGetArvIndicationTreesResult>("getARVIndicationTrees",
                new
                {
                    BSNR = bsnr,
                    indicationId = indicationId,
                    showadditionalmedication = new[] { "ARVIWWIndMoleculePackage", "ARVIWWHintLinkPackage" }
                });
        }

        public ProGetDigasResult GetAllDigas()
        {
            return Request<ProGetDigasResult>("diga",
                new
                {
                    status = ""
                });
        }

        /// <summary>
        /// The includeSampleProducts flag becomes the string YES or NO and is used for both
        /// includeSampleProducts and includeArchivedProducts.
        /// </summary>
        public ProGetProductsResult GetProductsById(int[] ids, int? insuranceIkNr, bool includeSampleProducts)
        {
            return Request<ProGetProductsResult>("getProducts", new
            {
                ids = ids,
                insuranceIkNr = insuranceIkNr,
                includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                includeArchivedProducts = includeSampleProducts ? "YES" : "NO"
            });
        }

        /// <summary>
        /// When disableObjects is true, a fixed list of six object names is sent under objects.
        /// When it is false, that member is null.
        /// </summary>
        public ProGetProductsResult GetProductsByPzn(string[] pzns, int? insuranceIkNr, bool includeSampleProducts,
            bool disableObjects = false)
        {
            return Request<ProGetProductsResult>("getProducts", new
            {
                pzns = pzns,
                insuranceIkNr = insuranceIkNr,
                includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                includeArchivedProducts = includeSampleProducts ? "YES" : "NO",
                objects = disableObjects ? new[]
                {
                    "Product",
                    "PriceHistory",
                    "PACKAGE_EXTENDED2",
                    "BenifitAssessment",
                    "BenifitAssessmentPatientGroup",
                    "BenifitAssessmentPatientGroupIcd"
                } : null
            });
        }

        /// <summary>
        /// Non-paged lookup by package id. It asks for six fixed object kinds with priceType KBV
        /// and includetarget false. The six-argument overload adds start, limit and onlyCount.
        /// </summary>
        public ProGetPackagesResult GetPackagesById(int[] packageIds, int? insuranceIkNr, bool includeSampleProducts)
        {
            return Request<ProGetPackagesResult>("getPackages", new
            {
                packageIds = packageIds,
                insuranceIkNr = insuranceIkNr,
                includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                includetarget = false,
                objects = new[]
                {
                    "Product",
                    "PriceHistory",
                    "PACKAGE_EXTENDED2",
                    "BenifitAssessment",
                    "BenifitAssessmentPatientGroup",
                    "BenifitAssessmentPatientGroupIcd"
                },
                priceType = "KBV"
            });
        }

        /// <summary>
        /// onlyCount is a projection initializer, so the JSON member takes the parameter's name and
        /// value.
        /// </summary>
        public ProGetPackagesResult GetPackagesById(int[] packageIds, int? insuranceIkNr, bool includeSampleProducts,
            int startIndex, int maxResults, bool onlyCount)
        {
            return Request<ProGetPackagesResult>("getPackages", new
            {
                packageIds = packageIds,
                insuranceIkNr = insuranceIkNr,
                includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                includetarget = false,
                objects = new[]
                {
                    "Product",
                    "PriceHistory",
                    "PACKAGE_EXTENDED2",
                    "BenifitAssessment",
                    "BenifitAssessmentPatientGroup",
                    "BenifitAssessmentPatientGroupIcd"
                },
                priceType = "KBV",
                start = startIndex,
                limit = maxResults,
                onlyCount
            });
        }

        /// <summary>
        /// Same payload as the non-paged GetPackagesById, with pzns in place of packageIds.
        /// </summary>
        public ProGetPackagesResult GetPackagesByPzn(string[] pzns, int? insuranceIkNr, bool includeSampleProducts)
        {
            return Request<ProGetPackagesResult>(
                "getPackages",
                new
                {
                    pzns = pzns,
                    insuranceIkNr = insuranceIkNr,
                    includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                    includetarget = false,
                    objects = new[]
                    {
                        "Product",
                        "PriceHistory",
                        "PACKAGE_EXTENDED2",
                        "BenifitAssessment",
                        "BenifitAssessmentPatientGroup",
                        "BenifitAssessmentPatientGroupIcd"
                    },
                    priceType = "KBV"
                });
        }

        /// <summary>
        /// Paged PZN lookup; the payload matches the paged GetPackagesById except that it carries
        /// pzns.
        /// </summary>
        public ProGetPackagesResult GetPackagesByPzn(string[] pzns, int? insuranceIkNr, bool includeSampleProducts,
            int startIndex, int maxResults, bool onlyCount)
        {
            return Request<ProGetPackagesResult>("getPackages", new
            {
                pzns = pzns,
                insuranceIkNr = insuranceIkNr,
                includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                includetarget = false,
                objects = new[]
                {
                    "Product",
                    "PriceHistory",
                    "PACKAGE_EXTENDED2",
                    "BenifitAssessment",
                    "BenifitAssessmentPatientGroup",
                    "BenifitAssessmentPatientGroupIcd"
                },
                priceType = "KBV",
                start = startIndex,
                limit = maxResults,
                onlyCount
            });
        }

        /// <summary>
        /// A non-null atc or icd code is wrapped in a one-element array, and a null one stays null.
        /// This call and GetPackagesByMolecule also request PACKAGE_EXTENDED on top of the six
        /// kinds used by the id and PZN lookups.
        /// </summary>
        public ProGetPackagesResult GetPackagesByCatalogEntry(string atc, string icd, int? insuranceIkNr,
            bool includeSampleProducts, int startIndex, int maxResults, bool onlyCount)
        {
            return Request<ProGetPackagesResult>(
                "getPackages",
                new
                {
                    atc = atc == null ? null : new[] { atc },
                    icd = icd == null ? null : new[] { icd },
                    insuranceIkNr = insuranceIkNr,
                    includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                    includetarget = false,
                    objects = new[]
                    {
                        "Product",
                        "PriceHistory",
                        "PACKAGE_EXTENDED",
                        "PACKAGE_EXTENDED2",
                        "BenifitAssessment",
                        "BenifitAssessmentPatientGroup",
                        "BenifitAssessmentPatientGroupIcd"
                    },
                    priceType = "KBV",
                    start = startIndex,
                    limit = maxResults,
                    onlyCount
                });
        }

        /// <summary>
        /// moleculeOrIds is sent as moleculeids and moleculeAndIds as moleculeIdsAnd.
        /// addLowerLevelCatalogs is always true in this call.
        /// </summary>
        public ProGetPackagesResult GetPackagesByMolecule(int[] moleculeOrIds, int[] moleculeAndIds,
            int? insuranceIkNr, bool includeSampleProducts, int startIndex, int maxResults, bool onlyCount)
        {
            return Request<ProGetPackagesResult>(
                "getPackages",
                new
                {
                    moleculeids = moleculeOrIds,
                    moleculeIdsAnd = moleculeAndIds,
                    insuranceIkNr = insuranceIkNr,
                    includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                    includetarget = false,
                    addLowerLevelCatalogs = true,
                    objects = new[]
                    {
                        "Product",
                        "PriceHistory",
                        "PACKAGE_EXTENDED",
                        "PACKAGE_EXTENDED2",
                        "BenifitAssessment",
                        "BenifitAssessmentPatientGroup",
                        "BenifitAssessmentPatientGroupIcd"
                    },
                    priceType = "KBV",
                    start = startIndex,
                    limit = maxResults,
                    onlyCount
                });
        }

        /// <summary>
        /// The nullable group id is sent as its decimal string, so 42 becomes "42", while null
        /// stays null through ?. The objects list holds only ALL.
        /// </summary>
        public ProGetPackagesResult GetPackagesPriceComparison(int? priceComparisonGroupId, int? insuranceIkNr,
            bool includeSampleProducts)
        {
            return Request<ProGetPackagesResult>(
                "getPackages",
                new
                {
                    pricecomparisonids = priceComparisonGroupId?.ToString(),
                    insuranceIkNr = insuranceIkNr,
                    includeSampleProducts = includeSampleProducts ? "YES" : "NO",
                    includetarget = false,
                    objects = new[]
                    {
                        "ALL"
                    },
                    priceType = "KBV"
                });
        }

        /// <summary>
        /// weldelorData repeats insuranceIkNr as ikNr and adds today's local date as yyyy-MM-dd.
        /// The same arguments therefore build a different request after midnight.
        /// </summary>
        public ProGetPackagesResult GetWeldelorPackageData(int[] packageIds, string weldelorContractId, int insuranceIkNr)
        {
            return Request<ProGetPackagesResult>(
                "getPackages", new
                {
                    packageIds = packageIds,
                    insuranceIkNr = insuranceIkNr,
                    includeSampleProducts = false,
                    weldelorData = new
                    {
                        ikNr = insuranceIkNr,
                        date = System.DateTime.Today.ToString("yyyy-MM-dd"),
                        contractId = weldelorContractId
                    }
                });
        }

        /// <summary>
        /// BSNR and LANR use upper-case member names. The ById and ByPzn variants differ only in
        /// sending ids or pzns.
        /// </summary>
        public ProGetThinProductsResult GetThinProductsById(int[] ids, int? insuranceIkNr, string bsnr, string lanr)
        {
            return Request<ProGetThinProductsResult>("getThinProducts", new
            {
                ids = ids,
                insuranceIkNr = insuranceIkNr,
                BSNR = bsnr,
                LANR = lanr
            });
        }

        public ProGetThinProductsResult GetThinProductsByPzn(string[] pzns, int? insuranceIkNr, string bsnr, string lanr)
        {
            return Request<ProGetThinProductsResult>("getThinProducts", new
            {
                pzns = pzns,
                insuranceIkNr = insuranceIkNr,
                BSNR = bsnr,
                LANR = lanr
            });
        }

        /// <summary>
        /// The pzns array is sent under its parameter name through a projection initializer.
        /// </summary>
        public ProGetArchivedProductsResult GetArchivedProductsByPzn(string[] pzns)
        {
            return Request<ProGetArchivedProductsResult>("getArchivedProducts", new
            {
                pzns
            });
        }

        /// <summary>
        /// Searches molecules by the given name, with status always active.
        /// </summary>
        public ProGetMoleculesResult GetMolecules(string name)
        {
            return Request<ProGetMoleculesResult>("getMolecules", new
            {
                status = "active",
                name = name
            });
        }

        /// <summary>
        /// Paging arguments are sent as start and limit, and onlyCount keeps its parameter name.
        /// </summary>
        public ProGetWeldelorAuxiliaryTreeResult GetWeldelorAuxiliaryTree(int startIndex, int maxResults, bool onlyCount)
        {
            return Request<ProGetWeldelorAuxiliaryTreeResult>("getWeldelorAuxiliaryTree", new
            {
                start = startIndex,
                limit = maxResults,
                onlyCount
            });
        }

        /// <summary>
        /// All five strings are placed in the request object, including any that are null.
        /// </summary>
        public ProGetHMVProductsResult GetHMVProducts(string hmvProductCode, string hmvClassificationCode, string name,
            string companyName, string keyword)
        {
            return Request<ProGetHMVProductsResult>("getHMVProducts", new
            {
                hmvProductCode = hmvProductCode,
                hmvClassificationCode = hmvClassificationCode,
                name = name,
                companyName = companyName,
                keyword = keyword
            });
        }

        /// <summary>
        /// Builds one search request from the phrase, the optional atc and icd codes, paging,
        /// filters and the house-list name.
        /// </summary>
        public ProSearchProductsResult SearchProducts(string search, string atc, string icd, int startIndex,
            int maxResults, ProFilter[] filters, string houseListName, bool includeSampleProducts,
            bool searchInProductName, bool searchInActiveComponents, bool searchInCompanyName)
        {
            // Each disabled search flag contributes a null that ExceptNull drops, so with name and
            // company enabled objects is PRODUCT, COMPANY, and with none enabled it is empty.
            // start and limit carry the paging, while a separate startIndex member is always 1.
            // includeSampleProducts goes out as a boolean here, not as YES or NO. Each ProFilter
            // becomes a filterName plus the names of its values, and a null filters array gives a
            // null filter member.
            return Request<ProSearchProductsResult>("productSearch", new
            {
                searchphrase = search,
                objects = new[]
                {
                    searchInProductName ? "PRODUCT" : null,
                    searchInActiveComponents ? "ACTIVE_SUBSTANCES" : null,
                    searchInCompanyName ? "COMPANY" : null
                }.ExceptNull().ToArray(),
                atc = atc == null ? null : new[] { atc },
                icd = icd == null ? null : new[] { icd },
                start = startIndex,
                limit = maxResults,
                startIndex = 1,
                returnWithoutValue = false,
                includeSampleProducts,
                filter = filters?.Select(filter => new
                {
                    filterName = filter.name,
                    filterValues = filter.values.Select(filterValue => new
                    {
                        filterValue = filterValue.name
                    }).ToArray()
                }).ToArray(),
                houselistname = houseListName
            });
        }

        /// <summary>
        /// Sends the same weldelorData block as GetWeldelorPackageData, without package ids.
        /// </summary>
        public ProGetWeldelorDataResult GetWeldelorData(string weldelorContractId, int insuranceIkNr)
        {
            return Request<ProGetWeldelorDataResult>("getWeldelorData", new
            {
                weldelorData = new
                {
                    ikNr = insuranceIkNr,
                    date = System.DateTime.Today.ToString("yyyy-MM-dd"),
                    contractId = weldelorContractId
                }
            });
        }

        /// <summary>
        /// Sends the request once. If the answer carries status code 99, it sends the request a
        /// second time and returns that second result whatever its status. No third attempt is
        /// made.
        /// </summary>
        public ProGetWeldelorSubstitutionPackagesResult GetWeldelorSubstitutionPackages(string pzn, string weldelorContractId,
            int insuranceIkNr)
        {
            var result = Request<ProGetWeldelorSubstitutionPackagesResult>("getWeldelorSubstitutionPackages", new
            {
                pzn = pzn,
                weldelorData = new
                {
                    ikNr = insuranceIkNr,
                    date = System.DateTime.Today.ToString("yyyy-MM-dd"),
                    contractId = weldelorContractId
                }
            });

            // The retry builds a new anonymous object, so DateTime.Today is read again for it.
            if (result.Status.Code == 99)
            {
                result = Request<ProGetWeldelorSubstitutionPackagesResult>("getWeldelorSubstitutionPackages", new
                {
                    pzn = pzn,
                    weldelorData = new
                    {
                        ikNr = insuranceIkNr,
                        date = System.DateTime.Today.ToString("yyyy-MM-dd"),
                        contractId = weldelorContractId
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Passes a null request, which Request&lt;T&gt; serializes as an empty anonymous object,
        /// and always asks for caching. Later calls therefore check the provider, keyed on that
        /// null request, before any network call.
        /// </summary>
        public ProGetInsuranceCompanyGroupsResult GetInsuranceCompanyGroups()
        {
            return Request<ProGetInsuranceCompanyGroupsResult>("getInsuranceCompanyGroups", null, false, true);
        }

        /// <summary>
        /// packageId is a projection initializer, while BSNR and LANR are renamed to upper case.
        /// </summary>
        public ProGetArvResult GetArv(int packageId, string bsnr, string lanr)
        {
            return Request<ProGetArvResult>("getARV", new
            {
                packageId,
                BSNR = bsnr,
                LANR = lanr
            });
        }

        public ProGetAmrResult GetAmr(int productId)
        {
            return Request<ProGetAmrResult>("getAMR", new
            {
                productId
            });
        }

        public ProGetCompaniesResult GetCompanies(int[] productIds)
        {
            return Request<ProGetCompaniesResult>("getCompanies", new
            {
                productIds
            });
        }

        /// <summary>
        /// documentGroupCode is always 0, whatever the other arguments are.
        /// </summary>
        public ProGetDocumentsResult GetDocuments(int documentId, string pzn, string documentTypeCode)
        {
            return Request<ProGetDocumentsResult>("getDocuments", new
            {
                documentId = documentId,
                pzn = pzn,
                documentTypeCode = documentTypeCode,
                documentGroupCode = 0
            });
        }

        /// <summary>
        /// All house-list methods target houselistManage and differ by their action value.
        /// Creating, reading and deleting a whole list use GET with the JSON in the path. The
        /// package insert and delete calls pass post true and send the JSON as the body.
        /// </summary>
        public ProResult CreateHouseList(string name)
        {
            return Request<ProResult>("houselistManage", new
            {
                action = "createHouselist",
                name = name
            });
        }

        public ProHouseListResult GetHouseListEntries(string name)
        {
            return Request<ProHouseListResult>("houselistManage", new
            {
                action = "getEntries",
                name = name
            });
        }

        public ProResult DeleteHouseList(string name)
        {
            return Request<ProResult>("houselistManage", new
            {
                action = "deleteHouselist",
                name = name
            });
        }

        public ProResult AddHouseListPackages(string name, int[] packageIds)
        {
            return Request<ProResult>("houselistManage", new
            {
                action = "insertPackage",
                name = name,
                packageIds = packageIds
            }, true);
        }

        /// <summary>
        /// Uses the same insertPackage action as AddHouseListPackages but identifies packages by
        /// pzns.
        /// </summary>
        public ProResult AddHouseListPzns(string name, string[] pzns)
        {
            return Request<ProResult>("houselistManage", new
            {
                action = "insertPackage",
                name = name,
                pzns = pzns
            }, true);
        }

        public ProResult DeleteHouseListPackages(string name, int[] packageIds)
        {
            return Request<ProResult>("houselistManage", new
            {
                action = "deletePackage",
                name = name,
                packageIds = packageIds
            }, true);
        }

        /// <summary>
        /// All medication plan calls pass post true to medicationplanManage, so the carrier segment
        /// or plan travels in the body, not in a URL segment.
        /// </summary>
        public ProMedicationPlanResult DecodeMedPlan(string carrierSegment)
        {
            return Request<ProMedicationPlanResult>("medicationplanManage", new
            {
                action = "decode",
                carrierSegment = carrierSegment
            }, true);
        }

        public ProEmpMedicationPlanResult DecodeEMedPlan(string carrierSegment)
        {
            return Request<ProEmpMedicationPlanResult>("medicationplanManage", new
            {
                action = "decodeEMedicationPlan",
                carrierSegment = carrierSegment
            }, true);
        }

        /// <summary>
        /// medPlanId is a fixed literal per encode method, and EncodeEMedPlan sends a different
        /// one.
        /// </summary>
        public ProMedicationPlanResult EncodeMedPlan(ProMedicationPlan medicationPlan)
        {
            return Request<ProMedicationPlanResult>("medicationplanManage", new
            {
                action = "encode",
                medicationPlan = medicationPlan,
                medPlanId = "025"
            }, true);
        }

        public ProEmpMedicationPlanResult EncodeEMedPlan(ProEmpMedicationPlan eMedicationPlan)
        {
            return Request<ProEmpMedicationPlanResult>("medicationplanManage", new
            {
                action = "encodeEMedicationPlan",
                medicationPlan = eMedicationPlan,
                medPlanId = "026"
            }, true);
        }

        /// <summary>
        /// Requests the change logs with orderBy DATECREATED_DESC.
        /// </summary>
        public GetHouselistChangeLogsResult GetHouselistChangeLogs()
        {
            return Request<GetHouselistChangeLogsResult>("getHouselistChangeLogs", new
            {
                orderBy = "DATECREATED_DESC"
            });
        }

        /// <summary>
        /// byte[] does not derive from ProResult, so this resolves to the base
        /// Request&lt;byte[]&gt;. The call gets no ResponseTime and no caching, and the license
        /// pair travels as licensekey and username parameters instead of path segments.
        /// </summary>
        public byte[] GetBinary(string binaryTypeCode, string binaryCode)
        {
            return Request<byte[]>("GetBinary", RestMethod.GET,
                new RestGetParameter("binarytypecode", binaryTypeCode),
                new RestGetParameter("binarycode", binaryCode),
                new RestGetParameter("licensekey", LicenseKey),
                new RestGetParameter("username", LicenseUser));
        }

        /// <summary>
        /// Uses POST but passes every value as a RestGetParameter. That includes the plan content,
        /// the fixed PDF type and a fixed footer text, and the base class decides where they are
        /// placed.
        /// </summary>
        public byte[] GetMedPlanBinary(string medPlan)
        {
            return Request<byte[]>("GetMPBinary", RestMethod.POST,
                new RestGetParameter("binarytypecode", "PDF"),
                new RestGetParameter("content", medPlan),
                new RestGetParameter("licensekey", LicenseKey),
                new RestGetParameter("username", LicenseUser),
                new RestGetParameter("footer", "Erstellt mit medsuite - www.medsuite.example"));
        }

        /// <summary>
        /// The package id is sent under the lower-case member packageid.
        /// </summary>
        public ProGetRmPackagesResult GetRmPackageAlternatives(int packageId)
        {
            return Request<ProGetRmPackagesResult>("rmAlternatives", new
            {
                packageid = packageId
            });
        }

        /// <summary>
        /// Defaults post to false, giving a GET with the JSON in the URL.
        /// </summary>
        private T Request<T>(string resource, object request) where T : ProResult
        {
            return Request<T>(resource, request, false);
        }

        /// <summary>
        /// Defaults cached to false, so only callers that pass true reach the cache provider.
        /// </summary>
        private T Request<T>(string resource, object request, bool post) where T : ProResult
        {
            return Request<T>(resource, request, post, false);
        }

        /// <summary>
        /// Central path for every typed call. Without caching, each call sends a request. With
        /// caching, a stored result for this request and T is returned without any network call or
        /// new ResponseTime. Otherwise the fresh result is stored and then returned.
        /// </summary>
        private T Request<T>(string resource, object request, bool post, bool cached) where T : ProResult
        {
            // A local function lets the cached and uncached branches share one send routine that
            // closes over resource, request, post and T.
            T SendRequest()
            {
                // A null request becomes an empty anonymous object before serializing, so the
                // {request} segment or the body is still filled.
                var jsonRequest = (request ?? new { }).Serialize();
                // The stopwatch starts after serialization, so ResponseTime covers the base
                // Request call and not the JSON building.
                var timer = GalsavanFramework.Threading.ThreadFactory.StartStopwatch();
                // SimpleRequest gives rest/pharmindexv2/{resource}. Any other request adds the
                // license pair, and a GET also appends /{request}; for POST the appended null adds
                // nothing. For example, GetMolecules yields
                // rest/pharmindexv2/getMolecules/{license_key}/{license_user}/{request}. The cast
                // to IRestParameter lets the conditional choose between a body parameter and a URL
                // parameter.
                var result = Request<T>(
                    request == SimpleRequest
                        ? "rest/pharmindexv2/{resource}"
                        : "rest/pharmindexv2/{resource}/{license_key}/{license_user}" + (post ? null : "/{request}"),
                    post ? RestMethod.POST : RestMethod.GET,
                    new RestUrlParameter("resource", resource),
                    new RestUrlParameter("license_key", LicenseKey),
                    new RestUrlParameter("license_user", LicenseUser),
                    post ? (IRestParameter)new RestBodyParameter(jsonRequest) : new RestUrlParameter("request", jsonRequest));
                // ResponseTime is set only here, so results from the base string and byte calls
                // never carry one.
                result.ResponseTime = timer.Elapsed;
                return result;
            }

            if (cached)
            {
                // The request object is the cache key, and T goes along as the generic argument to
                // HasData and GetData.
                if (CacheProvider.HasData<T>(request))
                {
                    return CacheProvider.GetData<T>(request);
                }

                var resultData = SendRequest();
                // Stored only after SendRequest returns, so an exception leaves nothing cached for
                // this key. A returned result is stored whatever its Status says.
                CacheProvider.SetData(resultData, request);
                return resultData;
            }

            return SendRequest();
        }

    }
}
