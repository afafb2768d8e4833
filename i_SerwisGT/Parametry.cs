/*
 * Edits the program's user preferences in a tabbed form. These cover defaults for new orders, list
 * behaviour, printer, copy count and template for six print kinds, search matching modes and the
 * working warehouse. Values live in two settings stores, i_Serwis.Properties.Settings.Default and
 * the unqualified Properties.Settings.Default, and this form's code writes to them only when the
 * save button is clicked. After construction a caller runs ZasilKontrolki with a SqlConnection,
 * which copies each stored value into its control and fills the template and warehouse lists from
 * SQL queries. radZapisz_Click copies the controls back, saves both stores and closes the form,
 * while the toggle and printer-button handlers only keep panels enabled and printer names filled
 * in between.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace i_SerwisGT
{
    public partial class Parametry : global::Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Holds the designer-created components that are not controls; Dispose releases it before
        /// the base form disposes the controls themselves.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadButton radZapisz;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        /// <summary>
        /// When checked, the date range is remembered and the day offsets in panelDaty_DIFF can be
        /// edited; when cleared, saving resets the stored range to the full DateTime span.
        /// </summary>
        private Telerik.WinControls.UI.RadCheckBox radCBPamietanieDaty;
        private Telerik.WinControls.UI.RadCheckBox radCBAutoStart;
        /// <summary>
        /// Together with radSpinDataOd, holds a day offset that is stored as a whole number in
        /// DataDo_DIFF or DataOd_DIFF.
        /// </summary>
        private Telerik.WinControls.UI.RadSpinEditor radSpinDataDo;
        private Telerik.WinControls.UI.RadSpinEditor radSpinDataOd;
        /// <summary>
        /// Enabled only while radCBPamietanieDaty is checked, which
        /// radCBPamietanieDaty_ToggleStateChanged maintains.
        /// </summary>
        private System.Windows.Forms.Panel panelDaty_DIFF;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        /// <summary>
        /// Filled from sl_Magazyn rows with mag_Status=1; its SelectedValue (mag_Id) is what gets
        /// stored as MagazynID.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList radDDLMagazyny;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadCheckBox radCBAutoRefresh;
        private Telerik.WinControls.UI.RadPageView radPageView1;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPageAutomatyzacja;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPageSlowniki;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPageWydruki;
        private Telerik.WinControls.UI.RadDropDownList radDdlStatus;
        private System.Windows.Forms.Label label8;
        private Telerik.WinControls.UI.RadDropDownList radDdlFormaZaplaty;
        private System.Windows.Forms.Label label30;
        private Telerik.WinControls.UI.RadDropDownList radDdlFormaAkceptacji;
        private System.Windows.Forms.Label label27;
        private Telerik.WinControls.UI.RadDropDownList radDdlSposobDostarczeniaProduktu;
        private System.Windows.Forms.Label label25;
        private Telerik.WinControls.UI.RadTextBox radTextBox4;
        private Telerik.WinControls.UI.RadButton radButton9;
        private Telerik.WinControls.UI.RadButton radButton10;
        private Telerik.WinControls.UI.RadTextBox radTextBox3;
        private Telerik.WinControls.UI.RadButton radButton7;
        private Telerik.WinControls.UI.RadButton radButton8;
        private Telerik.WinControls.UI.RadTextBox radTextBox2;
        private Telerik.WinControls.UI.RadButton radButton5;
        private Telerik.WinControls.UI.RadButton radButton6;
        private Telerik.WinControls.UI.RadTextBox radTextBox1;
        private Telerik.WinControls.UI.RadButton radButton4;
        private Telerik.WinControls.UI.RadButton radButton3;
        /// <summary>
        /// Its IsChecked is the only value stored for DBClickEdit; radRBShow is neither read nor
        /// written by this form's code.
        /// </summary>
        private Telerik.WinControls.UI.RadRadioButton radRBEdit;
        private Telerik.WinControls.UI.RadRadioButton radRBShow;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPageNowe;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox3;
        private Telerik.WinControls.UI.RadRadioButton radRBDataCzysta;
        private Telerik.WinControls.UI.RadRadioButton radRBDataAktualna;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadRadioButton radRBPrzyjmujacyCzysta;
        private Telerik.WinControls.UI.RadRadioButton radRBPrzyjmujacyZalogowany;
        /// <summary>
        /// The default status for new orders is restored and saved through this list's Text, not
        /// through a selected value.
        /// </summary>
        private Telerik.WinControls.UI.RadDropDownList radDropDownList6;
        private System.Windows.Forms.Label label6;
        private Telerik.WinControls.UI.RadGroupBox radGBPriorytet;
        /// <summary>
        /// On load the high-priority button gets the negation of Nowe_PriortetNormalny, so exactly
        /// one of the pair starts checked; only this button's state is saved.
        /// </summary>
        private Telerik.WinControls.UI.RadRadioButton radRBPriorytetNormalny;
        private Telerik.WinControls.UI.RadRadioButton radRbPriorytetWysoki;
        private Telerik.WinControls.UI.RadPageView radPageView2;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage1;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage2;
        private Telerik.WinControls.UI.RadGroupBox radGBRodzajNaprawy;
        private Telerik.WinControls.UI.RadCheckBox radCBGwarancyjna;
        private Telerik.WinControls.UI.RadCheckBox radCBPrzeglad;
        private Telerik.WinControls.UI.RadCheckBox radCBPogwarancyjna;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage3;
        private Telerik.WinControls.UI.RadCheckBox radCBNaprawaWlasna;
        private Telerik.WinControls.UI.RadCheckBox radCBNaprawaZewnetrzna;
        private Telerik.WinControls.UI.RadPageView radPageView3;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage4;
        private Telerik.WinControls.UI.RadButton radBtnDrukarki;
        private Telerik.WinControls.UI.RadTextBox radZlecenieDrukarka;
        private Telerik.WinControls.UI.RadDropDownList radDDLZlecenieWzorzec;
        private Telerik.WinControls.UI.RadSpinEditor radZlecenieIleSztuk;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Each print kind has its own PrintDialog, used only to pick a printer name into the
        /// matching text box, so each dialog keeps its own last selection while the form is open.
        /// </summary>
        private System.Windows.Forms.PrintDialog printDialogZlecenie;
        private Telerik.WinControls.UI.RadCheckBox radCBZamykajPoZapisie;
        /// <summary>
        /// Each search kind (contractors, products, services) has an L/A radio pair; only the L
        /// button's state is stored, and A is loaded as its complement.
        /// </summary>
        private Telerik.WinControls.UI.RadRadioButton radRBDopasowanieKhL;
        private Telerik.WinControls.UI.RadRadioButton radRBDopasowanieKhA;
        private Telerik.WinControls.UI.RadRadioButton radRBDopasowanieProduktyL;
        private Telerik.WinControls.UI.RadRadioButton radRBDopasowanieProduktyA;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewWyszukiwanie;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox5;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox4;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox6;
        private Telerik.WinControls.UI.RadRadioButton radRBDopasowanieUslugiL;
        private Telerik.WinControls.UI.RadRadioButton radRBDopasowanieUslugiA;
        /// <summary>
        /// Enables panelPrzyjecie. The same checkbox-plus-panel pattern repeats for the expertise,
        /// release, pro forma and FS print settings, each with its own toggle handler.
        /// </summary>
        private Telerik.WinControls.UI.RadCheckBox radCBWlasnePrzyjecie;
        private Telerik.WinControls.UI.RadButton radBtn_Przyjecie_Drukarka;
        private Telerik.WinControls.UI.RadTextBox radPrzyjecie_Drukarka;
        private Telerik.WinControls.UI.RadDropDownList radDDLPrzyjecie_Wzorzec;
        private Telerik.WinControls.UI.RadSpinEditor radPrzyjecie_IleSztuk;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage5;
        private System.Windows.Forms.Panel panelPrzyjecie;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage6;
        private System.Windows.Forms.Panel panelEkspertyza;
        private Telerik.WinControls.UI.RadSpinEditor radEkspertyza_IleSztuk;
        private System.Windows.Forms.Label label14;
        private Telerik.WinControls.UI.RadButton radBtn_Ekspertyza_Drukarka;
        private System.Windows.Forms.Label label15;
        private Telerik.WinControls.UI.RadTextBox radEkspertyza_Drukarka;
        private System.Windows.Forms.Label label16;
        private Telerik.WinControls.UI.RadDropDownList radDDLEkspertyza_Wzorzec;
        private Telerik.WinControls.UI.RadCheckBox radCBWlasneEkspertyza;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage7;
        private System.Windows.Forms.Panel panelWydanie;
        private Telerik.WinControls.UI.RadSpinEditor radWydanie_IleSztuk;
        private System.Windows.Forms.Label label17;
        private Telerik.WinControls.UI.RadButton radBtn_Wydanie_Drukarka;
        private System.Windows.Forms.Label label18;
        private Telerik.WinControls.UI.RadTextBox radWydanie_Drukarka;
        private System.Windows.Forms.Label label19;
        private Telerik.WinControls.UI.RadDropDownList radDDLWydanie_Wzorzec;
        private Telerik.WinControls.UI.RadCheckBox radCBWlasneWydanie;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage8;
        private System.Windows.Forms.Panel panelProforma;
        private Telerik.WinControls.UI.RadSpinEditor radProForma_IleSztuk;
        private System.Windows.Forms.Label label20;
        private Telerik.WinControls.UI.RadButton radBtn_ProForma_Drukarka;
        private System.Windows.Forms.Label label21;
        private Telerik.WinControls.UI.RadTextBox radProForma_Drukarka;
        private System.Windows.Forms.Label label22;
        private Telerik.WinControls.UI.RadDropDownList radDDLProForma_Wzorzec;
        private Telerik.WinControls.UI.RadCheckBox radCBWlasneProforma;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage9;
        private System.Windows.Forms.Panel panelFS;
        private Telerik.WinControls.UI.RadSpinEditor radFS_IleSztuk;
        private System.Windows.Forms.Label label23;
        private Telerik.WinControls.UI.RadButton radBtnFS_Drukarka;
        private System.Windows.Forms.Label label24;
        private Telerik.WinControls.UI.RadTextBox radFS_Drukarka;
        private System.Windows.Forms.Label label26;
        private Telerik.WinControls.UI.RadDropDownList radDDLFS_Wzorzec;
        private Telerik.WinControls.UI.RadCheckBox radCBWlasneFS;
        /// <summary>
        /// Dialogs for the remaining five print kinds, one per printer button handler below.
        /// </summary>
        private System.Windows.Forms.PrintDialog printDialogPrzyjecie;
        private System.Windows.Forms.PrintDialog printDialogEkspertyza;
        private System.Windows.Forms.PrintDialog printDialogWydanie;
        private System.Windows.Forms.PrintDialog printDialogProForma;
        private System.Windows.Forms.PrintDialog printDialogFS;
        private Telerik.WinControls.UI.RadCheckBox radCBZastepujNieaktywneUslJedn;
        private Telerik.WinControls.UI.RadCheckBox radCBPominKontroleWydan;

        /// <summary>
        /// Only builds the controls, which hold designer defaults until ZasilKontrolki loads the
        /// stored values.
        /// </summary>
        public Parametry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads every setting into its control in a fixed order: new-order defaults, list
        /// behaviour, then the six print sections, search modes and finally the warehouse list. The
        /// connection is passed to PomocneDropDownList.ZasilKontrolke for seven queries, one per
        /// template list and one for warehouses. Each template list is filled before its stored id
        /// is passed to UstawWybrany, because the selection needs the list entries to exist.
        /// </summary>
        public void ZasilKontrolki(SqlConnection myConn)
        {
            // New-order defaults come from the i_Serwis store; the list behaviour settings further
            // down come from the unqualified Properties store.
            this.radRBDataAktualna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_DataDzisiejsza;
            this.radRBPrzyjmujacyZalogowany.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_PrzyjmujacyZalogowwny;
            this.radRBPriorytetNormalny.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_PriortetNormalny;
            // Negated so the two priority buttons never start both checked or both clear.
            this.radRbPriorytetWysoki.IsChecked = !i_Serwis.Properties.Settings.Default.Nowe_PriortetNormalny;
            this.radDropDownList6.Text = i_Serwis.Properties.Settings.Default.Nowe_Status;
            this.radCBGwarancyjna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaGwarancyjna;
            this.radCBPogwarancyjna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaPogwarancyjna;
            this.radCBPrzeglad.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaPrzeglad;
            this.radCBNaprawaWlasna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_NaprawaWlasna;
            this.radCBNaprawaZewnetrzna.IsChecked = i_Serwis.Properties.Settings.Default.Nowe_NaprawaZewnetrzna;
            this.radCBZamykajPoZapisie.Checked = i_Serwis.Properties.Settings.Default.CzyZamykacZleceniePoZapisie;
            this.radCBZastepujNieaktywneUslJedn.Checked = i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa;
            this.radCBPominKontroleWydan.Checked = i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania;

            // Auto start, auto refresh, date memory, day offsets and double-click mode are read
            // from the unqualified Properties store and saved back to it.
            this.radCBAutoStart.Checked = Properties.Settings.Default.AutoStart;
            this.radCBAutoRefresh.Checked = Properties.Settings.Default.gvDane_AutoRefresh;
            this.radCBPamietanieDaty.Checked = Properties.Settings.Default.PamietanieDaty;
            this.radSpinDataOd.Value = Properties.Settings.Default.DataOd_DIFF;
            this.radSpinDataDo.Value = Properties.Settings.Default.DataDo_DIFF;
            this.radRBEdit.IsChecked = Properties.Settings.Default.DBClickEdit;

            // The spin editor's Value is decimal, so the stored copy count is converted;
            // radZapisz_Click converts it back with Convert.ToInt32.
            this.radZlecenieIleSztuk.Value = Convert.ToDecimal(i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_IleSztuk);
            this.radZlecenieDrukarka.Text = i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Drukarka;

            // A failure in the query or the selection is swallowed. The list is left as it was, no
            // message appears, and loading continues with the next print section.
            try
            {
                // Offers only unblocked templates with wzw_TypPliku=0 and type id 128; the
                // Przyjecie list below uses the same filter, so both lists offer the same entries.
                // String.Format has no placeholders here and returns the text unchanged.
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLZlecenieWzorzec, myConn, String.Format("SELECT Wzorce.wzw_Id, Wzorce.wzw_Nazwa FROM vw_Wzorzec AS Wzorce LEFT JOIN wy_Typ AS TypyWzorcow ON Wzorce.wzw_Typ=TypyWzorcow.wtp_Id WHERE (wzw_TypPliku=0) AND wzw_Zablokowany=0 AND wtp_Id=128 "), "wzw_Id", "wzw_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLZlecenieWzorzec, i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Wzorzec);
            }
            catch (Exception) { }

            // The panel's Enabled state is set directly from the loaded checkbox, so it matches
            // before the user toggles anything; later toggles go through
            // radCBWlasnePrzyjecie_ToggleStateChanged.
            this.radCBWlasnePrzyjecie.Checked = i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wlasne;
            this.panelPrzyjecie.Enabled = this.radCBWlasnePrzyjecie.Checked;
            this.radPrzyjecie_IleSztuk.Value = Convert.ToDecimal(i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_IleSztuk);
            this.radPrzyjecie_Drukarka.Text = i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Drukarka;

            // Same silent-failure pattern as the order template list above.
            try
            {
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLPrzyjecie_Wzorzec, myConn, String.Format("SELECT Wzorce.wzw_Id, Wzorce.wzw_Nazwa FROM vw_Wzorzec AS Wzorce LEFT JOIN wy_Typ AS TypyWzorcow ON Wzorce.wzw_Typ=TypyWzorcow.wtp_Id WHERE (wzw_TypPliku=0) AND wzw_Zablokowany=0 AND wtp_Id=128 "), "wzw_Id", "wzw_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLPrzyjecie_Wzorzec, i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wzorzec);
            }
            catch (Exception) { }

            // Same load sequence for the expertise print settings: own-settings flag, panel state,
            // copy count, printer name, then the template list.
            this.radCBWlasneEkspertyza.Checked = i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wlasne;
            this.panelEkspertyza.Enabled = this.radCBWlasneEkspertyza.Checked;
            this.radEkspertyza_IleSztuk.Value = Convert.ToDecimal(i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_IleSztuk);
            this.radEkspertyza_Drukarka.Text = i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Drukarka;

            try
            {
                // Type id 106 is also the filter for the pro forma list further down, so those two
                // lists offer the same templates.
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLEkspertyza_Wzorzec, myConn, String.Format("SELECT Wzorce.wzw_Id, Wzorce.wzw_Nazwa FROM vw_Wzorzec AS Wzorce LEFT JOIN wy_Typ AS TypyWzorcow ON Wzorce.wzw_Typ=TypyWzorcow.wtp_Id WHERE (wzw_TypPliku=0) AND wzw_Zablokowany=0 AND wtp_Id=106 "), "wzw_Id", "wzw_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLEkspertyza_Wzorzec, i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wzorzec);
            }
            catch (Exception) { }

            // Same load sequence for the release print settings.
            this.radCBWlasneWydanie.Checked = i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wlasne;
            this.panelWydanie.Enabled = this.radCBWlasneWydanie.Checked;
            this.radWydanie_IleSztuk.Value = Convert.ToDecimal(i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_IleSztuk);
            this.radWydanie_Drukarka.Text = i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Drukarka;

            try
            {
                // Type id 121 is used only by this list.
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLWydanie_Wzorzec, myConn, String.Format("SELECT Wzorce.wzw_Id, Wzorce.wzw_Nazwa FROM vw_Wzorzec AS Wzorce LEFT JOIN wy_Typ AS TypyWzorcow ON Wzorce.wzw_Typ=TypyWzorcow.wtp_Id WHERE (wzw_TypPliku=0) AND wzw_Zablokowany=0 AND wtp_Id=121 "), "wzw_Id", "wzw_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLWydanie_Wzorzec, i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wzorzec);
            }
            catch (Exception) { }

            // Same load sequence for the pro forma print settings; its template query below
            // repeats the expertise filter.
            this.radCBWlasneProforma.Checked = i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wlasne;
            this.panelProforma.Enabled = this.radCBWlasneProforma.Checked;
            this.radProForma_IleSztuk.Value = Convert.ToDecimal(i_Serwis.Properties.Settings.Default.Wydruki_ProForma_IleSztuk);
            this.radProForma_Drukarka.Text = i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Drukarka;

            try
            {
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLProForma_Wzorzec, myConn, String.Format("SELECT Wzorce.wzw_Id, Wzorce.wzw_Nazwa FROM vw_Wzorzec AS Wzorce LEFT JOIN wy_Typ AS TypyWzorcow ON Wzorce.wzw_Typ=TypyWzorcow.wtp_Id WHERE (wzw_TypPliku=0) AND wzw_Zablokowany=0 AND wtp_Id=106 "), "wzw_Id", "wzw_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLProForma_Wzorzec, i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wzorzec);
            }
            catch (Exception) { }

            // Same load sequence for the FS print settings.
            this.radCBWlasneFS.Checked = i_Serwis.Properties.Settings.Default.Wydruki_FS_Wlasne;
            this.panelFS.Enabled = this.radCBWlasneFS.Checked;
            this.radFS_IleSztuk.Value = Convert.ToDecimal(i_Serwis.Properties.Settings.Default.Wydruki_FS_IleSztuk);
            this.radFS_Drukarka.Text = i_Serwis.Properties.Settings.Default.Wydruki_FS_Drukarka;

            try
            {
                // Type id 101 is used only by this list.
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLFS_Wzorzec, myConn, String.Format("SELECT Wzorce.wzw_Id, Wzorce.wzw_Nazwa FROM vw_Wzorzec AS Wzorce LEFT JOIN wy_Typ AS TypyWzorcow ON Wzorce.wzw_Typ=TypyWzorcow.wtp_Id WHERE (wzw_TypPliku=0) AND wzw_Zablokowany=0 AND wtp_Id=101 "), "wzw_Id", "wzw_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLFS_Wzorzec, i_Serwis.Properties.Settings.Default.Wydruki_FS_Wzorzec);
            }
            catch (Exception) { }

            // Each A button gets the complement of its L setting. For example, Dopasowanie_Kh_L =
            // false checks radRBDopasowanieKhA and clears radRBDopasowanieKhL.
            this.radRBDopasowanieProduktyL.IsChecked = i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L;
            this.radRBDopasowanieUslugiL.IsChecked = i_Serwis.Properties.Settings.Default.Dopasowanie_Uslugi_L;
            this.radRBDopasowanieKhL.IsChecked = i_Serwis.Properties.Settings.Default.Dopasowanie_Kh_L;
            this.radRBDopasowanieProduktyA.IsChecked = !i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L;
            this.radRBDopasowanieUslugiA.IsChecked = !i_Serwis.Properties.Settings.Default.Dopasowanie_Uslugi_L;
            this.radRBDopasowanieKhA.IsChecked = !i_Serwis.Properties.Settings.Default.Dopasowanie_Kh_L;

            // Unlike the template blocks, a failure here is reported. A message box shows the
            // exception message and stack trace, titled with the method name.
            try
            {
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLMagazyny, myConn, "SELECT mag_Id, mag_Nazwa FROM sl_Magazyn WHERE mag_Status=1", "mag_Id", "mag_Nazwa");
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLMagazyny, Properties.Settings.Default.MagazynID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "ZasilKontrolki()");
            }
        }

        /// <summary>
        /// Copies every control back into the two settings stores, saves the i_Serwis store and
        /// then the unqualified one, and closes the form. If a conversion or Save throws, Close is
        /// not reached and the form stays open. Any values assigned before the throw stay changed
        /// in the in-memory settings.
        /// </summary>
        private void radZapisz_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.AutoStart = this.radCBAutoStart.Checked;
            Properties.Settings.Default.gvDane_AutoRefresh = this.radCBAutoRefresh.Checked;
            i_Serwis.Properties.Settings.Default.CzyZamykacZleceniePoZapisie = this.radCBZamykajPoZapisie.Checked;
            i_Serwis.Properties.Settings.Default.CzyTowaryNieaktywneJakoUslJednorazowa = this.radCBZastepujNieaktywneUslJedn.Checked;
            i_Serwis.Properties.Settings.Default.CzyPomijacKontroleWydania = this.radCBPominKontroleWydan.Checked;

            Properties.Settings.Default.PamietanieDaty = this.radCBPamietanieDaty.Checked;
            // When dates are not remembered, the stored range is widened to DateTime.MinValue
            // through DateTime.MaxValue. When they are remembered, DataOd and DataDo are left as
            // they are here.
            if (!this.radCBPamietanieDaty.Checked)
            {
                Properties.Settings.Default.DataOd = DateTime.MinValue;
                Properties.Settings.Default.DataDo = DateTime.MaxValue;
            }
            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to the
            // even number: 2.5 becomes 2 and 3.5 becomes 4.
            Properties.Settings.Default.DataOd_DIFF = Convert.ToInt32(this.radSpinDataOd.Value);
            Properties.Settings.Default.DataDo_DIFF = Convert.ToInt32(this.radSpinDataDo.Value);

            // If nothing is selected, for example because the warehouse list failed to load,
            // SelectedValue is null and Convert.ToInt32 yields 0, which is then stored as
            // MagazynID.
            Properties.Settings.Default.MagazynID = Convert.ToInt32(this.radDDLMagazyny.SelectedValue);

            Properties.Settings.Default.DBClickEdit = this.radRBEdit.IsChecked;

            i_Serwis.Properties.Settings.Default.Nowe_DataDzisiejsza = this.radRBDataAktualna.IsChecked;
            i_Serwis.Properties.Settings.Default.Nowe_PrzyjmujacyZalogowwny = this.radRBPrzyjmujacyZalogowany.IsChecked;
            // Only the normal-priority flag is stored; on the next load the high-priority button
            // is derived from it.
            i_Serwis.Properties.Settings.Default.Nowe_PriortetNormalny = this.radRBPriorytetNormalny.IsChecked;
            // Stored as the visible text of the list, the same way ZasilKontrolki restores it.
            i_Serwis.Properties.Settings.Default.Nowe_Status = this.radDropDownList6.Text;
            i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaGwarancyjna = this.radCBGwarancyjna.IsChecked;
            i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaPogwarancyjna = this.radCBPogwarancyjna.IsChecked;
            i_Serwis.Properties.Settings.Default.Nowe_ExprertyzaPrzeglad = this.radCBPrzeglad.IsChecked;
            i_Serwis.Properties.Settings.Default.Nowe_NaprawaWlasna = this.radCBNaprawaWlasna.IsChecked;
            i_Serwis.Properties.Settings.Default.Nowe_NaprawaZewnetrzna = this.radCBNaprawaZewnetrzna.IsChecked;

            // The print sections are saved whether or not their own-settings checkbox is checked,
            // so values in disabled panels are kept too.
            i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_IleSztuk = Convert.ToInt32(this.radZlecenieIleSztuk.Value);
            i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Drukarka = this.radZlecenieDrukarka.Text;
            // A template list left empty by a swallowed load error has a null SelectedValue and
            // saves template id 0.
            i_Serwis.Properties.Settings.Default.Wydruki_Zlecenie_Wzorzec = Convert.ToInt32(this.radDDLZlecenieWzorzec.SelectedValue);

            // The own-settings flag is stored separately from the panel values and decides nothing
            // here; the panel values below are saved in either state.
            i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wlasne = this.radCBWlasnePrzyjecie.Checked;
            i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_IleSztuk = Convert.ToInt32(this.radPrzyjecie_IleSztuk.Value);
            i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Drukarka = this.radPrzyjecie_Drukarka.Text;
            i_Serwis.Properties.Settings.Default.Wydruki_Przyjecie_Wzorzec = Convert.ToInt32(this.radDDLPrzyjecie_Wzorzec.SelectedValue);

            i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wlasne = this.radCBWlasneEkspertyza.Checked;
            i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_IleSztuk = Convert.ToInt32(this.radEkspertyza_IleSztuk.Value);
            i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Drukarka = this.radEkspertyza_Drukarka.Text;
            i_Serwis.Properties.Settings.Default.Wydruki_Ekspertyza_Wzorzec = Convert.ToInt32(this.radDDLEkspertyza_Wzorzec.SelectedValue);

            i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wlasne = this.radCBWlasneWydanie.Checked;
            i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_IleSztuk = Convert.ToInt32(this.radWydanie_IleSztuk.Value);
            i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Drukarka = this.radWydanie_Drukarka.Text;
            i_Serwis.Properties.Settings.Default.Wydruki_Wydanie_Wzorzec = Convert.ToInt32(this.radDDLWydanie_Wzorzec.SelectedValue);

            i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wlasne = this.radCBWlasneProforma.Checked;
            i_Serwis.Properties.Settings.Default.Wydruki_ProForma_IleSztuk = Convert.ToInt32(this.radProForma_IleSztuk.Value);
            i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Drukarka = this.radProForma_Drukarka.Text;
            i_Serwis.Properties.Settings.Default.Wydruki_ProForma_Wzorzec = Convert.ToInt32(this.radDDLProForma_Wzorzec.SelectedValue);

            i_Serwis.Properties.Settings.Default.Wydruki_FS_Wlasne = this.radCBWlasneFS.Checked;
            i_Serwis.Properties.Settings.Default.Wydruki_FS_IleSztuk = Convert.ToInt32(this.radFS_IleSztuk.Value);
            i_Serwis.Properties.Settings.Default.Wydruki_FS_Drukarka = this.radFS_Drukarka.Text;
            i_Serwis.Properties.Settings.Default.Wydruki_FS_Wzorzec = Convert.ToInt32(this.radDDLFS_Wzorzec.SelectedValue);

            // Only the L buttons are stored; the matching A button is the complement when the form
            // is loaded again.
            i_Serwis.Properties.Settings.Default.Dopasowanie_Towary_L = this.radRBDopasowanieProduktyL.IsChecked;
            i_Serwis.Properties.Settings.Default.Dopasowanie_Uslugi_L = this.radRBDopasowanieUslugiL.IsChecked;
            i_Serwis.Properties.Settings.Default.Dopasowanie_Kh_L = this.radRBDopasowanieKhL.IsChecked;

            // The two stores are separate objects and each must be saved on its own; setting a
            // value without calling Save leaves it in memory only.
            i_Serwis.Properties.Settings.Default.Save();
            Properties.Settings.Default.Save();

            // Closing happens only after both saves return, so a thrown save keeps the user's
            // edits on screen.
            this.Close();
        }

        /// <summary>
        /// Keeps the day-offset panel editable only while date memory is on; the offsets are still
        /// saved when the panel is disabled.
        /// </summary>
        private void radCBPamietanieDaty_ToggleStateChanged(object sender, global::Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            panelDaty_DIFF.Enabled = radCBPamietanieDaty.Checked;
        }

        /// <summary>
        /// Cancelling the dialog leaves the current printer name unchanged. The dialog opens with
        /// its own PrinterSettings, not with the name currently in the text box.
        /// </summary>
        private void radBtnDrukarki_Click(object sender, EventArgs e)
        {
            if (this.printDialogZlecenie.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.radZlecenieDrukarka.Text = this.printDialogZlecenie.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Lets the Przyjecie print fields be edited only while its own-settings box is checked.
        /// </summary>
        private void radCBWlasnePrzyjecie_ToggleStateChanged(object sender, global::Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            this.panelPrzyjecie.Enabled = this.radCBWlasnePrzyjecie.Checked;
        }

        /// <summary>
        /// Same printer pick as the order button, writing into the Przyjecie printer box.
        /// </summary>
        private void radBtn_Przyjecie_Drukarka_Click(object sender, EventArgs e)
        {
            if (this.printDialogPrzyjecie.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.radPrzyjecie_Drukarka.Text = this.printDialogPrzyjecie.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Expertise counterpart of the own-settings toggle.
        /// </summary>
        private void radCBWlasneEkspertyza_ToggleStateChanged(object sender, global::Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            this.panelEkspertyza.Enabled = this.radCBWlasneEkspertyza.Checked;
        }

        /// <summary>
        /// Fills the expertise printer box only when the dialog returns OK.
        /// </summary>
        private void radBtn_Ekspertyza_Drukarka_Click(object sender, EventArgs e)
        {
            if (this.printDialogEkspertyza.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.radEkspertyza_Drukarka.Text = this.printDialogEkspertyza.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Release counterpart of the own-settings toggle.
        /// </summary>
        private void radCBWlasneWydanie_ToggleStateChanged(object sender, global::Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            this.panelWydanie.Enabled = this.radCBWlasneWydanie.Checked;
        }

        /// <summary>
        /// Fills the release printer box only when the dialog returns OK.
        /// </summary>
        private void radBtn_Wydanie_Drukarka_Click(object sender, EventArgs e)
        {
            if (this.printDialogWydanie.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.radWydanie_Drukarka.Text = this.printDialogWydanie.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Pro forma counterpart of the own-settings toggle.
        /// </summary>
        private void radCBWlasneProforma_ToggleStateChanged(object sender, global::Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            this.panelProforma.Enabled = this.radCBWlasneProforma.Checked;
        }

        /// <summary>
        /// Fills the pro forma printer box only when the dialog returns OK.
        /// </summary>
        private void radBtn_ProForma_Drukarka_Click(object sender, EventArgs e)
        {
            if (this.printDialogProForma.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.radProForma_Drukarka.Text = this.printDialogProForma.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// FS counterpart of the own-settings toggle.
        /// </summary>
        private void radCBWlasneFS_ToggleStateChanged(object sender, global::Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            this.panelFS.Enabled = this.radCBWlasneFS.Checked;
        }

        /// <summary>
        /// Fills the FS printer box only when the dialog returns OK.
        /// </summary>
        private void radBtnFS_Drukarka_Click(object sender, EventArgs e)
        {
            if (this.printDialogFS.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.radFS_Drukarka.Text = this.printDialogFS.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Releases the component container only on an explicit dispose, when components exists;
        /// the base call then disposes the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
