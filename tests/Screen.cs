/*
 * Rebuilds a SQLite database from two shipped SQL scripts for every test instance, then drives
 * UID02106AUI in-process by building an HttpContext from a query string and capturing the rendered
 * page as a string. The other helpers read that HTML back with regular expressions: input values,
 * error list items and grid codes. Resubmit feeds a page's inputs back through Post. All tests
 * share one database file and the static HttpContext.Current, so parallel runs are switched off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.Framework;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
  /// <summary>
  /// Drives UID02106AUI as the host does (ProcessRequest) on a database made from the shipped SQL.
  /// </summary>
  public abstract class Screen
  {
    protected const string Code = "Txt_TRANCDM_TRANS_CODE";
    protected const string Name = "Txt_TRANCDM_TRANS_NAME01";
    private static readonly string DbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ZZGeneral.DbName());

    protected Screen()
    {
      // Each instance starts from the two scripts alone, run in this order; File.Delete does
      // nothing when the file is missing.
      File.Delete(DbPath);
      foreach (string file in new[] { "uid02106a.sql", "framework.sql" })
      {
        Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)));
      }
    }

    /// <summary>
    /// One request with the given name=value pairs; returns the page.
    /// </summary>
    protected static string Post(params string[] pairs)
    {
      // Only the text after the first '=' is URL-encoded, so "Txt=a&b" becomes "Txt=a%26b" and the
      // name stays as written.
      string query = string.Join("&", pairs.Select(p => p.Substring(0, p.IndexOf('=') + 1) + HttpUtility.UrlEncode(p.Substring(p.IndexOf('=') + 1))));
      StringWriter page = new StringWriter();
      HttpContext context = new HttpContext(new HttpRequest("UID02106A.aspx", "http://127.0.0.1/UID02106A.aspx", query), new HttpResponse(page));
      HttpContext.Current = context;
      new UID02106AUI().ProcessRequest(context);
      return page.ToString();
    }

    protected static string Post(string[] pairs, params string[] more)
    {
      return Post(pairs.Concat(more).ToArray());
    }

    protected static string Admin(string eventArgs, string eventStatus, params string[] pairs)
    {
      return Post(new[] { "ZZLiveBlock=LB-ADMIN", "ZZEventArgs=" + eventArgs, "ZZEventStatus=" + eventStatus }, pairs);
    }

    /// <summary>
    /// Posts the page's own inputs again, as a browser does, with the given values on top.
    /// </summary>
    protected static string Resubmit(string page, params string[] pairs)
    {
      Dictionary<string, string> fields = new Dictionary<string, string>();
      // Only text and hidden inputs whose attributes come in the order type, name, value are
      // collected; a repeated name keeps its last value.
      foreach (Match input in Regex.Matches(page, "<input type=\"(?:text|hidden)\" name=\"([^\"]*)\" value=\"([^\"]*)\""))
      {
        fields[input.Groups[1].Value] = HttpUtility.HtmlDecode(input.Groups[2].Value);
      }
      // The lazy scan stops at the first option marked selected before the select's closing tag,
      // so a select with no selected option is skipped.
      foreach (Match select in Regex.Matches(page, "<select name=\"([^\"]*)\">(?:(?!</select>).)*?<option value=\"([^\"]*)\" selected>"))
      {
        fields[select.Groups[1].Value] = HttpUtility.HtmlDecode(select.Groups[2].Value);
      }
      // Overrides are split at the first '=' and stored raw, because Post does the encoding.
      foreach (string pair in pairs) fields[pair.Substring(0, pair.IndexOf('='))] = pair.Substring(pair.IndexOf('=') + 1);
      return Post(fields.Select(f => f.Key + "=" + f.Value).ToArray());
    }

    /// <summary>
    /// The value of a named input on the page, with " readonly" after it when it is not editable.
    /// </summary>
    protected static string Field(string page, string name)
    {
      // Group 2 is filled only when " readonly" comes before the closing '>', so value="A&amp;B"
      // readonly gives "A&B readonly".
      Match input = Regex.Match(page, "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\"[^>]*?( readonly)?>");
      Assert.True(input.Success, name + " is not on the page");
      return HttpUtility.HtmlDecode(input.Groups[1].Value) + input.Groups[2].Value;
    }

    protected static List<string> Errors(string page)
    {
      return Regex.Matches(page, "<li>([^<]*)</li>").Cast<Match>().Select(m => HttpUtility.HtmlDecode(m.Groups[1].Value)).ToList();
    }

    protected static List<string> GridCodes(string page)
    {
      // The first cell of each data-pk row is skipped, and the second cell's text is returned.
      return Regex.Matches(page, "<tr data-pk=\"[^\"]*\"[^>]*><td>.*?</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
    }

    protected static string Sql(string sql)
    {
      using (SqliteConnection connection = new SqliteConnection("Data Source=" + DbPath))
      {
        connection.Open();
        SqliteCommand command = connection.CreateCommand();
        command.CommandText = sql;
        // ExecuteScalar yields the first column of the first row; no rows gives null, which
        // Convert.ToString turns into an empty string.
        return Convert.ToString(command.ExecuteScalar());
      }
    }
  }
}
