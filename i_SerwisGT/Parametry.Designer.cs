using System.Windows.Forms;
using Telerik.WinControls.UI;
using static PomocneRad.Uklad;

namespace i_SerwisGT
{
    partial class Parametry
    {
        /// <summary>
        /// Creates, names, captions and places every control declared in Parametry.cs and wires
        /// its handlers. Fields, handlers and Dispose live in Parametry.cs.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // The size comes first, so anchored controls keep their distances to the edges.
            Name = "Parametry";
            Text = "Parametry";
            ClientSize = new System.Drawing.Size(704, 481);
            StartPosition = FormStartPosition.CenterParent;

            radPageView1 = new RadPageView();
            radPageView1.Name = "radPageView1";
            radPageView1.Location = new System.Drawing.Point(0, 0);
            radPageView1.Size = new System.Drawing.Size(704, 436);
            radPageView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(radPageView1);
            radPageViewPageAutomatyzacja = DodajStrone(radPageView1, "radPageViewPageAutomatyzacja", "Automatyzacja");
            radPageViewPageSlowniki = DodajStrone(radPageView1, "radPageViewPageSlowniki", "Słowniki");
            radPageViewPageNowe = DodajStrone(radPageView1, "radPageViewPageNowe", "Nowe");
            radPageViewPageWydruki = DodajStrone(radPageView1, "radPageViewPageWydruki", "Wydruki");
            radPageViewWyszukiwanie = DodajStrone(radPageView1, "radPageViewWyszukiwanie", "Wyszukiwanie");
            radZapisz = DodajKontrolke<RadButton>(this, "radZapisz", "Zapisz", 584, 444, 110, 28);
            radZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // Automatyzacja
            Control p = radPageViewPageAutomatyzacja;
            radCBAutoStart = DodajKontrolke<RadCheckBox>(p, "radCBAutoStart", "Automatyczny start programu", 10, 12, 400, 20);
            radGroupBox1 = DodajGrupe(p, "radGroupBox1", "Lista zleceń", 10, 40, 670, 180);
            radCBAutoRefresh = DodajKontrolke<RadCheckBox>(radGroupBox1, "radCBAutoRefresh", "Automatyczne odświeżanie listy", 15, 25, 350, 20);
            radCBPamietanieDaty = DodajKontrolke<RadCheckBox>(radGroupBox1, "radCBPamietanieDaty", "Pamiętaj zakres dat listy", 15, 50, 350, 20);
            panelDaty_DIFF = DodajKontrolke<Panel>(radGroupBox1, "panelDaty_DIFF", null, 35, 75, 400, 60);
            panelDaty_DIFF.Enabled = false;
            radLabel1 = DodajKontrolke<RadLabel>(panelDaty_DIFF, "radLabel1", "Data od: dziś +", 0, 5, 110, 20);
            radSpinDataOd = DodajKontrolke<RadSpinEditor>(panelDaty_DIFF, "radSpinDataOd", null, 115, 3, 80, 22);
            radLabel5 = DodajKontrolke<RadLabel>(panelDaty_DIFF, "radLabel5", "dni", 200, 5, 40, 20);
            radLabel2 = DodajKontrolke<RadLabel>(panelDaty_DIFF, "radLabel2", "Data do: dziś +", 0, 34, 110, 20);
            radSpinDataDo = DodajKontrolke<RadSpinEditor>(panelDaty_DIFF, "radSpinDataDo", null, 115, 32, 80, 22);
            radLabel6 = DodajKontrolke<RadLabel>(panelDaty_DIFF, "radLabel6", "dni", 200, 34, 40, 20);
            radLabel4 = DodajKontrolke<RadLabel>(radGroupBox1, "radLabel4", "Podwójne kliknięcie na liście:", 15, 145, 190, 20);
            radRBEdit = DodajKontrolke<RadRadioButton>(radGroupBox1, "radRBEdit", "Edycja zlecenia", 210, 145, 140, 20);
            radRBShow = DodajKontrolke<RadRadioButton>(radGroupBox1, "radRBShow", "Podgląd zlecenia", 360, 145, 140, 20);
            // ZasilKontrolki sets only radRBEdit, so the other option is the designer default.
            radRBShow.IsChecked = true;
            radLabel3 = DodajKontrolke<RadLabel>(p, "radLabel3", "Magazyn:", 10, 233, 100, 20);
            radDDLMagazyny = DodajKontrolke<RadDropDownList>(p, "radDDLMagazyny", null, 115, 231, 300, 22);
            radCBZamykajPoZapisie = DodajKontrolke<RadCheckBox>(p, "radCBZamykajPoZapisie", "Zamykaj zlecenie po zapisie", 10, 268, 500, 20);
            radCBZastepujNieaktywneUslJedn = DodajKontrolke<RadCheckBox>(p, "radCBZastepujNieaktywneUslJedn", "Towary zablokowane jako usługi jednorazowe", 10, 294, 500, 20);
            radCBPominKontroleWydan = DodajKontrolke<RadCheckBox>(p, "radCBPominKontroleWydan", "Pomijaj kontrolę wydania", 10, 320, 500, 20);

