/*
 * Models one typed text entry with a title, an optional file name, an optional age window and an
 * optional date, together with a collection type that holds many of them. Every setter passes its
 * backing field by reference to the base class Set helper along with the property's name, so
 * outside code never writes the private fields directly. The debugger summary shows the title
 * only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    /// <summary>
    /// The nq specifier makes the debugger show the text from the DebuggerDisplay property without
    /// surrounding quotes.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanAmr : Entity
    {
        private GalsavanAmrType _Type;
        private string _Title;
        private string _Text;
        private string _FileName;
        private int? _AgeFrom;
        private int? _AgeTo;
        private DateTime? _Limitation;

        /// <summary>
        /// Hidden from the debugger's member list, so it shows up only as the row summary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return CSharp.DebuggerDisplay<GalsavanAmr>(
                    "Title = {0}",
                    Title.ToQuoted());
            }
        }


        public GalsavanAmrType Type
        {
            get { return _Type; }
            set { Set(ref _Type, value, nameof(Type)); }
        }

        public string Title
        {
            get { return _Title; }
            set { Set(ref _Title, value, nameof(Title)); }
        }

        public string Text
        {
            get { return _Text; }
            set { Set(ref _Text, value, nameof(Text)); }
        }

        public string FileName
        {
            get { return _FileName; }
            set { Set(ref _FileName, value, nameof(FileName)); }
        }

        /// <summary>
        /// AgeFrom and AgeTo are independent nullable values; nothing here requires AgeFrom to be
        /// at most AgeTo, or both to be set.
        /// </summary>
        public int? AgeFrom
        {
            get { return _AgeFrom; }
            set { Set(ref _AgeFrom, value, nameof(AgeFrom)); }
        }

        public int? AgeTo
        {
            get { return _AgeTo; }
            set { Set(ref _AgeTo, value, nameof(AgeTo)); }
        }

        public DateTime? Limitation
        {
            get { return _Limitation; }
            set { Set(ref _Limitation, value, nameof(Limitation)); }
        }
    }


    public sealed class GalsavanAmrCollection : DataServiceEntityCollection<GalsavanAmr>
    {
        public GalsavanAmrCollection()
        {
        }

        public GalsavanAmrCollection(IEnumerable<GalsavanAmr> amrs)
            : base(amrs)
        {
        }

        /// <summary>
        /// totalCount goes to the base constructor unchanged; this class does not compare it with
        /// the number of items in amrs.
        /// </summary>
        public GalsavanAmrCollection(IEnumerable<GalsavanAmr> amrs, int totalCount)
            : base(amrs, totalCount)
        {
        }
    }
}
