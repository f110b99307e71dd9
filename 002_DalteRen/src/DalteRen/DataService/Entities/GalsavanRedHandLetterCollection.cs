using System.Collections.Generic;

namespace DalteRen.DataService.Entities;
/// <summary>
/// a collection of red hand letters
/// </summary>
public sealed class GalsavanRedHandLetterCollection : DataServiceEntityCollection<GalsavanRedHandLetter>
{
    /// <summary>
    /// a new instance
    /// </summary>
    public GalsavanRedHandLetterCollection()
    { }
    /// <summary>
    /// a new instance
    /// </summary>
    /// <param name="redHandLetters">the list of red hand letters</param>
    public GalsavanRedHandLetterCollection(IEnumerable<GalsavanRedHandLetter> redHandLetters)
        : base(redHandLetters)
    { }
    /// <summary>
    /// a new instance
    /// </summary>
    /// <param name="redHandLetters">the list of red hand letters</param>
    /// <param name="totalCount">the count of the list</param>
    public GalsavanRedHandLetterCollection(IEnumerable<GalsavanRedHandLetter> redHandLetters, int totalCount)
        : base(redHandLetters, totalCount)
    { }
}
