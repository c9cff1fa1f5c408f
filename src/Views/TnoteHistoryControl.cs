using beldaNia.Tnote.Models;
using System;
using System.Windows.Forms;

namespace beldaNia.Tnote.Views
{
    /// <summary>
    /// One patient's note history: day, kind and writer of each note.
    /// </summary>
    public class TnoteHistoryControl : UserControl, ITnoteHistoryControl
    {
        internal readonly Label PatientLabel = new() { Dock = DockStyle.Top, Height = 24 };
        internal readonly ListView HistoryList = new() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };

        public event Action<pelnodexModels.Cs2002.Tnote> OnHistorySelected;

        public TnoteHistoryControl()
        {
            HistoryList.Columns.Add("일자", 90);
            HistoryList.Columns.Add("구분", 60);
            HistoryList.Columns.Add("작성자", 90);
            HistoryList.SelectedIndexChanged += (s, e) =>
            {
                if (HistoryList.SelectedItems.Count > 0)
                {
                    OnHistorySelected?.Invoke((TnoteHistory)HistoryList.SelectedItems[0].Tag);
                }
            };
            Controls.Add(HistoryList);
            Controls.Add(PatientLabel);
        }

        public void SetData(TnoteHistoryDto tnotes)
        {
            PatientLabel.Text = tnotes.Chart + " " + tnotes.Suname;
            HistoryList.Items.Clear();
            foreach (var history in tnotes.Histories)
            {
                HistoryList.Items.Add(new ListViewItem(new[] { history.Ymd, history.Kind, history.UserName }) { Tag = history });
            }
        }
    }
}
