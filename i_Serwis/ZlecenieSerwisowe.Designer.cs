using System.Windows.Forms;
using Telerik.WinControls.UI;
using static PomocneRad.Uklad;

namespace i_Serwis
{
    partial class ZlecenieSerwisowe
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label16;
        private Telerik.WinControls.UI.RadDateTimePicker radDtDataPrzyjecia;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtKontakt;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtZlecajacy;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtNumerSeryjny;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label15;
        private Telerik.WinControls.UI.RadGroupBox radGBPriorytet;
        private Telerik.WinControls.UI.RadRadioButton radRbPriorytetNormalny;
        private Telerik.WinControls.UI.RadRadioButton radRbPriorytetWysoki;
        private System.Windows.Forms.Label label3;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpNastepnyPrzeglad;
        private System.Windows.Forms.LinkLabel radLlPokazKontrahenta;
        private System.Windows.Forms.LinkLabel radLlSzukajKontrahenta;
        private Telerik.WinControls.UI.RadGridView radGvRoboczogodziny;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpDataWydania;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtOpisUsterki;
        private Telerik.WinControls.UI.RadPageView radZakladkiZlecenia;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage1;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage2;
        private Telerik.WinControls.UI.RadGridView radGvZakresWykonanychPrac;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtOpisNaprawy;
        private System.Windows.Forms.Label label9;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage3;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage4;
        private System.Windows.Forms.Label label13;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage5;
        private Telerik.WinControls.UI.RadDropDownList radDdlStatus;
        private System.Windows.Forms.Label label8;
        private Telerik.WinControls.UI.RadGridView radGvWydaneSkladnikiZestawu;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.LinkLabel radLBDrukujPrzyjecie;
        private Telerik.WinControls.UI.RadButton radBtnPrzyjecie;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage6;
        private System.Windows.Forms.LinkLabel radLlDrukujEkspertyze;
        private Telerik.WinControls.UI.RadButton radBtnEkspertyza;
        private Telerik.WinControls.UI.RadGridView radGvStwierdzoneUsterki;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpDataPowrotuZSerwisuZewn;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpDataWyslaniaDoSerwisuZewn;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtNumerSerwisowyProducenta;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label6;
        private Telerik.WinControls.UI.RadGridView radGvPodzespoly;
        private System.Windows.Forms.LinkLabel radLlDrukujWydanieZSerwisu;
        private Telerik.WinControls.UI.RadButton radBtnWydanie;
        private System.Windows.Forms.LinkLabel radLlDrukujFakture;
        private Telerik.WinControls.UI.RadButton radBtnFaktura;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtDostarczyl;
        private System.Windows.Forms.Label label17;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpDataDostarczenia;
        private System.Windows.Forms.Label label21;
        private Telerik.WinControls.UI.RadMaskedEditBox radMebKosztPrzesylki;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private Telerik.WinControls.UI.RadMaskedEditBox radMebKosztUslug;
        private Telerik.WinControls.UI.RadMaskedEditBox radMebKosztMaterialow;
        private Telerik.WinControls.UI.RadMaskedEditBox radMebLacznyKosztNaprawy;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtOdbierajacy;
        private System.Windows.Forms.Label label18;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtAkceptujacyKoszty;
        private System.Windows.Forms.Label label24;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpDataAkceptacjiKosztowNaprawy;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private Telerik.WinControls.UI.RadMaskedEditBox radMebKosztDojazdu;
        private Telerik.WinControls.UI.RadDropDownList radDdlFormaAkceptacji;
        private System.Windows.Forms.Label label27;
        private Telerik.WinControls.UI.RadCheckBox radCbZgodnoscZZestawem;
        private Telerik.WinControls.UI.RadDropDownList radDdlSposobDostarczeniaProduktu;
        private System.Windows.Forms.Label label25;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtPrzyjmujacy;
        private System.Windows.Forms.Label label26;
        private Telerik.WinControls.UI.RadButton radBtnZamknij;
        private Telerik.WinControls.UI.RadButton radBtnZapisz;
        private Telerik.WinControls.UI.RadButton radBtnDruk;
        private Telerik.WinControls.UI.RadGridView radGvDostarczoneSkladniki;
        private System.Windows.Forms.LinkLabel radLBWyczyscPrzyjecie;
        private Telerik.WinControls.UI.RadGroupBox radGBRodzajNaprawy;
        private Telerik.WinControls.UI.RadCheckBox radCbGwarancyjna;
        private Telerik.WinControls.UI.RadCheckBox radCbPrzeglad;
        private Telerik.WinControls.UI.RadCheckBox radCbPogwarancyjna;
        private System.Windows.Forms.LinkLabel radLlDodajKontrahenta;
        private Telerik.WinControls.UI.RadGroupBox radGBPrzeglad;
        private Telerik.WinControls.UI.RadCheckBox radCbOstatniPrzeglad;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtSerwisant;
        private System.Windows.Forms.Label label28;
        private Telerik.WinControls.UI.RadDateTimePicker radDtpDataZakonczeniaNaprawy;
        private System.Windows.Forms.Label label4;
        private Telerik.WinControls.UI.RadCheckBox radCbNaprawaWlasna;
        private Telerik.WinControls.UI.RadCheckBox radCbNaprawaZewnetrzna;
        private Telerik.WinControls.UI.RadDropDownList radDdlFormaZaplaty;
        private System.Windows.Forms.Label label30;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtInne;
        private System.Windows.Forms.Label label29;
        private Telerik.WinControls.UI.RadMaskedEditBox radMebKosztInne;
        private System.Windows.Forms.LinkLabel radLlPobierzZNaprawy;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtPowodNiezgodnosci;
        private Telerik.WinControls.UI.RadCheckBox radCbDopiszDoUwagDaneProduktu;
        private Telerik.WinControls.UI.RadCheckBox radCbDopiszDoUwagNumerSeryjny;
        private Telerik.WinControls.UI.RadButton radBtnFakturaPro;
        private Telerik.WinControls.UI.RadCheckBox radCbZgodaNaWyslaniePomimoNiezgodnosci;
        private System.Windows.Forms.LinkLabel radLlKontrolaWydania;
        private Telerik.WinControls.UI.RadAutoCompleteBox radACTKlient;
        private Telerik.WinControls.UI.RadAutoCompleteBox radACTProdukt;
        private System.Windows.Forms.LinkLabel radLlDrukujFakturePro;
        private Telerik.WinControls.UI.RadGroupBox radGBPowodNiezgodnosci;
        private Telerik.WinControls.UI.RadPageView radZakladkiKoszty;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPageMaterialy;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPageUslugi;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPagePodsumowanie;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox5;
        private Telerik.WinControls.UI.RadGroupBox radGBDostarczoneSkladniki;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox6;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox3;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox7;
        private Telerik.WinControls.UI.RadGroupBox radGBSerwisZewnetrzny;
        private Telerik.WinControls.UI.RadGroupBox radGBWydaneSkladniki;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.LinkLabel radLIUsunWydanie;

