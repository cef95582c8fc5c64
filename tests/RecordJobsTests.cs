/*
 * Run the record jobs against the database through posted requests and check both the page and the
 * table: browsing in either order, past the ends and on an empty table, retrieving by the form's
 * code, cancel, and adding, updating and deleting with their audit values and refusals. Table
 * contents are read back with direct SQL, so each write or refusal is checked where it lands, not
 * only in the rendered page.
 */
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
  /// <summary>
  /// Browse, add, update and delete against the database.
  /// </summary>
  public class RecordJobsTests : Screen
  {
    [Fact]
    public void Browse_moves_through_the_records_in_code_order()
    {
      Assert.Equal("T01 readonly", Field(Admin("RETRIEVE;FIRST", "VIEW"), Code));
      // NEXT and PREV move from the code posted on the form, so T01 gives T02 and T03 gives T02.
      Assert.Equal("T02 readonly", Field(Admin("RETRIEVE;NEXT", "VIEW", Code + "=T01"), Code));
      Assert.Equal("T02 readonly", Field(Admin("RETRIEVE;PREV", "VIEW", Code + "=T03"), Code));
      Assert.Equal("T05 readonly", Field(Admin("RETRIEVE;LAST", "VIEW"), Code));
    }

    [Fact]
    public void Browse_past_either_end_or_on_an_empty_table_keeps_the_record()
    {
      // Past the last record the error is DataEOF and the typed name stays on the form, now
      // read-only.
      string page = Admin("RETRIEVE;NEXT", "VIEW", Code + "=T05", Name + "=typed");
      Assert.Equal(new[] { "TRANS_CODE: DataEOF DataEOF" }, Errors(page));
      Assert.Equal("typed readonly", Field(page, Name));
      Assert.Equal(new[] { "TRANS_CODE: DataBOF DataBOF" }, Errors(Admin("RETRIEVE;PREV", "VIEW", Code + "=T01")));

      Sql("DELETE FROM TRANCDM");
      // With the table emptied, FIRST and LAST both report DataBlank.
      Assert.Equal(new[] { "TRANS_CODE: DataBlank DataBlank" }, Errors(Admin("RETRIEVE;FIRST", "VIEW")));
      Assert.Equal(new[] { "TRANS_CODE: DataBlank DataBlank" }, Errors(Admin("RETRIEVE;LAST", "VIEW")));
    }

    [Fact]
    public void Browse_order_reverses_when_ZZOrderByAsc_is_NO()
    {
      Sql("UPDATE ZZSETTING SET SET_VALUE = 'NO' WHERE SET_CODE = 'ZZOrderByAsc'");
      Assert.Equal("T05 readonly", Field(Admin("RETRIEVE;FIRST", "VIEW"), Code));
      // With the order reversed, NEXT from T04 gives T03 and PREV from T03 gives T04.
      Assert.Equal("T03 readonly", Field(Admin("RETRIEVE;NEXT", "VIEW", Code + "=T04"), Code));
      Assert.Equal("T04 readonly", Field(Admin("RETRIEVE;PREV", "VIEW", Code + "=T03"), Code));
    }

    [Fact]
    public void Retrieve_with_a_blank_code_reads_the_record_on_the_form_and_takes_the_status()
    {
      // The blank code after 'RETRIEVE;' reads the record whose code is on the form, so the typed
      // name gives way to T03's stored one.
      string page = Admin("RETRIEVE;", "UPDATE", Code + "=T03", Name + "=typed");
      Assert.Equal("Return to vendor", Field(page, Name));
      Assert.Equal("T03 readonly", Field(page, Code));
      Assert.Equal("UPDATE", Field(page, "ZZVIEW_STATUS_CODE"));
    }

    [Fact]
    public void Cancel_shows_the_first_record()
    {
      Assert.Equal("T01 readonly", Field(Admin("RETRIEVE;CANCEL", "VIEW", Code + "=T04"), Code));
    }

    [Fact]
    public void AddNew_inserts_the_row_with_audit_and_security_values()
    {
      // The code is posted as ' T09 ' with spaces and the company as lower-case 'c02'.
      string page = Admin("ADDNEW", "VIEW", Code + "= T09 ", Name + "=Transfer", "Txt_TRANCDM_COMP_CODE=c02",
        "Txt_TRANCDM_TRANS_ODTP_CODE=R02", "Txt_TRANCDM_WH_CODE=W01", "Txt_TRANCDM_WH_REFX=W03", "Txt_TRANCDM_TRANS_TP_CODE=OUT", "Txt_TRANCDM_SIGN_CODE=+");

      Assert.Empty(Errors(page));
      // They are stored as T09 and C02, so input is trimmed and upper-cased; the sign is '-'
      // though '+' was posted, and the add user and the security values G1, HQ and 99 are filled
      // in without being posted.
      Assert.Equal("T09|Transfer|C02|R02|W01|W03|OUT|-|ADMIN|G1|HQ|99", Sql("SELECT TRANS_CODE || '|' || TRANS_NAME01 || '|' || COMP_CODE || '|' || TRANS_ODTP_CODE || '|' || WH_CODE"
        + " || '|' || WH_REFX || '|' || TRANS_TP_CODE || '|' || SIGN_CODE || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT FROM TRANCDM WHERE TRANS_CODE = 'T09'"));
      Assert.NotEqual("", Sql("SELECT ZADD_DATE FROM TRANCDM WHERE TRANS_CODE = 'T09'"));
      Assert.Equal("VIEW", Field(page, "ZZVIEW_STATUS_CODE"));
      Assert.Equal("- readonly", Field(page, "Txt_TRANCDM_SIGN_CODE"));
      Assert.Contains("<span id=\"Txt_TRANCDM_UZADD_USER\">ADMIN</span>", page);
      // The add date shows as 14 digits starting with 20.
      Assert.Matches("<span id=\"Txt_TRANCDM_UZADD_DATE\">20\\d{12}</span>", page);
    }

    [Fact]
    public void AddNew_refuses_missing_unknown_and_taken_codes()
    {
      // An empty post reports the three required fields in this order, each with an empty Refx.
      Assert.Equal(new[] { "TRANS_CODE: DataMiss ", "TRANS_NAME01: DataMiss ", "SIGN_CODE: DataMiss " }, Errors(Admin("ADDNEW", "VIEW")));

      string page = Admin("ADDNEW", "VIEW", Code + "=T09", Name + "=Transfer", "Txt_TRANCDM_SIGN_CODE=+", "Txt_TRANCDM_COMP_CODE=C99",
        "Txt_TRANCDM_TRANS_ODTP_CODE=R99", "Txt_TRANCDM_WH_CODE=W99", "Txt_TRANCDM_WH_REFX=W98", "Txt_TRANCDM_TRANS_TP_CODE=XX");
      Assert.Equal(new[] { "COMP_CODE: DataNotFd C99", "TRANS_ODTP_CODE: DataNotFd R99", "WH_CODE: DataNotFd W99",
        "WH_REFX: DataNotFd W98", "TRANS_TP_CODE: DataNotFd XX" }, Errors(page));
      // Posting ZZVIEW_STATUS_CODE=ADDNEW keeps the form in ADDNEW when the add fails, so the user
      // can correct it.
      Assert.Equal("ADDNEW", Field(Admin("ADDNEW", "VIEW", "ZZVIEW_STATUS_CODE=ADDNEW", Code + "=T09", Name + "=x", "Txt_TRANCDM_SIGN_CODE=+", "Txt_TRANCDM_COMP_CODE=C99"), "ZZVIEW_STATUS_CODE"));

      // The lower-case t02 is found taken against T02, and the Refx shows it as typed.
      Assert.Equal(new[] { "TRANS_CODE: DataExist t02" }, Errors(Admin("ADDNEW", "VIEW", Code + "=t02", Name + "=Again", "Txt_TRANCDM_SIGN_CODE=+")));
      Assert.Equal("5", Sql("SELECT COUNT(*) FROM TRANCDM"));
      Assert.Equal("Sales issue", Sql("SELECT TRANS_NAME01 FROM TRANCDM WHERE TRANS_CODE = 'T02'"));

      // A database failure is shown, not passed over as a saved record.
      Sql("CREATE TRIGGER Refuse BEFORE INSERT ON TRANCDM BEGIN SELECT RAISE(ABORT, 'database is full'); END");
      Assert.Contains(Errors(Admin("ADDNEW", "VIEW", Code + "=T09", Name + "=Transfer", "Txt_TRANCDM_SIGN_CODE=+")), e => e.Contains("database is full"));
      Assert.Equal("5", Sql("SELECT COUNT(*) FROM TRANCDM"));
    }

    [Fact]
    public void Update_changes_the_row_with_its_change_audit()
    {
      // Retrieves T02 in UPDATE status, then re-posts that page as an UPDATE with a new name and a
      // new WH_REFX.
      string page = Resubmit(Admin("RETRIEVE;", "UPDATE", Code + "=T02"), "ZZEventArgs=UPDATE", "ZZEventStatus=VIEW", Name + "=Sales issue EU", "Txt_TRANCDM_WH_REFX=W02");

      Assert.Empty(Errors(page));
      // ZCHG_USER is set while ZADD_USER keeps its value.
      Assert.Equal("Sales issue EU|W02|ADMIN|ADMIN", Sql("SELECT TRANS_NAME01 || '|' || WH_REFX || '|' || ZCHG_USER || '|' || ZADD_USER FROM TRANCDM WHERE TRANS_CODE = 'T02'"));
      Assert.NotEqual("", Sql("SELECT ZCHG_DATE FROM TRANCDM WHERE TRANS_CODE = 'T02'"));
      Assert.Equal("Sales issue EU readonly", Field(page, Name));
      Assert.Contains("<span id=\"Txt_TRANCDM_UZCHG_USER\">ADMIN</span>", page);
    }

    [Fact]
    public void Update_refuses_a_gone_row_a_row_above_the_users_right_and_bad_codes()
    {
      Assert.Equal(new[] { "TRANS_CODE: DataNotFd " }, Errors(Admin("UPDATE", "VIEW", Code + "=T99", Name + "=x", "Txt_TRANCDM_SIGN_CODE=+")));
      // With no code at all, TRANS_CODE is reported missing twice.
      Assert.Equal(new[] { "TRANS_CODE: DataMiss ", "TRANS_CODE: DataMiss " }, Errors(Admin("UPDATE", "VIEW", Name + "=x", "Txt_TRANCDM_SIGN_CODE=+")));
      Assert.Equal(new[] { "WH_CODE: DataNotFd W99" }, Errors(Admin("UPDATE", "VIEW", Code + "=T02", Name + "=x", "Txt_TRANCDM_SIGN_CODE=+", "Txt_TRANCDM_WH_CODE=W99")));

      // CLERK may update, but T05's security right (90) is above CLERK's (50).
      Sql("INSERT INTO ZZRIGHT VALUES ('UID02106A', 'CLERK', 'UPDATE')");
      string page = Post("ZZLiveBlock=LB-CLERK", "ZZEventArgs=UPDATE", "ZZEventStatus=VIEW", Code + "=T05", Name + "=Taken over",
        "Txt_TRANCDM_TRANS_TP_CODE=OUT", "Txt_TRANCDM_SIGN_CODE=-");
      // The row above CLERK's right reads as not found, and neither T05 nor T02 changes.
      Assert.Equal(new[] { "TRANS_CODE: DataNotFd " }, Errors(page));
      Assert.Equal("Restricted write-off", Sql("SELECT TRANS_NAME01 FROM TRANCDM WHERE TRANS_CODE = 'T05'"));
      Assert.Equal("Sales issue", Sql("SELECT TRANS_NAME01 FROM TRANCDM WHERE TRANS_CODE = 'T02'"));
    }

    [Fact]
    public void Delete_removes_the_row_and_shows_the_next_record()
    {
      string page = Admin("DELETE", "VIEW", Code + "=T02");
      Assert.Empty(Errors(page));
      Assert.Equal("0", Sql("SELECT COUNT(*) FROM TRANCDM WHERE TRANS_CODE = 'T02'"));
      // After the delete the next record, T03, is shown.
      Assert.Equal("T03 readonly", Field(page, Code));

      Assert.Equal(new[] { "TRANS_CODE: DataNotFd " }, Errors(Admin("DELETE", "VIEW", Code + "=T02")));
      Assert.Equal(new[] { "TRANS_CODE: DataMiss " }, Errors(Admin("DELETE", "VIEW")));
      // Of the five rows only T02 went, leaving four.
      Assert.Equal("4", Sql("SELECT COUNT(*) FROM TRANCDM"));
    }
  }
}
