/*
 * Base for view models that notify bindings: a property setter passes its backing field to Set,
 * which stores the value and raises PropertyChanged only on a real change, with the compiler
 * filling in the calling property's name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GalsavanFramework.UI.Data
{
    /// <summary>
    /// Basis für Objekte, die Änderungen ihrer Eigenschaften melden.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // When the values are equal by the type's default comparer, nothing is written and no
            // event fires.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
