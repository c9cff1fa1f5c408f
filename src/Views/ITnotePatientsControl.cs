/*
 * Contract for the patient list panel: it takes search dates and rows, and raises a new search or
 * the picked row.
 */
using beldaNia.Tnote.Models;
using System;
using System.Collections.Generic;

namespace beldaNia.Tnote.Views
{
    interface ITnotePatientsControl
    {
        event Action<TnoteSearch> OnSearch;
        event Action<TnotePatient> OnSelected;
        void SetData(List<TnotePatient> tnotePatients);
        void SetSearch(TnoteSearch search);
    }
}