        /// <summary>
        /// Creates, names, captions and places every control declared above, builds the grid
        /// columns and wires the handlers of ZlecenieSerwisowe.cs.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Name = "ZlecenieSerwisowe";
            Text = "Zlecenie serwisowe";
            ClientSize = new System.Drawing.Size(984, 681);
            StartPosition = FormStartPosition.CenterScreen;
            // A multi-line text box inside a group box, sized to it (docking keeps it one line high under Mono).
            RadTextBoxControl DodajPoleWielowierszowe(Control oRodzic, string sNazwa)
            {
                RadTextBoxControl o = new RadTextBoxControl();
                o.Multiline = true;
                o.Name = sNazwa;
                o.Location = new System.Drawing.Point(6, 18);
                o.Size = new System.Drawing.Size(oRodzic.Width - 12, oRodzic.Height - 24);
                o.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                oRodzic.Controls.Add(o);
                return o;
            }
            // Adds a grid column; its name is also its field name.
            void DodajKolumne(RadGridView oGrid, GridViewDataColumn oKolumna, string sNaglowek, int iSzerokosc, bool bWidoczna = true)
            {
                oKolumna.FieldName = oKolumna.Name;
                oKolumna.HeaderText = sNaglowek;
                oKolumna.Width = iSzerokosc;
                oKolumna.IsVisible = bWidoczna;
                oGrid.Columns.Add(oKolumna);
            }
            GridViewTextBoxColumn KolumnaTekstowa(string sNazwa) { return new GridViewTextBoxColumn(sNazwa); }
            GridViewDecimalColumn KolumnaLiczbowa(string sNazwa) { return new GridViewDecimalColumn(sNazwa); }

            radZakladkiZlecenia = DodajWypelniajaca<RadPageView>(this, "radZakladkiZlecenia");
            radPageViewPage1 = DodajStrone(radZakladkiZlecenia, "radPageViewPage1", "Przyjęcie");
            radPageViewPage2 = DodajStrone(radZakladkiZlecenia, "radPageViewPage2", "Rodzaj naprawy / Ekspertyza");
            radPageViewPage3 = DodajStrone(radZakladkiZlecenia, "radPageViewPage3", "Naprawa");
            radPageViewPage4 = DodajStrone(radZakladkiZlecenia, "radPageViewPage4", "Koszty");
            radPageViewPage5 = DodajStrone(radZakladkiZlecenia, "radPageViewPage5", "Wydanie");
            radPageViewPage6 = DodajStrone(radZakladkiZlecenia, "radPageViewPage6", "Faktura");

