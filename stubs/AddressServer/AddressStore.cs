// Stand-in for the address database behind the address service of 017 (IT.Address): users, area
// types, areas, street types, streets and addresses kept in a DataSet that is read from and
// written back to one XML file. Rows become the project's DTOs through their own Init(DbDataReader).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IT.Address.Common.DTO;
using IT.Data;

namespace AddressServer
{
    internal class AddressStore
    {
        private const long COUNTRY = 1, NO_STREET = 2;
        private readonly string file;
        private readonly DataSet ds = new DataSet("AddressData");
        private readonly object locker = new object();

        public AddressStore(string file)
        {
            this.file = file;
            Table("USER", "LOGIN:s");
            Table("RF_AREA_TYPE", "ID:l NAME:s PREFIX:s SUFFIX:s FLAG:b");
            Table("RF_AREAS", "ID:l NAME:s PARENT:l ID_RF_AREA_TYPE:l NAME_RUS:s KOATUU:s HAVE_STREETS:i ID_ROOT:i");
            // computed from the parents, never written to the file
            ds.Tables["RF_AREAS"].Columns.Add("FULL_NAME", typeof(string)).ColumnMapping = MappingType.Hidden;
            Table("RF_STREET_TYPE", "ID:l NAME:s NAME_SHORT:s");
            Table("RF_STREET", "ID:l NAME:s ID_RF_AREAS:l ID_RF_STREET_TYPE:l");
            Table("LT_ADDRESS", "ID:l NAME:s ID_RF_STREET:l HOUSE:l DROB:l LETTER:s BUILDING:l FLAT:s POST_INDEX:s OFFICE:s HOUSE_NUMBER:s FULL_HOUSE:s");
            ds.ReadXml(file, XmlReadMode.IgnoreSchema);
            ds.AcceptChanges();
            FillFullNames();
            RF_STREET.Street_Types = StreetTypes();
        }

        private void Table(string name, string columns)
        {
            var t = ds.Tables.Add(name);
            foreach (var c in columns.Split(' '))
            {
                var p = c.Split(':');
                var type = p[1] == "s" ? typeof(string) : p[1] == "l" ? typeof(long) : p[1] == "i" ? typeof(int) : typeof(byte);
                t.Columns.Add(p[0], type).ColumnMapping = MappingType.Attribute;
            }
            t.PrimaryKey = name == "USER" ? new[] { t.Columns[0] } : new[] { t.Columns["ID"] };
        }

        private static IEnumerable<DataRow> Rows(DataTable t)
        {
            return t.Rows.Cast<DataRow>();
        }

        /// <summary> The rows as DTOs, each filled by its own Init from a reader over them. </summary>
        private static T[] Read<T>(DataTable t, IEnumerable<DataRow> rows) where T : IDto_Reader, new()
        {
            var tmp = t.Clone();
            foreach (var r in rows)
                tmp.ImportRow(r);
            var list = new List<T>();
            using (var dr = tmp.CreateDataReader())
                while (dr.Read())
                {
                    var o = new T();
                    o.Init(dr);
                    list.Add(o);
                }
            return list.ToArray();
        }

        private T[] Select<T>(string table, Func<DataRow, bool> where) where T : IDto_Reader, new()
        {
            lock (locker)
            {
                var t = ds.Tables[table];
                return Read<T>(t, Rows(t).Where(where));
            }
        }

        private static bool Like(object value, string text)
        {
            return string.IsNullOrEmpty(text) || (value as string ?? "").ToLowerInvariant().Contains(text.ToLowerInvariant());
        }

        /// <summary> The area and its parents up to the root, nearest first. </summary>
        private List<DataRow> Chain(DataRow r)
        {
            var t = ds.Tables["RF_AREAS"];
            var chain = new List<DataRow>();
            while (r != null && !chain.Contains(r))
            {
                chain.Add(r);
                r = r.IsNull("PARENT") ? null : t.Rows.Find(r["PARENT"]);
            }
            return chain;
        }

        /// <summary> "г. Бровары, Броварской р-н, Киевская обл.": the area and its parents below the country. </summary>
        private void FillFullNames()
        {
            var types = ds.Tables["RF_AREA_TYPE"];
            foreach (var r in Rows(ds.Tables["RF_AREAS"]))
                r["FULL_NAME"] = string.Join(", ", Chain(r).Where(a => (long)a["ID_RF_AREA_TYPE"] != COUNTRY).Select(a =>
                {
                    var type = types.Rows.Find(a["ID_RF_AREA_TYPE"]);
                    var parts = type == null ? new[] { a["NAME"] } : new[] { type["PREFIX"], a["NAME"], type["SUFFIX"] };
                    return string.Join(" ", parts.Select(p => p as string).Where(p => !string.IsNullOrEmpty(p)));
                }));
            ds.Tables["RF_AREAS"].AcceptChanges();
        }

