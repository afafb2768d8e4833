namespace i_Serwis.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SELECT tw_Id, tw_Nazwa FROM tw__Towar WHERE tw_Rodzaj=1 ORDER BY tw_Nazwa")]
        public string SQL_Produkty {
            get {
                return ((string)(this["SQL_Produkty"]));
            }
            set {
                this["SQL_Produkty"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SELECT kh_Id, adr_Nazwa FROM kh__Kontrahent INNER JOIN adr__Ewid ON adr_IdObiektu=kh_Id AND adr_TypAdresu=1 ORDER BY adr_Nazwa")]
        public string SQL_Klienci {
            get {
                return ((string)(this["SQL_Klienci"]));
            }
            set {
                this["SQL_Klienci"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SELECT tw_Id, tw_Nazwa FROM tw__Towar WHERE tw_Rodzaj=2 ORDER BY tw_Nazwa")]
        public string SQL_Uslugi {
            get {
                return ((string)(this["SQL_Uslugi"]));
            }
            set {
                this["SQL_Uslugi"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Dopasowanie_Towary_L {
            get {
                return ((bool)(this["Dopasowanie_Towary_L"]));
            }
            set {
                this["Dopasowanie_Towary_L"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Dopasowanie_Uslugi_L {
            get {
                return ((bool)(this["Dopasowanie_Uslugi_L"]));
            }
            set {
                this["Dopasowanie_Uslugi_L"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Dopasowanie_Kh_L {
            get {
                return ((bool)(this["Dopasowanie_Kh_L"]));
            }
            set {
                this["Dopasowanie_Kh_L"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Nowe_DataDzisiejsza {
            get {
                return ((bool)(this["Nowe_DataDzisiejsza"]));
            }
            set {
                this["Nowe_DataDzisiejsza"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Nowe_PrzyjmujacyZalogowwny {
            get {
                return ((bool)(this["Nowe_PrzyjmujacyZalogowwny"]));
            }
            set {
                this["Nowe_PrzyjmujacyZalogowwny"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Nowe_PriortetNormalny {
            get {
                return ((bool)(this["Nowe_PriortetNormalny"]));
            }
            set {
                this["Nowe_PriortetNormalny"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Nowe_Status {
            get {
                return ((string)(this["Nowe_Status"]));
            }
            set {
                this["Nowe_Status"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Nowe_ExprertyzaGwarancyjna {
            get {
                return ((bool)(this["Nowe_ExprertyzaGwarancyjna"]));
            }
            set {
                this["Nowe_ExprertyzaGwarancyjna"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Nowe_ExprertyzaPogwarancyjna {
            get {
                return ((bool)(this["Nowe_ExprertyzaPogwarancyjna"]));
            }
            set {
                this["Nowe_ExprertyzaPogwarancyjna"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Nowe_ExprertyzaPrzeglad {
            get {
                return ((bool)(this["Nowe_ExprertyzaPrzeglad"]));
            }
            set {
                this["Nowe_ExprertyzaPrzeglad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Nowe_NaprawaWlasna {
            get {
                return ((bool)(this["Nowe_NaprawaWlasna"]));
            }
            set {
                this["Nowe_NaprawaWlasna"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Nowe_NaprawaZewnetrzna {
            get {
                return ((bool)(this["Nowe_NaprawaZewnetrzna"]));
            }
            set {
                this["Nowe_NaprawaZewnetrzna"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CzyZamykacZleceniePoZapisie {
            get {
                return ((bool)(this["CzyZamykacZleceniePoZapisie"]));
            }
            set {
                this["CzyZamykacZleceniePoZapisie"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CzyTowaryNieaktywneJakoUslJednorazowa {
            get {
                return ((bool)(this["CzyTowaryNieaktywneJakoUslJednorazowa"]));
            }
            set {
                this["CzyTowaryNieaktywneJakoUslJednorazowa"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CzyPomijacKontroleWydania {
            get {
                return ((bool)(this["CzyPomijacKontroleWydania"]));
            }
            set {
                this["CzyPomijacKontroleWydania"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Wydruki_Zlecenie_IleSztuk {
            get {
                return ((int)(this["Wydruki_Zlecenie_IleSztuk"]));
            }
            set {
                this["Wydruki_Zlecenie_IleSztuk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Wydruki_Zlecenie_Wzorzec {
            get {
                return ((int)(this["Wydruki_Zlecenie_Wzorzec"]));
            }
            set {
                this["Wydruki_Zlecenie_Wzorzec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Wydruki_Zlecenie_Drukarka {
            get {
                return ((string)(this["Wydruki_Zlecenie_Drukarka"]));
            }
            set {
                this["Wydruki_Zlecenie_Drukarka"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Wydruki_Przyjecie_Wlasne {
            get {
                return ((bool)(this["Wydruki_Przyjecie_Wlasne"]));
            }
            set {
                this["Wydruki_Przyjecie_Wlasne"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Wydruki_Przyjecie_IleSztuk {
            get {
                return ((int)(this["Wydruki_Przyjecie_IleSztuk"]));
            }
            set {
                this["Wydruki_Przyjecie_IleSztuk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Wydruki_Przyjecie_Wzorzec {
            get {
                return ((int)(this["Wydruki_Przyjecie_Wzorzec"]));
            }
            set {
                this["Wydruki_Przyjecie_Wzorzec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Wydruki_Przyjecie_Drukarka {
            get {
                return ((string)(this["Wydruki_Przyjecie_Drukarka"]));
            }
            set {
                this["Wydruki_Przyjecie_Drukarka"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Wydruki_Ekspertyza_Wlasne {
            get {
                return ((bool)(this["Wydruki_Ekspertyza_Wlasne"]));
            }
            set {
                this["Wydruki_Ekspertyza_Wlasne"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Wydruki_Ekspertyza_IleSztuk {
            get {
                return ((int)(this["Wydruki_Ekspertyza_IleSztuk"]));
            }
            set {
                this["Wydruki_Ekspertyza_IleSztuk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Wydruki_Ekspertyza_Wzorzec {
            get {
                return ((int)(this["Wydruki_Ekspertyza_Wzorzec"]));
            }
            set {
                this["Wydruki_Ekspertyza_Wzorzec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Wydruki_Ekspertyza_Drukarka {
            get {
                return ((string)(this["Wydruki_Ekspertyza_Drukarka"]));
            }
            set {
                this["Wydruki_Ekspertyza_Drukarka"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Wydruki_Wydanie_Wlasne {
            get {
                return ((bool)(this["Wydruki_Wydanie_Wlasne"]));
            }
            set {
                this["Wydruki_Wydanie_Wlasne"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Wydruki_Wydanie_IleSztuk {
            get {
                return ((int)(this["Wydruki_Wydanie_IleSztuk"]));
            }
            set {
                this["Wydruki_Wydanie_IleSztuk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Wydruki_Wydanie_Wzorzec {
            get {
                return ((int)(this["Wydruki_Wydanie_Wzorzec"]));
            }
            set {
                this["Wydruki_Wydanie_Wzorzec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Wydruki_Wydanie_Drukarka {
            get {
                return ((string)(this["Wydruki_Wydanie_Drukarka"]));
            }
            set {
                this["Wydruki_Wydanie_Drukarka"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Wydruki_ProForma_Wlasne {
            get {
                return ((bool)(this["Wydruki_ProForma_Wlasne"]));
            }
            set {
                this["Wydruki_ProForma_Wlasne"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Wydruki_ProForma_IleSztuk {
            get {
                return ((int)(this["Wydruki_ProForma_IleSztuk"]));
            }
            set {
                this["Wydruki_ProForma_IleSztuk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Wydruki_ProForma_Wzorzec {
            get {
                return ((int)(this["Wydruki_ProForma_Wzorzec"]));
            }
            set {
                this["Wydruki_ProForma_Wzorzec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Wydruki_ProForma_Drukarka {
            get {
                return ((string)(this["Wydruki_ProForma_Drukarka"]));
            }
            set {
                this["Wydruki_ProForma_Drukarka"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Wydruki_FS_Wlasne {
            get {
                return ((bool)(this["Wydruki_FS_Wlasne"]));
            }
            set {
                this["Wydruki_FS_Wlasne"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Wydruki_FS_IleSztuk {
            get {
                return ((int)(this["Wydruki_FS_IleSztuk"]));
            }
            set {
                this["Wydruki_FS_IleSztuk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Wydruki_FS_Wzorzec {
            get {
                return ((int)(this["Wydruki_FS_Wzorzec"]));
            }
            set {
                this["Wydruki_FS_Wzorzec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Wydruki_FS_Drukarka {
            get {
                return ((string)(this["Wydruki_FS_Drukarka"]));
            }
            set {
                this["Wydruki_FS_Drukarka"] = value;
            }
        }
    }
}
