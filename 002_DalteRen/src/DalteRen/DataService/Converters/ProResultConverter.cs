/*
 * Turns raw result objects from the pro layer into the collection and result types of the data
 * service, mostly one method per kind of query. Each method hands the individual items to the
 * entity converter reached through the owning DataServiceClient, and enum values to
 * ProEnumConverter. Before converting, some methods drop items, sort them, or both. Most
 * collections are given the count reported by the response rather than the number of items left
 * after filtering.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DalteRen.DataService.Entities;
using DalteRen.DataService.Enums;
using DalteRen.DataService.Results;
using DalteRen.Pro.Entities;
using DalteRen.Pro.Results;
using GalsavanFramework.Extensions;

namespace DalteRen.DataService.Converters
{
    internal sealed class ProResultConverter
    {
        /// <summary>
        /// Shared client whose ProEntityConverter does every per-item conversion here, so this
        /// class holds no conversion state of its own.
        /// </summary>
        private readonly DataServiceClient DataServiceClient;
        /// <summary>
        /// Lower-case marker text; names are lower-cased before the search, so a match is found
        /// whatever the case of the source name.
        /// </summary>
        private const string NotBusy = "nicht besetzt";

        public ProResultConverter(DataServiceClient dataServiceClient)
        {
            DataServiceClient = dataServiceClient;
        }

        public GalsavanProMetaData GetMetaData(ProGetMetaDataResult metaData)
        {
            return DataServiceClient.ProEntityConverter.MetaData(metaData.MetaData);
        }
        /// <summary>
        /// Only top-level entries (those with a null UPPERCODE) become items of the collection, but
        /// the full entry list is passed to the converter with each of them.
        /// </summary>
        public GalsavanCatalogEntryCollection GetCatalog(ProGetCatalogEntriesResult result)
        {
            return new GalsavanCatalogEntryCollection(result.Entries.Where(entry => entry.UPPERCODE == null).Select(entry => DataServiceClient.ProEntityConverter.CatalogEntry(entry, false, result.Entries)), result.Count);
        }
        public GalsavanIwwIndicationCollection GetIwwTree(ProGetArvIndicationTreesResult result)
        {
            return new GalsavanIwwIndicationCollection(result.Indications.INDICATIONS.Select(indication => DataServiceClient.ProEntityConverter.IwwIndication(indication)), result.Count);
        }
        /// <summary>
        /// A group is left out when its lower-cased name contains the NotBusy text anywhere, not
        /// only when it equals it.
        /// </summary>
        public GalsavanWeldelorAuxiliaryGroupCollection GetGalsavanWeldelorAuxiliaryTree(ProGetWeldelorAuxiliaryTreeResult result)
        {
            return new GalsavanWeldelorAuxiliaryGroupCollection(result.Groups.Where(group => group.name.ToLower().IndexOf(NotBusy) == -1).Select(group => DataServiceClient.ProEntityConverter.WeldelorAuxiliaryGroup(group)), result.Count);
        }
        /// <summary>
        /// A product is dropped if either its name or its company name contains the NotBusy text.
        /// Sorting happens after conversion, so it uses the converted Name.
        /// </summary>
        public GalsavanHmvProductCollection GetGalsavanHmvProduct(ProGetHMVProductsResult result)
        {
            return new GalsavanHmvProductCollection(
                    result.HmvProducts
                    .Where(hmvProduct => hmvProduct.NAME.ToLower().IndexOf(NotBusy) == -1 && hmvProduct.COMPANYNAME.ToLower().IndexOf(NotBusy) == -1)
                    .Select(hmvProduct => DataServiceClient.ProEntityConverter.HmvProduct(hmvProduct))
                    .OrderBy(hmvProduct => hmvProduct.Name),
                    result.Count
                );
        }
        public GalsavanProductCollection GetProducts(ProGetProductsResult result)
        {
            return new GalsavanProductCollection(result.Products.Select(product => DataServiceClient.ProEntityConverter.Product(product)), result.Count);
        }
        /// <summary>
        /// Packages whose SIZE_NORMSIZECODE is exactly "A" are skipped, and the comparison is
        /// case-sensitive.
        /// </summary>
        public GalsavanProductPackageCollection GetPackages(ProGetPackagesResult result)
        {
            return new GalsavanProductPackageCollection(result.Packages.Where(package => package.SIZE_NORMSIZECODE != "A").Select(package => DataServiceClient.ProEntityConverter.Package(package)), result.Count);
        }
        public GalsavanProductThinCollection GetThinProducts(ProGetThinProductsResult result)
        {
            return new GalsavanProductThinCollection(result.Products.Select(product => DataServiceClient.ProEntityConverter.ProductThin(product)), result.Count);
        }
        /// <summary>
        /// Only molecules with PRODUCTEXISTSINASSORTMENT_FLAG equal to 1 are kept, sorted by
        /// NAME_SORT before conversion.
        /// </summary>
        public GalsavanMoleculeCollection GetMolecules(ProGetMoleculesResult result)
        {
            return new GalsavanMoleculeCollection(result.Molecules.Where(molecule => molecule.PRODUCTEXISTSINASSORTMENT_FLAG == 1).OrderBy(molecule => molecule.NAME_SORT).Select(molecule => DataServiceClient.ProEntityConverter.Molecule(molecule)), result.Count);
        }
        /// <summary>
        /// A filter is kept only if at least one of its values has a count above zero. Surviving
        /// filters are ordered by where their name appears in GalsavanFilterName.FilterNames, and a
        /// name missing from that list gets -1, so it sorts ahead of all listed names.
        /// </summary>
        public GalsavanSearchProductsResult SearchProducts(ProSearchProductsResult result)
        {
            return new GalsavanSearchProductsResult(new GalsavanProductMinCollection(result.Products.Select(productMin => DataServiceClient.ProEntityConverter.ProductMin(productMin)), result.Count),
                                               new GalsavanFilterCollection(result.Filters
                                                                             .Where(filter => filter.values.Any(filterValue => filterValue.count > 0))
                                                                             .Select(filter => DataServiceClient.ProEntityConverter.Filter(filter))
                                                                             .OrderBy(filter => GalsavanFilterName.FilterNames.IndexOf(filter.Name))));
        }
        public GalsavanWeldelorDataResult GetWeldelorData(ProGetWeldelorDataResult result)
        {
            return new GalsavanWeldelorDataResult(new GalsavanWeldelorDataCollection(result.HeavgData.Select(weldelorData => DataServiceClient.ProEntityConverter.WeldelorData(weldelorData)), result.Count));
        }
        /// <summary>
        /// Reads only the first package. With an empty package list, every null-conditional chain
        /// yields null, so Category comes from converting a null name and PricePatientPayment stays
        /// null.
        /// </summary>
        public GalsavanWeldelorPackageDataResult GetWeldelorPackageData(ProGetPackagesResult proPackageResult)
        {
            var result = new GalsavanWeldelorPackageDataResult
            {
                Category = ProEnumConverter.WeldelorCategory(proPackageResult.Packages.FirstOrDefault()?.WeldelorPackage?.WeldelorCategoryName),
                PricePatientPayment = proPackageResult.Packages.FirstOrDefault()?.WeldelorPackage?.PricePatientPayment,
            };

            // check whether the first package carries any weldelor notification
            var weldelorAuxiliaryData = proPackageResult.Packages.FirstOrDefault()?.WeldelorPackage?.Notification?.NotificationDataCollection?.FirstOrDefault();

            // A non-null first notification proves that the whole chain down to
            // NotificationDataCollection is non-null. That is why the lines below can use plain
            // member access on it.
            if (weldelorAuxiliaryData != null)
            {
                // For any other category the notification text is never assigned, even when
                // notifications exist.
                if (result.Category == GalsavanWeldelorCategory.NotDefined || result.Category == GalsavanWeldelorCategory.GreenCalculate || result.Category == GalsavanWeldelorCategory.Blue)
                {
                    // A single notification gets an unnumbered prefix; two or more are numbered
                    // from 1.
                    if (proPackageResult.Packages.FirstOrDefault().WeldelorPackage.Notification.NotificationDataCollection.Count() == 1)
                    {
                        result.Notification = "HÄVG Meldung: " + proPackageResult.Packages.FirstOrDefault()?.WeldelorPackage.Notification?.NotificationDataCollection?.FirstOrDefault()?.Content;
                    }
                    else
                    {
                        // Two notifications "x" and "y" build "HÄVG Meldung 1: x", a blank line,
                        // then "HÄVG Meldung 2: y"; Trim removes the two newlines left after the
                        // last entry.
                        int count = 1;

                        StringBuilder notification = new StringBuilder();

                        foreach (ProWeldelorNotificationData weldelorNotificationData in proPackageResult.Packages.FirstOrDefault()?.WeldelorPackage.Notification?.NotificationDataCollection)
                        {
                            notification.Append($"HÄVG Meldung {count}: {weldelorNotificationData.Content}{System.Environment.NewLine}{System.Environment.NewLine}");
                            count++;
                        }

                        result.Notification = notification.ToString().Trim();
                    }
                }
            }
            
            return result;
        }
        /// <summary>
        /// Each substitution package can convert to several entries, so the results are flattened
        /// into one list.
        /// </summary>
        public GalsavanWeldelorSubstitutionPackageCollection GetWeldelorSubstitutionPackages(ProGetWeldelorSubstitutionPackagesResult proWeldelorSubstitutionPackagesResult)
        {
            // transform pro entities to data service entities
            var result = new GalsavanWeldelorSubstitutionPackageCollection();
            foreach (ProWeldelorSubstitutionPackage substitutionPackage in proWeldelorSubstitutionPackagesResult.WeldelorSubstitutionPackages)
            {
                GalsavanWeldelorSubstitutionPackageCollection daSubstitutionPackageCollection = DataServiceClient.ProEntityConverter.WeldelorSubstitutionPackageData(substitutionPackage);
                result.AddRange(daSubstitutionPackageCollection);
            }
            // Unlike most methods here, the count given is the number of flattened entries, not a
            // count from the response.
            return new GalsavanWeldelorSubstitutionPackageCollection(result, result.Count);
        }
        public GalsavanInsuranceCompanyGroupCollection GetInsuranceCompanyGroups(ProGetInsuranceCompanyGroupsResult result)
        {
            return new GalsavanInsuranceCompanyGroupCollection(result.InsuranceCompanyGroups.Select(insuranceCompanyGroup => DataServiceClient.ProEntityConverter.InsuranceCompanyGroup(insuranceCompanyGroup)), result.Count);
        }
        /// <summary>
        /// Entries missing either ARVTYPE or HINT are left out before conversion.
        /// </summary>
        public GalsavanArvCollection GetArv(ProGetArvResult result)
        {
            return new GalsavanArvCollection(result.Arv
                                              .Where(arv => arv.ARVTYPE != null && arv.HINT != null)
                                              .Select(arv => DataServiceClient.ProEntityConverter.Arv(arv)), result.Count);
        }
        /// <summary>
        /// Sorting by NAME_SORT happens on the raw entries, so the converted items keep that order.
        /// </summary>
        public GalsavanAmrCollection GetAmr(ProGetAmrResult result)
        {
            return new GalsavanAmrCollection(result.Amr.OrderBy(amr => amr.NAME_SORT).Select(amr => DataServiceClient.ProEntityConverter.Amr(amr)), result.Count);
        }
        public GalsavanCompanyCollection GetCompanies(ProGetCompaniesResult result)
        {
            return new GalsavanCompanyCollection(result.Companies.OrderBy(company => company.NAME_SORT).Select(company => DataServiceClient.ProEntityConverter.Company(company)), result.Count);
        }
        public GalsavanDocumentCollection GetDocuments(ProGetDocumentsResult result)
        {
            return new GalsavanDocumentCollection(result.Documents.Select(document => DataServiceClient.ProEntityConverter.Document(document)), result.Count);
        }
        public GalsavanHouseListCollection HouseList(ProHouseListResult result)
        {
            return new GalsavanHouseListCollection(result.HouseLists.Select(houseList => DataServiceClient.ProEntityConverter.HouseList(houseList)), result.Count);
        }
        /// <summary>
        /// After conversion each module gets a back-reference to the diga that contains it, so code
        /// holding only a module can reach its parent.
        /// </summary>
        public GalsavanDigaCollection GetDigas(ProGetDigasResult getDigasResult)
        {
            var digaCollection = new GalsavanDigaCollection(getDigasResult.Digas.Select(diga => DataServiceClient.ProEntityConverter.Diga(diga)), getDigasResult.Count);
            digaCollection.ForEach(diga => diga.Modules.ForEach(module => module.Diga = diga));

            return digaCollection;
        }
        /// <summary>
        /// Returns the carrier segments from the response unchanged, with no conversion.
        /// </summary>
        public string[] EncodeMedPlan(ProMedicationPlanResult result)
        {
            return result.CarrierSegments;
        }
        /// <summary>
        /// Copies both the carrier segments and the PDF XML into an adapter object, so callers
        /// never work with the raw response type.
        /// </summary>
        public ProEmpMedicationPlanResultAdapter EncodeEMedPlan(ProEmpMedicationPlanResult result)
        {
            return new ProEmpMedicationPlanResultAdapter()
            {
                CarrierSegments = result.CarrierSegments,
                bmpPdfXml = result.bmpPdfXml
            };
        }
        /// <summary>
        /// Decoding converts only the contained plan object; the carrier segments of the same
        /// response type are not used here.
        /// </summary>
        public GalsavanMedPlan DecodeMedPlan(ProMedicationPlanResult result)
        {
            return DataServiceClient.ProEntityConverter.MedPlan(result.MedicationPlan);
        }
        public GalsavanMedPlan DecodeEMedPlan(ProEmpMedicationPlanResult result)
        {
            return DataServiceClient.ProEntityConverter.EMedPlan(result.EMedicationPlan);
        }
        /// <summary>
        /// Only package ids are passed on, together with the status code mapped through
        /// ProEnumConverter.
        /// </summary>
        public GalsavanRmPackageAlternatives GetRmPackageAlternatives(ProGetRmPackagesResult getRmPackagesResult)
        {
            return new GalsavanRmPackageAlternatives
            {
                AlternativePackages = getRmPackagesResult.PackageIds,  // only ids, no further data
                StatusCode = ProEnumConverter.RmStatusCode(getRmPackagesResult.StatusCode)
            };
        }
    }
}
