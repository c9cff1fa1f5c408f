/*
 * Contract the presenter drives: events carry user actions out of the window, and the Set methods
 * push search criteria, selection, combo kinds, items, patient rows and history back in.
 */
using pelnodexModels.Cs2002;
using pelnodexModCommon;
using beldaNia.Tnote.Models;
using System;
using System.Collections.Generic;
using ConvenientLib.DI;

namespace beldaNia.Tnote.Views
{
    public interface ITnoteView : IViewBase
    {
        event Action OnLoadForm;
        // 검색 클릭
        event Action<TnoteSelect> OnSearchClick;
        /// <summary>
        /// Raised with a history row; the presenter loads that note's items by its id without
        /// reloading the history.
        /// </summary>
        event Action<pelnodexModels.Cs2002.Tnote> OnHistorySelected;
        event Action<TnotePatient> OnTnotePatientsSelected;
        event Action<TnoteSearch> OnTnotePatientsSearch;
        event Action<bool> OnShowAllUsersCheckChanged;

        void SetPatientsSearch(TnoteSearch search);
        void SetSelect(TnoteSelect select);
       
        void SetComboKinds(List<string> list);
        void SetTnoteItems(List<TnoteItem> tnoteItems);
        void SetTnotePatients(List<TnotePatient> tnotePatients);
        void SetHistory(TnoteHistoryDto historyDto);
       
        IntPtr GetParentFormHandle();
    }
}
