using System;
using System.Linq;
using NUnit.Framework;
using Telerik.WinControls.UI;

namespace i_Serwis.Tests
{
    /// <summary>Jobs 2–4 and 13–15: the order form opens, validates, saves, loads and locks.</summary>
    public class ZlecenieTesty
    {
        [Test]
        public void NoweZlecenieZapisujeSieZDomyslnymi()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Assert.AreEqual(DateTime.Today, Dialogi.Pole<RadDateTimePicker>(oForma, "radDtDataPrzyjecia").Value);
            Assert.AreEqual("Szef", Dialogi.Pole<RadTextBoxControl>(oForma, "radTxtPrzyjmujacy").Text);
            RadDropDownList radDdlStatus = Dialogi.Pole<RadDropDownList>(oForma, "radDdlStatus");
            Assert.AreEqual(5, radDdlStatus.Items.Count);
            Assert.AreEqual(-1, radDdlStatus.SelectedIndex);

            Dialogi.Odpowiedz("Popraw błędy", "btnOK");
            Dialogi.Kliknij(oForma, "radBtnZapisz");
            StringAssert.Contains("nie ustawiono statusu", Dialogi.Teksty.Last());
            StringAssert.Contains("nie wybrano produktu", Dialogi.Teksty.Last());
            StringAssert.Contains("nie wybrano klienta", Dialogi.Teksty.Last());
            Assert.AreEqual(-1, Sesja.IdZlecenia(oForma));

            radDdlStatus.SelectedIndex = 0;
            RadAutoCompleteBox radACTProdukt = Dialogi.Pole<RadAutoCompleteBox>(oForma, "radACTProdukt");
            radACTProdukt.Insert("Drukarka ABC;");
            Sesja.Wyjdz(radACTProdukt);
            RadAutoCompleteBox radACTKlient = Dialogi.Pole<RadAutoCompleteBox>(oForma, "radACTKlient");
            radACTKlient.Insert(Sesja.Wartosc("SELECT adr_Nazwa FROM adr__Ewid ORDER BY adr_Id") + ";");
            Sesja.Wyjdz(radACTKlient);

            Dialogi.Odpowiedz("Zapis", "btnOK");
            Dialogi.Kliknij(oForma, "radBtnZapisz");
            Assert.AreEqual("Zapisano dane zlecenia", Dialogi.Teksty.Last());
            int id = Sesja.IdZlecenia(oForma);
            Assert.Greater(id, 0);
            Assert.AreEqual(Sesja.Wartosc("SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa='Drukarka ABC'"),
                Sesja.Wartosc("SELECT id_produktu FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id));
        }
    }
}
