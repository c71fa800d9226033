-- The database "LP" of the ReportDesigner's example, for the SQL Server stand-in (stubs/SqlServer).
CREATE TABLE Teilnehmer (Nr int PRIMARY KEY, Name nvarchar(100), Verein nvarchar(100));
INSERT INTO Teilnehmer VALUES (1, 'Anna Berg', 'LV Nord'), (2, 'Jonas Keller', 'TSV Süd'), (3, 'Mira Hahn', 'LV Nord');

CREATE TABLE Ergebnisse (Nr int, Name nvarchar(100), Punkte int, Datum datetime);
INSERT INTO Ergebnisse VALUES (1, 'Anna Berg', 87, '2026-06-13 10:15:00'), (2, 'Jonas Keller', 92, '2026-06-13 10:40:00'), (3, 'Mira Hahn', 78, '2026-06-13 11:05:00');

CREATE TABLE optionen (optionnr int PRIMARY KEY, Inhalt nvarchar(200));
INSERT INTO optionen VALUES (1, 'Sommerlauf'), (2, 'Parcours am See'), (3, 'Dabei sein ist alles.');

-- SQLite has no stored procedures: the stand-in runs a procedure called by name as the view of that name.
CREATE VIEW Bestenliste AS SELECT Name, Punkte FROM Ergebnisse WHERE Punkte >= 80 ORDER BY Punkte DESC;