            // Słowniki: list, new entry, add, remove
            p = radPageViewPageSlowniki;
            label8 = DodajKontrolke<Label>(p, "label8", "Status:", 10, 18, 135, 20);
            radDdlStatus = DodajKontrolke<RadDropDownList>(p, "radDdlStatus", null, 150, 15, 200, 22);
            radTextBox1 = DodajKontrolke<RadTextBox>(p, "radTextBox1", null, 360, 15, 160, 22);
            radButton3 = DodajKontrolke<RadButton>(p, "radButton3", "Dodaj", 525, 14, 70, 24);
            radButton4 = DodajKontrolke<RadButton>(p, "radButton4", "Usuń", 600, 14, 70, 24);
            label30 = DodajKontrolke<Label>(p, "label30", "Forma zapłaty:", 10, 53, 135, 20);
            radDdlFormaZaplaty = DodajKontrolke<RadDropDownList>(p, "radDdlFormaZaplaty", null, 150, 50, 200, 22);
            radTextBox2 = DodajKontrolke<RadTextBox>(p, "radTextBox2", null, 360, 50, 160, 22);
            radButton5 = DodajKontrolke<RadButton>(p, "radButton5", "Dodaj", 525, 49, 70, 24);
            radButton6 = DodajKontrolke<RadButton>(p, "radButton6", "Usuń", 600, 49, 70, 24);
            label27 = DodajKontrolke<Label>(p, "label27", "Forma akceptacji:", 10, 88, 135, 20);
            radDdlFormaAkceptacji = DodajKontrolke<RadDropDownList>(p, "radDdlFormaAkceptacji", null, 150, 85, 200, 22);
            radTextBox3 = DodajKontrolke<RadTextBox>(p, "radTextBox3", null, 360, 85, 160, 22);
            radButton7 = DodajKontrolke<RadButton>(p, "radButton7", "Dodaj", 525, 84, 70, 24);
            radButton8 = DodajKontrolke<RadButton>(p, "radButton8", "Usuń", 600, 84, 70, 24);
            label25 = DodajKontrolke<Label>(p, "label25", "Sposób dostarczenia:", 10, 123, 135, 20);
            radDdlSposobDostarczeniaProduktu = DodajKontrolke<RadDropDownList>(p, "radDdlSposobDostarczeniaProduktu", null, 150, 120, 200, 22);
            radTextBox4 = DodajKontrolke<RadTextBox>(p, "radTextBox4", null, 360, 120, 160, 22);
            radButton9 = DodajKontrolke<RadButton>(p, "radButton9", "Dodaj", 525, 119, 70, 24);
            radButton10 = DodajKontrolke<RadButton>(p, "radButton10", "Usuń", 600, 119, 70, 24);

