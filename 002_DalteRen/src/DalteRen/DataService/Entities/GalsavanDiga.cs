/*
 * Entity for a Diga record: name, summary and status, modules, documents, link texts and a
 * manufacturer. Each setter passes its property name to Entity.Set. Two helpers flatten the
 * modules, their prescription units and those units' indication catalogs into strings.
 * GetAutoCompleteEntries builds a lazy, de-duplicated list. GetSearchValues builds a lower-cased
 * list that keeps duplicates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanDiga : Entity
    {
        private string _Name;
        private string _Summary;
        private string _Status;
        private GalsavanDigaModuleCollection _Modules;
        private GalsavanDigaDocument _HealthcareProfessionalInformation;
        private string _CompanyInformationWebsite;
        private string _InstructionManual;
        private string _HelpAndSupport;
        private GalsavanDigaDocument _ProtectionAndDataSecurity;
        private GalsavanDigaDocument _PositiveSupplyEffect;
        private GalsavanDigaManufacturer _Manufacturer;


        /// <summary>
        /// The DebuggerDisplay attribute above uses this to show the id and the quoted name.
        /// </summary>
        [NotNull]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanDiga>("Id = {0}, Name = {1}",
                                                                          Id,
                                                                          new QuotedString(Name));


        [CanBeNull]
        public string Name
        {
            get => _Name;
            // The nameof argument given to Set must match the property, so keep it in step when
            // renaming.
            set => Set(ref _Name, value, nameof(Name));
        }


        [CanBeNull]
        public string Summary
        {
            get => _Summary;
            set => Set(ref _Summary, value, nameof(Summary));
        }


        [CanBeNull]
        public string Status
        {
            get => _Status;
            set => Set(ref _Status, value, nameof(Status));
        }


        /// <summary>
        /// Both helpers treat a null Modules as empty through their ?? fallbacks. Elements nested
        /// inside a module are not null-checked.
        /// </summary>
        [CanBeNull]
        public GalsavanDigaModuleCollection Modules
        {
            get => _Modules;
            set => Set(ref _Modules, value, nameof(Modules));
        }


        [CanBeNull]
        public GalsavanDigaDocument HealthcareProfessionalInformation
        {
            get => _HealthcareProfessionalInformation;
            set => Set(ref _HealthcareProfessionalInformation, value, nameof(HealthcareProfessionalInformation));
        }


        [CanBeNull]
        public string CompanyInformationWebsite
        {
            get => _CompanyInformationWebsite;
            set => Set(ref _CompanyInformationWebsite, value, nameof(CompanyInformationWebsite));
        }


        [CanBeNull]
        public string InstructionManual
        {
            get => _InstructionManual;
            set => Set(ref _InstructionManual, value, nameof(InstructionManual));
        }


        [CanBeNull]
        public string HelpAndSupport
        {
            get => _HelpAndSupport;
            set => Set(ref _HelpAndSupport, value, nameof(HelpAndSupport));
        }


        [CanBeNull]
        public GalsavanDigaDocument ProtectionAndDataSecurity
        {
            get => _ProtectionAndDataSecurity;
            set => Set(ref _ProtectionAndDataSecurity, value, nameof(ProtectionAndDataSecurity));
        }


        [CanBeNull]
        public GalsavanDigaDocument PositiveSupplyEffect
        {
            get => _PositiveSupplyEffect;
            set => Set(ref _PositiveSupplyEffect, value, nameof(PositiveSupplyEffect));
        }


        [CanBeNull]
        public GalsavanDigaManufacturer Manufacturer
        {
            get => _Manufacturer;
            set => Set(ref _Manufacturer, value, nameof(Manufacturer));
        }


        [NotNull]
        public IEnumerable<string> GetAutoCompleteEntries()
        {
            // Union is deferred, so the result reflects the state when it is enumerated.
            // Duplicates are dropped in first-seen order: name, company, categories, indication
            // codes, then indication names. A null Name or a missing Manufacturer adds a null
            // entry rather than being skipped.
            return new[] { Name, Manufacturer?.CompanyName }
                  .Union(Modules?.Select(x => x.Category) ?? Enumerable.Empty<string>())
                  .Union(Modules?.SelectMany(x => x.PrescriptionUnits.SelectMany(y => y.IndicationsCatalog.Select(z => z.Code))) ?? Enumerable.Empty<string>())
                  .Union(Modules?.SelectMany(x => x.PrescriptionUnits.SelectMany(y => y.IndicationsCatalog.Select(z => z.Name))) ?? Enumerable.Empty<string>());
        }


        [NotNull]
        public IEnumerable<string> GetSearchValues(bool name, bool category, bool company, bool icd)
        {
            // Unlike GetAutoCompleteEntries, this list is built right away and keeps duplicates.
            // Every value is lower-cased with the current culture.
            var result = new List<string>();

            if (name && Name != null) result.Add(Name.ToLower());

            // Category is lower-cased with no null check, so every module needs a non-null
            // Category.
            if (category) result.AddRange(Modules?.Select(x => x.Category.ToLower()) ?? Enumerable.Empty<string>());

            // A missing Manufacturer adds a null entry. A present Manufacturer needs a non-null
            // CompanyName.
            if (company) result.Add(Manufacturer?.CompanyName.ToLower());

            if (icd)
            {
                // Codes are added before names, so a catalog entry with a null Code or Name fails
                // here.
                result.AddRange(Modules?.SelectMany(x => x.PrescriptionUnits.SelectMany(y => y.IndicationsCatalog.Select(z => z.Code.ToLower()))) ?? Enumerable.Empty<string>());
                result.AddRange(Modules?.SelectMany(x => x.PrescriptionUnits.SelectMany(y => y.IndicationsCatalog.Select(z => z.Name.ToLower()))) ?? Enumerable.Empty<string>());
            }

            return result;
        }
    }
}