            // Page 1: Przyjęcie
            Control p = radPageViewPage1;
            label16 = DodajKontrolke<Label>(p, "label16", "Data przyjęcia:", 10, 15, 120, 20);
            radDtDataPrzyjecia = DodajKontrolke<RadDateTimePicker>(p, "radDtDataPrzyjecia", null, 135, 12, 200, 22);
            label26 = DodajKontrolke<Label>(p, "label26", "Przyjmujący:", 10, 45, 120, 20);
            radTxtPrzyjmujacy = DodajKontrolke<RadTextBoxControl>(p, "radTxtPrzyjmujacy", null, 135, 42, 320, 22);
            label8 = DodajKontrolke<Label>(p, "label8", "Status:", 10, 75, 120, 20);
            radDdlStatus = DodajKontrolke<RadDropDownList>(p, "radDdlStatus", null, 135, 72, 320, 22);
            radGBPriorytet = DodajGrupe(p, "radGBPriorytet", "Priorytet", 10, 100, 445, 52);
            radRbPriorytetNormalny = DodajKontrolke<RadRadioButton>(radGBPriorytet, "radRbPriorytetNormalny", "Normalny", 15, 22, 130, 20);
            radRbPriorytetWysoki = DodajKontrolke<RadRadioButton>(radGBPriorytet, "radRbPriorytetWysoki", "Wysoki", 160, 22, 130, 20);
            radRbPriorytetNormalny.IsChecked = true;
            label1 = DodajKontrolke<Label>(p, "label1", "Produkt:", 10, 165, 120, 20);
            radACTProdukt = DodajKontrolke<RadAutoCompleteBox>(p, "radACTProdukt", null, 135, 162, 320, 24);
            label2 = DodajKontrolke<Label>(p, "label2", "Numer seryjny:", 10, 195, 120, 20);
            radTxtNumerSeryjny = DodajKontrolke<RadTextBoxControl>(p, "radTxtNumerSeryjny", null, 135, 192, 320, 22);
            label7 = DodajKontrolke<Label>(p, "label7", "Klient:", 10, 225, 120, 20);
            radACTKlient = DodajKontrolke<RadAutoCompleteBox>(p, "radACTKlient", null, 135, 222, 320, 24);
            radLlDodajKontrahenta = DodajKontrolke<LinkLabel>(p, "radLlDodajKontrahenta", "Dodaj kontrahenta", 135, 250, 110, 18);
            radLlSzukajKontrahenta = DodajKontrolke<LinkLabel>(p, "radLlSzukajKontrahenta", "Szukaj kontrahenta", 250, 250, 110, 18);
            radLlPokazKontrahenta = DodajKontrolke<LinkLabel>(p, "radLlPokazKontrahenta", "Pokaż kontrahenta", 365, 250, 110, 18);
            label45 = DodajKontrolke<Label>(p, "label45", "Osoba zlecająca:", 10, 279, 120, 20);
            radTxtZlecajacy = DodajKontrolke<RadTextBoxControl>(p, "radTxtZlecajacy", null, 135, 276, 320, 22);
            label15 = DodajKontrolke<Label>(p, "label15", "Kontakt:", 10, 309, 120, 20);
            radTxtKontakt = DodajKontrolke<RadTextBoxControl>(p, "radTxtKontakt", null, 135, 306, 320, 22);
            radGroupBox3 = DodajGrupe(p, "radGroupBox3", "Opis usterki", 10, 340, 445, 200);
            radTxtOpisUsterki = DodajPoleWielowierszowe(radGroupBox3, "radTxtOpisUsterki");
            label21 = DodajKontrolke<Label>(p, "label21", "Data dostarczenia:", 480, 15, 120, 20);
            radDtpDataDostarczenia = DodajKontrolke<RadDateTimePicker>(p, "radDtpDataDostarczenia", null, 605, 12, 200, 22);
            label17 = DodajKontrolke<Label>(p, "label17", "Dostarczył:", 480, 45, 120, 20);
            radTxtDostarczyl = DodajKontrolke<RadTextBoxControl>(p, "radTxtDostarczyl", null, 605, 42, 345, 22);
            radGBDostarczoneSkladniki = DodajGrupe(p, "radGBDostarczoneSkladniki", "Dostarczone składniki", 480, 72, 470, 420);
            radGvDostarczoneSkladniki = DodajWypelniajaca<RadGridView>(radGBDostarczoneSkladniki, "radGvDostarczoneSkladniki");
            radBtnPrzyjecie = DodajKontrolke<RadButton>(p, "radBtnPrzyjecie", "Przyjęcie (PZ)", 480, 505, 140, 30);
            radLBDrukujPrzyjecie = DodajKontrolke<LinkLabel>(p, "radLBDrukujPrzyjecie", "Drukuj przyjęcie", 635, 512, 110, 18);
            radLBWyczyscPrzyjecie = DodajKontrolke<LinkLabel>(p, "radLBWyczyscPrzyjecie", "Wyczyść przyjęcie", 755, 512, 120, 18);

            // Page 2: Rodzaj naprawy / Ekspertyza
            p = radPageViewPage2;
            radGBRodzajNaprawy = DodajGrupe(p, "radGBRodzajNaprawy", "Rodzaj naprawy", 10, 10, 300, 110);
            radCbGwarancyjna = DodajKontrolke<RadCheckBox>(radGBRodzajNaprawy, "radCbGwarancyjna", "Gwarancyjna", 15, 24, 200, 20);
            radCbPogwarancyjna = DodajKontrolke<RadCheckBox>(radGBRodzajNaprawy, "radCbPogwarancyjna", "Pogwarancyjna", 15, 50, 200, 20);
            radCbPrzeglad = DodajKontrolke<RadCheckBox>(radGBRodzajNaprawy, "radCbPrzeglad", "Przegląd", 15, 76, 200, 20);
            radGBPrzeglad = DodajGrupe(p, "radGBPrzeglad", "Przegląd", 325, 10, 380, 110);
            label3 = DodajKontrolke<Label>(radGBPrzeglad, "label3", "Następny przegląd:", 15, 30, 120, 20);
            radDtpNastepnyPrzeglad = DodajKontrolke<RadDateTimePicker>(radGBPrzeglad, "radDtpNastepnyPrzeglad", null, 140, 27, 200, 22);
            radCbOstatniPrzeglad = DodajKontrolke<RadCheckBox>(radGBPrzeglad, "radCbOstatniPrzeglad", "Ostatni przegląd", 15, 66, 200, 20);
            label28 = DodajKontrolke<Label>(p, "label28", "Serwisant:", 10, 138, 120, 20);
            radTxtSerwisant = DodajKontrolke<RadTextBoxControl>(p, "radTxtSerwisant", null, 135, 135, 320, 22);
            radGroupBox5 = DodajGrupe(p, "radGroupBox5", "Stwierdzone usterki", 10, 168, 940, 330);
            radGvStwierdzoneUsterki = DodajWypelniajaca<RadGridView>(radGroupBox5, "radGvStwierdzoneUsterki");
            radBtnEkspertyza = DodajKontrolke<RadButton>(p, "radBtnEkspertyza", "Ekspertyza (ZK)", 10, 510, 140, 30);
            radLlDrukujEkspertyze = DodajKontrolke<LinkLabel>(p, "radLlDrukujEkspertyze", "Drukuj ekspertyzę", 165, 517, 120, 18);

