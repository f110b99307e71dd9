/*
 * Models one entry with a type, a validity window, a creation date, an optional hint and an
 * alternative package group, plus a collection type for lists of them. Type, Hint and
 * AlternativePackageGroup are references to other entity classes. No constructor creates them, so
 * they stay null until assigned. All setters go through the base class Set helper with the
 * property's name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanArv : Entity
    {
        private GalsavanArvType _Type;
        private DateTime? _ValidFrom;
        private DateTime? _ValidTo;
        private DateTime? _CreatedDate;
        private GalsavanArvHint _Hint;
        private GalsavanArvPackageGroup _AlternativePackageGroup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // Id comes from the Entity base and is the only value in the debugger summary.
                return CSharp.DebuggerDisplay<GalsavanArv>(
                    "Id = {0}",
                    Id);
            }
        }


        public GalsavanArvType Type
        {
            get { return _Type; }
            set { Set(ref _Type, value, nameof(Type)); }
        }

        /// <summary>
        /// ValidFrom and ValidTo may each be null, and no check keeps ValidFrom before ValidTo.
        /// </summary>
        public DateTime? ValidFrom
        {
            get { return _ValidFrom; }
            set { Set(ref _ValidFrom, value, nameof(ValidFrom)); }
        }

        public DateTime? ValidTo
        {
            get { return _ValidTo; }
            set { Set(ref _ValidTo, value, nameof(ValidTo)); }
        }

        public DateTime? CreatedDate
        {
            get { return _CreatedDate; }
            set { Set(ref _CreatedDate, value, nameof(CreatedDate)); }
        }

        public GalsavanArvHint Hint
        {
            get { return _Hint; }
            set { Set(ref _Hint, value, nameof(Hint)); }
        }

        public GalsavanArvPackageGroup AlternativePackageGroup
        {
            get { return _AlternativePackageGroup; }
            set { Set(ref _AlternativePackageGroup, value, nameof(AlternativePackageGroup)); }
        }
    }


    public sealed class GalsavanArvCollection : DataServiceEntityCollection<GalsavanArv>
    {
        public GalsavanArvCollection()
        {
        }

        public GalsavanArvCollection(IEnumerable<GalsavanArv> arvs)
            : base(arvs)
        {
        }

        /// <summary>
        /// Both the sequence and totalCount pass straight to DataServiceEntityCollection.
        /// </summary>
        public GalsavanArvCollection(IEnumerable<GalsavanArv> arvs, int totalCount)
            : base(arvs, totalCount)
        {
        }
    }
}
