/*
 * Drives the service-order form from start to finish as a user would, and checks the Sfera
 * documents it writes. Each test reads the form's private controls and ids by reflection through P
 * and types into its grids cell by cell with Wiersz and Wpisz. It queues the dialogs it expects
 * through Dialogi before the click that opens them. It then compares the form's ids with the order
 * row in __ZleceniaSerwisowe, document positions from dok_Pozycja via Pozycje, and printouts via
 * Wydruk. State is built in layers: Zlecenie fills a new order, ZleceniePZ also saves its intake,
 * and Wydane and Koszty add issued rows or costs.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Telerik.WinControls.UI;

namespace i_Serwis.Tests
{
    /// <summary>Client links and the Sfera documents of an order (PZ, ZK, WZ, FS) with their prints.</summary>
    public class DokumentyTesty
    {
        /// <summary>
        /// Adds a client through its dialog, picks an existing client from the list, shows the
        /// picked client, then starts another addition and cancels it. After each step the test
        /// checks id_klienta and the box's text, which ends in ';' like a chosen token.
        /// </summary>
        [Test]
        public void KontrahentDodanyWybranyIPokazany()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            RadAutoCompleteBox radACTKlient = P<RadAutoCompleteBox>(oForma, "radACTKlient");
            string sNazwa = "Klient " + SN();
            Dialogi.Gdy("Kontrahent - Firma", f => { Pole(f, "txtNazwa").Text = sNazwa; Dialogi.Kliknij(f, "btnZapisz"); });
            Dialogi.Kliknij(oForma, "radLlDodajKontrahenta");
            Sesja.Wyjdz(radACTKlient);
            // The stored id must be the one the database gave the new client, found by its unique
            // name.
            Assert.AreEqual(Sesja.Wartosc("SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_Nazwa=@p0", sNazwa), P<int>(oForma, "id_klienta"));
            Assert.AreEqual(sNazwa + ";", radACTKlient.Text);

            radACTKlient.Text = "";
            Dialogi.Gdy("Lista kontrahentów", f =>
            {
                DataGridView g = Dialogi.Znajdz<DataGridView>(f, "dgvKontrahenci");
                // Column index 2 of the list is matched against the name; the assertions below
                // catch a missing row.
                g.CurrentCell = g.Rows.Cast<DataGridViewRow>().Where(r => "Jan Kowalski".Equals(r.Cells[2].Value)).Select(r => r.Cells[2]).FirstOrDefault();
                Dialogi.Kliknij(f, "btnWybierz");
            });
            Dialogi.Kliknij(oForma, "radLlSzukajKontrahenta");
            Assert.AreEqual(Sesja.Wartosc("SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_Nazwa='Jan Kowalski'"), P<int>(oForma, "id_klienta"));
            Assert.AreEqual("Jan Kowalski;", radACTKlient.Text);

            // The second control named is a save button. The expected null means the dialog for an
            // existing person had no control with that name.
            string[] aPokazany = Odczytaj("Kontrahent - Osoba", "btnZamknij", "txtNazwa", "btnZapisz");
            Dialogi.Kliknij(oForma, "radLlPokazKontrahenta");
            Assert.AreEqual(new[] { "Jan Kowalski", null }, aPokazany);

            // A new client closed without saving clears the chosen one.
            Dialogi.Odpowiedz("Kontrahent - Firma", "btnZamknij");
            Dialogi.Kliknij(oForma, "radLlDodajKontrahenta");
            // The form uses -1 for no client.
            Assert.AreEqual(-1, P<int>(oForma, "id_klienta"));
            Assert.AreEqual("", radACTKlient.Text);
        }

        /// <summary>
        /// Saves an intake (PZ) with its component rows and prints it with its own settings. It
        /// then clears the intake twice: once answering no to the rebuild question, and once
        /// answering yes after a serial change.
        /// </summary>
        [Test]
        public void PrzyjeciePZZapisaneWydrukowaneIZbudowaneOdNowa()
        {
            string sSN = SN();
            ZlecenieSerwisowe oForma = Zlecenie("Drukarka ABC;", sSN);
            P<RadTextBoxControl>(oForma, "radTxtDostarczyl").Text = "Kurier DPD";
            Dialogi.Odpowiedz("Pobranie składników", "btnYes");
            string[] aNaglowek = Odczytaj("Przyjęcie zewnętrzne", "btnZapisz", "txtOdbiorca", "txtTytul", "txtWystawil");
            Dialogi.Kliknij(oForma, "radBtnPrzyjecie");
            // Header of the intake: the client, a fixed title, and the person who delivered the
            // device as typed in radTxtDostarczyl.
            Assert.AreEqual(new[] { Klient(), "Przyjęcie do serwisu", "Kurier DPD" }, aNaglowek);
            int idPZ = P<int>(oForma, "id_przyjecia");
            string sNumer = Convert.ToString(Sesja.Wartosc("SELECT dok_NrPelny FROM dok__Dokument WHERE dok_Id=@p0 AND dok_Typ='PZ'", idPZ));
            // The order number is the document's full number without its first three characters.
            Assert.AreEqual(sNumer.Substring(3), P<string>(oForma, "sNrZleceniaSerwisowego"));
            DataRow oZapis = Sesja.Zapytaj("SELECT id_przyjecia, NrZleceniaSerwisowego FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0",
                Sesja.IdZlecenia(oForma)).Rows[0];
            Assert.AreEqual(new object[] { idPZ, sNumer.Substring(3) }, oZapis.ItemArray);
            // Names typed with ';' are stored without it when they became catalog items ('tw').
            // The free-text pilot keeps its ';' and has no delivery code or item link. The cable's
            // delivery code is the product serial prefixed with K.
            string[] aPozycje = { "Drukarka ABC|" + sSN + "|1|tw", "Kabel zasilający|K" + sSN + "|2|tw", "Pilot;||1|" };
            CollectionAssert.AreEqual(aPozycje, Pozycje(idPZ, KOLUMNY));

            Ustawienia.Zlecenie.Wydruki_Przyjecie_Wlasne = true;
            Ustawienia.Zlecenie.Wydruki_Przyjecie_IleSztuk = 2;
            Ustawienia.Zlecenie.Wydruki_Przyjecie_Wzorzec = Wzorzec("Przyjęcie zewnętrzne - standard");
            Ustawienia.Zlecenie.Wydruki_Przyjecie_Drukarka = "Drukarka magazynu";
            // The single file the print wrote must carry the template's id and name, copies,
            // printer and full document number.
            string sWydruk = Wydruk(oForma, "radLBDrukujPrzyjecie");
            StringAssert.Contains("Wzorzec: " + Wzorzec("Przyjęcie zewnętrzne - standard") + " Przyjęcie zewnętrzne - standard\n", sWydruk);
            StringAssert.Contains("Kopie: 2\nDrukarka: Drukarka magazynu\n", sWydruk);
            StringAssert.Contains("Numer: " + sNumer + "\n", sWydruk);

            // Clearing without the rebuild leaves an empty document; with it, the current product and components.
            Dialogi.Odpowiedz("Pobranie", "btnNo");
            Dialogi.Odpowiedz("Przyjęcie zewnętrzne", "btnZapisz");
            // Answering no to the Pobranie question leaves the same document with no positions.
            Dialogi.Kliknij(oForma, "radLBWyczyscPrzyjecie");
            Assert.IsEmpty(Pozycje(idPZ, KOLUMNY));
            P<RadTextBoxControl>(oForma, "radTxtNumerSeryjny").Text = sSN + "b";
            Dialogi.Odpowiedz("Pobranie", "btnYes");
            Dialogi.Odpowiedz("Przyjęcie zewnętrzne", "btnZapisz");
            Dialogi.Kliknij(oForma, "radLBWyczyscPrzyjecie");
            // Rebuilding reuses the existing document id and does not create another document.
            Assert.AreEqual(idPZ, P<int>(oForma, "id_przyjecia"));
            aPozycje[0] = "Drukarka ABC|" + sSN + "b|1|tw";
            CollectionAssert.AreEqual(aPozycje, Pozycje(idPZ, KOLUMNY));
        }

        /// <summary>
        /// A blocked item stops the intake with an error dialog. The one-off setting lets it
        /// through as free text. Once the document exists, the delivery date can no longer be
        /// switched off.
        /// </summary>
        [Test]
        public void PrzyjecieZablokowanegoTowaruIDataDostarczenia()
        {
            string sSN = SN();
            ZlecenieSerwisowe oForma = Zlecenie("Zasilacz 12V;", sSN);
            RadDateTimePicker radDtpDataDostarczenia = P<RadDateTimePicker>(oForma, "radDtpDataDostarczenia");
            radDtpDataDostarczenia.Checked = false;
            Assert.IsFalse(radDtpDataDostarczenia.Checked, "bez dokumentu datę można wyłączyć");
            radDtpDataDostarczenia.Checked = true;

            // Caption of the error dialog; its text, recorded by Dialogi, is checked next.
            Dialogi.Odpowiedz("Przyjecie()", "btnOK");
            Dialogi.Kliknij(oForma, "radBtnPrzyjecie");
            StringAssert.Contains("Towar jest zablokowany", Dialogi.Teksty.Last());
            Assert.AreEqual(-1, P<int>(oForma, "id_przyjecia"));

            // With this setting the blocked product is taken in as a one-off: its name keeps the
            // ';', and it has no item link.
            Ustawienia.Zlecenie.CzyTowaryNieaktywneJakoUslJednorazowa = true;
            Dialogi.Odpowiedz("Pobranie składników", "btnNo");
            Dialogi.Odpowiedz("Przyjęcie zewnętrzne", "btnZapisz");
            Dialogi.Kliknij(oForma, "radBtnPrzyjecie");
            CollectionAssert.AreEqual(new[] { "Zasilacz 12V;|" + sSN + "|1|" }, Pozycje(P<int>(oForma, "id_przyjecia"), KOLUMNY));

            // Queued before the change that raises the warning. The box is checked again
            // afterwards.
            Dialogi.Odpowiedz("Uwaga", "btnOK");
            radDtpDataDostarczenia.Checked = false;
            StringAssert.StartsWith("Nie możesz wyłączyć przyjęcie", Dialogi.Teksty.Last());
            Assert.IsTrue(radDtpDataDostarczenia.Checked);
        }

        /// <summary>
        /// Builds an expertise (ZK) from the reported faults, then prints it through the print
        /// dialog with the copies and printer chosen there.
        /// </summary>
        [Test]
        public void EkspertyzaZUsterkamiIWydrukiemZDialogu()
        {
            ZlecenieSerwisowe oForma = ZleceniePZ(SN());
            RadGridView radGvStwierdzoneUsterki = P<RadGridView>(oForma, "radGvStwierdzoneUsterki");
            Wiersz(radGvStwierdzoneUsterki, "Usterka", "Brak obrazu");
            Wiersz(radGvStwierdzoneUsterki, "Usterka", "Zacięty podajnik");
            string sNr = P<string>(oForma, "sNrZleceniaSerwisowego");
            string[] aNaglowek = Odczytaj("Zamówienie od klienta", "btnZapisz", "txtTytul", "txtPodtytul", "txtKontrahent");
            Dialogi.Kliknij(oForma, "radBtnEkspertyza");
            Assert.AreEqual(new[] { "Ekspertyza", sNr, Klient() }, aNaglowek);
            int idZK = P<int>(oForma, "id_ekspertyzy");
            Assert.AreEqual(idZK, Sesja.Wartosc("SELECT id_ekspertyzy FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", Sesja.IdZlecenia(oForma)));
            // Each fault becomes one position with quantity 1, no delivery code and no item link.
            CollectionAssert.AreEqual(new[] { "Brak obrazu||1|", "Zacięty podajnik||1|" }, Pozycje(idZK, KOLUMNY));

            // Own printouts without a template go through Sfera's print dialog.
            Ustawienia.Zlecenie.Wydruki_Ekspertyza_Wlasne = true;
            // The dialog's values, 3 copies and printer Biuro, reach the printout in place of
            // settings.
            Dialogi.Gdy("Drukuj", f =>
            {
                Dialogi.Znajdz<NumericUpDown>(f, "nudKopie").Value = 3;
                Pole(f, "txtDrukarka").Text = "Biuro";
                Dialogi.Kliknij(f, "btnDrukuj");
            });
            string sWydruk = Wydruk(oForma, "radLlDrukujEkspertyze");
            StringAssert.Contains("Wzorzec: " + Wzorzec("Zamówienie od klienta - standard") + " Zamówienie od klienta - standard\nKopie: 3\nDrukarka: Biuro\n", sWydruk);
            StringAssert.Contains("Tytuł: Ekspertyza\n", sWydruk);
        }

        /// <summary>
        /// The issue check marks each issued row OK. It sets the set-compliance box and enables
        /// issuing only when every row and the row count match the intake.
        /// </summary>
        [Test]
        public void KontrolaWydaniaZnaczyWierszeIUstawiaZgodnosc()
        {
            string sSN = SN();
            ZlecenieSerwisowe oForma = Zlecenie("Drukarka ABC;", sSN);
            RadGridView radGvWydane = Wydane(oForma, sSN, sSN);
            RadCheckBox radCbZgodnosc = P<RadCheckBox>(oForma, "radCbZgodnoscZZestawem");
            Dialogi.Odpowiedz("Kontrola", "btnOK");
            Dialogi.Kliknij(oForma, "radLlKontrolaWydania");
            Assert.AreEqual("Kontrola pozytywna. \nWszystkie składniki wydania zgodne z przyjęciem.", Dialogi.Teksty.Last());
            // One bool per issued row, in row order: product, cable, pilot.
            CollectionAssert.AreEqual(new[] { true, true, true }, radGvWydane.Rows.Select(r => r.Cells["OK"].Value));
            Assert.IsTrue(radCbZgodnosc.Checked);
            Assert.IsTrue(P<RadButton>(oForma, "radBtnWydanie").Enabled);
            // Opened again, the passed check keeps the consent box hidden.
            Dialogi.Odpowiedz("Zapis", "btnOK");
            Dialogi.Kliknij(oForma, "radBtnZapisz");
            ZlecenieSerwisowe oPonownie = Sesja.Otworz(Sesja.IdZlecenia(oForma));
            P<RadPageView>(oPonownie, "radZakladkiZlecenia").SelectedPage = P<RadPageViewPage>(oPonownie, "radPageViewPage5");
            Assert.IsFalse(P<RadCheckBox>(oPonownie, "radCbZgodaNaWyslaniePomimoNiezgodnosci").Visible);
            oPonownie.Close();

            // Serials are compared as typed: the product's upper-cased no longer matches.
            Wpisz(radGvWydane, radGvWydane.Rows[0], "SN", sSN.ToUpper());
            Dialogi.Odpowiedz("Kontrola", "btnOK");
            Dialogi.Kliknij(oForma, "radLlKontrolaWydania");
            Assert.AreEqual("Kontrola negatywna. \nPoprawne składniki zostały oznaczone.", Dialogi.Teksty.Last());
            CollectionAssert.AreEqual(new[] { false, true, true }, radGvWydane.Rows.Select(r => r.Cells["OK"].Value));
            Assert.IsFalse(radCbZgodnosc.Checked);
            Assert.IsFalse(P<RadButton>(oForma, "radBtnWydanie").Enabled);

            // Every row matches, but one delivered component was not issued.
            Wpisz(radGvWydane, radGvWydane.Rows[0], "SN", sSN);
            // Removes the third row, the pilot, so the row count is the only mismatch.
            radGvWydane.Rows.RemoveAt(2);
            Dialogi.Odpowiedz("Kontrola", "btnOK");
            Dialogi.Kliknij(oForma, "radLlKontrolaWydania");
            StringAssert.EndsWith("\nNiezgodna ilość pozycji przyjętych i wydanych.", Dialogi.Teksty.Last());
            CollectionAssert.AreEqual(new[] { true, true }, radGvWydane.Rows.Select(r => r.Cells["OK"].Value));
            Assert.IsFalse(radCbZgodnosc.Checked);
        }

        /// <summary>
        /// Issues a WZ linked to the intake's positions by delivery, even though the product serial
        /// is upper-cased. The mismatch is accepted through the consent box. The test then prints
        /// the WZ and deletes it again.
        /// </summary>
        [Test]
        public void WydanieWZZDostawamiWedlugNumeruSeryjnego()
        {
            ZleceniePZ(SN()).Close(); // an older delivery of the same items, with other serials
            string sSN = SN();
            ZlecenieSerwisowe oForma = ZleceniePZ(sSN);
            int idPZ = P<int>(oForma, "id_przyjecia");
            P<RadPageView>(oForma, "radZakladkiZlecenia").SelectedPage = P<RadPageViewPage>(oForma, "radPageViewPage5");
            P<RadTextBoxControl>(oForma, "radTxtOdbierajacy").Text = "Anna Odbiorca";
            P<RadDropDownList>(oForma, "radDdlSposobDostarczeniaProduktu").Text = "kurier";
            // The product's serial is issued upper-cased; the pilot has none.
            RadGridView radGvWydane = Wydane(oForma, sSN.ToUpper(), sSN);
            // The serial mismatch keeps issuing disabled until the consent box is clicked.
            Dialogi.Kliknij(oForma, "radCbZgodaNaWyslaniePomimoNiezgodnosci");
            Assert.IsTrue(P<RadButton>(oForma, "radBtnWydanie").Enabled);
            string sNr = P<string>(oForma, "sNrZleceniaSerwisowego");
            string[] aNaglowek = Odczytaj("Wydanie zewnętrzne", "btnZapisz", "txtOdbiorca", "txtTytul", "txtPodtytul", "txtOdebral", "txtUwagi");
            Dialogi.Kliknij(oForma, "radBtnWydanie");
            Assert.AreEqual(new[] { Klient(), "Wydanie z serwisu", sNr, "Anna Odbiorca", "Sposób dostarczenia: kurier" }, aNaglowek);
            int idWZ = P<int>(oForma, "id_wydania");
            Assert.AreEqual(idWZ, Sesja.Wartosc("SELECT id_wydania FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", Sesja.IdZlecenia(oForma)));
            // Id of this intake's position with the given delivery code, which is the delivery a
            // WZ row should point to.
            Func<string, int> Dostawa = s => Convert.ToInt32(Sesja.Wartosc("SELECT ob_Id FROM dok_Pozycja WHERE ob_DokId=@p0 AND ob_KodDostawy=@p1", idPZ, s));
            // The product still points to the delivery with the lower-case code, so delivery
            // lookup ignores case even though the check does not. The pilot has no delivery.
            CollectionAssert.AreEqual(new[] { "Drukarka ABC|1|" + Dostawa(sSN), "Kabel zasilający|2|" + Dostawa("K" + sSN), "Pilot;|1|" },
                Pozycje(idWZ, "ob_Nazwa, ob_Ilosc, ob_DostawaId"));
            // A saved issue locks the grid and offers deletion. Deleting below reverses both and
            // shows the check link again.
            Assert.IsTrue(radGvWydane.ReadOnly);
            Assert.IsTrue(P<LinkLabel>(oForma, "radLIUsunWydanie").Visible);

            Ustawienia.Zlecenie.Wydruki_Wydanie_Wlasne = true;
            Ustawienia.Zlecenie.Wydruki_Wydanie_Wzorzec = Wzorzec("Wydanie zewnętrzne - standard");
            StringAssert.Contains("Wzorzec: " + Wzorzec("Wydanie zewnętrzne - standard") + " Wydanie zewnętrzne - standard\nKopie: 1\nDrukarka: domyślna",
                Wydruk(oForma, "radLlDrukujWydanieZSerwisu"));

            Dialogi.Odpowiedz("Usunięcie", "btnYes");
            Dialogi.Kliknij(oForma, "radLIUsunWydanie");
            Assert.AreEqual(-1, P<int>(oForma, "id_wydania"));
            // COUNT(*) is widened to long so the comparison does not depend on its integer type.
            Assert.AreEqual(0L, Convert.ToInt64(Sesja.Wartosc("SELECT COUNT(*) FROM dok__Dokument WHERE dok_Id=@p0", idWZ)));
            Assert.AreEqual(-1, Sesja.Wartosc("SELECT id_wydania FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", Sesja.IdZlecenia(oForma)));
            Assert.IsFalse(radGvWydane.ReadOnly);
            Assert.IsFalse(P<LinkLabel>(oForma, "radLIUsunWydanie").Visible);
            Assert.IsTrue(P<LinkLabel>(oForma, "radLlKontrolaWydania").Visible);
        }

        /// <summary>
        /// Builds a pro forma (ZK) from the costs, with product data and serial appended to the
        /// notes. In the dialog, payments and the total use the current culture's N2 format; the
        /// printout shows 247.00.
        /// </summary>
        [Test]
        public void FakturaProFormaZKosztami()
        {
            string sSN = SN();
            ZlecenieSerwisowe oForma = ZleceniePZ(sSN);
            Koszty(oForma, "pobranie");
            P<RadCheckBox>(oForma, "radCbDopiszDoUwagDaneProduktu").Checked = true;
            P<RadCheckBox>(oForma, "radCbDopiszDoUwagNumerSeryjny").Checked = true;
            // The total field sums parts, labour and the three extra costs: 120 + 5 + 80 + 15 + 20
            // + 7 = 247.
            Assert.AreEqual(247m, Convert.ToDecimal(P<RadMaskedEditBox>(oForma, "radMebLacznyKosztNaprawy").Value));
            string sNr = P<string>(oForma, "sNrZleceniaSerwisowego");
            string[] aNaglowek = Odczytaj("Zamówienie od klienta", "btnZapisz", "txtTytul", "txtPodtytul", "txtKontrahent", "txtUwagi", "txtPlatnosci", "txtRazem");
            Dialogi.Kliknij(oForma, "radBtnFakturaPro");
            // The notes get the product name and the serial, each followed by a space. The
            // payments text is the payment kind followed by the total.
            Assert.AreEqual(new[] { "Pro forma", sNr, Klient(), "Drukarka ABC; " + sSN + " ", "przelew " + 247m.ToString("N2"), 247m.ToString("N2") }, aNaglowek);
            int idZK = P<int>(oForma, "id_faktury_proforma");
            Assert.AreEqual(idZK, Sesja.Wartosc("SELECT id_faktury_proforma FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", Sesja.IdZlecenia(oForma)));
            CollectionAssert.AreEqual(POZYCJE_KOSZTOW, Pozycje(idZK, KOLUMNY_KOSZTOW));

            Ustawienia.Zlecenie.Wydruki_ProForma_Wlasne = true;
            Ustawienia.Zlecenie.Wydruki_ProForma_IleSztuk = 2;
            Ustawienia.Zlecenie.Wydruki_ProForma_Wzorzec = Wzorzec("Zamówienie od klienta - standard");
            string sWydruk = Wydruk(oForma, "radLlDrukujFakturePro");
            StringAssert.Contains("Wzorzec: " + Wzorzec("Zamówienie od klienta - standard") + " Zamówienie od klienta - standard\nKopie: 2\n", sWydruk);
            StringAssert.Contains("Tytuł: Pro forma\n", sWydruk);
            StringAssert.Contains("Razem brutto: 247.00\n", sWydruk);
        }

        /// <summary>
        /// Each payment form maps to a payment kind in the dialog's payments text: przelew to
        /// kredyt, pobranie to przelew, and both gotówka and the added karta to gotówka.
        /// </summary>
        [Test]
        public void FormaPlatnosciMapowanaNaRodzajPlatnosci()
        {
            // Adds a form named karta with id 901 that only this test uses. The finally block
            // removes it even when an assertion fails.
            Sesja.Zapytaj("INSERT INTO __FormyZaplaty (id, Nazwa) VALUES (@p0, @p1)", 901, "karta");
            try
            {
                ZlecenieSerwisowe oForma = Zlecenie("Drukarka ABC;", SN());
                Koszty(oForma, "przelew");
                foreach (string[] a in new[] { new[] { "przelew", "kredyt" }, new[] { "pobranie", "przelew" }, new[] { "gotówka", "gotówka" }, new[] { "karta", "gotówka" } })
                {
                    P<RadDropDownList>(oForma, "radDdlFormaZaplaty").Text = a[0];
                    // Closed with btnZamknij and not btnZapisz, so each pass only reads the
                    // proposed payments.
                    string[] aPlatnosci = Odczytaj("Zamówienie od klienta", "btnZamknij", "txtPlatnosci");
                    Dialogi.Kliknij(oForma, "radBtnFakturaPro");
                    // The payment form's name is the failure message, so a failure shows which
                    // case broke.
                    Assert.AreEqual(a[1] + " " + 247m.ToString("N2"), aPlatnosci[0], a[0]);
                }
                // An acceptance form without a payment form maps no payment, and is no error.
                P<RadDropDownList>(oForma, "radDdlFormaZaplaty").SelectedIndex = -1;
                string[] aBezFormy = Odczytaj("Zamówienie od klienta", "btnZamknij", "txtPlatnosci");
                Dialogi.Kliknij(oForma, "radBtnFakturaPro");
                Assert.AreEqual("", aBezFormy[0]);
            }
            finally
            {
                Sesja.Zapytaj("DELETE FROM __FormyZaplaty WHERE id=@p0", 901);
            }
        }

        /// <summary>
        /// A sales invoice (FS) is made directly from the costs when no acceptance form is chosen.
        /// No Faktura question is queued, so if one appeared it would fail as unexpected.
        /// </summary>
        [Test]
        public void FakturaSprzedazyBezProFormy()
        {
            ZlecenieSerwisowe oForma = ZleceniePZ(SN());
            Koszty(oForma, "gotówka");
            P<RadDropDownList>(oForma, "radDdlFormaAkceptacji").SelectedIndex = -1;
            string sNr = P<string>(oForma, "sNrZleceniaSerwisowego");
            string[] aNaglowek = Odczytaj("Faktura VAT sprzedaży", "btnZapisz", "txtPodtytul", "txtKontrahent", "txtPlatnosci", "txtRazem");
            Dialogi.Kliknij(oForma, "radBtnFaktura");
            Assert.AreEqual(new[] { sNr, Klient(), "gotówka " + 247m.ToString("N2"), 247m.ToString("N2") }, aNaglowek);
            int idFS = P<int>(oForma, "id_faktury");
            // The type check confirms the id belongs to an FS and not to a pro forma ZK.
            Assert.AreEqual("FS", Sesja.Wartosc("SELECT dok_Typ FROM dok__Dokument WHERE dok_Id=@p0", idFS));
            Assert.AreEqual(idFS, Sesja.Wartosc("SELECT id_faktury FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", Sesja.IdZlecenia(oForma)));
            CollectionAssert.AreEqual(POZYCJE_KOSZTOW, Pozycje(idFS, KOLUMNY_KOSZTOW));

            Ustawienia.Zlecenie.Wydruki_FS_Wlasne = true;
            Ustawienia.Zlecenie.Wydruki_FS_Wzorzec = Wzorzec("Faktura sprzedaży - standard");
            Ustawienia.Zlecenie.Wydruki_FS_Drukarka = "Księgowość";
            StringAssert.Contains("Wzorzec: " + Wzorzec("Faktura sprzedaży - standard") + " Faktura sprzedaży - standard\nKopie: 1\nDrukarka: Księgowość\n",
                Wydruk(oForma, "radLlDrukujFakture"));
        }

        /// <summary>
        /// An invoice made from a saved pro forma copies the pro forma's positions as they were.
        /// </summary>
        [Test]
        public void FakturaSprzedazyNaPodstawieProFormy()
        {
            ZlecenieSerwisowe oForma = Zlecenie("Drukarka ABC;", SN());
            Koszty(oForma, "gotówka");
            Dialogi.Odpowiedz("Zamówienie od klienta", "btnZapisz");
            Dialogi.Kliknij(oForma, "radBtnFakturaPro");
            int idZK = P<int>(oForma, "id_faktury_proforma");
            // Costs changed after the pro forma do not reach an invoice made from it.
            P<RadMaskedEditBox>(oForma, "radMebKosztPrzesylki").Text = "30";
            // Answering yes here makes the invoice from the pro forma; this question is what
            // FakturaSprzedazyBezProFormy never sees.
            Dialogi.Odpowiedz("Faktura", "btnYes");
            string[] aKontrahent = Odczytaj("Faktura VAT sprzedaży", "btnZapisz", "txtKontrahent");
            Dialogi.Kliknij(oForma, "radBtnFaktura");
            Assert.AreEqual(Klient(), aKontrahent[0]);
            CollectionAssert.AreEqual(Pozycje(idZK, KOLUMNY_KOSZTOW), Pozycje(P<int>(oForma, "id_faktury"), KOLUMNY_KOSZTOW));
            // Shipping stays at 15 in both documents, not the 30 typed after the pro forma.
            CollectionAssert.Contains(Pozycje(idZK, KOLUMNY_KOSZTOW), "Koszty przesyłki|1|15|szt.");
        }

        /// <summary>
        /// The order printout uses its own copies, template and printer settings. It carries the
        /// intake number and a numbered line per position.
        /// </summary>
        [Test]
        public void DrukZleceniaWedlugUstawien()
        {
            string sSN = SN();
            ZlecenieSerwisowe oForma = ZleceniePZ(sSN, "Ekspres do kawy");
            Assert.IsTrue(P<RadButton>(oForma, "radBtnDruk").Visible);
            Ustawienia.Zlecenie.Wydruki_Zlecenie_IleSztuk = 2;
            Ustawienia.Zlecenie.Wydruki_Zlecenie_Wzorzec = Wzorzec("Przyjęcie zewnętrzne - standard");
            Ustawienia.Zlecenie.Wydruki_Zlecenie_Drukarka = "Drukarka zleceń";
            string sWydruk = Wydruk(oForma, "radBtnDruk");
            StringAssert.Contains("Wzorzec: " + Wzorzec("Przyjęcie zewnętrzne - standard") + " Przyjęcie zewnętrzne - standard\nKopie: 2\nDrukarka: Drukarka zleceń\n", sWydruk);
            StringAssert.Contains("Numer: " + Sesja.Wartosc("SELECT dok_NrPelny FROM dok__Dokument WHERE dok_Id=@p0", P<int>(oForma, "id_przyjecia")) + "\n", sWydruk);
            // A free-text product is taken in as a one-off service named by its text.
            StringAssert.Contains("\n1 | Ekspres do kawy | " + sSN + " | 1 | ", sWydruk);
        }

        /// <summary>
        /// A form built on its own Navireo instance must switch permission checks off while
        /// document dialogs are open and back on afterwards, including when the document fails.
        /// </summary>
        [Test]
        public void NavireoWylaczaKontroleUprawnienNaCzasDokumentow()
        {
            InsERT.Navireo oNavireo = new InsERT.GT().UruchomNavireo();
            ZlecenieSerwisowe oForma = new ZlecenieSerwisowe(ref oNavireo);
            oForma.Show();
            // Lets the shown form process its pending messages before its controls are used.
            Dialogi.Czekaj(100);
            RadAutoCompleteBox radACTProdukt = P<RadAutoCompleteBox>(oForma, "radACTProdukt");
            radACTProdukt.Insert("Drukarka ABC;");
            Sesja.Wyjdz(radACTProdukt);
            P<RadDateTimePicker>(oForma, "radDtpDataDostarczenia").Checked = true;
            // Both flags start true, so each turns false only if its dialog action ran and saw
            // checks off.
            bool[] aWDialogu = { true, true };
            Dialogi.Gdy("Przyjęcie zewnętrzne", f => { aWDialogu[0] = oNavireo.KontrolaUprawnien; Dialogi.Kliknij(f, "btnZapisz"); });
            Dialogi.Kliknij(oForma, "radBtnPrzyjecie");
            Assert.IsTrue(oNavireo.KontrolaUprawnien);
            Assert.AreEqual(P<int>(oForma, "id_przyjecia"), Sesja.Wartosc("SELECT id_przyjecia FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", Sesja.IdZlecenia(oForma)));

            // A blocked part (the setting off) fails the pro forma: the error reaches the user, checks come back on.
            Wiersz(P<RadGridView>(oForma, "radGvPodzespoly"), "Material", "Zasilacz 12V;");
            Dialogi.Gdy("FakturaProForma()", f => { aWDialogu[1] = oNavireo.KontrolaUprawnien; Dialogi.Kliknij(f, "btnOK"); });
            Dialogi.Kliknij(oForma, "radBtnFakturaPro");
            StringAssert.Contains("Towar jest zablokowany", Dialogi.Teksty.Last());
            Assert.IsTrue(oNavireo.KontrolaUprawnien);
            CollectionAssert.AreEqual(new[] { false, false }, aWDialogu);
        }

        /// <summary>
        /// 'tw' marks a position linked to a catalog item, and '' a free-text position.
        /// </summary>
        private const string KOLUMNY = "ob_Nazwa, ob_KodDostawy, ob_Ilosc, CASE WHEN ob_TowId IS NULL THEN '' ELSE 'tw' END";
        private const string KOLUMNY_KOSZTOW = "ob_Nazwa, ob_Ilosc, ob_WartoscBrutto, ob_Jm";
        /// <summary>
        /// Positions produced by Koszty, as Pozycje formats them: name, quantity, gross value and
        /// unit. Gross value is quantity times unit cost, e.g. 2 × 60 = 120. Extra costs get fixed
        /// names, except the last, which takes the text of radTxtInne.
        /// </summary>
        private static readonly string[] POZYCJE_KOSZTOW = { "Pompa wodna|2|120|szt.", "Uszczelka;|1|5|szt.", "Diagnoza|2|80|godz.",
            "Koszty przesyłki|1|15|szt.", "Koszty dojazdu|1|20|szt.", "Utylizacja|1|7|szt." };

        /// <summary>
        /// Reads a field of the form by name, such as a control or an id like id_przyjecia.
        /// </summary>
        private static T P<T>(object oObiekt, string sNazwa) { return Dialogi.Pole<T>(oObiekt, sNazwa); }

        /// <summary>
        /// A TextBox anywhere in the dialog's control tree; the test fails when it is absent.
        /// </summary>
        private static TextBox Pole(Form oOkno, string sNazwa) { return Dialogi.Znajdz<TextBox>(oOkno, sNazwa); }

        /// <summary>Answers the next dialog with that caption: reads the texts of the named controls (null for one that
        /// is absent), then clicks the button. Checked after the click, since a failure inside a dialog would leave it open.</summary>
        private static string[] Odczytaj(string sTytul, string sPrzycisk, params string[] aPola)
        {
            string[] aWartosci = new string[aPola.Length];
            Dialogi.Gdy(sTytul, f =>
            {
                for (int i = 0; i < aPola.Length; i++)
                {
                    // Null when the dialog has no control with that name.
                    aWartosci[i] = f.Controls.Find(aPola[i], true).Select(o => o.Text).FirstOrDefault();
                }
                Dialogi.Kliknij(f, sPrzycisk);
            });
            // Filled only when the dialog is answered, so read it after the click that opens the
            // dialog.
            return aWartosci;
        }

        /// <summary>
        /// Eight hex digits of a new GUID, e.g. sn-1a2b3c4d, so serials and delivery codes differ
        /// between tests and runs.
        /// </summary>
        private static string SN() { return "sn-" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Name of the client with object id 1, the client Zlecenie fills in.
        /// </summary>
        private static string Klient() { return Convert.ToString(Sesja.Wartosc("SELECT adr_Nazwa FROM adr__Ewid WHERE adr_IdObiektu=1")); }

        /// <summary>
        /// Template id by name, used both in settings and in the expected Wzorzec line of a
        /// printout.
        /// </summary>
        private static int Wzorzec(string sNazwa) { return Convert.ToInt32(Sesja.Wartosc("SELECT wzw_Id FROM vw_Wzorzec WHERE wzw_Nazwa=@p0", sNazwa)); }

        /// <summary>A new order as a user fills it: status, product, serial, client, delivery date and two components
        /// (a catalog item with a serial, a free-text one without).</summary>
        private static ZlecenieSerwisowe Zlecenie(string sProdukt, string sSN)
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            // Picks the first status in the list.
            P<RadDropDownList>(oForma, "radDdlStatus").SelectedIndex = 0;
            foreach (string[] a in new[] { new[] { "radACTProdukt", sProdukt }, new[] { "radACTKlient", Klient() + ";" } })
            {
                RadAutoCompleteBox oPole = P<RadAutoCompleteBox>(oForma, a[0]);
                // Each box gets its text ending in ';' and then Sesja.Wyjdz before the next box is
                // filled.
                oPole.Insert(a[1]);
                Sesja.Wyjdz(oPole);
            }
            P<RadTextBoxControl>(oForma, "radTxtNumerSeryjny").Text = sSN;
            P<RadDateTimePicker>(oForma, "radDtpDataDostarczenia").Checked = true;
            RadGridView radGvDostarczoneSkladniki = P<RadGridView>(oForma, "radGvDostarczoneSkladniki");
            // Column names and values alternate. The cable's delivery code is K plus the serial,
            // which later tests look up.
            Wiersz(radGvDostarczoneSkladniki, "Skladnik", "Kabel zasilający;", "Ilosc", 2, "SN", "K" + sSN);
            Wiersz(radGvDostarczoneSkladniki, "Skladnik", "Pilot;");
            return oForma;
        }

        /// <summary>The same order with its intake document saved, components taken in.</summary>
        private static ZlecenieSerwisowe ZleceniePZ(string sSN, string sProdukt = "Drukarka ABC;")
        {
            ZlecenieSerwisowe oForma = Zlecenie(sProdukt, sSN);
            Dialogi.Odpowiedz("Pobranie składników", "btnYes");
            Dialogi.Odpowiedz("Przyjęcie zewnętrzne", "btnZapisz");
            Dialogi.Kliknij(oForma, "radBtnPrzyjecie");
            // Fails here if the intake was not saved, instead of in a later check.
            Assert.Greater(P<int>(oForma, "id_przyjecia"), 0);
            return oForma;
        }

        /// <summary>Issue date set and the issued rows typed: the product with the given serial, then the components.</summary>
        private static RadGridView Wydane(ZlecenieSerwisowe oForma, string sSNProduktu, string sSN)
        {
            P<RadDateTimePicker>(oForma, "radDtpDataWydania").Checked = true;
            RadGridView radGvWydane = P<RadGridView>(oForma, "radGvWydaneSkladnikiZestawu");
            // The product row takes the serial passed in, so a test can issue it differently from
            // the intake.
            Wiersz(radGvWydane, "Produkt", "Drukarka ABC;", "SN", sSNProduktu);
            Wiersz(radGvWydane, "Produkt", "Kabel zasilający;", "Ilosc", 2, "SN", "K" + sSN);
            Wiersz(radGvWydane, "Produkt", "Pilot;");
            return radGvWydane;
        }

        /// <summary>Parts 2 × 60 + 5, labour 2 × 40, shipping 15, travel 20, other 7 (total 247), accepted, paid by the given form.</summary>
        private static void Koszty(ZlecenieSerwisowe oForma, string sFormaZaplaty)
        {
            RadGridView radGvPodzespoly = P<RadGridView>(oForma, "radGvPodzespoly");
            Wiersz(radGvPodzespoly, "Material", "Pompa wodna;", "Ilosc", 2, "Koszt", 60);
            Wiersz(radGvPodzespoly, "Material", "Uszczelka;", "Koszt", 5);
            Wiersz(P<RadGridView>(oForma, "radGvRoboczogodziny"), "Usluga", "Diagnoza;", "Ilosc", 2, "JM", "godz.", "Koszt", 40);
            P<RadMaskedEditBox>(oForma, "radMebKosztPrzesylki").Text = "15";
            P<RadMaskedEditBox>(oForma, "radMebKosztDojazdu").Text = "20";
            P<RadMaskedEditBox>(oForma, "radMebKosztInne").Text = "7";
            P<RadTextBoxControl>(oForma, "radTxtInne").Text = "Utylizacja";
            P<RadDateTimePicker>(oForma, "radDtpDataAkceptacjiKosztowNaprawy").Checked = true;
            P<RadDropDownList>(oForma, "radDdlFormaAkceptacji").SelectedIndex = 0;
            // The payment form is chosen by the list's display text.
            P<RadDropDownList>(oForma, "radDdlFormaZaplaty").Text = sFormaZaplaty;
        }

        /// <summary>The user types a new row into a grid, column by column.</summary>
        private static void Wiersz(RadGridView oGrid, params object[] aPola)
        {
            // Typed into the grid's new-row slot, then committed as a real row.
            Wpisz(oGrid, oGrid.MasterView.TableAddNewRow, aPola);
            oGrid.MasterView.TableAddNewRow.EndAddNewRow();
        }

        private static void Wpisz(RadGridView oGrid, GridViewRowInfo oWiersz, params object[] aPola)
        {
            oGrid.CurrentRow = oWiersz;
            // Arguments come in pairs of column name and value, so aPola must have an even length.
            for (int i = 0; i < aPola.Length; i += 2)
            {
                oGrid.CurrentColumn = oGrid.Columns[(string)aPola[i]];
                // A cell that refuses to edit fails the test with the column name.
                Assert.IsTrue(oGrid.BeginEdit(), (string)aPola[i]);
                oGrid.ActiveEditor.Value = aPola[i + 1];
                Assert.IsTrue(oGrid.EndEdit(), (string)aPola[i]);
            }
        }

        /// <summary>Positions of a stored document, the given columns joined by '|', numbers invariant.</summary>
        private static string[] Pozycje(int idDok, string sKolumny)
        {
            // Rows are ordered by ob_Lp. Decimals use the invariant '0.##' format, so 120.0000
            // reads 120. NULL becomes an empty string, as with the pilot's missing delivery code.
            return Sesja.Zapytaj("SELECT " + sKolumny + " FROM dok_Pozycja WHERE ob_DokId=@p0 ORDER BY ob_Lp", idDok).Rows.Cast<DataRow>()
                .Select(r => string.Join("|", r.ItemArray.Select(o => o is decimal ? ((decimal)o).ToString("0.##", CultureInfo.InvariantCulture) : Convert.ToString(o))))
                .ToArray();
        }

        /// <summary>Clicks a print control; returns the text of the one file that print wrote.</summary>
        private static string Wydruk(Control oForma, string sNazwa)
        {
            string sKatalog = Environment.GetEnvironmentVariable("SFERA_WYDRUKI");
            // Print files go to the directory named by SFERA_WYDRUKI, or to a fixed default; the
            // directory is created if needed.
            sKatalog = String.IsNullOrEmpty(sKatalog) ? "/tmp/sfera-wydruki" : sKatalog;
            Directory.CreateDirectory(sKatalog);
            string[] aPrzed = Directory.GetFiles(sKatalog);
            Dialogi.Kliknij(oForma, sNazwa);
            // Files present before the click are excluded, so exactly one new file must appear.
            // Its line endings are normalized to match the expected texts.
            string[] aNowe = Directory.GetFiles(sKatalog).Except(aPrzed).ToArray();
            Assert.AreEqual(1, aNowe.Length, "wydruki po " + sNazwa);
            return File.ReadAllText(aNowe[0]).Replace("\r\n", "\n");
        }
    }
}
