/*
 * Drive the screen through posted requests and check the HTML it renders: the first page's form
 * and toolbar, the grid page and its marked row, quick search, picking a row, the values restored
 * on returning to the tab, and the search logic called directly. Each test posts through the
 * Screen base class and matches substrings or field values in the returned page, so the expected
 * strings follow the renderer's markup exactly.
 */
using Ixlelin.Framework;
using Dot.StreamObject;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
  /// <summary>
  /// The page, the grid, quick search, pick-up, tab restore and Search.
  /// </summary>
  public class BrowserTests : Screen
  {
    [Fact]
    public void The_screen_shows_form_toolbar_and_a_grid_page_with_the_current_row()
    {
      // Twenty extra rows, X10 to X29, on top of the five T rows make 25, more than one page, so
      // the count below checks that the grid stops at 15.
      for (int i = 10; i < 30; i++) Sql("INSERT INTO TRANCDM (TRANS_CODE, TRANS_NAME01, SIGN_CODE) VALUES ('X" + i + "', 'Extra', '+')");
      string page = Post("ZZLiveBlock=LB-ADMIN");
      Assert.Contains("<td>Name</td><td><input type=\"text\" name=\"Txt_TRANCDM_TRANS_NAME01\" value=\"\" maxlength=\"40\" readonly>", page);
      // The expected formaction follows Window.Button's encoding: UrlEncode turns ';' into %3b and
      // HtmlAttributeEncode turns '&' into &amp;.
      Assert.Contains("<p class=\"toolbar\"><button type=\"submit\" formaction=\"?ZZEventArgs=RETRIEVE%3bFIRST&amp;ZZEventStatus=VIEW\">First</button>", page);
      Assert.Contains("formaction=\"?ZZEventArgs=DEFAULT&amp;ZZEventStatus=ADDNEW\">New</button>", page);
      Assert.DoesNotContain(">Delete</button>", page);
      Assert.Equal(15, GridCodes(page).Count);
      Assert.Contains("<ul class=\"exceptions\"></ul>", page);

      page = Admin("RETRIEVE;FIRST", "VIEW");
      Assert.Contains("formaction=\"?ZZEventArgs=DELETE&amp;ZZEventStatus=VIEW\">Delete</button>", page);
      // The marked row's data-pk is the Base64 of 'TRANS_CODE=T01', built the way
      // WebCellsPanel.Process builds PK_DATA from the one key column.
      Assert.Contains("<tr data-pk=\"" + ZZGeneral.Base64Encoder("TRANS_CODE=T01") + "\" class=\"current\">", page);
      Assert.Single(System.Text.RegularExpressions.Regex.Matches(page, "class=\"current\""));
    }

    [Fact]
    public void Quick_search_by_one_column_any_column_or_no_column()
    {
      // Searching the name column for 'ISSUE' finds T02, named 'Sales issue', so the match ignores
      // case and both loads the record and narrows the grid.
      string page = Admin("RETRIEVE;LOOKUP", "VIEW", "ZZLookup=ISSUE", "Txt_Quick_Field=TRANCDM.TRANS_NAME01");
      Assert.Equal("T02 readonly", Field(page, Code));
      Assert.Equal(new[] { "T02" }, GridCodes(page));

      page = Admin("RETRIEVE;LOOKUP", "VIEW", "ZZLookup=W03", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN");
      Assert.Equal("T03 readonly", Field(page, Code));
      Assert.Equal(new[] { "T03" }, GridCodes(page));

      // With no column chosen the record is still found, but the grid is not narrowed and keeps
      // all five rows.
      page = Admin("RETRIEVE;LOOKUP", "VIEW", "ZZLookup=T04", "Txt_Quick_Field=");
      Assert.Equal("T04 readonly", Field(page, Code));
      Assert.Equal(5, GridCodes(page).Count);
    }

    [Fact]
    public void A_grid_row_picks_its_record()
    {
      // ZZEventOpts carries the same Base64 key that a grid row's button posts.
      Assert.Equal("T04 readonly", Field(Admin("RETRIEVE;PICKUP", "VIEW", "ZZEventOpts=" + ZZGeneral.Base64Encoder("TRANS_CODE=T04")), Code));
    }

    [Fact]
    public void Returning_to_the_tab_restores_the_search_and_the_record()
    {
      string page = Admin("RETRIEVE;LOOKUP", "VIEW", "ZZLookup=T04", "Txt_Quick_Field=");
      // The re-post blanks the lookup and sends T01, yet T04 and its five-row grid come back from
      // the ZZPanels values the page carried as hidden fields.
      page = Resubmit(page, "ZZEventArgs=RETRIEVE;ACTIVETAB", "ZZLookup=", Code + "=T01");
      Assert.Equal("T04", Field(page, "ZZLookup"));
      Assert.Equal("T04 readonly", Field(page, Code));
      Assert.Equal(5, GridCodes(page).Count);

      page = Admin("RETRIEVE;LOOKUP", "VIEW", "ZZLookup=C02", "Txt_Quick_Field=TRANCDM.COMP_CODE");
      page = Resubmit(page, "ZZEventArgs=RETRIEVE;ACTIVETAB", "ZZLookup=", "Txt_Quick_Field=", Code + "=T01");
      Assert.Contains("<option value=\"TRANCDM.COMP_CODE\" selected>", page);
      Assert.Equal("T03 readonly", Field(page, Code));
      Assert.Equal(new[] { "T03" }, GridCodes(page));
    }

    [Fact]
    public void Search_returns_the_matching_rows_with_their_keys()
    {
      Sql("WITH RECURSIVE n(i) AS (SELECT 10 UNION ALL SELECT i + 1 FROM n WHERE i < 20) INSERT INTO TRANCDM (TRANS_CODE) SELECT 'T' || i FROM n");
      StreamContext trans = new StreamContext(ZZGeneral.DbName());
      UID02106AM logic = new UID02106AM();
      logic.Trans = trans;
      logic.ZZLOGON_ID = "ADMIN";
      logic.Initialize();
      XEventArgs args = new XEventArgs();
      args.Top = 10;
      // T1/V1 and T2/V2 are column and value pairs that must both hold, leaving only T02 and T05.
      args.Data["T1"] = "TRANCDM.SIGN_CODE";
      args.Data["V1"] = "-";
      args.Data["T2"] = "TRANCDM.COMP_CODE";
      args.Data["V2"] = "C01";
      Wxf rows = logic.Search(args, new UID02106AE()).Wxf;
      Assert.Equal(new[] { "T02", "T05" }, rows.Rows.ConvertAll(r => r["TRANS_CODE"]));
      Assert.Equal(ZZGeneral.Base64Encoder("TRANS_CODE=T05"), rows.Rows[1]["PK_DATA"]);
      Assert.Equal("Restricted write-off", rows.Rows[1]["TRANS_NAME01"]);

      // A page of 15 reads 16 rows, the one past the page telling that more exist.
      XEventArgs all = new XEventArgs();
      all.Top = 15;
      Assert.Equal(16, logic.Search(all, new UID02106AE()).Wxf.Rows.Count);

      logic.ZZLOGON_ID = "NOBODY";
      Assert.Equal("NotAccessRight", logic.Search(args, new UID02106AE()).Exceptions[0].Logistic);
      trans.Close();
    }
  }
}
