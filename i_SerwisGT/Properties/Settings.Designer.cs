namespace i_SerwisGT.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoStart {
            get {
                return ((bool)(this["AutoStart"]));
            }
            set {
                this["AutoStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("i-Serwis GT")]
        public string Nazwa {
            get {
                return ((string)(this["Nazwa"]));
            }
            set {
                this["Nazwa"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.10")]
        public string Wersja {
            get {
                return ((string)(this["Wersja"]));
            }
            set {
                this["Wersja"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Opis programu")]
        public string Opis {
            get {
                return ((string)(this["Opis"]));
            }
            set {
                this["Opis"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\"Przykład\" Sp. z o.o.|00-000 Miasto|ul. Przykładowa 1")]
        public string DaneDystrybutora {
            get {
                return ((string)(this["DaneDystrybutora"]));
            }
            set {
                this["DaneDystrybutora"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("--zaszyfrowany string----")]
        public string StringPolaczenia {
            get {
                return ((string)(this["StringPolaczenia"]));
            }
            set {
                this["StringPolaczenia"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("--zaszyfrowany string----")]
        public string LogonUser {
            get {
                return ((string)(this["LogonUser"]));
            }
            set {
                this["LogonUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("--numer programu---<PROGRAM_ID>")]
        public string DBKey {
            get {
                return ((string)(this["DBKey"]));
            }
            set {
                this["DBKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<DEMO_KEY>")]
        public string DemoKey {
            get {
                return ((string)(this["DemoKey"]));
            }
            set {
                this["DemoKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Licencja {
            get {
                return ((string)(this["Licencja"]));
            }
            set {
                this["Licencja"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string gvDane_Ustawienia {
            get {
                return ((string)(this["gvDane_Ustawienia"]));
            }
            set {
                this["gvDane_Ustawienia"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<RadGridView Text=\"gvDane\" BackColor=\"191, 219, 255\" ForeColor=\"Black\" Font=\"Segoe U" +
            "I, 8.25pt\" Cursor=\"Default\" RightToLeft=\"No\" TabIndex=\"1\" ImeMode=\"NoControl\">\r\n  <Maste" +
            "rTemplate AllowDragToGroup=\"False\" AllowDeleteRow=\"False\" AllowAddNewRow=\"False\" Enab" +
            "leGrouping=\"False\" ShowRowHeaderColumn=\"False\" ReadOnly=\"True\">\r\n    <Columns>\r\n      <Tel" +
            "erik.WinControls.UI.GridViewDecimalColumn Width=\"131\" FieldName=\"id_zlecenia_serwisowe" +
            "go\" Name=\"id_zlecenia_serwisowego\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=" +
            "\"id_zlecenia_serwisowego\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=" +
            "\"130\" FieldName=\"NrZleceniaSerwisowego\" Name=\"NrZleceniaSerwisowego\" IsAutoGenerated=\"" +
            "True\" IsVisible=\"True\" HeaderText=\"nr zlecenia serwisowego\" />\r\n      <Telerik.WinContro" +
            "ls.UI.GridViewDateTimeColumn Width=\"75\" FieldName=\"DataPrzyjecia\" Name=\"DataPrzyjecia" +
            "\" SortOrder=\"Ascending\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Data przyj" +
            "ęcia\" FormatString=\"{0:d}\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Widt" +
            "h=\"67\" FieldName=\"Przyjmujacy\" Name=\"Przyjmujacy\" IsAutoGenerated=\"True\" IsVisible=\"T" +
            "rue\" HeaderText=\"Przyjmujący\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Wi" +
            "dth=\"39\" FieldName=\"Status\" Name=\"Status\" IsAutoGenerated=\"True\" IsVisible=\"True\" Head" +
            "erText=\"Status\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=\"51\" Fie" +
            "ldName=\"Priorytet\" Name=\"Priorytet\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText" +
            "=\"Priorytet\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"48\" FieldNa" +
            "me=\"Produkt\" Name=\"Produkt\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Produk" +
            "t\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"79\" FieldName=\"Numer" +
            "Seryjny\" Name=\"NumerSeryjny\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Nume" +
            "r seryjny\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"36\" FieldName=" +
            "\"Klient\" Name=\"Klient\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Klient\" />\r" +
            "\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"100\" FieldName=\"OsobaDoKonta" +
            "ktu\" Name=\"OsobaDoKontaktu\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Osoba" +
            " do kontaktu\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"47\" FieldName" +
            "=\"Kontakt\" Name=\"Kontakt\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Kontakt\" " +
            "/>\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn Width=\"96\" FieldName=\"DataDostarcz" +
            "enia\" Name=\"DataDostarczenia\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Data " +
            "dostarczenia\" FormatString=\"{0:d}\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColu" +
            "mn Width=\"60\" FieldName=\"Dostarczyl\" Name=\"Dostarczyl\" IsAutoGenerated=\"True\" IsVisibl" +
            "e=\"False\" HeaderText=\"Dostarczył\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColum" +
            "n Width=\"115\" FieldName=\"DostarczoneSkladniki\" Name=\"DostarczoneSkladniki\" IsAutoGenerat" +
            "ed=\"True\" IsVisible=\"False\" HeaderText=\"Dostarczone składniki\" />\r\n      <Telerik.WinCon" +
            "trols.UI.GridViewTextBoxColumn Width=\"66\" FieldName=\"OpisUsterki\" Name=\"OpisUsterki\" IsAut" +
            "oGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Opis usterki\" />\r\n      <Telerik.WinContr" +
            "ols.UI.GridViewDecimalColumn Width=\"66\" FieldName=\"id_przyjecia\" Name=\"id_przyjecia\" IsA" +
            "utoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"id_przyjecia\" />\r\n      <Telerik.WinCon" +
            "trols.UI.GridViewCheckBoxColumn Width=\"149\" FieldName=\"CzyNaprawaGwarancyjna\" Name=\"CzyNa" +
            "prawaGwarancyjna\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Naprawa gwarancyjna" +
            "\" />\r\n      <Telerik.WinControls.UI.GridViewCheckBoxColumn Width=\"161\" FieldName=\"CzyNapr" +
            "awaPogwarancyjna\" Name=\"CzyNaprawaPogwarancyjna\" IsAutoGenerated=\"True\" IsVisible=\"True\"" +
            " HeaderText=\"Naprawa pogwarancyjna\" />\r\n      <Telerik.WinControls.UI.GridViewCheckBoxColum" +
            "n Width=\"84\" FieldName=\"CzyPrzeglad\" Name=\"CzyPrzeglad\" IsAutoGenerated=\"True\" IsVisibl" +
            "e=\"True\" HeaderText=\"Przegląd\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn" +
            " Width=\"99\" FieldName=\"NastepnyPrzeglad\" Name=\"NastepnyPrzeglad\" IsAutoGenerated=\"True\" " +
            "IsVisible=\"True\" HeaderText=\"Nastepny przegląd\" FormatString=\"{0:d}\" />\r\n      <Telerik." +
            "WinControls.UI.GridViewCheckBoxColumn Width=\"120\" FieldName=\"CzyOstatniPrzeglad\" Name=\"Cz" +
            "yOstatniPrzeglad\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Ostatni przegląd\"" +
            " />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"56\" FieldName=\"Serwisa" +
            "nt\" Name=\"Serwisant\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Serwisant\" />\r\n" +
            "      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"104\" FieldName=\"StwierdzoneUst" +
            "erki\" Name=\"StwierdzoneUsterki\" IsAutoGenerated=\"True\" IsVisible=\"True\" HeaderText=\"Stwi" +
            "erdzone usterki\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=\"75\" Field" +
            "Name=\"id_ekspertyzy\" Name=\"id_ekspertyzy\" IsAutoGenerated=\"True\" IsVisible=\"False\" Header" +
            "Text=\"id_ekspertyzy\" />\r\n      <Telerik.WinControls.UI.GridViewCheckBoxColumn Width=\"121\" F" +
            "ieldName=\"CzyNaprawaWlasna\" Name=\"CzyNaprawaWlasna\" IsAutoGenerated=\"True\" IsVisible=\"True" +
            "\" HeaderText=\"Naprawa własna\" />\r\n      <Telerik.WinControls.UI.GridViewCheckBoxColumn Wid" +
            "th=\"143\" FieldName=\"CzyNaprawaZewnetrzna\" Name=\"CzyNaprawaZewnetrzna\" IsAutoGenerated=\"Tr" +
            "ue\" IsVisible=\"True\" HeaderText=\"Naprawa zewnętrzna\" />\r\n      <Telerik.WinControls.UI.Gr" +
            "idViewDateTimeColumn Width=\"200\" FieldName=\"DataWyslaniaDoSerwisuZewnetrznego\" Name=\"DataWy" +
            "slaniaDoSerwisuZewnetrznego\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Data wys" +
            "łania dp serwisu zewnetrznego\" FormatString=\"{0:d}\" />\r\n      <Telerik.WinControls.UI.Gr" +
            "idViewTextBoxColumn Width=\"152\" FieldName=\"NumerSerwisuZewnetrznego\" Name=\"NumerSerwisuZew" +
            "netrznego\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Numer serwisu zewnetrznego" +
            "\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn Width=\"189\" FieldName=\"DataPow" +
            "rotuZSerwisuZewnetrznego\" Name=\"DataPowrotuZSerwisuZewnetrznego\" IsAutoGenerated=\"True\" IsVi" +
            "sible=\"False\" HeaderText=\"Data powrotu z serwisu zewnetrznego\" FormatString=\"{0:d}\" />\r\n  " +
            "    <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"75\" FieldName=\"OpisNaprawy\" Name" +
            "=\"OpisNaprawy\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Opis naprawy\" />\r\n     " +
            " <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"126\" FieldName=\"ZakresWykonanychPrac" +
            "\" Name=\"ZakresWykonanychPrac\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Zakre" +
            "s wykonanych prac\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn Width=\"138\" F" +
            "ieldName=\"DataZakonczeniaNaprawy\" Name=\"DataZakonczeniaNaprawy\" IsAutoGenerated=\"True\" IsVi" +
            "sible=\"False\" HeaderText=\"Data zakończenia naprawy\" FormatString=\"{0:d}\" />\r\n      <Telerik" +
            ".WinControls.UI.GridViewTextBoxColumn Width=\"65\" FieldName=\"Podzespoly\" Name=\"Podzespoly" +
            "\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Podzespoły\" />\r\n      <Telerik.WinCo" +
            "ntrols.UI.GridViewDecimalColumn Width=\"102\" FieldName=\"KosztPodzespolow\" Name=\"KosztPodzesp" +
            "olow\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Koszt podzespołow\" />\r\n      <T" +
            "elerik.WinControls.UI.GridViewTextBoxColumn Width=\"39\" FieldName=\"Uslugi\" Name=\"Uslugi\" " +
            "IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Usługi\" />\r\n      <Telerik.WinControls" +
            ".UI.GridViewDecimalColumn Width=\"66\" FieldName=\"KosztUslugi\" Name=\"KosztUslugi\" IsAutoGe" +
            "nerated=\"True\" IsVisible=\"False\" HeaderText=\"Koszt Usługi\" FormatString=\"{0:0.##}\" />\r\n   " +
            "   <Telerik.WinControls.UI.GridViewDecimalColumn Width=\"78\" FieldName=\"KosztPrzesylki\" Na" +
            "me=\"KosztPrzesylki\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Koszt przesyłki\"" +
            " FormatString=\"{0:0.##}\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=" +
            "\"76\" FieldName=\"KosztDojazdu\" Name=\"KosztDojazdu\" IsAutoGenerated=\"True\" IsVisible=\"F" +
            "alse\" HeaderText=\"Koszt dojazdu\" FormatString=\"{0:0.##}\" />\r\n      <Telerik.WinControls" +
            ".UI.GridViewDecimalColumn Width=\"56\" FieldName=\"KosztInny\" Name=\"KosztInny\" IsAutoGener" +
            "ated=\"True\" IsVisible=\"False\" HeaderText=\"Koszt inny\" FormatString=\"{0:0.##}\" />\r\n      <Te" +
            "lerik.WinControls.UI.GridViewTextBoxColumn Width=\"90\" FieldName=\"KosztInnyNazwa\" Name=\"Kos" +
            "ztInnyNazwa\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Koszt Nazwa\" />\r\n      <T" +
            "elerik.WinControls.UI.GridViewDecimalColumn Width=\"113\" FieldName=\"LacznyKosztNaprawy\" Nam" +
            "e=\"LacznyKosztNaprawy\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Łączny koszt n" +
            "aprawy\" FormatString=\"{0:0.##}\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn W" +
            "idth=\"169\" FieldName=\"DataAkceptacjiKosztowNaprawy\" Name=\"DataAkceptacjiKosztowNaprawy\" Is" +
            "AutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Data akceptacji kosztów naprawy\" Format" +
            "String=\"{0:d}\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"101\" FieldN" +
            "ame=\"AkceptujacyKoszty\" Name=\"AkceptujacyKoszty\" IsAutoGenerated=\"True\" IsVisible=\"False\"" +
            " HeaderText=\"Akceptujący koszty\" />\r\n      <Telerik.WinControls.UI.GridViewTextBoxColumn Wi" +
            "dth=\"91\" FieldName=\"FormaAkceptacji\" Name=\"FormaAkceptacji\" IsAutoGenerated=\"True\" IsVisi" +
            "ble=\"False\" HeaderText=\"Forma akceptacji\" />\r\n      <Telerik.WinControls.UI.GridViewTextBox" +
            "Column Width=\"77\" FieldName=\"FormaZaplaty\" Name=\"FormaZaplaty\" IsAutoGenerated=\"True\" IsV" +
            "isible=\"False\" HeaderText=\"Forma zapłaty\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeC" +
            "olumn Width=\"75\" FieldName=\"DataWydania\" Name=\"DataWydania\" IsAutoGenerated=\"True\" IsV" +
            "isible=\"True\" HeaderText=\"Data wydania\" FormatString=\"{0:d}\" />\r\n      <Telerik.WinControl" +
            "s.UI.GridViewTextBoxColumn Width=\"68\" FieldName=\"Odbierajacy\" Name=\"Odbierajacy\" IsAutoGe" +
            "nerated=\"True\" IsVisible=\"False\" HeaderText=\"Odbierjący\" />\r\n      <Telerik.WinControls.UI" +
            ".GridViewTextBoxColumn Width=\"110\" FieldName=\"SposobDostarczenia\" Name=\"SposobDostarczenia" +
            "\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Sposób dostarczenia\" />\r\n      <Tel" +
            "erik.WinControls.UI.GridViewTextBoxColumn Width=\"93\" FieldName=\"WydaneSkladniki\" Name=\"W" +
            "ydaneSkladniki\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Wydane składniki\" />\r" +
            "\n      <Telerik.WinControls.UI.GridViewCheckBoxColumn Width=\"134\" FieldName=\"CzyZgodnoscWy" +
            "dania\" Name=\"CzyZgodnoscWydania\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Zg" +
            "odność wydania\" />\r\n      <Telerik.WinControls.UI.GridViewCheckBoxColumn Width=\"216\" FieldN" +
            "ame=\"CzyZgodaNaWyslanieDlaNiezgodnosci\" Name=\"CzyZgodaNaWyslanieDlaNiezgodnosci\" IsAutoGener" +
            "ated=\"True\" IsVisible=\"False\" HeaderText=\"Zgoda na wysłąanie dla niezgodności\" />\r\n      " +
            "<Telerik.WinControls.UI.GridViewTextBoxColumn Width=\"111\" FieldName=\"PowodNiezgodnosci\" N" +
            "ame=\"PowodNiezgodnosci\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"Powód niezgo" +
            "dnosci\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=\"63\" FieldName=\"id" +
            "_wydania\" Name=\"id_wydania\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderText=\"id_wydan" +
            "ia\" />\r\n      <Telerik.WinControls.UI.GridViewCheckBoxColumn Width=\"126\" FieldName=\"CzyF" +
            "akturaProForma\" Name=\"CzyFakturaProForma\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderTe" +
            "xt=\"Faktura ProForma\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=\"57\" " +
            "FieldName=\"id_faktury\" Name=\"id_faktury\" IsAutoGenerated=\"True\" IsVisible=\"False\" HeaderTex" +
            "t=\"id_faktury\" />\r\n      <Telerik.WinControls.UI.GridViewDecimalColumn Width=\"100\" Field" +
            "Name=\"id_wystawiajacego\" Name=\"id_wystawiajacego\" IsAutoGenerated=\"True\" IsVisible=\"False\" " +
            "HeaderText=\"id_wystawiajacego\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn " +
            "Width=\"63\" FieldName=\"DataWpisu\" Name=\"DataWpisu\" IsAutoGenerated=\"True\" IsVisible=\"Tru" +
            "e\" HeaderText=\"Data wpisu\" />\r\n      <Telerik.WinControls.UI.GridViewDateTimeColumn Widt" +
            "h=\"68\" FieldName=\"DataZmiany\" Name=\"DataZmiany\" IsAutoGenerated=\"True\" IsVisible=\"True" +
            "\" HeaderText=\"Data zmiany\" />\r\n    </Columns>\r\n    <SortDescriptors>\r\n      <Telerik.Win" +
            "Controls.Data.SortDescriptor PropertyName=\"DataPrzyjecia\" />\r\n    </SortDescriptors>\r\n  </" +
            "MasterTemplate>\r\n</RadGridView>")]
        public string gvDane_Default {
            get {
                return ((string)(this["gvDane_Default"]));
            }
            set {
                this["gvDane_Default"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool gvDane_AutoRefresh {
            get {
                return ((bool)(this["gvDane_AutoRefresh"]));
            }
            set {
                this["gvDane_AutoRefresh"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PamietanieDaty {
            get {
                return ((bool)(this["PamietanieDaty"]));
            }
            set {
                this["PamietanieDaty"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DataOd_DIFF {
            get {
                return ((int)(this["DataOd_DIFF"]));
            }
            set {
                this["DataOd_DIFF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DataDo_DIFF {
            get {
                return ((int)(this["DataDo_DIFF"]));
            }
            set {
                this["DataDo_DIFF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2001-01-01")]
        public global::System.DateTime DataOd {
            get {
                return ((global::System.DateTime)(this["DataOd"]));
            }
            set {
                this["DataOd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2099-12-31")]
        public global::System.DateTime DataDo {
            get {
                return ((global::System.DateTime)(this["DataDo"]));
            }
            set {
                this["DataDo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int MagazynID {
            get {
                return ((int)(this["MagazynID"]));
            }
            set {
                this["MagazynID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size Size {
            get {
                return ((global::System.Drawing.Size)(this["Size"]));
            }
            set {
                this["Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point Location {
            get {
                return ((global::System.Drawing.Point)(this["Location"]));
            }
            set {
                this["Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Windows7")]
        public string Thema {
            get {
                return ((string)(this["Thema"]));
            }
            set {
                this["Thema"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DBClickEdit {
            get {
                return ((bool)(this["DBClickEdit"]));
            }
            set {
                this["DBClickEdit"] = value;
            }
        }
    }
}