        public bool HasUser(string login)
        {
            lock (locker)
                return login != null && ds.Tables["USER"].Rows.Find(login) != null;
        }

        public RF_AREA_TYPE[] AreaTypes() { return Select<RF_AREA_TYPE>("RF_AREA_TYPE", r => true); }

        public RF_STREET_TYPE[] StreetTypes() { return Select<RF_STREET_TYPE>("RF_STREET_TYPE", r => true); }

        /// <summary>
        /// Areas whose name holds the text, under idRoot when it is above 0, together with their
        /// parents below the country, so the client can build regions, districts and full names.
        /// </summary>
        public RF_AREAS[] AreaTree(string name, long idRoot)
        {
            lock (locker)
            {
                var t = ds.Tables["RF_AREAS"];
                var found = new Dictionary<long, DataRow>();
                foreach (var r in Rows(t).Where(r => Like(r["NAME"], name) || Like(r["NAME_RUS"], name)))
                {
                    var chain = Chain(r);
                    if (idRoot > 0 && !chain.Any(a => (long)a["ID"] == idRoot))
                        continue;
                    foreach (var a in chain.Where(a => (long)a["ID_RF_AREA_TYPE"] != COUNTRY))
                        found[(long)a["ID"]] = a;
                }
                return Read<RF_AREAS>(t, found.Values.OrderBy(r => (long)r["ID"]));
            }
        }

        public RF_AREAS[] Areas(long idParent) { return Select<RF_AREAS>("RF_AREAS", r => !r.IsNull("PARENT") && (long)r["PARENT"] == idParent); }

        public RF_AREAS Area(long id) { return Select<RF_AREAS>("RF_AREAS", r => (long)r["ID"] == id).FirstOrDefault(); }

        /// <summary> Streets of the area, of one type unless streetTypeId is 0, whose name holds the text. </summary>
        public RF_STREET[] Streets(long areaId, long streetTypeId, string name)
        {
            return Select<RF_STREET>("RF_STREET", r => (long)r["ID_RF_AREAS"] == areaId
                && (streetTypeId == 0 || (long)r["ID_RF_STREET_TYPE"] == streetTypeId) && Like(r["NAME"], name))
                .OrderBy(s => s.NAME).ToArray();
        }

        public RF_STREET Street(long id) { return Select<RF_STREET>("RF_STREET", r => (long)r["ID"] == id).FirstOrDefault(); }

        public LT_ADDRESS Address(long id) { return Select<LT_ADDRESS>("LT_ADDRESS", r => (long)r["ID"] == id).FirstOrDefault(); }

        /// <summary> "01001, г. Киев, ул. Крещатик 22"; the street is left out for the no-street entry. </summary>
        public string AddressStr(long id)
        {
            var a = Address(id);
            var s = a == null ? null : Street(a.ID_RF_STREET);
            var area = s == null ? null : Area(s.ID_RF_AREAS);
            if (area == null)
                return null;
            return string.Format("{0}, {1}, {2}{3}", a.POST_INDEX, area.FULL_NAME,
                s.ID_RF_STREET_TYPE == NO_STREET ? "" : s + " ", a.FullHouse);
        }

        /// <summary>
        /// Adds (with the next free ID), updates or deletes the record as its State says, writes
        /// the file and leaves the item Unchanged. Columns take the item's properties of the same name.
        /// </summary>
        public void Save(string table, Dto_Base item)
        {
            lock (locker)
            {
                var t = ds.Tables[table];
                var row = t.Rows.Find(item.ID);
                switch (item.State)
                {
                    case DataState.Added:
                        item.ID = Rows(t).Select(r => (long)r["ID"]).DefaultIfEmpty(0).Max() + 1;
                        row = t.NewRow();
                        Fill(row, item);
                        t.Rows.Add(row);
                        break;
                    case DataState.Modified:
                        if (row == null)
                            throw new ArgumentException(string.Format("{0} ID={1} не найдена", table, item.ID));
                        Fill(row, item);
                        break;
                    case DataState.Deleted:
                        if (row != null)
                            row.Delete();
                        break;
                    default:
                        return;
                }
                t.AcceptChanges();
                if (table == "RF_AREAS")
                    FillFullNames();
                ds.WriteXml(file);
                item.State = DataState.Unchanged;
            }
        }

        private static void Fill(DataRow row, object item)
        {
            foreach (DataColumn c in row.Table.Columns)
            {
                var p = item.GetType().GetProperty(c.ColumnName);
                if (p != null && c.ColumnMapping != MappingType.Hidden)
                    row[c] = p.GetValue(item, null) ?? DBNull.Value;
            }
        }
    }
}
