-- The schedule database the service reads (ProgressDb.mdb, a SQLite file under the OleDb stand-in).
-- The main backup program fills TBLZAMANLAMA; these are the columns the service reads and stamps.
CREATE TABLE TBLZAMANLAMA (
    ID INTEGER PRIMARY KEY,
    YEDEKGOREVID INTEGER,
    PERYOT TEXT,
    ZAMANDEGER TEXT,
    ZAMAN DATETIME,
    BASLANGIC DATETIME,
    BITISSONSUZ TEXT,
    BITIS DATETIME,
    GUN1 TEXT, GUN2 TEXT, GUN3 TEXT, GUN4 TEXT, GUN5 TEXT, GUN6 TEXT, GUN7 TEXT,
    CALISIYORZAMANI DATETIME
);
