namespace ValbeRia.Fhir.Entities.Stu3
{
    using System.Collections.ObjectModel;
    using Hl7.Fhir.Model;
    using Newtonsoft.Json;
    using GalsavanFramework.Extensions;
    using ValbeRia.Data;
    using ValbeRia.Fhir.Entities.Stu3.Base;

    public class VosAddress : VosEntity
    {
        /// <summary>
        /// Gets or sets the type element.
        /// </summary>
        public Address.AddressType? Type { get; set; }

        /// <summary>
        /// Gets or sets the use element.
        /// </summary>
        public Address.AddressUse? Use { get; set; }

        /// <summary>
        /// Gets or sets the line element.
        /// </summary>
        public ObservableCollection<string>? Lines { get; set; }

        /// <summary>
        /// Gets or sets the street element.
        /// </summary>
        public string? Street { get; set; }

        /// <summary>
        /// Gets or sets the housenumber element.
        /// </summary>
        public string? HouseNumber { get; set; }

        /// <summary>
        /// Gets or sets the address suffix element.
        /// </summary>
        public string? AddressSuffix { get; set; }

        /// <summary>
        /// Gets or sets the POBox element.
        /// </summary>
        public string? PoBox { get; set; }

        /// <summary>
        /// Gets or sets the state element.
        /// </summary>
        public string? State { get; set; }

        /// <summary>
        /// Gets or sets the ZipCode element.
        /// </summary>
        public string? ZipCode { get; set; }

        /// <summary>
        /// Gets or sets the city element.
        /// </summary>
        public string? City { get; set; }

        /// <summary>
        /// Gets or sets the country code element.
        /// </summary>
        public string? CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the text element.
        /// </summary>
        public string? Text { get; set; }

        /// <summary>
        /// Lines and Text are not checked, so an address holding only those counts as empty.
        /// </summary>
        [JsonIgnore]
        public override bool IsEmpty
        {
            get
            {
                // Type or Use alone is enough to make the address non-empty.
                if (this.Type.HasValue)
                {
                    return false;
                }

                if (this.Use.HasValue)
                {
                    return false;
                }

                // IsNullOrEmpty is used here, so a whitespace-only value counts as content.
                // VosOrganization, by contrast, treats whitespace as blank.
                if (!this.Street.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.HouseNumber.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.AddressSuffix.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.PoBox.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.ZipCode.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.State.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.City.IsNullOrEmpty())
                {
                    return false;
                }

                if (!this.CountryCode.IsNullOrEmpty())
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Lines is never null after construction, even though the type allows it.
        /// </summary>
        public VosAddress()
        {
            this.Lines = new ObservableCollection<string>();
        }
    }
}
