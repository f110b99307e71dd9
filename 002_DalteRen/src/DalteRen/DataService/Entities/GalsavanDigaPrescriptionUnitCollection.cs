/*
 * A typed collection of GalsavanDigaPrescriptionUnit entities. It can be created empty, filled
 * from a sequence, or filled from a sequence with a totalCount that is forwarded unchanged to the
 * DataServiceEntityCollection base.
 */
namespace DalteRen.DataService.Entities;

public sealed class GalsavanDigaPrescriptionUnitCollection : DataServiceEntityCollection<GalsavanDigaPrescriptionUnit>
{
    public GalsavanDigaPrescriptionUnitCollection()
    { }

    public GalsavanDigaPrescriptionUnitCollection(System.Collections.Generic.IEnumerable<GalsavanDigaPrescriptionUnit> prescriptionUnits)
        : base(prescriptionUnits)
    { }

    public GalsavanDigaPrescriptionUnitCollection(System.Collections.Generic.IEnumerable<GalsavanDigaPrescriptionUnit> prescriptionUnits, int totalCount)
        : base(prescriptionUnits, totalCount)
    { }
}
