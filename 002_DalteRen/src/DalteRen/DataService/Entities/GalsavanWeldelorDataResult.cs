/*
 * Wraps a GalsavanWeldelorDataCollection as a result object. The constructor stores the argument
 * as passed, null included, and the property stays settable.
 */
namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorDataResult
{
    public GalsavanWeldelorDataCollection WeldelorData
    {
        get;
        set;
    }

    public GalsavanWeldelorDataResult(GalsavanWeldelorDataCollection weldelorData)
    {
        WeldelorData = weldelorData;
    }
}
