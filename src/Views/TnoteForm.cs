/*
 * A passive lookup window for notes. Its own controls and its patients and history panels raise
 * events, which are forwarded one to one for a presenter to handle. The presenter fills the window
 * back through the setters: the chart, day and kind boxes, the patient rows, the history and the
 * page images. FormHandler builds the window and assigns it to the presenter, and Load raises
 * OnLoadForm when the window is first shown.
 */
using beldaNia.Tnote.Models;
using pelnodexModels.Cs2002;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace beldaNia.Tnote.Views
{
    /// <summary>
    /// tClick note lookup: patients by date range, the selected note's pages and its patient's history.
    /// </summary>
    public class TnoteForm : Form, ITnoteView
    {
        /// <summary>
        /// The handle of the window that opened this one, handed out unchanged by
        /// GetParentFormHandle.
        /// </summary>
        private readonly IntPtr _parentFormHandle;

        /// <summary>
        /// The controls are internal and are read and driven directly by the form tests.
        /// </summary>
        internal readonly TnotePatientsControl PatientsControl = new() { Dock = DockStyle.Left, Width = 300 };
        internal readonly TnoteHistoryControl HistoryControl = new() { Dock = DockStyle.Right, Width = 260 };
        internal readonly TextBox ChartBox = new() { Width = 90 };
        internal readonly DateTimePicker DayPicker = new() { Width = 110, Format = DateTimePickerFormat.Short };
        internal readonly ComboBox KindCombo = new() { Width = 80 };
        internal readonly Button SearchButton = new() { Text = "조회", AutoSize = true };
        internal readonly CheckBox ShowAllUsersCheck = new() { Text = "전체 사용자", AutoSize = true };
        internal readonly FlowLayoutPanel ImagePanel = new() { Dock = DockStyle.Fill, AutoScroll = true };

        public event Action OnLoadForm;
        public event Action<TnoteSelect> OnSearchClick;
        public event Action<pelnodexModels.Cs2002.Tnote> OnHistorySelected;
        public event Action<TnotePatient> OnTnotePatientsSelected;
        public event Action<TnoteSearch> OnTnotePatientsSearch;
        public event Action<bool> OnShowAllUsersCheckChanged;

        public TnoteForm(IntPtr parentFormHandle)
        {
            _parentFormHandle = parentFormHandle;
            Size = new Size(1000, 650);

            var bar = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { ChartBox, DayPicker, KindCombo, SearchButton, ShowAllUsersCheck });
            // Docking runs from the last-added control back to the first. The bar takes the full
            // top edge first, then the two panels take the left and right sides below it, and
            // ImagePanel fills whatever remains.
            Controls.AddRange(new Control[] { ImagePanel, PatientsControl, HistoryControl, bar });

            Load += (s, e) => OnLoadForm?.Invoke();
            // The search is built from the current control values, with the day as yyyyMMdd. Kind
            // is the combo's text, so it can be typed text that is not in the list.
            SearchButton.Click += (s, e) => OnSearchClick?.Invoke(new TnoteSelect()
            {
                Chart = ChartBox.Text,
                Ymd = DayPicker.Value.ToString("yyyyMMdd"),
                Kind = KindCombo.Text,
            });
            ShowAllUsersCheck.CheckedChanged += (s, e) => OnShowAllUsersCheckChanged?.Invoke(ShowAllUsersCheck.Checked);
            PatientsControl.OnSearch += search => OnTnotePatientsSearch?.Invoke(search);
            PatientsControl.OnSelected += patient => OnTnotePatientsSelected?.Invoke(patient);
            HistoryControl.OnHistorySelected += tnote => OnHistorySelected?.Invoke(tnote);
        }

        public IntPtr GetParentFormHandle() => _parentFormHandle;

        public void SetPatientsSearch(TnoteSearch search) => PatientsControl.SetSearch(search);

        public void SetTnotePatients(List<TnotePatient> tnotePatients) => PatientsControl.SetData(tnotePatients);

        public void SetHistory(TnoteHistoryDto historyDto) => HistoryControl.SetData(historyDto);

        public void SetSelect(TnoteSelect select)
        {
            ChartBox.Text = select.Chart;
            DayPicker.Value = select.Date;
            KindCombo.Text = select.Kind;
        }

        public void SetComboKinds(List<string> list)
        {
            // AddRange appends, so each call adds the whole list again after any entries already
            // there.
            KindCombo.Items.AddRange(list.ToArray());
        }

        public void SetTnoteItems(List<TnoteItem> tnoteItems)
        {
            // Disposing a child also removes it from ImagePanel.Controls. Taking index 0 each time
            // therefore empties the panel, where a foreach would change the collection while
            // walking it.
            while (ImagePanel.Controls.Count > 0)
            {
                ImagePanel.Controls[0].Dispose();
            }
            foreach (var item in tnoteItems)
            {
                // Image.FromStream needs its stream to stay open for as long as the image is used,
                // so the MemoryStream is not disposed. AutoSize gives each box its page's own
                // size.
                ImagePanel.Controls.Add(new PictureBox()
                {
                    Image = Image.FromStream(new MemoryStream(item.Image)),
                    SizeMode = PictureBoxSizeMode.AutoSize,
                });
            }
        }
    }
}
