// Cloud table service replacement (small working replacement): cn.bmob.tools, the service's storage: the
// tables in bmob.json in Application.persistentDataPath, read fresh on each call, written after each change,
// laid out to be edited by hand (one row a line, plain JSON values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using cn.bmob.exception;

namespace cn.bmob.tools
{
    /// <summary>
    /// Unlike the Bmob cloud service, which keeps tables on its own servers, this keeps every table
    /// in one local file. A missing or blank file simply means there are no tables yet.
    /// </summary>
    internal static class BmobStore
    {
        internal const string FileName = "bmob.json";
        internal static readonly string[] ServiceFields = { "objectId", "createdAt", "updatedAt" };
        static readonly Random random = new Random();
        static readonly JsonSerializerOptions textOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonDocumentOptions readOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static string FilePath => Path.Combine(UnityEngine.Application.persistentDataPath, FileName);

        /// <summary>All tables, in file order; each row's fields in file order. Values: string, long, double, bool, null.</summary>
        internal static Dictionary<string, List<Dictionary<string, object>>> Load()
        {
            var tables = new Dictionary<string, List<Dictionary<string, object>>>();
            string path = FilePath;
            if (!File.Exists(path)) return tables;
            string text = File.ReadAllText(path);
            if (text.Trim().Length == 0) return tables;
            JsonDocument doc;
            try { doc = JsonDocument.Parse(text, readOptions); }
            catch (JsonException e) { throw new BmobException(FileName + " is not valid JSON: " + e.Message, e); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new BmobException(FileName + " must be an object of tables: { \"Table\": [ {row}, ... ] }");
                foreach (var table in doc.RootElement.EnumerateObject())
                {
                    if (table.Value.ValueKind != JsonValueKind.Array)
                        throw new BmobException(FileName + ": table " + table.Name + " is not a list of rows");
                    var rows = new List<Dictionary<string, object>>();
                    foreach (var row in table.Value.EnumerateArray())
                    {
                        if (row.ValueKind != JsonValueKind.Object)
                            throw new BmobException(FileName + ": a row of table " + table.Name + " is not an object");
                        var fields = new Dictionary<string, object>();
                        foreach (var f in row.EnumerateObject()) fields[f.Name] = Plain(f.Value);
                        rows.Add(fields);
                    }
                    tables[table.Name] = rows;
                }
            }
            return tables;
        }

        static object Plain(JsonElement v)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.String: return v.GetString();
                case JsonValueKind.Number: return v.TryGetInt64(out long l) ? (object)l : v.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Null:
                case JsonValueKind.Undefined: return null;
                default: return v.Clone(); // an object or list typed in by hand is kept as it is
            }
        }

        internal static void Save(Dictionary<string, List<Dictionary<string, object>>> tables)
        {
            var sb = new StringBuilder();
            sb.Append("{\n");
            int t = 0;
            foreach (var table in tables)
            {
                sb.Append("  ").Append(JsonSerializer.Serialize(table.Key, textOptions)).Append(": [");
                for (int i = 0; i < table.Value.Count; i++)
                    sb.Append(i == 0 ? "\n" : ",\n").Append("    ").Append(RowText(table.Value[i]));
                sb.Append(table.Value.Count == 0 ? "]" : "\n  ]");
                sb.Append(++t < tables.Count ? ",\n" : "\n");
            }
            sb.Append("}\n");
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            string path = FilePath, temp = path + ".tmp";
            File.WriteAllText(temp, sb.ToString());
            File.Move(temp, path, true);
        }

        /// <summary>One row on one line: { "key": value, ... }.</summary>
        internal static string RowText(IEnumerable<KeyValuePair<string, object>> row)
        {
            var parts = row.Select(f => JsonSerializer.Serialize(f.Key, textOptions) + ": " + ValueText(f.Value)).ToList();
            return parts.Count == 0 ? "{ }" : "{ " + string.Join(", ", parts) + " }";
        }

        static string ValueText(object v)
        {
            switch (v)
            {
                case null: return "null";
                case bool b: return b ? "true" : "false";
                case long l: return l.ToString(CultureInfo.InvariantCulture);
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case JsonElement e: return e.GetRawText();
                default: return JsonSerializer.Serialize(v, v.GetType(), textOptions);
            }
        }

        /// <summary>A new id of 10 lowercase letters and digits, not used yet in the table.</summary>
        internal static string NewId(List<Dictionary<string, object>> rows)
        {
            const string chars = "0123456789abcdefghijklmnopqrstuvwxyz";
            while (true)
            {
                var c = new char[10];
                for (int i = 0; i < c.Length; i++) c[i] = chars[random.Next(chars.Length)];
                string id = new string(c);
                if (!rows.Any(r => Id(r) == id)) return id;
            }
        }

        internal static string Id(Dictionary<string, object> row) =>
            row.TryGetValue("objectId", out var v) ? v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture) : null;

        /// <summary>
        /// The real service stamps createdAt and updatedAt on its server. Here they come from this
        /// machine's clock, in local time.
        /// </summary>
        internal static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>Sort order of stored values: missing/null, then numbers (by value), strings (ordinal), booleans.</summary>
        internal static int Compare(object a, object b)
        {
            int ra = Rank(a), rb = Rank(b);
            if (ra != rb) return ra.CompareTo(rb);
            switch (ra)
            {
                case 1: return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
                case 2: return string.CompareOrdinal((string)a, (string)b);
                case 3: return ((bool)a).CompareTo((bool)b);
                case 4: return string.CompareOrdinal(((JsonElement)a).GetRawText(), ((JsonElement)b).GetRawText());
                default: return 0;
            }
        }

        static int Rank(object v) => v switch
        {
            null => 0,
            long or double => 1,
            string => 2,
            bool => 3,
            _ => 4,
        };
    }
}
