using System;
using DalteRen.Medic.Entities;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;
/// <summary>
/// a class that represents a Red Hand Letter
/// </summary>
public sealed class GalsavanRedHandLetter : Entity
{
    private string _Name;
    private string _NameShort;
    private string _DescriptionShort;
    /// <summary>
    /// Both dates default to DateTime.MinValue until they are set.
    /// </summary>
    private DateTime _ValidFrom;
    private DateTime _ValidTo;
    private RedHandLetterDocument _Document;

    /// <summary>
    /// gets a value indicating whether the letter is still valid
    /// </summary>
    public bool IsStillValid
    {
        get
        {
            // Compares against midnight today in local time, so a ValidTo anywhere today still
            // counts as valid. A MinValue ValidTo counts as expired, and ValidFrom plays no part.
            return _ValidTo >= DateTime.Now.Date;
        }
    }
    /// <summary>
    /// the id of the letter
    /// </summary>
    public Guid Id { get; set; }
    /// <summary>
    /// the name of the letter
    /// </summary>
    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }
    /// <summary>
    /// the short name of the letter
    /// </summary>
    public string NameShort
    {
        get => _NameShort;
        set => Set(ref _NameShort, value, "NameShort");
    }
    /// <summary>
    /// the short description
    /// </summary>
    public string DescriptionShort
    {
        get => _DescriptionShort;
        set => Set(ref _DescriptionShort, value, "DescriptionShort");

    }
    /// <summary>
    /// The date the letter is valid from
    /// </summary>
    public DateTime ValidFrom
    {
        get => _ValidFrom;
        set => Set(ref _ValidFrom, value, "ValidFrom");

    }
    /// <summary>
    /// The date the letter is valid to
    /// </summary>
    public DateTime ValidTo
    {
        get => _ValidTo;
        set => Set(ref _ValidTo, value, "ValidTo");

    }
    /// <summary>
    /// a reference to document of the letter
    /// </summary>
    public RedHandLetterDocument Document
    {
        get => _Document;
        set => Set(ref _Document, value, "Document");
    }

}
