-- Obiekty bazy danych zleceń serwisowych: tabela zleceń, słowniki i procedury, które woła ZlecenieSerwisowe.
-- PostgreSQL składa nazwy bez cudzysłowów do małych liter; klient czyta kolumny bez względu na wielkość liter.

CREATE TABLE __StatusyZlecen (id int PRIMARY KEY, Nazwa text NOT NULL);
CREATE TABLE __FormyAkceptacji (id int PRIMARY KEY, Nazwa text NOT NULL);
CREATE TABLE __FormyZaplaty (id int PRIMARY KEY, Nazwa text NOT NULL);
CREATE TABLE __SposobyDostarczenia (id int PRIMARY KEY, Nazwa text NOT NULL);

INSERT INTO __StatusyZlecen VALUES (1, 'Przyjęte'), (2, 'W realizacji'), (3, 'Oczekuje na części'), (4, 'Do odbioru'), (5, 'Zakończone');
INSERT INTO __FormyAkceptacji VALUES (1, 'telefonicznie'), (2, 'e-mail'), (3, 'osobiście'), (4, 'pisemnie');
-- Nazwy porównuje MapujFormePlatnosci, więc muszą brzmieć dokładnie tak.
INSERT INTO __FormyZaplaty VALUES (1, 'przelew'), (2, 'pobranie'), (3, 'gotówka');
INSERT INTO __SposobyDostarczenia VALUES (1, 'odbiór osobisty'), (2, 'kurier'), (3, 'poczta');

CREATE TABLE __ZleceniaSerwisowe (
    id_zlecenia_serwisowego serial PRIMARY KEY,
    NrZleceniaSerwisowego text NOT NULL DEFAULT '',
    DataPrzyjecia timestamp,
    Przyjmujacy text,
    id_status int NOT NULL DEFAULT -1,
    Status text,
    Priorytet int NOT NULL DEFAULT 0,
    id_produktu int NOT NULL DEFAULT -1,
    Produkt text,
    NumerSeryjny text,
    id_klienta int NOT NULL DEFAULT -1,
    Klient text,
    OsobaDoKontaktu text,
    Kontakt text,
    DataDostarczenia timestamp,
    Dostarczyl text,
    DostarczoneSkladniki text,
    OpisUsterki text,
    id_przyjecia int NOT NULL DEFAULT -1,
    CzyNaprawaGwarancyjna boolean NOT NULL DEFAULT false,
    CzyNaprawaPogwarancyjna boolean NOT NULL DEFAULT false,
    CzyPrzeglad boolean NOT NULL DEFAULT false,
    NastepnyPrzeglad timestamp,
    CzyOstatniPrzeglad boolean NOT NULL DEFAULT false,
    Serwisant text,
    StwierdzoneUsterki text,
    id_ekspertyzy int NOT NULL DEFAULT -1,
    CzyNaprawaWlasna boolean NOT NULL DEFAULT false,
    CzyNaprawaZewnetrzna boolean NOT NULL DEFAULT false,
    DataWyslaniaDoSerwisuZewnetrznego timestamp,
    NumerSerwisuZewnetrznego text,
    DataPowrotuZSerwisuZewnetrznego timestamp,
    OpisNaprawy text,
    ZakresWykonanychPrac text,
    DataZakonczeniaNaprawy timestamp,
    Podzespoly text,
    KosztPodzespolow numeric(18,2) NOT NULL DEFAULT 0,
    Uslugi text,
    KosztUslugi numeric(18,2) NOT NULL DEFAULT 0,
    KosztPrzesylki numeric(18,2) NOT NULL DEFAULT 0,
    KosztDojazdu numeric(18,2) NOT NULL DEFAULT 0,
    KosztInny numeric(18,2) NOT NULL DEFAULT 0,
    KosztInnyNazwa text,
    LacznyKosztNaprawy numeric(18,2) NOT NULL DEFAULT 0,
    DataAkceptacjiKosztowNaprawy timestamp,
    AkceptujacyKoszty text,
    FormaAkceptacji text,
    FormaZaplaty text,
    DataWydania timestamp,
    Odbierajacy text,
    SposobDostarczenia text,
    WydaneSkladniki text,
    CzyZgodnoscWydania boolean NOT NULL DEFAULT false,
    CzyZgodaNaWyslanieDlaNiezgodnosci boolean NOT NULL DEFAULT false,
    PowodNiezgodnosci text,
    id_wydania int NOT NULL DEFAULT -1,
    CzyFakturaProForma boolean NOT NULL DEFAULT false,
    id_faktury_proforma int NOT NULL DEFAULT -1,
    id_faktury int NOT NULL DEFAULT -1,
    id_wystawiajacego int,
    DataWpisu timestamp NOT NULL DEFAULT now(),
    DataZmiany timestamp NOT NULL DEFAULT now()
);

