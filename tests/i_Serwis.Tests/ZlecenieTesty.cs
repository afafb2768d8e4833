/*
 * Drives the service-order form through reflection and simulated user input, then checks its
 * controls and the rows it writes to the database. Each test opens the form with Sesja.Otworz and
 * fills it with the helpers at the bottom (Wymagane, Dodaj, Wpisz, Zaznacz, Podpowiedz). It saves
 * with Zapisz, which answers the confirmation box through Dialogi and reads the id back with
 * Sesja.IdZlecenia. The answer for an expected dialog is set with Dialogi.Odpowiedz or Dialogi.Gdy
 * before the action that raises it, and the dialog texts are read back from Dialogi.Teksty.
 * Round-trip tests compare a Stan snapshot taken before saving with one taken after reopening the
 * order by id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Telerik.WinControls.UI;

namespace i_Serwis.Tests
{
    /// <summary>The order form opens, validates, saves, loads and locks.</summary>
    public class ZlecenieTesty
    {
        /// <summary>
        /// Grid fields in the order S indexes them. Tests rely on 3 being the grid summed into
        /// radMebKosztMaterialow and 4 the one summed into radMebKosztUslug, so reordering this
        /// array redirects every S(oForma, n) call.
        /// </summary>
        private static readonly string[] aSiatki = { "radGvDostarczoneSkladniki", "radGvStwierdzoneUsterki", "radGvZakresWykonanychPrac",
            "radGvPodzespoly", "radGvRoboczogodziny", "radGvWydaneSkladnikiZestawu" };
        /// <summary>
        /// Optional date pickers. The edit test checks each one and gives the i-th its own day, so
        /// a mix-up between two dates shows in the round-trip comparison.
        /// </summary>
        private static readonly string[] aDaty = { "radDtpDataDostarczenia", "radDtpNastepnyPrzeglad", "radDtpDataWyslaniaDoSerwisuZewn",
            "radDtpDataPowrotuZSerwisuZewn", "radDtpDataZakonczeniaNaprawy", "radDtpDataAkceptacjiKosztowNaprawy", "radDtpDataWydania" };
        /// <summary>
        /// Drop-down lists in a fixed order. The first test expects 5, 4, 3 and 3 items, and
        /// ListyWczytujaPoIdAlboPoNazwie pairs them index by index with its aWybor array.
        /// </summary>
        private static readonly string[] aListy = { "radDdlStatus", "radDdlFormaAkceptacji", "radDdlFormaZaplaty", "radDdlSposobDostarczeniaProduktu" };

        /// <summary>A new order opens with the defaults and lists, and saves with product and client, getting its id.</summary>
        [Test]
        public void NoweZlecenieZapisujeSieZDomyslnymi()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            // With default settings the acceptance date starts at today;
            // WalidacjaWymieniaKazdyBlad turns Nowe_DataDzisiejsza off to get an empty date
            // instead.
            Assert.AreEqual(DateTime.Today, D(oForma, "radDtDataPrzyjecia").Value);
            Assert.AreEqual("Szef", T(oForma, "radTxtPrzyjmujacy").Text);
            Assert.IsTrue(P<RadRadioButton>(oForma, "radRbPriorytetNormalny").Checked && P<RadCheckBox>(oForma, "radCbNaprawaWlasna").Checked);
            // The status list starts with no selection (-1), which is why Wymagane has to pick an
            // index before any save.
            Assert.AreEqual(new[] { 5, 4, 3, 3 }, aListy.Select(s => L(oForma, s).Items.Count).ToArray());
            Assert.AreEqual(-1, L(oForma, "radDdlStatus").SelectedIndex);

            // Status, product and client are the minimum for a save. Without them the error box
            // appears instead of the confirmation that Zapisz asserts.
            Wymagane(oForma);
            int id = Zapisz(oForma);
            Assert.Greater(id, 0);
            // Product and client ids are looked up by name, so the expected values do not depend
            // on the ids of a particular database.
            Assert.AreEqual(new object[] { IdTw("Drukarka ABC"), Sesja.Wartosc("SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_Nazwa='Jan Kowalski'") },
                Sesja.Zapytaj("SELECT id_produktu, id_klienta FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id).Rows[0].ItemArray);
        }

        /// <summary>Every control typed by hand, and the XML of every grid, comes back on edit, and saving keeps the id.</summary>
        [Test]
        public void EdycjaPokazujeKazdePoleIZapisujeToSamoZlecenie()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            // Eight hex characters from a fresh GUID make this run's texts unique, so the count
            // query at the end finds only this order's row.
            string sZnak = Guid.NewGuid().ToString("N").Substring(0, 8);
            D(oForma, "radDtDataPrzyjecia").Value = new DateTime(2025, 12, 30);
            // Every text-box field gets its own text: the field name without its six-character
            // prefix, Polish diacritics and the run marker. For example, radTxtKontakt becomes
            // "Kontakt – ąż " followed by the marker.
            foreach (FieldInfo f in typeof(ZlecenieSerwisowe).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(RadTextBoxControl)))
            {
                T(oForma, f.Name).Text = f.Name.Substring(6) + " – ąż " + sZnak;
            }
            L(oForma, "radDdlStatus").Text = "W realizacji";
            Dialogi.Kliknij(oForma, "radRbPriorytetWysoki");
            // Picks the first suggestion for a partial name, going through the suggestion list
            // rather than Insert.
            Podpowiedz(oForma, "radACTProdukt", "pomp");
            Podpowiedz(oForma, "radACTKlient", "Tech");
            // Each box is clicked once, so each one flips from its default state; the round trip
            // then compares whatever states result.
            foreach (string s in new[] { "radCbGwarancyjna", "radCbPrzeglad", "radCbOstatniPrzeglad", "radCbNaprawaWlasna", "radCbNaprawaZewnetrzna" })
            {
                Dialogi.Kliknij(oForma, s);
            }
            for (int i = 0; i < aDaty.Length; i++)
            {
                // The picker is checked first, then given day 2 + i, so all seven dates differ.
                Zaznacz(D(oForma, aDaty[i]));
                D(oForma, aDaty[i]).Value = new DateTime(2026, 1, 2 + i);
            }
            L(oForma, "radDdlFormaAkceptacji").Text = "e-mail";
            L(oForma, "radDdlFormaZaplaty").Text = "gotówka";
            L(oForma, "radDdlSposobDostarczeniaProduktu").Text = "kurier";
            // Semicolons, angle brackets, an ampersand and quotes in the cell values test that
            // grid content survives the XML storage named in the summary.
            Dodaj(S(oForma, 0), "Skladnik", "Kabel zasilający;", "Ilosc", 2.5m, "SN", "K<1> & \"2\"", "Uwagi", "zużyty");
            Dodaj(S(oForma, 1), "Usterka", "Zatarty wirnik");
            Dodaj(S(oForma, 2), "RodzajUslugi", "Wymiana podzespołu;", "Koszt", 150.25m, "Uwagi", "wirnik");
            Dodaj(S(oForma, 3), "Material", "Pompa wodna;", "Ilosc", 1m, "Koszt", 459.9m, "Uwagi", "nowa");
            Dodaj(S(oForma, 4), "Usluga", "Diagnoza;", "Ilosc", 1.5m, "JM", "h", "Koszt", 100m, "Uwagi", "pomiar");
            // The first issued row repeats the order's serial number and the second does not,
            // which produces the expected true/false in the OK column after the issue check.
            Dodaj(S(oForma, 5), "Produkt", "Pompa wodna;", "Ilosc", 1m, "SN", T(oForma, "radTxtNumerSeryjny").Text, "Uwagi", "sprawna");
            Dodaj(S(oForma, 5), "Produkt", "Kabel zasilający;", "Ilosc", 1m, "SN", "inny", "Uwagi", "brak");
            // The answer for the check's dialog is set before the link click that opens it.
            Dialogi.Odpowiedz("Kontrola", "btnOK");
            Dialogi.Kliknij(oForma, "radLlKontrolaWydania");
            Dialogi.Kliknij(oForma, "radCbZgodaNaWyslaniePomimoNiezgodnosci");
            // After the check, the first issued row is marked as matching and the second as not
            // matching.
            Assert.AreEqual(new object[] { true, false }, S(oForma, 5).Rows.Select(r => r.Cells["OK"].Value).ToArray());
            Dictionary<string, string> oPrzed = Stan(oForma);
            // An empty value would make the round-trip comparison blind for that field, so every
            // captured value must be non-empty; any empty ones are named in the message.
            Assert.IsFalse(oPrzed.Any(p => p.Value == ""), "każde pole wypełnione: " + String.Join(", ", oPrzed.Where(p => p.Value == "").Select(p => p.Key)));
            int id = Zapisz(oForma);
            oForma.Close();

            oForma = Sesja.Otworz(id);
            Dictionary<string, string> oPo = Stan(oForma);
            // Lists each value that changed across save and reload as "name: before -> after"; an
            // empty list means a full round trip. A key missing after reload throws at oPo[p.Key]
            // instead.
            CollectionAssert.IsEmpty(oPrzed.Where(p => oPo[p.Key] != p.Value).Select(p => p.Key + ": " + p.Value + " -> " + oPo[p.Key]));
            // The product and client ids are read from the form's fields, not from the visible
            // text.
            Assert.AreEqual(Sesja.Wartosc("SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa='Pompa wodna'"), Dialogi.Pole<int>(oForma, "id_produktu"));
            Assert.AreEqual(Sesja.Wartosc("SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_Nazwa='Techmar S.A.'"), Dialogi.Pole<int>(oForma, "id_klienta"));

            T(oForma, "radTxtKontakt").Text = "tel. 600 100 200";
            // The setting is changed only for this second save, which should then close the form.
            // The value stays in the settings store until Ustawienia.Domyslne resets it.
            Ustawienia.Zlecenie.CzyZamykacZleceniePoZapisie = true;
            Dialogi.Kliknij(oForma, "radBtnZapisz");
            Assert.IsTrue(oForma.IsDisposed, "zamknięte po zapisie");
            // The disposed form still reports the first id, so the second save updated the row
            // rather than inserting a new one.
            Assert.AreEqual(id, Sesja.IdZlecenia(oForma));
            Assert.AreEqual("tel. 600 100 200", Sesja.Wartosc("SELECT Kontakt FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id));
            // Exactly one row carries this run's unique text for the person placing the order,
            // confirming that no duplicate row was inserted.
            Assert.AreEqual(1L, Convert.ToInt64(Sesja.Wartosc("SELECT count(*) FROM __ZleceniaSerwisowe WHERE OsobaDoKontaktu=@p0", oPrzed["radTxtZlecajacy"])));
        }

        /// <summary>A stored order opens for viewing with every input locked, without saving, and closes without asking.</summary>
        [Test]
        public void PodgladBlokujeKazdaKontrolke()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Wymagane(oForma);
            // The delivered-parts group stays disabled until this date is checked (see
            // aDostarczenie in SekcjeIdaZaPolamiAZamknieciePyta), and the grid row below needs it.
            Zaznacz(D(oForma, "radDtpDataDostarczenia"));
            Dodaj(S(oForma, 0), "Skladnik", "Pompa wodna;");
            Dodaj(S(oForma, 3), "Material", "Kabel zasilający;", "Koszt", 20m);
            int id = Zapisz(oForma);
            oForma.Close();

            // The second argument opens the order for viewing only.
            oForma = Sesja.Otworz(id, true);
            Assert.IsFalse(P<RadButton>(oForma, "radBtnZapisz").Visible);
            // The stored product text comes back with its trailing semicolon.
            Assert.AreEqual("Drukarka ABC;", A(oForma, "radACTProdukt").Text);
            Assert.AreEqual(1, S(oForma, 0).RowCount);
            // The parts cost is recomputed from the single row: quantity defaults to 1 and cost is
            // 20, so the sum is 20.
            Assert.AreEqual(20m, Convert.ToDecimal(M(oForma, "radMebKosztMaterialow").Value));
            List<string> oOtwarte = new List<string>();
            // Collects the names of inputs that are still editable across all pages; any name
            // found fails the test.
            Otwarte(oForma, oOtwarte);
            CollectionAssert.IsEmpty(oOtwarte, "kontrolki do edycji w podglądzie");
            // No answer is set because closing in view mode is expected not to ask.
            Dialogi.Kliknij(oForma, "radBtnZamknij");
            Assert.IsTrue(oForma.IsDisposed);
        }

        /// <summary>Parts and labour rows give their sums, the five costs give the total, and all are saved.</summary>
        [Test]
        public void KosztySumujaSieZWierszyIZapisuja()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Wymagane(oForma);
            Dodaj(S(oForma, 3), "Material", "Pompa wodna;", "Ilosc", 2m, "Koszt", 35.5m);
            Dodaj(S(oForma, 3), "Material", "Uszczelka;", "Koszt", 10m);
            Dodaj(S(oForma, 4), "Usluga", "Diagnoza;", "Ilosc", 1.5m, "Koszt", 100m);
            M(oForma, "radMebKosztPrzesylki").Text = "15";
            M(oForma, "radMebKosztInne").Text = "5";
            // Parts 2 × 35.5 + 1 × 10 = 81, labour 1.5 × 100 = 150, total 81 + 150 + 15 shipping +
            // 5 other = 251.
            Assert.AreEqual(new[] { 81m, 150m, 251m }, Koszty(oForma));
            // The first parts row is made current so the edit below lands on it and not on the
            // new-row line.
            S(oForma, 3).CurrentRow = S(oForma, 3).Rows[0];
            Wpisz(S(oForma, 3), "Koszt", 40m);
            // 2 × 40 + 10 = 90; the total rises by the same 9, from 251 to 260.
            Assert.AreEqual(new[] { 90m, 150m, 260m }, Koszty(oForma), "koszt zmieniony w wierszu");
            int id = Zapisz(oForma);
            DataRow oZapis = Sesja.Zapytaj("SELECT KosztPodzespolow, KosztUslugi, KosztPrzesylki, KosztDojazdu, KosztInny, LacznyKosztNaprawy " +
                "FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id).Rows[0];
            // Travel cost was never typed, so it is stored as 0.
            Assert.AreEqual(new[] { 90m, 150m, 15m, 0m, 5m, 260m }, oZapis.ItemArray.Select(Convert.ToDecimal).ToArray());
        }

        /// <summary>In every grid the name editor sets the catalog id, and new rows get their defaults.</summary>
        [Test]
        public void SiatkiUstawiajaIdIDomyslne()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            // Rows are added without id or quantity columns, so the defaults filled in by the form
            // can be checked.
            Dodaj(S(oForma, 0), "Skladnik", "Pompa wodna;");
            Dodaj(S(oForma, 1), "Usterka", "Pęknięta obudowa");
            Dodaj(S(oForma, 1), "Usterka", "Brak zasilania");
            Dodaj(S(oForma, 2), "RodzajUslugi", "Diagnoza;");
            Dodaj(S(oForma, 3), "Material", "Kabel zasilający;");
            Dodaj(S(oForma, 3), "Material", "Uszczelka;");
            Dodaj(S(oForma, 4), "Usluga", "Dojazd do klienta;");
            Dodaj(S(oForma, 5), "Produkt", "Drukarka ABC;");
            Assert.AreEqual(new object[] { IdTw("Pompa wodna"), 1m }, Komorki(S(oForma, 0), 0, "id_tw", "Ilosc"));
            // Lp numbers rows from 1 in insertion order.
            Assert.AreEqual(new object[] { 1m, 2m }, S(oForma, 1).Rows.Select(r => r.Cells["Lp"].Value).ToArray());
            Assert.AreEqual(new object[] { IdTw("Diagnoza"), 1m, 0m }, Komorki(S(oForma, 2), 0, "id_uslugi", "Lp", "Koszt"));
            Assert.AreEqual(new object[] { IdTw("Kabel zasilający"), 1m, 1m, 0m }, Komorki(S(oForma, 3), 0, "id_tw", "Lp", "Ilosc", "Koszt"));
            // A name that is not in the catalog leaves the id at 0, while Lp still counts on.
            Assert.AreEqual(new object[] { 0, 2m }, Komorki(S(oForma, 3), 1, "id_tw", "Lp"), "nazwa spoza kartoteki");
            Assert.AreEqual(new object[] { IdTw("Dojazd do klienta"), 1m, 1m, 0m }, Komorki(S(oForma, 4), 0, "id_uslugi", "Lp", "Ilosc", "Koszt"));
            Assert.AreEqual(new object[] { IdTw("Drukarka ABC"), 1m, 1m }, Komorki(S(oForma, 5), 0, "id_tw", "Lp", "Ilosc"));
        }

        /// <summary>Sections follow their boxes and dates, and closing an editable order asks first.</summary>
        [Test]
        public void SekcjeIdaZaPolamiAZamknieciePyta()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            RadPageView oZakladki = P<RadPageView>(oForma, "radZakladkiZlecenia");
            // Groups are checked only after their page is selected, because in WinForms a control
            // whose parent is not shown reports Visible false.
            oZakladki.SelectedPage = P<RadPageViewPage>(oForma, "radPageViewPage2");
            Assert.IsFalse(P<RadGroupBox>(oForma, "radGBPrzeglad").Visible);
            Dialogi.Kliknij(oForma, "radCbPrzeglad");
            Assert.IsTrue(P<RadGroupBox>(oForma, "radGBPrzeglad").Visible);
            oZakladki.SelectedPage = P<RadPageViewPage>(oForma, "radPageViewPage3");
            Assert.IsFalse(P<RadGroupBox>(oForma, "radGBSerwisZewnetrzny").Visible);
            Dialogi.Kliknij(oForma, "radCbNaprawaZewnetrzna");
            Assert.IsTrue(P<RadGroupBox>(oForma, "radGBSerwisZewnetrzny").Visible);

            string[] aDostarczenie = { "radGBDostarczoneSkladniki", "radTxtDostarczyl", "radBtnPrzyjecie" };
            string[] aWydanie = { "radGBWydaneSkladniki", "radTxtOdbierajacy", "radDdlSposobDostarczeniaProduktu", "radLlKontrolaWydania", "radCbZgodaNaWyslaniePomimoNiezgodnosci" };
            string[] aAkceptacja = { "radTxtAkceptujacyKoszty", "radDdlFormaAkceptacji", "radDdlFormaZaplaty" };
            // Each optional date gates a set of controls: all are disabled while the date is
            // unchecked, and all are enabled once it is checked, with the date defaulting to
            // today.
            foreach (KeyValuePair<string, string[]> p in new Dictionary<string, string[]> { { "radDtpDataDostarczenia", aDostarczenie },
                { "radDtpDataWydania", aWydanie }, { "radDtpDataAkceptacjiKosztowNaprawy", aAkceptacja } })
            {
                Assert.IsTrue(p.Value.All(s => !P<Control>(oForma, s).Enabled), p.Key);
                Zaznacz(D(oForma, p.Key));
                Assert.AreEqual(DateTime.Today, D(oForma, p.Key).Value, p.Key);
                Assert.IsTrue(p.Value.All(s => P<Control>(oForma, s).Enabled), p.Key);
            }
            oZakladki.SelectedPage = P<RadPageViewPage>(oForma, "radPageViewPage5");
            // Sets the order's product so the issue check has something to compare the issued row
            // with.
            A(oForma, "radACTProdukt").Insert("Drukarka ABC;");
            Dodaj(S(oForma, 5), "Produkt", "Drukarka ABC;");
            Dialogi.Odpowiedz("Kontrola", "btnOK");
            Dialogi.Kliknij(oForma, "radLlKontrolaWydania");
            // Issue state as three flags: match box checked, consent box visible, issue button
            // enabled.
            Func<bool[]> Wydanie = () => new[] { P<RadCheckBox>(oForma, "radCbZgodnoscZZestawem").Checked,
                P<RadCheckBox>(oForma, "radCbZgodaNaWyslaniePomimoNiezgodnosci").Visible, P<RadButton>(oForma, "radBtnWydanie").Enabled };
            Assert.AreEqual(new[] { true, false, true }, Wydanie(), "kontrola pozytywna");
            Dodaj(S(oForma, 5), "Produkt", "Kabel zasilający;");
            // Adding a row after a positive check clears the match, shows the consent box and
            // disables issuing.
            Assert.AreEqual(new[] { false, true, false }, Wydanie(), "nowy wiersz unieważnia kontrolę");
            Dialogi.Kliknij(oForma, "radCbZgodaNaWyslaniePomimoNiezgodnosci");
            Assert.IsTrue(P<RadGroupBox>(oForma, "radGBPowodNiezgodnosci").Visible);
            // A second click unchecks the issue date, which empties its text and disables the
            // issue controls again.
            Zaznacz(D(oForma, "radDtpDataWydania"));
            Assert.AreEqual("", D(oForma, "radDtpDataWydania").Text);
            Assert.IsTrue(aWydanie.All(s => !P<Control>(oForma, s).Enabled));

            // The first close is refused by answering No; the second is confirmed with Yes.
            Dialogi.Odpowiedz("Zamykanie", "btnNo");
            Dialogi.Kliknij(oForma, "radBtnZamknij");
            Assert.IsFalse(oForma.IsDisposed);
            Dialogi.Odpowiedz("Zamykanie", "btnYes");
            Dialogi.Kliknij(oForma, "radBtnZamknij");
            Assert.IsTrue(oForma.IsDisposed);

            // With the check skipped, the issue date alone enables issuing.
            Ustawienia.Zlecenie.CzyPomijacKontroleWydania = true;
            oForma = Sesja.Otworz();
            Zaznacz(D(oForma, "radDtpDataWydania"));
            Assert.IsTrue(P<RadButton>(oForma, "radBtnWydanie").Enabled);
            // Dispose rather than Close, because closing an editable order asks first and no
            // answer is set here.
            oForma.Dispose();
        }

        /// <summary>CzyDanePoprawne lists every problem in one box: date, status, product, client, more than one product or client.</summary>
        [Test]
        public void WalidacjaWymieniaKazdyBlad()
        {
            // Turned off before opening, so the acceptance date starts empty with Value at
            // DateTime.MinValue.
            Ustawienia.Zlecenie.Nowe_DataDzisiejsza = false;
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Assert.AreEqual(new object[] { "", DateTime.MinValue }, new object[] { D(oForma, "radDtDataPrzyjecia").Text,
                D(oForma, "radDtDataPrzyjecia").Value });
            // All four missing items are expected in one message, in this order.
            Assert.AreEqual(new[] { "- nie ustawiono daty przyjęcia;", "- nie ustawiono statusu;", "- nie wybrano produktu;", "- nie wybrano klienta;" }, Bledy(oForma));
            D(oForma, "radDtDataPrzyjecia").Value = DateTime.Today;
            L(oForma, "radDdlStatus").SelectedIndex = 2;
            Dialogi.Odpowiedz("Uwaga", "btnOK");
            Dialogi.Odpowiedz("Uwaga", "btnOK");
            // Two names in one box trigger the more-than-one errors; the earlier four errors are
            // gone because date and status are now set and each box holds names.
            A(oForma, "radACTProdukt").Insert("Drukarka ABC;Pompa wodna;");
            A(oForma, "radACTKlient").Insert("Jan Kowalski;Techmar S.A.;");
            Assert.AreEqual(new[] { "- wybrano wiecej niż jeden produkt;", "- wybrano wiecej niż jednego klienta;" }, Bledy(oForma));
            // No save succeeded, so the form still reports -1 as its id.
            Assert.AreEqual(-1, Sesja.IdZlecenia(oForma));
        }

        /// <summary>A stored list id above -1 selects by id, even against the stored name; -1 falls back to the stored name.</summary>
        [Test]
        public void ListyWczytujaPoIdAlboPoNazwie()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Wymagane(oForma);
            // Both dates are checked because their drop-downs stay disabled until then (see
            // aAkceptacja and aWydanie).
            Zaznacz(D(oForma, "radDtpDataAkceptacjiKosztowNaprawy"));
            Zaznacz(D(oForma, "radDtpDataWydania"));
            string[] aWybor = { "W realizacji", "osobiście", "pobranie", "poczta" };
            for (int i = 0; i < aListy.Length; i++)
            {
                L(oForma, aListy[i]).Text = aWybor[i];
            }
            int id = Zapisz(oForma);
            oForma.Close();
            // Reopens the stored order on every call, so each result reflects the current database
            // row.
            Func<string[]> Wybrane = () =>
            {
                ZlecenieSerwisowe f = Sesja.Otworz(id);
                string[] a = aListy.Select(s => L(f, s).Text).ToArray();
                f.Close();
                return a;
            };
            Assert.AreEqual(aWybor, Wybrane());
            // Status id 3 selects its item by id. The payment form is matched by name, and a name
            // that is not in the list leaves that list empty.
            Sesja.Zapytaj("UPDATE __ZleceniaSerwisowe SET id_status=3, FormaZaplaty='czek' WHERE id_zlecenia_serwisowego=@p0", id);
            Assert.AreEqual(new[] { "Oczekuje na części", "osobiście", "", "poczta" }, Wybrane());
            // With id -1 the stored status name is used instead.
            Sesja.Zapytaj("UPDATE __ZleceniaSerwisowe SET id_status=-1, Status='Do odbioru' WHERE id_zlecenia_serwisowego=@p0", id);
            Assert.AreEqual("Do odbioru", Wybrane()[0]);
        }

        /// <summary>Removing a row of a reopened order and loading rows as a batch recount the sums; the total follows every cost.</summary>
        [Test]
        public void KosztyPrzeliczajaSiePrzyUsuwaniuIWczytaniu()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Wymagane(oForma);
            Dodaj(S(oForma, 3), "Material", "Pompa wodna;", "Ilosc", 2m, "Koszt", 35.5m);
            Dodaj(S(oForma, 3), "Material", "Uszczelka;", "Koszt", 10m);
            Dodaj(S(oForma, 4), "Usluga", "Diagnoza;", "Koszt", 100m);
            int id = Zapisz(oForma);
            oForma.Close();
            oForma = Sesja.Otworz(id);
            // 81 + 100 = 181, with no other costs.
            Assert.AreEqual(new[] { 81m, 100m, 181m }, Koszty(oForma));
            S(oForma, 3).Rows.RemoveAt(0);
            // Removing the 2 × 35.5 row leaves 10 for parts and 110 in total.
            Assert.AreEqual(new[] { 10m, 100m, 110m }, Koszty(oForma));
            S(oForma, 4).Rows.RemoveAt(0);
            M(oForma, "radMebKosztDojazdu").Text = "7";
            // Labour drops to 0, and the typed travel cost of 7 gives 10 + 0 + 7 = 17.
            Assert.AreEqual(new[] { 10m, 0m, 17m }, Koszty(oForma));
            // A bound table replaces the labour rows as a batch: 3 × 2 + 1 × 4 = 10, so the total
            // is 10 + 10 + 7 = 27.
            DataTable dt = new DataTable();
            dt.Columns.Add("Ilosc", typeof(decimal));
            dt.Columns.Add("Koszt", typeof(decimal));
            dt.Rows.Add(3m, 2m);
            dt.Rows.Add(1m, 4m);
            S(oForma, 4).DataSource = dt;
            Assert.AreEqual(new[] { 10m, 10m, 27m }, Koszty(oForma));
        }

        /// <summary>The labour copy fills an empty labour grid at once, else asks; Yes replaces the labour rows with one row per repair row.</summary>
        [Test]
        public void PobierzZNaprawyZastepujeRoboczogodziny()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            // Both tabs are selected so the link's Visible reflects its own state and not a hidden
            // parent page.
            P<RadPageView>(oForma, "radZakladkiZlecenia").SelectedPage = P<RadPageViewPage>(oForma, "radPageViewPage4");
            P<RadPageView>(oForma, "radZakladkiKoszty").SelectedPage = P<RadPageViewPage>(oForma, "radPageViewPageUslugi");
            LinkLabel oLink = P<LinkLabel>(oForma, "radLlPobierzZNaprawy");
            // The link is hidden while the repair grid is empty.
            Assert.IsFalse(oLink.Visible);
            Dodaj(S(oForma, 2), "RodzajUslugi", "Diagnoza;", "Koszt", 100m, "Uwagi", "pomiar");
            Dodaj(S(oForma, 2), "RodzajUslugi", "Naprawa u klienta;", "Koszt", 150m);
            Assert.IsTrue(oLink.Visible);
            // The labour grid is empty, so the copy runs without a question: 100 + 150 = 250.
            Dialogi.KliknijLink(oLink);
            Assert.AreEqual(new[] { 0m, 250m, 250m }, Koszty(oForma), "skopiowane bez pytania, z sumą");
            Dodaj(S(oForma, 4), "Usluga", "Dojazd do klienta;", "Koszt", 80m);
            // No keeps the current labour rows, including the one added by hand.
            Dialogi.Odpowiedz("Pytanie", "btnNo");
            Dialogi.KliknijLink(oLink);
            Assert.AreEqual(new object[] { "Diagnoza;", "Naprawa u klienta;", "Dojazd do klienta;" }, S(oForma, 4).Rows.Select(r => r.Cells["Usluga"].Value).ToArray());
            Dialogi.Odpowiedz("Pytanie", "btnYes");
            Dialogi.KliknijLink(oLink);
            string[] k = { "Lp", "id_uslugi", "Usluga", "Ilosc", "JM", "Koszt", "Uwagi" };
            // After Yes only the two repair rows remain, renumbered from 1, with quantity 1 and
            // unit "szt", and cost and remarks carried over. The name that is not in the catalog
            // gets id 0, and the row without remarks gets null.
            Assert.AreEqual(new object[] { 1, IdTw("Diagnoza"), "Diagnoza;", 1, "szt", 100m, "pomiar" }, Komorki(S(oForma, 4), 0, k));
            Assert.AreEqual(new object[] { 2, 0, "Naprawa u klienta;", 1, "szt", 150m, null }, Komorki(S(oForma, 4), 1, k));
            Assert.AreEqual(2, S(oForma, 4).RowCount);
        }

        /// <summary>An empty name or quantity marks the row; an incomplete first row is refused, a later one asks whether to drop it.</summary>
        [Test]
        public void PustaNazwaIIloscSaOznaczane()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            RadGridView g = S(oForma, 0);
            // Works on the new-row line directly, so its error text can be checked before the row
            // is committed.
            GridViewNewRowInfo oNowy = g.MasterView.TableAddNewRow;
            g.CurrentRow = oNowy;
            // A name made only of blanks counts as empty.
            Wpisz(g, "Skladnik", " ");
            Assert.AreEqual("Pole nie może być puste!", oNowy.ErrorText);
            Wpisz(g, "Skladnik", "Pompa wodna;");
            Assert.AreEqual("", oNowy.ErrorText);
            // Clearing the default quantity marks the row as well.
            Wpisz(g, "Ilosc", "");
            Assert.AreEqual("Pole nie może być puste!", oNowy.ErrorText);
            // The first row cannot be committed without a quantity.
            Assert.IsFalse(oNowy.EndAddNewRow(), "pierwszy wiersz bez ilości");
            Wpisz(g, "Ilosc", 1m);
            Assert.IsTrue(oNowy.EndAddNewRow());
            g.CurrentRow = oNowy;
            Wpisz(g, "SN", "X1");
            // A second new row with only a serial number: No keeps the row open and marked, and
            // Yes drops it.
            Dialogi.Gdy("Dostarczony składnik", f => KliknijTekst(f, "No"));
            Assert.IsFalse(oNowy.EndAddNewRow());
            Assert.AreEqual("Nie wypełniono wymaganaych pól", oNowy.ErrorText);
            Dialogi.Gdy("Dostarczony składnik", f => KliknijTekst(f, "Yes"));
            Assert.IsTrue(oNowy.EndAddNewRow());
            // The row count stays at 1, and the dropped line's serial-number cell is cleared.
            Assert.AreEqual(new object[] { 1, null }, new[] { g.RowCount, oNowy.Cells["SN"].Value });
            // The issued-set grid marks an empty product name in the same way.
            g = S(oForma, 5);
            g.CurrentRow = g.MasterView.TableAddNewRow;
            Wpisz(g, "Produkt", "");
            Assert.AreEqual("Pole nie może być puste!", g.MasterView.TableAddNewRow.ErrorText);
        }

        /// <summary>The issue date cannot be unchecked once the issue document exists (the delivery date: DokumentyTesty).</summary>
        [Test]
        public void DataWydaniaZDokumentemNieDajeSieWylaczyc()
        {
            ZlecenieSerwisowe oForma = Sesja.Otworz();
            Wymagane(oForma);
            Zaznacz(D(oForma, "radDtpDataWydania"));
            int id = Zapisz(oForma);
            oForma.Close();
            // A document id is written directly to the row, so the order behaves as if its issue
            // document existed.
            Sesja.Zapytaj("UPDATE __ZleceniaSerwisowe SET id_wydania=@p1 WHERE id_zlecenia_serwisowego=@p0", id, 999999);
            oForma = Sesja.Otworz(id);
            Dialogi.Odpowiedz("Uwaga", "btnOK");
            // Unchecking is refused: the date stays checked, a message explains why, and the
            // issued-parts group stays enabled.
            Zaznacz(D(oForma, "radDtpDataWydania"));
            Assert.IsTrue(D(oForma, "radDtpDataWydania").Checked);
            StringAssert.StartsWith("Nie możesz wyłączyć wydania", Dialogi.Teksty.Last());
            Assert.IsTrue(P<Control>(oForma, "radGBWydaneSkladniki").Enabled);
        }

        private static string[] Bledy(ZlecenieSerwisowe oForma)
        {
            // Sets OK for the error box, then clicks save. The last dialog text is split into
            // trimmed, non-empty lines, so each listed problem becomes one array item.
            Dialogi.Odpowiedz("Popraw błędy", "btnOK");
            Dialogi.Kliknij(oForma, "radBtnZapisz");
            return Dialogi.Teksty.Last().Split('\n').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        /// <summary>Clicks the button of a WinForms message box by its text.</summary>
        private static void KliknijTekst(Form oOkno, string sTekst)
        {
            // OnClick is protected, so it is called through reflection. "&" is stripped because
            // button texts can carry mnemonic markers, so "&Yes" matches "Yes"; Single throws if
            // no button, or more than one, matches.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(oOkno.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == sTekst), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Typed access to a form field by name through Dialogi.Pole; the wrappers below only fix
        /// the control type.
        /// </summary>
        private static T P<T>(ZlecenieSerwisowe f, string s) => Dialogi.Pole<T>(f, s);
        private static RadDateTimePicker D(ZlecenieSerwisowe f, string s) => P<RadDateTimePicker>(f, s);
        private static RadDropDownList L(ZlecenieSerwisowe f, string s) => P<RadDropDownList>(f, s);
        private static RadAutoCompleteBox A(ZlecenieSerwisowe f, string s) => P<RadAutoCompleteBox>(f, s);
        private static RadTextBoxControl T(ZlecenieSerwisowe f, string s) => P<RadTextBoxControl>(f, s);
        private static RadMaskedEditBox M(ZlecenieSerwisowe f, string s) => P<RadMaskedEditBox>(f, s);
        private static RadGridView S(ZlecenieSerwisowe f, int i) => P<RadGridView>(f, aSiatki[i]);
        /// <summary>
        /// Cell values of row w in the order the columns are given, so the expected arrays must
        /// list them in that order.
        /// </summary>
        private static object[] Komorki(RadGridView g, int w, params string[] aKolumny) => aKolumny.Select(k => g.Rows[w].Cells[k].Value).ToArray();
        private static int IdTw(string sNazwa) => Convert.ToInt32(Sesja.Wartosc("SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa=@p0", sNazwa));
        /// <summary>
        /// Parts, labour and total cost, in that order, as decimals from the masked boxes' values.
        /// </summary>
        private static decimal[] Koszty(ZlecenieSerwisowe f) => new[] { "radMebKosztMaterialow", "radMebKosztUslug", "radMebLacznyKosztNaprawy" }
            .Select(s => Convert.ToDecimal(M(f, s).Value)).ToArray();

        /// <summary>Types a new row cell by cell (column, value, …) and commits it, as the user does in the new-row line.</summary>
        private static void Dodaj(RadGridView oSiatka, params object[] aPola)
        {
            // Making the new-row line current sends the edits below into it.
            oSiatka.CurrentRow = oSiatka.MasterView.TableAddNewRow;
            // Arguments come as column name and value pairs; an odd count would index past the end
            // of the array.
            for (int i = 0; i < aPola.Length; i += 2)
            {
                Wpisz(oSiatka, (string)aPola[i], aPola[i + 1]);
            }
            // EndAddNewRow returns false when the form's validation refuses the row, and that
            // fails the test here.
            Assert.IsTrue(oSiatka.MasterView.TableAddNewRow.EndAddNewRow(), "wiersz dodany");
        }

        private static void Wpisz(RadGridView oSiatka, string sKolumna, object oWartosc)
        {
            // The column is selected before BeginEdit so the editor opens on that cell; BeginEdit
            // returning false means the cell cannot be edited.
            oSiatka.CurrentColumn = oSiatka.Columns[sKolumna];
            Assert.IsTrue(oSiatka.BeginEdit(), sKolumna);
            // The value is set through the active editor, so the form's editing events run as they
            // would for typed input.
            oSiatka.ActiveEditor.Value = oWartosc;
            oSiatka.EndEdit();
        }

        /// <summary>The user types the start of a name into an autocomplete box and clicks the first suggestion, then leaves the box.</summary>
        private static void Podpowiedz(ZlecenieSerwisowe oForma, string sPole, string sPoczatek)
        {
            RadAutoCompleteBox oPole = A(oForma, sPole);
            // Typing into the inner TextBox is expected to show exactly one visible suggestion
            // list as a direct child of the form.
            oPole.AutoCompleteBoxElement.Controls.OfType<TextBox>().Single().Text = sPoczatek;
            Control oLista = oForma.Controls.Cast<Control>().Single(c => c.GetType().Name == "ListaPodpowiedzi" && c.Visible);
            // A left button press at 5,5 lands on the first suggestion; OnMouseDown is protected,
            // hence the reflection.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(oLista, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            // Leaving the box completes the user's flow; Wymagane does the same after each Insert.
            Sesja.Wyjdz(oPole);
        }

        /// <summary>The user clicks the check box of a date picker.</summary>
        private static void Zaznacz(RadDateTimePicker oData)
        {
            // Clicking the inner CheckBox toggles the picker, so a second call unchecks it, as
            // SekcjeIdaZaPolamiAZamknieciePyta does with the issue date.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(oData.Controls.OfType<CheckBox>().Single(), new object[] { EventArgs.Empty });
        }

        /// <summary>Status, catalog product and client, the minimum that saving asks for.</summary>
        private static void Wymagane(ZlecenieSerwisowe oForma)
        {
            // Index 0 is a valid status; the list starts at -1.
            L(oForma, "radDdlStatus").SelectedIndex = 0;
            A(oForma, "radACTProdukt").Insert("Drukarka ABC;");
            Sesja.Wyjdz(A(oForma, "radACTProdukt"));
            A(oForma, "radACTKlient").Insert("Jan Kowalski;");
            Sesja.Wyjdz(A(oForma, "radACTKlient"));
        }

        private static int Zapisz(ZlecenieSerwisowe oForma)
        {
            // The confirmation is answered in advance. If validation fails, the last text is the
            // error list, and the assertion message shows it.
            Dialogi.Odpowiedz("Zapis", "btnOK");
            Dialogi.Kliknij(oForma, "radBtnZapisz");
            Assert.AreEqual("Zapisano dane zlecenia", Dialogi.Teksty.Last());
            return Sesja.IdZlecenia(oForma);
        }

        /// <summary>What the form shows: every text, date, check, list choice, cost and grid cell, by field name.</summary>
        private static Dictionary<string, string> Stan(ZlecenieSerwisowe oForma)
        {
            // Keys are field names, and grid cells are added as name[row].column, for example
            // radGvPodzespoly[0].Koszt.
            Dictionary<string, string> oStan = new Dictionary<string, string>();
            foreach (FieldInfo f in typeof(ZlecenieSerwisowe).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                object o = f.GetValue(oForma);
                // Invariant culture keeps the snapshots comparable whatever the machine's culture
                // is.
                CultureInfo ci = CultureInfo.InvariantCulture;
                // Pickers give their checked flag plus a sortable date, costs give two decimals,
                // and grids give their row count. Any other field type yields null.
                oStan[f.Name] = o is RadTextBoxControl || o is RadAutoCompleteBox ? ((Control)o).Text : o is RadDateTimePicker d ? d.Checked + " " + d.Value.ToString("s")
                    : o is RadCheckBox c ? c.Checked.ToString() : o is RadRadioButton r ? r.Checked.ToString() : o is RadDropDownList l ? l.Text
                    : o is RadMaskedEditBox m ? Convert.ToDecimal(m.Value).ToString("0.00", ci) : o is RadGridView g ? g.RowCount.ToString() : null;
                // The type test in the loop condition skips fields that are not grids.
                for (int w = 0; o is RadGridView && w < ((RadGridView)o).RowCount; w++)
                {
                    foreach (GridViewDataColumn k in ((RadGridView)o).Columns)
                    {
                        oStan[f.Name + "[" + w + "]." + k.Name] = Convert.ToString(((RadGridView)o).Rows[w].Cells[k.Name].Value, ci);
                    }
                }
            }
            // Null entries from non-input fields are dropped, so only compared values remain.
            return oStan.Where(p => p.Value != null).ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>Input controls that can still be edited, looking at every page of every page view.</summary>
        private static void Otwarte(Control oRodzic, List<string> oOtwarte)
        {
            foreach (Control c in oRodzic.Controls)
            {
                // Each page is selected before the recursion, so its controls sit inside a shown
                // page. Any other control yields an empty sequence.
                foreach (RadPageViewPage oStrona in (c as RadPageView)?.Pages.Cast<RadPageViewPage>() ?? new RadPageViewPage[0])
                {
                    ((RadPageView)c).SelectedPage = oStrona;
                    Otwarte(oStrona, oOtwarte);
                }
                // Known input types report their read-only flag. A page view counts as locked
                // because its pages were walked above, and any other control is treated as a
                // container to search.
                bool? bZablokowana = c is TextBoxBase t ? t.ReadOnly : c is RadDropDownList l ? l.ReadOnly : c is RadCheckBox b ? b.ReadOnly
                    : c is RadRadioButton r ? r.ReadOnly : c is RadDateTimePicker d ? d.ReadOnly : c is RadGridView g ? g.ReadOnly
                    : c is RadAutoCompleteBox a ? a.IsReadOnly : c is RadPageView ? true : (bool?)null;
                if (bZablokowana == null)
                {
                    Otwarte(c, oOtwarte);
                }
                else if (bZablokowana == false && c.Visible && c.Enabled)
                {
                    oOtwarte.Add(c.Name);
                }
            }
        }
    }
}
