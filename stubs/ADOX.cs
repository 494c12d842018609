// 替身(stand-in)：ADOX（Microsoft ADO Ext. for DDL，Windows 的 COM 组件库）在 Mono 上不存在。
// 这里只保留 Form1_Load 和 AccessHelp 用到的列定义成员，供 AccessHelp 在 SQLite 文件中建表。
namespace ADOX
{
    public enum DataTypeEnum
    {
        adLongVarWChar = 203
    }

    public enum ColumnAttributesEnum
    {
        adColNullable = 2
    }

    public class Column
    {
        public string Name;
        public DataTypeEnum Type;
        public int DefinedSize;
        public ColumnAttributesEnum Attributes;
    }
}
