/*
 * Drives one data-entry page for transaction-code records. Form controls are mapped to and from a
 * UID02106AE entity, and the page is wrapped in a window together with panels, a quick-lookup box,
 * toolbars and a paged grid. OnInit must run first: it creates the shared StreamContext, reads the
 * page status store and the logon session, and registers every control, custom field, audit
 * caption and the grid with the window. setValue copies control text into the entity, and getValue
 * copies the entity back into the controls. Render then builds toolbars, writes the view status
 * back to the status store, applies the chosen lookup filter to the grid and renders the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

using System.Data.OleDb;

using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Controls are created with the instance and then configured and registered in OnInit. The
	/// same control objects are later filled by getValue and read by setValue, so each field has
	/// exactly one control per page instance.
	/// </summary>
	public class UID02106AV
	{
    private const String ZFILE_NAME = "UID02106AV";
    /// <summary>
    /// Passed to the grid panel as its edition value during OnInit.
    /// </summary>
    private const String IXLELIN_EDITION="MIN";
    /// <summary>
    /// Created in OnInit, which fills it with every control and then hands it to the window. It
    /// stays null until OnInit runs.
    /// </summary>
    private XForm oXForm;
    /// <summary>
    /// Built from DbName in OnInit and shared with the converter, permission checker, lookup,
    /// panels, toolbars and grid. Calling Render before OnInit passes a null transaction to all of
    /// them.
    /// </summary>
    private StreamContext Trans;
            /// <summary>
            /// Replaced in OnInit by the panels built by dbTab. Writes made by getValue before
            /// OnInit go to this first instance, which is never added to the window.
            /// </summary>
            private WebPanels objWebPanels = new WebPanels();
    private XEventArgs objXEventArgs = new XEventArgs();
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
    /// <summary>
    /// Page status store, bound to the HTTP context in OnInit. OnInit reads the event, view and
    /// language keys from it, setValue reads IsPostBack from it, and Render writes the view codes
    /// back so the next request sees them.
    /// </summary>
    private XStatus _STATUS_DATA = new XStatus();
    private WebLookup _WebLookup = new WebLookup();
    private WebOption _WebOption = new WebOption();
    private Window oWindow = new Window();
    private WebBTNS objWebBTNS = new WebBTNS();
    private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
    /// <summary>
    /// The security and audit captions below are display-only. getValue fills their text from the
    /// entity, but they join the form only when the permission check in OnInit passes.
    /// </summary>
    private WebCaption objTRANCDM_USECURITY_CODE1 = new WebCaption();
    private WebCaption objTRANCDM_USECURITY_CODE2 = new WebCaption();
    private WebCaption objTRANCDM_USECURITY_CODE3 = new WebCaption();
    private WebCaption objTRANCDM_USECURITY_CODE4 = new WebCaption();
    private WebCaption objTRANCDM_USECURITY_CODE5 = new WebCaption();
    private WebCaption objTRANCDM_USECURITY_CODE6 = new WebCaption();
    private WebCaption objTRANCDM_UZADD_DATE = new WebCaption();
    private WebCaption objTRANCDM_UZADD_USER = new WebCaption();
    private WebCaption objTRANCDM_UZCHG_DATE = new WebCaption();
    private WebCaption objTRANCDM_UZCHG_USER = new WebCaption();
    private WebCaption objTRANCDM_USECURITY_RIGHT = new WebCaption();
    /// <summary>
    /// Unlike the other captions, its text comes from the view stage code in Render, not from the
    /// entity.
    /// </summary>
    private WebCaption objTRANCDM_USTAGE_CODE = new WebCaption();
    private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
    /// <summary>
    /// Carries the fixed page code as its text. It is added to the form whether or not the user
    /// holds the security right.
    /// </summary>
    private WebCaption objTRANCDM_XUID_CODE = new WebCaption();
    private List<AComponent> _ZZCDFControls = new List<AComponent>();
    /// <summary>
    /// Handed to the window in Render, so anything collected here before rendering reaches the
    /// window.
    /// </summary>
    public List<LogisticException> Exceptions=new List<LogisticException>();
    private String _ATVT_CODE="";
    /// <summary>
    /// Reassigned to the same value at the start of OnInit.
    /// </summary>
    private String UID_CODE="UID02106A";
    private String _DbName="";
    /// <summary>
    /// Exposed through DATA_STATUS_CODE only. The toolbars in Render take their data status from
    /// the entity instead.
    /// </summary>
    private String _DATA_STATUS_CODE="NONE";
    private String _LOGON_LANG="";
    private String _ZZLiveBlock="";
    private String _ZZEventOpts="";
    private String _ZZVIEW_STATUS_CODE="";
    private String _ZZVIEW_STAGEU_CODE="";
    private String _ZZEventStatus="";
    private String _ZZEventStage="";
    private String _ZZEventArgs="";
    private String _ZZLOGON_ID="";
    private XConvert _Convert = new XConvert();
    private ZZCaptions _Captions=new ZZCaptions();
    /// <summary>
    /// setValue, getValue and Render all act on whatever instance is assigned here at call time, so
    /// replacing it through Entity switches the record they use.
    /// </summary>
    private UID02106AE _UID02106AEntity=new UID02106AE();
    private WebTextBox objTRANCDM_TRANS_CODE = new WebTextBox();
    private WebTextBox objTRANCDM_TRANS_NAME01 = new WebTextBox();
    private WebTextBox objTRANCDM_COMP_CODE = new WebTextBox();
    private WebBrowser objTRANCDM_COMP_CODEBrw = new WebBrowser();
    private WebTextBox objTRANCDM_TRANS_ODTP_CODE = new WebTextBox();
    private WebBrowser objTRANCDM_TRANS_ODTP_CODEBrw = new WebBrowser();
    private WebTextBox objTRANCDM_WH_CODE = new WebTextBox();
    private WebBrowser objTRANCDM_WH_CODEBrw = new WebBrowser();
    private WebTextBox objTRANCDM_WH_REFX = new WebTextBox();
    private WebBrowser objTRANCDM_WH_REFXBrw = new WebBrowser();
    private WebTextBox objTRANCDM_TRANS_TP_CODE = new WebTextBox();
    private WebBrowser objTRANCDM_TRANS_TP_CODEBrw = new WebBrowser();
    /// <summary>
    /// A selection control whose choices come from the OPT_SIGN_CODE option set loaded in OnInit.
    /// </summary>
    private WebOption objTRANCDM_SIGN_CODE = new WebOption();

    public UID02106AV()
		{
		}

    //------------------------------------------------------------------------------------------
    //
    // for UI -> Entity
    //
    //------------------------------------------------------------------------------------------
    public void setValue()
    {
      // Each entity field takes the converted control text. The primary key gets a special rule on
      // the first request, described next.
      _UID02106AEntity.TRANS_CODE = _Convert.ToString(objTRANCDM_TRANS_CODE.Text); // Character(8)|PRIMARY_KEY
      // On a first request the IsPostBack entry is empty, so a non-empty lnk_TRANCDM_TRANS_CODE
      // request value replaces the text box value. For example, opening the page with that value
      // set to T001 stores T001 even though the box is still empty. On postbacks the entry is
      // non-empty, so the typed code wins.
      if (_STATUS_DATA["IsPostBack"] == "") { if (ZZGeneral.XRequest("lnk_TRANCDM_TRANS_CODE") != "") { _UID02106AEntity.TRANS_CODE = ZZGeneral.XRequest("lnk_TRANCDM_TRANS_CODE"); } } // -- [NOT NULL] เริ่มทำการสร้างนี้ขึ้นมาใหม่
      _UID02106AEntity.TRANS_NAME01 = _Convert.ToString(objTRANCDM_TRANS_NAME01.Text); // Character(40)
      _UID02106AEntity.COMP_CODE = _Convert.ToString(objTRANCDM_COMP_CODE.Text); // Character(8)
      _UID02106AEntity.TRANS_ODTP_CODE = _Convert.ToString(objTRANCDM_TRANS_ODTP_CODE.Text); // Character(8)
      _UID02106AEntity.WH_CODE = _Convert.ToString(objTRANCDM_WH_CODE.Text); // Character(8)
      _UID02106AEntity.WH_REFX = _Convert.ToString(objTRANCDM_WH_REFX.Text); // Character(8)
      _UID02106AEntity.TRANS_TP_CODE = _Convert.ToString(objTRANCDM_TRANS_TP_CODE.Text); // Character(8)
      // For the option control, Text carries the selected value and is limited to two characters,
      // matching the control length set in OnInit.
      _UID02106AEntity.SIGN_CODE = _Convert.ToString(objTRANCDM_SIGN_CODE.Text); // Character(2)
    }
    //------------------------------------------------------------------------------------------
    //
    // for UI <- Entity
    //
    //------------------------------------------------------------------------------------------
    public void getValue()
    {
      // The current key is published to the panels under XTRANS_CODE before the controls are
      // filled. This lets panel content follow the displayed record.
      objWebPanels["UID02106A", "XTRANS_CODE"] = _Convert.ToString(_UID02106AEntity.TRANS_CODE);

      objTRANCDM_TRANS_CODE.Text = _Convert.ToString(_UID02106AEntity.TRANS_CODE); // Character(8)|PRIMARY_KEY
      objTRANCDM_TRANS_NAME01.Text = _Convert.ToString(_UID02106AEntity.TRANS_NAME01); // Character(40)
      objTRANCDM_COMP_CODE.Text = _Convert.ToString(_UID02106AEntity.COMP_CODE); // Character(8)
      objTRANCDM_TRANS_ODTP_CODE.Text = _Convert.ToString(_UID02106AEntity.TRANS_ODTP_CODE); // Character(8)
      objTRANCDM_WH_CODE.Text = _Convert.ToString(_UID02106AEntity.WH_CODE); // Character(8)
      objTRANCDM_WH_REFX.Text = _Convert.ToString(_UID02106AEntity.WH_REFX); // Character(8)
      objTRANCDM_TRANS_TP_CODE.Text = _Convert.ToString(_UID02106AEntity.TRANS_TP_CODE); // Character(8)
      objTRANCDM_SIGN_CODE.Text = _Convert.ToString(_UID02106AEntity.SIGN_CODE); // Character(2)
      // The security and audit values are assigned without the converter, so the captions show the
      // entity strings as stored.
      objTRANCDM_USECURITY_CODE1.Text = _UID02106AEntity.USECURITY_CODE1; // Same As SECURITY_LEVELTM.SECURITY_CODE[GROUP]
      objTRANCDM_USECURITY_CODE2.Text = _UID02106AEntity.USECURITY_CODE2; // Same As SECURITY_LEVELTM.SECURITY_CODE[GROUP]
      objTRANCDM_USECURITY_CODE3.Text = _UID02106AEntity.USECURITY_CODE3; // Same As SECURITY_LEVELTM.SECURITY_CODE[GROUP]
      objTRANCDM_USECURITY_CODE4.Text = _UID02106AEntity.USECURITY_CODE4; // Same As SECURITY_LEVELTM.SECURITY_CODE[LEVEL_ID]
      objTRANCDM_USECURITY_CODE5.Text = _UID02106AEntity.USECURITY_CODE5; // Same As SECURITY_LEVELTM.SECURITY_CODE[LEVEL_ID]
      objTRANCDM_USECURITY_CODE6.Text = _UID02106AEntity.USECURITY_CODE6; // Same As SECURITY_LEVELTM.SECURITY_CODE[GROUP]
      // The numeric right is turned into text with ToString rather than the converter.
      objTRANCDM_USECURITY_RIGHT.Text = _UID02106AEntity.USECURITY_RIGHT.ToString(); // Numeric(1)
      objTRANCDM_UZADD_DATE.Text = _UID02106AEntity.UZADD_DATE; // "Char(14)|SYS|ZZADD|D|''|''"
      objTRANCDM_UZADD_USER.Text = _UID02106AEntity.UZADD_USER; // "Char(10)|SYS|ZZADD|U|''|''"
      objTRANCDM_UZCHG_DATE.Text = _UID02106AEntity.UZCHG_DATE; // "Char(14)|SYS|ZZCHG|D|''|''"
      objTRANCDM_UZCHG_USER.Text = _UID02106AEntity.UZCHG_USER; // "Char(10)|SYS|ZZCHG|U|''|''"
    }

		/// <summary>
		/// Setup must happen in this order. The status store is read first, then the session block,
		/// converter, captions, panels and window. After that come the lookup options, fixed
		/// fields, custom fields, security captions, dependencies and grid. The window's own OnInit
		/// runs last, once everything has been added to it.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
      UID_CODE="UID02106A";
      // DbName has to be set before the StreamContext below is created from it.
      DbName = ZZGeneral.DbName();
      // The store must be bound to the context before any of the keys below are read.
      _STATUS_DATA.OnInit(objHttpContext);
      _STATUS_DATA["ZZXUID_CODE"]=UID_CODE;//ve's Code
      // The same query code is used later as the grid's USQL_CODE.
      _STATUS_DATA["ZZUSQL_CODE"]="QID02106A";
      ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
      ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
      LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
      ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
      ZZEventStage = _STATUS_DATA["ZZEventStage"];
      ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
      ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
      ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
      // One transaction is created per OnInit call and then passed to every collaborator that
      // needs database access.
      Trans = new StreamContext(DbName);


      ZZTrace.Debug(ZFILE_NAME, "...123456...---"+ZZLiveBlock);
      // The singleton gets the database name before the session block is looked up by the
      // live-block key taken from the status store.
      XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
      objXLiveManagement.DbName = DbName;
      // This logon id is the one checked by the SECURITY_CODE permission test further down.
      ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
      // The status store takes precedence. The session's language is used only when the store gave
      // an empty value.
      if (LOGON_LANG == "")
      {
        LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
      }
      //
      // -- Convert Setup
      //

      _Convert.ZZLiveBlock = ZZLiveBlock;
      // The converter gets the session block and the transaction here, before setValue and
      // getValue use it.
      _Convert.Trans = Trans;

      //
      // -- captions
      //
      _Captions = new ZZCaptions();
      // Captions are loaded after this setup. Every Caption call from the lookup options onward
      // depends on that load having happened.
      _Captions.DbName = DbName;
      _DocsPermission.Trans = Trans;
      //
      // -- panel
      //
      dbTab objdbTab = new dbTab();
      objdbTab.UID_CODE = UID_CODE;
      objdbTab.Trans = Trans;
      // Create builds the panels for this page code. They replace objWebPanels, so later writes in
      // getValue and Render land in the panels the window owns.
      objdbTab.Create();
      objWebPanels = objdbTab.Panels;

      oWindow.AddPanels(objWebPanels);
      //
      // -- out bound window supporting
      //
      oWindow.Trans = Trans;
      oWindow.ZZLiveBlock = ZZLiveBlock;
      oWindow.LOGON_LANG = LOGON_LANG;
      //
      // -- setup option
      //
      ZZSetting objZZSetting = new ZZSetting();
      // Only used to read ZZLOOKUP_ANY_COLUMN, which defaults to YES when not configured.
      objZZSetting.Trans = Trans;
      //
      // -- Caption Setup
      //
      _Captions.LoadCaption();
      
      //
      // -- lookup option
      //
      _WebOption.Name = "Txt_Quick_Field";
      // The quick-field selector starts in VIEW status.
      _WebOption.STATUS_CODE = "VIEW";
      _WebOption.VIEW_STATUS_CODE = "VIEW";
      bool bZZLOOKUP_ANY_COLUMN = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
      // With the setting on, an any-column entry is added ahead of the column entries and the
      // selector switches to HIDDEN. With the setting off, it keeps VIEW status and lists only the
      // eight columns.
      if (bZZLOOKUP_ANY_COLUMN)
      {
        _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
        _WebOption.STATUS_CODE = "HIDDEN";
        _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
      }
      // Each option value is a table.column name. Render passes the selected value to the grid as
      // the column to filter on.
      _WebOption.Add("TRANCDM.TRANS_CODE", _Captions.Caption(UID_CODE, "lbl_TRANS_CODE")); // "Character(8)|PRIMARY_KEY"
      _WebOption.Add("TRANCDM.TRANS_NAME01", _Captions.Caption(UID_CODE, "lbl_TRANS_NAME01")); // "Character(40)"
      _WebOption.Add("TRANCDM.COMP_CODE", _Captions.Caption(UID_CODE, "lbl_COMP_CODE")); // "Character(8)"
      _WebOption.Add("TRANCDM.TRANS_ODTP_CODE", _Captions.Caption(UID_CODE, "lbl_TRANS_ODTP_CODE")); // "Character(8)"
      _WebOption.Add("TRANCDM.WH_CODE", _Captions.Caption(UID_CODE, "lbl_WH_CODE")); // "Character(8)"
      _WebOption.Add("TRANCDM.WH_REFX", _Captions.Caption(UID_CODE, "lbl_WH_REFX")); // "Character(8)"
      _WebOption.Add("TRANCDM.TRANS_TP_CODE", _Captions.Caption(UID_CODE, "lbl_TRANS_TP_CODE")); // "Character(8)"
      _WebOption.Add("TRANCDM.SIGN_CODE", _Captions.Caption(UID_CODE, "lbl_SIGN_CODE")); // "Character(2)"
      
      // MOD: 20/07/2010
      // ADD: Index.JDX
      _WebLookup.UGET_CODE = "QDD02106A";//UGET's Code
      _WebLookup.Trans = Trans;
      _WebLookup.DbName = DbName;

      //
      // -- ไม่ควรจะให้มันมีค่าได้เพราะมันเป็น View อย่างเดียว
      //
      _WebLookup.XWebOption = _WebOption;//passing option for prepair look up later
      // Together with the selector's text, the lookup text decides in Render whether a filter
      // clause is added to the grid.
      oWindow.AddLookUp(_WebLookup);

      //
      // -- option setups
      //
      XOption objXOption = new XOption();
      // Used later to load the OPT_SIGN_CODE choices for SIGN_CODE.
      objXOption.UID_CODE = UID_CODE;
      objXOption.Trans = Trans;
      
      //
      // -- Depend setups
      //
      XDepend objXDepend = new XDepend();
      // Processed only after all controls are registered, just before the form is added to the
      // window.
      objXDepend.UID_CODE = UID_CODE;
      objXDepend.Trans = Trans;
      
      //
      // -- Cdf column setups
      //
      ZZCDF objZZCDF = new ZZCDF();
      // Its rows are read in the custom-field loop below, which builds one extra control per row.
      objZZCDF.UID_CODE = UID_CODE;
      objZZCDF.Trans = Trans;

      //
      // -- Form's UFoem Panel | External Table
      //
      oXForm = new XForm();
      oXForm.UID_CODE = UID_CODE;
      oXForm.DbName = DbName;
      //
      // -- TRANS_CODE
      //
      objTRANCDM_TRANS_CODE.Name = "Txt_TRANCDM_TRANS_CODE";
      // Each field's blur handler is cleared first. Fields with a lookup browser get their real
      // RefreshData handler further down.
      objTRANCDM_TRANS_CODE.OnBlurEvents = "";
      objTRANCDM_TRANS_CODE.Length = 8;
      objTRANCDM_TRANS_CODE.Height = 0;
      objTRANCDM_TRANS_CODE.Decimal_Point = 0;
      // TRANS_CODE and TRANS_TP_CODE list only ADDNEW as their status. The other editable fields
      // list ADDNEW,UPDATE.
      objTRANCDM_TRANS_CODE.STATUS_CODE = "ADDNEW";
      objTRANCDM_TRANS_CODE.Compulsory = true; // "Character(8)|PRIMARY_KEY"
      objTRANCDM_TRANS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_CODE");
      objTRANCDM_TRANS_CODE.COLSPAN = 1;
      objTRANCDM_TRANS_CODE.ROWSPAN = 1;
      // Index values rise with the field order, from 102000 to 114000. The hidden UXDIR box uses
      // 102002, which falls between TRANS_CODE and TRANS_NAME01.
      objTRANCDM_TRANS_CODE.Index = 102000;
      objTRANCDM_TRANS_CODE.NEW_LINE = true;
      objTRANCDM_TRANS_CODE.NEW_CELL = true;
      objTRANCDM_TRANS_CODE.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_TRANS_CODE);
      //
      // -- TRANS_NAME01
      //
      objTRANCDM_TRANS_NAME01.Name = "Txt_TRANCDM_TRANS_NAME01";
      objTRANCDM_TRANS_NAME01.OnBlurEvents = "";
      objTRANCDM_TRANS_NAME01.Length = 40;
      objTRANCDM_TRANS_NAME01.Height = 0;
      objTRANCDM_TRANS_NAME01.Decimal_Point = 0;
      objTRANCDM_TRANS_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
      objTRANCDM_TRANS_NAME01.Compulsory = true; // "Character(40)"
      objTRANCDM_TRANS_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_NAME01");
      // The only fixed field with a column span of 4, matching its 40-character length.
      objTRANCDM_TRANS_NAME01.COLSPAN = 4;
      objTRANCDM_TRANS_NAME01.ROWSPAN = 1;
      objTRANCDM_TRANS_NAME01.Index = 103000;
      objTRANCDM_TRANS_NAME01.NEW_LINE = true;
      objTRANCDM_TRANS_NAME01.NEW_CELL = true;
      objTRANCDM_TRANS_NAME01.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_TRANS_NAME01);
      //
      // -- COMP_CODE
      //
      objTRANCDM_COMP_CODE.Name = "Txt_TRANCDM_COMP_CODE";
      objTRANCDM_COMP_CODE.OnBlurEvents = "";
      objTRANCDM_COMP_CODE.Length = 8;
      objTRANCDM_COMP_CODE.Height = 0;
      objTRANCDM_COMP_CODE.Decimal_Point = 0;
      objTRANCDM_COMP_CODE.STATUS_CODE = "ADDNEW,UPDATE";
      objTRANCDM_COMP_CODE.Compulsory = false; // "Character(8)"
      objTRANCDM_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");
      objTRANCDM_COMP_CODE.COLSPAN = 1;
      objTRANCDM_COMP_CODE.ROWSPAN = 1;
      objTRANCDM_COMP_CODE.Index = 107000;
      objTRANCDM_COMP_CODE.NEW_LINE = true;
      objTRANCDM_COMP_CODE.NEW_CELL = true;
      objTRANCDM_COMP_CODE.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_COMP_CODE);

      //
      // -- Auto Refresh when OnBlur
      //
      objTRANCDM_COMP_CODE.Browser = objTRANCDM_COMP_CODEBrw;
      // The browser's UGET_CODE, the control's UGET_CODE and the first RefreshData argument must
      // all name the same lookup. The last argument must equal the control Name set above for the
      // blur handler to target this box.
      objTRANCDM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
      objTRANCDM_COMP_CODEBrw.Data_Viewer = "";
      objTRANCDM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
      objTRANCDM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_TRANCDM_COMP_CODE');";
      objTRANCDM_COMP_CODE.UGET_CODE = "COMP_CODE";
      
      //
      // -- TRANS_ODTP_CODE
      //
      objTRANCDM_TRANS_ODTP_CODE.Name = "Txt_TRANCDM_TRANS_ODTP_CODE";
      objTRANCDM_TRANS_ODTP_CODE.OnBlurEvents = "";
      objTRANCDM_TRANS_ODTP_CODE.Length = 8;
      objTRANCDM_TRANS_ODTP_CODE.Height = 0;
      objTRANCDM_TRANS_ODTP_CODE.Decimal_Point = 0;
      objTRANCDM_TRANS_ODTP_CODE.STATUS_CODE = "ADDNEW,UPDATE";
      objTRANCDM_TRANS_ODTP_CODE.Compulsory = false; // "Character(8)"
      objTRANCDM_TRANS_ODTP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_ODTP_CODE");
      objTRANCDM_TRANS_ODTP_CODE.COLSPAN = 1;
      objTRANCDM_TRANS_ODTP_CODE.ROWSPAN = 1;
      objTRANCDM_TRANS_ODTP_CODE.Index = 108000;
      // TRANS_ODTP_CODE, WH_REFX and SIGN_CODE are the only fixed fields with NEW_LINE false. Each
      // follows the field set just before it instead of opening a new line.
      objTRANCDM_TRANS_ODTP_CODE.NEW_LINE = false;
      objTRANCDM_TRANS_ODTP_CODE.NEW_CELL = true;
      objTRANCDM_TRANS_ODTP_CODE.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_TRANS_ODTP_CODE);

      //
      // -- Auto Refresh when OnBlur
      //
      objTRANCDM_TRANS_ODTP_CODE.Browser = objTRANCDM_TRANS_ODTP_CODEBrw;
      objTRANCDM_TRANS_ODTP_CODEBrw.UGET_CODE = "ODTP_CODE";
      objTRANCDM_TRANS_ODTP_CODEBrw.Data_Viewer = "";
      objTRANCDM_TRANS_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
      objTRANCDM_TRANS_ODTP_CODE.OnBlurEvents = "RefreshData('ODTP_CODE','XREF','Txt_TRANCDM_TRANS_ODTP_CODE');";
      objTRANCDM_TRANS_ODTP_CODE.UGET_CODE = "ODTP_CODE";
      
      //
      // -- WH_CODE
      //
      objTRANCDM_WH_CODE.Name = "Txt_TRANCDM_WH_CODE";
      objTRANCDM_WH_CODE.OnBlurEvents = "";
      objTRANCDM_WH_CODE.Length = 8;
      objTRANCDM_WH_CODE.Height = 0;
      objTRANCDM_WH_CODE.Decimal_Point = 0;
      objTRANCDM_WH_CODE.STATUS_CODE = "ADDNEW,UPDATE";
      objTRANCDM_WH_CODE.Compulsory = false; // "Character(8)"
      objTRANCDM_WH_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_WH_CODE");
      objTRANCDM_WH_CODE.COLSPAN = 1;
      objTRANCDM_WH_CODE.ROWSPAN = 1;
      objTRANCDM_WH_CODE.Index = 109000;
      objTRANCDM_WH_CODE.NEW_LINE = true;
      objTRANCDM_WH_CODE.NEW_CELL = true;
      objTRANCDM_WH_CODE.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_WH_CODE);

      //
      // -- Auto Refresh when OnBlur
      //
      objTRANCDM_WH_CODE.Browser = objTRANCDM_WH_CODEBrw;
      objTRANCDM_WH_CODEBrw.UGET_CODE = "WH_CODE";
      objTRANCDM_WH_CODEBrw.Data_Viewer = "";
      objTRANCDM_WH_CODEBrw.ACTIVE_FIELD = "WHCDTBM.WH_CODE";
      objTRANCDM_WH_CODE.OnBlurEvents = "RefreshData('WH_CODE','XREF','Txt_TRANCDM_WH_CODE');";
      objTRANCDM_WH_CODE.UGET_CODE = "WH_CODE";
      
      //
      // -- WH_REFX
      //
      objTRANCDM_WH_REFX.Name = "Txt_TRANCDM_WH_REFX";
      objTRANCDM_WH_REFX.OnBlurEvents = "";
      objTRANCDM_WH_REFX.Length = 8;
      objTRANCDM_WH_REFX.Height = 0;
      objTRANCDM_WH_REFX.Decimal_Point = 0;
      objTRANCDM_WH_REFX.STATUS_CODE = "ADDNEW,UPDATE";
      objTRANCDM_WH_REFX.Compulsory = false; // "Character(8)"
      objTRANCDM_WH_REFX.Caption = _Captions.Caption(UID_CODE, "lbl_WH_REFX");
      objTRANCDM_WH_REFX.COLSPAN = 1;
      objTRANCDM_WH_REFX.ROWSPAN = 1;
      objTRANCDM_WH_REFX.Index = 111000;
      objTRANCDM_WH_REFX.NEW_LINE = false;
      objTRANCDM_WH_REFX.NEW_CELL = true;
      objTRANCDM_WH_REFX.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_WH_REFX);

      //
      // -- Auto Refresh when OnBlur
      //
      objTRANCDM_WH_REFX.Browser = objTRANCDM_WH_REFXBrw;
      // WH_REFX reuses the WH_CODE lookup and the same WHCDTBM.WH_CODE active field, so both
      // warehouse fields draw codes from one source.
      objTRANCDM_WH_REFXBrw.UGET_CODE = "WH_CODE";
      objTRANCDM_WH_REFXBrw.Data_Viewer = "";
      objTRANCDM_WH_REFXBrw.ACTIVE_FIELD = "WHCDTBM.WH_CODE";
      objTRANCDM_WH_REFX.OnBlurEvents = "RefreshData('WH_CODE','XREF','Txt_TRANCDM_WH_REFX');";
      objTRANCDM_WH_REFX.UGET_CODE = "WH_CODE";
      
      //
      // -- TRANS_TP_CODE
      //
      objTRANCDM_TRANS_TP_CODE.Name = "Txt_TRANCDM_TRANS_TP_CODE";
      objTRANCDM_TRANS_TP_CODE.OnBlurEvents = "";
      objTRANCDM_TRANS_TP_CODE.Length = 8;
      objTRANCDM_TRANS_TP_CODE.Height = 0;
      objTRANCDM_TRANS_TP_CODE.Decimal_Point = 0;
      objTRANCDM_TRANS_TP_CODE.STATUS_CODE = "ADDNEW";
      objTRANCDM_TRANS_TP_CODE.Compulsory = false; // "Character(8)"
      objTRANCDM_TRANS_TP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_TP_CODE");
      objTRANCDM_TRANS_TP_CODE.COLSPAN = 1;
      objTRANCDM_TRANS_TP_CODE.ROWSPAN = 1;
      objTRANCDM_TRANS_TP_CODE.Index = 113000;
      objTRANCDM_TRANS_TP_CODE.NEW_LINE = true;
      objTRANCDM_TRANS_TP_CODE.NEW_CELL = true;
      objTRANCDM_TRANS_TP_CODE.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_TRANS_TP_CODE);

      //
      // -- Auto Refresh when OnBlur
      //
      objTRANCDM_TRANS_TP_CODE.Browser = objTRANCDM_TRANS_TP_CODEBrw;
      // TRANS_TP_CODE is browsed through the FLOW_CODE lookup against ZUTRNTPM.TRANS_TP_CODE.
      objTRANCDM_TRANS_TP_CODEBrw.UGET_CODE = "FLOW_CODE";
      objTRANCDM_TRANS_TP_CODEBrw.Data_Viewer = "";
      objTRANCDM_TRANS_TP_CODEBrw.ACTIVE_FIELD = "ZUTRNTPM.TRANS_TP_CODE";
      objTRANCDM_TRANS_TP_CODE.OnBlurEvents = "RefreshData('FLOW_CODE','XREF','Txt_TRANCDM_TRANS_TP_CODE');";
      // This second assignment replaces the one above, so the handler in effect calls RefreshData
      // in VIEW mode.
      objTRANCDM_TRANS_TP_CODE.OnBlurEvents = "RefreshData('FLOW_CODE','VIEW','Txt_TRANCDM_TRANS_TP_CODE');";
      objTRANCDM_TRANS_TP_CODE.UGET_CODE = "FLOW_CODE";
      
      //
      // -- SIGN_CODE
      //
      objTRANCDM_SIGN_CODE.Name = "Txt_TRANCDM_SIGN_CODE";
      objTRANCDM_SIGN_CODE.OnBlurEvents = "";
      objTRANCDM_SIGN_CODE.Length = 2;
      objTRANCDM_SIGN_CODE.Height = 0;
      objTRANCDM_SIGN_CODE.Decimal_Point = 0;
      objTRANCDM_SIGN_CODE.STATUS_CODE = "ADDNEW,UPDATE";
      objTRANCDM_SIGN_CODE.Compulsory = true; // "Character(2)"
      objTRANCDM_SIGN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_SIGN_CODE");
      objTRANCDM_SIGN_CODE.COLSPAN = 1;
      objTRANCDM_SIGN_CODE.ROWSPAN = 1;
      objTRANCDM_SIGN_CODE.Index = 114000;
      objTRANCDM_SIGN_CODE.NEW_LINE = false;
      objTRANCDM_SIGN_CODE.NEW_CELL = true;
      objTRANCDM_SIGN_CODE.LINE_REVEAL = false;
      oXForm.AddObject(objTRANCDM_SIGN_CODE);

      //
      // -- Select Option setup
      //
      objXOption.OPT_CODE = "OPT_SIGN_CODE";
      objXOption.Process();
      objTRANCDM_SIGN_CODE.Option = objXOption.Option;

      //
      // -- cdf setup
      //
      objZZCDF.Process();
      // One control is built per custom-field row, with the type chosen from CDF_TP_CODE. D gives
      // a date box, L a check box, N a float box and anything else a text box. For example, a row
      // with CDF_CODE X1, type N and COLUMN_NULLABLE false becomes a compulsory float box named
      // Txt_CDF_X1.
      AComponent oCont;
      foreach (VContexts objZZCDFS in objZZCDF.ZZCDFS)
      {
        if (objZZCDFS.getValue("CDF_TP_CODE") == "D")
        {
          oCont = new WebDateBox();
        }
        else if (objZZCDFS.getValue("CDF_TP_CODE") == "L")
        {
          oCont = new WebCheckBox();
        }
        else if (objZZCDFS.getValue("CDF_TP_CODE") == "N")
        {
          oCont = new WebFloatBox();
        }
        else
        {
          oCont = new WebTextBox();
        }
        // Names are built from CDF_CODE alone, so two rows with the same code would produce
        // controls with the same name.
        oCont.Name = "Txt_CDF_" + objZZCDFS.getValue("CDF_CODE");
        oCont.Length = objZZCDFS.getInteger("CDF_LENGTH");
        // Custom fields use height 1, while the fixed fields above use 0.
        oCont.Height = 1;
        oCont.Decimal_Point = objZZCDFS.getInteger("DECIMAL_POINT");
        oCont.STATUS_CODE = objZZCDFS.getValue("STATUS_CODE");
        oCont.Compulsory = !(objZZCDFS.getBoolean("COLUMN_NULLABLE")); // Opposite Value
        // A non-empty LABEL_ID is resolved through the caption table. Otherwise the row's
        // CDF_NAME01 text is shown as the caption as-is.
        if (objZZCDFS.getValue("LABEL_ID") != "")
        {
          oCont.Caption = _Captions.Caption(UID_CODE, objZZCDFS.getValue("LABEL_ID"));
        }
        else
        {
          oCont.Caption = objZZCDFS.getValue("CDF_NAME01");
        }
        oCont.COLSPAN = 1;
        oCont.ROWSPAN = 1;
        // Placement comes from ORDINAL, so where a custom field appears among the fixed fields
        // depends on its value compared with 102000 to 114000.
        oCont.Index = objZZCDFS.getInteger("ORDINAL");
        oCont.NEW_LINE = true;
        oCont.NEW_CELL = true;
        oCont.LINE_REVEAL = false;
        // The controls are also kept in _ZZCDFControls for the convert engine, apart from the form.
        _ZZCDFControls.Add(oCont); // Collect the control for convert engine
        oXForm.AddObject(oCont);
      }
      // When the logon id lacks this right, none of the security or audit captions are registered.
      // getValue still sets their text, but nothing shows it.
      if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
      {//ก่อนถึง Object อ่ะนะ
        //
        // -- USECURITY_CODE1
        //
        objTRANCDM_USECURITY_CODE1.NEW_LINE=true;
        objTRANCDM_USECURITY_CODE1.Name = "Txt_TRANCDM_USECURITY_CODE1";
        objTRANCDM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
        oXForm.AuthObject(objTRANCDM_USECURITY_CODE1);

        //
        // -- USECURITY_CODE2
        //
        objTRANCDM_USECURITY_CODE2.Name = "Txt_TRANCDM_USECURITY_CODE2";
        objTRANCDM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
        oXForm.AuthObject(objTRANCDM_USECURITY_CODE2);

        //
        // -- USECURITY_CODE3
        //
        objTRANCDM_USECURITY_CODE3.NEW_LINE=true;
        objTRANCDM_USECURITY_CODE3.Name = "Txt_TRANCDM_USECURITY_CODE3";
        objTRANCDM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
        oXForm.AuthObject(objTRANCDM_USECURITY_CODE3);

        //
        // -- USECURITY_CODE4
        //
        objTRANCDM_USECURITY_CODE4.Name = "Txt_TRANCDM_USECURITY_CODE4";
        objTRANCDM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
        oXForm.AuthObject(objTRANCDM_USECURITY_CODE4);

        //
        // -- USECURITY_CODE5
        //
        objTRANCDM_USECURITY_CODE5.NEW_LINE=true;
        objTRANCDM_USECURITY_CODE5.Name = "Txt_TRANCDM_USECURITY_CODE5";
        objTRANCDM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
        oXForm.AuthObject(objTRANCDM_USECURITY_CODE5);

        //
        // -- USECURITY_CODE6
        //
        objTRANCDM_USECURITY_CODE6.Name = "Txt_TRANCDM_USECURITY_CODE6";
        objTRANCDM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
        oXForm.AuthObject(objTRANCDM_USECURITY_CODE6);
        
        //
        // -- USECURITY_RIGHT
        //
        objTRANCDM_USECURITY_RIGHT.NEW_LINE=true;
        objTRANCDM_USECURITY_RIGHT.Name = "Txt_TRANCDM_USECURITY_RIGHT";
        objTRANCDM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
        oXForm.AuthObject(objTRANCDM_USECURITY_RIGHT);
        //
        // -- USTAGE_CODE
        //
        objTRANCDM_USTAGE_CODE.NEW_LINE=false;
        objTRANCDM_USTAGE_CODE.Name = "Txt_TRANCDM_USTAGE_CODE";
        objTRANCDM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
        oXForm.AuthObject(objTRANCDM_USTAGE_CODE);

        //
        // -- UZADD_DATE
        //
        objTRANCDM_UZADD_DATE.NEW_LINE=true;
        objTRANCDM_UZADD_DATE.Name = "Txt_TRANCDM_UZADD_DATE";
        objTRANCDM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
        oXForm.AuthObject(objTRANCDM_UZADD_DATE);

        //
        // -- UZADD_USER
        //
        objTRANCDM_UZADD_USER.Name = "Txt_TRANCDM_UZADD_USER";
        objTRANCDM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
        oXForm.AuthObject(objTRANCDM_UZADD_USER);

        //
        // -- UZCHG_DATE
        //
        objTRANCDM_UZCHG_DATE.NEW_LINE=true;
        objTRANCDM_UZCHG_DATE.Name = "Txt_TRANCDM_UZCHG_DATE";
        objTRANCDM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
        oXForm.AuthObject(objTRANCDM_UZCHG_DATE);

        //
        // -- UZCHG_USER
        //
        objTRANCDM_UZCHG_USER.Name = "Txt_TRANCDM_UZCHG_USER";
        objTRANCDM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
        oXForm.AuthObject(objTRANCDM_UZCHG_USER);

      }
      //
      // -- VFS UXDIR 24/09/10
      //

      objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
      objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
      objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
      objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
      objDATA_VFS_UXDIR_CODE.Index = 102002;
      objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
      oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
      //
      // -- XUID_CODE
      //
      objTRANCDM_XUID_CODE.NEW_LINE=true;
      objTRANCDM_XUID_CODE.Name = "Txt_TRANCDM_XUID_CODE";
      objTRANCDM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
      // Fixed to the page code, independent of the entity.
      objTRANCDM_XUID_CODE.Text = "UID02106A";
      oXForm.AuthObject(objTRANCDM_XUID_CODE);
      _Captions.Caption(UID_CODE, "lbl_XUID_CODE");



      // MOD: 20/07/2010
      //
      // -- Depends setup
      //
      objXDepend.Process();
      oXForm.AddXDepend(objXDepend.Depends);
      oWindow.AddWebForm(oXForm);
      
      //MOD:03/05/20

      //
      // -- WxfToolPanel.
      //
      _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
      // The grid settings must be in place before the panel's OnInit runs. The panel shows 15 rows
      // per page against the QID02106A query.
      _WebCellsPanel.Name = "Wxf";
      _WebCellsPanel.UID_CODE = UID_CODE;
      _WebCellsPanel.USQL_CODE = "QID02106A";
      _WebCellsPanel.STATUS_CODE = "VIEW";
      _WebCellsPanel.IsRender = true;
      _WebCellsPanel.DbName = DbName;
      _WebCellsPanel.PageSize = 15;
      _WebCellsPanel.OnInit(objHttpContext);

      _WebCellsPanel.WxfLook_Up = true;
      //
      // -- Has Link.
      //
      if (_WebCellsPanel.USQL_CODE != "")
      {
        oWindow.AddWxfPanel(_WebCellsPanel);
      }
      //
      // -- Windows database transection.
      //
      oWindow.DbName = DbName;//unnecessary.
      // Window initialisation comes last, once the panels, lookup, form and grid have all been
      // added.
      oWindow.OnInit(objHttpContext);
		}
    //---------------------------------------------------------------------------------------
    // For MVC
    public void Render(HtmlTextWriter objTextWriter)
    {
      //
      // -- UPDATE_USER || SECURITY_TPTM
      //
      objWebPanels.setValue("UID02106A", "view_status", _WebCellsPanel.VIEW_STATUS);
      objWebPanels["UID02106A", "stage"] = ZZVIEW_STAGEU_CODE;


      //
      // -- OnRender
      // -- Exception go to upper bound
      //
      
      //
      // -- commands
      //
      dbToolbar objdbToolbar = new dbToolbar();
      // Toolbar buttons depend on the entity's data status, not on this class's DATA_STATUS_CODE
      // property.
      objdbToolbar.BTNS_CODE = "BASIC;";
      objdbToolbar.UID_CODE = UID_CODE;
      objdbToolbar.Trans = Trans;
      objdbToolbar.DATA_STATUS_CODE = _UID02106AEntity.DATA_STATUS_CODE;
      objdbToolbar.Process();
      // The basic toolbar result replaces objWebBTNS, and that set is what reaches AddToolBar
      // below.
      objWebBTNS = objdbToolbar.XWebBTNS;
      //
      // -- Functional
      //
      ZZBTNS objZZBTNS = new ZZBTNS();
      // The functional button set combines two button codes separated by a semicolon, under class
      // FUNS.
      objZZBTNS.BTNS_CODE = "UID02106A_FUNS;Basic_VFS";
      objZZBTNS.UID_CODE = UID_CODE;
      objZZBTNS.BTN_CLASS_CODE = "FUNS";
      objZZBTNS.Trans = Trans;
      objZZBTNS.DATA_STATUS_CODE = _UID02106AEntity.DATA_STATUS_CODE;
      objZZBTNS.Process();
      if (objZZBTNS.BTNS != null)//เมื่อ  XWebtool Render()-> ถึงบรรทัดนี้
      {
      }
      //
      // -- Printing
      //
      ZZBTNS objZZBTNSP = new ZZBTNS();
      // Print buttons also take the current view stage into account.
      objZZBTNSP.BTNS_CODE = "ADVANCE;UID02106A";
      objZZBTNSP.UID_CODE = UID_CODE;
      objZZBTNSP.BTN_CLASS_CODE = "PRINT";
      objZZBTNSP.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
      objZZBTNSP.Trans = Trans;
      objZZBTNSP.DATA_STATUS_CODE = _UID02106AEntity.DATA_STATUS_CODE;
      objZZBTNSP.Process();
      if (objZZBTNSP.BTNS != null)//เมื่อ  XWebtool Render()-> ถึงบรรทัดนี้
      {
      }
      oWindow.AddToolBar(objWebBTNS);
      //
      // -- update status
      //
      objTRANCDM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
      _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
      _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
      oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
      oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
      //
      // -- server bound status
      //
      _WebCellsPanel.Trans = Trans;
      _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
      _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
      _WebCellsPanel.ZZEventArgs = ZZEventArgs;
      _WebCellsPanel.Pointer_Value = _UID02106AEntity.PK_DATA;
      if (_WebCellsPanel.USQL_CODE != "")
      {
        // A filter is added only when both the selected option and the lookup text are non-empty.
        // Otherwise the grid runs unfiltered.
        if (_WebOption.Text != "" && _WebLookup.Text != "")
        {
          // The list starts with a separator and ends up holding the eight columns, from
          // ";TRANCDM.TRANS_CODE" through ";TRANCDM.SIGN_CODE".
          string FLD = "";
          FLD+=";TRANCDM.TRANS_CODE";
          FLD+=";TRANCDM.TRANS_NAME01";
          FLD+=";TRANCDM.COMP_CODE";
          FLD+=";TRANCDM.TRANS_ODTP_CODE";
          FLD+=";TRANCDM.WH_CODE";
          FLD+=";TRANCDM.WH_REFX";
          FLD+=";TRANCDM.TRANS_TP_CODE";
          FLD+=";TRANCDM.SIGN_CODE";
          ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx"+_WebOption.Text);
          // A selection already holding ';' is treated as a column list and searched as
          // any-column. The any-column entry expands to the full list above. A single column is
          // filtered on its own; for example, option TRANCDM.WH_CODE with lookup W01 gives a
          // clause on TRANCDM.WH_CODE for W01.
          if (_WebOption.Text.IndexOf(";")>=0)
          {
            _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
          }
          else if (_WebOption.Text=="ZZLOOKUP_ANY_COLUMN") 
          {
            _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", FLD, _WebLookup.Text);
          }
          else
          {
            _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
          }
        }
      }
      // Process runs after any filter clause has been added, so the grid reads already filtered.
      _WebCellsPanel.Process();

      // The window gets the updated status store and the exception list just before rendering, so
      // both reflect this request.
      oWindow.WindowsStatus = _STATUS_DATA;
      oWindow.UID_CODE = "UID02106A";
      oWindow.Template = "";
      oWindow.Trans = Trans;
      oWindow.Exceptions = Exceptions;
      oWindow.Render(objTextWriter);
    }

    //
    // -- attributes
    //
    public UID02106AE Entity
    {
      // Assigning a new entity here changes the record that setValue, getValue and Render use
      // afterward.
      get { return _UID02106AEntity; }
      set { _UID02106AEntity = value; }
    }
    public string ZZLookup
    {
      // Together with ZZWebOption, this text decides whether and how Render filters the grid.
      get { return _WebLookup.Text; }
      set { _WebLookup.Text = value; }
    }
    public string ZZWebOption
    {
      get { return _WebOption.Text; }
      set { _WebOption.Text = value; }
    }
    public WebPanels ZZPanels
    {
      // OnInit replaces this with the panels built for the page, discarding any earlier
      // assignment.
      get { return objWebPanels; }
      set { objWebPanels = value; }
    }
    public string DbName
    {
      // OnInit overwrites this from the framework's configured name.
      get { return _DbName; }
      set { _DbName = value; }
    }
    public string ZZLiveBlock
    {
      // OnInit overwrites this with the status store's value, and that value selects the session
      // block.
      get { return _ZZLiveBlock; }
      set { _ZZLiveBlock = value; }
    }
    public string ZZLOGON_ID
    {
      // Filled from the session block in OnInit and used for the security-right check.
      get { return _ZZLOGON_ID; }
      set { _ZZLOGON_ID = value; }
    }
    public string ZZEventOpts
    {
      get { return _ZZEventOpts; }
      set { _ZZEventOpts = value; }
    }
    public string ZZVIEW_STATUS_CODE
    {
      // Read from the status store in OnInit and written back to it in Render.
      get { return _ZZVIEW_STATUS_CODE; }
      set { _ZZVIEW_STATUS_CODE = value; }
    }
    public string ZZVIEW_STAGEU_CODE
    {
      // Besides round-tripping through the status store, the stage becomes the USTAGE caption text
      // and is passed to the print buttons, window and grid.
      get { return _ZZVIEW_STAGEU_CODE; }
      set { _ZZVIEW_STAGEU_CODE = value; }
    }
    public string ZZEventStatus
    {
      get { return _ZZEventStatus; }
      set { _ZZEventStatus = value; }
    }
    public string ZZEventStage
    {
      get { return _ZZEventStage; }
      set { _ZZEventStage = value; }
    }
    public string ZZEventArgs
    {
      get { return _ZZEventArgs; }
      set { _ZZEventArgs = value; }
    }
    public string LOGON_LANG
    {
      get { return _LOGON_LANG; }
      set { _LOGON_LANG = value; }
    }
    public string ATVT_CODE
    {
      get { return _ATVT_CODE; }
      set { _ATVT_CODE = value; }
    }
    public string DATA_STATUS_CODE
    {
      // Not read by the toolbars, which use the entity's own data status instead.
      get { return _DATA_STATUS_CODE; }
      set { _DATA_STATUS_CODE = value; }
    }
    //---------------------------------------------------
	}
}
