/*
 * Contract for the history panel: it is filled with one chart's history and raises the note picked
 * from it.
 */
using pelnodexModels.Cs2002;
using beldaNia.Tnote.Models;
using System;

namespace beldaNia.Tnote.Views
{
    public interface ITnoteHistoryControl
    {
        void SetData(TnoteHistoryDto historyDto);
        event Action<pelnodexModels.Cs2002.Tnote> OnHistorySelected;
    }
}