-- Zapis całego formularza. id_zlecenia_serwisowego -1 dodaje zlecenie; identyfikator wraca w tym samym parametrze.
-- Parametry opcjonalne (daty, pozycje list) formularz pomija, gdy nie są ustawione: wtedy zostają NULL.
CREATE FUNCTION __ZapiszZlecenieSerwisowe(
    INOUT id_zlecenia_serwisowego int,
    DataPrzyjecia timestamp DEFAULT NULL, Przyjmujacy text DEFAULT NULL, id_status int DEFAULT -1, Status text DEFAULT NULL,
    Priorytet int DEFAULT 0, id_produktu int DEFAULT -1, Produkt text DEFAULT NULL, NumerSeryjny text DEFAULT NULL,
    id_klienta int DEFAULT -1, Klient text DEFAULT NULL, OsobaDoKontaktu text DEFAULT NULL, Kontakt text DEFAULT NULL,
    DataDostarczenia timestamp DEFAULT NULL, Dostarczyl text DEFAULT NULL, DostarczoneSkladniki text DEFAULT NULL,
    OpisUsterki text DEFAULT NULL, id_przyjecia int DEFAULT -1,
    CzyNaprawaGwarancyjna boolean DEFAULT false, CzyNaprawaPogwarancyjna boolean DEFAULT false, CzyPrzeglad boolean DEFAULT false,
    NastepnyPrzeglad timestamp DEFAULT NULL, CzyOstatniPrzeglad boolean DEFAULT false, Serwisant text DEFAULT NULL,
    StwierdzoneUsterki text DEFAULT NULL, id_ekspertyzy int DEFAULT -1,
    CzyNaprawaWlasna boolean DEFAULT false, CzyNaprawaZewnetrzna boolean DEFAULT false,
    DataWyslaniaDoSerwisuZewnetrznego timestamp DEFAULT NULL, NumerSerwisuZewnetrznego text DEFAULT NULL,
    DataPowrotuZSerwisuZewnetrznego timestamp DEFAULT NULL,
    OpisNaprawy text DEFAULT NULL, ZakresWykonanychPrac text DEFAULT NULL, DataZakonczeniaNaprawy timestamp DEFAULT NULL,
    Podzespoly text DEFAULT NULL, KosztPodzespolow numeric DEFAULT 0, Uslugi text DEFAULT NULL, KosztUslugi numeric DEFAULT 0,
    KosztPrzesylki numeric DEFAULT 0, KosztDojazdu numeric DEFAULT 0, KosztInny numeric DEFAULT 0, KosztInnyNazwa text DEFAULT NULL,
    LacznyKosztNaprawy numeric DEFAULT 0, DataAkceptacjiKosztowNaprawy timestamp DEFAULT NULL, AkceptujacyKoszty text DEFAULT NULL,
    FormaAkceptacji text DEFAULT NULL, FormaZaplaty text DEFAULT NULL,
    DataWydania timestamp DEFAULT NULL, Odbierajacy text DEFAULT NULL, SposobDostarczenia text DEFAULT NULL,
    WydaneSkladniki text DEFAULT NULL, CzyZgodnoscWydania boolean DEFAULT false,
    CzyZgodaNaWyslanieDlaNiezgodnosci boolean DEFAULT false, PowodNiezgodnosci text DEFAULT NULL,
    id_wydania int DEFAULT -1, CzyFakturaProForma boolean DEFAULT false, id_faktury_proforma int DEFAULT -1,
    id_faktury int DEFAULT -1, id_wystawiajacego int DEFAULT NULL)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    sNr text;
