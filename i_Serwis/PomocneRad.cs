using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using Telerik.WinControls.UI;

namespace PomocneRad
{
    public static class PomocneGridView
    {
        /// <summary>
        /// Writes every row of the grid as XML: the root element, then one element per row with one
        /// child per column that holds a value. Numbers and dates are written invariantly, so
        /// ZasilGVZXML reads them back on any culture.
        /// </summary>
        public static string DajXMLDlaGV(ref RadGridView radGv, string sKorzen, string sWiersz)
        {
            XElement oKorzen = new XElement(sKorzen);
            for (int i = 0; i < radGv.RowCount; i++)
            {
                XElement oWiersz = new XElement(sWiersz);
                foreach (GridViewDataColumn oKolumna in radGv.Columns)
                {
                    object oWartosc = radGv.Rows[i].Cells[oKolumna.Name].Value;
                    if (oWartosc != null && oWartosc != DBNull.Value)
                    {
                        oWiersz.Add(new XElement(oKolumna.Name, oWartosc is DateTime ? ((DateTime)oWartosc).ToString("o")
                            : Convert.ToString(oWartosc, CultureInfo.InvariantCulture)));
                    }
                }
                oKorzen.Add(oWiersz);
            }
            return oKorzen.ToString();
        }

        /// <summary>
        /// Replaces the grid's rows with the rows of XML written by DajXMLDlaGV, in one batch (the grid
        /// raises RowsChanged once, as Batch). Values are converted to the type of their column;
        /// elements without a column are skipped. Empty text leaves the grid empty.
        /// </summary>
        public static void ZasilGVZXML(ref RadGridView radGv, string sXml)
        {
            DataTable dtWiersze = new DataTable();
            foreach (GridViewDataColumn oKolumna in radGv.Columns)
            {
                dtWiersze.Columns.Add(oKolumna.Name, oKolumna is GridViewDecimalColumn ? typeof(decimal) : oKolumna is GridViewCheckBoxColumn ? typeof(bool)
                    : oKolumna is GridViewDateTimeColumn ? typeof(DateTime) : typeof(string));
            }
            if (!String.IsNullOrEmpty(sXml))
            {
                foreach (XElement oWiersz in XElement.Parse(sXml).Elements())
                {
                    DataRow oRow = dtWiersze.NewRow();
                    foreach (XElement oPole in oWiersz.Elements())
                    {
                        DataColumn oKolumna = dtWiersze.Columns[oPole.Name.LocalName];
                        if (oKolumna == null)
                        {
                            continue;
                        }
                        if (oKolumna.DataType == typeof(decimal))
                        {
                            oRow[oKolumna] = Decimal.Parse(oPole.Value, CultureInfo.InvariantCulture);
                        }
                        else if (oKolumna.DataType == typeof(bool))
                        {
                            oRow[oKolumna] = Boolean.Parse(oPole.Value);
                        }
                        else if (oKolumna.DataType == typeof(DateTime))
                        {
                            oRow[oKolumna] = DateTime.Parse(oPole.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                        }
                        else
                        {
                            oRow[oKolumna] = oPole.Value;
                        }
                    }
                    dtWiersze.Rows.Add(oRow);
                }
            }
            radGv.DataSource = dtWiersze;
        }
    }

    public static class PomocneDropDownList
    {
        /// <summary>
        /// Selects the item whose value is the given id. Without such an item the selection stays.
        /// </summary>
        public static void UstawWybrany(ref RadDropDownList radDdl, int iId)
        {
            foreach (RadListDataItem oItem in radDdl.Items)
            {
                if (oItem.Value != null && Convert.ToString(oItem.Value) == iId.ToString())
                {
                    radDdl.SelectedItem = oItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Fills the list from SQL: the value member becomes each item's value, the display member its
        /// text. Nothing is selected afterwards.
        /// </summary>
        public static void ZasilKontrolke(ref RadDropDownList radDdl, SqlConnection connection, string sSql, string sWartosc, string sNazwa)
        {
            System.Data.DataTable dtDane = Pomocne.Pomocne.Result(sSql, null, connection);
            radDdl.Items.Clear();
            foreach (System.Data.DataRow oWiersz in dtDane.Rows)
            {
                radDdl.Items.Add(new RadListDataItem(Convert.ToString(oWiersz[sNazwa]), oWiersz[sWartosc]));
            }
            radDdl.SelectedIndex = -1;
        }
    }

    /// <summary>
    /// Grid cell editor that edits the cell in a token box, so a name can be picked from the
    /// autocomplete list set up in CellEditorInitialized. Its value is the box's whole text, the
    /// token with its ';' delimiter.
    /// </summary>
    public class MyAutoCompleteEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement()
        {
            return new RadAutoCompleteBoxElement();
        }

        public override object Value
        {
            get { return ((RadAutoCompleteBoxElement)EditorElement).Text; }
            set { ((RadAutoCompleteBoxElement)EditorElement).Text = Convert.ToString(value); }
        }
    }

    /// <summary>
    /// Layout helpers that the forms' InitializeComponent share.
    /// </summary>
    public static class Uklad
    {
        /// <summary>
        /// Creates a control, names it, captions it (null keeps its own text), places it on its parent.
        /// </summary>
        public static T DodajKontrolke<T>(Control oRodzic, string sNazwa, string sTekst, int x, int y, int w, int h) where T : Control, new()
        {
            T o = new T();
            o.Name = sNazwa;
            if (sTekst != null) o.Text = sTekst;
            o.Location = new System.Drawing.Point(x, y);
            o.Size = new System.Drawing.Size(w, h);
            oRodzic.Controls.Add(o);
            return o;
        }

        /// <summary>
        /// Creates a named control that fills its parent.
        /// </summary>
        public static T DodajWypelniajaca<T>(Control oRodzic, string sNazwa) where T : Control, new()
        {
            T o = new T();
            o.Name = sNazwa;
            o.Dock = DockStyle.Fill;
            oRodzic.Controls.Add(o);
            return o;
        }

        public static RadGroupBox DodajGrupe(Control oRodzic, string sNazwa, string sTekst, int x, int y, int w, int h)
        {
            RadGroupBox o = DodajKontrolke<RadGroupBox>(oRodzic, sNazwa, sTekst, x, y, w, h);
            o.HeaderText = sTekst;
            return o;
        }

        /// <summary>
        /// Adds a named, captioned page to a page view.
        /// </summary>
        public static RadPageViewPage DodajStrone(RadPageView oWidok, string sNazwa, string sTekst)
        {
            RadPageViewPage o = new RadPageViewPage();
            o.Name = sNazwa;
            o.Text = sTekst;
            oWidok.Pages.Add(o);
            return o;
        }
    }
}
