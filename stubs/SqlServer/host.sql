-- Stand-in for Microsoft SQL Server: host tables of the ERP database (products, clients, warehouses, print templates) with seed rows.
CREATE TABLE tw__Towar (
    tw_Id serial PRIMARY KEY,
    tw_Nazwa varchar(255) NOT NULL,
    tw_Symbol varchar(50),
    tw_Rodzaj int NOT NULL DEFAULT 1,
    tw_Zablokowany int NOT NULL DEFAULT 0,
    tw_CenaBrutto numeric(19,4) NOT NULL DEFAULT 0,
    tw_JednMiary varchar(10) NOT NULL DEFAULT 'szt.'
);
INSERT INTO tw__Towar (tw_Nazwa, tw_Symbol, tw_Rodzaj, tw_Zablokowany, tw_CenaBrutto, tw_JednMiary) VALUES
    ('Drukarka ABC', 'DRUK-ABC', 1, 0, 899.00, 'szt.'),
    ('Pompa wodna', 'POMPA-W', 1, 0, 459.90, 'szt.'),
    ('Kabel zasilający', 'KABEL-Z', 1, 0, 19.99, 'szt.'),
    ('Zasilacz 12V', 'ZAS-12V', 1, 1, 49.00, 'szt.'),
    ('Diagnoza', 'USL-DIAG', 2, 0, 100.00, 'usł.'),
    ('Wymiana podzespołu', 'USL-WYM', 2, 0, 150.00, 'usł.'),
    ('Dojazd do klienta', 'USL-DOJ', 2, 0, 80.00, 'usł.');

CREATE TABLE kh__Kontrahent (
    kh_Id serial PRIMARY KEY,
    kh_Symbol varchar(50) NOT NULL,
    kh_Osoba int NOT NULL DEFAULT 0
);
INSERT INTO kh__Kontrahent (kh_Symbol, kh_Osoba) VALUES ('ABC-SERWIS', 0), ('KOWALSKI', 1), ('TECHMAR', 0);

CREATE TABLE adr__Ewid (
    adr_Id serial PRIMARY KEY,
    adr_IdObiektu int NOT NULL,
    adr_TypAdresu int NOT NULL DEFAULT 1,
    adr_Nazwa varchar(255) NOT NULL,
    adr_Ulica varchar(100),
    adr_Miejscowosc varchar(60),
    adr_Kod varchar(10),
    adr_NIP varchar(20)
);
INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_Ulica, adr_Miejscowosc, adr_Kod, adr_NIP) VALUES
    (1, 1, 'ABC Serwis Sp. z o.o.', 'ul. Długa 5', 'Warszawa', '00-001', '5250001009'),
    (2, 1, 'Jan Kowalski', 'ul. Polna 12', 'Kraków', '30-002', NULL),
    (3, 1, 'Techmar S.A.', 'ul. Przemysłowa 8', 'Poznań', '60-003', '7770002345');

CREATE TABLE sl_Magazyn (
    mag_Id serial PRIMARY KEY,
    mag_Symbol varchar(20) NOT NULL,
    mag_Nazwa varchar(100) NOT NULL,
    mag_Status int NOT NULL DEFAULT 1
);
INSERT INTO sl_Magazyn (mag_Symbol, mag_Nazwa, mag_Status) VALUES
    ('MAG', 'Magazyn główny', 1), ('SERW', 'Magazyn serwisowy', 1), ('ARCH', 'Magazyn archiwalny', 0);

CREATE TABLE wy_Typ (
    wtp_Id int PRIMARY KEY,
    wtp_Nazwa varchar(100) NOT NULL
);
INSERT INTO wy_Typ (wtp_Id, wtp_Nazwa) VALUES
    (101, 'Faktura sprzedaży'), (106, 'Zamówienie od klienta'), (121, 'Wydanie zewnętrzne'), (128, 'Przyjęcie zewnętrzne');

CREATE TABLE vw_Wzorzec (
    wzw_Id serial PRIMARY KEY,
    wzw_Nazwa varchar(255) NOT NULL,
    wzw_Typ int NOT NULL,
    wzw_TypPliku int NOT NULL DEFAULT 0,
    wzw_Zablokowany int NOT NULL DEFAULT 0
);
INSERT INTO vw_Wzorzec (wzw_Nazwa, wzw_Typ, wzw_TypPliku, wzw_Zablokowany) VALUES
    ('Przyjęcie zewnętrzne - standard', 128, 0, 0), ('Przyjęcie zewnętrzne - stary', 128, 0, 1),
    ('Zamówienie od klienta - standard', 106, 0, 0), ('Zamówienie od klienta - stary', 106, 0, 1),
    ('Wydanie zewnętrzne - standard', 121, 0, 0), ('Wydanie zewnętrzne - stary', 121, 0, 1),
    ('Faktura sprzedaży - standard', 101, 0, 0), ('Faktura sprzedaży - stary', 101, 0, 1);
