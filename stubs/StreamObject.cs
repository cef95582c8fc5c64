// Stand-in for the Dot.StreamObject data layer. The original ran on SQL Server; this one maps the
// entities (AttributeMapping on their properties) to SQLite tables through Mono.Data.Sqlite, and
// binds every value as a parameter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixlelin.Framework;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
  /// <summary>
  /// Maps an entity property to a table column; ZZQLite also lists its query columns with it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class AttributeMapping : Attribute
  {
    public string Name { get; set; } = "";
    public string TableName { get; set; } = "";
    public string ColumnName { get; set; } = "";
  }

  public class EntityObject
  {
    /// <summary>
    /// True once the row was read from or written to the database.
    /// </summary>
    public bool Verified { get; set; }

    internal static List<KeyValuePair<PropertyInfo, AttributeMapping>> Mappings(Type type)
    {
      return type.GetProperties()
        .Select(p => new KeyValuePair<PropertyInfo, AttributeMapping>(p, p.GetCustomAttribute<AttributeMapping>()))
        .Where(m => m.Value != null).ToList();
    }
  }

  /// <summary>
  /// One connection to the database named by dbName (a path, relative to the application folder).
  /// A Writeable context keeps a transaction open until Commit, RollBack or Close; after a Commit
  /// the next statement opens a new one. Without a transaction the connection closes after each
  /// statement.
  /// </summary>
  public class StreamContext
  {
    private readonly string _DbName;
    private SqliteConnection _Connection;
    private SqliteTransaction _Transaction;

    /// <summary>
    /// The values that ZZQLite.Make binds for the next QueryRows.Open on this context.
    /// </summary>
    internal List<object> Parameters = new List<object>();

    public StreamContext(string dbName)
    {
      _DbName = dbName;
    }

    public bool Writeable { get; set; }

    public void Commit()
    {
      _Transaction?.Commit();
      _Transaction = null;
    }

    public void RollBack()
    {
      _Transaction?.Rollback();
      _Transaction = null;
    }

    public void Close()
    {
      RollBack();
      _Connection?.Close();
      _Connection = null;
    }

    internal List<object[]> Read(string sql, IEnumerable<object> args, int top, out string[] names)
    {
      List<object[]> rows = new List<object[]>();
      try
      {
        using (SqliteDataReader reader = Command(sql, args).ExecuteReader())
        {
          names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
          while ((top <= 0 || rows.Count < top) && reader.Read())
          {
            object[] row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
          }
        }
      }
      finally
      {
        if (_Transaction == null) Close();
      }
      return rows;
    }

    internal List<VContexts> Rows(string sql, params object[] args)
    {
      string[] names;
      return Read(sql, args, 0, out names).Select(row =>
      {
        VContexts values = new VContexts();
        for (int i = 0; i < names.Length; i++)
        {
          if (row[i] != DBNull.Value) values[names[i]] = Convert.ToString(row[i], CultureInfo.InvariantCulture);
        }
        return values;
      }).ToList();
    }

    private int Execute(string sql, IEnumerable<object> args)
    {
      try
      {
        return Command(sql, args).ExecuteNonQuery();
      }
      finally
      {
        if (_Transaction == null) Close();
      }
    }

    private SqliteCommand Command(string sql, IEnumerable<object> args)
    {
      if (_Connection == null)
      {
        _Connection = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _DbName));
        _Connection.Open();
      }
      if (Writeable && _Transaction == null) _Transaction = _Connection.BeginTransaction();
      SqliteCommand command = _Connection.CreateCommand();
      command.Transaction = _Transaction;
      command.CommandText = sql;
      foreach (object arg in args)
      {
        command.Parameters.Add(new SqliteParameter("@p" + command.Parameters.Count, Value(arg)));
      }
      return command;
    }

    private static object Value(object arg)
    {
      if (arg is DateTime) return (DateTime)arg == DateTime.MinValue ? DBNull.Value : (object)((DateTime)arg).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
      return arg ?? DBNull.Value;
    }

    /// <summary>
    /// The primary-key columns of a table, as its schema declares them.
    /// </summary>
    internal List<string> KeyColumns(string table)
    {
      return Rows("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", table).Select(r => r["name"]).ToList();
    }

    /// <summary>
    /// A contains match for LIKE ... ESCAPE '\'.
    /// </summary>
    internal static string Contains(string text)
    {
      return "%" + text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
    }

    public void RetrieveEntity(EntityObject entity)
    {
      List<object> args = new List<object>();
      string table = EntityObject.Mappings(entity.GetType())[0].Value.TableName;
      List<object[]> rows = Read("SELECT * FROM " + table + " WHERE " + KeyWhere(entity, args), args, 1, out string[] names);
      if (rows.Count > 0) Fill(entity, names, rows[0]);
    }

    public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
    {
      return RetrieveEntitys(criteria).FirstOrDefault();
    }

    public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
    {
      return RetrieveEntitys<EntityObject>(criteria);
    }

    public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
    {
      List<object> args = new List<object>();
      string sql = "SELECT * FROM " + criteria.TableName;
      string where = criteria.Root.Sql(args);
      if (where != "") sql += " WHERE " + where;
      if (criteria.Orders.Count > 0) sql += " ORDER BY " + string.Join(", ", criteria.Orders);
      if (criteria.Top > 0) sql += " LIMIT " + criteria.Top;
      string[] names;
      return Read(sql, args, 0, out names).Select(row =>
      {
        T entity = (T)Activator.CreateInstance(criteria.EntityType);
        Fill(entity, names, row);
        return entity;
      }).ToList();
    }

    /// <summary>
    /// Updates a Verified row by its key, inserts any other.
    /// </summary>
    public void SaveChanges(EntityObject entity)
    {
      var mappings = EntityObject.Mappings(entity.GetType());
      string table = mappings[0].Value.TableName;
      List<object> args = mappings.Select(m => m.Key.GetValue(entity)).ToList();
      if (entity.Verified)
      {
        string set = string.Join(", ", mappings.Select((m, i) => m.Value.ColumnName + " = @p" + i));
        Execute("UPDATE " + table + " SET " + set + " WHERE " + KeyWhere(entity, args), args);
      }
      else
      {
        string columns = string.Join(", ", mappings.Select(m => m.Value.ColumnName));
        string values = string.Join(", ", mappings.Select((m, i) => "@p" + i));
        Execute("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")", args);
      }
      entity.Verified = true;
    }

    public void DeleteEntity(EntityObject entity)
    {
      List<object> args = new List<object>();
      string table = EntityObject.Mappings(entity.GetType())[0].Value.TableName;
      Execute("DELETE FROM " + table + " WHERE " + KeyWhere(entity, args), args);
      entity.Verified = false;
    }

    private string KeyWhere(EntityObject entity, List<object> args)
    {
      var mappings = EntityObject.Mappings(entity.GetType());
      List<string> terms = new List<string>();
      foreach (string key in KeyColumns(mappings[0].Value.TableName))
      {
        args.Add(mappings.First(m => m.Value.ColumnName == key).Key.GetValue(entity));
        terms.Add(key + " = @p" + (args.Count - 1));
      }
      return string.Join(" AND ", terms);
    }

    private static void Fill(EntityObject entity, string[] names, object[] row)
    {
      foreach (var mapping in EntityObject.Mappings(entity.GetType()))
      {
        object value = row[Array.IndexOf(names, mapping.Value.ColumnName)];
        if (value == DBNull.Value) continue;
        Type type = mapping.Key.PropertyType;
        mapping.Key.SetValue(entity, type == typeof(DateTime) && value is string
          ? DateTime.Parse((string)value, CultureInfo.InvariantCulture)
          : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
      }
      entity.Verified = true;
    }
  }

  /// <summary>
  /// A select on the table of an entity type: Top rows (0 = all), one root condition, the order.
  /// </summary>
  public class CriteriaRetrieve
  {
    internal readonly Type EntityType;
    internal readonly string TableName;
    internal readonly Condition Root;
    internal readonly List<string> Orders = new List<string>();
    private readonly List<string> _Columns;

    public CriteriaRetrieve(Type entityType)
    {
      EntityType = entityType;
      var mappings = EntityObject.Mappings(entityType);
      TableName = mappings[0].Value.TableName;
      _Columns = mappings.Select(m => m.Value.ColumnName).ToList();
      Root = new Condition(this);
    }

    public int Top { get; set; }

    public Condition NewCondition()
    {
      return Root;
    }

    public void OrderBy(string column, bool ascending)
    {
      Orders.Add(Column(column) + (ascending ? " ASC" : " DESC"));
    }

    /// <summary>
    /// "COL" or "TABLE.COL" of the entity's mapped columns; any other name is refused.
    /// </summary>
    internal string Column(string column)
    {
      string name = column.StartsWith(TableName + ".") ? column.Substring(TableName.Length + 1) : column;
      if (!_Columns.Contains(name)) throw new ArgumentException("Unknown column " + column);
      return name;
    }
  }

  /// <summary>
  /// Terms AND'ed together; the child conditions are OR'ed as one group that is AND'ed with them.
  /// </summary>
  public class Condition
  {
    private readonly CriteriaRetrieve _Criteria;
    private readonly List<KeyValuePair<string, object>> _Terms = new List<KeyValuePair<string, object>>();
    private readonly List<Condition> _Children = new List<Condition>();

    internal Condition(CriteriaRetrieve criteria)
    {
      _Criteria = criteria;
    }

    public void Equals(string column, object value)
    {
      Add(column, " = ", value);
    }

    public void GreaterThan(string column, object value)
    {
      Add(column, " > ", value);
    }

    public void LessThan(string column, object value)
    {
      Add(column, " < ", value);
    }

    public void Expression(string column, string text)
    {
      Add(column, " LIKE ", StreamContext.Contains(text ?? ""));
    }

    public Condition NewCondition()
    {
      Condition child = new Condition(_Criteria);
      _Children.Add(child);
      return child;
    }

    private void Add(string column, string op, object value)
    {
      if (string.IsNullOrEmpty(column)) return;
      _Terms.Add(new KeyValuePair<string, object>(_Criteria.Column(column) + op, value));
    }

    internal string Sql(List<object> args)
    {
      List<string> parts = new List<string>();
      foreach (var term in _Terms)
      {
        args.Add(term.Value);
        parts.Add(term.Key + "@p" + (args.Count - 1) + (term.Key.EndsWith(" LIKE ") ? " ESCAPE '\\'" : ""));
      }
      List<string> group = _Children.Select(c => c.Sql(args)).Where(s => s != "").ToList();
      if (group.Count > 0) parts.Add("(" + string.Join(" OR ", group.Select(s => "(" + s + ")")) + ")");
      return string.Join(" AND ", parts);
    }
  }

  /// <summary>
  /// Reads the rows of CommandText (at most Top, 0 = all) with the values bound on the context.
  /// </summary>
  public class QueryRows
  {
    private readonly StreamContext _Trans;
    private List<object[]> _Rows = new List<object[]>();
    private int _Index;

    public QueryRows(StreamContext trans)
    {
      _Trans = trans;
    }

    public string CommandText { get; set; } = "";
    public int Top { get; set; }

    public void Open()
    {
      string[] names;
      _Rows = _Trans.Read(CommandText, _Trans.Parameters, Top, out names);
      _Index = 0;
    }

    public bool EOF
    {
      get { return _Index >= _Rows.Count; }
    }

    public object this[int column]
    {
      get { return _Rows[_Index][column]; }
    }

    public void MoveNext()
    {
      _Index++;
    }

    public void Close()
    {
      _Rows = new List<object[]>();
    }
  }
}