            // Page 3: Naprawa
            p = radPageViewPage3;
            radCbNaprawaWlasna = DodajKontrolke<RadCheckBox>(p, "radCbNaprawaWlasna", "Naprawa własna", 10, 20, 170, 20);
            radCbNaprawaZewnetrzna = DodajKontrolke<RadCheckBox>(p, "radCbNaprawaZewnetrzna", "Naprawa zewnętrzna", 10, 50, 170, 20);
            radGBSerwisZewnetrzny = DodajGrupe(p, "radGBSerwisZewnetrzny", "Serwis zewnętrzny", 200, 6, 750, 90);
            label10 = DodajKontrolke<Label>(radGBSerwisZewnetrzny, "label10", "Data wysłania:", 15, 28, 100, 20);
            radDtpDataWyslaniaDoSerwisuZewn = DodajKontrolke<RadDateTimePicker>(radGBSerwisZewnetrzny, "radDtpDataWyslaniaDoSerwisuZewn", null, 120, 25, 180, 22);
            label12 = DodajKontrolke<Label>(radGBSerwisZewnetrzny, "label12", "Data powrotu:", 330, 28, 100, 20);
            radDtpDataPowrotuZSerwisuZewn = DodajKontrolke<RadDateTimePicker>(radGBSerwisZewnetrzny, "radDtpDataPowrotuZSerwisuZewn", null, 435, 25, 180, 22);
            label11 = DodajKontrolke<Label>(radGBSerwisZewnetrzny, "label11", "Numer serwisowy producenta:", 15, 59, 180, 20);
            radTxtNumerSerwisowyProducenta = DodajKontrolke<RadTextBoxControl>(radGBSerwisZewnetrzny, "radTxtNumerSerwisowyProducenta", null, 200, 56, 415, 22);
            label9 = DodajKontrolke<Label>(p, "label9", "Opis naprawy:", 10, 106, 120, 20);
            radTxtOpisNaprawy = DodajKontrolke<RadTextBoxControl>(p, "radTxtOpisNaprawy", null, 10, 126, 940, 80);
            radTxtOpisNaprawy.Multiline = true;
            radTxtOpisNaprawy.Size = new System.Drawing.Size(940, 80);
            radGroupBox6 = DodajGrupe(p, "radGroupBox6", "Zakres wykonanych prac", 10, 215, 940, 285);
            radGvZakresWykonanychPrac = DodajWypelniajaca<RadGridView>(radGroupBox6, "radGvZakresWykonanychPrac");
            label4 = DodajKontrolke<Label>(p, "label4", "Data zakończenia naprawy:", 10, 515, 170, 20);
            radDtpDataZakonczeniaNaprawy = DodajKontrolke<RadDateTimePicker>(p, "radDtpDataZakonczeniaNaprawy", null, 185, 512, 200, 22);

