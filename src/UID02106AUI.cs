/*
 * Handles requests for the UID02106A screen by moving a UID02106AE entity between the view object
 * _UID02106AV and the model object _UID02106AM inside one database context. OnInit copies the
 * database name, event arguments and view status from the view. Process then opens a writable
 * StreamContext, gives it to the model and runs the base action, rolling back and recording any
 * exception and closing the context on every path. The default, add, update and delete handlers
 * commit only when the returned entity has no exceptions; retrieve and custom actions adopt
 * results by their own tests. Lookup state is kept in the view's ZZPanels under the UID02106A key.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.UI;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Dot.StreamObject;


namespace Ixlelin.UserPanel
{
  public class UID02106AUI : Ixlelin.Framework.Business.BaseAction
  {
    public UID02106AUI()
    {
    }
    
    /// <summary>
    /// Sets up the search according to cDefined_Code, asks the model's Retrieves for a record, and
    /// shows it only if it comes back Verified. Any other code, such as the NEXT sent by OnDelete,
    /// skips the setup and retrieves with whatever entity the view already holds.
    /// </summary>
    public override void OnRetrieve(string cDefined_Code)
    {
        // This travels to Retrieves inside _XEventArgs together with any lookup data set below.
        _XEventArgs.UDEF_CODE = cDefined_Code;

        // Prepare data
        UID02106AE oEntity = _UID02106AV.Entity;

        // Check if RETRIEVE is LOOKUP
        if (cDefined_Code == "LOOKUP")
        {
            // A named column searches that column alone; the marker ZZLOOKUP_ANY_COLUMN searches
            // all eight mapped columns; an empty option falls back to TRANS_CODE.
            if (_UID02106AV.ZZWebOption != "")
            {
                if (_UID02106AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02106AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02106AV.ZZWebOption;

                    // Saved in the panel store so ACTIVETAB can restore the same search when the
                    // tab returns.
                    _UID02106AV.ZZPanels["UID02106A", "lookup"] = _UID02106AV.ZZLookup;
                    _UID02106AV.ZZPanels["UID02106A", "column"] = _UID02106AV.ZZWebOption;
                }
                else
                {
                    // Each name gets a leading ';', so the finished text starts with a separator:
                    // ";TRANCDM.TRANS_CODE;TRANCDM.TRANS_NAME01;" and so on, ending
                    // ";TRANCDM.SIGN_CODE". These are the same eight columns mapped in UID02106AE.
                    string zCOLUMNS = "";
                    zCOLUMNS += ";TRANCDM.TRANS_CODE";
                    zCOLUMNS += ";TRANCDM.TRANS_NAME01";
                    zCOLUMNS += ";TRANCDM.COMP_CODE";
                    zCOLUMNS += ";TRANCDM.TRANS_ODTP_CODE";
                    zCOLUMNS += ";TRANCDM.WH_CODE";
                    zCOLUMNS += ";TRANCDM.WH_REFX";
                    zCOLUMNS += ";TRANCDM.TRANS_TP_CODE";
                    zCOLUMNS += ";TRANCDM.SIGN_CODE";

                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02106AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = zCOLUMNS;

                    _UID02106AV.ZZPanels["UID02106A", "lookup"] = _UID02106AV.ZZLookup;
                    // The marker is stored instead of the built list, so a restored tab takes this
                    // branch again and rebuilds the list.
                    _UID02106AV.ZZPanels["UID02106A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                }
            }
            else
            {
                            _XEventArgs.Data["LOOKUP_DATA"] = _UID02106AV.ZZLookup;
                            _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "TRANS_CODE";

                            _UID02106AV.ZZPanels["UID02106A", "lookup"] = _UID02106AV.ZZLookup;
                            // The chosen column (empty here) is remembered, as in the other
                            // branches, so ACTIVETAB restores the same TRANS_CODE search.
                            _UID02106AV.ZZPanels["UID02106A", "column"] = _UID02106AV.ZZWebOption;
                        }
                    }
        else if (cDefined_Code == "PICKUP")
        {
            // ZZEventOpts is split into pairs on '|' and into name and value on '=', with Base64
            // decoding turned on. The separators and the flag must be set before Split, and
            // entries are read only after it. Only the TRANS_CODE entry is used as the key.
            Spliter oSpliter = new Spliter(_UID02106AV.ZZEventOpts);
            oSpliter.Separator = '|';
            oSpliter.Separatorb = '=';
            oSpliter.DecodeBase64 = true;
            oSpliter.Split();

            oEntity.TRANS_CODE = oSpliter["TRANS_CODE"];
        }
        else if (cDefined_Code == "ACTIVETAB")
        {
            // Restores the search text, column, stage and view status saved for this panel, and
            // takes the key from the XTRANS_CODE slot.
            _UID02106AV.ZZLookup = _UID02106AV.ZZPanels["UID02106A", "lookup"];
            _UID02106AV.ZZWebOption = _UID02106AV.ZZPanels["UID02106A", "column"];
            _UID02106AV.ZZEventStage = _UID02106AV.ZZPanels["UID02106A", "stage"];
            oWebWxfPanel.VIEW_STATUS = _UID02106AV.ZZPanels.getVContexts("UID02106A", "view_status");
            oEntity.TRANS_CODE = _UID02106AV.ZZPanels["UID02106A", "XTRANS_CODE"];
        }

        // Process database
        ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
        // The model gets both the event arguments, carrying UDEF_CODE and any lookup data, and the
        // key-bearing entity, and returns the entity to show.
        UID02106AE xEntity = this._UID02106AM.Retrieves(this._XEventArgs, oEntity);
        ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + xEntity.DATA_STATUS_CODE);
        foreach (LogisticException exception in xEntity.Exceptions)
        {
            ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + exception.Name + " - " + exception.Logistic + " - " + exception.Refx);
        }
        ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + xEntity.Exceptions.Count);
        ZZTrace.Debug(ZFILE_NAME, xEntity.TRANS_CODE);
        // Both branches apply one rule: the view takes the result, status and stage only when
        // DATA_STATUS_CODE is Verified, and otherwise keeps its previous entity.
        if (cDefined_Code == "LOOKUP")
        {
            if (xEntity.DATA_STATUS_CODE == "Verified")
            {
                _UID02106AV.Entity = xEntity;
                _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
                _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
            }
        }
        else
        {
            if (xEntity.DATA_STATUS_CODE == "Verified")
            {
                _UID02106AV.Entity = xEntity;
                _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
                _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
            }
        }

        // Passed on whether or not the record was verified, so errors from an unsuccessful search
        // still reach the view.
        _UID02106AV.Exceptions = xEntity.Exceptions;
    }

    public override void OnDefault()
    {
        // Asks the model for defaults based on the current entity. With errors nothing is
        // committed here; the view keeps its old entity but receives the new exceptions.
        UID02106AE xEntity = _UID02106AM.Default(_UID02106AV.Entity);
        if (xEntity.Exceptions.Count == 0)
        {
            Trans.Commit();
            _UID02106AV.Entity = xEntity;
            _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
            _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
        }
        _UID02106AV.Exceptions = xEntity.Exceptions;
    }
    
     /// <summary>
    /// Update data.
    /// </summary>
    public override void OnUpdate()
    {
        // Commit comes before the view update. If Commit throws, the assignments below are
        // skipped, and Process's catch rolls back and records the error.
        UID02106AE xEntity = _UID02106AM.Update(_UID02106AV.Entity);
        ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + xEntity.DATA_STATUS_CODE);
        foreach (LogisticException exception in xEntity.Exceptions)
        {
            ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + exception.Name + " - " + exception.Logistic + " - " + exception.Refx);
        }
        ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + xEntity.Exceptions.Count);
        if (xEntity.Exceptions.Count == 0)
        {
            Trans.Commit();
            _UID02106AV.Entity = xEntity;
            _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
            _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
        }
        _UID02106AV.Exceptions = xEntity.Exceptions;
    }

    /// <summary>
    /// Add new data.
    /// </summary>
    public override void OnAddNew()
    {
        // Same flow as OnUpdate through AddNew; the traces list each exception's Name, Logistic
        // and Refx before the success test.
        UID02106AE xEntity = _UID02106AM.AddNew(_UID02106AV.Entity);
        ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + xEntity.DATA_STATUS_CODE);
        foreach (LogisticException exception in xEntity.Exceptions)
        {
            ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + exception.Name + " - " + exception.Logistic + " - " + exception.Refx);
        }
        ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + xEntity.Exceptions.Count);
        if (xEntity.Exceptions.Count == 0)
        {
            Trans.Commit();
            _UID02106AV.Entity = xEntity;
            _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
            _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
        }
        _UID02106AV.Exceptions = xEntity.Exceptions;
    }

    /// <summary>
    /// Delete data.
    /// </summary>
    public override void OnDelete()
    {
        // After a committed delete, OnRetrieve("NEXT") retrieves again with the view's current
        // entity and replaces it only if the result is Verified.
        UID02106AE xEntity = _UID02106AM.Delete(_UID02106AV.Entity);
        if (xEntity.Exceptions.Count == 0)
        {
            Trans.Commit();

            OnRetrieve("NEXT");

            // Set after OnRetrieve, so status and stage change even when the following record was
            // not Verified.
            _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
            _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
        }
        // On the success path this replaces the list OnRetrieve assigned with the delete's empty
        // list.
        _UID02106AV.Exceptions = xEntity.Exceptions;
    }

    /// <summary>
    /// Custom action.
    /// </summary>
    /// <param name="cAction_Code"></param>
    /// <param name="cDefined_Code"></param>
    public override void OnUserDef(string cAction_Code, string cDefined_Code)
    {
        // Fills the shared _XEventArgs with the sub-code, action, current view status and sender
        // UID02106A, the same key ZZPanels uses, before UserDefine runs.
        _XEventArgs.UDEF_CODE = cDefined_Code;
        _XEventArgs.Events = cAction_Code;
        _XEventArgs.STATUS_CODE = this._UID02106AV.ZZVIEW_STATUS_CODE;
        _XEventArgs.Sender = "UID02106A";

        UID02106AE xEntity = _UID02106AM.UserDefine(_XEventArgs, _UID02106AV.Entity);
        if (xEntity.Exceptions.Count == 0)
        {
            _UID02106AV.Entity = xEntity;
            _UID02106AV.ZZVIEW_STATUS_CODE = _UID02106AV.ZZEventStatus;
            _UID02106AV.ZZVIEW_STAGEU_CODE = _UID02106AV.ZZEventStage;
            ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
        }
        _UID02106AV.Exceptions = xEntity.Exceptions;
    }
    
    /// <summary>
    /// Process
    /// </summary>
    public override void Process()
    {
        try
        {
            // The context is opened and given to the model before Initialize and base.Process, so
            // the model holds it when it initialises and the handlers here can commit through it.
            Trans = new StreamContext(this.DbName);
            Trans.Writeable = true;
            _UID02106AM.Trans = Trans;
            _UID02106AM.ZZLiveBlock = _UID02106AV.ZZLiveBlock;
            _UID02106AM.Initialize();
            base.Process();
            ZZTrace.Debug(ZFILE_NAME, "Process");
        }
        catch (LogisticException lx)
        {
            // The error is added to the view's list, and the rollback runs in its own try, so a
            // rollback failure is logged without hiding the first error.
            _UID02106AV.Exceptions.Add(lx);
            ZZTrace.Error(ZFILE_NAME, lx);
            try
            {
                Trans.RollBack();
            }
            catch (Exception ex)
            {
                ZZTrace.Error(ZFILE_NAME, ex);
            }
        }
        catch (Exception ex)
        {
            // Other exceptions are logged and added to the view as well, and any rollback failure
            // is ignored.
            _UID02106AV.Exceptions.Add(new LogisticException("UID02106A", "Exception", ex.Message));
            ZZTrace.Error(ZFILE_NAME, ex);
            try
            {
                Trans.RollBack();
            }
            catch { }
        }
        finally
        {
            // Runs on every path. Work from a handler that found exceptions and skipped Commit is
            // still uncommitted when the context closes.
            Trans.Close();
            ZZTrace.Debug(ZFILE_NAME, "Finally");
        }
    }

    /// <summary>
    /// On Initialize
    /// </summary>
    /// <param name="objHttpContext"></param>
    public override void OnInit(HttpContext objHttpContext)
    {
        // The view initialises from the HTTP context first, because DbName, event arguments, view
        // status and logon id are read from it right after. Process later opens the database named
        // by DbName.
        _UID02106AV.OnInit(objHttpContext);
        this.DbName = _UID02106AV.DbName;
        this.ZZEventArgs = _UID02106AV.ZZEventArgs;
        this.ZZVIEW_STATUS_CODE = _UID02106AV.ZZVIEW_STATUS_CODE;
        _UID02106AM.ZZLOGON_ID = _UID02106AV.ZZLOGON_ID;
        _UID02106AV.setValue();
    }

    /// <summary>
    /// Render
    /// </summary>
    /// <param name="objTextWriter"></param>
    public override void Render(HtmlTextWriter objTextWriter)
    {
        // getValue runs just before the view writes its output, pairing with setValue at the end
        // of OnInit.
        _UID02106AV.getValue();
        _UID02106AV.Render(objTextWriter);
    }

    
    /// <summary>
    /// Source name passed to every ZZTrace call in this class.
    /// </summary>
    private const string ZFILE_NAME = "UID02106AC";
    private const string IXLELIN_EDITION = "MIN";
    /// <summary>
    /// One per action instance, shared by OnRetrieve and OnUserDef, which both set UDEF_CODE before
    /// calling the model.
    /// </summary>
    private XEventArgs _XEventArgs = new XEventArgs();
    private UID02106AM _UID02106AM = new UID02106AM();
    private Ixlelin.Framework.UI.WebLookup objWebLookup = new Ixlelin.Framework.UI.WebLookup();
    private Ixlelin.Framework.UI.WebOption objWebOption = new Ixlelin.Framework.UI.WebOption();
    /// <summary>
    /// Only the ACTIVETAB branch uses it here, restoring VIEW_STATUS from the panel store.
    /// </summary>
    private Ixlelin.Framework.UI.WebCellsPanel oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();
    private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
    private UID02106AV _UID02106AV = new UID02106AV();
  }
}
