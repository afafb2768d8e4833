// Stand-in for InsERT Sfera: the COM interfaces of the ERP objects that the order form and the start use.
// Members returning another Sfera object are `dynamic`/`object` with the Rcw marshaler (see MONO-NOTES).
using System.Collections;
using System.Runtime.InteropServices;

namespace InsERT
{
    public enum FiltrKontrahentRodzajEnum { gtaFiltrKontrahentRodzajWszyscy = 0 }

    [ComImport, Guid("1eaec139-eb4c-4dae-9611-c622ee6245da"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Subiekt
    {
        dynamic Baza { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        dynamic KontrahenciManager { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        dynamic SuDokumentyManager { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        dynamic TowaryManager { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        string OperatorNazwa { get; }
        object OperatorId { get; }
        int MagazynId { get; set; }
    }

    [ComImport, Guid("1e93b94a-9f70-4031-9cc3-5c3416e0d5d1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Navireo
    {
        dynamic Baza { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        dynamic KontrahenciManager { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        dynamic SuDokumentyManager { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        dynamic TowaryManager { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        string OperatorNazwa { get; }
        object OperatorId { get; }
        int MagazynId { get; set; }
        bool KontrolaUprawnien { get; set; }
    }

    [ComImport, Guid("fa04b6ed-e9fb-4331-9190-7ec8f613e05c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Baza
    {
        object PolaczenieAdoNet { get; }
    }

    [ComImport, Guid("4580722c-9814-4570-838f-b9fde9a26030"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface TowaryManager
    {
        bool Istnieje(object id);
    }

    [ComImport, Guid("47ace8c1-d788-4c67-9615-fa85118dcc0d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface KontrahenciManager
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic DodajKontrahenta();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] object WczytajKontrahenta(object id);
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic Wybierz();
    }

    [ComImport, Guid("32d6cf9a-362a-43c7-91f2-c9198149bfce"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Kontrahent
    {
        object Identyfikator { get; }
        object Nazwa { get; }
        bool Osoba { get; }
        void Wyswietl(bool tylkoDoOdczytu);
        void Zamknij();
    }

    [ComImport, Guid("394a37ef-8d63-4a5c-9a3a-f4467c29d03b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface KontrahenciLista
    {
        FiltrKontrahentRodzajEnum FiltrRodzaj { get; set; }
        bool MultiSelekcja { get; set; }
        void Wyswietl();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic ZaznaczoneId();
    }

    [ComImport, Guid("51ed36a3-a678-41af-aa41-5f6f3737281d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Iterator
    {
        IEnumerator GetEnumerator();
    }

    [ComImport, Guid("f3a66086-caf0-4143-9a1c-4c6b855be78c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface SuDokumentyManager
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic DodajPZ();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic DodajZK();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic DodajWZ();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic DodajFS();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic WczytajDokument(object id);
    }

    [ComImport, Guid("c24f4b68-f54f-457e-b032-1980526141c5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface SuDokument
    {
        object Identyfikator { get; }
        object NumerPelny { get; }
        object Tytul { get; set; }
        object Podtytul { get; set; }
        object OdbiorcaId { get; set; }
        object KontrahentId { get; set; }
        object Wystawil { get; set; }
        object Odebral { get; set; }
        object Uwagi { get; set; }
        object PlatnoscKredytKwota { get; set; }
        object PlatnoscPrzelewKwota { get; set; }
        object PlatnoscGotowkaKwota { get; set; }
        dynamic Pozycje { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] get; }
        void Wyswietl(bool tylkoDoOdczytu);
        void Przelicz();
        void NaPodstawie(object id);
        void Usun(bool bezPytania);
        void Zamknij();
        void Drukuj(bool zDialogiem);
        void DrukujWgUstawien(object ustawienia);
    }

    /// <summary>Dodaj(towarId) is the extension method in Rozszerzenia (its error text must reach the caller).</summary>
    [ComImport, Guid("c08ee9d5-7e31-4923-bba4-114d117d4b8d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface SuPozycje
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] object DodajUslugeJednorazowa();
        IEnumerator GetEnumerator();
    }

    [ComImport, Guid("893ea210-a9d9-4c1c-97cf-0472c8251fd0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface SuPozycja
    {
        object UslJednNazwa { get; set; }
        object KodDostawy { get; set; }
        object Opis { get; set; }
        object IloscJm { get; set; }
        object Jm { get; set; }
        object WartoscBruttoPoRabacie { get; set; }
        void Usun();
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Rcw))] dynamic PodajDostepneDostawy();
        void Dysponuj(int dostawaId, decimal ilosc);
    }

    [ComImport, Guid("10fab754-9e9c-4fb6-ac45-2b6d3627f4f6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface SuDostawy
    {
        IEnumerable Dostawy { get; }
    }

    [ComImport, Guid("36e39470-50b0-4c02-a2aa-5f0cf3bf9d92"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface SuDostawa
    {
        object DostawaId { get; }
        object KodDostawy { get; }
        object Pozostalo { get; }
    }
}