            // Page 4: Koszty, with its own pages
            radZakladkiKoszty = DodajWypelniajaca<RadPageView>(radPageViewPage4, "radZakladkiKoszty");
            radPageViewPageMaterialy = DodajStrone(radZakladkiKoszty, "radPageViewPageMaterialy", "Materiały");
            radPageViewPageUslugi = DodajStrone(radZakladkiKoszty, "radPageViewPageUslugi", "Usługi");
            radPageViewPagePodsumowanie = DodajStrone(radZakladkiKoszty, "radPageViewPagePodsumowanie", "Podsumowanie");
            radGvPodzespoly = DodajWypelniajaca<RadGridView>(radPageViewPageMaterialy, "radGvPodzespoly");
            radGvRoboczogodziny = DodajWypelniajaca<RadGridView>(radPageViewPageUslugi, "radGvRoboczogodziny");
            // Added after the grid, so it docks first and the grid fills the rest.
            radLlPobierzZNaprawy = DodajKontrolke<LinkLabel>(radPageViewPageUslugi, "radLlPobierzZNaprawy", "Pobierz z naprawy", 0, 0, 200, 24);
            radLlPobierzZNaprawy.Dock = DockStyle.Top;
            radLlPobierzZNaprawy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            p = radPageViewPagePodsumowanie;
            label6 = DodajKontrolke<Label>(p, "label6", "Koszt materiałów:", 10, 17, 150, 20);
            radMebKosztMaterialow = DodajKontrolke<RadMaskedEditBox>(p, "radMebKosztMaterialow", null, 165, 14, 140, 22);
            label19 = DodajKontrolke<Label>(p, "label19", "Koszt usług:", 10, 47, 150, 20);
            radMebKosztUslug = DodajKontrolke<RadMaskedEditBox>(p, "radMebKosztUslug", null, 165, 44, 140, 22);
            label20 = DodajKontrolke<Label>(p, "label20", "Koszt przesyłki:", 10, 77, 150, 20);
            radMebKosztPrzesylki = DodajKontrolke<RadMaskedEditBox>(p, "radMebKosztPrzesylki", null, 165, 74, 140, 22);
            label22 = DodajKontrolke<Label>(p, "label22", "Koszt dojazdu:", 10, 107, 150, 20);
            radMebKosztDojazdu = DodajKontrolke<RadMaskedEditBox>(p, "radMebKosztDojazdu", null, 165, 104, 140, 22);
            label29 = DodajKontrolke<Label>(p, "label29", "Inne (kwota, nazwa):", 10, 137, 150, 20);
            radMebKosztInne = DodajKontrolke<RadMaskedEditBox>(p, "radMebKosztInne", null, 165, 134, 140, 22);
            radTxtInne = DodajKontrolke<RadTextBoxControl>(p, "radTxtInne", null, 315, 134, 250, 22);
            label13 = DodajKontrolke<Label>(p, "label13", "Łączny koszt naprawy:", 10, 177, 150, 20);
            radMebLacznyKosztNaprawy = DodajKontrolke<RadMaskedEditBox>(p, "radMebLacznyKosztNaprawy", null, 165, 174, 140, 22);
            radGroupBox7 = DodajGrupe(p, "radGroupBox7", "Akceptacja kosztów", 10, 215, 555, 150);
            label23 = DodajKontrolke<Label>(radGroupBox7, "label23", "Data akceptacji:", 15, 28, 130, 20);
            radDtpDataAkceptacjiKosztowNaprawy = DodajKontrolke<RadDateTimePicker>(radGroupBox7, "radDtpDataAkceptacjiKosztowNaprawy", null, 155, 25, 200, 22);
            label24 = DodajKontrolke<Label>(radGroupBox7, "label24", "Akceptujący koszty:", 15, 58, 130, 20);
            radTxtAkceptujacyKoszty = DodajKontrolke<RadTextBoxControl>(radGroupBox7, "radTxtAkceptujacyKoszty", null, 155, 55, 380, 22);
            label27 = DodajKontrolke<Label>(radGroupBox7, "label27", "Forma akceptacji:", 15, 88, 130, 20);
            radDdlFormaAkceptacji = DodajKontrolke<RadDropDownList>(radGroupBox7, "radDdlFormaAkceptacji", null, 155, 85, 250, 22);
            label30 = DodajKontrolke<Label>(radGroupBox7, "label30", "Forma zapłaty:", 15, 118, 130, 20);
            radDdlFormaZaplaty = DodajKontrolke<RadDropDownList>(radGroupBox7, "radDdlFormaZaplaty", null, 155, 115, 250, 22);

            // Page 5: Wydanie
            p = radPageViewPage5;
            label14 = DodajKontrolke<Label>(p, "label14", "Data wydania:", 10, 15, 135, 20);
            radDtpDataWydania = DodajKontrolke<RadDateTimePicker>(p, "radDtpDataWydania", null, 150, 12, 200, 22);
            label18 = DodajKontrolke<Label>(p, "label18", "Odbierający:", 10, 45, 135, 20);
            radTxtOdbierajacy = DodajKontrolke<RadTextBoxControl>(p, "radTxtOdbierajacy", null, 150, 42, 320, 22);
            label25 = DodajKontrolke<Label>(p, "label25", "Sposób dostarczenia:", 10, 75, 135, 20);
            radDdlSposobDostarczeniaProduktu = DodajKontrolke<RadDropDownList>(p, "radDdlSposobDostarczeniaProduktu", null, 150, 72, 320, 22);
            radGBWydaneSkladniki = DodajGrupe(p, "radGBWydaneSkladniki", "Wydane składniki zestawu", 10, 102, 940, 300);
            radGvWydaneSkladnikiZestawu = DodajWypelniajaca<RadGridView>(radGBWydaneSkladniki, "radGvWydaneSkladnikiZestawu");
            radLlKontrolaWydania = DodajKontrolke<LinkLabel>(p, "radLlKontrolaWydania", "Kontrola wydania", 10, 415, 120, 18);
            radCbZgodnoscZZestawem = DodajKontrolke<RadCheckBox>(p, "radCbZgodnoscZZestawem", "Zgodność z zestawem przyjętym", 140, 413, 300, 20);
            radCbZgodaNaWyslaniePomimoNiezgodnosci = DodajKontrolke<RadCheckBox>(p, "radCbZgodaNaWyslaniePomimoNiezgodnosci", "Zgoda na wysłanie pomimo niezgodności", 10, 443, 330, 20);
            radGBPowodNiezgodnosci = DodajGrupe(p, "radGBPowodNiezgodnosci", "Powód niezgodności", 480, 408, 470, 90);
            radTxtPowodNiezgodnosci = DodajPoleWielowierszowe(radGBPowodNiezgodnosci, "radTxtPowodNiezgodnosci");
            radBtnWydanie = DodajKontrolke<RadButton>(p, "radBtnWydanie", "Wydanie (WZ)", 10, 510, 140, 30);
            radLlDrukujWydanieZSerwisu = DodajKontrolke<LinkLabel>(p, "radLlDrukujWydanieZSerwisu", "Drukuj wydanie", 165, 517, 110, 18);
            radLIUsunWydanie = DodajKontrolke<LinkLabel>(p, "radLIUsunWydanie", "Usuń wydanie", 285, 517, 110, 18);

