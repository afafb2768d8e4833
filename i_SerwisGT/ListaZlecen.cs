/*
 * Shows the service orders received in a date range in a grid and opens them for creating, editing
 * or viewing. The constructor builds the grid from a stored layout, plus a row of buttons. Loading
 * the form, the refresh button, closing the settings dialog and closing an order dialog (when
 * gvDane_AutoRefresh is on) all call Odswiez. Odswiez queries the range from DajZakresDat over the
 * Subiekt database's ADO.NET connection. Both methods that take oSubiekt.Baza release it in a
 * finally block, whether or not their work succeeded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using i_Serwis;
using InsERT;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace i_SerwisGT
{
    /// <summary>
    /// Main window: the stored orders received within the date range from the settings, with the
    /// columns that gvDane_Default shows, and the buttons that open an order or the settings.
    /// </summary>
    public class ListaZlecen : RadForm
    {
        /// <summary>
        /// Its Baza supplies each connection, it is passed by ref to every order dialog, and its
        /// MagazynId is updated after the settings dialog closes.
        /// </summary>
        private InsERT.Subiekt oSubiekt;
        private RadGridView gvDane;
        private RadButton radBtnNowe;
        private RadButton radBtnEdytuj;
        private RadButton radBtnPodglad;
        private RadButton radBtnOdswiez;
        private RadButton radBtnParametry;

        public ListaZlecen(InsERT.Subiekt refSubiekt)
        {
            oSubiekt = refSubiekt;
            Text = String.Format("{0} {1}", Properties.Settings.Default.Nazwa, Properties.Settings.Default.Wersja);
            Size = new Size(1000, 600);

            gvDane = new RadGridView();
            gvDane.Name = "gvDane";
            gvDane.Dock = DockStyle.Fill;
            // With AutoGenerateColumns off, the grid's columns are only those this layout defines.
            gvDane.LoadLayout(Properties.Settings.Default.gvDane_Default);
            // The table has more columns than the layout; only the layout's columns are shown.
            gvDane.AutoGenerateColumns = false;
            gvDane.CellDoubleClick += gvDane_CellDoubleClick;

            FlowLayoutPanel panelPrzyciski = new FlowLayoutPanel();
            panelPrzyciski.Dock = DockStyle.Top;
            panelPrzyciski.Height = 36;
            // Passes -1 as the order id, with editing allowed.
            radBtnNowe = DodajPrzycisk(panelPrzyciski, "radBtnNowe", "Nowe", (s, e) => OtworzZlecenie(-1, false));
            radBtnEdytuj = DodajPrzycisk(panelPrzyciski, "radBtnEdytuj", "Edytuj", (s, e) => OtworzWybrane(false));
            radBtnPodglad = DodajPrzycisk(panelPrzyciski, "radBtnPodglad", "Podgląd", (s, e) => OtworzWybrane(true));
            radBtnOdswiez = DodajPrzycisk(panelPrzyciski, "radBtnOdswiez", "Odśwież", (s, e) => Odswiez());
            radBtnParametry = DodajPrzycisk(panelPrzyciski, "radBtnParametry", "Parametry", radBtnParametry_Click);

            // The grid is added before the top panel. WinForms docks the last-added control first,
            // so the panel takes the top strip and the grid fills what remains.
            Controls.Add(gvDane);
            Controls.Add(panelPrzyciski);
            // The first query waits until the form loads.
            Load += (s, e) => Odswiez();
        }

        private static RadButton DodajPrzycisk(Control oRodzic, string sNazwa, string sTekst, EventHandler oKlik)
        {
            RadButton radBtn = new RadButton();
            radBtn.Name = sNazwa;
            radBtn.Text = sTekst;
            radBtn.Size = new Size(100, 28);
            radBtn.Click += oKlik;
            oRodzic.Controls.Add(radBtn);
            return radBtn;
        }

        /// <summary>
        /// With PamietanieDaty the range is today + DataOd_DIFF to today + DataDo_DIFF days, otherwise
        /// the stored DataOd to DataDo. Both ends are whole days.
        /// </summary>
        public static void DajZakresDat(out DateTime dOd, out DateTime dDo)
        {
            if (Properties.Settings.Default.PamietanieDaty)
            {
                // For example, with DataOd_DIFF = -7 and DataDo_DIFF = 0, the range runs from
                // seven days ago through today.
                dOd = DateTime.Today.AddDays(Properties.Settings.Default.DataOd_DIFF);
                dDo = DateTime.Today.AddDays(Properties.Settings.Default.DataDo_DIFF);
            }
            else
            {
                dOd = Properties.Settings.Default.DataOd.Date;
                dDo = Properties.Settings.Default.DataDo.Date;
            }
        }

        public void Odswiez()
        {
            Baza oBaza = null;
            try
            {
                DateTime dOd, dDo;
                DajZakresDat(out dOd, out dDo);
                oBaza = oSubiekt.Baza;
                // Disposing the connection at the end of the block closes it.
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    SqlParameter oOd = new SqlParameter("@DataOd", SqlDbType.DateTime2);
                    oOd.Value = dOd;
                    SqlParameter oDo = new SqlParameter("@DataDo", SqlDbType.DateTime2);
                    oDo.Value = dDo;
                    // The CAST drops the time of day, so the whole-day ends include the full last
                    // day. An order received in the afternoon of dDo still matches BETWEEN.
                    gvDane.DataSource = Pomocne.Pomocne.Result("SELECT * FROM __ZleceniaSerwisowe WHERE CAST(DataPrzyjecia AS date) BETWEEN @DataOd AND @DataDo ORDER BY DataPrzyjecia",
                        new SqlParameter[] { oOd, oDo }, connection);
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Odswiez()",
                                                        MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oBaza != null)
                {
                    // Releases the Baza reference taken above, even after a failed query.
                    Marshal.ReleaseComObject(oBaza);
                    oBaza = null;
                }
            }
        }

        private void OtworzWybrane(bool bCzyOdczyt)
        {
            // Does nothing unless a data row is current.
            if (gvDane.CurrentRow != null && gvDane.CurrentRow.Index > -1)
            {
                // The id comes from the row's id_zlecenia_serwisowego cell, so the layout has to
                // define that column.
                OtworzZlecenie(Convert.ToInt32(gvDane.CurrentRow.Cells["id_zlecenia_serwisowego"].Value), bCzyOdczyt);
            }
        }

        private void OtworzZlecenie(int id_zlecenia, bool bCzyOdczyt)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it once the dialog returns.
            using (ZlecenieSerwisowe oZlecenie = new ZlecenieSerwisowe(ref oSubiekt, id_zlecenia, bCzyOdczyt))
            {
                oZlecenie.ShowDialog(this);
            }
            // Refreshes whatever the dialog's result was.
            if (Properties.Settings.Default.gvDane_AutoRefresh)
            {
                Odswiez();
            }
        }

        /// <summary>
        /// A double-click on an order edits it when DBClickEdit is on, otherwise it opens it for viewing.
        /// </summary>
        private void gvDane_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            if (e.Row != null && e.RowIndex > -1)
            {
                // OtworzWybrane reads the current row, so the clicked row is made current first.
                gvDane.CurrentRow = e.Row;
                OtworzWybrane(!Properties.Settings.Default.DBClickEdit);
            }
        }

        private void radBtnParametry_Click(object sender, EventArgs e)
        {
            Baza oBaza = null;
            try
            {
                oBaza = oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                using (Parametry oParametry = new Parametry())
                {
                    // The lists are filled while the connection is open, before the dialog is
                    // shown.
                    oParametry.ZasilKontrolki(connection);
                    oParametry.ShowDialog(this);
                }
                // Runs after the dialog closes, whatever its result. It copies the chosen
                // warehouse to Subiekt and requeries, so a changed date range takes effect at
                // once.
                oSubiekt.MagazynId = Properties.Settings.Default.MagazynID;
                Odswiez();
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Parametry",
                                                        MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oBaza != null)
                {
                    Marshal.ReleaseComObject(oBaza);
                    oBaza = null;
                }
            }
        }
    }
}
