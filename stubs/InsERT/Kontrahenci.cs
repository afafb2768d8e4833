// Stand-in for InsERT Sfera: clients (kh__Kontrahent + adr__Ewid), their dialog and list, plain WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace InsERT
{
    /// <summary>Plain WinForms building blocks of the stand-in's dialogs.</summary>
    static class Okno
    {
        internal static Form Nowe(string sTytul, int w, int h, out TableLayoutPanel oPola, out FlowLayoutPanel oPrzyciski)
        {
            var f = new Form { Text = sTytul, Size = new Size(w, h), StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false };
            oPola = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(6) };
            oPola.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            oPola.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            oPrzyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            f.Controls.Add(oPola);
            f.Controls.Add(oPrzyciski);
            return f;
        }

        internal static TextBox Pole(TableLayoutPanel t, string sEtykieta, string sNazwa, object oWartosc, bool bTylkoOdczyt)
        {
            var tb = new TextBox { Name = sNazwa, Text = Db.Tekst(oWartosc), ReadOnly = bTylkoOdczyt, Dock = DockStyle.Fill };
            t.Controls.Add(new Label { Text = sEtykieta, AutoSize = true, Anchor = AnchorStyles.Left });
            t.Controls.Add(tb);
            return tb;
        }

        internal static Button Przycisk(Form f, FlowLayoutPanel p, string sNazwa, string sTekst, EventHandler h)
        {
            var b = new Button { Name = sNazwa, Text = sTekst, Width = 90 };
            b.Click += h;
            p.Controls.Add(b);
            return b;
        }

        internal static void Blad(Exception ex) { MessageBox.Show(ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error); }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class MenedzerKontrahentow : KontrahenciManager
    {
        public object DodajKontrahenta() { return new KontrahentSfery(); }

        public object WczytajKontrahenta(object id)
        {
            DataTable t = Db.Tabela("SELECT k.kh_Id, k.kh_Symbol, k.kh_Osoba, a.adr_Nazwa, a.adr_NIP, a.adr_Ulica, a.adr_Kod, a.adr_Miejscowosc " +
                "FROM kh__Kontrahent k LEFT JOIN adr__Ewid a ON a.adr_IdObiektu=k.kh_Id AND a.adr_TypAdresu=1 WHERE k.kh_Id=@id", Db.P("@id", Db.Id(id) ?? 0));
            if (t.Rows.Count == 0) throw new ArgumentException("Nie ma kontrahenta o identyfikatorze " + id);
            DataRow r = t.Rows[0];
            return new KontrahentSfery
            {
                iId = Convert.ToInt32(r["kh_Id"]), sSymbol = Db.Tekst(r["kh_Symbol"]), bOsoba = Db.Liczba(r["kh_Osoba"]) != 0,
                sNazwa = Db.Tekst(r["adr_Nazwa"]), sNip = Db.Tekst(r["adr_NIP"]), sUlica = Db.Tekst(r["adr_Ulica"]),
                sKod = Db.Tekst(r["adr_Kod"]), sMiejscowosc = Db.Tekst(r["adr_Miejscowosc"])
            };
        }

        public object Wybierz() { return new ListaKontrahentow(); }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class KontrahentSfery : Kontrahent
    {
        internal int iId;
        internal string sNazwa = "", sSymbol = "", sNip = "", sUlica = "", sKod = "", sMiejscowosc = "";
        internal bool bOsoba;

        public object Identyfikator { get { return iId > 0 ? (object)iId : DBNull.Value; } }
        public object Nazwa { get { return sNazwa; } }
        public bool Osoba { get { return bOsoba; } }
        /// <summary>
        /// Zamknij does nothing in this stub, unlike Sfera, where Zamknij closes the business
        /// object; code that uses the object after Zamknij will keep working here.
        /// </summary>
        public void Zamknij() { }

        public void Wyswietl(bool tylkoDoOdczytu)
        {
            TableLayoutPanel t; FlowLayoutPanel p;
            using (Form f = Okno.Nowe(bOsoba ? "Kontrahent - Osoba" : "Kontrahent - Firma", 460, 300, out t, out p))
            {
                TextBox tbNazwa = Okno.Pole(t, "Nazwa", "txtNazwa", sNazwa, tylkoDoOdczytu);
                TextBox tbSymbol = Okno.Pole(t, "Symbol", "txtSymbol", sSymbol, tylkoDoOdczytu);
                TextBox tbNip = Okno.Pole(t, "NIP", "txtNIP", sNip, tylkoDoOdczytu);
                TextBox tbUlica = Okno.Pole(t, "Ulica", "txtUlica", sUlica, tylkoDoOdczytu);
                TextBox tbKod = Okno.Pole(t, "Kod", "txtKod", sKod, tylkoDoOdczytu);
                TextBox tbMiejscowosc = Okno.Pole(t, "Miejscowość", "txtMiejscowosc", sMiejscowosc, tylkoDoOdczytu);
                var cb = new CheckBox { Name = "cbOsoba", Text = "Osoba", Checked = bOsoba, Enabled = !tylkoDoOdczytu, AutoSize = true };
                t.Controls.Add(new Label());
                t.Controls.Add(cb);
                Okno.Przycisk(f, p, "btnZamknij", "Zamknij", (s, e) => f.Close());
                if (!tylkoDoOdczytu)
                {
                    Okno.Przycisk(f, p, "btnZapisz", "Zapisz", (s, e) =>
                    {
                        if (tbNazwa.Text.Trim().Length == 0) { MessageBox.Show("Podaj nazwę kontrahenta.", f.Text); return; }
                        try
                        {
                            sNazwa = tbNazwa.Text.Trim(); sSymbol = tbSymbol.Text.Trim(); sNip = tbNip.Text.Trim(); sUlica = tbUlica.Text.Trim();
                            sKod = tbKod.Text.Trim(); sMiejscowosc = tbMiejscowosc.Text.Trim(); bOsoba = cb.Checked;
                            if (sSymbol.Length == 0) sSymbol = sNazwa.Length > 20 ? sNazwa.Substring(0, 20) : sNazwa;
                            Zapisz();
                            f.Close();
                        }
                        catch (Exception ex) { Okno.Blad(ex); }
                    });
                }
                f.ShowDialog();
            }
        }

        void Zapisz()
        {
            var pAdr = new[] { Db.P("@nazwa", sNazwa), Db.P("@ulica", sUlica), Db.P("@miejsc", sMiejscowosc), Db.P("@kod", sKod), Db.P("@nip", sNip), Db.P("@id", iId) };
            if (iId > 0)
            {
                Db.Polecenie("UPDATE kh__Kontrahent SET kh_Symbol=@s, kh_Osoba=@o WHERE kh_Id=@id", Db.P("@s", sSymbol), Db.P("@o", bOsoba ? 1 : 0), Db.P("@id", iId));
                Db.Polecenie("UPDATE adr__Ewid SET adr_Nazwa=@nazwa, adr_Ulica=@ulica, adr_Miejscowosc=@miejsc, adr_Kod=@kod, adr_NIP=@nip " +
                    "WHERE adr_IdObiektu=@id AND adr_TypAdresu=1", pAdr);
                return;
            }
            Db.Polecenie("INSERT INTO kh__Kontrahent (kh_Symbol, kh_Osoba) VALUES (@s, @o)", Db.P("@s", sSymbol), Db.P("@o", bOsoba ? 1 : 0));
            int id = Convert.ToInt32(Db.Skalar("SELECT MAX(kh_Id) FROM kh__Kontrahent WHERE kh_Symbol=@s", Db.P("@s", sSymbol)));
            pAdr[5].Value = id;
            Db.Polecenie("INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_Ulica, adr_Miejscowosc, adr_Kod, adr_NIP) " +
                "VALUES (@id, 1, @nazwa, @ulica, @miejsc, @kod, @nip)", pAdr);
            iId = id;
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class ListaKontrahentow : KontrahenciLista
    {
        readonly List<object> oWybrane = new List<object>();
        /// <summary>
        /// FiltrRodzaj is stored but never read, so this stub's list always shows every client,
        /// unlike Sfera, where the list is filtered by the chosen kind.
        /// </summary>
        public FiltrKontrahentRodzajEnum FiltrRodzaj { get; set; }
        public bool MultiSelekcja { get; set; }
        public object ZaznaczoneId() { return new IteratorSfery(oWybrane); }

        public void Wyswietl()
        {
            oWybrane.Clear();
            TableLayoutPanel t; FlowLayoutPanel p;
            using (Form f = Okno.Nowe("Lista kontrahentów", 560, 420, out t, out p))
            {
                var g = new DataGridView
                {
                    Name = "dgvKontrahenci", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                    MultiSelect = MultiSelekcja, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                    DataSource = Db.Tabela("SELECT k.kh_Id AS Id, k.kh_Symbol AS Symbol, a.adr_Nazwa AS Nazwa FROM kh__Kontrahent k " +
                        "LEFT JOIN adr__Ewid a ON a.adr_IdObiektu=k.kh_Id AND a.adr_TypAdresu=1 ORDER BY a.adr_Nazwa")
                };
                f.Controls.Add(g);
                g.BringToFront();
                g.DataBindingComplete += (s, e) => { g.Columns[0].Visible = false; g.Columns[1].HeaderText = "Symbol"; g.Columns[2].HeaderText = "Nazwa"; g.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; };
                EventHandler wybierz = (s, e) =>
                {
                    foreach (DataGridViewRow r in g.SelectedRows) oWybrane.Add(Convert.ToInt32(r.Cells[0].Value));
                    if (oWybrane.Count == 0 && g.CurrentRow != null) oWybrane.Add(Convert.ToInt32(g.CurrentRow.Cells[0].Value));
                    f.Close();
                };
                g.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) wybierz(s, e); };
                Okno.Przycisk(f, p, "btnAnuluj", "Anuluj", (s, e) => f.Close());
                Okno.Przycisk(f, p, "btnWybierz", "Wybierz", wybierz);
                f.ShowDialog();
            }
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class IteratorSfery : Iterator
    {
        readonly List<object> oLista;
        internal IteratorSfery(List<object> o) { oLista = new List<object>(o); }
        public IEnumerator GetEnumerator() { return oLista.GetEnumerator(); }
    }
}