            // Page 6: Faktura
            p = radPageViewPage6;
            radBtnFakturaPro = DodajKontrolke<RadButton>(p, "radBtnFakturaPro", "Faktura pro forma", 10, 15, 160, 30);
            radLlDrukujFakturePro = DodajKontrolke<LinkLabel>(p, "radLlDrukujFakturePro", "Drukuj fakturę pro forma", 185, 22, 170, 18);
            radBtnFaktura = DodajKontrolke<RadButton>(p, "radBtnFaktura", "Faktura sprzedaży", 10, 55, 160, 30);
            radLlDrukujFakture = DodajKontrolke<LinkLabel>(p, "radLlDrukujFakture", "Drukuj fakturę", 185, 62, 170, 18);
            radCbDopiszDoUwagDaneProduktu = DodajKontrolke<RadCheckBox>(p, "radCbDopiszDoUwagDaneProduktu", "Dopisz do uwag dane produktu", 10, 105, 300, 20);
            radCbDopiszDoUwagNumerSeryjny = DodajKontrolke<RadCheckBox>(p, "radCbDopiszDoUwagNumerSeryjny", "Dopisz do uwag numer seryjny", 10, 133, 300, 20);

            // Buttons at the bottom; added after the page view, so the panel docks first.
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Dock = DockStyle.Bottom;
            tableLayoutPanel1.Height = 42;
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            Controls.Add(tableLayoutPanel1);
            radBtnDruk = DodajWypelniajaca<RadButton>(tableLayoutPanel1, "radBtnDruk");
            radBtnDruk.Text = "Drukuj";
            tableLayoutPanel1.SetCellPosition(radBtnDruk, new TableLayoutPanelCellPosition(0, 0));
            radBtnZapisz = DodajWypelniajaca<RadButton>(tableLayoutPanel1, "radBtnZapisz");
            radBtnZapisz.Text = "Zapisz";
            tableLayoutPanel1.SetCellPosition(radBtnZapisz, new TableLayoutPanelCellPosition(2, 0));
            radBtnZamknij = DodajWypelniajaca<RadButton>(tableLayoutPanel1, "radBtnZamknij");
            radBtnZamknij.Text = "Zamknij";
            tableLayoutPanel1.SetCellPosition(radBtnZamknij, new TableLayoutPanelCellPosition(3, 0));


            // Optional dates show a check box and start unchecked; radDtDataPrzyjecia shows none.
            foreach (RadDateTimePicker oData in new[] { radDtpDataDostarczenia, radDtpNastepnyPrzeglad, radDtpDataWyslaniaDoSerwisuZewn,
                radDtpDataPowrotuZSerwisuZewn, radDtpDataZakonczeniaNaprawy, radDtpDataAkceptacjiKosztowNaprawy, radDtpDataWydania })
            {
                oData.ShowCheckBox = true;
                oData.ToggleStateChanged += radData_ToggleStateChanged;
            }
            // Money boxes: numeric, starting at 0.
            foreach (RadMaskedEditBox oKwota in new[] { radMebKosztMaterialow, radMebKosztUslug, radMebKosztPrzesylki, radMebKosztDojazdu, radMebKosztInne, radMebLacznyKosztNaprawy })
            {
                oKwota.MaskType = MaskType.Numeric;
                oKwota.Mask = "n2";
                oKwota.Value = 0m;
            }
            radACTProdukt.Delimiter = ';';
            radACTKlient.Delimiter = ';';

