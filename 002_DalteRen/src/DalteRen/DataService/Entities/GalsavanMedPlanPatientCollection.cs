/*
 * Typed collection of GalsavanMedPlanPatient items; like the other entity collections it only
 * forwards its constructor arguments, including an optional totalCount, to
 * DataServiceEntityCollection.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanMedPlanPatientCollection : DataServiceEntityCollection<GalsavanMedPlanPatient>
    {
        public GalsavanMedPlanPatientCollection()
        {
        }

        public GalsavanMedPlanPatientCollection(IEnumerable<GalsavanMedPlanPatient> medPlanPatients) : base(medPlanPatients)
        {
        }

        public GalsavanMedPlanPatientCollection(IEnumerable<GalsavanMedPlanPatient> medPlanPatients, Int32 totalCount) : base(medPlanPatients, totalCount)
        {
        }
    }
}
