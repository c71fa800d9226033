-- The database "sales" of the resident report window's example, for the SQL Server stand-in (stubs/SqlServer).
CREATE TABLE barcode (code nvarchar(20) PRIMARY KEY, name nvarchar(100), price decimal(12,2));
INSERT INTO barcode VALUES ('1001', 'Tea 500 g', 4.50), ('1002', 'Rice 1 kg', 2.80), ('1003', 'Saffron 1 g', 9.90);

CREATE TABLE salesfactor (factorcode int, product nvarchar(100), quantity int, price decimal(12,2), customermobil nvarchar(20));
INSERT INTO salesfactor VALUES
  (4711, 'Tea 500 g', 2, 4.50, '09120000000'),
  (4711, 'Saffron 1 g', 1, 9.90, '09120000000'),
  (4712, 'Rice 1 kg', 5, 2.80, '');

CREATE TABLE company (name nvarchar(100), fishprinter nvarchar(100));
INSERT INTO company VALUES ('Example shop', 'Receipt');
