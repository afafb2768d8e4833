/*
 * Drives the program's windows end to end: the real entry point with its list window, the list's
 * date range and double-click behaviour, the settings dialog as opened from the list and as filled
 * control by control, and an order form on the session from UruchomNavireo. Windows that open
 * during a click are answered by actions registered beforehand through Dialogi.Gdy or
 * Dialogi.Odpowiedz, so each registration must come before the click that opens its window.
 * Wrapped answers copy their results into locals and keep their first exception in oBlad, which
 * the test rethrows once the opening call returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using i_SerwisGT;
using NUnit.Framework;
using Telerik.WinControls.UI;

namespace i_Serwis.Tests
{
    /// <summary>The program's start and list window, its settings dialog, the Navireo entry.</summary>
    public class StartTesty
    {
        /// <summary>
        /// Holds the first exception from a wrapped answer; later ones are dropped. Because Program
        /// creates a new StartTesty for each test, this field is empty when each test starts.
        /// </summary>
        private Exception oBlad;

        /// <summary>
        /// Runs a dialog's answer; a failure is kept for the test and the window still closes, also when
        /// an unexpected box just closed has left it disabled (it is closed again from the queue then).
        /// </summary>
        private Action<Form> Bezpiecznie(Action<Form> oAkcja)
        {
            return f =>
            {
                try { oAkcja(f); }
                catch (Exception ex) { oBlad = oBlad ?? ex; }
                finally
                {
                    f.Close();
                    // A window disabled by a modal box can still be showing after Close. The
                    // queued call re-enables it and closes it again once the message loop reaches
                    // it, unless it was disposed in between.
                    if (f.Visible)
                    {
                        f.BeginInvoke(new Action(() => { if (!f.IsDisposed) { f.Enabled = true; f.Close(); } }));
                    }
                }
            };
        }

        /// <summary>
        /// Picks the first status and enters a product. Unless bKlient is false, it also enters the
        /// client with the lowest adr_Id. Sesja.Wyjdz after each entry runs the Leave handlers that
        /// a real focus change would run.
        /// </summary>
        private static void Wypelnij(ZlecenieSerwisowe z, bool bKlient = true)
        {
            Dialogi.Pole<RadDropDownList>(z, "radDdlStatus").SelectedIndex = 0;
            RadAutoCompleteBox radACTProdukt = Dialogi.Pole<RadAutoCompleteBox>(z, "radACTProdukt");
            radACTProdukt.Insert("Drukarka ABC;");
            Sesja.Wyjdz(radACTProdukt);
            if (!bKlient)
            {
                return;
            }
            RadAutoCompleteBox radACTKlient = Dialogi.Pole<RadAutoCompleteBox>(z, "radACTKlient");
            radACTKlient.Insert(Sesja.Wartosc("SELECT adr_Nazwa FROM adr__Ewid ORDER BY adr_Id") + ";");
            Sesja.Wyjdz(radACTKlient);
        }

        /// <summary>A stored order received today, made through the order form.</summary>
        private static int NoweZlecenie()
        {
            ZlecenieSerwisowe z = Sesja.Otworz();
            Wypelnij(z);
            // Saving shows a box titled Zapis during the click, so its answer (btnOK) is
            // registered first.
            Dialogi.Odpowiedz("Zapis", "btnOK");
            Dialogi.Kliknij(z, "radBtnZapisz");
            z.Close();
            // The id is read after Close from the form's field, which still holds the stored
            // order's id.
            return Sesja.IdZlecenia(z);
        }

        private static ListaZlecen Lista()
        {
            ListaZlecen oLista = new ListaZlecen(Sesja.Subiekt());
            oLista.Show();
            Dialogi.Czekaj(100);
            return oLista;
        }

        private static List<int> Zlecenia(Form oLista)
        {
            // Ids come in the grid's row order, so IndexOf on this list gives an order's row
            // index.
            return Dialogi.Pole<RadGridView>(oLista, "gvDane").Rows.Select(w => Convert.ToInt32(w.Cells["id_zlecenia_serwisowego"].Value)).ToList();
        }

        [Test]
        public void StartOtwieraListeINoweZlecenie()
        {
            // iMagazyn must come back as the 2 stored here. CzyZamykacZleceniePoZapisie set to
            // true lets the new order close itself on save, so no Zapis box needs an answer.
            Ustawienia.Program["MagazynID"] = 2;
            Ustawienia.Program["gvDane_AutoRefresh"] = true;
            Ustawienia.Zlecenie.CzyZamykacZleceniePoZapisie = true;
            int iMagazyn = 0, id = 0;
            List<int> oZlecenia = null;
            List<string> oKolumny = null;
            Dialogi.Gdy("i-Serwis GT 1.10", Bezpiecznie(f =>
            {
                iMagazyn = Dialogi.Pole<InsERT.Subiekt>(f, "oSubiekt").MagazynId;
                // Registered inside the main window's answer, before radBtnNowe is clicked, so the
                // order form is answered while that click runs. The grid is read afterwards, when
                // the new order must be listed.
                Dialogi.Gdy("Zlecenie serwisowe", Bezpiecznie(z =>
                {
                    Wypelnij((ZlecenieSerwisowe)z);
                    Dialogi.Kliknij(z, "radBtnZapisz");
                    id = Sesja.IdZlecenia((ZlecenieSerwisowe)z);
                }));
                Dialogi.Kliknij(f, "radBtnNowe");
                oZlecenia = Zlecenia(f);
                oKolumny = Dialogi.Pole<RadGridView>(f, "gvDane").Columns.Where(k => k.IsVisible).Select(k => k.Name).ToList();
            }));
            // Runs the program's entry point on this thread. The answers above do their work
            // during this call, and oBlad is checked once it returns.
            typeof(ListaZlecen).Assembly.EntryPoint.Invoke(null, null);
            if (oBlad != null) throw oBlad;

            Assert.AreEqual(2, iMagazyn);
            Assert.Greater(id, 0);
            CollectionAssert.Contains(oZlecenia, id);
            // The visible grid columns must match, in the same order, the IsVisible="True" entries
            // under Columns in the gvDane_Default XML.
            CollectionAssert.AreEqual(XDocument.Parse((string)Ustawienia.Program["gvDane_Default"]).Descendants("Columns").Elements()
                .Where(k => (string)k.Attribute("IsVisible") == "True").Select(k => (string)k.Attribute("Name")), oKolumny);
        }

        [Test]
        public void ListaPokazujeZakresDatZUstawien()
        {
            DateTime dDzis = DateTime.Today;
            // Inserts three orders: A 40 days back at 10:00, B 45 days ahead at 23:30, and C at
            // the midnight that starts day 46, just past B's day.
            Sesja.Zapytaj("INSERT INTO __ZleceniaSerwisowe (DataPrzyjecia, Produkt) VALUES (@p0, 'A'), (@p1, 'B'), (@p2, 'C')",
                dDzis.AddDays(-40).AddHours(10), dDzis.AddDays(45).AddHours(23.5), dDzis.AddDays(46));
            // MAX takes the newest order with exactly that time.
            Func<DateTime, int> Id = d => Convert.ToInt32(Sesja.Wartosc("SELECT MAX(id_zlecenia_serwisowego) FROM __ZleceniaSerwisowe WHERE DataPrzyjecia=@p0", d));
            int idA = Id(dDzis.AddDays(-40).AddHours(10)), idB = Id(dDzis.AddDays(45).AddHours(23.5)), idC = Id(dDzis.AddDays(46));
            // Each source of the range points at another order, so reading the wrong one shows the wrong order.
            Ustawienia.Program["DataOd"] = dDzis.AddDays(-41);
            // The fixed range, days -41 to -40, holds only A. The day offsets 44 to 45 hold only
            // B, because B's 23:30 falls inside the last day and C's midnight falls outside it.
            Ustawienia.Program["DataDo"] = dDzis.AddDays(-40);
            Ustawienia.Program["DataOd_DIFF"] = 44;
            Ustawienia.Program["DataDo_DIFF"] = 45;

            // With PamietanieDaty as Ustawienia.Domyslne left it, the list must show A and not B,
            // which is the fixed range.
            ListaZlecen oLista = Lista();
            List<int> oZlecenia = Zlecenia(oLista);
            CollectionAssert.Contains(oZlecenia, idA);
            CollectionAssert.DoesNotContain(oZlecenia, idB);

            Ustawienia.Program["PamietanieDaty"] = true;
            // Once PamietanieDaty is true, a refresh must switch to the day offsets: B shown, and
            // neither A nor C.
            Dialogi.Kliknij(oLista, "radBtnOdswiez");
            oZlecenia = Zlecenia(oLista);
            CollectionAssert.Contains(oZlecenia, idB);
            CollectionAssert.DoesNotContain(oZlecenia, idA);
            CollectionAssert.DoesNotContain(oZlecenia, idC);
            oLista.Close();
        }

        [Test]
        public void PodwojneKlikniecieEdytujeLubPokazuje()
        {
            int id = NoweZlecenie();
            ListaZlecen oLista = Lista();
            RadGridView gvDane = Dialogi.Pole<RadGridView>(oLista, "gvDane");
            // The row is double-clicked through the single DataGridView among gvDane's child
            // controls, whose protected OnCellDoubleClick is invoked by reflection with column 1
            // and the order's row index.
            DataGridView dgv = gvDane.Controls.OfType<DataGridView>().Single();
            int iWiersz = Zlecenia(oLista).IndexOf(id);
            // Both openings carry this title with the order's number, so the same title answers
            // both.
            string sTytul = "Zlecenie serwisowe " + Sesja.Wartosc("SELECT NrZleceniaSerwisowego FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id);
            var oOtwarte = new List<Tuple<int, bool>>();
            // DBClickEdit true must open the order editable (radBtnZapisz visible) and false must
            // open it read-only. A new answer is registered before each double click and records
            // the id and that visibility.
            foreach (bool bEdycja in new[] { true, false })
            {
                Ustawienia.Program["DBClickEdit"] = bEdycja;
                Dialogi.Gdy(sTytul, Bezpiecznie(z => oOtwarte.Add(Tuple.Create(Sesja.IdZlecenia((ZlecenieSerwisowe)z),
                    Dialogi.Pole<RadButton>(z, "radBtnZapisz").Visible))));
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dgv, new object[] { new DataGridViewCellEventArgs(1, iWiersz) });
            }
            if (oBlad != null) throw oBlad;
            // Tuples compare by value, so the list must be exactly (id, true) followed by (id,
            // false).
            CollectionAssert.AreEqual(new[] { Tuple.Create(id, true), Tuple.Create(id, false) }, oOtwarte);
            oLista.Close();
        }

        [Test]
        public void ParametryZOknaGlownegoDzialajaWNastepnymZleceniu()
        {
            // The lowest unblocked type-128 pattern becomes the stored order pattern, and the
            // warehouse with symbol SERW is the one picked in the dialog, so both must exist in
            // the database.
            int idWzorca = Convert.ToInt32(Sesja.Wartosc("SELECT MIN(wzw_Id) FROM vw_Wzorzec WHERE wzw_Typ=128 AND wzw_Zablokowany=0"));
            int idMagazynu = Convert.ToInt32(Sesja.Wartosc("SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol='SERW'"));
            Ustawienia.Zlecenie.Wydruki_Zlecenie_Wzorzec = idWzorca;
            Ustawienia.Program["DataOd_DIFF"] = -7;
            ListaZlecen oLista = Lista();
            int iWzorce = 0, iMagazyny = 0;
            object oWzorzec = null;
            decimal decOd = 0;
            bool bPanel = false;
            // The answer first reads the dialog's initial state. It then changes the warehouse,
            // the close-on-save box, the priority and radCBWlasnePrzyjecie, and records whether
            // panelPrzyjecie is enabled once that box is ticked.
            Dialogi.Gdy("Parametry", Bezpiecznie(p =>
            {
                RadDropDownList radDDLMagazyny = Dialogi.Pole<RadDropDownList>(p, "radDDLMagazyny");
                iWzorce = Dialogi.Pole<RadDropDownList>(p, "radDDLZlecenieWzorzec").Items.Count;
                oWzorzec = Dialogi.Pole<RadDropDownList>(p, "radDDLZlecenieWzorzec").SelectedValue;
                iMagazyny = radDDLMagazyny.Items.Count;
                decOd = Dialogi.Pole<RadSpinEditor>(p, "radSpinDataOd").Value;
                radDDLMagazyny.SelectedValue = idMagazynu;
                Dialogi.Pole<RadCheckBox>(p, "radCBZamykajPoZapisie").Checked = true;
                Dialogi.Pole<RadRadioButton>(p, "radRbPriorytetWysoki").IsChecked = true;
                Dialogi.Pole<RadCheckBox>(p, "radCBWlasnePrzyjecie").Checked = true;
                bPanel = Dialogi.Pole<Panel>(p, "panelPrzyjecie").Enabled;
                Dialogi.Kliknij(p, "radZapisz");
            }));
            Dialogi.Kliknij(oLista, "radBtnParametry");
            if (oBlad != null) throw oBlad;
            // The pattern list must hold only unblocked type-128 patterns with wzw_TypPliku 0, and
            // the warehouse list only those with mag_Status 1. COUNT(*) comes back as an int, like
            // the counters.
            Assert.AreEqual(Sesja.Wartosc("SELECT COUNT(*) FROM vw_Wzorzec WHERE wzw_Typ=128 AND wzw_TypPliku=0 AND wzw_Zablokowany=0"), iWzorce);
            Assert.AreEqual(Sesja.Wartosc("SELECT COUNT(*) FROM sl_Magazyn WHERE mag_Status=1"), iMagazyny);
            Assert.AreEqual(idWzorca, Convert.ToInt32(oWzorzec));
            Assert.AreEqual(-7m, decOd);
            Assert.IsTrue(bPanel);
            // Saving must also switch the open list's own session to the chosen warehouse.
            Assert.AreEqual(idMagazynu, Dialogi.Pole<InsERT.Subiekt>(oLista, "oSubiekt").MagazynId);

            // The next new order starts with high priority and closes itself on save (no "Zapis" box).
            int id = 0;
            bool bWysoki = false;
            Dialogi.Gdy("Zlecenie serwisowe", Bezpiecznie(z =>
            {
                bWysoki = Dialogi.Pole<RadRadioButton>(z, "radRbPriorytetWysoki").IsChecked;
                Wypelnij((ZlecenieSerwisowe)z);
                Dialogi.Kliknij(z, "radBtnZapisz");
                id = Sesja.IdZlecenia((ZlecenieSerwisowe)z);
            }));
            // No answer for Zapis is registered here, because the close-on-save box ticked above
            // makes the form close on save.
            Dialogi.Kliknij(oLista, "radBtnNowe");
            if (oBlad != null) throw oBlad;
            Assert.IsTrue(bWysoki);
            // High priority is stored as Priorytet 1.
            Assert.AreEqual(1, Sesja.Wartosc("SELECT Priorytet FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id));
            oLista.Close();
        }

        [Test]
        public void ParametryZapisujaKontrolkiDoObuMagazynowUstawien()
        {
            // A first start: no stored settings yet, every value at its default.
            string sKatalog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "i_Serwis.Tests");
            // Deleting this folder removes the stored settings, and the Reload calls that follow
            // make both settings objects read from the emptied store.
            if (Directory.Exists(sKatalog))
            {
                Directory.Delete(sKatalog, true);
            }
            Ustawienia.Program.Reload();
            Ustawienia.Zlecenie.Reload();
            Parametry oParametry = new Parametry();
            InsERT.Baza oBaza = Sesja.Subiekt().Baza;
            using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
            {
                // The controls are filled from the database before Show, and the connection is
                // disposed right after.
                oParametry.ZasilKontrolki(connection);
            }
            oParametry.Show();
            Func<string, Control> K = s => Dialogi.Znajdz<Control>(oParametry, s);
            foreach (string s in new[] { "radCBAutoStart", "radCBAutoRefresh", "radCBPamietanieDaty", "radCBZamykajPoZapisie", "radCBZastepujNieaktywneUslJedn",
                "radCBPominKontroleWydan", "radCBGwarancyjna", "radCBPogwarancyjna", "radCBPrzeglad", "radCBNaprawaZewnetrzna", "radCBWlasneFS" })
            {
                ((CheckBox)K(s)).Checked = true;
            }
            ((CheckBox)K("radCBNaprawaWlasna")).Checked = false;
            foreach (string s in new[] { "radRBShow", "radRBDataCzysta", "radRBPrzyjmujacyCzysta", "radRbPriorytetWysoki", "radRBDopasowanieProduktyA",
                "radRBDopasowanieUslugiA", "radRBDopasowanieKhA" })
            {
                ((RadioButton)K(s)).Checked = true;
            }
            ((RadSpinEditor)K("radSpinDataOd")).Value = -3;
            K("radSpinDataDo").Controls.OfType<TextBox>().Single().Text = "4"; // typed, and saved while the box has focus
            ((RadSpinEditor)K("radZlecenieIleSztuk")).Value = 2;
            ((RadSpinEditor)K("radFS_IleSztuk")).Value = 3;
            K("radZlecenieDrukarka").Text = "Drukarka zleceń";
            K("radFS_Drukarka").Text = "Drukarka faktur";
            K("radDropDownList6").Controls.OfType<ComboBox>().Single().Text = "W realizacji"; // typed, nothing highlighted
            RadDropDownList radDDLMagazyny = (RadDropDownList)K("radDDLMagazyny");
            // The last warehouse and the first FS pattern are picked, and their values are kept
            // because the expected settings are built from them.
            radDDLMagazyny.SelectedIndex = radDDLMagazyny.Items.Count - 1;
            ((RadDropDownList)K("radDDLFS_Wzorzec")).SelectedIndex = 0;
            object idMagazynu = radDDLMagazyny.SelectedValue, idWzorcaFS = ((RadDropDownList)K("radDDLFS_Wzorzec")).SelectedValue;
            Dialogi.Kliknij(oParametry, "radZapisz");
            // Saving must close or hide the dialog.
            Assert.IsTrue(oParametry.IsDisposed || !oParametry.Visible);

            // Reloaded so that the checks read what was stored, not the values still held in
            // memory.
            Ustawienia.Program.Reload();
            Ustawienia.Zlecenie.Reload();
            // Each expected value follows from a control set above: radCBAutoRefresh must give
            // gvDane_AutoRefresh true, radRBShow must give DBClickEdit false, and the typed 4 must
            // give DataDo_DIFF 4.
            var oOczekiwane = new Dictionary<string, object>
            {
                { "AutoStart", true }, { "gvDane_AutoRefresh", true }, { "PamietanieDaty", true }, { "DataOd_DIFF", -3 }, { "DataDo_DIFF", 4 },
                { "MagazynID", Convert.ToInt32(idMagazynu) }, { "DBClickEdit", false },
            };
            foreach (var o in oOczekiwane)
            {
                // The key is passed as the message, so a failure names the setting.
                Assert.AreEqual(o.Value, Ustawienia.Program[o.Key], o.Key);
            }
            // The radios set above must give false for Nowe_DataDzisiejsza,
            // Nowe_PrzyjmujacyZalogowwny and Nowe_PriortetNormalny, and the three A radios must
            // give false for each Dopasowanie_*_L. The unticked radCBNaprawaWlasna must give
            // Nowe_NaprawaWlasna false.
            oOczekiwane = new Dictionary<string, object>
            {
                { "CzyZamykacZleceniePoZapisie", true }, { "CzyTowaryNieaktywneJakoUslJednorazowa", true }, { "CzyPomijacKontroleWydania", true },
                { "Nowe_Status", "W realizacji" }, { "Nowe_DataDzisiejsza", false }, { "Nowe_PrzyjmujacyZalogowwny", false }, { "Nowe_PriortetNormalny", false },
                { "Nowe_ExprertyzaGwarancyjna", true }, { "Nowe_ExprertyzaPogwarancyjna", true }, { "Nowe_ExprertyzaPrzeglad", true },
                { "Nowe_NaprawaWlasna", false }, { "Nowe_NaprawaZewnetrzna", true }, { "Wydruki_Zlecenie_IleSztuk", 2 },
                { "Wydruki_Zlecenie_Drukarka", "Drukarka zleceń" }, { "Wydruki_FS_Wlasne", true }, { "Wydruki_FS_IleSztuk", 3 },
                { "Wydruki_FS_Drukarka", "Drukarka faktur" }, { "Wydruki_FS_Wzorzec", Convert.ToInt32(idWzorcaFS) },
                { "Dopasowanie_Towary_L", false }, { "Dopasowanie_Uslugi_L", false }, { "Dopasowanie_Kh_L", false },
            };
            foreach (var o in oOczekiwane)
            {
                Assert.AreEqual(o.Value, Ustawienia.Zlecenie[o.Key], o.Key);
            }
            // Settings that the dialog does not show keep their values on disk.
            foreach (string s in new[] { "Nazwa", "gvDane_Default" })
            {
                Assert.AreEqual(Ustawienia.Program.Properties[s].DefaultValue, Ustawienia.Program[s], s);
            }
            // DataOd, which the dialog does not touch, must keep the fixed value expected here.
            Assert.AreEqual(new DateTime(2001, 1, 1), Ustawienia.Program["DataOd"]);
            Assert.AreEqual(Ustawienia.Zlecenie.Properties["SQL_Produkty"].DefaultValue, Ustawienia.Zlecenie.SQL_Produkty);
        }

        [Test]
        public void NavireoWylaczaKontroleUprawnienIZapisujeZlecenie()
        {
            // A session from UruchomNavireo replaces the Subiekt one, and the form takes it by
            // ref. No client is entered below, because the test adds a new one.
            InsERT.Navireo oNavireo = new InsERT.GT().UruchomNavireo();
            ZlecenieSerwisowe z = new ZlecenieSerwisowe(ref oNavireo, -1, false);
            z.Show();
            Dialogi.Czekaj(100);
            Wypelnij(z, false);
            // Eight hex digits of a new Guid make the client name unique, so the lookup by
            // adr_Nazwa below finds this client.
            string sNazwa = "Klient Navireo " + Guid.NewGuid().ToString("N").Substring(0, 8);
            bool? bKontrola = null;
            // This answer is not wrapped by Bezpiecznie. It records KontrolaUprawnien while the
            // client window is open, names the client and saves it.
            Dialogi.Gdy("Kontrahent - Firma", f =>
            {
                bKontrola = oNavireo.KontrolaUprawnien;
                Dialogi.Znajdz<TextBox>(f, "txtNazwa").Text = sNazwa;
                Dialogi.Kliknij(f, "btnZapisz");
            });
            Dialogi.Kliknij(z, "radLlDodajKontrahenta");
            // Permission checks must be off while the client window is open and back on once it
            // has closed.
            Assert.AreEqual(false, bKontrola);
            Assert.IsTrue(oNavireo.KontrolaUprawnien);

            Dialogi.Odpowiedz("Zapis", "btnOK");
            Dialogi.Kliknij(z, "radBtnZapisz");
            int id = Sesja.IdZlecenia(z);
            Assert.Greater(id, 0);
            // The new client's adr_IdObiektu must be the order's id_klienta, so the client added
            // in that window is the one saved with the order.
            Assert.AreEqual(Sesja.Wartosc("SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_Nazwa=@p0", sNazwa),
                Sesja.Wartosc("SELECT id_klienta FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id));
            // The test expects Szef as the order's Przyjmujacy for this session.
            Assert.AreEqual("Szef", Sesja.Wartosc("SELECT Przyjmujacy FROM __ZleceniaSerwisowe WHERE id_zlecenia_serwisowego=@p0", id));
        }
    }
}
