using System;
using System.Data.SqlClient;
using System.Globalization;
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
        /// Replaces the grid's rows with the rows of XML written by DajXMLDlaGV. Values are converted
        /// to the type of their column; elements without a column are skipped. Empty text leaves the
        /// grid empty.
        /// </summary>
        public static void ZasilGVZXML(ref RadGridView radGv, string sXml)
        {
            while (radGv.Rows.Count > 0)
            {
                radGv.Rows.RemoveAt(0);
            }
            if (String.IsNullOrEmpty(sXml))
            {
                return;
            }
            foreach (XElement oWiersz in XElement.Parse(sXml).Elements())
            {
                GridViewRowInfo oRow = radGv.Rows.AddNew();
                foreach (XElement oPole in oWiersz.Elements())
                {
                    GridViewDataColumn oKolumna = radGv.Columns[oPole.Name.LocalName];
                    if (oKolumna == null)
                    {
                        continue;
                    }
                    if (oKolumna is GridViewDecimalColumn)
                    {
                        oRow.Cells[oKolumna.Name].Value = Decimal.Parse(oPole.Value, CultureInfo.InvariantCulture);
                    }
                    else if (oKolumna is GridViewCheckBoxColumn)
                    {
                        oRow.Cells[oKolumna.Name].Value = Boolean.Parse(oPole.Value);
                    }
                    else if (oKolumna is GridViewDateTimeColumn)
                    {
                        oRow.Cells[oKolumna.Name].Value = DateTime.Parse(oPole.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    }
                    else
                    {
                        oRow.Cells[oKolumna.Name].Value = oPole.Value;
                    }
                }
            }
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
}