            // Nowe: defaults of a new order
            radPageView2 = DodajWypelniajaca<RadPageView>(radPageViewPageNowe, "radPageView2");
            radPageViewPage1 = DodajStrone(radPageView2, "radPageViewPage1", "Przyjęcie");
            radPageViewPage2 = DodajStrone(radPageView2, "radPageViewPage2", "Rodzaj naprawy");
            radPageViewPage3 = DodajStrone(radPageView2, "radPageViewPage3", "Naprawa");
            p = radPageViewPage1;
            radGroupBox3 = DodajGrupe(p, "radGroupBox3", "Data przyjęcia", 10, 10, 300, 80);
            radRBDataAktualna = DodajKontrolke<RadRadioButton>(radGroupBox3, "radRBDataAktualna", "Data dzisiejsza", 15, 25, 250, 20);
            radRBDataCzysta = DodajKontrolke<RadRadioButton>(radGroupBox3, "radRBDataCzysta", "Pusta", 15, 50, 250, 20);
            radRBDataCzysta.IsChecked = true;
            radGroupBox2 = DodajGrupe(p, "radGroupBox2", "Przyjmujący", 320, 10, 300, 80);
            radRBPrzyjmujacyZalogowany = DodajKontrolke<RadRadioButton>(radGroupBox2, "radRBPrzyjmujacyZalogowany", "Zalogowany operator", 15, 25, 250, 20);
            radRBPrzyjmujacyCzysta = DodajKontrolke<RadRadioButton>(radGroupBox2, "radRBPrzyjmujacyCzysta", "Puste", 15, 50, 250, 20);
            radRBPrzyjmujacyCzysta.IsChecked = true;
            radGBPriorytet = DodajGrupe(p, "radGBPriorytet", "Priorytet", 10, 100, 300, 80);
            radRBPriorytetNormalny = DodajKontrolke<RadRadioButton>(radGBPriorytet, "radRBPriorytetNormalny", "Normalny", 15, 25, 250, 20);
            radRbPriorytetWysoki = DodajKontrolke<RadRadioButton>(radGBPriorytet, "radRbPriorytetWysoki", "Wysoki", 15, 50, 250, 20);
            label6 = DodajKontrolke<Label>(p, "label6", "Status:", 320, 113, 60, 20);
            radDropDownList6 = DodajKontrolke<RadDropDownList>(p, "radDropDownList6", null, 385, 110, 235, 22);
            // No list fills it: the default status is typed.
            radDropDownList6.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDown;
            radGBRodzajNaprawy = DodajGrupe(radPageViewPage2, "radGBRodzajNaprawy", "Rodzaj naprawy", 10, 10, 300, 110);
            radCBGwarancyjna = DodajKontrolke<RadCheckBox>(radGBRodzajNaprawy, "radCBGwarancyjna", "Gwarancyjna", 15, 25, 250, 20);
            radCBPogwarancyjna = DodajKontrolke<RadCheckBox>(radGBRodzajNaprawy, "radCBPogwarancyjna", "Pogwarancyjna", 15, 51, 250, 20);
            radCBPrzeglad = DodajKontrolke<RadCheckBox>(radGBRodzajNaprawy, "radCBPrzeglad", "Przegląd", 15, 77, 250, 20);
            radCBNaprawaWlasna = DodajKontrolke<RadCheckBox>(radPageViewPage3, "radCBNaprawaWlasna", "Naprawa własna", 10, 15, 250, 20);
            radCBNaprawaZewnetrzna = DodajKontrolke<RadCheckBox>(radPageViewPage3, "radCBNaprawaZewnetrzna", "Naprawa zewnętrzna", 10, 41, 250, 20);

