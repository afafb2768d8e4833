// Stand-in for InsERT Sfera: documents PZ/ZK/WZ/FS (dok__Dokument + dok_Pozycja), positions, deliveries, dialog and printing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace InsERT
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class MenedzerDokumentow : SuDokumentyManager
    {
        readonly Sesja oSesja;
        internal MenedzerDokumentow(Sesja s) { oSesja = s; }
        public object DodajPZ() { return new Dokument("PZ", oSesja.MagazynId); }
        public object DodajZK() { return new Dokument("ZK", oSesja.MagazynId); }
        public object DodajWZ() { return new Dokument("WZ", oSesja.MagazynId); }
        public object DodajFS() { return new Dokument("FS", oSesja.MagazynId); }
        public object WczytajDokument(object id) { return Dokument.Wczytaj(Db.Id(id) ?? 0); }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class Dokument : SuDokument
    {
        // Type symbol -> caption of the dialog and the template type (wy_Typ) of its prints.
        static readonly Dictionary<string, Tuple<string, int>> oTypy = new Dictionary<string, Tuple<string, int>>
        {
            { "PZ", Tuple.Create("Przyjęcie zewnętrzne", 128) }, { "ZK", Tuple.Create("Zamówienie od klienta", 106) },
            { "WZ", Tuple.Create("Wydanie zewnętrzne", 121) }, { "FS", Tuple.Create("Faktura VAT sprzedaży", 101) },
        };

        internal readonly string sTyp;
        internal int iId, iMagazyn;
        string sNumer = "";
        decimal decRazem;
        internal readonly Pozycje oPozycje;
        internal readonly List<int> oUsunietePozycje = new List<int>();

        internal Dokument(string typ, int magazyn) { sTyp = typ; iMagazyn = magazyn; oPozycje = new Pozycje(this); }

        public object Identyfikator { get { return iId > 0 ? (object)iId : DBNull.Value; } }
        public object NumerPelny { get { return sNumer; } }
        public object Tytul { get; set; }
        public object Podtytul { get; set; }
        public object OdbiorcaId { get; set; }
        public object KontrahentId { get; set; }
        public object Wystawil { get; set; }
        public object Odebral { get; set; }
        public object Uwagi { get; set; }
        public object PlatnoscKredytKwota { get; set; }
        public object PlatnoscPrzelewKwota { get; set; }
        public object PlatnoscGotowkaKwota { get; set; }
        public object Pozycje { get { return oPozycje; } }
        /// <summary>
        /// Zamknij has an empty body in this stub, so the document object stays usable after it; in
        /// Sfera it closes the document object.
        /// </summary>
        public void Zamknij() { }

        public void Przelicz() { decRazem = oPozycje.oLista.Sum(p => p.Wartosc()); }

        internal static Dokument Wczytaj(int id)
        {
            DataTable t = Db.Tabela("SELECT * FROM dok__Dokument WHERE dok_Id=@id", Db.P("@id", id));
            if (t.Rows.Count == 0) throw new ArgumentException("Nie ma dokumentu o identyfikatorze " + id);
            DataRow r = t.Rows[0];
            var d = new Dokument(Db.Tekst(r["dok_Typ"]), Db.Id(r["dok_MagId"]) ?? 0)
            {
                iId = id, sNumer = Db.Tekst(r["dok_NrPelny"]), Tytul = r["dok_Tytul"], Podtytul = r["dok_Podtytul"],
                OdbiorcaId = r["dok_OdbiorcaId"], KontrahentId = r["dok_PlatnikId"], Wystawil = r["dok_Wystawil"], Odebral = r["dok_Odebral"],
                Uwagi = r["dok_Uwagi"], PlatnoscKredytKwota = r["dok_PlatKredyt"], PlatnoscPrzelewKwota = r["dok_PlatPrzelew"], PlatnoscGotowkaKwota = r["dok_PlatGotowka"],
            };
            d.DodajPozycjeZ(id, true);
            d.Przelicz();
            return d;
        }

        /// <summary>Loads the positions of a saved document into this one (as its own, or as new copies).</summary>
        void DodajPozycjeZ(int id, bool bWlasne)
        {
            foreach (DataRow r in Db.Tabela("SELECT * FROM dok_Pozycja WHERE ob_DokId=@id ORDER BY ob_Lp", Db.P("@id", id)).Rows)
                oPozycje.oLista.Add(new Pozycja(this)
                {
                    iId = bWlasne ? Convert.ToInt32(r["ob_Id"]) : 0, iTowar = Db.Id(r["ob_TowId"]), UslJednNazwa = Db.Tekst(r["ob_Nazwa"]),
                    KodDostawy = r["ob_KodDostawy"], Opis = r["ob_Opis"], IloscJm = Db.Liczba(r["ob_Ilosc"]), Jm = Db.Tekst(r["ob_Jm"]),
                    decCena = Db.Liczba(r["ob_CenaBrutto"]), oWartosc = r["ob_WartoscBrutto"] is DBNull ? null : r["ob_WartoscBrutto"],
                    iDostawa = bWlasne ? Db.Id(r["ob_DostawaId"]) : null, decDysponowane = bWlasne ? Db.Liczba(r["ob_DostawaIlosc"]) : 0m,
                });
        }

        public void NaPodstawie(object id)
        {
            Dokument z = Wczytaj(Db.Id(id) ?? 0);
            KontrahentId = z.KontrahentId;
            OdbiorcaId = z.OdbiorcaId;
            DodajPozycjeZ(z.iId, false);
        }

        /// <summary>
        /// The bezPytania argument is ignored in this stub, which always deletes at once, with no
        /// question to the user; in Sfera the argument chooses whether the user is asked to confirm
        /// the deletion first.
        /// </summary>
        public void Usun(bool bezPytania)
        {
            if (iId <= 0) return;
            Db.Polecenie("DELETE FROM dok_Pozycja WHERE ob_DokId=@id", Db.P("@id", iId));
            Db.Polecenie("DELETE FROM dok__Dokument WHERE dok_Id=@id", Db.P("@id", iId));
            iId = 0;
            sNumer = "";
        }

        internal void Zapisz()
        {
            Przelicz();
            var p = new List<System.Data.SqlClient.SqlParameter>
            {
                Db.P("@tytul", Tytul), Db.P("@podtytul", Podtytul), Db.P("@odb", Db.Id(OdbiorcaId), SqlDbType.Int), Db.P("@plat", Db.Id(KontrahentId), SqlDbType.Int),
                Db.P("@wyst", Wystawil), Db.P("@odebral", Odebral), Db.P("@uwagi", Uwagi), Db.P("@kredyt", Kwota(PlatnoscKredytKwota), SqlDbType.Decimal),
                Db.P("@przelew", Kwota(PlatnoscPrzelewKwota), SqlDbType.Decimal), Db.P("@gotowka", Kwota(PlatnoscGotowkaKwota), SqlDbType.Decimal),
                Db.P("@razem", decRazem), Db.P("@mag", iMagazyn), Db.P("@id", iId),
            };
            if (iId > 0)
                Db.Polecenie("UPDATE dok__Dokument SET dok_Tytul=@tytul, dok_Podtytul=@podtytul, dok_OdbiorcaId=@odb, dok_PlatnikId=@plat, dok_Wystawil=@wyst, " +
                    "dok_Odebral=@odebral, dok_Uwagi=@uwagi, dok_PlatKredyt=@kredyt, dok_PlatPrzelew=@przelew, dok_PlatGotowka=@gotowka, dok_WartoscBrutto=@razem " +
                    "WHERE dok_Id=@id", p.ToArray());
            else
            {
                int iRok = DateTime.Now.Year;
                int iNr = Convert.ToInt32(Db.Skalar("SELECT COALESCE(MAX(dok_Nr), 0) + 1 FROM dok__Dokument WHERE dok_Typ=@typ AND dok_Rok=@rok",
                    Db.P("@typ", sTyp), Db.P("@rok", iRok)));
                string sNr = string.Format("{0} {1}/{2}", sTyp, iNr, iRok);
                p.AddRange(new[] { Db.P("@typ", sTyp), Db.P("@nr", iNr), Db.P("@rok", iRok), Db.P("@nrpelny", sNr) });
                Db.Polecenie("INSERT INTO dok__Dokument (dok_Typ, dok_Nr, dok_Rok, dok_NrPelny, dok_DataWyst, dok_MagId, dok_Tytul, dok_Podtytul, dok_OdbiorcaId, " +
                    "dok_PlatnikId, dok_Wystawil, dok_Odebral, dok_Uwagi, dok_PlatKredyt, dok_PlatPrzelew, dok_PlatGotowka, dok_WartoscBrutto) VALUES (@typ, @nr, @rok, " +
                    "@nrpelny, CURRENT_TIMESTAMP, @mag, @tytul, @podtytul, @odb, @plat, @wyst, @odebral, @uwagi, @kredyt, @przelew, @gotowka, @razem)", p.ToArray());
                iId = Convert.ToInt32(Db.Skalar("SELECT MAX(dok_Id) FROM dok__Dokument WHERE dok_NrPelny=@nrpelny", Db.P("@nrpelny", sNr)));
                sNumer = sNr;
            }
            foreach (int id in oUsunietePozycje) Db.Polecenie("DELETE FROM dok_Pozycja WHERE ob_Id=@id", Db.P("@id", id));
            oUsunietePozycje.Clear();
            int iLp = 0;
            foreach (Pozycja o in oPozycje.oLista) o.Zapisz(iId, ++iLp);
        }

        static object Kwota(object o) { return o == null || o is DBNull ? null : (object)Db.Liczba(o); }

        static string Nazwa(object idKontrahenta)
        {
            int? id = Db.Id(idKontrahenta);
            return id == null ? "" : Db.Tekst(Db.Skalar("SELECT adr_Nazwa FROM adr__Ewid WHERE adr_IdObiektu=@id AND adr_TypAdresu=1", Db.P("@id", id.Value)));
        }

        string Platnosci()
        {
            var s = new List<string>();
            if (Kwota(PlatnoscKredytKwota) != null) s.Add("kredyt " + Db.Liczba(PlatnoscKredytKwota).ToString("N2"));
            if (Kwota(PlatnoscPrzelewKwota) != null) s.Add("przelew " + Db.Liczba(PlatnoscPrzelewKwota).ToString("N2"));
            if (Kwota(PlatnoscGotowkaKwota) != null) s.Add("gotówka " + Db.Liczba(PlatnoscGotowkaKwota).ToString("N2"));
            return string.Join("; ", s);
        }

        public void Wyswietl(bool tylkoDoOdczytu)
        {
            Przelicz();
            TableLayoutPanel t; FlowLayoutPanel p;
            using (Form f = Okno.Nowe(oTypy[sTyp].Item1, 900, 640, out t, out p))
            {
                f.MaximizeBox = true;
                Okno.Pole(t, "Numer", "txtNumer", sNumer, true);
                Okno.Pole(t, "Kontrahent", "txtKontrahent", Nazwa(KontrahentId), true);
                Okno.Pole(t, "Odbiorca", "txtOdbiorca", Nazwa(OdbiorcaId), true);
                TextBox tbTytul = Okno.Pole(t, "Tytuł", "txtTytul", Tytul, tylkoDoOdczytu);
                TextBox tbPodtytul = Okno.Pole(t, "Podtytuł", "txtPodtytul", Podtytul, tylkoDoOdczytu);
                TextBox tbWystawil = Okno.Pole(t, "Wystawił", "txtWystawil", Wystawil, tylkoDoOdczytu);
                TextBox tbOdebral = Okno.Pole(t, "Odebrał", "txtOdebral", Odebral, tylkoDoOdczytu);
                TextBox tbUwagi = Okno.Pole(t, "Uwagi", "txtUwagi", Uwagi, tylkoDoOdczytu);
                Okno.Pole(t, "Płatności", "txtPlatnosci", Platnosci(), true);
                Okno.Pole(t, "Razem brutto", "txtRazem", decRazem.ToString("N2"), true);
                var g = new DataGridView
                {
                    Name = "dgvPozycje", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                };
                foreach (string k in new[] { "Lp", "Nazwa", "Kod dostawy", "Ilość", "J.m.", "Wartość", "Opis" }) g.Columns.Add(k.Replace(" ", "").Replace(".", ""), k);
                int iLp = 0;
                foreach (Pozycja o in oPozycje.oLista)
                    g.Rows.Add(++iLp, Db.Tekst(o.UslJednNazwa), Db.Tekst(o.KodDostawy), Db.Liczba(o.IloscJm).ToString("0.####"), Db.Tekst(o.Jm), o.Wartosc().ToString("N2"), Db.Tekst(o.Opis));
                f.Controls.Add(g);
                g.BringToFront();
                Okno.Przycisk(f, p, "btnZamknij", "Zamknij", (s, e) => f.Close());
                if (!tylkoDoOdczytu)
                    Okno.Przycisk(f, p, "btnZapisz", "Zapisz", (s, e) =>
                    {
                        try
                        {
                            Tytul = tbTytul.Text; Podtytul = tbPodtytul.Text; Wystawil = tbWystawil.Text; Odebral = tbOdebral.Text; Uwagi = tbUwagi.Text;
                            Zapisz();
                            f.Close();
                        }
                        catch (Exception ex) { Okno.Blad(ex); }
                    });
                f.ShowDialog();
            }
        }

        public void Drukuj(bool zDialogiem)
        {
            DataTable t = Db.Tabela("SELECT wzw_Id, wzw_Nazwa FROM vw_Wzorzec WHERE wzw_Typ=@typ AND wzw_Zablokowany=0 ORDER BY wzw_Id", Db.P("@typ", oTypy[sTyp].Item2));
            var u = new UstawieniaWydruku { WzorzecWydruku = t.Rows.Count > 0 ? Convert.ToInt32(t.Rows[0]["wzw_Id"]) : 0, IloscKopii = 1, DrukarkaDomyslSysOp = true };
            if (!zDialogiem) { DrukujWgUstawien(u); return; }
            TableLayoutPanel tl; FlowLayoutPanel p;
            using (Form f = Okno.Nowe("Drukuj", 460, 220, out tl, out p))
            {
                var cb = new ComboBox { Name = "cbWzorzec", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, DataSource = t, ValueMember = "wzw_Id", DisplayMember = "wzw_Nazwa" };
                var nud = new NumericUpDown { Name = "nudKopie", Minimum = 1, Maximum = 99, Value = 1 };
                tl.Controls.Add(new Label { Text = "Wzorzec", AutoSize = true });
                tl.Controls.Add(cb);
                tl.Controls.Add(new Label { Text = "Kopie", AutoSize = true });
                tl.Controls.Add(nud);
                TextBox tbDrukarka = Okno.Pole(tl, "Drukarka", "txtDrukarka", "", false);
                Okno.Przycisk(f, p, "btnAnuluj", "Anuluj", (s, e) => f.Close());
                Okno.Przycisk(f, p, "btnDrukuj", "Drukuj", (s, e) =>
                {
                    try
                    {
                        u.WzorzecWydruku = cb.SelectedValue == null ? 0 : Convert.ToInt32(cb.SelectedValue);
                        u.IloscKopii = (int)nud.Value;
                        u.Drukarka = tbDrukarka.Text.Trim();
                        u.DrukarkaDomyslSysOp = u.Drukarka.Length == 0;
                        DrukujWgUstawien(u);
                        f.Close();
                    }
                    catch (Exception ex) { Okno.Blad(ex); }
                });
                f.ShowDialog();
            }
        }

        /// <summary>The printer is a device: one text file per print in SFERA_WYDRUKI (default /tmp/sfera-wydruki).</summary>
        public void DrukujWgUstawien(object ustawienia)
        {
            // Nothing reaches a printer here, unlike Sfera, which prints the document on the
            // chosen printer in the layout of the chosen template; this stub only writes the
            // template id and name, the copy count and the printer text as lines of the file, next
            // to the document fields.
            var u = (UstawieniaWydruku)ustawienia;
            Przelicz();
            string sWzorzec = Db.Tekst(Db.Skalar("SELECT wzw_Nazwa FROM vw_Wzorzec WHERE wzw_Id=@id", Db.P("@id", u.WzorzecWydruku)));
            string sDrukarka = u.DrukarkaDomyslSysOp || string.IsNullOrEmpty(u.Drukarka) ? "domyślna drukarka systemowa" : u.Drukarka;
            var sb = new StringBuilder();
            sb.AppendLine("Wydruk: " + oTypy[sTyp].Item1 + " " + sNumer);
            sb.AppendLine("Wzorzec: " + u.WzorzecWydruku + " " + sWzorzec);
            sb.AppendLine("Kopie: " + Math.Max(1, u.IloscKopii));
            sb.AppendLine("Drukarka: " + sDrukarka);
            sb.AppendLine("Data wydruku: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendLine("Numer: " + sNumer);
            sb.AppendLine("Kontrahent: " + Nazwa(KontrahentId));
            sb.AppendLine("Odbiorca: " + Nazwa(OdbiorcaId));
            foreach (var o in new[] { Tuple.Create("Tytuł", Tytul), Tuple.Create("Podtytuł", Podtytul), Tuple.Create("Wystawił", Wystawil),
                Tuple.Create("Odebrał", Odebral), Tuple.Create("Uwagi", Uwagi), Tuple.Create("Płatności", (object)Platnosci()) })
                sb.AppendLine(o.Item1 + ": " + Db.Tekst(o.Item2));
            sb.AppendLine("Razem brutto: " + decRazem.ToString("0.00", CultureInfo.InvariantCulture));
            sb.AppendLine("Pozycje (Lp | Nazwa | Kod dostawy | Ilość | J.m. | Wartość | Opis):");
            int iLp = 0;
            foreach (Pozycja o in oPozycje.oLista)
                sb.AppendLine(string.Join(" | ", ++iLp, Db.Tekst(o.UslJednNazwa), Db.Tekst(o.KodDostawy), Db.Liczba(o.IloscJm).ToString("0.####", CultureInfo.InvariantCulture),
                    Db.Tekst(o.Jm), o.Wartosc().ToString("0.00", CultureInfo.InvariantCulture), Db.Tekst(o.Opis)));
            string sKatalog = Environment.GetEnvironmentVariable("SFERA_WYDRUKI");
            if (string.IsNullOrEmpty(sKatalog)) sKatalog = "/tmp/sfera-wydruki";
            Directory.CreateDirectory(sKatalog);
            string sPlik = (sNumer.Length > 0 ? sNumer : sTyp).Replace(' ', '_').Replace('/', '-') + "_" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt";
            File.WriteAllText(Path.Combine(sKatalog, sPlik), sb.ToString(), Encoding.UTF8);
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class Pozycje : SuPozycje
    {
        readonly Dokument oDok;
        internal readonly List<Pozycja> oLista = new List<Pozycja>();
        internal Pozycje(Dokument d) { oDok = d; }

        public IEnumerator GetEnumerator() { return oLista.Select(o => Com.Owin(o)).ToList().GetEnumerator(); }

        public object DodajUslugeJednorazowa()
        {
            var o = new Pozycja(oDok) { UslJednNazwa = "", Jm = "szt." };
            oLista.Add(o);
            return o;
        }

        internal Pozycja Dodaj(object towarId)
        {
            DataTable t = Db.Tabela("SELECT tw_Nazwa, tw_JednMiary, tw_CenaBrutto, tw_Zablokowany FROM tw__Towar WHERE tw_Id=@id", Db.P("@id", Db.Id(towarId) ?? 0));
            if (t.Rows.Count == 0) throw new ArgumentException("Nie ma towaru o identyfikatorze " + towarId);
            DataRow r = t.Rows[0];
            if (Db.Liczba(r["tw_Zablokowany"]) != 0) throw new InvalidOperationException("Towar jest zablokowany: " + Db.Tekst(r["tw_Nazwa"]));
            var o = new Pozycja(oDok) { iTowar = Db.Id(towarId), UslJednNazwa = Db.Tekst(r["tw_Nazwa"]), Jm = Db.Tekst(r["tw_JednMiary"]), decCena = Db.Liczba(r["tw_CenaBrutto"]) };
            oLista.Add(o);
            return o;
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class Pozycja : SuPozycja
    {
        readonly Dokument oDok;
        internal int iId;
        internal int? iTowar, iDostawa;
        internal decimal decCena, decDysponowane;
        internal object oWartosc;
        internal Pozycja(Dokument d) { oDok = d; IloscJm = 1m; }

        public object UslJednNazwa { get; set; }
        public object KodDostawy { get; set; }
        public object Opis { get; set; }
        public object IloscJm { get; set; }
        public object Jm { get; set; }
        public object WartoscBruttoPoRabacie { get { return Wartosc(); } set { oWartosc = value is DBNull ? null : value; } }

        /// <summary>The set value after discount, else quantity × catalog gross price.</summary>
        internal decimal Wartosc() { return oWartosc != null ? Db.Liczba(oWartosc) : Math.Round(Db.Liczba(IloscJm) * decCena, 2); }

        public void Usun()
        {
            if (oDok.oPozycje.oLista.Remove(this) && iId > 0) oDok.oUsunietePozycje.Add(iId);
        }

        /// <summary>Deliveries of this item still in stock: saved PZ positions of the same warehouse minus what WZ positions took.</summary>
        public object PodajDostepneDostawy()
        {
            var o = new List<Dostawa>();
            if (iTowar != null)
                foreach (DataRow r in Db.Tabela("SELECT p.ob_Id, p.ob_KodDostawy, p.ob_Ilosc - COALESCE((SELECT SUM(w.ob_DostawaIlosc) FROM dok_Pozycja w " +
                    "WHERE w.ob_DostawaId=p.ob_Id AND w.ob_Id<>@ja), 0) AS pozostalo FROM dok_Pozycja p JOIN dok__Dokument d ON d.dok_Id=p.ob_DokId " +
                    "WHERE d.dok_Typ='PZ' AND d.dok_MagId=@mag AND p.ob_TowId=@tw ORDER BY p.ob_Id", Db.P("@ja", iId), Db.P("@mag", oDok.iMagazyn), Db.P("@tw", iTowar.Value)).Rows)
                    if (Db.Liczba(r["pozostalo"]) > 0)
                        o.Add(new Dostawa { DostawaId = Convert.ToInt32(r["ob_Id"]), KodDostawy = Db.Tekst(r["ob_KodDostawy"]), Pozostalo = Db.Liczba(r["pozostalo"]) });
            return new ListaDostaw { Dostawy = o };
        }

        /// <summary>Allocates the delivery to this position; saving takes min(ilosc, quantity) from its remainder.</summary>
        public void Dysponuj(int dostawaId, decimal ilosc)
        {
            iDostawa = dostawaId;
            decDysponowane = ilosc;
            if (KodDostawy == null || KodDostawy is DBNull)
                KodDostawy = Db.Tekst(Db.Skalar("SELECT ob_KodDostawy FROM dok_Pozycja WHERE ob_Id=@id", Db.P("@id", dostawaId)));
        }

        internal void Zapisz(int idDok, int iLp)
        {
            var p = new[]
            {
                Db.P("@dok", idDok), Db.P("@lp", iLp), Db.P("@tw", iTowar, SqlDbType.Int), Db.P("@nazwa", Db.Tekst(UslJednNazwa)), Db.P("@kod", KodDostawy),
                Db.P("@opis", Opis), Db.P("@ilosc", Db.Liczba(IloscJm)), Db.P("@jm", Db.Tekst(Jm)), Db.P("@cena", decCena),
                Db.P("@wartosc", oWartosc == null ? null : (object)Db.Liczba(oWartosc), SqlDbType.Decimal), Db.P("@dostawa", iDostawa, SqlDbType.Int),
                Db.P("@dysp", iDostawa == null ? null : (object)Math.Min(decDysponowane, Db.Liczba(IloscJm)), SqlDbType.Decimal), Db.P("@id", iId),
            };
            if (iId > 0)
            {
                Db.Polecenie("UPDATE dok_Pozycja SET ob_Lp=@lp, ob_TowId=@tw, ob_Nazwa=@nazwa, ob_KodDostawy=@kod, ob_Opis=@opis, ob_Ilosc=@ilosc, ob_Jm=@jm, " +
                    "ob_CenaBrutto=@cena, ob_WartoscBrutto=@wartosc, ob_DostawaId=@dostawa, ob_DostawaIlosc=@dysp WHERE ob_Id=@id", p);
                return;
            }
            Db.Polecenie("INSERT INTO dok_Pozycja (ob_DokId, ob_Lp, ob_TowId, ob_Nazwa, ob_KodDostawy, ob_Opis, ob_Ilosc, ob_Jm, ob_CenaBrutto, ob_WartoscBrutto, " +
                "ob_DostawaId, ob_DostawaIlosc) VALUES (@dok, @lp, @tw, @nazwa, @kod, @opis, @ilosc, @jm, @cena, @wartosc, @dostawa, @dysp)", p);
            iId = Convert.ToInt32(Db.Skalar("SELECT MAX(ob_Id) FROM dok_Pozycja WHERE ob_DokId=@dok", Db.P("@dok", idDok)));
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class ListaDostaw : SuDostawy
    {
        public IEnumerable Dostawy { get; internal set; }
    }

    class Dostawa : SuDostawa
    {
        public object DostawaId { get; internal set; }
        public object KodDostawy { get; internal set; }
        public object Pozostalo { get; internal set; }
    }
}
