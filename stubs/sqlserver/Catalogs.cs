// Stand-in for SQL Server on this machine: each catalog is a SQLite file made from seed SQL; the T-SQL that the app
// sends is translated for SQLite, stored procedures are SQL bodies kept in each catalog's _procedures table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Keeps each catalog as a SQLite file, seeded from seed SQL on first open, and runs the app's
    /// T-SQL after rewriting a few constructs for SQLite. SQL Server runs T-SQL as it is, but here
    /// only the rewrites in Translate happen, so any other T-SQL reaches SQLite unchanged.
    /// </summary>
    class ResultSet
    {
        public List<string> Columns; // null: a statement without a result set
        public List<string[]> Rows = new List<string[]>();
        public long Affected;
    }

    class Catalogs
    {
        /// <summary>
        /// Company catalogs are made from seed/company.sql, with the company's name put into tblCompanyMaster: the demo ones the
        /// app names (below) and every COMPANYCODE of RALNEZOStartup's TBLCOMPANY (EVSA01, EVSA02 in the seed).
        /// </summary>
        static readonly Dictionary<string, string> Companies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["EvsaVelERPDemo36"] = "EVSAVEL DEMO COMPANY", ["IBIZERPDemo36"] = "EVSAVEL DEMO COMPANY",
        };
        static readonly string[] Fixed = { "RALNEZOStartup", "DCSONLINE" };
        static readonly object seedLock = new object();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly string dir;

        public Catalogs(string dataDir)
        {
            dir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(dir);
        }

        /// <summary>The catalog's proper name, or null when there is no such catalog. Names compare without case.</summary>
        public string Resolve(string name)
        {
            // An empty name or master opens an in-memory SQLite database (see Open), which starts
            // with no tables, unlike SQL Server's master with its system catalogs.
            if (string.IsNullOrEmpty(name) || name.Equals("master", StringComparison.OrdinalIgnoreCase)) return "master";
            var known = Fixed.Concat(Companies.Keys).Concat(Directory.GetFiles(dir, "*.db").Select(Path.GetFileNameWithoutExtension));
            // A name that is not yet known but is a COMPANYCODE in TBLCOMPANY is accepted, and its
            // file is made on first open; SQL Server would refuse a database that does not exist.
            return known.FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? (CompanyName(name) != null ? name : null);
        }

        /// <summary>The company of a company catalog: from the map above, else from TBLCOMPANY of RALNEZOStartup; null for other names.</summary>
        string CompanyName(string code)
        {
            string company;
            if (Companies.TryGetValue(code, out company)) return company;
            if (Fixed.Contains(code, StringComparer.OrdinalIgnoreCase)) return null;
            using (var con = Open("RALNEZOStartup"))
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = "SELECT COMPANYNAME FROM TBLCOMPANY WHERE COMPANYCODE=@c";
                cmd.Parameters.AddWithValue("@c", code);
                return cmd.ExecuteScalar() as string;
            }
        }

        public SqliteConnection Open(string name)
        {
            if (name == "master") return Connect(":memory:");
            string path = Path.Combine(dir, name + ".db");
            lock (seedLock)
            {
                if (!File.Exists(path))
                {
                    try
                    {
                        using (var con = Connect(path))
                        {
                            Exec(con, "PRAGMA journal_mode=WAL");
                            string company = CompanyName(name);
                            Exec(con, "BEGIN;\n" + SeedText(company != null ? "company" : name) + "\nCOMMIT;");
                            if (company != null)
                                using (var cmd = con.CreateCommand())
                                {
                                    cmd.CommandText = "UPDATE tblCompanyMaster SET CompanyName=@n";
                                    cmd.Parameters.AddWithValue("@n", company);
                                    cmd.ExecuteNonQuery();
                                }
                        }
                    }
                    catch { try { File.Delete(path); } catch { } throw; }
                }
            }
            return Connect(path);
        }

        static SqliteConnection Connect(string path)
        {
            var con = new SqliteConnection("Data Source=" + path + ";Version=3;");
            con.Open();
            Exec(con, "PRAGMA busy_timeout=15000");
            return con;
        }

        /// <summary>seed/NAME.sql beside the program.</summary>
        static string SeedText(string name) => File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed", name + ".sql"));

        public static void Exec(SqliteConnection con, string sql)
        {
            using (var cmd = con.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        /// <summary>The body of a stored procedure of this catalog, or null.</summary>
        public string Procedure(SqliteConnection con, string name)
        {
            try
            {
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = "SELECT body FROM _procedures WHERE name=@n";
                    cmd.Parameters.AddWithValue("@n", name);
                    return cmd.ExecuteScalar() as string;
                }
            }
            catch (SqliteException) { return null; } // no _procedures table
        }

        /// <summary>Translates and runs SQL with parameters; returns its result sets and row counts.</summary>
        public static List<ResultSet> Run(SqliteConnection con, string sql, List<KeyValuePair<string, object>> prms)
        {
            HashSet<string> names;
            var list = new List<ResultSet>();
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = Translate(sql, out names);
                var bound = new HashSet<string>();
                foreach (var p in prms ?? new List<KeyValuePair<string, object>>())
                {
                    string key = "@" + p.Key.TrimStart('@').ToLowerInvariant();
                    if (key.Length > 1 && bound.Add(key)) cmd.Parameters.AddWithValue(key, ParamValue(p.Value));
                }
                foreach (var n in names.Where(n => !bound.Contains(n))) cmd.Parameters.AddWithValue(n, DBNull.Value);
                using (var r = cmd.ExecuteReader())
                {
                    long seen = 0;
                    do
                    {
                        if (r.FieldCount == 0) continue;
                        long ra = Math.Max(0, r.RecordsAffected);
                        if (ra > seen) { list.Add(new ResultSet { Affected = ra - seen }); seen = ra; }
                        var rs = new ResultSet { Columns = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToList() };
                        while (r.Read()) rs.Rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => Cell(r, i)).ToArray());
                        list.Add(rs);
                    } while (r.NextResult());
                    long total = Math.Max(0, r.RecordsAffected);
                    if (total > seen || list.Count == 0) list.Add(new ResultSet { Affected = total - seen });
                }
            }
            return list;
        }

        static object ParamValue(object v)
        {
            if (v == null) return DBNull.Value;
            var s = v as string;
            // A string parameter shaped like dd-MMM-yyyy is passed to SQLite as an ISO date, where
            // SQL Server would pass the nvarchar text as it came.
            return s != null ? (IsoDate(s) ?? s) : v;
        }

        // ---- values as SQL Server prints them ----
        public static string Iso(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", Inv);

        static string Cell(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return null;
            object v;
            try { v = r.GetValue(i); }
            catch { try { return r.GetString(i); } catch { return null; } }
            string decl = r.GetDataTypeName(i) ?? "";
            switch (v)
            {
                case string s: return s;
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
                case bool b: return b ? "1" : "0";
                case byte[] b: return "0x" + BitConverter.ToString(b).Replace("-", "");
                case decimal _: case double _: case float _:
                {
                    decimal m;
                    try { m = Convert.ToDecimal(v, Inv); } catch { return Convert.ToString(v, Inv); }
                    var scale = Regex.Match(decl, @"\(\s*\d+\s*,\s*(\d+)\s*\)");
                    if (scale.Success) return Math.Round(m, int.Parse(scale.Groups[1].Value), MidpointRounding.AwayFromZero).ToString("F" + scale.Groups[1].Value, Inv);
                    if (decl.IndexOf("INT", StringComparison.OrdinalIgnoreCase) >= 0) return Math.Round(m).ToString(Inv);
                    return m.ToString(Inv);
                }
                default: return Convert.ToString(v, Inv);
            }
        }

        // ---- T-SQL to SQLite ----
        static readonly Regex DateLiteral = new Regex(
            @"^\s*(\d{1,2})-([A-Za-z]{3})[A-Za-z]*-(\d{4})(?:\s+(\d{1,2}):(\d{2})(?::(\d{2}))?(?:\.\d+)?\s*([AaPp][Mm])?)?\s*$");

        /// <summary>'dd-MMM-yyyy' or 'dd-MMM-yyyy HH:mm:ss' (also hh with AM/PM) as ISO 'yyyy-MM-dd HH:mm:ss'; null when not such a date.</summary>
        public static string IsoDate(string s)
        {
            var m = DateLiteral.Match(s);
            if (!m.Success) return null;
            int idx = "janfebmaraprmayjunjulaugsepoctnovdec".IndexOf(m.Groups[2].Value.ToLowerInvariant());
            if (idx < 0 || idx % 3 != 0) return null;
            int month = idx / 3 + 1;
            int h = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0, mi = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0;
            int sec = m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0;
            if (m.Groups[7].Success) h = h % 12 + (char.ToUpperInvariant(m.Groups[7].Value[0]) == 'P' ? 12 : 0);
            try { return Iso(new DateTime(int.Parse(m.Groups[3].Value), month, int.Parse(m.Groups[1].Value), h, mi, sec)); }
            catch (ArgumentOutOfRangeException) { return null; }
        }

        /// <summary>
        /// isnull( → ifnull(; left(x,n) → substr(x,1,n); convert(varchar(n),x,103) → dd/MM/yyyy, cut to n;
        /// cast(x as numeric(p,s)) → x printed with s decimals; 'dd-MMM-yyyy[ HH:mm:ss]' literals → ISO;
        /// @names in lower case (SQL Server's are without case).
        /// </summary>
        public static string Translate(string sql, out HashSet<string> names)
        {
            var lits = new List<string>();
            var code = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] != '\'') { code.Append(sql[i]); continue; }
                int j = i + 1;
                while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\''))) j += sql[j] == '\'' ? 2 : 1;
                lits.Add(sql.Substring(i + 1, Math.Min(j, sql.Length) - i - 1));
                code.Append('\u0001').Append(lits.Count - 1).Append('\u0002');
                i = j;
            }
            string s = code.ToString();
            s = Calls(s, "convert", ConvertCall);
            s = Calls(s, "cast", CastCall);
            s = Calls(s, "left", a => a.Count == 2 ? $"substr({a[0]},1,{a[1]})" : null);
            s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            var found = new HashSet<string>();
            s = Regex.Replace(s, @"(?<![@\w])@(\w+)", m => { var n = "@" + m.Groups[1].Value.ToLowerInvariant(); found.Add(n); return n; });
            names = found;
            return Regex.Replace(s, "\u0001(\\d+)\u0002", m =>
            {
                string raw = lits[int.Parse(m.Groups[1].Value)];
                return "'" + (IsoDate(raw.Replace("''", "'")) ?? raw) + "'";
            });
        }

        /// <summary>Rewrites each call NAME(args) (innermost first); f gets the top-level arguments and returns null to keep the call.</summary>
        static string Calls(string s, string name, Func<List<string>, string> f)
        {
            var ms = Regex.Matches(s, @"\b" + name + @"\s*\(", RegexOptions.IgnoreCase);
            for (int k = ms.Count - 1; k >= 0; k--)
            {
                var m = ms[k];
                int depth = 0, start = m.Index + m.Length, i = start - 1;
                var args = new List<string>();
                for (; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c == '(') depth++;
                    else if (c == ')' && --depth == 0) break;
                    else if (c == ',' && depth == 1) { args.Add(s.Substring(start, i - start)); start = i + 1; }
                }
                if (i >= s.Length) continue;
                args.Add(s.Substring(start, i - start));
                var r = f(args);
                if (r != null) s = s.Substring(0, m.Index) + r + s.Substring(i + 1);
            }
            return s;
        }

        static string ConvertCall(List<string> a)
        {
            if (a.Count < 2) return null;
            string type = a[0].Trim(), e = a[1];
            int style = -1;
            if (a.Count > 2) int.TryParse(a[2].Trim(), out style);
            // Only style 103 is turned into a format; any other style is dropped and the value is
            // only cast, where SQL Server would apply that style.
            string fmt = style == 103 ? "%d/%m/%Y" : null;
            string x = fmt != null ? $"strftime('{fmt}',{e})" : $"cast({e} as {type})";
            var n = Regex.Match(type, @"^n?(var)?char\s*\(\s*(\d+)\s*\)$", RegexOptions.IgnoreCase);
            return n.Success ? $"substr({x},1,{n.Groups[2].Value})" : x;
        }

        static string CastCall(List<string> a)
        {
            var m = Regex.Match(string.Join(",", a), @"^(.*\W)as\s+(?:numeric|decimal)\s*\(\s*\d+\s*(?:,\s*(\d+)\s*)?\)\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) return null;
            string e = m.Groups[1].Value, scale = m.Groups[2].Success ? m.Groups[2].Value : "0";
            // Returns text made by printf rather than a numeric value, unlike SQL Server's cast,
            // which gives a numeric of that precision and scale.
            return $"(CASE WHEN ({e}) IS NULL THEN NULL ELSE printf('%.{scale}f',round(({e}),{scale})) END)";
        }
    }
}