BEGIN
    -- Numer zlecenia to numer dokumentu przyjęcia po pierwszej spacji ("PZ 15/2026" daje "15/2026").
    SELECT substr(d.dok_NrPelny, strpos(d.dok_NrPelny, ' ') + 1) INTO sNr FROM dok__Dokument d WHERE d.dok_Id = id_przyjecia;
    IF id_zlecenia_serwisowego IS NULL OR id_zlecenia_serwisowego < 0 THEN
        INSERT INTO __ZleceniaSerwisowe (id_wystawiajacego) VALUES (id_wystawiajacego)
            RETURNING __ZleceniaSerwisowe.id_zlecenia_serwisowego INTO id_zlecenia_serwisowego;
    END IF;
    UPDATE __ZleceniaSerwisowe z SET
        NrZleceniaSerwisowego = coalesce(sNr, ''), DataPrzyjecia = DataPrzyjecia, Przyjmujacy = Przyjmujacy,
        id_status = id_status, Status = Status, Priorytet = Priorytet, id_produktu = id_produktu, Produkt = Produkt,
        NumerSeryjny = NumerSeryjny, id_klienta = id_klienta, Klient = Klient, OsobaDoKontaktu = OsobaDoKontaktu,
        Kontakt = Kontakt, DataDostarczenia = DataDostarczenia, Dostarczyl = Dostarczyl,
        DostarczoneSkladniki = DostarczoneSkladniki, OpisUsterki = OpisUsterki, id_przyjecia = id_przyjecia,
        CzyNaprawaGwarancyjna = CzyNaprawaGwarancyjna, CzyNaprawaPogwarancyjna = CzyNaprawaPogwarancyjna,
        CzyPrzeglad = CzyPrzeglad, NastepnyPrzeglad = NastepnyPrzeglad, CzyOstatniPrzeglad = CzyOstatniPrzeglad,
        Serwisant = Serwisant, StwierdzoneUsterki = StwierdzoneUsterki, id_ekspertyzy = id_ekspertyzy,
        CzyNaprawaWlasna = CzyNaprawaWlasna, CzyNaprawaZewnetrzna = CzyNaprawaZewnetrzna,
        DataWyslaniaDoSerwisuZewnetrznego = DataWyslaniaDoSerwisuZewnetrznego,
        NumerSerwisuZewnetrznego = NumerSerwisuZewnetrznego,
        DataPowrotuZSerwisuZewnetrznego = DataPowrotuZSerwisuZewnetrznego, OpisNaprawy = OpisNaprawy,
        ZakresWykonanychPrac = ZakresWykonanychPrac, DataZakonczeniaNaprawy = DataZakonczeniaNaprawy,
        Podzespoly = Podzespoly, KosztPodzespolow = KosztPodzespolow, Uslugi = Uslugi, KosztUslugi = KosztUslugi,
        KosztPrzesylki = KosztPrzesylki, KosztDojazdu = KosztDojazdu, KosztInny = KosztInny,
        KosztInnyNazwa = KosztInnyNazwa, LacznyKosztNaprawy = LacznyKosztNaprawy,
        DataAkceptacjiKosztowNaprawy = DataAkceptacjiKosztowNaprawy, AkceptujacyKoszty = AkceptujacyKoszty,
        FormaAkceptacji = FormaAkceptacji, FormaZaplaty = FormaZaplaty, DataWydania = DataWydania,
        Odbierajacy = Odbierajacy, SposobDostarczenia = SposobDostarczenia, WydaneSkladniki = WydaneSkladniki,
        CzyZgodnoscWydania = CzyZgodnoscWydania, CzyZgodaNaWyslanieDlaNiezgodnosci = CzyZgodaNaWyslanieDlaNiezgodnosci,
        PowodNiezgodnosci = PowodNiezgodnosci, id_wydania = id_wydania, CzyFakturaProForma = CzyFakturaProForma,
        id_faktury_proforma = id_faktury_proforma, id_faktury = id_faktury, id_wystawiajacego = id_wystawiajacego,
        DataZmiany = now()
    WHERE z.id_zlecenia_serwisowego = id_zlecenia_serwisowego;
END $$;

