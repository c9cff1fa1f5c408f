/*
 * Shows one patient's note history: a label with chart and name above a single-pick list with one
 * row per entry, giving day, kind and writer. Picking a row raises OnHistorySelected with that
 * TnoteHistory, which is passed as a Tnote.
 */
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
        internal readonly ListView HistoryList;

        public event Action<pelnodexModels.Cs2002.Tnote> OnHistorySelected;

        public TnoteHistoryControl()
        {
            HistoryList = PickList.Create<TnoteHistory>(history => OnHistorySelected?.Invoke(history), "일자", "구분", "작성자");
            Controls.Add(HistoryList);
            // The label is added last, so it docks to the top first and the list fills the rest.
            Controls.Add(PatientLabel);
        }

        public void SetData(TnoteHistoryDto historyDto)
        {
            PatientLabel.Text = historyDto.Chart + " " + historyDto.Suname;
            // The list is cleared first, so each SetData replaces the rows rather than adding to
            // them.
            HistoryList.Items.Clear();
            foreach (var history in historyDto.Histories)
            {
                HistoryList.Items.Add(new ListViewItem(new[] { history.Ymd, history.Kind, history.UserName }) { Tag = history });
            }
        }
    }
}