            // Wydruki: one page per document
            radPageView3 = DodajWypelniajaca<RadPageView>(radPageViewPageWydruki, "radPageView3");
            radPageViewPage4 = DodajStrone(radPageView3, "radPageViewPage4", "Zlecenie");
            radPageViewPage5 = DodajStrone(radPageView3, "radPageViewPage5", "Przyjęcie");
            radPageViewPage6 = DodajStrone(radPageView3, "radPageViewPage6", "Ekspertyza");
            radPageViewPage7 = DodajStrone(radPageView3, "radPageViewPage7", "Wydanie");
            radPageViewPage8 = DodajStrone(radPageView3, "radPageViewPage8", "Faktura pro forma");
            radPageViewPage9 = DodajStrone(radPageView3, "radPageViewPage9", "Faktura sprzedaży");
            p = radPageViewPage4;
            label7 = DodajKontrolke<Label>(p, "label7", "Ilość kopii:", 10, 18, 110, 20);
            radZlecenieIleSztuk = DodajKontrolke<RadSpinEditor>(p, "radZlecenieIleSztuk", null, 125, 15, 80, 22);
            label9 = DodajKontrolke<Label>(p, "label9", "Drukarka:", 10, 48, 110, 20);
            radZlecenieDrukarka = DodajKontrolke<RadTextBox>(p, "radZlecenieDrukarka", null, 125, 45, 350, 22);
            radBtnDrukarki = DodajKontrolke<RadButton>(p, "radBtnDrukarki", "Wybierz...", 480, 44, 90, 24);
            label10 = DodajKontrolke<Label>(p, "label10", "Wzorzec:", 10, 78, 110, 20);
            radDDLZlecenieWzorzec = DodajKontrolke<RadDropDownList>(p, "radDDLZlecenieWzorzec", null, 125, 75, 350, 22);
            // The other documents: own settings box, then a panel that follows it.
            radCBWlasnePrzyjecie = DodajKontrolke<RadCheckBox>(radPageViewPage5, "radCBWlasnePrzyjecie", "Własne ustawienia wydruku przyjęcia", 10, 12, 400, 20);
            panelPrzyjecie = DodajKontrolke<Panel>(radPageViewPage5, "panelPrzyjecie", null, 0, 38, 640, 110);
            label11 = DodajKontrolke<Label>(panelPrzyjecie, "label11", "Ilość kopii:", 10, 8, 110, 20);
            radPrzyjecie_IleSztuk = DodajKontrolke<RadSpinEditor>(panelPrzyjecie, "radPrzyjecie_IleSztuk", null, 125, 5, 80, 22);
            label12 = DodajKontrolke<Label>(panelPrzyjecie, "label12", "Drukarka:", 10, 38, 110, 20);
            radPrzyjecie_Drukarka = DodajKontrolke<RadTextBox>(panelPrzyjecie, "radPrzyjecie_Drukarka", null, 125, 35, 350, 22);
            radBtn_Przyjecie_Drukarka = DodajKontrolke<RadButton>(panelPrzyjecie, "radBtn_Przyjecie_Drukarka", "Wybierz...", 480, 34, 90, 24);
            label13 = DodajKontrolke<Label>(panelPrzyjecie, "label13", "Wzorzec:", 10, 68, 110, 20);
            radDDLPrzyjecie_Wzorzec = DodajKontrolke<RadDropDownList>(panelPrzyjecie, "radDDLPrzyjecie_Wzorzec", null, 125, 65, 350, 22);
            radCBWlasneEkspertyza = DodajKontrolke<RadCheckBox>(radPageViewPage6, "radCBWlasneEkspertyza", "Własne ustawienia wydruku ekspertyzy", 10, 12, 400, 20);
            panelEkspertyza = DodajKontrolke<Panel>(radPageViewPage6, "panelEkspertyza", null, 0, 38, 640, 110);
            label14 = DodajKontrolke<Label>(panelEkspertyza, "label14", "Ilość kopii:", 10, 8, 110, 20);
            radEkspertyza_IleSztuk = DodajKontrolke<RadSpinEditor>(panelEkspertyza, "radEkspertyza_IleSztuk", null, 125, 5, 80, 22);
            label15 = DodajKontrolke<Label>(panelEkspertyza, "label15", "Drukarka:", 10, 38, 110, 20);
            radEkspertyza_Drukarka = DodajKontrolke<RadTextBox>(panelEkspertyza, "radEkspertyza_Drukarka", null, 125, 35, 350, 22);
            radBtn_Ekspertyza_Drukarka = DodajKontrolke<RadButton>(panelEkspertyza, "radBtn_Ekspertyza_Drukarka", "Wybierz...", 480, 34, 90, 24);
            label16 = DodajKontrolke<Label>(panelEkspertyza, "label16", "Wzorzec:", 10, 68, 110, 20);
            radDDLEkspertyza_Wzorzec = DodajKontrolke<RadDropDownList>(panelEkspertyza, "radDDLEkspertyza_Wzorzec", null, 125, 65, 350, 22);
            radCBWlasneWydanie = DodajKontrolke<RadCheckBox>(radPageViewPage7, "radCBWlasneWydanie", "Własne ustawienia wydruku wydania", 10, 12, 400, 20);
            panelWydanie = DodajKontrolke<Panel>(radPageViewPage7, "panelWydanie", null, 0, 38, 640, 110);
            label17 = DodajKontrolke<Label>(panelWydanie, "label17", "Ilość kopii:", 10, 8, 110, 20);
            radWydanie_IleSztuk = DodajKontrolke<RadSpinEditor>(panelWydanie, "radWydanie_IleSztuk", null, 125, 5, 80, 22);
            label18 = DodajKontrolke<Label>(panelWydanie, "label18", "Drukarka:", 10, 38, 110, 20);
            radWydanie_Drukarka = DodajKontrolke<RadTextBox>(panelWydanie, "radWydanie_Drukarka", null, 125, 35, 350, 22);
            radBtn_Wydanie_Drukarka = DodajKontrolke<RadButton>(panelWydanie, "radBtn_Wydanie_Drukarka", "Wybierz...", 480, 34, 90, 24);
            label19 = DodajKontrolke<Label>(panelWydanie, "label19", "Wzorzec:", 10, 68, 110, 20);
            radDDLWydanie_Wzorzec = DodajKontrolke<RadDropDownList>(panelWydanie, "radDDLWydanie_Wzorzec", null, 125, 65, 350, 22);
            radCBWlasneProforma = DodajKontrolke<RadCheckBox>(radPageViewPage8, "radCBWlasneProforma", "Własne ustawienia wydruku faktury pro forma", 10, 12, 400, 20);
            panelProforma = DodajKontrolke<Panel>(radPageViewPage8, "panelProforma", null, 0, 38, 640, 110);
            label20 = DodajKontrolke<Label>(panelProforma, "label20", "Ilość kopii:", 10, 8, 110, 20);
            radProForma_IleSztuk = DodajKontrolke<RadSpinEditor>(panelProforma, "radProForma_IleSztuk", null, 125, 5, 80, 22);
            label21 = DodajKontrolke<Label>(panelProforma, "label21", "Drukarka:", 10, 38, 110, 20);
            radProForma_Drukarka = DodajKontrolke<RadTextBox>(panelProforma, "radProForma_Drukarka", null, 125, 35, 350, 22);
            radBtn_ProForma_Drukarka = DodajKontrolke<RadButton>(panelProforma, "radBtn_ProForma_Drukarka", "Wybierz...", 480, 34, 90, 24);
            label22 = DodajKontrolke<Label>(panelProforma, "label22", "Wzorzec:", 10, 68, 110, 20);
            radDDLProForma_Wzorzec = DodajKontrolke<RadDropDownList>(panelProforma, "radDDLProForma_Wzorzec", null, 125, 65, 350, 22);
            radCBWlasneFS = DodajKontrolke<RadCheckBox>(radPageViewPage9, "radCBWlasneFS", "Własne ustawienia wydruku faktury sprzedaży", 10, 12, 400, 20);
            panelFS = DodajKontrolke<Panel>(radPageViewPage9, "panelFS", null, 0, 38, 640, 110);
            label23 = DodajKontrolke<Label>(panelFS, "label23", "Ilość kopii:", 10, 8, 110, 20);
            radFS_IleSztuk = DodajKontrolke<RadSpinEditor>(panelFS, "radFS_IleSztuk", null, 125, 5, 80, 22);
            label24 = DodajKontrolke<Label>(panelFS, "label24", "Drukarka:", 10, 38, 110, 20);
            radFS_Drukarka = DodajKontrolke<RadTextBox>(panelFS, "radFS_Drukarka", null, 125, 35, 350, 22);
            radBtnFS_Drukarka = DodajKontrolke<RadButton>(panelFS, "radBtnFS_Drukarka", "Wybierz...", 480, 34, 90, 24);
            label26 = DodajKontrolke<Label>(panelFS, "label26", "Wzorzec:", 10, 68, 110, 20);
            radDDLFS_Wzorzec = DodajKontrolke<RadDropDownList>(panelFS, "radDDLFS_Wzorzec", null, 125, 65, 350, 22);
            // Each panel starts as its unchecked box says; ZasilKontrolki sets both afterwards.
            panelPrzyjecie.Enabled = panelEkspertyza.Enabled = panelWydanie.Enabled = panelProforma.Enabled = panelFS.Enabled = false;
            printDialogZlecenie = new PrintDialog();
            printDialogPrzyjecie = new PrintDialog();
            printDialogEkspertyza = new PrintDialog();
            printDialogWydanie = new PrintDialog();
            printDialogProForma = new PrintDialog();
            printDialogFS = new PrintDialog();

