/*
 * Builds new model objects from the Pro entity types. Each public method takes one source object
 * and returns a fresh target object, calling sibling methods for nested lists: a product converts
 * its items, packages and ICD codes, and an item converts its composition elements, ATC codes and
 * identa data. Code values go through ProEnumConverter. Pharmaceutical form and molecule unit
 * codes are resolved to names through the DataServiceClient given to the constructor, which is the
 * only state the class holds. Nullable ids become 0 through ?? 0. Several methods drop entries
 * carrying the NotBusy text or packages with norm size code "A".
 * CompositionElementWithAssigendEquivalence writes equivalents back into its input element.
 */
namespace DalteRen.DataService.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Windows.Media;
    using DalteRen.DataService.Entities;
    using DalteRen.DataService.Enums;
    using DalteRen.Pro.Entities;
    using GalsavanFramework;
    using GalsavanFramework.Extensions;
    using ValbeRia.Data;

    /// <summary>
    /// Its only state is the readonly DataServiceClient, and no method reassigns it, so one
    /// instance serves any number of conversions in any order.
    /// </summary>
    internal sealed class ProEntityConverter
    {
        // strings

        private const string NotBusy = "nicht besetzt";

        /// <summary>
        /// IsVaccine is true only when one additional flag has exactly this name and exactly this
        /// value, both compared with ordinal string equality.
        /// </summary>
        private const string VaccineFlagName = "VACCINE_FLAG";
        private const string VaccineFlagValue = "1";

        // fields

        private readonly DataServiceClient DataServiceClient;

        // constructors

        public ProEntityConverter(DataServiceClient dataServiceClient)
        {
            // The client's ProClient does a catalog lookup for every converted item and
            // composition element, turning PHARMFORM and MOLECULEUNIT codes into names.
            DataServiceClient = dataServiceClient;
        }

        // methods

        public GalsavanProMetaData MetaData(ProMetaData metaData)
        {
            // Both dates come from the metadata entry with the matching ENTRYCODE, parsed with the
            // dd.MM.yyyy pattern. First throws InvalidOperationException if either entry is
            // absent, and .Value needs the parse to have produced a value.
            return new GalsavanProMetaData
            {
                Version = metaData.VERSION,
                DatabaseDrugDate = metaData.METADATAENTRY_LIST.First(entry => entry.ENTRYCODE == "DATABASE_DRUG_DATE").VALUE.ToDateTime("dd.MM.yyyy").Value,
                DatabasePriceDate = metaData.METADATAENTRY_LIST.First(entry => entry.ENTRYCODE == "DATABASE_PRICE_DATE").VALUE.ToDateTime("dd.MM.yyyy").Value
            };
        }

        /// <summary>
        /// Converts an entry recursively in two directions. With includeParents the PARENT chain is
        /// followed upward until PARENT is null. Children are every entry in allEntries whose
        /// UPPERCODE equals this CODE, each converted again with the same arguments. When
        /// allEntries is null, Children gets a null sequence.
        /// </summary>
        public GalsavanCatalogEntry CatalogEntry(ProCatalogEntry entry, bool includeParents, ProCatalogEntry[] allEntries)
        {
            return new GalsavanCatalogEntry
            {
                Code = entry.CODE,
                Name = entry.NAME,
                Parent = includeParents && entry.PARENT != null ? CatalogEntry(entry.PARENT, includeParents, allEntries) : null,
                Children = new GalsavanCatalogEntryCollection(allEntries?.Where(child => child.UPPERCODE == entry.CODE).Select(child => CatalogEntry(child, includeParents, allEntries)))
            };
        }

        // ARV

        public GalsavanIwwIndication IwwIndication(ProArvIwwIndication entry)
        {
            // Recurses through CHILDREN so the whole indication tree is converted in one call.
            // Documents are ordered by SEQUENCEID before conversion, and any null list reaches its
            // collection as a null sequence.
            return new GalsavanIwwIndication
            {
                Id = entry.ID ?? 0,
                Name = entry.NAME,
                Children = new GalsavanIwwIndicationCollection(entry.CHILDREN?.Select(child => IwwIndication(child))),
                Molecules = new GalsavanIwwIndicationMoleculeCollection(entry.MOLECULES?.Select(molecule => IwwIndicationMolecule(molecule))),
                Documents = new GalsavanIwwIndicationDocumentCollection(entry.DOCUMENT_LIST?.OrderBy(document => document.SEQUENCEID).Select(document => IwwDocument(document)))
            };
        }

        /// <summary>
        /// CategoryId comes from the category NAME read as an integer and is 0 when the category,
        /// its name or the parse is missing. AtcCode keeps only the first ATC entry, or null when
        /// there is none.
        /// </summary>
        public GalsavanIwwIndicationMolecule IwwIndicationMolecule(ProArvIwwIndMolecule molecule)
        {
            // The color is "#" plus the RGB hex text, parsed by the WPF ColorConverter, so RGB
            // "FF0000" gives "#FF0000", which is red. A missing category, color or RGB gives
            // black. Text that is not valid hex makes ConvertFromString throw.
            return new GalsavanIwwIndicationMolecule
            {
                Id = molecule.ID ?? 0,
                Name = molecule.NAME,
                CategoryId = molecule.CATEGORY?.NAME?.ToInt32OrNull() ?? 0,
                Category = molecule.CATEGORY?.DESCRIPTION,
                Color = molecule.CATEGORY?.COLOR?.RGB != null ? (Color) ColorConverter.ConvertFromString("#" + molecule.CATEGORY.COLOR.RGB) : Colors.Black,
                AtcCode = molecule.ATCS?.Select(atc => atc.ATCCODE).FirstOrDefault(),
                Hints = new GalsavanIwwIndicationMoleculeHintCollection(molecule.HINTS?.Select(hint => IwwIndicationMoleculeHint(hint))),
                Documents = new GalsavanIwwIndicationDocumentCollection(molecule.DOCUMENT_MOLECULE_LIST?.OrderBy(document => document.SEQUENCEID).Select(document => IwwDocument(document)))
            };
        }

        /// <summary>
        /// Each hint keeps its own link list; its DESCRIPTION becomes Text.
        /// </summary>
        public GalsavanIwwIndicationMoleculeHint IwwIndicationMoleculeHint(ProArvIwwIndMoleculeHint hint)
        {
            return new GalsavanIwwIndicationMoleculeHint
            {
                Id = hint.ID ?? 0,
                Text = hint.DESCRIPTION,
                Links = new GalsavanIwwIndicationMoleculeHintLinkCollection(hint.LINKS?.Select(link => IwwIndicationMoleculeHintLink(link)))
            };
        }

        public GalsavanIwwIndicationMoleculeHintLink IwwIndicationMoleculeHintLink(ProArvIwwIndMoleculeHintLink hintLink)
        {
            return new GalsavanIwwIndicationMoleculeHintLink
            {
                AtcCode = hintLink.ATCCODE,
                Description = hintLink.DESCRIPTION
            };
        }

        /// <summary>
        /// Index carries SEQUENCEID (0 when null), the same key the callers sort by before calling
        /// this.
        /// </summary>
        public GalsavanIwwIndicationDocument IwwDocument(ProArvIwwIndDocument entry)
        {
            return new GalsavanIwwIndicationDocument
            {
                Index = entry.SEQUENCEID ?? 0,
                Name = entry.NAME,
                FileName = entry.FILENAME
            };
        }

        // HMV

        public GalsavanHmvProduct HmvProduct(ProHmvProduct hmvProduct)
        {
            // The four classification parts start at zero and stay zero unless the classification
            // code splits into exactly four parts below.
            var productName = hmvProduct.NAME;
            string articles = null;
            var productDescription = hmvProduct.description;
            var groupCode = 0;
            var placeCode = 0;
            var subGroupCode = 0;
            var typeCode = 0;

            // Only the first ';' splits the name. For example, "Gehstock; 123, 456" gives Name
            // "Gehstock" and Articles "123, 456", trimmed. A name without ';' keeps Articles null.
            // NAME must not be null.
            if (productName.IndexOf(";") > -1)
            {
                articles = productName.Substring(productName.IndexOf(";") + 1).Trim();
                productName = productName.Substring(0, productName.IndexOf(";"));
            }

            // A description that begins with the NotBusy text, in any casing, is dropped to null.
            // Empty or null descriptions are left unchanged.
            if (!productDescription.IsNullOrEmpty() && hmvProduct.description.ToLower().StartsWith(NotBusy))
            {
                productDescription = null;
            }

            // HMVCLASSIFICATIONCODE must not be null, because Split is called on it directly.
            var classificationValues = hmvProduct.HMVCLASSIFICATIONCODE.Split('.');

            if (classificationValues.Count() == 4)
            {
                groupCode = classificationValues[0].ToInt32OrDefault();
                placeCode = classificationValues[1].ToInt32OrDefault();
                subGroupCode = classificationValues[2].ToInt32OrDefault();
                typeCode = classificationValues[3].ToInt32OrDefault();
            }

            return new GalsavanHmvProduct
            {
                Id = hmvProduct.ID ?? 0,
                Name = productName,
                Articles = articles,
                CompanyName = hmvProduct.COMPANYNAME,
                HmvClassificationCode = hmvProduct.HMVCLASSIFICATIONCODE,
                HmvProductCode = hmvProduct.HMVPRODUCTCODE,
                QuestionnaireCode = hmvProduct.questionnairecode,
                AuxiliaryFlag = hmvProduct.auxiliary_FLAG.Boolean(),
                Description = productDescription,
                ProductGroupId = groupCode,
                PlaceId = placeCode,
                SubGroupId = subGroupCode,
                TypeId = typeCode
            };
        }

        /// <summary>
        /// An empty or null category name maps to None without calling ProEnumConverter. Any other
        /// name is converted by it.
        /// </summary>
        internal GalsavanWeldelorData WeldelorData(ProWeldelorData weldelorData)
        {
            return new GalsavanWeldelorData
            {
                ProductId = weldelorData.ProductId ?? 0,
                WeldelorCategory = weldelorData.WeldelorCategoryName.IsNullOrEmpty() ? GalsavanWeldelorCategory.None : ProEnumConverter.WeldelorCategory(weldelorData.WeldelorCategoryName)
            };
        }

        /// <summary>
        /// Every package is stamped with the group's ATC code and name. Packages is enumerated once
        /// for Count() and again when the collection reads the Select, so it must not be null.
        /// </summary>
        public GalsavanWeldelorSubstitutionPackageCollection WeldelorSubstitutionPackageData(ProWeldelorSubstitutionPackage weldelorSubstitutionPackage)
        {
            return new GalsavanWeldelorSubstitutionPackageCollection(weldelorSubstitutionPackage.Packages.Select(package => WeldelorPackage(package, weldelorSubstitutionPackage.AtcCode, weldelorSubstitutionPackage.AtcName)), weldelorSubstitutionPackage.Packages.Count());
        }

        /// <summary>
        /// Notifications is an empty string when there are none, the bare text when there is one,
        /// and a numbered, blank-line-separated list when there are several.
        /// </summary>
        private GalsavanWeldelorSubstitutionPackage WeldelorPackage(ProWeldelorPackage package, string atcCode, string atcName)
        {
            var noti = string.Empty;

            // The single-notification form has no number in its prefix.
            if (package.Notification?.NotificationDataCollection?.Count() == 1)
            {
                noti = $"HäVG Meldung: {package.Notification?.NotificationDataCollection?.FirstOrDefault()?.Content}";
            }
            else if (package.Notification?.NotificationDataCollection != null)
            {
                // Also reached with a non-null but empty collection. The loop then appends nothing
                // and the result stays an empty string.
                var count = 1;
                var notifications = new StringBuilder();
                // With two notifications A and B the builder holds "HäVG Meldung 1: A", two
                // newlines, "HäVG Meldung 2: B" and two more newlines.
                foreach (var notification in package.Notification?.NotificationDataCollection)
                {
                    notifications.Append($"HäVG Meldung {count}: {notification.Content}{Environment.NewLine}{Environment.NewLine}");
                    count++;
                }

                // Trim removes the trailing newlines left after the last notification.
                noti = notifications.ToString().Trim();
            }

            // Category follows the same empty-name rule as WeldelorData.
            return new GalsavanWeldelorSubstitutionPackage
            {
                Name = package.Name,
                Pzn = package.Pzn,
                IsNegative = package.IsNegative,
                Category = package.WeldelorCategoryName.IsNullOrEmpty() ? GalsavanWeldelorCategory.None : ProEnumConverter.WeldelorCategory(package.WeldelorCategoryName),
                CompanyName = package.CompanyName,
                IsExceptDistribution = package.IsExceptDistribution,
                PackageSize = package.PackageSize,
                IsOtc = package.IsOtc,
                Sorting = package.Sorting,
                Price = package.Price,
                Efficacy = package.Efficacy,
                Notifications = noti,
                PriceFixed = package.PriceFixed,
                IsBtm = package.IsBtm,
                IsLifestyle = package.IsLifestyle,
                PricePatientPayment = package.PricePatientPayment,
                AtcCode = atcCode,
                AtcName = atcName
            };
        }

        /// <summary>
        /// Full product conversion. Scalar flags become booleans, and items, packages and ICD codes
        /// are converted through Item, ProductPackage and CatalogEntry.
        /// </summary>
        public GalsavanProduct Product(ProProduct product)
        {
            // LIFESTYLE_FLAG 1 sets only IsLifestyle and 2 sets only IsLifestyleLimited. Any other
            // value, including 0, leaves both false.
            var galsavanProduct = new GalsavanProduct
            {
                Id = product.ID ?? 0,
                Name = product.NAME,
                CompanyName = product.COMPANYNAME,
                DispensingType = ProEnumConverter.DispensingType(product.DISPENSINGTYPECODE),
                IsLifestyle = product.LIFESTYLE_FLAG == 1,
                IsLifestyleLimited = product.LIFESTYLE_FLAG == 2,
                IsNegative = product.NEGATIVE_FLAG.Boolean(),
                IsTransfusionLaw = product.TRANSFUSIONLAW_FLAG.Boolean(),
                IsMedicineProduct = product.MEDICINEPRODUCT_FLAG.Boolean(),
                IsMedicineProductException = product.MEDICINEPRODUCTEXCEPTION_FLAG.Boolean(),
                IsImport = product.IMPORT_FLAG.Boolean(),
                IsThalidomide = product.RECIPET_FLAG.Boolean(),
                IsPriscus = product.PRISCUS_FLAG.Boolean(),
                IsPharmaceutical = product.PHARMACEUTICAL_FLAG.Boolean(),
                IsDiGA = product.DIGA_FLAG.Boolean(),

                IsOtc = product.OTC_FLAG.Boolean(),
                IsOtx = product.OTX_FLAG.Boolean()
            };

            // A null ADDITIONALFLAGS list gives false instead of throwing.
            galsavanProduct.IsVaccine = product.ADDITIONALFLAGS != null && product.ADDITIONALFLAGS.Any(flag => flag.NAME == VaccineFlagName && flag.VALUE == VaccineFlagValue);

            galsavanProduct.IsPrescriberIdNeeded = product.PRESCRIBERIDNEEDED_FLAG.Boolean();
            galsavanProduct.TherapyHintFileName = product.THERAPYHINTNAME;
            galsavanProduct.HasDiscountAgreement = product.DISAGR_FLAG.Boolean();
            galsavanProduct.BasicInformationDocumentId = product.TEXT_BASEINFO_ID;
            galsavanProduct.ExtendedInformationDocumentId = product.TEXT_SPC_ID;
            galsavanProduct.ExtendedInformationOriginalDocumentId = product.TEXT_SPC_ORIGINAL_ID;

            // Items are sorted by NAME_SORT before conversion, so the collection follows that key,
            // not the source order.
            galsavanProduct.Items = new GalsavanItemCollection(product.ITEM_LIST?.OrderBy(item => item.NAME_SORT).Select(item => Item(item)));
            // Packages with norm size code "A" are excluded before sorting. The remaining packages
            // are ordered by NAME_SORT.
            galsavanProduct.Packages = new GalsavanProductPackageCollection(product.PACKAGE_LIST?.Where(package => package.SIZE_NORMSIZECODE != "A").OrderBy(package => package.NAME_SORT).Select(package => ProductPackage(package)));

            // ICD entries are converted without parents and with a null allEntries, so each one
            // has a null Parent and a null sequence of children.
            galsavanProduct.IcdCodes = new GalsavanCatalogEntryCollection(product.ICD10CODE_LIST?.Select(catalogEntry => CatalogEntry(catalogEntry, false, null)));
            // The raw flag value is kept next to the IsTransfusionLaw boolean set above.
            galsavanProduct.TransfusionLaw = product.TRANSFUSIONLAW_FLAG;
            galsavanProduct.IsBandage = product.BANDAGE_FLAG.Boolean();
            return galsavanProduct;
        }

        public GalsavanProductMin ProductMin(ProProductMin product)
        {
            return new GalsavanProductMin
            {
                Id = product.id ?? 0,
                Name = product.name
            };
        }

        /// <summary>
        /// Lighter counterpart of Product. Items and packages keep their source order here, because
        /// no NAME_SORT ordering is applied.
        /// </summary>
        public GalsavanProductThin ProductThin(ProProductThin product)
        {
            var productThin = new GalsavanProductThin
            {
                Id = product.id ?? 0,
                Name = product.name,
                CompanyName = product.companyName,
                DispensingType = ProEnumConverter.DispensingType(product.dispensingTypeCode),
                IsLifestyle = product.lifeStyleFlag == 1,
                IsLifestyleLimited = product.lifeStyleFlag == 2,
                IsNegative = product.negativeFlag.Boolean(),
                IsTransfusionLaw = product.transfusionLawFlag.Boolean(),
                IsMedicineProductException = product.medicineProductExceptionFlag.Boolean(),
                IsImport = product.importFlag.Boolean(),
                HasAmr1 = product.hasAmr1Flag.Boolean(),
                HasAmr3Constraint = product.hasAmr3ConstraintFlag.Boolean(),
                HasAmr3Exclusion = product.hasAmr3ExclusionFlag.Boolean(),
                HasNoOtcException = product.hasNoOtcExceptionFlag.Boolean(),
                TherapyHintFileName = product.therapyHintName,
                IsSampleProduct = product.sampleProductFlag.Boolean()
            };

            productThin.Items = new GalsavanItemThinCollection(product.items?.Select(item => ItemThin(item)));
            // Norm size "A" packages are left out here as well, matching Product.
            productThin.Packages = new GalsavanProductPackageThinCollection(product.packages?.Where(package => package.sizeNormSizeCode != "A").Select(package => ProductPackageThin(package)));
            productThin.TransfusionLaw = product.transfusionLawFlag;
            return productThin;
        }

        /// <summary>
        /// Builds the group → place → subgroup → type tree and passes a dotted code path downward,
        /// so every node's ParentCode is its full ancestor path.
        /// </summary>
        public GalsavanWeldelorAuxiliaryGroup WeldelorAuxiliaryGroup(ProWeldelorAuxiliaryGroup weldelorAuxiliaryGroup)
        {
            // A null group id becomes "0", so children of such a group get paths starting with
            // "0.".
            var parentCode = weldelorAuxiliaryGroup.id.GetValueOrDefault().ToString();

            return new GalsavanWeldelorAuxiliaryGroup
            {
                Id = weldelorAuxiliaryGroup.id ?? 0,
                Name = weldelorAuxiliaryGroup.name,
                WeldelorAuxiliaryPlaces = new GalsavanWeldelorAuxiliaryPlaceCollection(weldelorAuxiliaryGroup.places?.Where(place => place.name.ToLower().IndexOf(NotBusy) == -1).Select(place => WeldelorAuxiliaryPlace(place, parentCode)))
            };
        }

        /// <summary>
        /// Places whose lowercased name contains NotBusy were already filtered out by the caller.
        /// Each subgroup is filtered the same way. Subgroup names must not be null, because ToLower
        /// is called on them.
        /// </summary>
        private GalsavanWeldelorAuxiliaryPlace WeldelorAuxiliaryPlace(ProWeldelorAuxiliaryPlace weldelorAuxiliaryPlace, string parentGroupCode)
        {
            // For group 12 and place 3 the path passed to the subgroups is "12.3", while this
            // place's own ParentCode stays "12".
            var placeParentCode = $"{parentGroupCode}.{weldelorAuxiliaryPlace.id ?? 0}";

            return new GalsavanWeldelorAuxiliaryPlace
            {
                Id = weldelorAuxiliaryPlace.id ?? 0,
                Name = weldelorAuxiliaryPlace.name,
                ParentCode = parentGroupCode,
                WeldelorAuxiliarySubGroups = new GalsavanWeldelorAuxiliarySubGroupCollection(weldelorAuxiliaryPlace.subgroups?.Where(subGroup => subGroup.name.ToLower().IndexOf(NotBusy) == -1).Select(subGroup => WeldelorAuxiliarySubGroup(subGroup, placeParentCode)))
            };
        }

        /// <summary>
        /// Works like WeldelorAuxiliaryPlace one level down. Types whose name contains NotBusy are
        /// dropped.
        /// </summary>
        private GalsavanWeldelorAuxiliarySubGroup WeldelorAuxiliarySubGroup(ProWeldelorAuxiliarySubGroup weldelorAuxiliarySubGroup, string parentPlaceCode)
        {
            // Extends the path again, so subgroup 4 under "12.3" hands "12.3.4" to its types.
            var subGroupParentCode = $"{parentPlaceCode}.{weldelorAuxiliarySubGroup.id ?? 0}";

            return new GalsavanWeldelorAuxiliarySubGroup
            {
                Id = weldelorAuxiliarySubGroup.id ?? 0,
                Name = weldelorAuxiliarySubGroup.name,
                ParentCode = parentPlaceCode,
                WeldelorAuxiliaryTypes = new GalsavanWeldelorAuxiliaryTypeCollection(weldelorAuxiliarySubGroup.types?.Where(type => type.name.ToLower().IndexOf(NotBusy) == -1).Select(type => WeldelorAuxiliaryType(type, subGroupParentCode)))
            };
        }

        /// <summary>
        /// Leaf of the tree. ParentCode holds the whole path, for example "12.3.4".
        /// </summary>
        private GalsavanWeldelorAuxiliaryType WeldelorAuxiliaryType(ProWeldelorAuxiliaryType weldelorAuxiliaryType, string parentSubGroupCode)
        {
            return new GalsavanWeldelorAuxiliaryType
            {
                Id = weldelorAuxiliaryType.id ?? 0,
                Name = weldelorAuxiliaryType.name,
                ParentCode = parentSubGroupCode
            };
        }

        /// <summary>
        /// Values of the filter named "Packungsnormgröße" are ordered by their position in
        /// normSizeNames, with "A" removed. Every other filter orders values by Count descending,
        /// then by Name ignoring case.
        /// </summary>
        public GalsavanFilter Filter(ProFilter filter)
        {
            // Fixes the display order of norm sizes. "A" is listed even though its value is
            // filtered out below.
            var normSizeNames = new[] { "N1", "N2", "N3", "A" };

            // Norm size values N3, A and N1 come out as N1, N3. Other values with counts 5 "b", 5
            // "A" and 9 "c" come out as c, A, b.
            return new GalsavanFilter
            {
                Name = filter.name,
                Values = new GalsavanFilterValueCollection
                (
                    (filter.name == "Packungsnormgröße"
                        ? filter.values?.Select(filterValue => FilterValue(filterValue)).Where(filterValue => filterValue.Name != "A").OrderBy(filterValue => normSizeNames.IndexOf(filterValue.Name))
                        : filter.values?.Select(filterValue => FilterValue(filterValue)).OrderByDescending(filterValue => filterValue.Count).ThenBy(filterValue => filterValue.Name, StringComparer.OrdinalIgnoreCase))
                )
            };
        }

        public GalsavanFilterValue FilterValue(ProFilterValue filterValue)
        {
            return new GalsavanFilterValue
            {
                Name = filterValue.name,
                Count = filterValue.count ?? 0
            };
        }

        /// <summary>
        /// Form and unit names come from catalog lookups through the client, and each is null when
        /// the lookup returns null. ATC codes are converted with their parent chains. Identa data
        /// is converted only when present.
        /// </summary>
        public GalsavanItem Item(ProItem item)
        {
            // Each composition element first receives the Equivalence or Corresponding elements
            // that follow it. Those follower elements are then dropped from the top level, so they
            // appear only nested under the element before them.
            return new GalsavanItem
            {
                Id = item.ID ?? 0,
                Name = item.NAME,
                BaseCount = item.BASECOUNT,
                BaseMoleculeUnitCode = item.BASEMOLECULEUNITCODE,
                PharmForm = DataServiceClient.ProClient.GetCatalogEntry("PHARMFORM", item.PHARMFORMCODE, true)?.NAME,
                PharmFormCode = item.PHARMFORMCODE,
                DivisibilityType = ProEnumConverter.DivisibilityType(item.DIVISIBILITYTYPECODE),
                Divisible = item.DIVISIBLE_FLAG.NullableBoolean(),
                Divisible2 = item.DIVISIBLE2_FLAG.Boolean(),
                Divisible3 = item.DIVISIBLE3_FLAG.Boolean(),
                Divisible4 = item.DIVISIBLE4_FLAG.Boolean(),
                Crushable = item.CRUSHABLE_FLAG.NullableBoolean(),
                CompositionElements = new GalsavanCompositionElementCollection
                (
                    item.COMPOSITIONELEMENTS_LIST?
                    .Select(compositionElement => CompositionElementWithAssigendEquivalence(item.COMPOSITIONELEMENTS_LIST, compositionElement))
                    .Where(element => element.Type.EqualsNone(GalsavanMoleculeType.Equivalence, GalsavanMoleculeType.Corresponding))
                ),
                AtcCodes = new GalsavanCatalogEntryCollection(item.ATCCODE_LIST?.Select(catalogEntry => CatalogEntry(catalogEntry, true, null))),
                Identa = item.IDENTA != null ? Identa(item.IDENTA) : null,
                DescriptionSpc = item.DESCRIPTIONSPC
            };
        }

        /// <summary>
        /// The form name is taken directly from the source, so no catalog lookup happens for thin
        /// items.
        /// </summary>
        public GalsavanItemThin ItemThin(ProItemThin item)
        {
            return new GalsavanItemThin
            {
                Id = item.id ?? 0,
                PharmForm = item.pharmFormName,
                CompositionElements = new GalsavanCompositionElementThinCollection(item.compositionElements?.Select(compositionElement => CompositionElementThin(compositionElement))),
            };
        }

        /// <summary>
        /// Prices and benefit assessments are converted per entry. Items and company data are not
        /// part of this package shape.
        /// </summary>
        public GalsavanProductPackage ProductPackage(ProProductPackage package)
        {
            return new GalsavanProductPackage
            {
                Id = package.ID ?? 0,
                Pzn = package.PZN,
                Name = package.NAME,
                NameRecipe = package.NAME_RECIPE,
                NormSize = ProEnumConverter.PackageNormSize(package.SIZE_NORMSIZECODE),
                SizeAmount = package.SIZE_AMOUNT,
                SizeUnit = package.SIZE_UNITCODE,
                Factor1 = package.FACTOR1,
                Factor2 = package.FACTOR2,
                SalesStatus = ProEnumConverter.SalesStatus(package.SALESSTATUSCODE),
                PriceFixed = package.PRICE_FIXED,
                PricePharmacySale = package.PRICE_PHARMACYSALE,
                PriceRecommended = package.PRICE_RECCOMENDED,
                PricePatientPayment = package.PRICE_PATIENTPAYMENT.Price(),
                PatientPaymentHint = package.PATIENTPAYMENTHINT,
                PriceComparisonGroup1 = package.PRICE_COMPARISONGROUP1,
                PriceComparisonGroup2 = package.PRICE_COMPARISONGROUP2,
                HasDiscountAgreement = package.DISAGR_TYPECODE.Boolean(),
                HasDiscountAlternative = package.DISAGR_ALTERNATIVEEXIST_FLAG.Boolean(),
                Prices = new GalsavanPriceCollection(package.PRICE_LIST?.Select(price => Price(price))),
                BenefitAssessments = new GalsavanBenefitAssessmentCollection(package.BENIFIT_ASSESSMENT_LIST?.Select(benefitAssessment => BenefitAssessment(benefitAssessment)))
            };
        }

        /// <summary>
        /// Unlike ProductPackage, this one carries company, item count, extended registration data
        /// and items. The items are flattened from all containers, and a container with a null
        /// ITEM_LIST contributes none.
        /// </summary>
        public GalsavanProductPackage Package(ProPackage package)
        {
            // HasOtherProductForWoundTreatmentInfo records only that the extended value exists.
            // IsOtherProductForWoundTreatment is that same value read as a boolean, and a missing
            // PACKAGE_EXTENDED yields a null input for both.
            return new GalsavanProductPackage
            {
                Id = package.ID ?? 0,
                Pzn = package.PZN,
                Name = package.NAME,
                NameRecipe = package.NAME_RECIPE,
                PharmFormIfa = package.PHARMFORMCODE_IFA,
                CompanyName = package.COMPANYNAME,

                NormSize = ProEnumConverter.PackageNormSize(package.SIZE_NORMSIZECODE),
                PackageItemCount = package.PACKAGE_ITEM_COUNT,
                SizeAmount = package.SIZE_AMOUNT,
                SizeUnit = package.SIZE_UNITCODE,
                Factor1 = package.FACTOR1,
                Factor2 = package.FACTOR2,
                SalesStatus = ProEnumConverter.SalesStatus(package.SALESSTATUSCODE),
                PriceFixed = package.PRICE_FIXED,
                PricePharmacySale = package.PRICE_PHARMACYSALE,
                PricePatientPayment = package.PRICE_PATIENTPAYMENT.Price(),
                PatientPaymentHint = package.PATIENTPAYMENTHINT,
                PriceComparisonGroup1 = package.PRICE_COMPARISONGROUP1,
                PriceComparisonGroup2 = package.PRICE_COMPARISONGROUP2,
                HasDiscountAgreement = package.DISAGR_TYPECODE.Boolean(),
                HasDiscountAlternative = package.DISAGR_ALTERNATIVEEXIST_FLAG.Boolean(),
                IsSamplePackage = package.SAMPLEPACKAGE_FLAG.Boolean(),
                RegistrationNumber = package.PACKAGE_EXTENDED?.A02ZULREG,
                HasOtherProductForWoundTreatmentInfo = package.PACKAGE_EXTENDED?.A02SWUNDB != null,
                IsOtherProductForWoundTreatment = (package.PACKAGE_EXTENDED?.A02SWUNDB).Boolean(),
                Items = new GalsavanItemCollection(package.CONTAINER_LIST?.SelectMany(container => container.ITEM_LIST ?? new ProItem[0])?.Select(item => Item(item))),
                Prices = new GalsavanPriceCollection(package.PRICE_LIST?.Select(price => Price(price))),
                BenefitAssessments = new GalsavanBenefitAssessmentCollection(package.BENIFIT_ASSESSMENT_LIST?.Select(benefitAssessment => BenefitAssessment(benefitAssessment)))
            };
        }

        /// <summary>
        /// Adds discounted and additional patient payment prices and house list names. A null
        /// hasArvFlag counts as false.
        /// </summary>
        public GalsavanProductPackageThin ProductPackageThin(ProProductPackageThin package)
        {
            return new GalsavanProductPackageThin
            {
                Id = package.id ?? 0,
                Name = package.name,
                NormSize = ProEnumConverter.PackageNormSize(package.sizeNormSizeCode),
                SizeAmount = package.sizeAmount,
                SizeUnit = package.sizeUnitCode,
                Factor1 = package.factor1,
                Factor2 = package.factor2,
                SalesStatus = ProEnumConverter.SalesStatus(package.salesStatusCode),
                PriceFixed = package.priceFixed,
                PricePharmacySale = package.pricePharmacySale,
                PricePatientPayment = package.pricePatientPayment.Price(),
                PricePatientPaymentWithDiscount = package.pricePatientPaymentWithDiscount.Price(),
                PricePatientPaymentAdd = package.pricePatientPaymentAdd.Price(),
                PatientPaymentHint = package.patientPaymentHint,
                HasDiscountAgreement = package.disAgrFlag.Boolean(),
                HasArv = package.hasArvFlag ?? false,
                IsSamplePackage = package.samplePackageFlag.Boolean(),
                CheaperPackageExists = package.cheaperPackageExistsFlag.Boolean(),
                AlternativeDiscountAgreements = new GalsavanAlternativeDiscountAgreementCollection(package.alternativeDiscountAgreements?.Select(alternativeDiscountAgreement => AlternativeDiscountAgreement(alternativeDiscountAgreement))),
                HouseLists = package.houseListNames
            };
        }

        public GalsavanMolecule Molecule(ProMolecule molecule)
        {
            return new GalsavanMolecule
            {
                Id = molecule.ID ?? 0,
                Name = molecule.NAME
            };
        }

        public GalsavanAlternativeDiscountAgreement AlternativeDiscountAgreement(ProAlternativeDiscountAgreement alternativeDiscountAgreement)
        {
            return new GalsavanAlternativeDiscountAgreement
            {
                ProductId = alternativeDiscountAgreement.productid
            };
        }

        /// <summary>
        /// Gathers the run of Equivalence or Corresponding elements that directly follows item in
        /// items and stores them as item's EQUIVALENT_LIST. The source element is changed in place
        /// before conversion.
        /// </summary>
        public GalsavanCompositionElement CompositionElementWithAssigendEquivalence(ProCompositionElement[] items, ProCompositionElement item)
        {

            // The scan starts at the element after item.
            var itemInex = items.IndexOf(item);
            itemInex++;

            // For the last element nothing is scanned, so its existing EQUIVALENT_LIST stays as it
            // is.
            if(itemInex < items.Length)
            {
                var lookUpNextItem = items[itemInex];
                var compositionElementType = ProEnumConverter.MoleculeType(lookUpNextItem.MOLECULETYPECODE);

                var equivalentsList = new List<ProCompositionElement>();

                // For [A active, B Equivalence, C Corresponding, D active], A collects B and C,
                // and the loop stops at D. For B the same loop collects C, but B itself is removed
                // later by the caller's filter.
                while(compositionElementType.EqualsAny(GalsavanMoleculeType.Equivalence, GalsavanMoleculeType.Corresponding))
                {
                    equivalentsList.Add(lookUpNextItem);
                    itemInex += 1;

                    // Stops when the run reaches the end of the array, so the last follower is
                    // kept without reading past the bounds.
                    if(itemInex >= items.Length)
                    {
                        break;
                    }

                    lookUpNextItem = items[itemInex];
                    compositionElementType = ProEnumConverter.MoleculeType(lookUpNextItem.MOLECULETYPECODE);
                }

                // The source EQUIVALENT_LIST is replaced only when at least one follower was
                // found. Otherwise any list the source already had is kept.
                item.EQUIVALENT_LIST = equivalentsList.Count > 0 ? equivalentsList.ToArray() : item.EQUIVALENT_LIST;
            }
           
            // Converted as a top-level element, so its Type is set.
            return CompositionElement(item, false);
        }

        /// <summary>
        /// isEquivalents marks a nested call. Nested elements get a null Type, while the top-level
        /// element's type comes from MOLECULETYPECODE.
        /// </summary>
        public GalsavanCompositionElement CompositionElement(ProCompositionElement compositionElement, bool isEquivalents)
        {
            // Equivalents recurse through their own EQUIVALENT_LIST with isEquivalents true, so
            // every nested level has a null Type. The unit name is looked up again for each nested
            // element.
            var galsavanCompositionElement = new GalsavanCompositionElement
            {
                Type = isEquivalents ? (GalsavanMoleculeType?)null : ProEnumConverter.MoleculeType(compositionElement.MOLECULETYPECODE),
                Name = compositionElement.MOLECULENAME,
                MassFrom = compositionElement.MASSFROM,
                MoleculeID = compositionElement.MOLECULEID ?? 0,
                Unit = DataServiceClient.ProClient.GetCatalogEntry("MOLECULEUNIT", compositionElement.MOLECULEUNITCODE, true)?.NAME,
                Equivalents = new GalsavanCompositionElementCollection(compositionElement.EQUIVALENT_LIST?.Select(equivalent => CompositionElement(equivalent, true)))
            };

            return galsavanCompositionElement;
        }

        /// <summary>
        /// Thin form with no equivalents. It still does one unit catalog lookup per element.
        /// </summary>
        public GalsavanCompositionElementThin CompositionElementThin(ProCompositionElementThin compositionElement)
        {
            return new GalsavanCompositionElementThin
            {
                Type = ProEnumConverter.MoleculeType(compositionElement.moleculeTypeCode),
                Name = compositionElement.moleculeName,
                MassFrom = compositionElement.massFrom,
                Unit = DataServiceClient.ProClient.GetCatalogEntry("MOLECULEUNIT", compositionElement.moleculeUnitCode, true)?.NAME,
            };
        }

        // Krankenkasse

        public GalsavanInsuranceCompanyGroup InsuranceCompanyGroup(ProInsuranceCompanyGroup insuranceCompanyGroup)
        {
            return new GalsavanInsuranceCompanyGroup
            {
                Id = insuranceCompanyGroup.ID ?? 0,
                Name = insuranceCompanyGroup.NAME,
                InsuranceCompanies = new GalsavanInsuranceCompanyCollection(insuranceCompanyGroup.INSURANCECOMPANY_LIST?.Select(insuranceCompany => InsuranceCompany(insuranceCompany)))
            };
        }

        public GalsavanInsuranceCompany InsuranceCompany(ProInsuranceCompany insuranceCompany)
        {
            return new GalsavanInsuranceCompany
            {
                Iknr = insuranceCompany.IKNR,
                Name = insuranceCompany.NAME
            };
        }

        // diverses

        public GalsavanIdenta Identa(ProIdenta proIdenta)
        {
            return new GalsavanIdenta
            {
                CustomFlag = proIdenta.CUSTOM_FLAG,
                Diameter = proIdenta.DIAMETER,
                Height = proIdenta.HEIGTH,
                ImageName = proIdenta.IMAGENAME,
                Imprinting1 = proIdenta.IMPRINTING1,
                Imprinting2 = proIdenta.IMPRINTING2,
                ItemFormCode = proIdenta.ITEMFORMCODE,
                Length = proIdenta.LENGTH,
                Weight = proIdenta.WEIGHT,
                Width = proIdenta.WIDTH
            };
        }

        /// <summary>
        /// ARVTYPE and HINT are passed straight on and must not be null. The alternative package
        /// group may be null.
        /// </summary>
        public GalsavanArv Arv(ProArv arv)
        {
            return new GalsavanArv
            {
                Id = arv.ID ?? 0,
                Type = ArvType(arv.ARVTYPE),
                ValidFrom = arv.VALIDFROM.DateTime(),
                ValidTo = arv.VALIDTO.DateTime(),
                CreatedDate = arv.CREATE_DATE.DateTime(),
                Hint = ArvHint(arv.HINT),
                AlternativePackageGroup = ArvAlternativePackageGroup(arv.ALTERNATIVEPACKAGEGROUP)
            };
        }

        private GalsavanArvPackageGroup ArvAlternativePackageGroup(ProArvPackageGroup alternativePackageGroup)
        {
            // A missing group stays null instead of becoming an empty group.
            if (alternativePackageGroup == null)
            {
                return null;
            }

            return new GalsavanArvPackageGroup
            {
                PackageList = new GalsavanArvPackageGroupCollection(alternativePackageGroup.PACKAGE_LIST?.Select(arvProductPackage => ArvProductPackage(arvProductPackage)))
            };
        }

        /// <summary>
        /// Each ARV package converts its full PACKAGE through Package, including items and their
        /// catalog lookups. PACKAGE must therefore be present.
        /// </summary>
        private GalsavanArvPackage ArvProductPackage(ProArvPackage proArvPackage)
        {
            return new GalsavanArvPackage
            {
                DddAmount = proArvPackage.DDDAMOUNT,
                DesiredFlag = Convert.ToBoolean(proArvPackage.DESIRED_FLAG),
                DiscountvalidFlag = Convert.ToBoolean(proArvPackage.DISCOUNTVALID_FLAG),
                IwwCategoryId = proArvPackage.IWWCATEGORYID,
                Id = proArvPackage.PACKAGEID ?? 0,
                PZN = proArvPackage.PZN,
                Package = Package(proArvPackage.PACKAGE)
            };
        }

        public GalsavanArvType ArvType(ProArvType arvType)
        {
            return new GalsavanArvType
            {
                Name = arvType.NAME
            };
        }

        public GalsavanArvHint ArvHint(ProArvHint arvHint)
        {
            return new GalsavanArvHint
            {
                Text = arvHint.TEXT,
                Links = new GalsavanArvHintLinkCollection(arvHint.LINKS?.Select(arvHintLink => ArvHintLink(arvHintLink)))
            };
        }

        public GalsavanArvHintLink ArvHintLink(ProArvHintLink arvHintLink)
        {
            return new GalsavanArvHintLink
            {
                AtcCode = arvHintLink.ATCCODE,
                Description = arvHintLink.DESCRIPTION
            };
        }

        /// <summary>
        /// Limitation is parsed with the Ymd format. The other date-like fields of other methods
        /// use DateTime() without a format argument.
        /// </summary>
        public GalsavanAmr Amr(ProAmr amr)
        {
            return new GalsavanAmr
            {
                Type = ProEnumConverter.AmrType(amr.REGULATIONTYPECODE),
                Title = amr.TITLE,
                Text = amr.TEXT,
                FileName = amr.FILENAME,
                AgeFrom = amr.AGEFROM,
                AgeTo = amr.AGETO,
                Limitation = amr.LIMITATION.DateTime(ProValueConverter.DateTimeFormat.Ymd)
            };
        }

        /// <summary>
        /// VALUE is stored in hundredths, so 1999 becomes 19.99m. A null VALUE gives 0.
        /// </summary>
        public GalsavanPrice Price(ProPrice price)
        {
            return new GalsavanPrice
            {
                Type = ProEnumConverter.PriceType(price.PRICETYPE),
                Value = (price.VALUE ?? 0) / 100m
            };
        }

        public GalsavanBenefitAssessment BenefitAssessment(ProBenifitAssessment benefitAssessment)
        {
            return new GalsavanBenefitAssessment
            {
                Id = benefitAssessment.ID ?? 0,
                ReferenceNumber = benefitAssessment.ID_BE_AKZ,
                RegistrationNumber = benefitAssessment.REG_NB,
                Title = benefitAssessment.UES_BE,
                TherapyText = benefitAssessment.AWG,
                Url = benefitAssessment.URL,
                UrlText = benefitAssessment.URL_TEXT,
                PatientGroups = new GalsavanBenefitAssessmentPatientGroupCollection(benefitAssessment.BENIFIT_ASSESSMENT_PATIENT_GROUP_LIST?.Select(benefitAssessmentPatientGroup => BenefitAssessmentPatientGroup(benefitAssessmentPatientGroup)))
            };
        }

        /// <summary>
        /// Only ICD entries whose ICD10CATALOGID equals 18 are kept. A null list gives an empty
        /// array, not null.
        /// </summary>
        public GalsavanBenefitAssessmentPatientGroup BenefitAssessmentPatientGroup(ProBenifitAssessmentPatientGroup benefitAssessmentPatientGroup)
        {
            return new GalsavanBenefitAssessmentPatientGroup
            {
                Id = benefitAssessmentPatientGroup.ID ?? 0,
                Description = benefitAssessmentPatientGroup.NAME_PAT_GR,
                DateFrom = benefitAssessmentPatientGroup.DATUM_BE_VOM.DateTime(),
                DateTo = benefitAssessmentPatientGroup.DATUM_BE_BIS.DateTime(),
                PrivacyText = benefitAssessmentPatientGroup.BEGL_DAT_ERH,
                IcdCodes = benefitAssessmentPatientGroup.BENIFIT_ASSESSMENT_PATIENT_GROUP_ICDS_LIST?.Where(icd => icd.ICD10CATALOGID == 18).Select(icd => icd.ICD10CODE).ToArray() ?? new string[0],
                DocumentId = benefitAssessmentPatientGroup.DOCUMENT_ID
            };
        }

        /// <summary>
        /// ADDRESS is converted directly and must not be null.
        /// </summary>
        public GalsavanCompany Company(ProCompany company)
        {
            return new GalsavanCompany
            {
                Id = company.ID ?? 0,
                Name = company.NAME,
                Address = Address(company.ADDRESS)
            };
        }

        /// <summary>
        /// Contacts are converted first and then sorted by their converted Type, so the order
        /// follows the enum values.
        /// </summary>
        public GalsavanAddress Address(ProAddress address)
        {
            return new GalsavanAddress
            {
                Street = address.STREET,
                StreetNumber = address.STREETNUMBER,
                ZipCode = address.ZIP,
                City = address.CITY,
                CountryCode = address.COUNTRYCODE,
                PobNumber = address.POBNUMBER,
                PobZipCode = address.POBZIP,
                PobCity = address.POBCITY,
                Contacts = new GalsavanContactCollection(address.CONTACT_LIST?.Select(contact => Contact(contact)).OrderBy(contact => contact.Type))
            };
        }

        public GalsavanContact Contact(ProContact contact)
        {
            return new GalsavanContact
            {
                Type = ProEnumConverter.ContactType(contact.CONTACTTYPECODE),
                Text = contact.CONTACTENTRY
            };
        }

        /// <summary>
        /// Names are HTML-decoded, so "A &amp;amp; B" becomes "A &amp; B". Categories are ordered
        /// by NAME_SORT.
        /// </summary>
        public GalsavanDocument Document(ProDocument document)
        {
            return new GalsavanDocument
            {
                Id = document.ID ?? 0,
                Name = HttpUtility.HtmlDecode(document.NAME),
                Categories = new GalsavanDocumentCategoryCollection(document.CATEGORY_LIST?.OrderBy(category => category.NAME_SORT).Select(category => DocumentCategory(category)))
            };
        }

        /// <summary>
        /// Only the name is HTML-decoded. Content is passed through unchanged.
        /// </summary>
        public GalsavanDocumentCategory DocumentCategory(ProDocumentCategory documentCategory)
        {
            return new GalsavanDocumentCategory
            {
                Name = HttpUtility.HtmlDecode(documentCategory.NAME),
                Content = documentCategory.CONTENT
            };
        }

        // digas

        public GalsavanHouseList HouseList(ProHouseList houseList)
        {
            return new GalsavanHouseList
            {
                Name = houseList.NAME,
                Entries = new GalsavanHouseListEntryCollection(houseList.ENTRIES?.Select(houseListEntry => HouseListEntry(houseListEntry)))
            };
        }

        public GalsavanHouseListEntry HouseListEntry(ProHouseListEntry houseListEntry)
        {
            return new GalsavanHouseListEntry
            {
                ProductId = houseListEntry.PRODUCTID ?? 0,
                PackageId = houseListEntry.PACKAGEID ?? 0,
                Pzn = houseListEntry.PZN
            };
        }

        /// <summary>
        /// The three document fields and the manufacturer are converted without null checks, so
        /// each must be present in the source.
        /// </summary>
        public GalsavanDiga Diga(ProDiga diga)
        {
            return new GalsavanDiga
            {
                Id = diga.ID ?? 0,
                Name = diga.NAME,
                Summary = diga.SUMMARY,
                Status = diga.STATUS,
                Modules = new GalsavanDigaModuleCollection(diga.MODULES?.Select(module => DigaModule(module))),
                CompanyInformationWebsite = diga.COMPANY_INFORMATION_WEBSITE,
                HelpAndSupport = diga.HELP_AND_SUPPORT,
                ProtectionAndDataSecurity = DigaDocument(diga.PROTECTION_AND_DATA_SECURITY_INFORMATION),
                HealthcareProfessionalInformation = DigaDocument(diga.HEALTHCARE_PROFESSIONAL_INFORMATION),
                InstructionManual = diga.INSTRUCTION_MANUAL,
                PositiveSupplyEffect = DigaDocument(diga.POSITIVE_SUPPLY_EFFECT_INFORMATION),
                Manufacturer = DigaManufacturer(diga.MANUFACTURER)
            };
        }

        /// <summary>
        /// LANGUAGES must not be null. Split drops empty entries but does not trim, so "de,,en"
        /// gives ["de","en"] while "de, en" gives ["de"," en"].
        /// </summary>
        public GalsavanDigaModule DigaModule(ProDigaModule digaModule)
        {
            return new GalsavanDigaModule()
            {
                Id = digaModule.ID ?? 0,
                Name = digaModule.NAME,
                Category = digaModule.CATEGORY,
                Languages = digaModule.LANGUAGES.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                AdditionalHardware = digaModule.ADDITIONAL_HARDWARE,
                AdditionalHardwareDescription = digaModule.HARDWARE_DESCRIPTION,
                MedicalIntendedPurpose = digaModule.MEDICAL_INTENDED_PURPOSE,
                Platforms = new GalsavanDigaPlatformCollection(digaModule.PLATFORMS?.Select(platform => DigaPlatform(platform))),
                PrescriptionUnits = new GalsavanDigaPrescriptionUnitCollection(digaModule.PRESCRIPTION_UNITS?.Select(prescriptionUnit => DigaPrescriptionUnit(prescriptionUnit)))
            };
        }

        /// <summary>
        /// The text price fields are kept as they are, and a numeric value is extracted from each
        /// one.
        /// </summary>
        public GalsavanDigaPrescriptionUnit DigaPrescriptionUnit(ProDigaPrescriptionUnit digaPrescriptionUnit)
        {
            // The number is the first digit run with an optional dot fraction, parsed with the
            // invariant culture. "ab 219.50" gives 219.50, and "219,50" gives 219 because the
            // comma ends the match. A null price gives 0. Text with no digits makes Decimal.Parse
            // throw FormatException. Age and gender groups first turn ", " into "," and must not
            // be null.
            return new GalsavanDigaPrescriptionUnit()
            {
                Id = digaPrescriptionUnit.ID ?? 0,
                Pzn = digaPrescriptionUnit.PZN,
                Name = digaPrescriptionUnit.NAME,
                Price = digaPrescriptionUnit.PRICE,
                PriceValue = digaPrescriptionUnit.PRICE != null ? Decimal.Parse(System.Text.RegularExpressions.Regex.Match(digaPrescriptionUnit.PRICE, @"\d+(\.\d+)?").Value, System.Globalization.CultureInfo.InvariantCulture) : 0.0m,
                MaximumPrice = digaPrescriptionUnit.MAXIMUM_PRICE,
                MaximumPriceValue = digaPrescriptionUnit.MAXIMUM_PRICE != null ? Decimal.Parse(System.Text.RegularExpressions.Regex.Match(digaPrescriptionUnit.MAXIMUM_PRICE, @"\d+(\.\d+)?").Value, System.Globalization.CultureInfo.InvariantCulture) : 0.0m,
                DurationOfApplication = digaPrescriptionUnit.DURATION_OF_APPLICATION ?? "Einmallizenz",
                Indications = digaPrescriptionUnit.INDICATIONS.IsNullOrEmpty() ? null : ValbeRia.Json.JSerialize.Deserialize<GalsavanDigaIndication[]>(digaPrescriptionUnit.INDICATIONS),
                Contraindications = digaPrescriptionUnit.CONTRA_INDICATIONS.IsNullOrEmpty() ? null : ValbeRia.Json.JSerialize.Deserialize<GalsavanDigaIndication[]>(digaPrescriptionUnit.CONTRA_INDICATIONS),
                AgeGroups = digaPrescriptionUnit.AGE_GROUPS.Replace(", ", ",").Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                GenderGroups = digaPrescriptionUnit.GENDER_GROUPS.Replace(", ", ",").Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                ContraindicationExlusionCriteria = digaPrescriptionUnit.CONTRA_INDICATION_EXCLUSION_CRITERIA,
                ContractualMedicalServices = digaPrescriptionUnit.CONTRACTUAL_MEDICAL_SERVICES
            };
        }

        /// <summary>
        /// ITEMS become a tree through DigaDocumentItem, which recurses into SUBITEMS.
        /// </summary>
        public GalsavanDigaDocument DigaDocument(ProDigaDocument digaDocument)
        {
            return new GalsavanDigaDocument()
            {
                Title = digaDocument.TITLE,
                Items = new GalsavanDigaDocumentItemCollection(digaDocument.ITEMS?.Select(item => DigaDocumentItem(item)))
            };
        }

        /// <summary>
        /// Recursion ends at items whose SUBITEMS is null.
        /// </summary>
        public GalsavanDigaDocumentItem DigaDocumentItem(ProDigaDocumentItem digaDocumentItem)
        {
            return new GalsavanDigaDocumentItem()
            {
                Title = digaDocumentItem.TITLE,
                Text = digaDocumentItem.TEXT,
                SubItems = new GalsavanDigaDocumentItemCollection(digaDocumentItem.SUBITEMS?.Select(documentItem => DigaDocumentItem(documentItem)))
            };
        }

        /// <summary>
        /// Turns platform identifiers into display names.
        /// </summary>
        public GalsavanDigaPlatform DigaPlatform(ProDigaPlatform digaPlatform)
        {
            var name = string.Empty;

            // Only three identifiers are known. Any other value, including null, leaves Name as an
            // empty string.
            switch(digaPlatform.NAME)
            {
                case "apple-app-store":
                    name = "Apple App Store";
                    break;
                case "google-play-store":
                    name = "Google Play Store";
                    break;
                case "web-app":
                    name = "Webanwendung";
                    break;
            }

            return new GalsavanDigaPlatform()
            {
                Id = digaPlatform.ID ?? 0,
                Name = name,
                RequieredHardware = digaPlatform.REQUIRED_HARDWARE,
                RequieredSoftware = digaPlatform.REQUIRED_SOFTWARE,
                Url = digaPlatform.URL,
                Version = digaPlatform.VERSION
            };
        }

        public GalsavanDigaManufacturer DigaManufacturer(ProDigaManufacturer digaManufacturer)
        {
            return new GalsavanDigaManufacturer()
            {
                Id = digaManufacturer.ID ?? 0,
                CompanyName = digaManufacturer.COMPANY_NAME,
                Street = digaManufacturer.STREET,
                Postcode = digaManufacturer.POSTCODE,
                City = digaManufacturer.CITY,
                Country = digaManufacturer.COUNTRY,
                ContactName = digaManufacturer.CONTACT_NAME,
                Phone = digaManufacturer.PHONE,
                Email = digaManufacturer.EMAIL,
                Website = digaManufacturer.WEBSITE
            };
        }

        // medplan

        public GalsavanMedPlan MedPlan(ProMedicationPlan medicationPlan)
        {
            // IDENTIFICATION, AUTHOR and PATIENT are converted without null checks. Carrier blocks
            // may be null.
            return new GalsavanMedPlan
            {
                Identification = MedPlanIdentification(medicationPlan.IDENTIFICATION),
                Author = MedPlanAuthor(medicationPlan.AUTHOR),
                Patient = MedPlanPatient(medicationPlan.PATIENT),
                Blocks = new GalsavanMedPlanBlockCollection(medicationPlan.CARRIERBLOCKS?.Select(block => MedPlanBlock(block)))
            };
        }

        public GalsavanMedPlanIdentification MedPlanIdentification(ProIdentification identification)
        {
            return new GalsavanMedPlanIdentification
            {
                IdentificationName = identification.IDENTIFICATIONNAME,
                LanguageCode = identification.LANGUAGECODE,
                PrintDate = identification.PRINTINGDATE.DateTime(),
                Version = identification.VERSION
            };
        }

        public GalsavanMedPlanAuthor MedPlanAuthor(ProAssignedAuthor assignedAuthor)
        {
            return new GalsavanMedPlanAuthor
            {
                Name = assignedAuthor.NAME,
                Email = assignedAuthor.EMAIL,
                Phone = assignedAuthor.PHONE,
                Street = assignedAuthor.STREET,
                ZipCode = assignedAuthor.ZIP,
                City = assignedAuthor.CITY,
                Lanr = assignedAuthor.LANR,
                PharmacyIdf = assignedAuthor.PHARMACYIDF,
                ClinicIK = assignedAuthor.CLINICIK
            };
        }

        /// <summary>
        /// PARAMETERS must not be null, because every medical field is read from it. The birthday
        /// is parsed as a partial year-month-day date.
        /// </summary>
        public GalsavanMedPlanPatient MedPlanPatient(ProPatient patient)
        {
            return new GalsavanMedPlanPatient
            {
                InsuranceID = patient.PATIENTID,
                FirstName = patient.FIRSTNAME,
                LastName = patient.LASTNAME,
                Title = patient.TITLE,
                PrefixWord = patient.PREFIX,
                NameSuffix = patient.NAMEAFFIX,
                Birthday = patient.BIRTHDATE.PartialDate(PartialDateFormat.YMD),
                Gender = ProEnumConverter.MedPlanPatientGender(patient.PARAMETERS.GENDER),
                Weight = patient.PARAMETERS.WEIGHT,
                Height = patient.PARAMETERS.HEIGHT,
                Creatinine = patient.PARAMETERS.CREATININE,
                Pregnant = patient.PARAMETERS.PREGNANCY.Boolean(),
                BreastFeeding = patient.PARAMETERS.LACTATION.Boolean(),
                Allergies = patient.PARAMETERS.ALLERGY,
                Parameter1 = patient.PARAMETERS.PARAMETER1,
                Parameter2 = patient.PARAMETERS.PARAMETER2,
                Parameter3 = patient.PARAMETERS.PARAMETER3,
            };
        }

        public GalsavanMedPlanBlock MedPlanBlock(ProCarrierBlock carrierBlock)
        {
            return new GalsavanMedPlanBlock()
            {
                Page = carrierBlock.PAGENUMBER,
                PageCount = carrierBlock.PAGECOUNT,
                Entries = new GalsavanMedPlanBlockEntryCollection(carrierBlock.MEDICATIONENTRIES?.Select(entry => MedPlanBlockEntry(entry)))
            };
        }

        /// <summary>
        /// Several text fields pass through UnescapeTilde, while drug name, bind text and free text
        /// are copied unchanged.
        /// </summary>
        public GalsavanMedPlanBlockEntry MedPlanBlockEntry(ProMedicationEntry medicationEntry)
        {
            return new GalsavanMedPlanBlockEntry
            {
                Type = ProEnumConverter.MedPlanBlockEntryType(medicationEntry.ENTRYTYPE),
                Pzn = medicationEntry.PZN,
                DrugName = medicationEntry.DRUGNAME,
                ActiveSubstanceName = medicationEntry.ACTIVESUBSTANCENAME.UnescapeTilde(),
                Strength = medicationEntry.STRENGTH.UnescapeTilde(),
                PharmForm = medicationEntry.PHARMFORM,
                PharmFormCode = medicationEntry.PHARMFORMCODE,
                Dosage = medicationEntry.DOSAGESCHEDULE.Dosage(),
                DosageQuantity = medicationEntry.DOSEQUANTITY,
                DosageQuantityCode = medicationEntry.DOSEQUANTITYCODE,
                Reference = medicationEntry.REFERENCE.UnescapeTilde(),
                Observation = medicationEntry.OBSERVATION.UnescapeTilde(),
                AdditionalText = medicationEntry.BINDTEXT,
                FreeText = medicationEntry.FREETEXT,
                Header = medicationEntry.SUBHEADING,
                HeaderCode = medicationEntry.SUBHEADINGCODE
            };
        }

        // Erweiterung EMP

        public GalsavanMedPlan EMedPlan(ProEmpMedicationPlan medicationPlan)
        {
            // Same shape as MedPlan, but built from the EMP entity types through the E-prefixed
            // converters.
            return new GalsavanMedPlan
            {
                Identification = EMedPlanIdentification(medicationPlan.Identification),
                Author = EMedPlanAuthor(medicationPlan.Author),
                Patient = EMedPlanPatient(medicationPlan.Patient),
                Blocks = new GalsavanMedPlanBlockCollection(medicationPlan.Carrierblocks?.Select(block => EMedPlanBlock(block)))
            };
        }

        /// <summary>
        /// Adds the EMP comment to the standard identification fields.
        /// </summary>
        public GalsavanMedPlanIdentification EMedPlanIdentification(ProEmpIdentification identification)
        {
            return new GalsavanMedPlanIdentification
            {
                IdentificationName = identification.IdentificationName,
                LanguageCode = identification.LanguageCode,
                PrintDate = identification.PrintingDate.DateTime(),
                Version = identification.Version,
                EmpHigherLevelLECommentary = identification.EmpComment
            };
        }

        public GalsavanMedPlanAuthor EMedPlanAuthor(ProEmpAssignedAuthor assignedAuthor)
        {
            return new GalsavanMedPlanAuthor
            {
                Name = assignedAuthor.Name,
                Email = assignedAuthor.Email,
                Phone = assignedAuthor.Phone,
                Street = assignedAuthor.Street,
                ZipCode = assignedAuthor.Zip,
                City = assignedAuthor.City,
                Lanr = assignedAuthor.Lanr,
                PharmacyIdf = assignedAuthor.PharmacyIdf,
                ClinicIK = assignedAuthor.ClinicIk
            };
        }

        /// <summary>
        /// Maps the standard patient fields as MedPlanPatient does, plus the EMP print indicators
        /// and dates. Parameters must not be null.
        /// </summary>
        public GalsavanMedPlanPatient EMedPlanPatient(ProEmpPatient patient)
        {
            // Height text is parsed with en-US rules and then cast to int, which truncates, so
            // "172.6" gives 172. Null or unparsable text gives null. Each print indicator comes
            // from ToBooleanOrNull.
            var galsavanPatient = new GalsavanMedPlanPatient
            {
                InsuranceID = patient.PatientId,
                FirstName = patient.FirstName,
                LastName = patient.LastName,
                Title = patient.Title,
                PrefixWord = patient.Prefix,
                NameSuffix = patient.NameAffix,
                Birthday = patient.Birthdate.PartialDate(PartialDateFormat.YMD),
                Gender = ProEnumConverter.MedPlanPatientGender(patient.Parameters.Gender),
                Weight = patient.Parameters.Weight,
                Height = decimal.TryParse(patient.Parameters.Height, System.Globalization.NumberStyles.Number, new System.Globalization.CultureInfo("en-US"), out decimal height) ? (int?)height : null,
                Creatinine = patient.Parameters.Creatinine,
                Pregnant = patient.Parameters.Pregnancy.Boolean(),
                BreastFeeding = patient.Parameters.Lactation.Boolean(),
                Allergies = patient.Parameters.Allergy,
                Parameter1 = patient.Parameters.Parameter1,
                Parameter2 = patient.Parameters.Parameter2,
                Parameter3 = patient.Parameters.Parameter3,

                // Erweiterung für EMP
                EmpPrintIndicatorGender = StringConvertExtensions.ToBooleanOrNull(patient.PrintGender),
                EmpAllergiesAndIntolerancesIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintAllergies),
                EmpPregnancyIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintPregnancy),
                EmpBreastfeedingIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintBreastfeeding),
                EmpWeightIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintWeight),
                EmpHeightIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintHeight),
                EmpCreatinineValueEntryDate = patient.Parameters.DateCreatinineValue.DateTime(ProValueConverter.DateTimeFormat.Ymd),
                EmpCreatinineValuePressureIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintCreatinineValue),
                EmpParameterFreeTextPrintIndicator = StringConvertExtensions.ToBooleanOrNull(patient.Parameters.PrintFreetext),
                EmpDeliveryDate = patient.Parameters.DateOfDelivery.DateTime(ProValueConverter.DateTimeFormat.Ymd)
            };

            return galsavanPatient;
        }

        /// <summary>
        /// Pages and entries follow MedPlanBlock but use EMedPlanBlockEntry.
        /// </summary>
        public GalsavanMedPlanBlock EMedPlanBlock(ProEmpCarrierBlock carrierBlock)
        {
            return new GalsavanMedPlanBlock()
            {
                Page = carrierBlock.PageNumber,
                PageCount = carrierBlock.PageCount,
                Entries = new GalsavanMedPlanBlockEntryCollection(carrierBlock.MedicationEntries?.Select(entry => EMedPlanBlockEntry(entry)))
            };
        }

        public GalsavanMedPlanBlockEntry EMedPlanBlockEntry(ProEmpMedicationEntry medicationEntry)
        {
            // Object initializer assignments run in the written order, so Init is true while every
            // following property is assigned.
            var galsavanBlockEntry = new GalsavanMedPlanBlockEntry
            {
                Init = true,
                Type = ProEnumConverter.MedPlanBlockEntryType(medicationEntry.EntryType),
                Pzn = medicationEntry.Pzn,
                DrugName = medicationEntry.DrugName,
                ActiveSubstanceName = medicationEntry.ActiveSubstanceName.UnescapeTilde(),
                Strength = medicationEntry.Strength.UnescapeTilde(),
                PharmForm = medicationEntry.Pharmform,
                PharmFormCode = medicationEntry.PharmformCode,
                Dosage = medicationEntry.DosageSchedule.Dosage(),
                DosageQuantity = medicationEntry.DoseQuantity,
                DosageQuantityCode = medicationEntry.DoseQuantityCode,
                Reference = medicationEntry.Reference.UnescapeTilde(),
                Observation = medicationEntry.Observation.UnescapeTilde(),
                AdditionalText = medicationEntry.BindText,
                FreeText = medicationEntry.FreeText,
                Header = medicationEntry.SubHeading,
                HeaderCode = medicationEntry.SubHeadingCode,

                //Erweiterung für EMP
                EmpRecordedDate = medicationEntry.FirstEntryDate.DateTime(ProValueConverter.DateTimeFormat.Ymd),
                EmpLastChangeDate = medicationEntry.LastChangeDate.DateTime(ProValueConverter.DateTimeFormat.Ymd),
                EmpEndDate = medicationEntry.EndOfMedicationDate.DateTime(ProValueConverter.DateTimeFormat.Ymd),
                EmpComment = medicationEntry.Comment,
                EmpHistoricized = StringConvertExtensions.ToBooleanOrNull(medicationEntry.Historized),
                EmpPermanentMedicationIndicator = StringConvertExtensions.ToBooleanOrNull(medicationEntry.PermanentMedication),
                EmpBmpIndicator = StringConvertExtensions.ToBooleanOrNull(medicationEntry.PrintMedication),
                EmpPznCodeSystem = medicationEntry.PznCodeSystem
            };

            // Init is cleared only after all initializer assignments are done, so the returned
            // entry has Init false.
            galsavanBlockEntry.Init = false;

            return galsavanBlockEntry;
        }
    }
}
