using System;
using System.Linq.Expressions;
using DalteRen.DataService.Enums;
using DalteRen.Medic.Entities;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;
/// <summary>
/// Represents a column in the red hand letters table.
/// </summary>
public sealed class GalsavanRedHandLettersTableColumn : Entity
{
    private string _Name;
    private GalsavanColumnSortType _SortType;
    private int _Width;
    private bool _AscendingVisible;
    private bool _DescendingVisible;
    /// <summary>
    /// Typed dynamic, so whatever SetOrderExpression stores is only checked at run time by the code
    /// that reads it.
    /// </summary>
    private dynamic _OrderByExpression;


    /// <summary>
    /// Gets or sets the name of the column.
    /// </summary>
    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }

    /// <summary>
    /// Gets or sets the type  of the column for sorting.
    /// </summary>
    public GalsavanColumnSortType SortType
    {
        get => _SortType;
        set => Set(ref _SortType, value, "SortType");
    }

    /// <summary>
    /// Gets or sets the width of the column.
    /// </summary>
    public int Width
    {
        get => _Width;
        set => Set(ref _Width, value, "Width");
    }

    /// <summary>
    /// Gets or sets whether the direction ascending is visible.
    /// </summary>
    public bool AscendingVisible
    {
        get => _AscendingVisible;
        set => Set(ref _AscendingVisible, value, "AscendingVisible");
    }

    /// <summary>
    /// Gets or sets whether the direction descending is visible.
    /// </summary>
    public bool DescendingVisible
    {
        get => _DescendingVisible;
        set => Set(ref _DescendingVisible, value, "DescendingVisible");
    }

    /// <summary>
    /// gets or sets expression to know how to order by the column 
    /// </summary>

    public dynamic OrderByExpression
    {
        get => _OrderByExpression;
        set => Set(ref _OrderByExpression, value);
    }
    /// <summary>
    /// sets the OrderByExpression
    /// </summary>

    public GalsavanRedHandLettersTableColumn SetOrderExpression<T>(Expression<Func<RedHandLetter, T>> expression)
    {
        _OrderByExpression = expression;
        return this;
    }

    /// <summary>
    /// Set the table column sort type state
    /// </summary>
    /// <param name="sortType">the sort type to set in</param>
    public void SetSortType(GalsavanColumnSortType sortType)
    {
        // Keeps the two arrow flags in step with the sort state: at most one of them is true.
        switch (sortType)
        {
            case GalsavanColumnSortType.None:
                AscendingVisible = false; DescendingVisible = false;
                break;
            case GalsavanColumnSortType.Ascending:
                AscendingVisible = true; DescendingVisible = false;
                break;
            case GalsavanColumnSortType.Descending:
                AscendingVisible = false; DescendingVisible = true;
                // Any value other than these three leaves both flags as they were, but SortType is
                // still updated.
                break;
        }
        // Assigned after the flags, so SortType changes last.
        SortType = sortType;
    }
}
