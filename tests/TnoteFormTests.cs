/*
 * Drives the note form through FormHandler, as the caller does, with the stub repositories, a real
 * EventHub, user doc1 and parent handle 7. The test instance registers on the hub for
 * TClickToCallerData, so _sent records every reply the form sends, and SentCharts writes each
 * reply as handle:chart. xUnit makes a new instance for each test, so every test starts with a
 * fresh database and a freshly shown form. Results are read from the form's internal controls:
 * patient charts, history days, and page widths, which equal note Ids.
 */
using beldaNia.Tnote.Views;
using beldaNia.UIHandler;
using pelnodexModCommon;
using pelnodexModCommon.Hubs;
using pelnodexRefInterface;
using pelnodexRepositories.Cs2002;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static beldaNia.Tnote.Tests.TestDb;

namespace beldaNia.Tnote.Tests
{
    /// <summary>
    /// Each job of the form, opened through FormHandler as the caller opens it.
    /// </summary>
    public class TnoteFormTests : IDisposable
    {
        private readonly EventHub _hub = new();
        private readonly List<TClickToCallerData> _sent = new();
        private readonly TnoteForm _form;

        public TnoteFormTests()
        {
            // The notes are: 1 (chart 100, 1 day back, doc1), 2 (chart 100, today, 병동, nurse1), 3
            // (chart 200, 2 days back, DOC1), 4 (chart 300, 20 days back) and 5 (chart 100, 20
            // days back, 병동). doc1's own notes, with case ignored, are 1, 3, 4 and 5.
            Open(Note(1, "100", 1), Note(2, "100", 0, "병동", "nurse1"), Note(3, "200", 2, "진료", "DOC1"),
                Note(4, "300", 20), Note(5, "100", 20, "병동"));
            _hub.Register<TClickToCallerData>(this, _sent.Add);
            var user = new ActiveUser() { Id = "doc1", Name = "김의사" };
            var handler = new FormHandler(_hub, user, new TnoteRepository(), new TnoteItemRepository());
            _form = (TnoteForm)handler.CreateTnoteForm(new CreateTnoteFormArgs()
            {
                ParentFormHandle = (IntPtr)7, Chart = "100", Ymd = Day(1), Kind = "진료",
            });
            // Show raises Load, and with it the form's OnLoadForm.
            _form.Show();
        }

        public void Dispose() => _form.Dispose();

        private IEnumerable<string> Patients => _form.PatientsControl.PatientList.Items.Cast<ListViewItem>().Select(i => i.Text);
        private IEnumerable<string> Histories => _form.HistoryControl.HistoryList.Items.Cast<ListViewItem>().Select(i => i.Text);
        private IEnumerable<int> Pages => _form.ImagePanel.Controls.Cast<PictureBox>().Select(p => p.Image.Width);
        private IEnumerable<string> SentCharts => _sent.Select(d => d.ParentFormHandle + ":" + d.Chart);

        [Fact]
        public void Opening_ShowsOwnPatientsOfLastWeekTheNoteAndItsHistory_AndSendsNothing()
        {
            Assert.Equal("tClick 노트 조회 - 김의사(doc1)", _form.Text);
            // Only notes 1 and 3 are doc1's and within the last week: note 2 belongs to nurse1,
            // and notes 4 and 5 are 20 days back.
            Assert.Equal(new[] { "100", "200" }, Patients);
            // Chart 100, one day back and 진료 match note 1, whose page is 1 pixel wide.
            Assert.Equal(new[] { 1 }, Pages);
            Assert.Equal("100 홍길동", _form.HistoryControl.PatientLabel.Text);
            // Chart 100's own notes are 1 and 5; note 2 is left out because it was written by
            // nurse1.
            Assert.Equal(new[] { Day(1), Day(20) }, Histories);
            Assert.Empty(_sent);
        }

        [Fact]
        public void DateRangeSearch_ListsThePatientsOfThatRange()
        {
            // Only the start moves, to 25 days back, which brings in note 4 and so chart 300.
            _form.PatientsControl.StartPicker.Value = DateTime.Today.AddDays(-25);
            _form.PatientsControl.SearchButton.PerformClick();
            Assert.Equal(new[] { "100", "200", "300" }, Patients);
        }

        [Fact]
        public void PickingAPatient_SelectsItsLatestNote_AndTellsTheCaller()
        {
            // Row 1 is chart 200, whose only note is note 3, from two days back. The reply carries
            // handle 7.
            _form.PatientsControl.PatientList.Items[1].Selected = true;
            Assert.Equal(Day(2), _form.DayPicker.Value.ToString("yyyyMMdd"));
            Assert.Equal(new[] { 3 }, Pages);
            Assert.Equal("200 김영희", _form.HistoryControl.PatientLabel.Text);
            Assert.Equal(new[] { "7:200" }, SentCharts);
        }

        [Fact]
        public void SearchByChartDayAndKind_ShowsThatNote_AndAChartWithNoNoteClearsTheImages()
        {
            _form.ChartBox.Text = "100";
            _form.DayPicker.Value = DateTime.Today.AddDays(-20);
            _form.KindCombo.Text = "병동";
            // Chart 100, 20 days back and 병동 find note 5.
            _form.SearchButton.PerformClick();
            Assert.Equal(new[] { 5 }, Pages);

            _form.ChartBox.Text = "999";
            // Chart 999 keeps the same day and kind and matches no note, so the panel is emptied.
            // Both searches still send a reply to the caller.
            _form.SearchButton.PerformClick();
            Assert.Empty(Pages);
            Assert.Equal(new[] { "7:100", "7:999" }, SentCharts);
        }

        [Fact]
        public void PickingAHistoryRow_ShowsThatNote()
        {
            // Row 1 of chart 100's history is the note from 20 days back, note 5, and picking it
            // copies its chart, day and kind into the search boxes.
            _form.HistoryControl.HistoryList.Items[1].Selected = true;
            Assert.Equal(new[] { 5 }, Pages);
            Assert.Equal(new[] { "100", Day(20), "병동" }, new[] { _form.ChartBox.Text, _form.DayPicker.Value.ToString("yyyyMMdd"), _form.KindCombo.Text });
        }

        [Fact]
        public void ShowAllUsers_AddsOtherWritersNotes()
        {
            // Checking the box adds nurse1's note 2, from today, so chart 100's latest day and its
            // history both change.
            _form.ShowAllUsersCheck.Checked = true;
            Assert.Equal(Day(0), _form.PatientsControl.PatientList.Items[0].SubItems[2].Text);
            Assert.Equal(new[] { Day(1), Day(0), Day(20) }, Histories);
        }

        [Fact]
        public void CallerData_SelectsAndLoadsThatNote_AndIsAnswered()
        {
            // The message gives a chart and a day but no kind.
            _hub.Notify(new CallerToTClickData() { Chart = "200", Ymd = Day(2) });
            Assert.Equal("200", _form.ChartBox.Text);
            Assert.Equal(new[] { 3 }, Pages);
            Assert.Equal(new[] { "7:200" }, SentCharts);
        }

        [Fact]
        public void ClosedForm_NoLongerGetsCallerData()
        {
            // The note form is closed before the message is sent, and the test expects no reply to
            // reach _sent.
            _form.Close();
            _hub.Notify(new CallerToTClickData() { Chart = "200", Ymd = Day(2) });
            Assert.Empty(_sent);
        }
    }
}
