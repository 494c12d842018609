/*
 * Stores and reads table rows in a SQLite file. Each public method builds one SQL statement,
 * wrapping table and column names in brackets and binding every value as a positional @p0, @p1…
 * parameter, then passes it to Query or Execute. Those helpers open a new connection for each call
 * and dispose it afterwards, and they swallow every exception: Query returns null and Execute
 * returns -1. Select and delete both build their conditions with BuildWhere, so they match rows
 * the same way. The psw argument is never read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ADOX;
using Mono.Data.Sqlite;

namespace AccessHelper
{
    /// <summary>
    /// 字段名和字段值
    /// </summary>
    public class AccessItem
    {
        public string name;
        public string val;
    }

    /// <summary>
    /// 查询条件：字段名、字段值、是否模糊查询
    /// </summary>
    public class AccessMultItems
    {
        public string name;
        public string val;
        public bool fFuzzyQuery;
    }

    /// <summary>
    /// 软件数据表操作。Mono 下没有 Access(Jet/ACE) 引擎，数据表保存在一个 SQLite 文件中；
    /// SQLite 不支持密码，psw 参数保留而不使用。失败时返回 null 或 false，不抛出异常。
    /// </summary>
    public class AccessHelp
    {
        private static SqliteConnection Open(string dbFile)
        {
            // Opening a path that does not exist creates an empty database file, which is how
            // CreateAccessTab can start a new file.
            SqliteConnection conn = new SqliteConnection("Data Source=" + dbFile + ";Version=3;");
            conn.Open();
            return conn;
        }

        private static SqliteCommand NewCommand(SqliteConnection conn, string sql, List<string> vals)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < vals.Count; i++)
            {
                // Parameter i is always named @p{i}, so every @pN in the SQL must equal the index
                // of its value in vals; for example, vals ["a","b"] bind @p0="a" and @p1="b".
                cmd.Parameters.AddWithValue("@p" + i, vals[i]);
            }
            return cmd;
        }

        // 条件为值不为空的各项同时满足：模糊查询为包含，否则为相等(忽略尾部空格)
        private static string BuildWhere(AccessMultItems[] items, List<string> vals)
        {
            List<string> conds = new List<string>();
            foreach (AccessMultItems item in items)
            {
                // An item with a null or empty value is skipped and does not restrict the rows; if
                // every item is skipped, no WHERE clause is built and a select returns all rows.
                if (string.IsNullOrEmpty(item.val)) continue;
                // The placeholder number is read before the value is added, so numbering continues
                // after any values already in vals.
                string p = "@p" + vals.Count;
                vals.Add(item.val);
                if (item.fFuzzyQuery)
                {
                    // IFNULL turns a NULL column into an empty string, so the row simply fails to
                    // match instead of the test becoming NULL; for example, val "12" matches
                    // "A123".
                    conds.Add("instr(IFNULL([" + item.name + "],''), " + p + ") > 0");
                }
                else
                {
                    // Both sides are right-trimmed, so "abc  " equals "abc", and NULL compares as
                    // "".
                    conds.Add("RTRIM(IFNULL([" + item.name + "],'')) = RTRIM(" + p + ")");
                }
            }
            return conds.Count == 0 ? "" : " WHERE " + string.Join(" AND ", conds.ToArray());
        }

        private static DataSet Query(string dbFile, string sql, List<string> vals)
        {
            try
            {
                // Fill copies the rows into the DataSet, so the result can still be used after the
                // connection closes.
                using (SqliteConnection conn = Open(dbFile))
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(NewCommand(conn, sql, vals)))
                {
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static int Execute(string dbFile, string sql, List<string> vals)
        {
            try
            {
                using (SqliteConnection conn = Open(dbFile))
                using (SqliteCommand cmd = NewCommand(conn, sql, vals))
                {
                    // The result is the count of affected rows, and -1 means failure.
                    // CreateAccessTab changes no rows, so it only checks for >= 0, while insert,
                    // update and delete require > 0.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 创建数据表，数据文件不存在时一并创建；各列按给定顺序
        /// </summary>
        public bool CreateAccessTab(string dbFile, string psw, string tabName, Column[] columns)
        {
            List<string> defs = new List<string>();
            foreach (Column col in columns)
            {
                // Every column is declared TEXT; only Column.Name is read.
                defs.Add("[" + col.Name + "] TEXT");
            }
            // There is no IF NOT EXISTS, so this returns false if the table already exists.
            return Execute(dbFile, "CREATE TABLE [" + tabName + "] (" + string.Join(", ", defs.ToArray()) + ")", new List<string>()) >= 0;
        }

        /// <summary>
        /// 插入一条记录
        /// </summary>
        public bool InsertNewVals(string dbFile, string psw, string tabName, AccessItem[] items)
        {
            List<string> names = new List<string>();
            List<string> pars = new List<string>();
            List<string> vals = new List<string>();
            foreach (AccessItem item in items)
            {
                names.Add("[" + item.name + "]");
                pars.Add("@p" + vals.Count);
                vals.Add(item.val);
            }
            string sql = "INSERT INTO [" + tabName + "] (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", pars.ToArray()) + ")";
            // An empty items array produces "() VALUES ()", which SQLite rejects, so the method
            // returns false.
            return Execute(dbFile, sql, vals) > 0;
        }

        /// <summary>
        /// 获取表的全部记录
        /// </summary>
        public DataSet GetTabAllRecord(string dbFile, string psw, string tabName)
        {
            return Query(dbFile, "SELECT * FROM [" + tabName + "]", new List<string>());
        }

        /// <summary>
        /// 多条件查询记录
        /// </summary>
        public DataSet MultCondGetTabRecord(string dbFile, string psw, string tabName, AccessMultItems[] items)
        {
            List<string> vals = new List<string>();
            string where = BuildWhere(items, vals);
            return Query(dbFile, "SELECT * FROM [" + tabName + "]" + where, vals);
        }

        /// <summary>
        /// 多条件删除记录，删除了记录时返回 true；没有条件时不删除
        /// </summary>
        public bool MultCondDelTabRecord(string dbFile, string psw, string tabName, AccessMultItems[] items)
        {
            List<string> vals = new List<string>();
            string where = BuildWhere(items, vals);
            // Without this guard, a request with no usable condition would delete every row in the
            // table.
            if (where.Length == 0) return false;
            return Execute(dbFile, "DELETE FROM [" + tabName + "]" + where, vals) > 0;
        }

        /// <summary>
        /// 字段中是否存在该值
        /// </summary>
        public bool MatchItemValue(string dbFile, string psw, string tabName, string colName, string val)
        {
            // Uses the same trimmed, NULL-as-empty equality as BuildWhere's exact mode, but on a
            // single column.
            DataSet ds = Query(dbFile, "SELECT * FROM [" + tabName + "] WHERE RTRIM(IFNULL([" + colName + "],'')) = RTRIM(@p0)", new List<string> { val });
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// 按关键字段更新记录，更新了记录时返回 true
        /// </summary>
        public bool UpdateValue(string dbFile, string psw, string tabName, string keyCol, string keyVal, AccessItem[] items)
        {
            List<string> sets = new List<string>();
            List<string> vals = new List<string>();
            foreach (AccessItem item in items)
            {
                sets.Add("[" + item.name + "] = @p" + vals.Count);
                vals.Add(item.val);
            }
            // The key placeholder is numbered after all the SET values; for example, two items
            // give @p0 and @p1 for SET and @p2 for the key. The key is compared with plain =,
            // without RTRIM or IFNULL, and every row with that key is updated.
            string sql = "UPDATE [" + tabName + "] SET " + string.Join(", ", sets.ToArray()) + " WHERE [" + keyCol + "] = @p" + vals.Count;
            // The key must be added after the loop so that its index matches the @pN already
            // written into the SQL.
            vals.Add(keyVal);
            return Execute(dbFile, sql, vals) > 0;
        }
    }
}
