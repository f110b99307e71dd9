/*
 * Generic observation entity: subclasses set ObservationProfile and may override the typed Value.
 */
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
    public class VosObservation<TValue> : VosEntity
    {
        protected string ObservationProfile;

        public virtual TValue Value { get; set; }
    }
}
