/*
 * Typed collection of GalsavanAlternativeDiscountAgreement items that adds no members and only
 * forwards to the DataServiceEntityCollection base. Use the parameterless constructor for an empty
 * list, the sequence constructor to fill it, or the overload that also passes totalCount through
 * unchanged.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanAlternativeDiscountAgreementCollection : DataServiceEntityCollection<GalsavanAlternativeDiscountAgreement>
    {
        public GalsavanAlternativeDiscountAgreementCollection()
        {
        }

        public GalsavanAlternativeDiscountAgreementCollection(IEnumerable<GalsavanAlternativeDiscountAgreement> alternativeDiscountAgreements) : base(alternativeDiscountAgreements)
        {
        }

        public GalsavanAlternativeDiscountAgreementCollection(IEnumerable<GalsavanAlternativeDiscountAgreement> alternativeDiscountAgreements, Int32 totalCount) : base(alternativeDiscountAgreements, totalCount)
        {
        }
    }
}
