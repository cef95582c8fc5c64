// Stand-in for the framework's services (Ixlelin.Framework, .Util, .Business): the event
// dispatch, the sign-in live blocks, rights, settings, captions, defaults, options and
// user-defined fields. Each reads the framework tables that stubs/framework.sql creates.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.Util
{
  public static class Util
  {
    public static bool IsNullOrEmpty(string text)
    {
      return string.IsNullOrEmpty(text);
    }
  }
}

namespace Ixlelin.Framework.Business
{
  public class BLogic
  {
    public StreamContext Trans { get; set; }
    public string ZZLiveBlock { get; set; } = "";
    public string ZZLOGON_ID { get; set; } = "";
  }

  /// <summary>
  /// The IHttpHandler that web.config registers for a screen: OnInit, Process, Render per request.
  /// Process dispatches ZZEventArgs, written EVENT or EVENT;CODE (USERDEF;ACTION;CODE).
  /// </summary>
  public abstract class BaseAction : IHttpHandler
  {
    public StreamContext Trans { get; set; }
    public string DbName { get; set; } = "";
    public string ZZEventArgs { get; set; } = "";
    public string ZZVIEW_STATUS_CODE { get; set; } = "";

    public abstract void OnInit(HttpContext objHttpContext);
    public abstract void Render(HtmlTextWriter objTextWriter);
    public abstract void OnRetrieve(string cDefined_Code);
    public abstract void OnDefault();
    public abstract void OnAddNew();
    public abstract void OnUpdate();
    public abstract void OnDelete();
    public abstract void OnUserDef(string cAction_Code, string cDefined_Code);

    public virtual void Process()
    {
      string[] args = ZZEventArgs.Split(';');
      Func<int, string> arg = i => i < args.Length ? args[i] : "";
      switch (args[0])
      {
        case "RETRIEVE": OnRetrieve(arg(1)); break;
        case "DEFAULT": OnDefault(); break;
        case "ADDNEW": OnAddNew(); break;
        case "UPDATE": OnUpdate(); break;
        case "DELETE": OnDelete(); break;
        case "USERDEF": OnUserDef(arg(1), arg(2)); break;
      }
    }

    public bool IsReusable
    {
      get { return false; }
    }

    public void ProcessRequest(HttpContext context)
    {
      OnInit(context);
      Process();
      context.Response.ContentType = "text/html";
      HtmlTextWriter writer = new HtmlTextWriter(context.Response.Output);
      Render(writer);
      writer.Flush();
    }
  }
}

namespace Ixlelin.Framework
{
  public class LogisticException : Exception
  {
    public LogisticException(string name, string logistic, string refx) : base(name + " " + logistic + " " + refx)
    {
      Name = name;
      Logistic = logistic;
      Refx = refx;
    }

    public string Name { get; }
    public string Logistic { get; }
    public string Refx { get; }
  }

  /// <summary>
  /// Named string values; a missing name reads as "".
  /// </summary>
  public class VContexts
  {
    internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

    public string this[string name]
    {
      get { return getValue(name); }
      set { Values[name] = value ?? ""; }
    }

    public int Count
    {
      get { return Values.Count; }
    }

    public string getValue(string name)
    {
      string value;
      return Values.TryGetValue(name, out value) ? value : "";
    }

    public int getInteger(string name)
    {
      int value;
      return int.TryParse(getValue(name), out value) ? value : 0;
    }

    public bool getBoolean(string name)
    {
      return new[] { "1", "Y", "YES", "TRUE" }.Contains(getValue(name).ToUpperInvariant());
    }

    /// <summary>
    /// The values as Spliter reads them back: Base64 "name=value" pieces joined by '|'.
    /// </summary>
    public override string ToString()
    {
      return string.Join("|", Values.Select(v => ZZGeneral.Base64Encoder(v.Key + "=" + v.Value)));
    }
  }

  public class XEventArgs
  {
    public string UDEF_CODE { get; set; } = "";
    public string Events { get; set; } = "";
    public string STATUS_CODE { get; set; } = "";
    public string Sender { get; set; } = "";
    public int Top { get; set; }
    public VContexts Data { get; } = new VContexts();
  }

  /// <summary>
  /// Splits a text on Separator, Base64-decodes each piece when DecodeBase64, and splits each piece
  /// on Separatorb into a name and a value.
  /// </summary>
  public class Spliter : VContexts
  {
    private readonly string _Text;

    public Spliter(string text)
    {
      _Text = text ?? "";
    }

    public char Separator { get; set; } = '|';
    public char Separatorb { get; set; } = '=';
    public bool DecodeBase64 { get; set; }