            // Wyszukiwanie: each L/A pair in its own group box
            p = radPageViewWyszukiwanie;
            radGroupBox4 = DodajGrupe(p, "radGroupBox4", "Produkty", 10, 10, 215, 80);
            radRBDopasowanieProduktyL = DodajKontrolke<RadRadioButton>(radGroupBox4, "radRBDopasowanieProduktyL", "Lista podpowiedzi", 15, 25, 180, 20);
            radRBDopasowanieProduktyA = DodajKontrolke<RadRadioButton>(radGroupBox4, "radRBDopasowanieProduktyA", "Dopełnianie", 15, 50, 180, 20);
            radGroupBox5 = DodajGrupe(p, "radGroupBox5", "Usługi", 235, 10, 215, 80);
            radRBDopasowanieUslugiL = DodajKontrolke<RadRadioButton>(radGroupBox5, "radRBDopasowanieUslugiL", "Lista podpowiedzi", 15, 25, 180, 20);
            radRBDopasowanieUslugiA = DodajKontrolke<RadRadioButton>(radGroupBox5, "radRBDopasowanieUslugiA", "Dopełnianie", 15, 50, 180, 20);
            radGroupBox6 = DodajGrupe(p, "radGroupBox6", "Kontrahenci", 460, 10, 215, 80);
            radRBDopasowanieKhL = DodajKontrolke<RadRadioButton>(radGroupBox6, "radRBDopasowanieKhL", "Lista podpowiedzi", 15, 25, 180, 20);
            radRBDopasowanieKhA = DodajKontrolke<RadRadioButton>(radGroupBox6, "radRBDopasowanieKhA", "Dopełnianie", 15, 50, 180, 20);

