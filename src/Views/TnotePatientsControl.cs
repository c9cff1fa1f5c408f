/*
 * Date-range search for patients who have notes. Two pickers and a button raise OnSearch with both
 * ends as yyyyMMdd strings. A single-pick list shows one row per TnotePatient and raises
 * OnSelected with the picked one. The owner fills the pickers through SetSearch and the rows
 * through SetData.
 */
using beldaNia.Tnote.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace beldaNia.Tnote.Views
{
    /// <summary>
    /// Date range search and the patients with notes in that range.
    /// </summary>
    public class TnotePatientsControl : UserControl, ITnotePatientsControl
    {
        internal readonly DateTimePicker StartPicker = new() { Width = 110, Format = DateTimePickerFormat.Short };
        internal readonly DateTimePicker EndPicker = new() { Width = 110, Format = DateTimePickerFormat.Short };
        internal readonly Button SearchButton = new() { Text = "검색", AutoSize = true };
        internal readonly ListView PatientList;

        public event Action<TnoteSearch> OnSearch;
        public event Action<TnotePatient> OnSelected;

        public TnotePatientsControl()
        {
            PatientList = PickList.Create<TnotePatient>(patient => OnSelected?.Invoke(patient), "차트", "이름", "최근일");
            // Only the pickers' dates are used. A start after the end is passed on as it is.
            SearchButton.Click += (s, e) => OnSearch?.Invoke(new TnoteSearch()
            {
                StartYmd = StartPicker.Value.ToString("yyyyMMdd"),
                EndYmd = EndPicker.Value.ToString("yyyyMMdd"),
            });

            var bar = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { StartPicker, EndPicker, SearchButton });
            Controls.Add(PatientList);
            // The bar is added last, so it docks to the top first and the list fills the space
            // below it.
            Controls.Add(bar);
        }

        public void SetData(List<TnotePatient> tnotePatients)
        {
            PatientList.Items.Clear();
            foreach (var patient in tnotePatients)
            {
                // Tag carries the patient, and PickList hands it back when the row is picked. The
                // third column is labelled as the latest day.
                PatientList.Items.Add(new ListViewItem(new[] { patient.Chart, patient.Suname, patient.Ymd }) { Tag = patient });
            }
        }

        public void SetSearch(TnoteSearch search)
        {
            StartPicker.Value = search.StartDate;
            EndPicker.Value = search.EndDate;
        }
    }
}