    public void Split()
    {
      foreach (string piece in _Text.Split(Separator))
      {
        string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(piece)) : piece;
        int at = pair.IndexOf(Separatorb);
        if (at > 0) this[pair.Substring(0, at)] = pair.Substring(at + 1);
      }
    }
  }

  public static class ZZGeneral
  {
    public static string Base64Encoder(string text)
    {
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// The current request's value (query string first, then form), or "".
    /// </summary>
    public static string XRequest(string name)
    {
      HttpRequest request = HttpContext.Current?.Request;
      return request == null ? "" : request.QueryString[name] ?? request.Form[name] ?? "";
    }

    private static string _DbName;

    /// <summary>
    /// The appSetting DbName, read once.
    /// </summary>
    public static string DbName()
    {
      return _DbName ?? (_DbName = ConfigurationManager.AppSettings["DbName"] ?? "");
    }
  }

  public static class ZZTrace
  {
    public static bool IXLELIN_DEBUG_LOG { get; set; }

    public static void Debug(string file, string text)
    {
      if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(file + ": " + text);
    }

    public static void Error(string file, object error)
    {
      Console.Error.WriteLine(file + ": " + error);
    }
  }

  public class XConvert : BLogic
  {
    public string ToString(object value)
    {
      return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
    }

    public string ToDateTimeString(DateTime value)
    {
      return value == DateTime.MinValue ? "" : value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
    }
  }

  /// <summary>
  /// The sign-in stand-in: a live block (the session token) names the logged-on user.
  /// </summary>
  public class XLiveManagement
  {
    private static readonly XLiveManagement _Instance = new XLiveManagement();

    public static XLiveManagement getInstance()
    {
      return _Instance;
    }

    public string DbName { get; set; } = "";

    public VContexts this[string liveBlock]
    {
      get
      {
        return new StreamContext(DbName).Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", liveBlock).FirstOrDefault() ?? new VContexts();
      }
    }
  }

  public class ZZDocsPermission : BLogic
  {
    public bool AccessRight(string uid, string logonId, string right)
    {
      return Trans.Rows("SELECT 1 FROM ZZRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", uid, logonId, right).Count > 0;
    }
  }

  /// <summary>
  /// The user's data right on TABLE_NAME: security codes and a SECURITY_RIGHT. A row is visible to
  /// a user whose SECURITY_RIGHT is at least the row's ZSECURITY_RIGHT; without a data right on
  /// the table there is no filter.
  /// </summary>
  public class ZZDataPermission : BLogic
  {
    public string TABLE_NAME { get; set; } = "";
    public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

    public void DataAccessRight()
    {
      ACCESS_AUTH = Right() ?? new VContexts();
    }

    public void AccessCondition(Condition condition)
    {
      Filter(condition);
    }

    public void UpdateCondition(Condition condition)
    {
      Filter(condition);
    }

    public void DeleteCondition(Condition condition)
    {
      Filter(condition);
    }

    private VContexts Right()
    {
      return Trans.Rows("SELECT * FROM ZZDATARIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME).FirstOrDefault();
    }

    private void Filter(Condition condition)
    {
      VContexts right = Right();
      if (right != null) condition.LessThan("ZSECURITY_RIGHT", right.getInteger("SECURITY_RIGHT") + 1);
    }
  }

  /// <summary>
  /// A setting of the user, else the common one (LOGON_ID ''), else the given default; YES is true.
  /// </summary>
  public class ZZSetting : BLogic
  {
    public bool getBoolean(string code, string byDefault)
    {
      VContexts setting = Trans.Rows("SELECT SET_VALUE FROM ZZSETTING WHERE SET_CODE = @p0 AND LOGON_ID IN ('', @p1) ORDER BY LOGON_ID DESC", code, ZZLOGON_ID).FirstOrDefault();
      return (setting == null ? byDefault : setting["SET_VALUE"]) == "YES";
    }
  }

  public class ZZCaptions
  {
    private List<VContexts> _Captions = new List<VContexts>();

    public string DbName { get; set; } = "";

    public void LoadCaption()
    {
      _Captions = new StreamContext(DbName).Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION");
    }

    /// <summary>
    /// The stored caption, or the label itself where none is stored.
    /// </summary>
    public string Caption(string uid, string label)
    {
      VContexts caption = _Captions.FirstOrDefault(c => c["UID_CODE"] == uid && c["LABEL_ID"] == label);
      return caption == null ? label : caption["CAPTION"];
    }
  }

  public class ZZDefault : BLogic
  {
    public string UID_CODE { get; set; } = "";

    /// <summary>
    /// The value, or where it is empty the default stored for the screen's column.
    /// </summary>
    public string getDefault(string column, string value)
    {
      if (!string.IsNullOrEmpty(value)) return value;
      return Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column).FirstOrDefault()?["DEFAULT_VALUE"] ?? "";
    }
  }

  /// <summary>
  /// The choices (value, caption) of the option set OPT_CODE.
  /// </summary>
  public class XOption : BLogic
  {
    public string UID_CODE { get; set; } = "";
    public string OPT_CODE { get; set; } = "";
    public List<KeyValuePair<string, string>> Option { get; private set; } = new List<KeyValuePair<string, string>>();

    public void Process()
    {
      Option = Trans.Rows("SELECT OPT_VALUE, OPT_NAME FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE)
        .Select(o => new KeyValuePair<string, string>(o["OPT_VALUE"], o["OPT_NAME"])).ToList();
    }
  }

  /// <summary>
  /// The screen's user-defined fields, one ZZCDFS row each.
  /// </summary>
  public class ZZCDF : BLogic
  {
    public string UID_CODE { get; set; } = "";
    public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

    public void Process()
    {
      ZZCDFS = Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
    }
  }

  /// <summary>
  /// Whether a column is part of its table's primary key, from the schema.
  /// </summary>
  public class ZZCOLUMN : BLogic
  {
    public bool PK_COLUMN_BIT { get; private set; }

    public void getDefault(string table, string column)
    {
      PK_COLUMN_BIT = Trans.KeyColumns(table).Contains(column);
    }
  }

  /// <summary>
  /// Builds the select of a stored query (its columns from ZZUSQLCOL) into oZZQLite.
  /// </summary>
  public class ZZSQLStatement : BLogic
  {
    public string UID_CODE { get; set; } = "";
    public int Restrict { get; set; }
    public ZZQLite oZZQLite { get; private set; }

    public void Process(string usql)
    {
      oZZQLite = new ZZQLite(Trans, Restrict, Trans.Rows("SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQLCOL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", usql)
        .Select(c => new AttributeMapping { Name = c["COLUMN_NAME"], TableName = c["TABLE_NAME"], ColumnName = c["COLUMN_NAME"] }).ToList());
    }
  }

  public class ZZQLite
  {
    private readonly StreamContext _Trans;
    private readonly int _Restrict;
    private readonly List<string> _Where = new List<string>();
    private readonly List<object> _Values = new List<object>();

    internal ZZQLite(StreamContext trans, int restrict, List<AttributeMapping> columns)
    {
      _Trans = trans;
      _Restrict = restrict;
      AttributeMappings = columns;
    }

    public List<AttributeMapping> AttributeMappings { get; }
    public string SQLStatement { get; private set; } = "";

    /// <summary>
    /// A contains match on one column (kind ""), or on any column of a ';' list
    /// (ZZLOOKUP_ANY_COLUMN); an empty column or value adds nothing.
    /// </summary>
    public void AddXWhereClause(string kind, string columns, string value)
    {
      if (string.IsNullOrEmpty(columns) || string.IsNullOrEmpty(value)) return;
      List<string> any = new List<string>();
      foreach (string column in kind == "ZZLOOKUP_ANY_COLUMN" ? columns.Split(';') : new[] { columns })
      {
        if (column == "") continue;
        AttributeMapping mapping = AttributeMappings.FirstOrDefault(m => m.TableName + "." + m.ColumnName == column || m.ColumnName == column);
        if (mapping == null) throw new ArgumentException("Unknown column " + column);
        _Values.Add(StreamContext.Contains(value));
        any.Add(mapping.TableName + "." + mapping.ColumnName + " LIKE @p" + (_Values.Count - 1) + " ESCAPE '\\'");
      }
      if (any.Count > 0) _Where.Add("(" + string.Join(" OR ", any) + ")");
    }

    public void Make()
    {
      SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(m => m.TableName + "." + m.ColumnName))
        + " FROM " + string.Join(", ", AttributeMappings.Select(m => m.TableName).Distinct())
        + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "")
        + " ORDER BY 1" + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
      _Trans.Parameters = new List<object>(_Values);
    }
  }

  /// <summary>
  /// Grid rows: the declared columns, then one VContexts per row with its PK_DATA.
  /// </summary>
  public class Wxf
  {
    private VContexts _Row = new VContexts();

    public List<string> Columns { get; } = new List<string>();
    public List<VContexts> Rows { get; } = new List<VContexts>();

    public void XDeclareStart()
    {
      Columns.Clear();
      Rows.Clear();
    }

    public void XDeclare(AttributeMapping column)
    {
      Columns.Add(column.Name);
    }

    public void XDeclareFinal()
    {
    }

    public void AddNew()
    {
      _Row = new VContexts();
    }

    public object this[string name]
    {
      set { _Row[name] = Convert.ToString(value, CultureInfo.InvariantCulture); }
    }

    public string PK_DATA
    {
      set { _Row["PK_DATA"] = value; }
    }

    public void Update()
    {
      Rows.Add(_Row);
    }
  }
}