-- Jeden wiersz zlecenia z identyfikatorami pozycji słowników, odszukanymi po zapisanych nazwach (-1, gdy brak).
CREATE FUNCTION __DajZlecenieSerwisowe(id_zlecenia_serwisowego int)
RETURNS TABLE (NrZleceniaSerwisowego text, DataPrzyjecia timestamp, Przyjmujacy text, id_status int, Status text,
    Priorytet int, id_produktu int, Produkt text, NumerSeryjny text, id_klienta int, Klient text, OsobaDoKontaktu text,
    Kontakt text, DataDostarczenia timestamp, Dostarczyl text, DostarczoneSkladniki text, OpisUsterki text,
    id_przyjecia int, CzyNaprawaGwarancyjna boolean, CzyNaprawaPogwarancyjna boolean, CzyPrzeglad boolean,
    NastepnyPrzeglad timestamp, CzyOstatniPrzeglad boolean, Serwisant text, StwierdzoneUsterki text, id_ekspertyzy int,
    CzyNaprawaWlasna boolean, CzyNaprawaZewnetrzna boolean, DataWyslaniaDoSerwisuZewnetrznego timestamp,
    NumerSerwisuZewnetrznego text, DataPowrotuZSerwisuZewnetrznego timestamp, OpisNaprawy text,
    ZakresWykonanychPrac text, DataZakonczeniaNaprawy timestamp, Podzespoly text, KosztPodzespolow numeric,
    Uslugi text, KosztUslugi numeric, KosztPrzesylki numeric, KosztDojazdu numeric, KosztInny numeric,
    KosztInnyNazwa text, LacznyKosztNaprawy numeric, DataAkceptacjiKosztowNaprawy timestamp, AkceptujacyKoszty text,
    id_formy_akceptacji int, FormaAkceptacji text, id_formy_zaplaty int, FormaZaplaty text, DataWydania timestamp,
    Odbierajacy text, id_sposobu_dostarczenia int, SposobDostarczenia text, WydaneSkladniki text,
    CzyZgodnoscWydania boolean, CzyZgodaNaWyslanieDlaNiezgodnosci boolean, PowodNiezgodnosci text, id_wydania int,
    id_faktury_proforma int, id_faktury int)
LANGUAGE sql AS $$
    SELECT z.NrZleceniaSerwisowego, z.DataPrzyjecia, z.Przyjmujacy, z.id_status, z.Status, z.Priorytet, z.id_produktu,
        z.Produkt, z.NumerSeryjny, z.id_klienta, z.Klient, z.OsobaDoKontaktu, z.Kontakt, z.DataDostarczenia,
        z.Dostarczyl, z.DostarczoneSkladniki, z.OpisUsterki, z.id_przyjecia, z.CzyNaprawaGwarancyjna,
        z.CzyNaprawaPogwarancyjna, z.CzyPrzeglad, z.NastepnyPrzeglad, z.CzyOstatniPrzeglad, z.Serwisant,
        z.StwierdzoneUsterki, z.id_ekspertyzy, z.CzyNaprawaWlasna, z.CzyNaprawaZewnetrzna,
        z.DataWyslaniaDoSerwisuZewnetrznego, z.NumerSerwisuZewnetrznego, z.DataPowrotuZSerwisuZewnetrznego,
        z.OpisNaprawy, z.ZakresWykonanychPrac, z.DataZakonczeniaNaprawy, z.Podzespoly, z.KosztPodzespolow, z.Uslugi,
        z.KosztUslugi, z.KosztPrzesylki, z.KosztDojazdu, z.KosztInny, z.KosztInnyNazwa, z.LacznyKosztNaprawy,
        z.DataAkceptacjiKosztowNaprawy, z.AkceptujacyKoszty,
        coalesce((SELECT f.id FROM __FormyAkceptacji f WHERE f.Nazwa = z.FormaAkceptacji), -1), z.FormaAkceptacji,
        coalesce((SELECT f.id FROM __FormyZaplaty f WHERE f.Nazwa = z.FormaZaplaty), -1), z.FormaZaplaty,
        z.DataWydania, z.Odbierajacy,
        coalesce((SELECT s.id FROM __SposobyDostarczenia s WHERE s.Nazwa = z.SposobDostarczenia), -1), z.SposobDostarczenia,
        z.WydaneSkladniki, z.CzyZgodnoscWydania, z.CzyZgodaNaWyslanieDlaNiezgodnosci, z.PowodNiezgodnosci,
        z.id_wydania, z.id_faktury_proforma, z.id_faktury
    FROM __ZleceniaSerwisowe z WHERE z.id_zlecenia_serwisowego = $1
$$;