            // Day offsets and copy counts
            foreach (RadSpinEditor oSpin in new[] { radSpinDataOd, radSpinDataDo })
            {
                oSpin.Minimum = -3650;
                oSpin.Maximum = 3650;
            }
            foreach (RadSpinEditor oSpin in new[] { radZlecenieIleSztuk, radPrzyjecie_IleSztuk, radEkspertyza_IleSztuk, radWydanie_IleSztuk, radProForma_IleSztuk, radFS_IleSztuk })
            {
                oSpin.Minimum = 0;
                oSpin.Maximum = 99;
            }


            radZapisz.Click += radZapisz_Click;
            radCBPamietanieDaty.ToggleStateChanged += radCBPamietanieDaty_ToggleStateChanged;
            radBtnDrukarki.Click += radBtnDrukarki_Click;
            radCBWlasnePrzyjecie.ToggleStateChanged += radCBWlasnePrzyjecie_ToggleStateChanged;
            radBtn_Przyjecie_Drukarka.Click += radBtn_Przyjecie_Drukarka_Click;
            radCBWlasneEkspertyza.ToggleStateChanged += radCBWlasneEkspertyza_ToggleStateChanged;
            radBtn_Ekspertyza_Drukarka.Click += radBtn_Ekspertyza_Drukarka_Click;
            radCBWlasneWydanie.ToggleStateChanged += radCBWlasneWydanie_ToggleStateChanged;
            radBtn_Wydanie_Drukarka.Click += radBtn_Wydanie_Drukarka_Click;
            radCBWlasneProforma.ToggleStateChanged += radCBWlasneProforma_ToggleStateChanged;
            radBtn_ProForma_Drukarka.Click += radBtn_ProForma_Drukarka_Click;
            radCBWlasneFS.ToggleStateChanged += radCBWlasneFS_ToggleStateChanged;
            radBtnFS_Drukarka.Click += radBtnFS_Drukarka_Click;
        }
    }
}
