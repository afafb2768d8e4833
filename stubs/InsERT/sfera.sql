-- Stand-in for InsERT Sfera: the ERP's document tables (PostgreSQL, loaded by stubs/SqlServer/start.sh after host.sql).
-- dok_Typ is the type symbol (PZ, ZK, WZ, FS); dok_NrPelny e.g. 'PZ 3/2026' (number per type and year).
CREATE TABLE IF NOT EXISTS dok__Dokument (
    dok_Id          serial PRIMARY KEY,
    dok_Typ         varchar(4) NOT NULL,
    dok_Nr          int NOT NULL,
    dok_Rok         int NOT NULL,
    dok_NrPelny     varchar(30) NOT NULL,
    dok_DataWyst    timestamp NOT NULL DEFAULT CURRENT_TIMESTAMP,
    dok_MagId       int,
    dok_Tytul       varchar(200),
    dok_Podtytul    varchar(200),
    dok_OdbiorcaId  int,
    dok_PlatnikId   int,
    dok_Wystawil    varchar(200),
    dok_Odebral     varchar(200),
    dok_Uwagi       varchar(2000),
    dok_PlatKredyt  numeric(18,2),
    dok_PlatPrzelew numeric(18,2),
    dok_PlatGotowka numeric(18,2),
    dok_WartoscBrutto numeric(18,2) NOT NULL DEFAULT 0
);

-- A position; ob_TowId NULL for a one-off service. A saved PZ position of a catalog item is a delivery (its ob_Id);
-- a WZ position takes ob_DostawaIlosc from delivery ob_DostawaId (remainder = PZ quantity - what WZ positions took).
CREATE TABLE IF NOT EXISTS dok_Pozycja (
    ob_Id           serial PRIMARY KEY,
    ob_DokId        int NOT NULL REFERENCES dok__Dokument (dok_Id) ON DELETE CASCADE,
    ob_Lp           int NOT NULL,
    ob_TowId        int,
    ob_Nazwa        varchar(255),
    ob_KodDostawy   varchar(100),
    ob_Opis         varchar(2000),
    ob_Ilosc        numeric(18,4) NOT NULL DEFAULT 1,
    ob_Jm           varchar(20),
    ob_CenaBrutto   numeric(18,2) NOT NULL DEFAULT 0,
    ob_WartoscBrutto numeric(18,2),
    ob_DostawaId    int,
    ob_DostawaIlosc numeric(18,4)
);
CREATE INDEX IF NOT EXISTS ix_dok_pozycja_dok ON dok_Pozycja (ob_DokId);
CREATE INDEX IF NOT EXISTS ix_dok_pozycja_dostawa ON dok_Pozycja (ob_DostawaId);
