using System.ComponentModel;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The binding list of the shared type lists. An item put into the empty list by the program is announced as a
    /// change of the list's properties, which makes a bound grid rebuild its rows, and then as a reset, which moves
    /// the bindings onto it: Mono's DataGridView takes an added first item for a row the user began in its new row,
    /// and fails.
    /// </summary>
    public class ECBindingList<T> : BindingList<T>
    {
        private bool _addingNew;

        protected override object AddNewCore()
        {
            // A grid's own new row adds through here: that add is announced as usual.
            _addingNew = true;
            try
            {
                return base.AddNewCore();
            }
            finally
            {
                _addingNew = false;
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (Count > 0 || _addingNew || !RaiseListChangedEvents)
            {
                base.InsertItem(index, item);
                return;
            }
            RaiseListChangedEvents = false;
            try
            {
                base.InsertItem(index, item);
            }
            finally
            {
                RaiseListChangedEvents = true;
            }
            OnListChanged(new ListChangedEventArgs(ListChangedType.PropertyDescriptorChanged, (PropertyDescriptor)null));
            ResetBindings();
        }
    }
}
