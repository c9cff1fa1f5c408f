/*
 * Drives the note lookup window: it loads the patient list for the search range, shows the
 * selected note's items and the chart's history, and reacts to view events and to chart selections
 * pushed through the event hub. All handlers share one view model, and history loads by the
 * selection's HistoryChart rather than Chart. Selection changes are reported back to the caller
 * only after Initialize has finished.
 */
using ConvenientLib.DI;
using pelnodexModels.Cs2002;
using pelnodexModCommon.Hubs;
using beldaNia.Tnote.Models;
using beldaNia.Tnote.Services;
using beldaNia.Tnote.Views;
using System;
using System.Collections.Generic;
using pelnodexModCommon;
using ConvenientLib.Common;
using ConvenientLib.Common.Extensions;
using pelnodexModels;
using System.Windows.Forms;

namespace beldaNia.Tnote.Presenters
{
    public class TnotePresenterArgs
    {
        public IntPtr ParentFormHandle { get; set; }
        public TnoteSelect Select { get; set; }
    }

    public class TnotePresenter : PresenterBase<ITnoteView, TnotePresenterArgs>
    {
        private readonly ITnoteService _service;
        private readonly IActiveUser _activeUser;
        private readonly IEventHub _eventHub;
        private readonly TnoteViewModel _model = new TnoteViewModel();

        private bool _isInitialized;
        private IntPtr _parentFormHandle;

        public TnotePresenter(ITnoteService service, IActiveUser activeUser, IEventHub eventHub)
        {
            _service = service;
            _activeUser = activeUser;
            _eventHub = eventHub;

            // Registered at construction and removed only when the form closes, so caller data
            // arrives for the form's whole lifetime.
            _eventHub.Register<CallerToTClickData>(this, OnCallerDataReceived);
        }

        public override void Initialize(TnotePresenterArgs args)
        {
            _parentFormHandle = args.ParentFormHandle;

            View.FormClosed += View_FormClosed;
            View.OnHistorySelected += View_OnHistorySelected;
            View.OnSearchClick += View_OnSearchClick;
            View.OnShowAllUsersCheckChanged += View_OnShowAllUsersCheckChanged;
            View.OnTnotePatientsSearch += View_OnTnotePatientsSearch;
            View.OnTnotePatientsSelected += View_OnTnotePatientsSelected;

            // The patient list and combo are filled before the initial selection is searched, and
            // the initialized flag is set last so that this first search does not notify the
            // caller.
            View.SetPatientsSearch(_model.Search);
            View.SetSelect(args.Select);
            LoadTnotePatients();
            SetComboKinds();
            SetViewText();
            View_OnSearchClick(args.Select);

            _isInitialized = true;
        }

        private void View_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the hub from delivering caller data to this presenter once the form is closed.
            _eventHub.Unregister<CallerToTClickData>(this);
        }

        /// <summary>
        /// Assigning Chart also resets HistoryChart; the search path then notifies the caller and
        /// reloads items and history, while Kind keeps its previous value.
        /// </summary>
        private void OnCallerDataReceived(CallerToTClickData data)
        {
            _model.Select.Chart = data.Chart;
            _model.Select.Ymd = data.Ymd;
            View.SetSelect(_model.Select);
            View_OnSearchClick(_model.Select);
        }

        /// <summary>
        /// The flag feeds both the patient query and the history query, so both are reloaded; the
        /// items panel is left unchanged.
        /// </summary>
        private void View_OnShowAllUsersCheckChanged(bool showAllUsers)
        {
            _model.Search.ShowAllUsers = showAllUsers;
            LoadTnotePatients();
            LoadHistory();
        }

        private void SetViewText()
        {
            View.Text = "tClick 노트 조회 - " +
                _activeUser.Name +
                "(" + _activeUser.Id + ")";
        }

        private void LoadTnotePatients()
        {
            var allTnotes = _service.GetTnotesByRange(_model.Search);

            _model.NotePatients = _service.GetGroupedTnotePatients(allTnotes);
            View.SetTnotePatients(_model.NotePatients);
        }

        private void LoadHistory()
        {
            SetHistory(_model.Select.HistoryChart);
        }

        private void LoadImagesAndHistory()
        {
            LoadImages();
            LoadHistory();
        }

        /// <summary>
        /// Suppressed until Initialize completes, so the startup search does not echo its selection
        /// back.
        /// </summary>
        private void NotifyCaller()
        {
            if (!_isInitialized)
            {
                return;
            }
            TClickToCallerData data = new TClickToCallerData()
            {
                ParentFormHandle = _parentFormHandle,
                Chart = _model.Select.Chart
            };
            _eventHub.Notify(data);
        }

        /// <summary>
        /// The row's Ymd, which the service sets to that chart's latest note date, becomes the
        /// selected date; Kind is not changed.
        /// </summary>
        private void View_OnTnotePatientsSelected(TnotePatient tnotePatient)
        {
            _model.Select.Ymd = tnotePatient.Ymd;
            _model.Select.Chart = tnotePatient.Chart;
            View.SetSelect(_model.Select);
            NotifyCaller();
            LoadImagesAndHistory();
        }

        private void View_OnTnotePatientsSearch(TnoteSearch search)
        {
            _model.Search.StartYmd = search.StartYmd;
            _model.Search.EndYmd = search.EndYmd;
            LoadTnotePatients();
        }

        /// <summary>
        /// Looks the note up by selected chart, date and kind, honoring the all-users flag; no
        /// match gives an empty list.
        /// </summary>
        private void LoadImages()
        {
           
            List<TnoteItem> tnoteItems = _service.GetTnoteItems(_model);

            View.SetTnoteItems(tnoteItems);
        }

        /// <summary>
        /// Replaces the model's selection with the view's object, so later handlers mutate that
        /// same instance.
        /// </summary>
        private void View_OnSearchClick(TnoteSelect select)
        {
            _model.Select = select;
            NotifyCaller();
            LoadImagesAndHistory();
        }

        private void SetHistory(string chart)
        {
            TnoteHistoryDto historyDto = _service.CreateTnoteHistoryDto(chart, _model.Search.ShowAllUsers);

            View.SetHistory(historyDto);
        }

        /// <summary>
        /// Loads items by the history row's note id instead of the chart, date and kind lookup; the
        /// history list is not reloaded, though setting Chart changes HistoryChart for the next
        /// reload.
        /// </summary>
        private void View_OnHistorySelected(pelnodexModels.Cs2002.Tnote tnote)
        {
            _model.Select.Ymd = tnote.Ymd;
            _model.Select.Chart = tnote.Chart;
            _model.Select.Kind = tnote.Kind;

            View.SetSelect(_model.Select);

            List<TnoteItem> tnoteItems = _service.GetTnoteItems(tnote.Id);
            View.SetTnoteItems(tnoteItems);
        }

        private void SetComboKinds()
        {
            List<string> kinds = new()
            {
                "진료",
                "병동",
            };
            View.SetComboKinds(kinds);
        }
    }
}
