/*
 * Check the framework services behind the screen through posted requests: defaults on New,
 * refusals for missing rights and for rows above a user's security right, live blocks that grant
 * nothing, a custom action, and captions, choices and custom fields read from tables. Expected
 * errors take the form Render writes for each exception, name, ': ', Logistic, a space and Refx,
 * so an empty Refx leaves a trailing space.
 */
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
  /// <summary>
  /// New with defaults, rights, the custom action, settings and text.
  /// </summary>
  public class FrameworkServicesTests : Screen
  {
    [Fact]
    public void New_fills_the_stored_defaults_keeps_typed_values_and_opens_the_key()
    {
      string page = Admin("DEFAULT", "ADDNEW", Name + "=Mine", "Txt_TRANCDM_WH_CODE=W02");
      Assert.Equal("ADDNEW", Field(page, "ZZVIEW_STATUS_CODE"));
      // The key comes back empty and without ' readonly', so it is open for typing.
      Assert.Equal("", Field(page, Code));
      Assert.Equal("Mine", Field(page, Name));
      // The stored company default C01 fills in, while the typed warehouse W02 and, below, a typed
      // C02 are kept.
      Assert.Equal("C01", Field(page, "Txt_TRANCDM_COMP_CODE"));
      Assert.Equal("W02", Field(page, "Txt_TRANCDM_WH_CODE"));
      Assert.Contains("<option value=\"+\" selected>Increase</option><option value=\"-\">Decrease</option>", page);
      Assert.Equal("C02", Field(Admin("DEFAULT", "ADDNEW", "Txt_TRANCDM_COMP_CODE=C02"), "Txt_TRANCDM_COMP_CODE"));
    }

    [Fact]
    public void A_user_without_a_right_gets_its_message_and_changes_nothing()
    {
      string[] clerk = { "ZZLiveBlock=LB-CLERK", Name + "=Changed", "Txt_TRANCDM_SIGN_CODE=+" };
      Assert.Equal(new[] { "UID02106A: NotAddnewRight " }, Errors(Post(clerk, "ZZEventArgs=ADDNEW", Code + "=T20")));
      Assert.Equal(new[] { "UID02106A: NotUpdateRight " }, Errors(Post(clerk, "ZZEventArgs=UPDATE", Code + "=T02")));
      Assert.Equal(new[] { "UID02106A: NotDeleteRight " }, Errors(Post(clerk, "ZZEventArgs=DELETE", Code + "=T02")));
      // Five rows remain and T02 keeps its name, so none of the refused jobs wrote.
      Assert.Equal("5|Sales issue", Sql("SELECT COUNT(*) || '|' || (SELECT TRANS_NAME01 FROM TRANCDM WHERE TRANS_CODE = 'T02') FROM TRANCDM"));

      // The security code fields are shown to the admin block but not to the clerk.
      Assert.DoesNotContain("Security code 1", Post(clerk, "ZZEventArgs=RETRIEVE;FIRST"));
      Assert.Contains("<td>Security code 1</td><td><span id=\"Txt_TRANCDM_USECURITY_CODE1\">G1</span>", Admin("RETRIEVE;FIRST", "VIEW"));
    }

    [Fact]
    public void Rows_above_the_users_security_right_are_skipped_and_kept()
    {
      // T05's security right is above CLERK's, so LAST stops at T04 and NEXT from T04 finds no
      // further row.
      Assert.Equal("T04 readonly", Field(Post("ZZLiveBlock=LB-CLERK", "ZZEventArgs=RETRIEVE;LAST"), Code));
      Assert.Equal(new[] { "TRANS_CODE: DataEOF DataEOF" }, Errors(Post("ZZLiveBlock=LB-CLERK", "ZZEventArgs=RETRIEVE;NEXT", Code + "=T04")));

      Sql("INSERT INTO ZZRIGHT VALUES ('UID02106A', 'CLERK', 'DELETE')");
      // Even with the delete right granted, T05 reads as not found and stays in the table.
      Assert.Equal(new[] { "TRANS_CODE: DataNotFd " }, Errors(Post("ZZLiveBlock=LB-CLERK", "ZZEventArgs=DELETE", Code + "=T05")));
      Assert.Equal("1", Sql("SELECT COUNT(*) FROM TRANCDM WHERE TRANS_CODE = 'T05'"));
    }

    [Fact]
    public void An_unknown_or_empty_live_block_opens_the_page_but_no_job()
    {
      foreach (string block in new[] { "ZZLiveBlock=LB-NONE", "ZZLiveBlock=" })
      {
        Assert.Contains("<td>Transaction code</td>", Post(block));
        // Both blocks render the form but grant no job, so each request is refused with the
        // screen's message.
        Assert.Equal(new[] { "UID02106A: NotAccessRight " }, Errors(Post(block, "ZZEventArgs=RETRIEVE;FIRST")));
        Assert.Equal(new[] { "UID02106A: NotAddnewRight " }, Errors(Post(block, "ZZEventArgs=ADDNEW", Code + "=T20")));
      }
    }

    [Fact]
    public void A_custom_action_keeps_the_record_and_takes_the_status()
    {
      // The custom action keeps the posted record and switches the view status to the posted
      // UPDATE.
      string page = Admin("USERDEF;APPROVE;X", "UPDATE", Code + "=T02", Name + "=Sales issue");
      Assert.Empty(Errors(page));
      Assert.Equal("UPDATE", Field(page, "ZZVIEW_STATUS_CODE"));
      Assert.Equal("Sales issue", Field(page, Name));
    }

    [Fact]
    public void Captions_lookup_choices_sign_options_and_custom_fields_come_from_their_tables()
    {
      Sql("DELETE FROM ZZCAPTION WHERE LABEL_ID = 'lbl_TRANS_NAME01'");
      string page = Admin("DEFAULT", "ADDNEW");
      Assert.Contains("<td>Transaction code</td>", page);
      // With its caption row deleted, the label falls back to its id.
      Assert.Contains("<td>lbl_TRANS_NAME01</td>", page);
      Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"ZZLOOKUP_ANY_COLUMN\">Any column</option><option value=\"TRANCDM.TRANS_CODE\">", page);
      Assert.Contains("<select name=\"Txt_TRANCDM_SIGN_CODE\"><option value=\"+\" selected>Increase</option><option value=\"-\">Decrease</option></select>", page);
      Assert.Contains("<td>Remark</td><td><input type=\"text\" name=\"Txt_CDF_REMARK\"", page);
      // Custom fields render by their type as text, date, checkbox and number inputs.
      Assert.Contains("<td>Valid from</td><td><input type=\"date\" name=\"Txt_CDF_VALID_FROM\"", page);
      Assert.Contains("<td>Active</td><td><input type=\"checkbox\" name=\"Txt_CDF_ACTIVE\"", page);
      Assert.Contains("<td>Factor</td><td><input type=\"number\" name=\"Txt_CDF_FACTOR\"", page);

      Sql("UPDATE ZZSETTING SET SET_VALUE = 'NO' WHERE SET_CODE = 'ZZLOOKUP_ANY_COLUMN'");
      // Setting ZZLOOKUP_ANY_COLUMN to NO drops the Any column choice from the lookup.
      Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"TRANCDM.TRANS_CODE\">", Admin("", ""));
    }
  }
}
