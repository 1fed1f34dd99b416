// Stand-in for the DevExpress.XtraBars.Ribbon collections (DevExpress WinForms): pages, groups, categories and
// items of a ribbon. A collection tells its owner when it or one of its parts changes, so the ribbon redraws.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    internal interface IRibbonPart
    {
        event Action Changed;
    }

    public class RibbonCollection<T> : Collection<T>
    {
        internal event Action Changed;

        public void AddRange(T[] items)
        {
            foreach (T item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item is IRibbonPart part) part.Changed += OnChanged;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            if (this[index] is IRibbonPart part) part.Changed -= OnChanged;
            base.RemoveItem(index);
            OnChanged();
        }

        private void OnChanged() { Changed?.Invoke(); }
    }
}
