// Part of the replacement of the warehouse service (namespace CallWebServicesProject.CallWebServices):
// the warehouse's tables, read from the XML data file with DataSet.ReadXml into the schema below.
using System;
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public static class Sklad
    {
        static readonly string[][] Tabulky =
        {
            new[] { "Zbozi", "ID", "EAN:s", "Cislo:s", "Nazev:s" },
            new[] { "Pozice", "ID", "Nazev:s" },
            new[] { "Loto", "ID", "Cislo:s", "ZboziID", "PoziceID", "Kusy", "Rezervovano" },
            new[] { "Firma", "ID", "Nazev:s" },
            new[] { "Presun", "ID", "Cislo:s", "Nazev:s", "FirmaID" },
            new[] { "PresunLoto", "ID", "PresunID", "LotoID", "ZboziID", "Kusy", "PoziceZID", "PoziceDoID", "TerminalID", "Stav" },
            new[] { "Terminal", "ID", "Nazev:s" },
            new[] { "Nakup", "ZboziID", "Kusy" },
            new[] { "Doklad", "ID", "Cislo:s", "Stav", "ObalID" },
            new[] { "Karton", "DokladID", "EAN:s", "Zkontrolovano" },
            new[] { "Obal", "ID", "DokladID", "Cislo:s", "Uzavren" },
            new[] { "ObalZbozi", "ObalID", "ZboziID", "Kusy", "Nacteno" },
            new[] { "DokladZbozi", "DokladID", "ZboziID", "Kusy", "Nacteno" },
            new[] { "Hromad", "ID", "Cislo:s", "TerminalID", "ZboziID", "LotoID", "PoziceDoID" },
            new[] { "Verze", "Nazev:s", "Verze:s" },
        };

        /// <summary>The loaded warehouse; null until the first InitializeWebService loads it.</summary>
        public static DataSet Data { get; set; }

        public static void Nacti(string path)
        {
            var ds = new DataSet("Sklad");
            foreach (string[] t in Tabulky)
            {
                DataTable table = ds.Tables.Add(t[0]);
                foreach (string c in t.Skip(1))
                {
                    bool text = c.EndsWith(":s");
                    DataColumn col = table.Columns.Add(text ? c.Substring(0, c.Length - 2) : c, text ? typeof(string) : typeof(int));
                    col.ColumnMapping = MappingType.Attribute;
                    col.DefaultValue = text ? (object)string.Empty : 0;
                }
            }
            ds.ReadXml(path, XmlReadMode.IgnoreSchema);
            foreach (DataTable table in ds.Tables)
                foreach (DataRow row in table.Rows)
                    foreach (DataColumn col in table.Columns)
                        if (row.IsNull(col))
                            row[col] = col.DefaultValue;
            Data = ds;
        }

        public static DataTable T(string name) { return Data.Tables[name]; }

        /// <summary>The first row of the table that fits, or null.</summary>
        public static DataRow Najdi(string table, Func<DataRow, bool> fits)
        {
            return T(table).Rows.Cast<DataRow>().FirstOrDefault(fits);
        }

        public static DataRow[] Vsechny(string table, Func<DataRow, bool> fits)
        {
            return T(table).Rows.Cast<DataRow>().Where(fits).ToArray();
        }

        public static DataRow Pridej(string table, params object[] values)
        {
            DataTable t = T(table);
            if (t.Columns[0].ColumnName == "ID")
                values = new object[] { t.Rows.Cast<DataRow>().Select(r => (int)r["ID"]).DefaultIfEmpty(0).Max() + 1 }.Concat(values).ToArray();
            return t.Rows.Add(values);
        }
    }
}
