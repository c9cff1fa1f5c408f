using System;
using System.Windows.Forms;

namespace beldaNia.Tnote.Views
{
    /// <summary>
    /// A details list, one row picked at a time, that hands on the picked row's Tag.
    /// </summary>
    internal static class PickList
    {
        internal static ListView Create<T>(Action<T> picked, params string[] columns)
        {
            var list = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            foreach (var column in columns)
            {
                list.Columns.Add(column, 85);
            }
            list.SelectedIndexChanged += (s, e) =>
            {
                if (list.SelectedItems.Count > 0)
                {
                    picked((T)list.SelectedItems[0].Tag);
                }
            };
            return list;
        }
    }
}
