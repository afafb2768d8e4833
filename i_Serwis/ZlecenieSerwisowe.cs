/*
 * Edits one service order on a tabbed Telerik form, reading it through the __DajZlecenieSerwisowe
 * stored procedure and writing it through __ZapiszZlecenieSerwisowe. Every database call and
 * document action takes its connection or manager from oNavireo when that is set, otherwise from
 * oSubiekt, and releases the COM objects in finally blocks. Load runs ZasilListy, then
 * ZasilAutoCompleate unless an existing order is opened read-only, then UstawKontrolki or
 * UstawNowe, and UstawPrzyciski last. The document buttons create or reopen InsERT documents, keep
 * their ids in fields and call ZapiszDane so the ids are stored with the order. The cost grids
 * feed the cost boxes, and the sum of those boxes becomes the total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using InsERT;
using Pomocne;
using PomocneRad;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Export;

namespace i_Serwis
{
    public partial class ZlecenieSerwisowe : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Only one of oNavireo and oSubiekt is set, by whichever constructor ran. Every method
        /// tests oNavireo != null first and otherwise uses oSubiekt, so a null argument leaves the
        /// fallback path dereferencing null.
        /// </summary>
        private InsERT.Navireo oNavireo;
        private InsERT.Subiekt oSubiekt;
        /// <summary>
        /// Read-only mode. When it is true, UstawKontrolki marks each loaded control read-only and
        /// the document buttons only reopen existing documents, passing the flag to Wyswietl; new
        /// documents are built only when it is false. UstawPrzyciski also hides the contractor add
        /// and search links, and Save for a stored order.
        /// </summary>
        private bool bDoOdczytu;

        /// <summary>
        /// Order number. It is set from the NrZleceniaSerwisowego column and shown in the title,
        /// replaced by the tail of the receipt document's number in radBtnPrzyjecie_Click, and
        /// written as the subtitle of the ZK, WZ, pro forma and FS documents.
        /// </summary>
        private string sNrZleceniaSerwisowego = "";
        /// <summary>
        /// -1 marks a new order: Load then calls UstawNowe, and ZapiszDane sends -1 through the
        /// InputOutput parameter and takes back the id that the procedure returns. Any value above
        /// -1 is treated as a stored order.
        /// </summary>
        private int id_zlecenia_serwisowego = -1;
        /// <summary>
        /// Catalog ids of the chosen product and client. The Leave handlers set them from the first
        /// autocomplete token, and the contractor links set id_klienta directly. -1 and 0 both
        /// count as none, because every consumer tests for &gt; 0.
        /// </summary>
        private int id_produktu = -1;
        private int id_klienta = -1;
        /// <summary>
        /// Ids of the InsERT documents linked to the order. A value above 0 means the document
        /// exists: the buttons reopen it instead of building a new one, and its print link appears.
        /// The document handlers fill these after the user saves a document, and UstawKontrolki
        /// fills them on load.
        /// </summary>
        private int id_przyjecia = -1;
        private int id_ekspertyzy = -1;
        private int id_wydania = -1;
        private int id_faktury_proforma = -1;
        private int id_faktury = -1;

        /// <summary>
        /// Title of the InsERT window that UstawOkienkoAktywne brings to the front. The helper
        /// thread reads it about 250 ms after it starts, so each caller assigns it just before
        /// starting the thread.
        /// </summary>
        private string sOkienko = "";

        /// <summary>
        /// Product and service tables for the autocomplete editors inside the grids. Only
        /// ZasilAutoCompleate fills them, so for an existing order opened read-only they stay null;
        /// the grids are read-only in that case.
        /// </summary>
        private System.Data.DataTable dtProduktyWspolny;
        private System.Data.DataTable dtUslugiWspolny;

        /// <summary>
        /// Only builds the controls and stores the arguments; nothing is read from the database
        /// until the Load event. The ref parameter is only read, never reassigned. Save stays
        /// visible for a new order (-1) even when bCzyOdczyt is true.
        /// </summary>
        public ZlecenieSerwisowe(ref InsERT.Navireo refNavireo, int id_zlecenia = -1, bool bCzyOdczyt = false)
        {
            InitializeComponent();

            oNavireo = refNavireo;
            id_zlecenia_serwisowego = id_zlecenia;
            bDoOdczytu = bCzyOdczyt;
        }

        /// <summary>
        /// Same as the other constructor, but for the oSubiekt object. oNavireo stays null, so
        /// every handler skips the permission switching done through KontrolaUprawnien.
        /// </summary>
        public ZlecenieSerwisowe(ref InsERT.Subiekt refSubiekt, int id_zlecenia = -1, bool bCzyOdczyt = false)
        {
            InitializeComponent();

            oSubiekt = refSubiekt;
            id_zlecenia_serwisowego = id_zlecenia;
            bDoOdczytu = bCzyOdczyt;
        }

        private void ZlecenieSerwisowe_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Fills the four drop-downs from lookup tables. Each table is read as id and Nazwa in id
        /// order, so UstawKontrolki can select an entry by id. Any exception is swallowed and
        /// leaves the lists empty; an empty status list then makes CzyDanePoprawne refuse to save.
        /// </summary>
        private void ZasilListy()
        {
            Baza oBaza = null;
            try
            {                
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    PomocneDropDownList.ZasilKontrolke(ref radDdlStatus, connection, "SELECT id, Nazwa FROM __StatusyZlecen ORDER BY id", "id", "Nazwa");
                    PomocneDropDownList.ZasilKontrolke(ref radDdlFormaAkceptacji, connection, "SELECT id, Nazwa FROM __FormyAkceptacji ORDER BY id", "id", "Nazwa");
                    PomocneDropDownList.ZasilKontrolke(ref radDdlFormaZaplaty, connection, "SELECT id, Nazwa FROM __FormyZaplaty ORDER BY id", "id", "Nazwa");
                    PomocneDropDownList.ZasilKontrolke(ref radDdlSposobDostarczeniaProduktu, connection, "SELECT id, Nazwa FROM __SposobyDostarczenia ORDER BY id", "id", "Nazwa");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the product and client autocomplete sources and the two shared grid tables, all
        /// with SQL text held in application settings. A failure shows a message box with the
        /// message and trace. Baza is released in finally whether or not the loading succeeded.
        /// </summary>
        private void ZasilAutoCompleate()
        {
            Baza oBaza = null;
            try
            {
                
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {                    
                    // The settings query must return tw_Id and tw_Nazwa columns, which become each
                    // token's value and text. radACTProdukt_Leave later reads the token value as
                    // the product id.
                    DataTable dtProdukty = Pomocne.Pomocne.Result(i_Serwis.Properties.Settings.Default.SQL_Produkty,null,connection);
                    radACTProdukt.AutoCompleteDataSource = dtProdukty;
                    radACTProdukt.AutoCompleteValueMember = "tw_Id";
                    radACTProdukt.AutoCompleteDisplayMember = "tw_Nazwa";
                    // Dopasowanie_Towary_L chooses Suggest, a drop-down list of matches, when true
                    // and Append, inline completion, when false. The same setting drives the
                    // product editors in the grids.
                    radACTProdukt.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

                    // The client source must provide kh_Id and adr_Nazwa; radACTKlient_Leave
                    // converts the token value to id_klienta.
                    DataTable dtKlienci = Pomocne.Pomocne.Result(i_Serwis.Properties.Settings.Default.SQL_Klienci, null, connection);
                    radACTKlient.AutoCompleteDataSource = dtKlienci;
                    radACTKlient.AutoCompleteDisplayMember = "adr_Nazwa";
                    radACTKlient.AutoCompleteValueMember = "kh_Id";
                    radACTKlient.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Kh_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

                    // The product query runs again instead of reusing dtProdukty, so the grid
                    // editors for delivered, parts and issued rows bind to a table of their own.
                    // Services come from SQL_Uslugi and serve the work-scope and labour grids.
                    dtProduktyWspolny = Pomocne.Pomocne.Result(i_Serwis.Properties.Settings.Default.SQL_Produkty, null, connection);
                    dtUslugiWspolny = Pomocne.Pomocne.Result(i_Serwis.Properties.Settings.Default.SQL_Uslugi, null, connection);

                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DaneProjektu->ZasilListy()",
                                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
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

        /// <summary>
        /// The order of calls matters. The drop-downs must be filled before UstawKontrolki selects
        /// values in them, and UstawPrzyciski runs last because the visibility it sets depends on
        /// the ids and check boxes that loading fills.
        /// </summary>
        private void ZlecenieSerwisowe_Load(object sender, EventArgs e)
        {
            ZasilListy();

            // Autocomplete is loaded for a new order and for an editable existing one. Only an
            // existing order opened read-only skips it, because its boxes then get plain text
            // instead of tokens.
            if (id_zlecenia_serwisowego == -1 || !bDoOdczytu)
            {
                ZasilAutoCompleate();
            }
            // A value above -1 takes the stored-order path; -1 gets the defaults from UstawNowe.
            if (id_zlecenia_serwisowego > -1)
            {
                UstawKontrolki();
            }
            else
            {
                UstawNowe();
            }

            UstawPrzyciski();
        }

        /// <summary>
        /// Recomputes visibility and enabled state from the ids, check boxes, date pickers and
        /// settings. It changes only these properties, so it is called freely: after Load, after
        /// each document save, and from several toggle and cell handlers.
        /// </summary>
        private void UstawPrzyciski()
        {
            // Save is hidden only for an existing order opened read-only. radBtnZamknij_Click uses
            // this visibility to decide whether to ask before closing.
            radBtnZapisz.Visible = id_zlecenia_serwisowego == -1 || !bDoOdczytu;
            radBtnDruk.Visible = id_zlecenia_serwisowego > -1;
            // The copy-from-repair link needs work-scope rows to copy.
            // radGvZakresWykonanychPrac_CellValueChanged calls this method, so the link appears as
            // soon as rows are entered.
            radLlPobierzZNaprawy.Visible = radGvZakresWykonanychPrac.RowCount > 0;

            //Kontrahent
            radLlDodajKontrahenta.Visible = !bDoOdczytu;
            radLlSzukajKontrahenta.Visible = !bDoOdczytu;
            
            //Przyjęcie
            bool bCzyPrzyjecie = true;
            radBtnPrzyjecie.Visible = bCzyPrzyjecie;
            // The print and clear links need an existing receipt, so they appear only once
            // id_przyjecia is above 0.
            radLBDrukujPrzyjecie.Visible = bCzyPrzyjecie && id_przyjecia > 0;
            radLBWyczyscPrzyjecie.Visible = bCzyPrzyjecie && id_przyjecia > 0;

            //Przeglad
            radGBPrzeglad.Visible = radCbPrzeglad.Checked;

            //Ekspertyza
            bool bCzyEkspertyza = true;
            radBtnEkspertyza.Visible = bCzyEkspertyza;
            radLlDrukujEkspertyze.Visible = bCzyEkspertyza && id_ekspertyzy > 0;

            //Serwis zewnetrzny
            radGBSerwisZewnetrzny.Visible = radCbNaprawaZewnetrzna.Checked;

            //Niezgodność
            radGBPowodNiezgodnosci.Visible = radCbZgodaNaWyslaniePomimoNiezgodnosci.Checked;

            //Wydanie
            bool bCzyWydanie = true;
            radBtnWydanie.Visible = bCzyWydanie;
            // The same rule holds for each document below: its print link appears only when that
            // document's id is above 0.
            radLlDrukujWydanieZSerwisu.Visible = bCzyWydanie && id_wydania > 0;

            //Faktura ProForma
            bool bCzyProForma = true;
            radBtnFakturaPro.Visible = bCzyProForma;
            radLlDrukujFakturePro.Visible = bCzyProForma && id_faktury_proforma > 0;

            //Faktura
            bool bCzyFaktura = true;  
            radBtnFaktura.Visible = bCzyFaktura;
            radLlDrukujFakture.Visible = bCzyFaktura && id_faktury > 0;

            // The remark options are read only while a new invoice or pro forma is being built,
            // which never happens in read-only mode, so they are hidden there.
            radCbDopiszDoUwagDaneProduktu.Visible = !bDoOdczytu;
            radCbDopiszDoUwagNumerSeryjny.Visible = !bDoOdczytu;            

            // The receipt section follows the delivery-date check box.
            // radDtpDataDostarczenia_ToggleStateChanging and UstawKontrolki apply the same rule,
            // so a change here must be made in all three places.
            radGBDostarczoneSkladniki.Enabled = radDtpDataDostarczenia.Checked;
            radTxtDostarczyl.Enabled = radDtpDataDostarczenia.Checked;
            radBtnPrzyjecie.Enabled = radDtpDataDostarczenia.Checked;
            radLBDrukujPrzyjecie.Enabled = radDtpDataDostarczenia.Checked;
            radLBWyczyscPrzyjecie.Enabled = radDtpDataDostarczenia.Checked;

            // Likewise, the issue section follows the issue-date check box.
            radGBWydaneSkladniki.Enabled = radDtpDataWydania.Checked;
            radTxtOdbierajacy.Enabled = radDtpDataWydania.Checked;
            radDdlSposobDostarczeniaProduktu.Enabled = radDtpDataWydania.Checked;
            radLlKontrolaWydania.Enabled = radDtpDataWydania.Checked;
            radCbZgodnoscZZestawem.Enabled = radDtpDataWydania.Checked;
            radCbZgodaNaWyslaniePomimoNiezgodnosci.Enabled = radDtpDataWydania.Checked;
            // The WZ button needs an issue date plus one of three things: a passed control,
            // consent despite a mismatch, or the CzyPomijacKontroleWydania setting. Example: with
            // the date checked, the control not run, no consent and the setting off, the result is
            // false; ticking consent makes it true.
            radBtnWydanie.Enabled = radDtpDataWydania.Checked && (radCbZgodaNaWyslaniePomimoNiezgodnosci.Checked || radCbZgodnoscZZestawem.Checked || i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania);
            radLlDrukujWydanieZSerwisu.Enabled = radDtpDataWydania.Checked;
            // Users cannot tick compliance by hand. Apart from loading, only
            // radLlKontrolaWydania_LinkClicked sets it and
            // radGvWydaneSkladnikiZestawu_UserAddedRow clears it.
            radCbZgodnoscZZestawem.ReadOnly = true;
            radCbZgodaNaWyslaniePomimoNiezgodnosci.Visible = !radCbZgodnoscZZestawem.Checked;
            radCbZgodnoscZZestawem.Visible = !i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania;
            // This assignment decides whether the consent box shows: only while compliance is not
            // reached and the settings do not skip the control.
            radCbZgodaNaWyslaniePomimoNiezgodnosci.Visible = !radCbZgodnoscZZestawem.Checked && !i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania;
            // Once a WZ exists the issued rows are locked. lbUsunWydanie_LinkClicked resets
            // id_wydania to -1 and calls this method again, which unlocks them.
            radGvWydaneSkladnikiZestawu.ReadOnly = id_wydania > 0;
            radLIUsunWydanie.Visible = id_wydania > 0;
            // The control link appears only while no WZ exists (id below 0) and the settings do
            // not switch the control off.
            radLlKontrolaWydania.Visible = id_wydania < 0 && !i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania;

            // The acceptance details follow the acceptance-date check box, as in
            // radDtpDataAkceptacjiKosztowNaprawy_ToggleStateChanging.
            radTxtAkceptujacyKoszty.Enabled = radDtpDataAkceptacjiKosztowNaprawy.Checked;
            radDdlFormaAkceptacji.Enabled = radDtpDataAkceptacjiKosztowNaprawy.Checked;
            radDdlFormaZaplaty.Enabled = radDtpDataAkceptacjiKosztowNaprawy.Checked;
        }

        /// <summary>
        /// Reads the stored order and copies each column into its control, marking each control
        /// read-only when bDoOdczytu is set. Every row the procedure returns is applied in turn, so
        /// the last one wins; with no row the controls keep their designer state. An error shows a
        /// message and stops the filling at that column. Baza is released in finally.
        /// </summary>
        private void UstawKontrolki()
        {
            Baza oBaza = null;
            try
            {
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Connection = connection;
                        // The procedure takes only the order id; the column names read below are
                        // the contract with it.
                        command.CommandText = "__DajZlecenieSerwisowe";

                        SqlParameter inputId_zlecenia_serwisowego = new SqlParameter("@id_zlecenia_serwisowego", System.Data.SqlDbType.Int);
                        inputId_zlecenia_serwisowego.Direction = System.Data.ParameterDirection.Input;
                        inputId_zlecenia_serwisowego.Value = id_zlecenia_serwisowego;
                        command.Parameters.Add(inputId_zlecenia_serwisowego);

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                sNrZleceniaSerwisowego = Convert.ToString(dataReader["NrZleceniaSerwisowego"]);
                                // The title shows the order number as soon as it is read.
                                this.Text = string.Format("Zlecenie serwisowe {0}", sNrZleceniaSerwisowego);
                                
                                //Przyjęcie
                                radDtDataPrzyjecia.Value = Convert.ToDateTime(dataReader["DataPrzyjecia"]);
                                radDtDataPrzyjecia.ReadOnly = bDoOdczytu;

                                radTxtPrzyjmujacy.Text = Convert.ToString(dataReader["Przyjmujacy"]);
                                radTxtPrzyjmujacy.IsReadOnly = bDoOdczytu;

                                int id_status = -1;
                                // Status is selected by id first; the stored name is used as a
                                // fallback only when the id column holds exactly -1. Example: '3'
                                // selects id 3 and '-1' selects by the Status text. NULL gives '',
                                // whose parse fails and sets id_status to 0, so neither branch
                                // runs and nothing is selected.
                                if (int.TryParse(dataReader["id_status"].ToString(), out id_status) && id_status > -1)
                                {
                                    PomocneDropDownList.UstawWybrany(ref radDdlStatus, id_status);
                                }
                                if (id_status == -1)
                                {
                                    radDdlStatus.SelectedValue = Convert.ToString(dataReader["Status"]);
                                }
                                radDdlStatus.ReadOnly = bDoOdczytu;

                                int iPriorytet = -1;
                                // Priority 1 means high and any other number means normal,
                                // matching ZapiszDane, which writes 1 or 0. A NULL column makes
                                // Convert.ToInt32 throw, and the outer catch then leaves the
                                // remaining fields unfilled.
                                iPriorytet = Convert.ToInt32(dataReader["Priorytet"]);
                                if (iPriorytet == 1)
                                {
                                    radRbPriorytetWysoki.CheckState = CheckState.Checked;
                                }
                                else
                                {
                                    radRbPriorytetNormalny.CheckState = CheckState.Checked;
                                }
                                radRbPriorytetWysoki.ReadOnly = bDoOdczytu;
                                radRbPriorytetNormalny.ReadOnly = bDoOdczytu;

                            
                                // A failed parse, as with a NULL column, sets id_produktu to 0
                                // rather than -1. Both count as no product, because the consumers
                                // test for > 0.
                                int.TryParse(dataReader["id_produktu"].ToString(), out id_produktu);

                                // Read-only boxes get plain text. Editable boxes get a token
                                // instead: the trailing ';' is the delimiter set in
                                // InitializeComponent, so the name becomes one item that
                                // radACTProdukt_Leave, CzyDanePoprawne and the document buttons
                                // count and read.
                                if (bDoOdczytu)
                                {                                    
                                    radACTProdukt.Text = Convert.ToString(dataReader["Produkt"]);
                                }
                                else
                                {
                                    radACTProdukt.Insert(Convert.ToString(dataReader["Produkt"]) + ";");
                                }
                                radACTProdukt.IsReadOnly = bDoOdczytu;

                                radTxtNumerSeryjny.Text = Convert.ToString(dataReader["NumerSeryjny"]);
                                radTxtNumerSeryjny.IsReadOnly = bDoOdczytu;


                                int.TryParse(dataReader["id_klienta"].ToString(), out id_klienta);

                                // The client box follows the same token rule as the product box.
                                if (bDoOdczytu)
                                {                                    
                                    radACTKlient.Text = Convert.ToString(dataReader["Klient"]);
                                }
                                else
                                {
                                    radACTKlient.Insert(Convert.ToString(dataReader["Klient"])+";");
                                }
                                radACTKlient.IsReadOnly = bDoOdczytu;

                                radTxtZlecajacy.Text = Convert.ToString(dataReader["OsobaDoKontaktu"]);
                                radTxtZlecajacy.IsReadOnly = bDoOdczytu;

                                radTxtKontakt.Text = Convert.ToString(dataReader["Kontakt"]);
                                radTxtKontakt.IsReadOnly = bDoOdczytu;

                                DateTime dDataDostarczenia;
                                // Optional dates: NULL converts to an empty string, the parse
                                // fails and the picker stays unchecked. Checked is set before
                                // Value because checking runs radData_ToggleStateChanged, which
                                // may fill in today's date; the stored date then overwrites it.
                                if (DateTime.TryParse(dataReader["DataDostarczenia"].ToString(), out dDataDostarczenia))
                                {
                                    radDtpDataDostarczenia.Checked = true;
                                    radDtpDataDostarczenia.Value = dDataDostarczenia;
                                }
                                radDtpDataDostarczenia.ReadOnly = bDoOdczytu;

                                radTxtDostarczyl.Text = Convert.ToString(dataReader["Dostarczyl"]);
                                radTxtDostarczyl.IsReadOnly = bDoOdczytu;

                                // The grid cells are filled from an XML string in the format that
                                // ZapiszDane writes with DajXMLDlaGV, using the Rows and Row
                                // element names.
                                string sXmlString = dataReader["DostarczoneSkladniki"].ToString();
                                PomocneGridView.ZasilGVZXML(ref radGvDostarczoneSkladniki, sXmlString);
                                radGvDostarczoneSkladniki.ReadOnly = bDoOdczytu;

                                radTxtOpisUsterki.Text = Convert.ToString(dataReader["OpisUsterki"]);
                                radTxtOpisUsterki.IsReadOnly = bDoOdczytu;

                                // NULL leaves id_przyjecia at 0, which counts as no receipt.
                                int.TryParse(dataReader["id_przyjecia"].ToString(), out id_przyjecia);

                                //Rodzaj naprawy
                                radCbGwarancyjna.Checked = Convert.ToBoolean(dataReader["CzyNaprawaGwarancyjna"]);
                                radCbGwarancyjna.ReadOnly = bDoOdczytu;
                                radCbPogwarancyjna.Checked = Convert.ToBoolean(dataReader["CzyNaprawaPogwarancyjna"]);
                                radCbPogwarancyjna.ReadOnly = bDoOdczytu;
                                // Setting Checked here raises radCbPrzeglad_ToggleStateChanged
                                // when the state changes, and that handler shows or hides the
                                // inspection group.
                                radCbPrzeglad.Checked = Convert.ToBoolean(dataReader["CzyPrzeglad"]);
                                radCbPrzeglad.ReadOnly = bDoOdczytu;

                                DateTime dNastepnyPrzeglad;
                                if (DateTime.TryParse(dataReader["NastepnyPrzeglad"].ToString(), out dNastepnyPrzeglad))
                                {
                                    radDtpNastepnyPrzeglad.Checked = true;
                                    radDtpNastepnyPrzeglad.Value = dNastepnyPrzeglad;
                                }
                                radDtpNastepnyPrzeglad.ReadOnly = bDoOdczytu;

                                radCbOstatniPrzeglad.Checked =  Convert.ToBoolean(dataReader["CzyOstatniPrzeglad"]);
                                radCbOstatniPrzeglad.ReadOnly = bDoOdczytu;
                                radTxtSerwisant.Text = Convert.ToString(dataReader["Serwisant"]);
                                radTxtSerwisant.IsReadOnly = bDoOdczytu;
                                //Ekspertyza
                                sXmlString = dataReader["StwierdzoneUsterki"].ToString();
                                PomocneGridView.ZasilGVZXML(ref radGvStwierdzoneUsterki, sXmlString);
                                radGvStwierdzoneUsterki.ReadOnly = bDoOdczytu;

                                int.TryParse(dataReader["id_ekspertyzy"].ToString(), out id_ekspertyzy);
                                
                                //Serwis zewnetrzny
                                radCbNaprawaWlasna.Checked = Convert.ToBoolean(dataReader["CzyNaprawaWlasna"]);
                                radCbNaprawaWlasna.ReadOnly = bDoOdczytu;
                                // Likewise, radCbNaprawaZewnetrzna_ToggleStateChanged shows or
                                // hides the external-service group.
                                radCbNaprawaZewnetrzna.Checked = Convert.ToBoolean(dataReader["CzyNaprawaZewnetrzna"]);
                                radCbNaprawaZewnetrzna.ReadOnly = bDoOdczytu;

                                DateTime dDataWyslaniaDoSerwisuZewn;
                                if (DateTime.TryParse(dataReader["DataWyslaniaDoSerwisuZewnetrznego"].ToString(), out dDataWyslaniaDoSerwisuZewn))
                                {
                                    radDtpDataWyslaniaDoSerwisuZewn.Checked = true;
                                    radDtpDataWyslaniaDoSerwisuZewn.Value = dDataWyslaniaDoSerwisuZewn;
                                }
                                radDtpDataWyslaniaDoSerwisuZewn.ReadOnly = bDoOdczytu;
                                radTxtNumerSerwisowyProducenta.Text =Convert.ToString(dataReader["NumerSerwisuZewnetrznego"]);
                                radTxtNumerSerwisowyProducenta.IsReadOnly = bDoOdczytu;

                                DateTime dDataPowrotuZSerwisuZewn;
                                if (DateTime.TryParse(dataReader["DataPowrotuZSerwisuZewnetrznego"].ToString(), out dDataPowrotuZSerwisuZewn))
                                {
                                    radDtpDataPowrotuZSerwisuZewn.Checked = true;
                                    radDtpDataPowrotuZSerwisuZewn.Value = dDataPowrotuZSerwisuZewn;
                                }
                                radDtpDataPowrotuZSerwisuZewn.ReadOnly = bDoOdczytu;


                                //Opis naprawy
                                radTxtOpisNaprawy.Text = Convert.ToString(dataReader["OpisNaprawy"]);
                                radTxtOpisNaprawy.IsReadOnly = bDoOdczytu;
                                
                                sXmlString = dataReader["ZakresWykonanychPrac"].ToString();
                                PomocneGridView.ZasilGVZXML(ref radGvZakresWykonanychPrac, sXmlString);
                                radGvZakresWykonanychPrac.ReadOnly = bDoOdczytu;

                                DateTime dDataZakonczeniaNaprawy;
                                if (DateTime.TryParse(dataReader["DataZakonczeniaNaprawy"].ToString(), out dDataZakonczeniaNaprawy))
                                {
                                    radDtpDataZakonczeniaNaprawy.Checked = true;
                                    radDtpDataZakonczeniaNaprawy.Value = dDataZakonczeniaNaprawy;
                                }
                                radDtpDataZakonczeniaNaprawy.ReadOnly = bDoOdczytu;

                                sXmlString = dataReader["Podzespoly"].ToString();
                                // Filling the parts grid can raise radGvPodzespoly_RowsChanged,
                                // which recomputes the materials cost from the rows. The stored
                                // cost is set next, after that recalculation, so it is the value
                                // that stays.
                                PomocneGridView.ZasilGVZXML(ref radGvPodzespoly, sXmlString);
                                radGvPodzespoly.ReadOnly = bDoOdczytu;
                           
                                // Amounts are read as double, and ZapiszDane converts them back to
                                // decimal. Each assignment here also fires Koszty_ValueChanged,
                                // which recomputes the total from the boxes.
                                radMebKosztMaterialow.Value = Convert.ToDouble(dataReader["KosztPodzespolow"]);
                                radMebKosztMaterialow.ReadOnly = bDoOdczytu;

                                sXmlString = dataReader["Uslugi"].ToString();
                                PomocneGridView.ZasilGVZXML(ref radGvRoboczogodziny, sXmlString);
                                radGvRoboczogodziny.ReadOnly = bDoOdczytu;
                                
                                radMebKosztUslug.Value = Convert.ToDouble(dataReader["KosztUslugi"]);
                                radMebKosztUslug.ReadOnly = bDoOdczytu;
                          
                                radMebKosztPrzesylki.Value = Convert.ToDouble(dataReader["KosztPrzesylki"]);
                                radMebKosztPrzesylki.ReadOnly = bDoOdczytu;
                                radMebKosztDojazdu.Value = Convert.ToDouble(dataReader["KosztDojazdu"]);
                                radMebKosztDojazdu.ReadOnly = bDoOdczytu;
                                radMebKosztInne.Value = Convert.ToDouble(dataReader["KosztInny"]);
                                radMebKosztInne.ReadOnly = bDoOdczytu;
                                radTxtInne.Text = Convert.ToString(dataReader["KosztInnyNazwa"]);
                                radTxtInne.IsReadOnly = bDoOdczytu;

                                // The stored total is set last, after the five cost boxes have
                                // each recomputed it. The saved figure is therefore what shows,
                                // even when it differs from their sum.
                                radMebLacznyKosztNaprawy.Value = Convert.ToDouble(dataReader["LacznyKosztNaprawy"]);
                                radMebLacznyKosztNaprawy.ReadOnly = bDoOdczytu;

                                DateTime dDataAkceptacjiKosztowNaprawy;
                                if (DateTime.TryParse(dataReader["DataAkceptacjiKosztowNaprawy"].ToString(), out dDataAkceptacjiKosztowNaprawy))
                                {
                                    radDtpDataAkceptacjiKosztowNaprawy.Checked = true;
                                    radDtpDataAkceptacjiKosztowNaprawy.Value = dDataAkceptacjiKosztowNaprawy;
                                }
                                radDtpDataAkceptacjiKosztowNaprawy.ReadOnly = bDoOdczytu;

                                radTxtAkceptujacyKoszty.Text = Convert.ToString(dataReader["AkceptujacyKoszty"]);
                                radTxtAkceptujacyKoszty.IsReadOnly = bDoOdczytu;

                                int id_formy_akceptacji = -1;
                                // Acceptance form, payment form and delivery method follow the
                                // same rule as the status: select by id first, and by name when
                                // the id is -1.
                                if (int.TryParse(dataReader["id_formy_akceptacji"].ToString(), out id_formy_akceptacji) && id_formy_akceptacji > -1)
                                {
                                    PomocneDropDownList.UstawWybrany(ref radDdlFormaAkceptacji, id_formy_akceptacji);
                                }
                                if (id_formy_akceptacji == -1)
                                {
                                    radDdlFormaAkceptacji.SelectedValue = Convert.ToString(dataReader["FormaAkceptacji"]);
                                }
                                radDdlFormaAkceptacji.ReadOnly = bDoOdczytu;

                                int id_formy_zaplaty = -1;
                                if (int.TryParse(dataReader["id_formy_zaplaty"].ToString(), out id_formy_zaplaty) && id_formy_zaplaty > -1)
                                {
                                    PomocneDropDownList.UstawWybrany(ref radDdlFormaZaplaty, id_formy_zaplaty);
                                }
                                if (id_formy_zaplaty == -1)
                                {
                                    radDdlFormaZaplaty.SelectedValue = Convert.ToString(dataReader["FormaZaplaty"]);
                                }
                                radDdlFormaZaplaty.ReadOnly = bDoOdczytu;

                                DateTime dDataWydania;
                                if (DateTime.TryParse(dataReader["DataWydania"].ToString(), out dDataWydania))
                                {
                                    radDtpDataWydania.Checked = true;
                                    radDtpDataWydania.Value = dDataWydania;
                                }
                                radDtpDataWydania.ReadOnly = bDoOdczytu;

                                radTxtOdbierajacy.Text = Convert.ToString(dataReader["Odbierajacy"]);
                                radTxtOdbierajacy.IsReadOnly = bDoOdczytu;

                                int id_sposobu_dostarczenia = -1;
                                if (int.TryParse(dataReader["id_sposobu_dostarczenia"].ToString(), out id_sposobu_dostarczenia) && id_sposobu_dostarczenia  > -1)
                                {
                                    PomocneDropDownList.UstawWybrany(ref radDdlSposobDostarczeniaProduktu, id_sposobu_dostarczenia);
                                }
                                if(id_sposobu_dostarczenia == -1)
                                {
                                    radDdlSposobDostarczeniaProduktu.SelectedValue = Convert.ToString(dataReader["SposobDostarczenia"]);
                                }
                                radDdlSposobDostarczeniaProduktu.ReadOnly = bDoOdczytu;

                                // The issued grid is not marked read-only here. UstawPrzyciski
                                // locks it by id_wydania instead, because a stored WZ fixes its
                                // rows.
                                sXmlString = dataReader["WydaneSkladniki"].ToString();
                                PomocneGridView.ZasilGVZXML(ref radGvWydaneSkladnikiZestawu, sXmlString);

                                // Checking compliance runs
                                // radCbZgodnoscZZestawem_ToggleStateChanged, and so
                                // UstawPrzyciski, before the document ids below are read. Load
                                // calls UstawPrzyciski again afterwards with the final values.
                                radCbZgodnoscZZestawem.Checked = Convert.ToBoolean(dataReader["CzyZgodnoscWydania"]);
                                radCbZgodnoscZZestawem.ReadOnly = bDoOdczytu;
                                radCbZgodaNaWyslaniePomimoNiezgodnosci.Checked = Convert.ToBoolean(dataReader["CzyZgodaNaWyslanieDlaNiezgodnosci"]);
                                radCbZgodaNaWyslaniePomimoNiezgodnosci.ReadOnly = bDoOdczytu;
                                radTxtPowodNiezgodnosci.Text = Convert.ToString(dataReader["PowodNiezgodnosci"]);
                                radTxtPowodNiezgodnosci.IsReadOnly = bDoOdczytu;                            
                            

                                // Unlike the ids above, these use Convert.ToInt32, so the
                                // procedure must return a number for each of them; NULL throws
                                // into the outer catch.
                                id_wydania = Convert.ToInt32(dataReader["id_wydania"]);
                                id_faktury_proforma = Convert.ToInt32(dataReader["id_faktury_proforma"]);
                                id_faktury = Convert.ToInt32(dataReader["id_faktury"]);
                            }

                        }

                    }
                }
                
                // These lines run after the reader is closed, and also when no row came back. They
                // align each section with its date check box, as UstawPrzyciski does.
                radGBDostarczoneSkladniki.Enabled = radDtpDataDostarczenia.Checked;
                radTxtDostarczyl.Enabled = radDtpDataDostarczenia.Checked;
                radBtnPrzyjecie.Enabled = radDtpDataDostarczenia.Checked;
                radLBDrukujPrzyjecie.Enabled = radDtpDataDostarczenia.Checked;
                radLBWyczyscPrzyjecie.Enabled = radDtpDataDostarczenia.Checked;

                radGBWydaneSkladniki.Enabled = radDtpDataWydania.Checked;
                radTxtOdbierajacy.Enabled = radDtpDataWydania.Checked;
                radDdlSposobDostarczeniaProduktu.Enabled = radDtpDataWydania.Checked;
                radLlKontrolaWydania.Enabled = radDtpDataWydania.Checked;
                radCbZgodnoscZZestawem.Enabled = radDtpDataWydania.Checked;
                radCbZgodaNaWyslaniePomimoNiezgodnosci.Enabled = radDtpDataWydania.Checked;
                radCbZgodaNaWyslaniePomimoNiezgodnosci.Visible = !radCbZgodnoscZZestawem.Checked;
                // Here the WZ button only follows the issue date. The compliance and consent
                // conditions are added when Load calls UstawPrzyciski.
                radBtnWydanie.Enabled = radDtpDataWydania.Checked;
                radLlDrukujWydanieZSerwisu.Enabled = radDtpDataWydania.Checked;

                radTxtAkceptujacyKoszty.Enabled = radDtpDataAkceptacjiKosztowNaprawy.Checked;
                radDdlFormaAkceptacji.Enabled = radDtpDataAkceptacjiKosztowNaprawy.Checked;
                radDdlFormaZaplaty.Enabled = radDtpDataAkceptacjiKosztowNaprawy.Checked;
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "UstawKontrolki",
                                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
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

        /// <summary>
        /// Sets the defaults for a new order, each taken from a user setting. Without
        /// Nowe_DataDzisiejsza the receipt date keeps the picker's initial value. Ticking
        /// inspection or external repair raises their toggle handlers, and UstawPrzyciski, which
        /// Load calls next, also syncs the group visibility.
        /// </summary>
        private void UstawNowe()
        {
            if (i_Serwis.Properties.Settings.Default.Nowe_DataDzisiejsza)
            {
                radDtDataPrzyjecia.Value = DateTime.Today;
            }
            
            if (i_Serwis.Properties.Settings.Default.Nowe_PrzyjmujacyZalogowwny)
            {
                // The logged-in operator's name comes from whichever InsERT object the form was
                // built with.
                radTxtPrzyjmujacy.Text = oNavireo != null ? oNavireo.OperatorNazwa : oSubiekt.OperatorNazwa;
            }

            // One setting drives both radio buttons, so exactly one priority is checked.
            radRbPriorytetNormalny.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_PriortetNormalny;
            radRbPriorytetWysoki.IsChecked = !i_Serwis.Properties.Settings.Default.Nowe_PriortetNormalny;

            radCbGwarancyjna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaGwarancyjna;
            radCbPogwarancyjna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaPogwarancyjna;
            radCbPrzeglad.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaPrzeglad;
            
            radCbNaprawaWlasna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_NaprawaWlasna;
            radCbNaprawaZewnetrzna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_NaprawaZewnetrzna;

        }

        /// <summary>
        /// Sends every field to the stored procedure and returns true when the call ran without an
        /// exception. Optional dates and the three drop-down texts are added only when set, so for
        /// those parameters the procedure falls back to its own defaults. Grids are sent as XML. On
        /// error a message box is shown and false is returned; Baza is released in finally.
        /// </summary>
        private bool ZapiszDane()
        {
            bool bPowodzenie = false;
            Baza oBaza = null;
            try
            {
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Connection = connection;
                        command.CommandText = "__ZapiszZlecenieSerwisowe";

                        SqlParameter inputId_zlecenia_serwisowego = new SqlParameter("id_zlecenia_serwisowego", System.Data.SqlDbType.Int, 4);
                        // InputOutput: the current id goes in (-1 for a new order), and the id the
                        // procedure assigns comes back and is read after execution.
                        inputId_zlecenia_serwisowego.Direction = System.Data.ParameterDirection.InputOutput;
                        inputId_zlecenia_serwisowego.Value = id_zlecenia_serwisowego;
                        command.Parameters.Add(inputId_zlecenia_serwisowego);

                        //Przyjęcie
                        command.Parameters.AddWithValue("@DataPrzyjecia", radDtDataPrzyjecia.Value);
                        command.Parameters.AddWithValue("@Przyjmujacy", radTxtPrzyjmujacy.Text);
                        // Status is sent both as an id (-1 when nothing is selected) and as
                        // display text. UstawKontrolki uses the text only when the id is -1.
                        command.Parameters.AddWithValue("@id_status", radDdlStatus.SelectedValue != null ? Convert.ToInt32(radDdlStatus.SelectedValue) : -1);
                        command.Parameters.AddWithValue("@Status", radDdlStatus.SelectedItem != null ? radDdlStatus.SelectedItem.Text : "");
                        // 1 means high and 0 means normal; UstawKontrolki maps 1 back to high.
                        command.Parameters.AddWithValue("@Priorytet", radRbPriorytetWysoki.IsChecked ? 1:0);
                        // The ids are whatever the Leave handlers or contractor links last stored,
                        // sent alongside the visible text.
                        command.Parameters.AddWithValue("@id_produktu", id_produktu);
                        command.Parameters.AddWithValue("@Produkt", radACTProdukt.Text);
                        command.Parameters.AddWithValue("@NumerSeryjny", radTxtNumerSeryjny.Text);
                        command.Parameters.AddWithValue("@id_klienta", id_klienta);
                        command.Parameters.AddWithValue("@Klient", radACTKlient.Text);
                        command.Parameters.AddWithValue("@OsobaDoKontaktu", radTxtZlecajacy.Text);
                        command.Parameters.AddWithValue("@Kontakt", radTxtKontakt.Text);
                        // An unchecked date sends no parameter at all rather than the MinValue
                        // that radData_ToggleStateChanged leaves in the picker.
                        if (radDtpDataDostarczenia.Checked)
                        {
                            command.Parameters.AddWithValue("@DataDostarczenia", radDtpDataDostarczenia.Value);
                        }
                        command.Parameters.AddWithValue("@Dostarczyl", radTxtDostarczyl.Text);
                        
                        // Each grid becomes XML with a Rows root and one Row element per line, the
                        // same form that UstawKontrolki passes back to ZasilGVZXML.
                        command.Parameters.AddWithValue("@DostarczoneSkladniki", PomocneGridView.DajXMLDlaGV(ref radGvDostarczoneSkladniki, "Rows", "Row"));
                        command.Parameters.AddWithValue("@OpisUsterki", radTxtOpisUsterki.Text);
                        command.Parameters.AddWithValue("@id_przyjecia", id_przyjecia);

                        //Rodzaj naprawy
                        command.Parameters.AddWithValue("@CzyNaprawaGwarancyjna", radCbGwarancyjna.Checked);
                        command.Parameters.AddWithValue("@CzyNaprawaPogwarancyjna", radCbPogwarancyjna.Checked);
                        command.Parameters.AddWithValue("@CzyPrzeglad", radCbPrzeglad.Checked);
                        if (radDtpNastepnyPrzeglad.Checked)
                        {
                            command.Parameters.AddWithValue("@NastepnyPrzeglad", radDtpNastepnyPrzeglad.Value);
                        }
                        command.Parameters.AddWithValue("@CzyOstatniPrzeglad", radCbOstatniPrzeglad.Checked);
                        command.Parameters.AddWithValue("@Serwisant", radTxtSerwisant.Text);
                        command.Parameters.AddWithValue("@StwierdzoneUsterki", PomocneGridView.DajXMLDlaGV(ref radGvStwierdzoneUsterki, "Rows", "Row"));
                        command.Parameters.AddWithValue("@id_ekspertyzy", id_ekspertyzy);

                        //Serwis zewnetrzny
                        command.Parameters.AddWithValue("@CzyNaprawaWlasna", radCbNaprawaWlasna.Checked);
                        command.Parameters.AddWithValue("@CzyNaprawaZewnetrzna", radCbNaprawaZewnetrzna.Checked);
                        if (radDtpDataWyslaniaDoSerwisuZewn.Checked)
                        {
                            command.Parameters.AddWithValue("@DataWyslaniaDoSerwisuZewnetrznego", radDtpDataWyslaniaDoSerwisuZewn.Value);
                        }
                        command.Parameters.AddWithValue("@NumerSerwisuZewnetrznego",radTxtNumerSerwisowyProducenta.Text);
                        if (radDtpDataPowrotuZSerwisuZewn.Checked)
                        {
                            command.Parameters.AddWithValue("@DataPowrotuZSerwisuZewnetrznego", radDtpDataPowrotuZSerwisuZewn.Value);
                        }

                        //Opis naprawy
                        command.Parameters.AddWithValue("@OpisNaprawy", radTxtOpisNaprawy.Text);
                        command.Parameters.AddWithValue("@ZakresWykonanychPrac", PomocneGridView.DajXMLDlaGV(ref radGvZakresWykonanychPrac, "Rows", "Row"));
                        if (radDtpDataZakonczeniaNaprawy.Checked)
                        {
                            command.Parameters.AddWithValue("@DataZakonczeniaNaprawy", radDtpDataZakonczeniaNaprawy.Value);
                        }
                        command.Parameters.AddWithValue("@Podzespoly", PomocneGridView.DajXMLDlaGV(ref radGvPodzespoly, "Rows", "Row"));
                        // Masked box values are converted to decimal. InitializeComponent set the
                        // boxes to 0, so an untouched box sends 0.
                        command.Parameters.AddWithValue("@KosztPodzespolow", Convert.ToDecimal(radMebKosztMaterialow.Value));
                        command.Parameters.AddWithValue("@Uslugi", PomocneGridView.DajXMLDlaGV(ref radGvRoboczogodziny, "Rows", "Row"));
                        command.Parameters.AddWithValue("@KosztUslugi", Convert.ToDecimal(radMebKosztUslug.Value));
                        command.Parameters.AddWithValue("@KosztPrzesylki", Convert.ToDecimal(radMebKosztPrzesylki.Value));
                        command.Parameters.AddWithValue("@KosztDojazdu", Convert.ToDecimal(radMebKosztDojazdu.Value));
                        command.Parameters.AddWithValue("@KosztInny", Convert.ToDecimal(radMebKosztInne.Value));
                        command.Parameters.AddWithValue("@KosztInnyNazwa", radTxtInne.Text);
                        command.Parameters.AddWithValue("@LacznyKosztNaprawy", Convert.ToDecimal(radMebLacznyKosztNaprawy.Value));
                        if (radDtpDataAkceptacjiKosztowNaprawy.Checked)
                        {
                            command.Parameters.AddWithValue("@DataAkceptacjiKosztowNaprawy", radDtpDataAkceptacjiKosztowNaprawy.Value);
                        }
                        command.Parameters.AddWithValue("@AkceptujacyKoszty", radTxtAkceptujacyKoszty.Text);
                        // Only the display text is sent for these forms. On reload they are
                        // selected by the id column or, when it holds -1, by this text.
                        if (radDdlFormaAkceptacji.SelectedIndex > -1)
                        {
                            command.Parameters.AddWithValue("@FormaAkceptacji", radDdlFormaAkceptacji.SelectedItem.Text);
                        }
                        if (radDdlFormaZaplaty.SelectedIndex > -1)
                        {
                            command.Parameters.AddWithValue("@FormaZaplaty", radDdlFormaZaplaty.SelectedItem.Text);
                        }
                        if (radDtpDataWydania.Checked)
                        {
                            command.Parameters.AddWithValue("@DataWydania", radDtpDataWydania.Value);
                        }
                        command.Parameters.AddWithValue("@Odbierajacy", radTxtOdbierajacy.Text);
                        if (radDdlSposobDostarczeniaProduktu.SelectedIndex > -1)
                        {
                            command.Parameters.AddWithValue("@SposobDostarczenia", radDdlSposobDostarczeniaProduktu.SelectedItem.Text);
                        }
                        command.Parameters.AddWithValue("@WydaneSkladniki",PomocneGridView.DajXMLDlaGV(ref radGvWydaneSkladnikiZestawu, "Rows", "Row"));
                        command.Parameters.AddWithValue("@CzyZgodnoscWydania", radCbZgodnoscZZestawem.Checked);
                        command.Parameters.AddWithValue("@CzyZgodaNaWyslanieDlaNiezgodnosci", radCbZgodaNaWyslaniePomimoNiezgodnosci.Checked);
                        command.Parameters.AddWithValue("@PowodNiezgodnosci", radTxtPowodNiezgodnosci.Text);
                        command.Parameters.AddWithValue("@id_wydania", id_wydania);
                        // The flag is true for any pro forma id above -1; it is derived here
                        // rather than stored separately.
                        command.Parameters.AddWithValue("@CzyFakturaProForma", id_faktury_proforma > -1);
                        command.Parameters.AddWithValue("@id_faktury_proforma", id_faktury_proforma);
                        command.Parameters.AddWithValue("@id_faktury", id_faktury);
                        // The issuing operator's id comes from the active InsERT object.
                        command.Parameters.AddWithValue("@id_wystawiajacego", oNavireo != null ? oNavireo.OperatorId : oSubiekt.OperatorId);

                        // The output id is read only when the procedure reports affected rows;
                        // otherwise id_zlecenia_serwisowego keeps its previous value.
                        if(command.ExecuteNonQuery()>0)
                        {
                            id_zlecenia_serwisowego = Convert.ToInt32(inputId_zlecenia_serwisowego.Value);
                        }
                               
                        // Success means no exception was thrown, even when no rows were reported.
                        bPowodzenie = true;
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "ZapiszDane",
                                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oBaza != null)
                {
                    Marshal.ReleaseComObject(oBaza);
                    oBaza = null;
                }
            }
            return bPowodzenie;
        }

        /// <summary>
        /// Creates a contractor in a modal InsERT window. If the user saves it, the new id becomes
        /// id_klienta, the autocomplete lists reload and the name is inserted as a token. If the
        /// user does not save it and a client was already set, that client is cleared. Permission
        /// checking on oNavireo is off during the call and restored in finally.
        /// </summary>
        private void radLlDodajKontrahenta_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            KontrahenciManager oKontrahenciManager = null;
            Kontrahent oKontrahent = null;
            Baza oBaza = null;
            try
            {
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    if (oNavireo != null)
                    {
                        // Only oNavireo has its KontrolaUprawnien switched here; finally sets it
                        // back to true even after an exception.
                        oNavireo.KontrolaUprawnien = false;
                    }
                    oKontrahenciManager = oNavireo != null ? oNavireo.KontrahenciManager : oSubiekt.KontrahenciManager;
                    oKontrahent = oKontrahenciManager.DodajKontrahenta();
                    
                    // Wyswietl blocks this thread until the window closes, so the code that brings
                    // the window forward runs on a separate thread started just before it.
                    // sOkienko must match the window's exact title.
                    sOkienko = "Kontrahent - Firma";
                    Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                    watekOkienka.Start();
                    oKontrahent.Wyswietl(false);
                                        
                    // An unsaved contractor has a DBNull identifier, which is checked before
                    // conversion.
                    if (oKontrahent.Identyfikator != System.DBNull.Value && Convert.ToInt32(oKontrahent.Identyfikator) > 0)
                    {
                        id_klienta = Convert.ToInt32(oKontrahent.Identyfikator);
                        // The lists are loaded again, so the new client's token has its id on Leave.
                        ZasilAutoCompleate();
                        radACTKlient.Insert(oKontrahent.Nazwa.ToString() + ";");
                    }
                    else if (id_klienta > 0)
                    {
                        // Cancelling while a client is set clears both the id and the box text.
                        id_klienta = -1;
                        radACTKlient.Text = "";
                    }
                    // The contractor is closed before the finally block releases the COM
                    // reference.
                    oKontrahent.Zamknij();
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DodajKontrahenta",
                                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {              
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
              
                if (oKontrahent != null)
                {
                    Marshal.ReleaseComObject(oKontrahent);
                    oKontrahent = null;
                }
                if (oKontrahenciManager != null)
                {
                    Marshal.ReleaseComObject(oKontrahenciManager);
                    oKontrahenciManager = null;
                }
                if (oBaza != null)
                {
                    Marshal.ReleaseComObject(oBaza);
                    oBaza = null;
                }
            }
        }

        /// <summary>
        /// Shows the chosen client read-only when id_klienta is above 0; otherwise it does nothing.
        /// The helper's window title depends on whether the record is a person or a company,
        /// because the code expects a different caption for each.
        /// </summary>
        private void radLlPokazKontrahenta_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            KontrahenciManager oKontrahenciManager = null;
            Kontrahent oKontrahent = null;
            Baza oBaza = null;
            try
            {
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {

                    if (oNavireo != null)
                    {
                        oNavireo.KontrolaUprawnien = false;
                    }
                    oKontrahenciManager = oNavireo != null ? oNavireo.KontrahenciManager : oSubiekt.KontrahenciManager;
                    if (id_klienta > 0)
                    {
                        oKontrahent = (Kontrahent)oKontrahenciManager.WczytajKontrahenta(id_klienta);
                        sOkienko = oKontrahent.Osoba ? "Kontrahent - Osoba":"Kontrahent - Firma";
                        Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                        watekOkienka.Start();
                        oKontrahent.Wyswietl(true);
                        oKontrahent.Zamknij();
                    }
                                        
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "PolazKontrahenta",
                                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oKontrahent != null)
                {
                    Marshal.ReleaseComObject(oKontrahent);
                    oKontrahent = null;
                }
                if (oKontrahenciManager != null)
                {
                    Marshal.ReleaseComObject(oKontrahenciManager);
                    oKontrahenciManager = null;
                }
                if (oBaza != null)
                {
                    Marshal.ReleaseComObject(oBaza);
                    oBaza = null;
                }
            }            
        }

        /// <summary>
        /// Opens the contractor list with all kinds shown and single selection. For each selected
        /// id it stores the id as id_klienta and inserts the name as a token. Each loaded
        /// contractor is released inside the loop, and the iterator gets FinalReleaseComObject in
        /// finally.
        /// </summary>
        private void radLlSzukajKontrahenta_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            KontrahenciLista oKontrahenciLista = null;
            KontrahenciManager oKontrahenciManager = null;
            Kontrahent oKontrahent = null;
            Baza oBaza = null;
            Iterator oIterator = null;
            try
            {
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    if (oNavireo != null)
                    {
                        oNavireo.KontrolaUprawnien = false;
                    }
                    oKontrahenciManager = oNavireo != null ? oNavireo.KontrahenciManager : oSubiekt.KontrahenciManager;
                    oKontrahenciLista = oKontrahenciManager.Wybierz();
                    oKontrahenciLista.FiltrRodzaj = FiltrKontrahentRodzajEnum.gtaFiltrKontrahentRodzajWszyscy;
                    oKontrahenciLista.MultiSelekcja = false;
                    sOkienko = "Lista kontrahentów";
                    Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                    watekOkienka.Start();
                    oKontrahenciLista.Wyswietl();
                    oIterator = oKontrahenciLista.ZaznaczoneId();
                    // ZaznaczoneId yields the selected ids. An empty selection runs no iteration,
                    // leaving id_klienta and the box unchanged.
                    foreach (int id in oIterator)
                    {
                        oKontrahent = (Kontrahent)oKontrahenciManager.WczytajKontrahenta(id);
                        id_klienta = id;
                        radACTKlient.Insert(oKontrahent.Nazwa.ToString()+";");

                        if (oKontrahent != null)
                        {
                            Marshal.ReleaseComObject(oKontrahent);
                            oKontrahent = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "SzukajKontrahenta",
                                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {

                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oKontrahenciLista != null)
                {
                    Marshal.ReleaseComObject(oKontrahenciLista);
                    oKontrahenciLista = null;
                }
                if (oKontrahent != null)
                {
                    Marshal.ReleaseComObject(oKontrahent);
                    oKontrahent = null;
                }
                if (oKontrahenciManager != null)
                {
                    Marshal.ReleaseComObject(oKontrahenciManager);
                    oKontrahenciManager = null;
                }
                if(oIterator != null)
                {
                    Marshal.FinalReleaseComObject(oIterator);
                    oIterator = null;
                }
            }            
        }
        
        /// <summary>
        /// Validation runs first and short-circuits, so nothing is written when CzyDanePoprawne
        /// fails. After a save the form either closes with OK or shows a confirmation, depending on
        /// CzyZamykacZleceniePoZapisie.
        /// </summary>
        private void radBtnZapisz_Click(object sender, EventArgs e)
        {
            if(CzyDanePoprawne() && ZapiszDane())
            {
                if (i_Serwis.Properties.Settings.Default.CzyZamykacZleceniePoZapisie)
                {
                    this.Close();
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    RadMessageBox.Show("Zapisano dane zlecenia", "Zapis", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
            }
        }

        /// <summary>
        /// Collects one line per failed rule, shows them together, and returns true only when none
        /// failed. Example: an empty product box and two client tokens give two lines, '- nie
        /// wybrano produktu;' and '- wybrano wiecej niż jednego klienta;', and the save stops.
        /// </summary>
        private bool CzyDanePoprawne()
        {
            StringBuilder sb = new StringBuilder();

            // DateTime.MinValue counts as no date; it is the value that radData_ToggleStateChanged
            // writes into unchecked pickers.
            if (radDtDataPrzyjecia.Value == DateTime.MinValue)
            {
                sb.AppendLine("- nie ustawiono daty przyjęcia;");
            }

            if (radDdlStatus.SelectedIndex == -1)
            {
                sb.AppendLine("- nie ustawiono statusu;");
            }

            if (radACTProdukt.Text.Length == 0)
            {
                sb.AppendLine("- nie wybrano produktu;");
            }

            // Items holds the tokens, so two names separated by ';' count as two products even
            // though the text is not empty.
            if(radACTProdukt.Items.Count > 1)
            {
                sb.AppendLine("- wybrano wiecej niż jeden produkt;");
            }

            if (radACTKlient.Text.Length == 0)
            {
                sb.AppendLine("- nie wybrano klienta;");
            }

            if (radACTKlient.Items.Count > 1)
            {
                sb.AppendLine("- wybrano wiecej niż jednego klienta;");
            }

            if (sb.Length > 0)
            {
                RadMessageBox.Show(sb.ToString(), "Popraw błędy", MessageBoxButtons.OK, RadMessageIcon.Error);
            }

            return sb.Length == 0;
        }

        /// <summary>
        /// Only a warning on each text change; it removes nothing. CzyDanePoprawne and the receipt
        /// and issue buttons refuse to proceed with more than one product.
        /// </summary>
        private void radACTProdukt_TextChanged(object sender, EventArgs e)
        {
            if (radACTProdukt.Items.Count > 1)
            {
                RadMessageBox.Show("Możesz wybrać tylko jeden produkt. \nUsuń nieprawidłowy produkt.", "Uwaga", MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }

        /// <summary>
        /// The same warning for the client box; only CzyDanePoprawne enforces a single client.
        /// </summary>
        private void radACTKlient_TextChanged(object sender, EventArgs e)
        {
            if(radACTKlient.Items.Count > 1)
            {
                RadMessageBox.Show("Możesz wybrać tylko jednego klienta.\nUsuń nieprawidłowego klienta.", "Uwaga", MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }

        /// <summary>
        /// Takes the product id from the first token when focus leaves the box, or -1 when there
        /// are no tokens. Convert.ToInt32 turns a null token value into 0, which every consumer
        /// treats as no product.
        /// </summary>
        private void radACTProdukt_Leave(object sender, EventArgs e)
        {
            if (radACTProdukt.Items.Count > 0)
            {
                id_produktu = Convert.ToInt32(radACTProdukt.Items[0].Value);
            }
            else
            {
                id_produktu = -1;
            }
        }

        private void radACTKlient_Leave(object sender, EventArgs e)
        {
            if (radACTKlient.Items.Count > 0)
            {
                id_klienta = Convert.ToInt32(radACTKlient.Items[0].Value);
            }
            else
            {
                id_klienta = -1;
            }
        }

        /// <summary>
        /// Shared by the seven optional date pickers. Checking an empty picker fills in today's
        /// date, while checking a picker that already shows text keeps that date. Unchecking writes
        /// DateTime.MinValue, the value CzyDanePoprawne treats as no date.
        /// </summary>
        private void radData_ToggleStateChanged(object sender,  StateChangedEventArgs args)
        {
            RadDateTimePicker radDataSender = (RadDateTimePicker)sender;

            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                if (radDataSender.Text.Length == 0)
                {
                    radDataSender.Value = DateTime.Today;
                }
            }
            else
            {
                radDataSender.Value = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Opens the order's receipt (PZ), building it first when none exists and the form is
        /// editable. A new PZ gets the client as recipient, the deliverer's name, one position for
        /// the product and, on request, one per delivered component. If the user saves it, its id
        /// and number are stored and the order is saved again. Permission checking is restored and
        /// the COM objects are released in finally.
        /// </summary>
        private void radBtnPrzyjecie_Click(object sender, EventArgs e)
        {
            
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            InsERT.SuPozycja oPozycja = null;
            InsERT.SuPozycje oPozycje = null;
            try
            {
                // Exactly one product token is required before any document work starts.
                if (radACTProdukt.Text.Length == 0)
                {
                    RadMessageBox.Show("Nie wporwadzono produktu. \nNie można wystawić dokumentu przyjęcia!", "Błąd produktu", 
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else if (radACTProdukt.Items.Count > 1)
                {
                    RadMessageBox.Show("Wybrano wiecej niż jeden produkt. \nNie można wystawić dokumentu przyjęcia!", "Błąd produktu",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {

                    if (oNavireo != null)
                    {
                        oNavireo.KontrolaUprawnien = false;
                    }
                    oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                    // An existing receipt is only reopened; its positions are not rebuilt here.
                    // radLBWyczyscPrzyjecie_LinkClicked does that.
                    if (id_przyjecia > 0)
                    {
                        //Zbuduj odwołanie do dokumentu
                        oDok = oSuDokumentyManager.WczytajDokument(id_przyjecia);
                    }
                    else if (!bDoOdczytu)
                    {
                        //Zbuduj dokument
                        oDok = oSuDokumentyManager.DodajPZ();
                        if (id_klienta > 0)
                        {
                            oDok.OdbiorcaId = id_klienta;
                        }
                        oDok.Tytul = "Przyjęcie do serwisu";
                        
                        // The deliverer's name goes into the Wystawil field only when one was
                        // entered.
                        if (radTxtDostarczyl.Text.Length > 0)
                        {
                            oDok.Wystawil = radTxtDostarczyl.Text;
                        }
                        oPozycje = oDok.Pozycje;
                        // A catalog product is added by id. If InsERT refuses it with a message
                        // containing 'Towar jest zablokowany' and
                        // CzyTowaryNieaktywneJakoUslJednorazowa is on, a one-off service named
                        // after the product text takes its place. Any other error leaves through
                        // the outer catch. Without an id, the one-off service is used directly.
                        if (id_produktu > 0)
                        {
                            try
                            {
                                oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_produktu);
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                                {
                                    oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                    oPozycja.UslJednNazwa = radACTProdukt.Text;
                                }
                                else
                                {
                                    throw ex;
                                }
                            }                            
                        }
                        else
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                            oPozycja.UslJednNazwa = radACTProdukt.Text;
                        }
                        // The serial number is stored as the position's delivery code.
                        // radBtnWydanie_Click later matches WZ rows against delivery codes.
                        if(radTxtNumerSeryjny.Text.Length > 0)
                        {
                            oPozycja.KodDostawy = radTxtNumerSeryjny.Text;
                        }
                        // Components are added only when the grid has rows and the user agrees.
                        if (radGvDostarczoneSkladniki.RowCount > 0)
                        {
                            if (RadMessageBox.Show("Czy chcesz pobrać akcesoria-składniki do dokumentu przyjęcia?", "Pobranie składników", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                            {
                                PobierzSkladniki(ref oPozycje);
                            }
                        }
                    }
                    
                    if (oDok != null)
                    {
                        sOkienko = "Przyjęcie zewnętrzne";
                        Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                        watekOkienka.Start();
                        oDok.Wyswietl(bDoOdczytu);
                        // Closing the window without saving leaves a DBNull identifier, so nothing
                        // is stored.
                        if (oDok.Identyfikator != System.DBNull.Value)
                        {
                            id_przyjecia = Convert.ToInt32(oDok.Identyfikator);
                            // The order number becomes the part of the document number after its
                            // first space. Example: 'PZ 7/A' has its space at index 2, so
                            // Substring(3) gives '7/A'. With no space, IndexOf returns -1 and the
                            // whole number is kept.
                            sNrZleceniaSerwisowego = oDok.NumerPelny.ToString().Substring(oDok.NumerPelny.ToString().IndexOf(" ") + 1);

                            // ZapiszDane stores the new id with the order; the print and clear
                            // links are refreshed only when it succeeds.
                            if (ZapiszDane())
                            {
                                UstawPrzyciski();
                            }

                        }
                        
                        
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Przyjecie()");
            }
            finally
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oDok != null)
                {
                    oDok.Zamknij();

                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
               
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }

                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
                if (oPozycje != null)
                {
                    Marshal.ReleaseComObject(oPozycje);
                    oPozycje = null;
                }
            }
        }

        /// <summary>
        /// Adds one position per delivered-components row to the given collection. It uses the
        /// catalog item when id_tw is above 0, otherwise a one-off service named by the Skladnik
        /// cell, and copies serial number, remarks and quantity. Any error is rethrown as a new
        /// exception carrying the message and trace, so the caller's catch shows it.
        /// </summary>
        private void PobierzSkladniki(ref InsERT.SuPozycje oPozycje)
        {
            InsERT.SuPozycja oPozycja = null;
            try
            {
                //iterujemy po gridView
                for (int j = 0; j < radGvDostarczoneSkladniki.RowCount; j++)
                {
                    int id_tw = -1;
                    // Convert.ToInt32 turns an empty id_tw cell (null) into 0, which leads to the
                    // one-off service branch.
                    id_tw = Convert.ToInt32(radGvDostarczoneSkladniki.Rows[j].Cells["id_tw"].Value);
                    if (id_tw > 0)
                    {
                        try
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                            {
                                oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                oPozycja.UslJednNazwa = radGvDostarczoneSkladniki.Rows[j].Cells["Skladnik"].Value;
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                        oPozycja.UslJednNazwa = radGvDostarczoneSkladniki.Rows[j].Cells["Skladnik"].Value;
                    }

                    // SN and Uwagi are copied only when the cell is not null.
                    if (radGvDostarczoneSkladniki.Rows[j].Cells["SN"].Value != null)
                    {
                        oPozycja.KodDostawy = Convert.ToString(radGvDostarczoneSkladniki.Rows[j].Cells["SN"].Value);
                    }
                    if (radGvDostarczoneSkladniki.Rows[j].Cells["Uwagi"].Value != null)
                    {
                        oPozycja.Opis = Convert.ToString(radGvDostarczoneSkladniki.Rows[j].Cells["Uwagi"].Value);
                    }
                    // A null quantity converts to 0.
                    decimal decIlosc = Convert.ToDecimal(radGvDostarczoneSkladniki.Rows[j].Cells["Ilosc"].Value);
                    oPozycja.IloscJm = decIlosc;

                    // Each position is released at the end of its row, so the finally block only
                    // meets a position left behind by an exception.
                    if (oPozycja != null)
                    {
                        Marshal.ReleaseComObject(oPozycja);
                        oPozycja = null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
            }
        }

        /// <summary>
        /// Prints the receipt only when it exists and Wydruki_Przyjecie_Wlasne is set; otherwise
        /// the click does nothing. With a copy count and template above 0 it prints directly with
        /// those settings, on the configured printer or on the system default when none is named.
        /// Otherwise it opens the print dialog, which the helper thread brings to the front.
        /// </summary>
        private void radLBDrukujPrzyjecie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_przyjecia > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_przyjecia);


                    if (i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wlasne)
                    {
                        if (i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_IleSztuk > 0 && i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wzorzec > 0)
                        {
                            InsERT.UstawieniaWydruku settingsWydruk = new InsERT.UstawieniaWydruku();
                            settingsWydruk.WzorzecWydruku = i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wzorzec;
                            settingsWydruk.IloscKopii = i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_IleSztuk;
                            // An empty printer name selects the system default printer.
                            if (i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Drukarka.Length > 0)
                            {
                                settingsWydruk.Drukarka = i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Drukarka;
                            }
                            else
                            {
                                settingsWydruk.DrukarkaDomyslSysOp = true;
                            }

                            oDok.DrukujWgUstawien(settingsWydruk);
                        }
                        else
                        {
                            sOkienko = "Drukuj";
                            Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                            watekOkienka.Start();
                            oDok.Drukuj(true);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DrukujPrzyjecie()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
            }

        }

        /// <summary>
        /// Rebuilds the existing receipt. Every position is deleted; then, if the user agrees, the
        /// product and all delivered components are added again without a second question. The
        /// document is then shown so the user can save it, and its identifier is read back into
        /// id_przyjecia.
        /// </summary>
        private void radLBWyczyscPrzyjecie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            InsERT.SuPozycja oPozycja = null;
            InsERT.SuPozycje oPozycje = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_przyjecia > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_przyjecia);
                    oPozycje = oDok.Pozycje;
                    foreach(InsERT.SuPozycja oPoz in oPozycje)
                    {
                        oPoz.Usun();
                    }
                    // One answer covers both the product and the components; answering No leaves
                    // the receipt empty.
                    if (RadMessageBox.Show("Czy chcesz ponownie dodać produkt i pobrać akcesoria-składniki?", "Pobranie", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                    {
                        
                        if (id_produktu > 0)
                        {
                            try
                            {
                                oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_produktu);
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                                {
                                    oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                    oPozycja.UslJednNazwa = radACTProdukt.Text;
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                        }
                        else
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                            oPozycja.UslJednNazwa = radACTProdukt.Text;
                        }
                        if (radTxtNumerSeryjny.Text.Length > 0)
                        {
                            oPozycja.KodDostawy = radTxtNumerSeryjny.Text;
                        }
                        if (radGvDostarczoneSkladniki.RowCount > 0)
                        {
                            PobierzSkladniki(ref oPozycje);
                        }
                    }
                }
                sOkienko = "Przyjęcie zewnętrzne";
                Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                watekOkienka.Start();
                // The document is shown whether or not positions were added again.
                oDok.Wyswietl(bDoOdczytu);
                if (oDok.Identyfikator != System.DBNull.Value)
                {
                    id_przyjecia = Convert.ToInt32(oDok.Identyfikator);

                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "WyczyscPrzyjecie()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
                if (oPozycje != null)
                {
                    Marshal.ReleaseComObject(oPozycje);
                    oPozycje = null;
                }
            }
        }

        /// <summary>
        /// Opens the expertise (ZK) document, building it when none exists and the form is
        /// editable. A new one gets the client, the order number as subtitle, and one one-off
        /// service per detected-defect row, named by its Usterka cell. Once it is saved, its id is
        /// stored with the order and the buttons refresh.
        /// </summary>
        private void radBtnEkspertyza_Click(object sender, EventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            InsERT.SuPozycja oPozycja = null;
            InsERT.SuPozycje oPozycje = null;

            try
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = false;
                }
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_ekspertyzy > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_ekspertyzy);
                }
                else if (!bDoOdczytu)
                {
                    //Zbuduj dokument
                    oDok = oSuDokumentyManager.DodajZK();
                    // The client is set only when known. ZK uses KontrahentId, whereas the receipt
                    // and issue documents use OdbiorcaId.
                    if (id_klienta > 0)
                    {
                        oDok.KontrahentId = id_klienta;
                    }
                    oDok.Tytul = "Ekspertyza";
                    oDok.Podtytul = sNrZleceniaSerwisowego;

                    oPozycje = oDok.Pozycje;
                    
                    // Each defect row becomes one one-off service, and the position is released at
                    // the end of each pass.
                    for (int i = 0; i < radGvStwierdzoneUsterki.RowCount; i++)
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                        oPozycja.UslJednNazwa = radGvStwierdzoneUsterki.Rows[i].Cells["Usterka"].Value;
                        if (oPozycja != null)
                        {
                            Marshal.ReleaseComObject(oPozycja);
                            oPozycja = null;
                        }
                    }
                }

                if (oDok != null)
                {
                    // The helper looks for the window by this exact caption.
                    sOkienko = "Zamówienie od klienta";
                    Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                    watekOkienka.Start();
                    oDok.Wyswietl(bDoOdczytu);
                    if (oDok.Identyfikator != System.DBNull.Value)
                    {
                        id_ekspertyzy = Convert.ToInt32(oDok.Identyfikator);
                        if (ZapiszDane())
                        {
                            UstawPrzyciski();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Ekspertyza()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }

                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }

                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
                if (oPozycje != null)
                {
                    Marshal.ReleaseComObject(oPozycje);
                    oPozycje = null;
                }
            }
        }

        /// <summary>
        /// Prints the expertise under the Wydruki_Ekspertyza settings, with the same rules as the
        /// receipt print: nothing happens without a document or with the custom-print flag off; a
        /// copy count and template above 0 print directly; otherwise the print dialog opens.
        /// </summary>
        private void radLlDrukujEkspertyze_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_ekspertyzy > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_ekspertyzy);

                    if (i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wlasne)
                    {
                        if (i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_IleSztuk > 0 && i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wzorzec > 0)
                        {
                            InsERT.UstawieniaWydruku settingsWydruk = new InsERT.UstawieniaWydruku();
                            settingsWydruk.WzorzecWydruku = i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wzorzec;
                            settingsWydruk.IloscKopii = i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_IleSztuk;
                            if (i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Drukarka.Length > 0)
                            {
                                settingsWydruk.Drukarka = i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Drukarka;
                            }
                            else
                            {
                                settingsWydruk.DrukarkaDomyslSysOp = true;
                            }

                            oDok.DrukujWgUstawien(settingsWydruk);
                        }
                        else
                        {
                            sOkienko = "Drukuj";
                            Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                            watekOkienka.Start();
                            oDok.Drukuj(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DrukujEkspertyze()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
            }
        }

        /// <summary>
        /// Shows the inspection group only while the inspection box is ticked.
        /// </summary>
        private void radCbPrzeglad_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            radGBPrzeglad.Visible = radCbPrzeglad.Checked;
        }

        /// <summary>
        /// Shows the external-service group only while external repair is ticked.
        /// </summary>
        private void radCbNaprawaZewnetrzna_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            radGBSerwisZewnetrzny.Visible = radCbNaprawaZewnetrzna.Checked;
        }

        /// <summary>
        /// Replaces the labour rows with one row per work row. id_uslugi and the cost are copied,
        /// the name comes from RodzajUslugi, and quantity and unit are set to 1 and "szt". With
        /// labour rows present it asks first. Errors are swallowed, leaving whatever rows were
        /// copied so far.
        /// </summary>
        private void radLlPobierzZNaprawy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The question is asked only when labour rows already exist; an empty grid is
                // filled straight away.
                if(radGvRoboczogodziny.RowCount == 0 || RadMessageBox.Show("Czy chcesz usunąć roboczogodziny i pobrać jeszcze raz z naprawy?", "Pytanie", MessageBoxButtons.YesNo, RadMessageIcon.Question)== DialogResult.Yes)
                {
                    // Removing index 0 RowCount times empties the grid from the top, because the
                    // count is taken once before the loop starts.
                    for (int i = radGvRoboczogodziny.RowCount; i > 0; i--)
                    {
                        radGvRoboczogodziny.Rows.RemoveAt(0);
                    }
                    for (int i = 0; i < radGvZakresWykonanychPrac.RowCount; i++)
                    {
                        // AddNew appends a row, which is then the last row and is filled cell by
                        // cell; Lp restarts at 1.
                        radGvRoboczogodziny.Rows.AddNew();
                        int iLastRowIdx = radGvRoboczogodziny.Rows.Count - 1;
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["Lp"].Value = i + 1;
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["id_uslugi"].Value = radGvZakresWykonanychPrac.Rows[i].Cells["id_uslugi"].Value;
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["Usluga"].Value = radGvZakresWykonanychPrac.Rows[i].Cells["RodzajUslugi"].Value;
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["Ilosc"].Value = 1;
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["JM"].Value ="szt";
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["Koszt"].Value = radGvZakresWykonanychPrac.Rows[i].Cells["Koszt"].Value;
                        radGvRoboczogodziny.Rows[iLastRowIdx].Cells["Uwagi"].Value = radGvZakresWykonanychPrac.Rows[i].Cells["Uwagi"].Value;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sums the five cost boxes into the total. Example: materials 120.50, services 80.00,
        /// shipping 15.00, travel 0 and other 4.50 give 220.00. The total box is not wired to this
        /// handler, so a value typed into it by hand lasts only until one of the five boxes
        /// changes.
        /// </summary>
        private void Koszty_ValueChanged(object sender, EventArgs e)
        {
            radMebLacznyKosztNaprawy.Value = Convert.ToDecimal(radMebKosztMaterialow.Value) + Convert.ToDecimal(radMebKosztUslug.Value) +
            Convert.ToDecimal(radMebKosztPrzesylki.Value) + Convert.ToDecimal(radMebKosztDojazdu.Value) + Convert.ToDecimal(radMebKosztInne.Value);

        }

        /// <summary>
        /// Decides whether an issued row matches what came in. The row matches when it is the
        /// repaired product itself (quantity 1, the product box's name ignoring a trailing ';', and
        /// the same serial number), or when a delivered-component row has the same quantity, id_tw,
        /// name and serial number.
        /// </summary>
        private bool SprawdzPozycjeWPrzyjeciach(GridViewRowInfo row)
        {
            bool bWystepuje = false;
            if(Convert.ToDecimal(row.Cells["Ilosc"].Value) == 1)
            {
                // Token texts end with ';', so both sides drop it before comparing. Example: 'Pump
                // A;' in the cell and 'Pump A;' in the box both compare as 'Pump A'.
                if (Convert.ToString(row.Cells["Produkt"].Value).TrimEnd(';') == radACTProdukt.Text.TrimEnd(';')
                    && Convert.ToString(row.Cells["SN"].Value) == radTxtNumerSeryjny.Text)
                {
                    bWystepuje = true;
                    return bWystepuje;
                }
            }
            
            for (int j = 0; j < radGvDostarczoneSkladniki.RowCount; j++)
            {
                // All four fields must be equal, and the names are compared as stored, without
                // trimming. Example: an issued row (2, id 15, 'Cable', 'S1') matches a delivered
                // row (2.000, 15, 'Cable', 'S1'), because decimals compare by value.
                if (Convert.ToDecimal(row.Cells["Ilosc"].Value) == Convert.ToDecimal(radGvDostarczoneSkladniki.Rows[j].Cells["Ilosc"].Value)
                    && Convert.ToInt32(row.Cells["id_tw"].Value) == Convert.ToInt32(radGvDostarczoneSkladniki.Rows[j].Cells["id_tw"].Value)
                    && Convert.ToString(row.Cells["Produkt"].Value) == Convert.ToString(radGvDostarczoneSkladniki.Rows[j].Cells["Skladnik"].Value)
                    && Convert.ToString(row.Cells["SN"].Value) == Convert.ToString(radGvDostarczoneSkladniki.Rows[j].Cells["SN"].Value))
                {
                    bWystepuje = true;
                    break;
                }
            }
            return bWystepuje;
        }

        /// <summary>
        /// Marks each issued row with its match result in the OK column. The control passes only
        /// when every row matched and there is exactly one more issued row than delivered
        /// components, the extra one being the product. The result ticks or clears the compliance
        /// box and is reported in a message box.
        /// </summary>
        private void radLlKontrolaWydania_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool bOk = true;
            bool bZgodnoscPozycji = false;
            for (int j = 0; j < radGvWydaneSkladnikiZestawu.RowCount; j++)
            {
                bZgodnoscPozycji = SprawdzPozycjeWPrzyjeciach(radGvWydaneSkladnikiZestawu.Rows[j]);
                radGvWydaneSkladnikiZestawu.Rows[j].Cells["OK"].Value = bZgodnoscPozycji;
                
                // Continues past the first mismatch so every row still gets its own mark. bOk
                // stays true only while every row so far matches.
                bOk = bOk && bZgodnoscPozycji;
            }

            string sInformacja = "Kontrola pozytywna. \nWszystkie składniki wydania zgodne z przyjęciem.";
            
            // Example: 3 delivered components need 4 issued rows; with 5 rows the control fails
            // even if every row matched.
            bOk = bOk && ((radGvDostarczoneSkladniki.RowCount+1) == radGvWydaneSkladnikiZestawu.RowCount);
            if (!bOk)
            {
                sInformacja = "Kontrola negatywna. \nPoprawne składniki zostały oznaczone.";
                if ((radGvDostarczoneSkladniki.RowCount + 1) != radGvWydaneSkladnikiZestawu.RowCount)
                {
                    sInformacja = String.Format("{0}\n{1}", sInformacja, "Niezgodna ilość pozycji przyjętych i wydanych.");
                }
                
            }

            // Setting the box raises radCbZgodnoscZZestawem_ToggleStateChanged, which enables or
            // disables the WZ button through UstawPrzyciski.
            radCbZgodnoscZZestawem.Checked = bOk;
            RadMessageBox.Show(sInformacja, "Kontrola", MessageBoxButtons.OK, bOk ? RadMessageIcon.Info : RadMessageIcon.Error);
            
        }

        /// <summary>
        /// Consent shows the reason field and, through UstawPrzyciski, can enable the WZ button
        /// without a passed control.
        /// </summary>
        private void radCbZgodaNaWyslaniePomimoNiezgodnosci_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            radGBPowodNiezgodnosci.Visible = radCbZgodaNaWyslaniePomimoNiezgodnosci.Checked;
            UstawPrzyciski();
        }

        /// <summary>
        /// Opens the issue (WZ) document, building it when none exists and the form is editable. A
        /// new WZ gets the client, the order number, the receiver's name, the delivery method in
        /// its remarks, and one position per issued row. A row with a serial number is tied to the
        /// stock delivery that carries that code. Once the document is saved, its id is stored with
        /// the order and UstawPrzyciski locks the issued grid.
        /// </summary>
        private void radBtnWydanie_Click(object sender, EventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            InsERT.SuPozycja oPozycja = null;
            InsERT.SuPozycje oPozycje = null;
            InsERT.SuDostawy oDostawy = null;
            try
            {
                if (radACTProdukt.Text.Length == 0)
                {
                    RadMessageBox.Show("Nie wporwadzono produktu. \nNie można wystawić dokumentu wydania!", "Błąd produktu",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else if (radACTProdukt.Items.Count > 1)
                {
                    RadMessageBox.Show("Wybrano wiecej niż jeden produkt. \nNie można wystawić dokumentu wydania!", "Błąd produktu",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    if (oNavireo != null)
                    {
                        oNavireo.KontrolaUprawnien = false;
                    }
                    oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                    if (id_wydania > 0)
                    {
                        //Zbuduj odwołanie do dokumentu
                        oDok = oSuDokumentyManager.WczytajDokument(id_wydania);
                    }
                    else if (!bDoOdczytu)
                    {
                        //Zbuduj dokument
                        oDok = oSuDokumentyManager.DodajWZ();
                        if (id_klienta > 0)
                        {
                            oDok.OdbiorcaId = id_klienta;
                        }
                        oDok.Tytul = "Wydanie z serwisu";
                        oDok.Podtytul = sNrZleceniaSerwisowego;

                        if (radTxtOdbierajacy.Text.Length > 0)
                        {
                            oDok.Odebral = radTxtOdbierajacy.Text;
                        }
                        // The delivery method goes into the document remarks as text.
                        if (radDdlSposobDostarczeniaProduktu.SelectedIndex > -1)
                        {
                            oDok.Uwagi = String.Format("Sposób dostarczenia: {0}", radDdlSposobDostarczeniaProduktu.SelectedItem.Text);
                        }
                        oPozycje = oDok.Pozycje;

                        //iterujemy po gridView
                        for (int j = 0; j < radGvWydaneSkladnikiZestawu.RowCount; j++)
                        {
                            int id_tw = -1;
                            id_tw = Convert.ToInt32(radGvWydaneSkladnikiZestawu.Rows[j].Cells["id_tw"].Value);
                            // The position is the catalog item, or a one-off service named by the
                            // Produkt cell for a blocked item with the setting on or for a row
                            // without an id, as in the receipt.
                            if (id_tw > 0)
                            {
                                try
                                {
                                    oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                                    {
                                        oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                        oPozycja.UslJednNazwa = radGvWydaneSkladnikiZestawu.Rows[j].Cells["Produkt"].Value;
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                            }
                            else
                            {
                                oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                oPozycja.UslJednNazwa = radGvWydaneSkladnikiZestawu.Rows[j].Cells["Produkt"].Value;
                            }

                            // Convert.ToString turns a null SN cell into an empty string, so rows
                            // without a serial number skip the delivery lookup.
                            string sKodDostawy = Convert.ToString(radGvWydaneSkladnikiZestawu.Rows[j].Cells["SN"].Value);
                            if (sKodDostawy.Length > 0)
                            {
                                try
                                {
                                    int iDostawaId = -1;
                                    decimal decMax = 0.0m;
                                    oDostawy = oPozycja.PodajDostepneDostawy();
                                    // Delivery codes are compared case-insensitively through
                                    // ToUpper, and the first match wins. That delivery's remaining
                                    // quantity is what Dysponuj receives.
                                    foreach (SuDostawa oDostawa in oDostawy.Dostawy)
                                    {
                                        if (oDostawa.KodDostawy.ToString().ToUpper() == sKodDostawy.ToUpper())
                                        {
                                            iDostawaId = Convert.ToInt32(oDostawa.DostawaId);
                                            decMax = Convert.ToDecimal(oDostawa.Pozostalo);
                                            break;
                                        }
                                    }
                                    // -1 means no code matched, and Dysponuj is skipped; errors in
                                    // this block are ignored and the row continues.
                                    if (iDostawaId > -1)
                                    {
                                        
                                        oPozycja.Dysponuj(iDostawaId, decMax);
                                    }
                                    
                                    
                                }
                                catch
                                { }
                            }

                            // Quantity and remarks are set after the delivery assignment, and only
                            // when their cells hold values.
                            if (radGvWydaneSkladnikiZestawu.Rows[j].Cells["Ilosc"].Value != null)
                            {
                                oPozycja.IloscJm = Convert.ToDecimal(radGvWydaneSkladnikiZestawu.Rows[j].Cells["Ilosc"].Value);
                            }
                            if (radGvWydaneSkladnikiZestawu.Rows[j].Cells["Uwagi"].Value != null)
                            {
                                oPozycja.Opis = Convert.ToString(radGvWydaneSkladnikiZestawu.Rows[j].Cells["Uwagi"].Value);
                            }

                            if (oPozycja != null)
                            {
                                Marshal.ReleaseComObject(oPozycja);
                                oPozycja = null;
                            }
                        }
                    }

                    if (oDok != null)
                    {
                        sOkienko = "Wydanie zewnętrzne";
                        Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                        watekOkienka.Start();
                        oDok.Wyswietl(bDoOdczytu);
                        if (oDok.Identyfikator != System.DBNull.Value)
                        {
                            id_wydania = Convert.ToInt32(oDok.Identyfikator);
                            if (ZapiszDane())
                            {
                                UstawPrzyciski();
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Wydanie()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }

                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }

                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
                if (oPozycje != null)
                {
                    Marshal.ReleaseComObject(oPozycje);
                    oPozycje = null;
                }
                if (oDostawy != null)
                {
                    Marshal.ReleaseComObject(oDostawy);
                    oDostawy = null;
                }
            }
        }

        /// <summary>
        /// Prints the WZ under the Wydruki_Wydanie settings, with the same rules as the receipt
        /// print.
        /// </summary>
        private void radLlDrukujWydanieZSerwisu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_wydania > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_wydania);

                    if (i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wlasne)
                    {
                        if (i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_IleSztuk > 0 && i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wzorzec > 0)
                        {
                            InsERT.UstawieniaWydruku settingsWydruk = new InsERT.UstawieniaWydruku();
                            settingsWydruk.WzorzecWydruku = i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wzorzec;
                            settingsWydruk.IloscKopii = i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_IleSztuk;
                            if (i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Drukarka.Length > 0)
                            {
                                settingsWydruk.Drukarka = i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Drukarka;
                            }
                            else
                            {
                                settingsWydruk.DrukarkaDomyslSysOp = true;
                            }

                            oDok.DrukujWgUstawien(settingsWydruk);
                        }
                        else
                        {
                            sOkienko = "Drukuj";
                            Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                            watekOkienka.Start();
                            oDok.Drukuj(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DrukujWydanie()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
            }
        }

        /// <summary>
        /// Deletes the WZ after confirmation, sets id_wydania back to -1 and saves the order.
        /// UstawPrzyciski then unlocks the issued grid and shows the control link again.
        /// </summary>
        private void lbUsunWydanie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_wydania > 0)
                {
                    if (RadMessageBox.Show("Czy na pewno chcesz usunąć dokument wydania?", "Usunięcie", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                    {
                        oDok = oSuDokumentyManager.WczytajDokument(id_wydania);
                        oDok.Usun(false);
                        // The id is reset before ZapiszDane, so the saved order no longer refers
                        // to the deleted document.
                        id_wydania = -1;

                        if (ZapiszDane())
                        {
                            UstawPrzyciski();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "UsunWydanie()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
            }
        }

        /// <summary>
        /// Puts the whole repair total into one payment amount of the document, chosen by the
        /// payment form's display text from __FormyZaplaty. The comparison is exact and
        /// case-sensitive, and any text other than the three listed goes to the final branch.
        /// Exceptions are ignored.
        /// </summary>
        private void MapujFormePlatnosci(ref InsERT.SuDokument oDok, string sRodzajPlatnosci)
        {
            try
            {
                if (sRodzajPlatnosci == "przelew")
                {
                    oDok.PlatnoscKredytKwota = Convert.ToDecimal(radMebLacznyKosztNaprawy.Value);
                }
                else if (sRodzajPlatnosci == "pobranie")
                {
                    oDok.PlatnoscPrzelewKwota = Convert.ToDecimal(radMebLacznyKosztNaprawy.Value);
                }
                else if (sRodzajPlatnosci == "gotówka")
                {
                    oDok.PlatnoscGotowkaKwota = Convert.ToDecimal(radMebLacznyKosztNaprawy.Value);
                }
                else
                {
                    oDok.PlatnoscGotowkaKwota = Convert.ToDecimal(radMebLacznyKosztNaprawy.Value);
                }
            }
            catch (Exception ex)
            {
             }
        }

        /// <summary>
        /// Adds one position per parts row, with the row's quantity and remarks, and quantity × cost
        /// as its value. Rows with a null or non-positive id_tw become one-off services named by the
        /// Material cell. Failures are rethrown with message and trace.
        /// </summary>
        private void DodajKosztyMaterialow(ref InsERT.SuPozycje oPozycje)
        {
            InsERT.TowaryManager oTowaryManager = null;
            InsERT.SuPozycja oPozycja = null;
            try
            {
                oTowaryManager = oNavireo != null ? oNavireo.TowaryManager : oSubiekt.TowaryManager;

                //iterujemy po gridView
                for (int j = 0; j < radGvPodzespoly.RowCount; j++)
                {
                    int id_tw = -1;
                    id_tw = Convert.ToInt32(radGvPodzespoly.Rows[j].Cells["id_tw"].Value);
                    // The same catalog or one-off choice as in the other builders, with the name
                    // taken from the Material cell.
                    if (id_tw > 0)
                    {
                        try
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                            {
                                oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                oPozycja.UslJednNazwa = radGvPodzespoly.Rows[j].Cells["Material"].Value;
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                        oPozycja.UslJednNazwa = radGvPodzespoly.Rows[j].Cells["Material"].Value;
                    }
                    if (radGvPodzespoly.Rows[j].Cells["Uwagi"].Value != null)
                    {
                        oPozycja.Opis = Convert.ToString(radGvPodzespoly.Rows[j].Cells["Uwagi"].Value);
                    }
                    if (radGvPodzespoly.Rows[j].Cells["Ilosc"].Value != null)
                    {
                        oPozycja.IloscJm = Convert.ToDecimal(radGvPodzespoly.Rows[j].Cells["Ilosc"].Value);
                    }
                    // The position's gross value after discount is quantity × cost. Example: 2 ×
                    // 35.00 gives 70.00; a null quantity converts to 0 and gives 0.
                    if (radGvPodzespoly.Rows[j].Cells["Koszt"].Value != null)
                    {
                        oPozycja.WartoscBruttoPoRabacie = Convert.ToDecimal(radGvPodzespoly.Rows[j].Cells["Ilosc"].Value) * Convert.ToDecimal(radGvPodzespoly.Rows[j].Cells["Koszt"].Value);
                    }

                    if (oPozycja != null)
                    {
                        Marshal.ReleaseComObject(oPozycja);
                        oPozycja = null;
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                if (oTowaryManager != null)
                {
                    Marshal.ReleaseComObject(oTowaryManager);
                    oTowaryManager = null;
                }
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
            }
        }

        /// <summary>
        /// Adds one position per labour row, taking the catalog id from id_uslugi and the name from
        /// Usluga, and copies remarks, quantity and unit. The value is quantity × cost. Errors are
        /// rethrown with the message and trace.
        /// </summary>
        private void DodajKosztyUslug(ref InsERT.SuPozycje oPozycje)
        {
            InsERT.TowaryManager oTowaryManager = null;
            InsERT.SuPozycja oPozycja = null;
            try
            {
                oTowaryManager = oNavireo != null ? oNavireo.TowaryManager : oSubiekt.TowaryManager;

                //iterujemy po gridView
                for (int j = 0; j < radGvRoboczogodziny.RowCount; j++)
                {
                    int id_tw = -1;
                    id_tw = Convert.ToInt32(radGvRoboczogodziny.Rows[j].Cells["id_uslugi"].Value);
                    if (id_tw > 0)
                    {
                        try
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                            {
                                oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                                oPozycja.UslJednNazwa = radGvRoboczogodziny.Rows[j].Cells["Usluga"].Value;
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                        oPozycja.UslJednNazwa = radGvRoboczogodziny.Rows[j].Cells["Usluga"].Value;
                    }
                    if (radGvRoboczogodziny.Rows[j].Cells["Uwagi"].Value != null)
                    {
                        oPozycja.Opis = Convert.ToString(radGvRoboczogodziny.Rows[j].Cells["Uwagi"].Value);
                    }
                    if (radGvRoboczogodziny.Rows[j].Cells["Ilosc"].Value != null)
                    {
                        oPozycja.IloscJm = Convert.ToDecimal(radGvRoboczogodziny.Rows[j].Cells["Ilosc"].Value);
                    }
                    // The unit from the JM cell replaces the position's unit; rows copied by the
                    // copy-from-repair link carry 'szt'.
                    if (radGvRoboczogodziny.Rows[j].Cells["JM"].Value != null)
                    {
                        oPozycja.Jm = Convert.ToString(radGvRoboczogodziny.Rows[j].Cells["JM"].Value);
                    }
                    if (radGvRoboczogodziny.Rows[j].Cells["Koszt"].Value != null)
                    {
                        // Example: 1.5 × 100.00 gives 150.00.
                        oPozycja.WartoscBruttoPoRabacie = Convert.ToDecimal(radGvRoboczogodziny.Rows[j].Cells["Ilosc"].Value) * Convert.ToDecimal(radGvRoboczogodziny.Rows[j].Cells["Koszt"].Value);
                    }

                    if (oPozycja != null)
                    {
                        Marshal.ReleaseComObject(oPozycja);
                        oPozycja = null;
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                if (oTowaryManager != null)
                {
                    Marshal.ReleaseComObject(oTowaryManager);
                    oTowaryManager = null;
                }
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
            }
        }

        /// <summary>
        /// Adds one one-off service named 'Koszty przesyłki', whose gross value after discount is
        /// the shipping amount. Errors are rethrown with the message and trace.
        /// </summary>
        private void DodajKosztyPrzesylki(ref InsERT.SuPozycje oPozycje)
        {
            InsERT.TowaryManager oTowaryManager = null;
            InsERT.SuPozycja oPozycja = null;
            try
            {
                oTowaryManager = oNavireo != null ? oNavireo.TowaryManager : oSubiekt.TowaryManager;

                int id_tw = -1;
                if (id_tw > 0 && oTowaryManager.Istnieje(id_tw))
                {
                    try
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                            oPozycja.UslJednNazwa = "Koszty przesyłki";
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }
                else
                {
                    oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                    oPozycja.UslJednNazwa = "Koszty przesyłki";
                }
                oPozycja.WartoscBruttoPoRabacie = Convert.ToDecimal(radMebKosztPrzesylki.Value);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                if (oTowaryManager != null)
                {
                    Marshal.ReleaseComObject(oTowaryManager);
                    oTowaryManager = null;
                }
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
            }
        }

        /// <summary>
        /// The same as the shipping position, for travel: the service is named 'Koszty dojazdu' and
        /// valued at the travel amount.
        /// </summary>
        private void DodajKosztyDojazdu(ref InsERT.SuPozycje oPozycje)
        {
            InsERT.TowaryManager oTowaryManager = null;
            InsERT.SuPozycja oPozycja = null;
            try
            {
                oTowaryManager = oNavireo != null ? oNavireo.TowaryManager : oSubiekt.TowaryManager;

                int id_tw = -1;
                if (id_tw > 0 && oTowaryManager.Istnieje(id_tw))
                {
                    try
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                            oPozycja.UslJednNazwa = "Koszty dojazdu";
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }
                else
                {
                    oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                    oPozycja.UslJednNazwa = "Koszty dojazdu";
                }
                oPozycja.WartoscBruttoPoRabacie = Convert.ToDecimal(radMebKosztDojazdu.Value);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                if (oTowaryManager != null)
                {
                    Marshal.ReleaseComObject(oTowaryManager);
                    oTowaryManager = null;
                }
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
            }
        }

        /// <summary>
        /// The same again for the other cost: the service is named by the radTxtInne text and
        /// valued at its amount, so an empty name box gives an empty position name.
        /// </summary>
        private void DodajKosztyInne(ref InsERT.SuPozycje oPozycje)
        {
            InsERT.TowaryManager oTowaryManager = null;
            InsERT.SuPozycja oPozycja = null;
            try
            {
                oTowaryManager = oNavireo != null ? oNavireo.TowaryManager : oSubiekt.TowaryManager;

                int id_tw = -1;
                if (id_tw > 0 && oTowaryManager.Istnieje(id_tw))
                {
                    try
                    {
                        oPozycja = (InsERT.SuPozycja)oPozycje.Dodaj(id_tw);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("Towar jest zablokowany") && i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa)
                        {
                            oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                            oPozycja.UslJednNazwa = radTxtInne.Text;
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }
                else
                {
                    oPozycja = (InsERT.SuPozycja)oPozycje.DodajUslugeJednorazowa();
                    oPozycja.UslJednNazwa = radTxtInne.Text;
                }
                oPozycja.WartoscBruttoPoRabacie = Convert.ToDecimal(radMebKosztInne.Value);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                if (oTowaryManager != null)
                {
                    Marshal.ReleaseComObject(oTowaryManager);
                    oTowaryManager = null;
                }
                if (oPozycja != null)
                {
                    Marshal.ReleaseComObject(oPozycja);
                    oPozycja = null;
                }
            }
        }

        /// <summary>
        /// Opens the pro forma, stored as a ZK document, building it when none exists and the form
        /// is editable. A new one receives the client, title, order number and cost positions:
        /// materials and labour when their grid has rows or their amount is above 0, and shipping,
        /// travel and other only when their amount is above 0. The remarks can get the product and
        /// serial number. For new and existing documents alike, the payment is mapped and the
        /// totals recalculated before display.
        /// </summary>
        private void radBtnFakturaPro_Click(object sender, EventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            InsERT.SuPozycje oPozycje = null;
            try
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = false;
                }
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_faktury_proforma > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_faktury_proforma);
                }
                else if (!bDoOdczytu)
                {
                    //Zbuduj dokument
                    oDok = oSuDokumentyManager.DodajZK();
                    if (id_klienta > 0)
                    {
                        oDok.KontrahentId = id_klienta;
                    }
                    oDok.Tytul = "Pro forma";
                    oDok.Podtytul = sNrZleceniaSerwisowego;

                    oPozycje = oDok.Pozycje;
                
                    if (radGvPodzespoly.RowCount > 0 || Convert.ToDecimal(radMebKosztMaterialow.Value) > 0)
                    {
                        DodajKosztyMaterialow(ref oPozycje);    
                    }

                    if (radGvRoboczogodziny.RowCount > 0 || Convert.ToDecimal(radMebKosztUslug.Value) > 0)
                    {
                        DodajKosztyUslug(ref oPozycje);
                    }

                    if (Convert.ToDecimal(radMebKosztPrzesylki.Value) > 0)
                    {
                        DodajKosztyPrzesylki(ref oPozycje);
                    }
                    if (Convert.ToDecimal(radMebKosztDojazdu.Value) > 0)
                    {
                        DodajKosztyDojazdu(ref oPozycje);
                    }
                    if (Convert.ToDecimal(radMebKosztInne.Value) > 0)
                    {
                        DodajKosztyInne(ref oPozycje);
                    }

                    // Remarks are appended, each followed by a space. Example: product 'Pump A;'
                    // and serial 'S1' give 'Pump A; S1 '.
                    if (radCbDopiszDoUwagDaneProduktu.Checked)
                    {
                        oDok.Uwagi += String.Format("{0} ", radACTProdukt.Text);
                    }
                    if (radCbDopiszDoUwagNumerSeryjny.Checked)
                    {
                        oDok.Uwagi += String.Format("{0} ", radTxtNumerSeryjny.Text);
                    }
                }

                if (oDok != null)
                {
                    // This runs for a reopened document too, so its payment amount is set again
                    // from the current total before display.
                    if (radDdlFormaZaplaty.SelectedIndex > -1)
                    {
                        MapujFormePlatnosci(ref oDok, radDdlFormaZaplaty.SelectedItem.Text);
                    }
                    // Przelicz recalculates the document after its positions and payment are set.
                    oDok.Przelicz();
                    sOkienko = "Zamówienie od klienta";
                    Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                    watekOkienka.Start();
                    oDok.Wyswietl(bDoOdczytu);
                    // Saving stores the id; radBtnFaktura_Click then offers to base the invoice on
                    // this pro forma.
                    if (oDok.Identyfikator != System.DBNull.Value)
                    {
                        id_faktury_proforma = Convert.ToInt32(oDok.Identyfikator);
                        if (ZapiszDane())
                        {
                            UstawPrzyciski();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "FakturaProForma()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }

                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }

                if (oPozycje != null)
                {
                    Marshal.ReleaseComObject(oPozycje);
                    oPozycje = null;
                }
            }
        }

        /// <summary>
        /// Prints the pro forma under the Wydruki_ProForma settings, with the same rules as the
        /// receipt print.
        /// </summary>
        private void radLlDrukujFakturePro_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_faktury_proforma > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_faktury_proforma);
                    if (i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wlasne)
                    {
                        if (i_Serwis.Properties.Settings.Default.Wydruki_ProForma_IleSztuk > 0 && i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wzorzec > 0)
                        {
                            InsERT.UstawieniaWydruku settingsWydruk = new InsERT.UstawieniaWydruku();
                            settingsWydruk.WzorzecWydruku = i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wzorzec;
                            settingsWydruk.IloscKopii = i_Serwis.Properties.Settings.Default.Wydruki_ProForma_IleSztuk;
                            if (i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Drukarka.Length > 0)
                            {
                                settingsWydruk.Drukarka = i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Drukarka;
                            }
                            else
                            {
                                settingsWydruk.DrukarkaDomyslSysOp = true;
                            }

                            oDok.DrukujWgUstawien(settingsWydruk);
                        }
                        else
                        {
                            sOkienko = "Drukuj";
                            Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                            watekOkienka.Start();
                            oDok.Drukuj(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DrukujFakturePro()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
            }
        }

        /// <summary>
        /// Opens the sales invoice (FS), building it when none exists and the form is editable.
        /// When a pro forma exists and the user agrees, the invoice is built from it. Otherwise it
        /// gets the client and the same cost positions and remarks as the pro forma. Payment
        /// mapping, recalculation and display follow, and a saved invoice's id is stored with the
        /// order.
        /// </summary>
        private void radBtnFaktura_Click(object sender, EventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            InsERT.SuPozycje oPozycje = null;
            try
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = false;
                }
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_faktury > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_faktury);
                }
                else if (!bDoOdczytu)
                {
                    //Zbuduj dokument
                    oDok = oSuDokumentyManager.DodajFS();
                    oDok.Podtytul = sNrZleceniaSerwisowego;

                    // The question is asked only when a pro forma exists; NaPodstawie copies from
                    // it, and Przelicz recalculates.
                    if (id_faktury_proforma > 0 && RadMessageBox.Show("Czy chcesz wystawić FS na podstawie Faktury ProForma?", "Faktura", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                    {
                        oDok.NaPodstawie(id_faktury_proforma);
                        oDok.Przelicz();
                    }
                    else
                    {
                        if (id_klienta > 0)
                        {
                            oDok.KontrahentId = id_klienta;
                        }
                        oDok.Podtytul = sNrZleceniaSerwisowego;
                        oPozycje = oDok.Pozycje;

                        if (radGvPodzespoly.RowCount > 0 || Convert.ToDecimal(radMebKosztMaterialow.Value) > 0)
                        {
                            DodajKosztyMaterialow(ref oPozycje);
                        }

                        if (radGvRoboczogodziny.RowCount > 0 || Convert.ToDecimal(radMebKosztUslug.Value) > 0)
                        {
                            DodajKosztyUslug(ref oPozycje);
                        }

                        if (Convert.ToDecimal(radMebKosztPrzesylki.Value) > 0)
                        {
                            DodajKosztyPrzesylki(ref oPozycje);
                        }
                        if (Convert.ToDecimal(radMebKosztDojazdu.Value) > 0)
                        {
                            DodajKosztyDojazdu(ref oPozycje);
                        }
                        if (Convert.ToDecimal(radMebKosztInne.Value) > 0)
                        {
                            DodajKosztyInne(ref oPozycje);
                        }

                        if (radCbDopiszDoUwagDaneProduktu.Checked)
                        {
                            oDok.Uwagi += String.Format("{0} ", radACTProdukt.Text);
                        }
                        if (radCbDopiszDoUwagNumerSeryjny.Checked)
                        {
                            oDok.Uwagi += String.Format("{0} ", radTxtNumerSeryjny.Text);
                        }
                    }
                }

                if (oDok != null)
                {
                    if (radDdlFormaZaplaty.SelectedIndex > -1)
                    {
                        MapujFormePlatnosci(ref oDok, radDdlFormaZaplaty.SelectedItem.Text);
                    }

                    oDok.Przelicz();
                    
                    sOkienko = "Faktura VAT sprzedaży";
                    Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                    watekOkienka.Start();
                    oDok.Wyswietl(bDoOdczytu);
                    if (oDok.Identyfikator != System.DBNull.Value)
                    {
                        id_faktury = Convert.ToInt32(oDok.Identyfikator);
                        if (ZapiszDane())
                        {
                            UstawPrzyciski();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Faktura()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oNavireo != null)
                {
                    oNavireo.KontrolaUprawnien = true;
                }
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }

                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }

                if (oPozycje != null)
                {
                    Marshal.ReleaseComObject(oPozycje);
                    oPozycje = null;
                }
            }
        }

        /// <summary>
        /// Runs on the helper thread while an InsERT call blocks the UI thread. After 250 ms it
        /// searches once for a top-level window titled exactly sOkienko and forces it to the front.
        /// If the window is not open yet, or has a different title, nothing happens.
        /// </summary>
        public void UstawOkienkoAktywne()
        {
            Thread.Sleep(250);
            IntPtr hWindow = Pomocne.Window.FindWindow(null, sOkienko);
            if (hWindow != IntPtr.Zero)
            {
                Pomocne.Window.ForceWindowToForeground(hWindow);
            }
        }

        /// <summary>
        /// Prints the invoice under the Wydruki_FS settings, with the same rules as the receipt
        /// print.
        /// </summary>
        private void radLlDrukujFakture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_faktury > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_faktury);

                    if (i_Serwis.Properties.Settings.Default.Wydruki_FS_Wlasne)
                    {
                        if (i_Serwis.Properties.Settings.Default.Wydruki_FS_IleSztuk > 0 && i_Serwis.Properties.Settings.Default.Wydruki_FS_Wzorzec > 0)
                        {
                            InsERT.UstawieniaWydruku settingsWydruk = new InsERT.UstawieniaWydruku();
                            settingsWydruk.WzorzecWydruku = i_Serwis.Properties.Settings.Default.Wydruki_FS_Wzorzec;
                            settingsWydruk.IloscKopii = i_Serwis.Properties.Settings.Default.Wydruki_FS_IleSztuk;
                            if (i_Serwis.Properties.Settings.Default.Wydruki_FS_Drukarka.Length > 0)
                            {
                                settingsWydruk.Drukarka = i_Serwis.Properties.Settings.Default.Wydruki_FS_Drukarka;
                            }
                            else
                            {
                                settingsWydruk.DrukarkaDomyslSysOp = true;
                            }

                            oDok.DrukujWgUstawien(settingsWydruk);
                        }
                        else
                        {
                            sOkienko = "Drukuj";
                            Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                            watekOkienka.Start();
                            oDok.Drukuj(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "DrukujFakture()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
            }
        }

        private void radGvWydaneSkladnikiZestawu_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
        
        }

        
        /// <summary>
        /// Finds a catalog id by exact name, first dropping the last character because grid editor
        /// values end with the ';' delimiter. Example: 'Pump A;' looks up 'Pump A'. With no match,
        /// ExecuteScalar returns null, Convert.ToString gives '' and the failed parse returns 0. An
        /// empty input fails in Substring, and the catch returns -1. With duplicate names, the
        /// first row returned wins.
        /// </summary>
        private int DajIdTowaru(string sNazwa)
        {
            Baza oBaza = null;
            int iRet = -1;
            try
            {
                oBaza = oNavireo != null ? oNavireo.Baza : oSubiekt.Baza;
                using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
                {
                    using (SqlCommand command = new SqlCommand("SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa=@tw_Nazwa", connection))
                    {
                        command.Parameters.AddWithValue("@tw_Nazwa", sNazwa.Substring(0, sNazwa.Length - 1));
                        string sRet = Convert.ToString(command.ExecuteScalar());
                        int.TryParse(sRet, out iRet);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return iRet;

        }

        /// <summary>
        /// Configures the autocomplete editor for the Skladnik column: the ';' delimiter, the
        /// shared product table, tw_Id as value and tw_Nazwa as text, and the product matching
        /// setting.
        /// </summary>
        private void radGvDostarczoneSkladniki_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvDostarczoneSkladniki.CurrentColumn.Name == "Skladnik")
            {
                MyAutoCompleteEditor editor = (MyAutoCompleteEditor)e.ActiveEditor;
                RadAutoCompleteBoxElement editorElement = (RadAutoCompleteBoxElement)editor.EditorElement;

                editorElement.Delimiter = ';';
                editorElement.AutoCompleteDataSource = dtProduktyWspolny;

                editorElement.AutoCompleteValueMember = "tw_Id";
                editorElement.AutoCompleteDisplayMember = "tw_Nazwa";
                editorElement.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

            }
        }

        /// <summary>
        /// Supplies MyAutoCompleteEditor only for the Skladnik column, so other columns keep the
        /// grid's default editors. CellEditorInitialized then configures it.
        /// </summary>
        private void radGvDostarczoneSkladniki_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            if (radGvDostarczoneSkladniki.CurrentColumn.Name == "Skladnik")
            {
                e.Editor = new MyAutoCompleteEditor();
            }
        }

        /// <summary>
        /// After an edit through that editor, the row's hidden id_tw is looked up by name, with one
        /// database query per change. PobierzSkladniki and the issue control use that id.
        /// </summary>
        private void radGvDostarczoneSkladniki_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvDostarczoneSkladniki.CurrentColumn.Name == "Skladnik")
            {
                if (e.Value != null)
                {
                    radGvDostarczoneSkladniki.CurrentRow.Cells["id_tw"].Value = DajIdTowaru(e.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Work-scope grid: RodzajUslugi gets an editor over the service table, with the services
        /// matching setting.
        /// </summary>
        private void radGvZakresWykonanychPrac_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvZakresWykonanychPrac.CurrentColumn.Name == "RodzajUslugi")
            {
                MyAutoCompleteEditor editor = (MyAutoCompleteEditor)e.ActiveEditor;
                RadAutoCompleteBoxElement editorElement = (RadAutoCompleteBoxElement)editor.EditorElement;

                editorElement.Delimiter = ';';
                editorElement.AutoCompleteDataSource = dtUslugiWspolny;

                editorElement.AutoCompleteValueMember = "tw_Id";
                editorElement.AutoCompleteDisplayMember = "tw_Nazwa";
                editorElement.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Uslugi_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

            }
        }

        private void radGvZakresWykonanychPrac_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            if (radGvZakresWykonanychPrac.CurrentColumn.Name == "RodzajUslugi")
            {
                e.Editor = new MyAutoCompleteEditor();
            }
        }

        /// <summary>
        /// Looks up id_uslugi for a new service name. It then refreshes the buttons on every cell
        /// change, so the copy-to-labour link tracks whether rows exist.
        /// </summary>
        private void radGvZakresWykonanychPrac_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvZakresWykonanychPrac.CurrentColumn.Name == "RodzajUslugi")
            {
                if (e.Value != null)
                {
                    radGvZakresWykonanychPrac.CurrentRow.Cells["id_uslugi"].Value = DajIdTowaru(e.Value.ToString());
                }
            }
            UstawPrzyciski();
        }

        /// <summary>
        /// Parts grid: Material gets an editor over the product table, and its id feeds
        /// DodajKosztyMaterialow.
        /// </summary>
        private void radGvPodzespoly_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvPodzespoly.CurrentColumn.Name == "Material")
            {
                MyAutoCompleteEditor editor = (MyAutoCompleteEditor)e.ActiveEditor;
                RadAutoCompleteBoxElement editorElement = (RadAutoCompleteBoxElement)editor.EditorElement;

                editorElement.Delimiter = ';';
                editorElement.AutoCompleteDataSource = dtProduktyWspolny;

                editorElement.AutoCompleteValueMember = "tw_Id";
                editorElement.AutoCompleteDisplayMember = "tw_Nazwa";
                editorElement.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

            }
        }

        private void radGvPodzespoly_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            if (radGvPodzespoly.CurrentColumn.Name == "Material")
            {
                e.Editor = new MyAutoCompleteEditor();
            }
        }

        private void radGvPodzespoly_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvPodzespoly.CurrentColumn.Name == "Material")
            {
                if (e.Value != null)
                {
                    radGvPodzespoly.CurrentRow.Cells["id_tw"].Value = DajIdTowaru(e.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Labour grid: Usluga gets an editor over the service table, and its id feeds
        /// DodajKosztyUslug.
        /// </summary>
        private void radGvRoboczogodziny_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvRoboczogodziny.CurrentColumn.Name == "Usluga")
            {
                MyAutoCompleteEditor editor = (MyAutoCompleteEditor)e.ActiveEditor;
                RadAutoCompleteBoxElement editorElement = (RadAutoCompleteBoxElement)editor.EditorElement;

                editorElement.Delimiter = ';';
                editorElement.AutoCompleteDataSource = dtUslugiWspolny;

                editorElement.AutoCompleteValueMember = "tw_Id";
                editorElement.AutoCompleteDisplayMember = "tw_Nazwa";
                editorElement.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Uslugi_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

            }
        }

        private void radGvRoboczogodziny_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            if (radGvRoboczogodziny.CurrentColumn.Name == "Usluga")
            {
                e.Editor = new MyAutoCompleteEditor();
            }
        }

        private void radGvRoboczogodziny_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvRoboczogodziny.CurrentColumn.Name == "Usluga")
            {
                if (e.Value != null)
                {
                    radGvRoboczogodziny.CurrentRow.Cells["id_uslugi"].Value = DajIdTowaru(e.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Issued grid: Produkt gets an editor over the product table, and its id feeds
        /// radBtnWydanie_Click and SprawdzPozycjeWPrzyjeciach.
        /// </summary>
        private void radGvWydaneSkladnikiZestawu_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvWydaneSkladnikiZestawu.CurrentColumn.Name == "Produkt")
            {
                MyAutoCompleteEditor editor = (MyAutoCompleteEditor)e.ActiveEditor;
                RadAutoCompleteBoxElement editorElement = (RadAutoCompleteBoxElement)editor.EditorElement;

                editorElement.Delimiter = ';';
                editorElement.AutoCompleteDataSource = dtProduktyWspolny;

                editorElement.AutoCompleteValueMember = "tw_Id";
                editorElement.AutoCompleteDisplayMember = "tw_Nazwa";
                editorElement.AutoCompleteMode = i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.Append;

            }
        }

        private void radGvWydaneSkladnikiZestawu_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            if (radGvWydaneSkladnikiZestawu.CurrentColumn.Name == "Produkt")
            {
                e.Editor = new MyAutoCompleteEditor();
            }
        }

        private void radGvWydaneSkladnikiZestawu_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.ActiveEditor is MyAutoCompleteEditor && radGvWydaneSkladnikiZestawu.CurrentColumn.Name == "Produkt")
            {
                if (e.Value != null)
                {
                    radGvWydaneSkladnikiZestawu.CurrentRow.Cells["id_tw"].Value = DajIdTowaru(e.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Sums quantity × cost over the parts rows into the materials box, which then recomputes
        /// the total through Koszty_ValueChanged. Example: rows 2 × 10.00 and 1 × 5.50 give 25.50.
        /// Null cells count as 0, and any exception leaves the box at its last value.
        /// </summary>
        private void WyliczKosztyLaczneMaterialow()
        {
            try
            {
                decimal decKoszt = 0.00m;
                for (int i = 0; i < radGvPodzespoly.RowCount; i++)
                {
                    decimal decKosztMaterialu = 0.00m;
                    decKosztMaterialu = Convert.ToDecimal(radGvPodzespoly.Rows[i].Cells["Ilosc"].Value) * Convert.ToDecimal(radGvPodzespoly.Rows[i].Cells["Koszt"].Value);
                    decKoszt += decKosztMaterialu;
                }
                radMebKosztMaterialow.Value = decKoszt;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The same sum over the labour rows, written into the services box. Example: 1.5 × 100.00
        /// and 2 × 20.00 give 190.00.
        /// </summary>
        private void WyliczKosztyLaczneUslug()
        {
            try
            {
                decimal decKoszt = 0.00m;
                for (int i = 0; i < radGvRoboczogodziny.RowCount; i++)
                {
                    decimal decKosztRobocizny = 0.00m;
                    decKosztRobocizny = Convert.ToDecimal(radGvRoboczogodziny.Rows[i].Cells["Ilosc"].Value) * Convert.ToDecimal(radGvRoboczogodziny.Rows[i].Cells["Koszt"].Value);
                    decKoszt += decKosztRobocizny;
                }
                radMebKosztUslug.Value = decKoszt;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Recalculates when rows are added, removed, loaded as a batch or have a cell changed.
        /// </summary>
        private void radGvPodzespoly_RowsChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            if(e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Batch
                || e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Add
                || e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Remove
                || e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.ItemChanged)
            {
                WyliczKosztyLaczneMaterialow();
            }
        }
        
        /// <summary>
        /// The same rule as for the parts grid: any add, remove, batch load or cell change
        /// recomputes the services cost.
        /// </summary>
        private void radGvRoboczogodziny_RowsChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            if (e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Batch
                || e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Add
                || e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Remove
                || e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.ItemChanged)
            {
                WyliczKosztyLaczneUslug();
            }
        }

        /// <summary>
        /// Prints the order through the receipt document, so nothing happens without id_przyjecia.
        /// Unlike the other print links it needs no custom-print flag: a copy count above 0 is
        /// enough. Then a template above 0 prints directly, and otherwise the print dialog opens.
        /// </summary>
        private void radBtnDruk_Click(object sender, EventArgs e)
        {
            InsERT.SuDokument oDok = null;
            InsERT.SuDokumentyManager oSuDokumentyManager = null;
            try
            {
                oSuDokumentyManager = oNavireo != null ? oNavireo.SuDokumentyManager : oSubiekt.SuDokumentyManager;
                if (id_przyjecia > 0)
                {
                    //Zbuduj odwołanie do dokumentu
                    oDok = oSuDokumentyManager.WczytajDokument(id_przyjecia);
                    if (i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_IleSztuk > 0)
                    {
                        if (i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Wzorzec > 0)
                        {
                            InsERT.UstawieniaWydruku settingsWydruk = new InsERT.UstawieniaWydruku();
                            settingsWydruk.WzorzecWydruku = i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Wzorzec;
                            settingsWydruk.IloscKopii = i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_IleSztuk;
                            if (i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Drukarka.Length > 0)
                            {
                                settingsWydruk.Drukarka = i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Drukarka;
                            }
                            else
                            {
                                settingsWydruk.DrukarkaDomyslSysOp = true;
                            }
                            
                            oDok.DrukujWgUstawien(settingsWydruk);
                        }
                        else
                        {
                            sOkienko = "Drukuj";
                            Thread watekOkienka = new Thread(UstawOkienkoAktywne);
                            watekOkienka.Start();
                            oDok.Drukuj(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Drukuj()",
                                                        System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oDok != null)
                {
                    oDok.Zamknij();
                    Marshal.ReleaseComObject(oDok);
                    oDok = null;
                }
                if (oSuDokumentyManager != null)
                {
                    Marshal.ReleaseComObject(oSuDokumentyManager);
                    oSuDokumentyManager = null;
                }
            }
        }

        /// <summary>
        /// Runs before the delivery date is toggled, so it reads args.NewValue. Unchecking is
        /// refused once a receipt exists; otherwise the receipt controls follow the new state.
        /// </summary>
        private void radDtpDataDostarczenia_ToggleStateChanging(object sender, StateChangingEventArgs args)
        {
            if(id_przyjecia > 0 && args.NewValue == Telerik.WinControls.Enumerations.ToggleState.Off)
            {
                RadMessageBox.Show("Nie możesz wyłączyć przyjęcie gdy wystawiono dokument!", "Uwaga", MessageBoxButtons.OK, RadMessageIcon.Info);
                args.Cancel = true;
                return;
            }
            bool bLogicznaWartosc = args.NewValue == Telerik.WinControls.Enumerations.ToggleState.On;
            radGBDostarczoneSkladniki.Enabled = bLogicznaWartosc;
            radTxtDostarczyl.Enabled = bLogicznaWartosc;
            radBtnPrzyjecie.Enabled = bLogicznaWartosc;
            radLBDrukujPrzyjecie.Enabled = bLogicznaWartosc;
            radLBWyczyscPrzyjecie.Enabled = bLogicznaWartosc;
        }

        /// <summary>
        /// The same guard for the issue date once a WZ exists. The WZ button additionally needs a
        /// passed control, consent or the skip setting, as in UstawPrzyciski.
        /// </summary>
        private void radDtpDataWydania_ToggleStateChanging(object sender, StateChangingEventArgs args)
        {
            if (id_wydania > 0 && args.NewValue == Telerik.WinControls.Enumerations.ToggleState.Off)
            {
                RadMessageBox.Show("Nie możesz wyłączyć wydania gdy wystawiono dokument!", "Uwaga", MessageBoxButtons.OK, RadMessageIcon.Info);
                args.Cancel = true;
                return;
            }
            bool bLogicznaWartosc = args.NewValue == Telerik.WinControls.Enumerations.ToggleState.On;

            radGBWydaneSkladniki.Enabled = bLogicznaWartosc;
            radTxtOdbierajacy.Enabled = bLogicznaWartosc;
            radDdlSposobDostarczeniaProduktu.Enabled = bLogicznaWartosc;
            radLlKontrolaWydania.Enabled = bLogicznaWartosc;
            radCbZgodnoscZZestawem.Enabled = bLogicznaWartosc;
            radCbZgodaNaWyslaniePomimoNiezgodnosci.Enabled = bLogicznaWartosc;
            radBtnWydanie.Enabled = bLogicznaWartosc && (radCbZgodaNaWyslaniePomimoNiezgodnosci.Checked || radCbZgodnoscZZestawem.Checked || i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania);
            radLlDrukujWydanieZSerwisu.Enabled = bLogicznaWartosc;
        }

        /// <summary>
        /// The acceptance details follow the acceptance date, with no guard.
        /// </summary>
        private void radDtpDataAkceptacjiKosztowNaprawy_ToggleStateChanging(object sender, StateChangingEventArgs args)
        {
            bool bLogicznaWartosc = args.NewValue == Telerik.WinControls.Enumerations.ToggleState.On;

            radTxtAkceptujacyKoszty.Enabled = bLogicznaWartosc;
            radDdlFormaAkceptacji.Enabled = bLogicznaWartosc;
            radDdlFormaZaplaty.Enabled = bLogicznaWartosc;
        }

        /// <summary>
        /// Refreshes the buttons, then hides the consent option while compliance is reached.
        /// </summary>
        private void radCbZgodnoscZZestawem_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            UstawPrzyciski();
            radCbZgodaNaWyslaniePomimoNiezgodnosci.Visible = !radCbZgodnoscZZestawem.Checked;
        }

        /// <summary>
        /// Flags a row with an empty quantity or a blank component name through its error text; it
        /// never cancels. Validating any other cell clears the message, and exceptions are ignored.
        /// </summary>
        private void radGvDostarczoneSkladniki_CellValidating(object sender, CellValidatingEventArgs e)
        {
            try
            {

                if ((e.Value == null && e.Column.Name == "Ilosc") || (Convert.ToString(e.Value).Trim().Length == 0 && e.Column.Name == "Skladnik"))
                {
                    e.Row.ErrorText = "Pole nie może być puste!";
                }
                else
                {
                    e.Row.ErrorText = string.Empty;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Decides whether the user may leave a row. With no rows yet, a row missing its quantity
        /// or component is simply kept in edit. With rows present, the user is asked whether to
        /// discard it: Yes cancels the edit and the pending new row and lets focus leave, while No
        /// keeps the row with an error text. A complete row passes in both cases.
        /// </summary>
        private void radGvDostarczoneSkladniki_RowValidating(object sender, RowValidatingEventArgs e)
        {
            try
            {
                if (radGvDostarczoneSkladniki.RowCount == 0)
                {                    
                    if (e.Row.Cells["Ilosc"].Value == null || Convert.ToString(e.Row.Cells["Skladnik"].Value).Length == 0)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
                else if (radGvDostarczoneSkladniki.RowCount > 0)
                {                    
                    if (e.Row.Cells["Ilosc"].Value == null || Convert.ToString(e.Row.Cells["Skladnik"].Value).Trim().Length == 0)
                    {
                        if (e.RowIndex == -1)
                        {
                            DialogResult result = MessageBox.Show("Opuszczasz edytowanie składników.\nCzy chcesz skasować wprowadzone dane?", "Dostarczony składnik", MessageBoxButtons.YesNo);
                            
                            if (result == DialogResult.Yes)
                            {
                                this.radGvDostarczoneSkladniki.CancelEdit();
                                this.radGvDostarczoneSkladniki.MasterView.TableAddNewRow.CancelAddNewRow();
                                e.Row.ErrorText = "";
                                e.Cancel = false;
                            }
                            else
                            {
                                e.Cancel = true;
                                e.Row.ErrorText = "Nie wypełniono wymaganaych pól";
                            }
                        }
                        else
                        {
                            DialogResult result = MessageBox.Show("Opuszczasz edytowanie składników.\nCzy chcesz skasować wprowadzone dane?", "Dostarczony składnik", MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                            {
                                this.radGvDostarczoneSkladniki.CancelEdit();
                                this.radGvDostarczoneSkladniki.MasterView.TableAddNewRow.CancelAddNewRow();
                                e.Row.ErrorText = "";
                                e.Cancel = false;
                            }
                            else
                            {
                                e.Cancel = true;
                                e.Row.ErrorText = "Nie wypełniono wymaganaych pól";
                            }
                        }
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// New delivered rows start with quantity 1.000, which satisfies the required-quantity
        /// check.
        /// </summary>
        private void radGvDostarczoneSkladniki_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            radGvDostarczoneSkladniki.CurrentRow.Cells["Ilosc"].Value = 1.000m;
        }

        /// <summary>
        /// The same checks for the issued grid, on quantity and Produkt.
        /// </summary>
        private void radGvWydaneSkladnikiZestawu_CellValidating(object sender, CellValidatingEventArgs e)
        {
            try
            {

                if ((e.Value == null && e.Column.Name == "Ilosc") || (Convert.ToString(e.Value).Trim().Length == 0 && e.Column.Name == "Produkt"))
                {
                    e.Row.ErrorText = "Pole nie może być puste!";
                }
                else
                {
                    e.Row.ErrorText = string.Empty;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The same leave-row rule as the delivered grid, for quantity and Produkt.
        /// </summary>
        private void radGvWydaneSkladnikiZestawu_RowValidating(object sender, RowValidatingEventArgs e)
        {
            try
            {
                if (radGvWydaneSkladnikiZestawu.RowCount == 0)
                {
                    if (e.Row.Cells["Ilosc"].Value == null || Convert.ToString(e.Row.Cells["Produkt"].Value).Length == 0)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
                else if (radGvWydaneSkladnikiZestawu.RowCount > 0)
                {
                    if (e.Row.Cells["Ilosc"].Value == null || Convert.ToString(e.Row.Cells["Produkt"].Value).Trim().Length == 0)
                    {
                        if (e.RowIndex == -1)
                        {
                            DialogResult result = MessageBox.Show("Opuszczasz edytowanie składników.\nCzy chcesz skasować wprowadzone dane?", "Wydany składnik", MessageBoxButtons.YesNo);

                            if (result == DialogResult.Yes)
                            {
                                this.radGvWydaneSkladnikiZestawu.CancelEdit();
                                this.radGvWydaneSkladnikiZestawu.MasterView.TableAddNewRow.CancelAddNewRow();
                                e.Row.ErrorText = "";
                                e.Cancel = false;
                            }
                            else
                            {
                                e.Cancel = true;
                                e.Row.ErrorText = "Nie wypełniono wymaganaych pól";
                            }
                        }
                        else
                        {
                            DialogResult result = MessageBox.Show("Opuszczasz edytowanie składników.\nCzy chcesz skasować wprowadzone dane?", "Wydany składnik", MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                            {
                                this.radGvWydaneSkladnikiZestawu.CancelEdit();
                                this.radGvWydaneSkladnikiZestawu.MasterView.TableAddNewRow.CancelAddNewRow();
                                e.Row.ErrorText = "";
                                e.Cancel = false;
                            }
                            else
                            {
                                e.Cancel = true;
                                e.Row.ErrorText = "Nie wypełniono wymaganaych pól";
                            }
                        }
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Lp is the row count plus one. Example: with three rows, the new row gets Lp 4. Quantity
        /// starts at 1.000, the quantity the product row needs to match in
        /// SprawdzPozycjeWPrzyjeciach.
        /// </summary>
        private void radGvWydaneSkladnikiZestawu_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            radGvWydaneSkladnikiZestawu.CurrentRow.Cells["Lp"].Value =(radGvWydaneSkladnikiZestawu.RowCount + 1);
            radGvWydaneSkladnikiZestawu.CurrentRow.Cells["Ilosc"].Value = 1.000m;
        }

        /// <summary>
        /// Any new issued row invalidates an earlier control, so compliance is cleared and the
        /// control must run again.
        /// </summary>
        private void radGvWydaneSkladnikiZestawu_UserAddedRow(object sender, GridViewRowEventArgs e)
        {
            radCbZgodnoscZZestawem.Checked = false;
        }

        /// <summary>
        /// Asks for confirmation only when Save is visible, that is, when the form is editable; a
        /// read-only order closes at once.
        /// </summary>
        private void radBtnZamknij_Click(object sender, EventArgs e)
        {
            if (!radBtnZapisz.Visible || RadMessageBox.Show("Czy chcesz zamnkąć formularz zlecenia bez zapisu danych?", "Zamykanie", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                this.Close();
            }
        }

        /// <summary>
        /// New defect rows are numbered as the row count plus one.
        /// </summary>
        private void radGvStwierdzoneUsterki_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            radGvStwierdzoneUsterki.CurrentRow.Cells["Lp"].Value = (radGvStwierdzoneUsterki.RowCount + 1);
        }

        /// <summary>
        /// Work rows get the next number and a zero cost.
        /// </summary>
        private void radGvZakresWykonanychPrac_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            radGvZakresWykonanychPrac.CurrentRow.Cells["Lp"].Value = (radGvZakresWykonanychPrac.RowCount + 1);
            radGvZakresWykonanychPrac.CurrentRow.Cells["Koszt"].Value = 0.00m;
        }

        /// <summary>
        /// Parts rows get the next number, a zero cost and quantity 1.000, so a new row adds
        /// nothing to the materials sum until a cost is entered.
        /// </summary>
        private void radGvPodzespoly_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            radGvPodzespoly.CurrentRow.Cells["Lp"].Value = (radGvPodzespoly.RowCount + 1);
            radGvPodzespoly.CurrentRow.Cells["Koszt"].Value = 0.00m;
            radGvPodzespoly.CurrentRow.Cells["Ilosc"].Value = 1.000m;
        }

        /// <summary>
        /// Labour rows get the same defaults, which keeps the services sum unchanged until a cost
        /// is entered.
        /// </summary>
        private void radGvRoboczogodziny_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            radGvRoboczogodziny.CurrentRow.Cells["Lp"].Value = (radGvRoboczogodziny.RowCount + 1);
            radGvRoboczogodziny.CurrentRow.Cells["Koszt"].Value = 0.00m;
            radGvRoboczogodziny.CurrentRow.Cells["Ilosc"].Value = 1.000m;
        }

        
    }
}
