/*
 * Wires up one note window per call. Each call makes a new service over the injected repositories
 * and user, a presenter over that service with the user and the hub, and a TnoteForm given the
 * caller's handle. The presenter receives the form as its View and is then initialized with the
 * handle and a starting chart, day and kind taken from the caller's arguments. CreateTnoteForm
 * returns the form unshown, which is how the tests use it; ShowTnoteForm also shows it.
 */
using beldaNia.Tnote.Models;
using beldaNia.Tnote.Presenters;
using beldaNia.Tnote.Services;
using beldaNia.Tnote.Views;
using pelnodexModCommon;
using pelnodexModCommon.Hubs;
using pelnodexRefInterface;
using pelnodexRepositories.Cs2002;
using System.Windows.Forms;

namespace beldaNia.UIHandler
{
    /// <summary>
    /// Builds the note form with its presenter and service from what the caller hands in.
    /// </summary>
    public class FormHandler : IFormHandler
    {
        /// <summary>
        /// This is the hub the caller passed in, and every form this handler builds shares it.
        /// </summary>
        private readonly IEventHub _eventHub;
        private readonly IActiveUser _activeUser;
        private readonly ITnoteRepository _tnoteRepository;
        private readonly ITnoteItemRepository _tnoteItemRepository;

        public FormHandler(IEventHub eventHub, IActiveUser activeUser,
                ITnoteRepository tnoteRepository, ITnoteItemRepository tnoteItemRepository)
        {
            _eventHub = eventHub;
            _activeUser = activeUser;
            _tnoteRepository = tnoteRepository;
            _tnoteItemRepository = tnoteItemRepository;
        }

        public Form CreateTnoteForm(CreateTnoteFormArgs args)
        {
            // Service and presenter are new for each form, so forms share only the repositories,
            // the user and the hub.
            var service = new TnoteService(_tnoteRepository, _tnoteItemRepository, _activeUser);
            var presenter = new TnotePresenter(service, _activeUser, _eventHub);
            var form = new TnoteForm(args.ParentFormHandle);
            // The view is assigned before Initialize is called.
            presenter.View = form;
            presenter.Initialize(new TnotePresenterArgs()
            {
                ParentFormHandle = args.ParentFormHandle,
                Select = new TnoteSelect() { Chart = args.Chart, Ymd = args.Ymd, Kind = args.Kind },
            });
            return form;
        }

        public void ShowTnoteForm(CreateTnoteFormArgs args)
        {
            // Show is modeless, so the caller's window stays usable while the note window is open.
            CreateTnoteForm(args).Show();
        }
    }
}