            // Grid columns (ids hidden)
            DodajKolumne(radGvDostarczoneSkladniki, KolumnaTekstowa("Skladnik"), "Składnik", 160);
            DodajKolumne(radGvDostarczoneSkladniki, KolumnaLiczbowa("Ilosc"), "Ilość", 60);
            DodajKolumne(radGvDostarczoneSkladniki, KolumnaTekstowa("SN"), "Numer seryjny", 100);
            DodajKolumne(radGvDostarczoneSkladniki, KolumnaTekstowa("Uwagi"), "Uwagi", 80);
            DodajKolumne(radGvDostarczoneSkladniki, KolumnaLiczbowa("id_tw"), "id_tw", 50, false);
            DodajKolumne(radGvStwierdzoneUsterki, KolumnaLiczbowa("Lp"), "Lp.", 40);
            DodajKolumne(radGvStwierdzoneUsterki, KolumnaTekstowa("Usterka"), "Usterka", 840);
            DodajKolumne(radGvZakresWykonanychPrac, KolumnaLiczbowa("Lp"), "Lp.", 40);
            DodajKolumne(radGvZakresWykonanychPrac, KolumnaTekstowa("RodzajUslugi"), "Rodzaj usługi", 400);
            DodajKolumne(radGvZakresWykonanychPrac, KolumnaLiczbowa("id_uslugi"), "id_uslugi", 50, false);
            DodajKolumne(radGvZakresWykonanychPrac, KolumnaLiczbowa("Koszt"), "Koszt", 100);
            DodajKolumne(radGvZakresWykonanychPrac, KolumnaTekstowa("Uwagi"), "Uwagi", 330);
            DodajKolumne(radGvPodzespoly, KolumnaLiczbowa("Lp"), "Lp.", 40);
            DodajKolumne(radGvPodzespoly, KolumnaTekstowa("Material"), "Materiał", 400);
            DodajKolumne(radGvPodzespoly, KolumnaLiczbowa("id_tw"), "id_tw", 50, false);
            DodajKolumne(radGvPodzespoly, KolumnaLiczbowa("Ilosc"), "Ilość", 80);
            DodajKolumne(radGvPodzespoly, KolumnaLiczbowa("Koszt"), "Koszt", 100);
            DodajKolumne(radGvPodzespoly, KolumnaTekstowa("Uwagi"), "Uwagi", 280);
            DodajKolumne(radGvRoboczogodziny, KolumnaLiczbowa("Lp"), "Lp.", 40);
            DodajKolumne(radGvRoboczogodziny, KolumnaTekstowa("Usluga"), "Usługa", 360);
            DodajKolumne(radGvRoboczogodziny, KolumnaLiczbowa("id_uslugi"), "id_uslugi", 50, false);
            DodajKolumne(radGvRoboczogodziny, KolumnaLiczbowa("Ilosc"), "Ilość", 80);
            DodajKolumne(radGvRoboczogodziny, KolumnaTekstowa("JM"), "J.m.", 50);
            DodajKolumne(radGvRoboczogodziny, KolumnaLiczbowa("Koszt"), "Koszt", 100);
            DodajKolumne(radGvRoboczogodziny, KolumnaTekstowa("Uwagi"), "Uwagi", 250);
            DodajKolumne(radGvWydaneSkladnikiZestawu, KolumnaLiczbowa("Lp"), "Lp.", 40);
            DodajKolumne(radGvWydaneSkladnikiZestawu, KolumnaTekstowa("Produkt"), "Produkt", 360);
            DodajKolumne(radGvWydaneSkladnikiZestawu, KolumnaLiczbowa("id_tw"), "id_tw", 50, false);
            DodajKolumne(radGvWydaneSkladnikiZestawu, KolumnaLiczbowa("Ilosc"), "Ilość", 80);
            DodajKolumne(radGvWydaneSkladnikiZestawu, KolumnaTekstowa("SN"), "Numer seryjny", 160);
            DodajKolumne(radGvWydaneSkladnikiZestawu, KolumnaTekstowa("Uwagi"), "Uwagi", 190);
            GridViewCheckBoxColumn oKolumnaOK = new GridViewCheckBoxColumn("OK");
            oKolumnaOK.ReadOnly = true;
            DodajKolumne(radGvWydaneSkladnikiZestawu, oKolumnaOK, "OK", 50);
            foreach (RadGridView oGrid in new[] { radGvDostarczoneSkladniki, radGvStwierdzoneUsterki, radGvZakresWykonanychPrac, radGvPodzespoly, radGvRoboczogodziny, radGvWydaneSkladnikiZestawu })
            {
                oGrid.AllowAddNewRow = true;
            }

