// Stand-in for the framework's renderer (Ixlelin.Framework.UI): plain HTML, no styling. The
// status values, the form fields, the lookup and the panel values make the round trip through
// the page; each toolbar button and grid row posts the form with its own event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
  public class AComponent
  {
    public string Name { get; set; } = "";
    public string Caption { get; set; } = "";
    public string Text { get; set; } = "";
    public string STATUS_CODE { get; set; } = "";
    public string VIEW_STATUS_CODE { get; set; } = "";
    public string VIEW_STAGEU_CODE { get; set; } = "";
    public string OnBlurEvents { get; set; } = "";
    public string UGET_CODE { get; set; } = "";
    public int Length { get; set; }
    public int Height { get; set; }
    public int Decimal_Point { get; set; }
    public int COLSPAN { get; set; }
    public int ROWSPAN { get; set; }
    public int Index { get; set; }
    public bool Compulsory { get; set; }
    public bool NEW_LINE { get; set; }
    public bool NEW_CELL { get; set; }
    public bool LINE_REVEAL { get; set; }

    protected virtual string InputType
    {
      get { return "text"; }
    }

    /// <summary>
    /// The caption and the input, editable only when the view status is in STATUS_CODE.
    /// </summary>
    internal virtual string Html(string viewStatus)
    {
      return "<td>" + Window.Encode(Caption) + "</td><td>" + Input(STATUS_CODE.Split(',').Contains(viewStatus)) + "</td>";
    }

    protected virtual string Input(bool editable)
    {
      return "<input type=\"" + InputType + "\" name=\"" + Window.Encode(Name) + "\" value=\"" + Window.Encode(Text) + "\""
        + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (editable ? "" : " readonly") + ">";
    }
  }

  public class WebTextBox : AComponent
  {
    public WebBrowser Browser { get; set; }
  }

  public class WebDateBox : AComponent
  {
    protected override string InputType
    {
      get { return "date"; }
    }
  }

  public class WebFloatBox : AComponent
  {
    protected override string InputType
    {
      get { return "number"; }
    }
  }

  public class WebCheckBox : AComponent
  {
    protected override string Input(bool editable)
    {
      return "<input type=\"checkbox\" name=\"" + Window.Encode(Name) + "\" value=\"Y\"" + (Text == "Y" ? " checked" : "") + (editable ? "" : " disabled") + ">";
    }
  }

  public class WebHideBox : AComponent
  {
    internal override string Html(string viewStatus)
    {
      return "<td><input type=\"hidden\" name=\"" + Window.Encode(Name) + "\" value=\"" + Window.Encode(Text) + "\"></td>";
    }
  }

  public class WebCaption : AComponent
  {
    internal override string Html(string viewStatus)
    {
      return "<td>" + Window.Encode(Caption) + "</td><td><span id=\"" + Window.Encode(Name) + "\">" + Window.Encode(Text) + "</span></td>";
    }
  }

  /// <summary>
  /// A select of (value, caption) choices; read-only it shows its value.
  /// </summary>
  public class WebOption : AComponent
  {
    public List<KeyValuePair<string, string>> Option { get; set; } = new List<KeyValuePair<string, string>>();

    public void Add(string value, string caption)
    {
      Option.Add(new KeyValuePair<string, string>(value, caption));
    }

    protected override string Input(bool editable)
    {
      if (!editable) return base.Input(false);
      return "<select name=\"" + Window.Encode(Name) + "\">" + string.Concat(Option.Select(o => "<option value=\"" + Window.Encode(o.Key) + "\""
        + (o.Key == Text ? " selected" : "") + ">" + Window.Encode(o.Value) + "</option>")) + "</select>";
    }

    internal string Select()
    {
      return Input(true);
    }
  }

  public class WebBrowser
  {
    public string UGET_CODE { get; set; } = "";
    public string Data_Viewer { get; set; } = "";
    public string ACTIVE_FIELD { get; set; } = "";
  }

  /// <summary>
  /// The quick lookup: its text box (ZZLookup) and its column choice (XWebOption).
  /// </summary>
  public class WebLookup
  {
    internal const string Name = "ZZLookup";

    public string UGET_CODE { get; set; } = "";
    public StreamContext Trans { get; set; }
    public string DbName { get; set; } = "";
    public WebOption XWebOption { get; set; } = new WebOption();
    public string Text { get; set; } = "";
  }

  public class WebBTNS
  {
    public List<VContexts> Buttons { get; set; } = new List<VContexts>();
  }

  public class XForm
  {
    internal readonly List<AComponent> Objects = new List<AComponent>();
    internal readonly List<AComponent> AuthObjects = new List<AComponent>();

    public string UID_CODE { get; set; } = "";
    public string DbName { get; set; } = "";

    public void AddObject(AComponent component)
    {
      Objects.Add(component);
    }

    public void AuthObject(AComponent component)
    {
      AuthObjects.Add(component);
    }

    /// <summary>
    /// The dependencies between fields are client-side behaviour, which this renderer leaves out.
    /// </summary>
    public void AddXDepend(List<VContexts> depends)
    {
    }
  }

  /// <summary>
  /// Plain stand-in: the client-side dependencies between fields are not rendered, so none load.
  /// </summary>
  public class XDepend : BLogic
  {
    public string UID_CODE { get; set; } = "";
    public List<VContexts> Depends { get; } = new List<VContexts>();

    public void Process()
    {
    }
  }

  /// <summary>
  /// Values kept per screen across requests, posted back as hidden fields.
  /// </summary>
  public class WebPanels
  {
    internal const string Prefix = "ZZPanels.";
    internal readonly VContexts Values = new VContexts();

    public string this[string uid, string key]
    {
      get { return Values[Prefix + uid + "." + key]; }
      set { Values[Prefix + uid + "." + key] = value; }
    }

    public VContexts getVContexts(string uid, string key)
    {
      Spliter values = new Spliter(this[uid, key]);
      values.DecodeBase64 = true;
      values.Split();
      return values;
    }

    public void setValue(string uid, string key, VContexts values)
    {
      this[uid, key] = values.ToString();
    }
  }

  public class dbTab : BLogic
  {
    public string UID_CODE { get; set; } = "";
    public WebPanels Panels { get; private set; }

    public void Create()
    {
      Panels = new WebPanels();
    }
  }

  /// <summary>
  /// The request's status values; a missing one reads as "".
  /// </summary>
  public class XStatus : VContexts
  {
    public void OnInit(HttpContext objHttpContext)
    {
      foreach (string name in new[] { "IsPostBack", "ZZLiveBlock", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "LOGON_LANG" })
      {
        this[name] = ZZGeneral.XRequest(name);
      }
    }
  }

  /// <summary>
  /// The buttons of each BTNS_CODE in a ';' list for the record's DATA_STATUS_CODE (and class).
  /// </summary>
  public class ZZBTNS : BLogic
  {
    public string UID_CODE { get; set; } = "";
    public string BTNS_CODE { get; set; } = "";
    public string BTN_CLASS_CODE { get; set; } = "";
    public string VIEW_STAGEU_CODE { get; set; } = "";
    public string DATA_STATUS_CODE { get; set; } = "";
    public List<VContexts> BTNS { get; private set; }

    public void Process()
    {
      List<VContexts> buttons = BTNS_CODE.Split(';').Where(code => code != "").SelectMany(code => Trans.Rows(
        "SELECT * FROM ZZBTN WHERE BTNS_CODE = @p0 AND DATA_STATUS_CODE = @p1 AND BTN_CLASS_CODE = @p2 ORDER BY ORDINAL",
        code, DATA_STATUS_CODE, BTN_CLASS_CODE)).ToList();
      BTNS = buttons.Count > 0 ? buttons : null;
    }
  }

  public class dbToolbar : ZZBTNS
  {
    public WebBTNS XWebBTNS
    {
      get { return new WebBTNS { Buttons = BTNS ?? new List<VContexts>() }; }
    }
  }

  /// <summary>
  /// The grid: PageSize rows of the query USQL_CODE with its where clauses; the row whose PK_DATA is
  /// Pointer_Value is marked.
  /// </summary>
  public class WebCellsPanel : BLogic
  {
    public string UID_CODE { get; set; } = "";
    private readonly List<string[]> _Where = new List<string[]>();

    public string ZZMUKI_EDITION { get; set; } = "";
    public string Name { get; set; } = "";
    public string USQL_CODE { get; set; } = "";
    public string STATUS_CODE { get; set; } = "";
    public string VIEW_STATUS_CODE { get; set; } = "";
    public string VIEW_STAGEU_CODE { get; set; } = "";
    public string ZZEventArgs { get; set; } = "";
    public string Pointer_Value { get; set; } = "";
    public string DbName { get; set; } = "";
    public bool IsRender { get; set; }
    public bool WxfLook_Up { get; set; }
    public int PageSize { get; set; }
    public VContexts VIEW_STATUS { get; set; } = new VContexts();
    internal Wxf Rows { get; private set; } = new Wxf();

    public void OnInit(HttpContext objHttpContext)
    {
    }

    public void AddXWhereClause(string kind, string columns, string value)
    {
      _Where.Add(new[] { kind, columns, value });
    }

    public void Process()
    {
      ZZSQLStatement statement = new ZZSQLStatement();
      statement.Trans = Trans;
      statement.UID_CODE = UID_CODE;
      statement.Restrict = PageSize;
      statement.Process(USQL_CODE);
      ZZQLite query = statement.oZZQLite;
      foreach (string[] where in _Where) query.AddXWhereClause(where[0], where[1], where[2]);
      query.Make();
      QueryRows rows = new QueryRows(Trans);
      rows.CommandText = query.SQLStatement;
      rows.Top = PageSize;
      rows.Open();
      Rows.XDeclareStart();
      query.AttributeMappings.ForEach(Rows.XDeclare);
      ZZCOLUMN column = new ZZCOLUMN();
      column.Trans = Trans;
      // Which query columns are keys is read once, not for every row.
      List<bool> keys = query.AttributeMappings.ConvertAll(m =>
      {
        column.getDefault(m.TableName, m.ColumnName);
        return column.PK_COLUMN_BIT;
      });
      for (; !rows.EOF; rows.MoveNext())
      {
        Rows.AddNew();
        List<string> pk = new List<string>();
        for (int i = 0; i < query.AttributeMappings.Count; i++)
        {
          AttributeMapping mapping = query.AttributeMappings[i];
          Rows[mapping.Name] = rows[i];
          if (keys[i]) pk.Add(ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]));
        }
        Rows.PK_DATA = string.Join("|", pk);
        Rows.Update();
      }
      rows.Close();
    }

    internal string Html()
    {
      StringBuilder html = new StringBuilder("<table class=\"grid\"><tr><th></th>");
      Rows.Columns.ForEach(c => html.Append("<th>" + Window.Encode(c) + "</th>"));
      html.Append("</tr>");
      foreach (VContexts row in Rows.Rows)
      {
        string pk = row["PK_DATA"];
        html.Append("<tr data-pk=\"" + Window.Encode(pk) + "\"" + (pk == Pointer_Value ? " class=\"current\"" : "") + "><td>"
          + Window.Button("RETRIEVE;PICKUP", "VIEW", pk, ">") + "</td>");
        Rows.Columns.ForEach(c => html.Append("<td>" + Window.Encode(row[c]) + "</td>"));
        html.Append("</tr>");
      }
      return html.Append("</table>").ToString();
    }
  }

  /// <summary>
  /// The page: OnInit loads the posted values into what was added; Render draws one HTML form.
  /// </summary>
  public class Window
  {
    private WebPanels _Panels = new WebPanels();
    private WebLookup _Lookup = new WebLookup();
    private XForm _Form = new XForm();
    private WebCellsPanel _Grid;
    private WebBTNS _Toolbar = new WebBTNS();

    public StreamContext Trans { get; set; }
    public string ZZLiveBlock { get; set; } = "";
    public string LOGON_LANG { get; set; } = "";
    public string DbName { get; set; } = "";
    public string UID_CODE { get; set; } = "";
    public string Template { get; set; } = "";
    public string VIEW_STATUS_CODE { get; set; } = "";
    public string VIEW_STAGEU_CODE { get; set; } = "";
    public XStatus WindowsStatus { get; set; } = new XStatus();
    public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

    public void AddPanels(WebPanels panels)
    {
      _Panels = panels;
    }

    public void AddLookUp(WebLookup lookup)
    {
      _Lookup = lookup;
    }

    public void AddWebForm(XForm form)
    {
      _Form = form;
    }

    public void AddWxfPanel(WebCellsPanel grid)
    {
      _Grid = grid;
    }

    public void AddToolBar(WebBTNS toolbar)
    {
      _Toolbar = toolbar;
    }

    public void OnInit(HttpContext objHttpContext)
    {
      _Form.Objects.ForEach(o => o.Text = ZZGeneral.XRequest(o.Name));
      _Lookup.Text = ZZGeneral.XRequest(WebLookup.Name);
      _Lookup.XWebOption.Text = ZZGeneral.XRequest(_Lookup.XWebOption.Name);
      HttpRequest request = objHttpContext.Request;
      foreach (string key in request.QueryString.AllKeys.Concat(request.Form.AllKeys).Where(k => k != null && k.StartsWith(WebPanels.Prefix)))
      {
        _Panels.Values[key] = ZZGeneral.XRequest(key);
      }
    }

    public void Render(HtmlTextWriter objTextWriter)
    {
      WindowsStatus["IsPostBack"] = "1";
      StringBuilder html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Encode(UID_CODE) + "</title></head><body><form method=\"post\">");
      foreach (var value in WindowsStatus.Values.Concat(_Panels.Values.Values))
      {
        html.Append("<input type=\"hidden\" name=\"" + Encode(value.Key) + "\" value=\"" + Encode(value.Value) + "\">");
      }
      html.Append("<ul class=\"exceptions\">");
      Exceptions.ForEach(e => html.Append("<li>" + Encode(e.Name + ": " + e.Logistic + " " + e.Refx) + "</li>"));
      html.Append("</ul><table class=\"form\"><tr>");
      foreach (AComponent component in _Form.Objects.OrderBy(o => o.Index).Concat(_Form.AuthObjects))
      {
        html.Append((component.NEW_LINE ? "</tr><tr>" : "") + component.Html(VIEW_STATUS_CODE));
      }
      html.Append("</tr></table><p class=\"lookup\">" + _Lookup.XWebOption.Select() + "<input name=\"" + WebLookup.Name + "\" value=\"" + Encode(_Lookup.Text) + "\">"
        + Button("RETRIEVE;LOOKUP", "VIEW", "", "Search") + "</p><p class=\"toolbar\">");
      _Toolbar.Buttons.ForEach(b => html.Append(Button(b["EVENT_ARGS"], b["EVENT_STATUS"], "", b["BTN_NAME"])));
      html.Append("</p>" + (_Grid == null ? "" : _Grid.Html()) + "</form></body></html>");
      objTextWriter.Write(html.ToString());
    }

    internal static string Button(string eventArgs, string eventStatus, string eventOpts, string caption)
    {
      string action = "?ZZEventArgs=" + HttpUtility.UrlEncode(eventArgs) + "&ZZEventStatus=" + HttpUtility.UrlEncode(eventStatus)
        + (eventOpts == "" ? "" : "&ZZEventOpts=" + HttpUtility.UrlEncode(eventOpts));
      return "<button type=\"submit\" formaction=\"" + Encode(action) + "\">" + caption + "</button>";
    }

    internal static string Encode(string text)
    {
      return HttpUtility.HtmlAttributeEncode(text ?? "");
    }
  }
}