            // Handlers
            Load += ZlecenieSerwisowe_Load;
            FormClosed += ZlecenieSerwisowe_FormClosed;
            radBtnZapisz.Click += radBtnZapisz_Click;
            radBtnZamknij.Click += radBtnZamknij_Click;
            radBtnDruk.Click += radBtnDruk_Click;
            radLlDodajKontrahenta.LinkClicked += radLlDodajKontrahenta_LinkClicked;
            radLlSzukajKontrahenta.LinkClicked += radLlSzukajKontrahenta_LinkClicked;
            radLlPokazKontrahenta.LinkClicked += radLlPokazKontrahenta_LinkClicked;
            radACTProdukt.TextChanged += radACTProdukt_TextChanged;
            radACTProdukt.Leave += radACTProdukt_Leave;
            radACTKlient.TextChanged += radACTKlient_TextChanged;
            radACTKlient.Leave += radACTKlient_Leave;
            radDtpDataDostarczenia.ToggleStateChanging += radDtpDataDostarczenia_ToggleStateChanging;
            radDtpDataWydania.ToggleStateChanging += radDtpDataWydania_ToggleStateChanging;
            radDtpDataAkceptacjiKosztowNaprawy.ToggleStateChanging += radDtpDataAkceptacjiKosztowNaprawy_ToggleStateChanging;
            radBtnPrzyjecie.Click += radBtnPrzyjecie_Click;
            radLBDrukujPrzyjecie.LinkClicked += radLBDrukujPrzyjecie_LinkClicked;
            radLBWyczyscPrzyjecie.LinkClicked += radLBWyczyscPrzyjecie_LinkClicked;
            radBtnEkspertyza.Click += radBtnEkspertyza_Click;
            radLlDrukujEkspertyze.LinkClicked += radLlDrukujEkspertyze_LinkClicked;
            radCbPrzeglad.ToggleStateChanged += radCbPrzeglad_ToggleStateChanged;
            radCbNaprawaZewnetrzna.ToggleStateChanged += radCbNaprawaZewnetrzna_ToggleStateChanged;
            radLlPobierzZNaprawy.LinkClicked += radLlPobierzZNaprawy_LinkClicked;
            radMebKosztMaterialow.ValueChanged += Koszty_ValueChanged;
            radMebKosztUslug.ValueChanged += Koszty_ValueChanged;
            radMebKosztPrzesylki.ValueChanged += Koszty_ValueChanged;
            radMebKosztDojazdu.ValueChanged += Koszty_ValueChanged;
            radMebKosztInne.ValueChanged += Koszty_ValueChanged;
            radLlKontrolaWydania.LinkClicked += radLlKontrolaWydania_LinkClicked;
            radCbZgodnoscZZestawem.ToggleStateChanged += radCbZgodnoscZZestawem_ToggleStateChanged;
            radCbZgodaNaWyslaniePomimoNiezgodnosci.ToggleStateChanged += radCbZgodaNaWyslaniePomimoNiezgodnosci_ToggleStateChanged;
            radBtnWydanie.Click += radBtnWydanie_Click;
            radLlDrukujWydanieZSerwisu.LinkClicked += radLlDrukujWydanieZSerwisu_LinkClicked;
            radLIUsunWydanie.LinkClicked += lbUsunWydanie_LinkClicked;
            radBtnFakturaPro.Click += radBtnFakturaPro_Click;
            radLlDrukujFakturePro.LinkClicked += radLlDrukujFakturePro_LinkClicked;
            radBtnFaktura.Click += radBtnFaktura_Click;
            radLlDrukujFakture.LinkClicked += radLlDrukujFakture_LinkClicked;
            radGvDostarczoneSkladniki.CellEditorInitialized += radGvDostarczoneSkladniki_CellEditorInitialized;
            radGvDostarczoneSkladniki.EditorRequired += radGvDostarczoneSkladniki_EditorRequired;
            radGvDostarczoneSkladniki.CellValueChanged += radGvDostarczoneSkladniki_CellValueChanged;
            radGvDostarczoneSkladniki.CellValidating += radGvDostarczoneSkladniki_CellValidating;
            radGvDostarczoneSkladniki.RowValidating += radGvDostarczoneSkladniki_RowValidating;
            radGvDostarczoneSkladniki.DefaultValuesNeeded += radGvDostarczoneSkladniki_DefaultValuesNeeded;
            radGvStwierdzoneUsterki.DefaultValuesNeeded += radGvStwierdzoneUsterki_DefaultValuesNeeded;
            radGvZakresWykonanychPrac.CellEditorInitialized += radGvZakresWykonanychPrac_CellEditorInitialized;
            radGvZakresWykonanychPrac.EditorRequired += radGvZakresWykonanychPrac_EditorRequired;
            radGvZakresWykonanychPrac.CellValueChanged += radGvZakresWykonanychPrac_CellValueChanged;
            radGvZakresWykonanychPrac.DefaultValuesNeeded += radGvZakresWykonanychPrac_DefaultValuesNeeded;
            radGvPodzespoly.CellEditorInitialized += radGvPodzespoly_CellEditorInitialized;
            radGvPodzespoly.EditorRequired += radGvPodzespoly_EditorRequired;
            radGvPodzespoly.CellValueChanged += radGvPodzespoly_CellValueChanged;
            radGvPodzespoly.DefaultValuesNeeded += radGvPodzespoly_DefaultValuesNeeded;
            radGvPodzespoly.RowsChanged += radGvPodzespoly_RowsChanged;
            radGvRoboczogodziny.CellEditorInitialized += radGvRoboczogodziny_CellEditorInitialized;
            radGvRoboczogodziny.EditorRequired += radGvRoboczogodziny_EditorRequired;
            radGvRoboczogodziny.CellValueChanged += radGvRoboczogodziny_CellValueChanged;
            radGvRoboczogodziny.DefaultValuesNeeded += radGvRoboczogodziny_DefaultValuesNeeded;
            radGvRoboczogodziny.RowsChanged += radGvRoboczogodziny_RowsChanged;
            radGvWydaneSkladnikiZestawu.CellEditorInitialized += radGvWydaneSkladnikiZestawu_CellEditorInitialized;
            radGvWydaneSkladnikiZestawu.EditorRequired += radGvWydaneSkladnikiZestawu_EditorRequired;
            radGvWydaneSkladnikiZestawu.CellValueChanged += radGvWydaneSkladnikiZestawu_CellValueChanged;
            radGvWydaneSkladnikiZestawu.CellValidating += radGvWydaneSkladnikiZestawu_CellValidating;
            radGvWydaneSkladnikiZestawu.RowValidating += radGvWydaneSkladnikiZestawu_RowValidating;
            radGvWydaneSkladnikiZestawu.DefaultValuesNeeded += radGvWydaneSkladnikiZestawu_DefaultValuesNeeded;
            radGvWydaneSkladnikiZestawu.UserAddingRow += radGvWydaneSkladnikiZestawu_UserAddingRow;
            radGvWydaneSkladnikiZestawu.UserAddedRow += radGvWydaneSkladnikiZestawu_UserAddedRow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
