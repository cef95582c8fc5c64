/*
 * Keeps the TRANCDM records keyed by TRANS_CODE: it checks an entity's fields against their lookup
 * tables, fills defaults, fills a grid from a named query, steps through records, and adds,
 * updates and deletes rows. Initialize must run after the inherited ZZLiveBlock, Trans and
 * ZZLOGON_ID are set, because it hands them to the helper objects that every other method uses.
 * Search, Retrieves, AddNew, Update and Delete first check this screen's document permission for
 * their action, and on failure add a LogisticException to the entity and return it without
 * throwing. AddNew and Update run Verify and stop when it has added any exception. Verify changes
 * _DataPermission.TABLE_NAME for each lookup, so later steps that act on TRANCDM set it back
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Errors are not thrown; each method adds them to the entity's Exceptions list and returns
	/// that same entity to the caller.
	/// </summary>
	public class UID02106AM : BLogic
	{
		#region 宣吿與初始化
        /// <summary>
        /// 程式代號
        /// </summary>
        private const string ZFILE_NAME = "UID02106AM";

        /// <summary>
        /// 系統版本
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// These fields are shared working state: each lookup in Verify, Update and Delete
        /// overwrites them, so a value left from one call must not be relied on in the next.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;

        /// <summary>
        /// 共用 : 取預設值
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();

        /// <summary>
        /// Holds the current user's row-level rights. Its TABLE_NAME decides which table's rules
        /// AccessCondition, UpdateCondition and DeleteCondition add to a query condition.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Checked with the screen code, the logon id and an action name (ACCESS, ADDNEW, UPDATE or
        /// DELETE) at the start of each public data method.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Read by Retrieves for ZZOrderByAsc, which sets the direction used by every navigation
        /// mode.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
        /// <summary>
        /// Turns the stored audit dates into the strings sent back on the entity.
        /// </summary>
        private XConvert _Convert = new XConvert();

        /// <summary>
        /// 建構
        /// </summary>
        public UID02106AM()
		{
			// Sets the code objDefault works under; Default below passes it only field names and
			// current values.
			objDefault.UID_CODE = "UID02106A";
		}

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // Each helper gets the same transaction and session data, so everything it reads takes
            // part in the caller's transaction.
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            _DataPermission.TABLE_NAME = "TRANCDM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            // Loads the rights for TRANCDM once. Verify later points TABLE_NAME at other tables,
            // and AddNew sets it back to TRANCDM before reading ACCESS_AUTH.
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;

            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            _Setting.Trans = this.Trans;
        }
        #endregion

        #region 資料檢查
        /// <summary>
        /// 進出檔類別－單筆檢查
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02106AE Verify(UID02106AE _Entity)
        {
            //進出檔代號
            _Entity.TRANS_CODE = _Entity.TRANS_CODE.Trim();
            // TRANS_CODE is trimmed before this check, so a code of only spaces counts as missing.
            // Trim is called on the value directly, so TRANS_CODE must not be null on entry.
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE))
            {
                // Verify never returns early: it runs every check and collects all errors, so the
                // caller sees every bad field at once.
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataMiss", ""));
            }

            //名稱
            if (Util.IsNullOrEmpty(_Entity.TRANS_NAME01))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_NAME01", "DataMiss", ""));
            }

            //正負號
            if (Util.IsNullOrEmpty(_Entity.SIGN_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("SIGN_CODE", "DataMiss", ""));
            }

            //公司代號
            if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                // Optional codes are checked only when filled in. Each lookup reads at most one
                // row and is limited by the user's data rights on the lookup table, so a code the
                // user may not see is reported as DataNotFd, as if it did not exist.
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                _DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    ZNCOMPTMEntity oEntity = (ZNCOMPTMEntity)objEntityContainer[0];
                    if (oEntity.Verified)
                    {
                        // On success the input is replaced by the code as stored in the lookup
                        // row.
                        _Entity.COMP_CODE = oEntity.COMP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                    }
                }
            }

            //進出原因類別代號
            if (!Util.IsNullOrEmpty(_Entity.TRANS_ODTP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ODTP_CODE", _Entity.TRANS_ODTP_CODE);
                _DataPermission.TABLE_NAME = "ZUODTPTM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    // A row that comes back but is not Verified gets the same DataNotFd as no row
                    // at all.
                    _Entity.Exceptions.Add(new LogisticException("TRANS_ODTP_CODE", "DataNotFd", _Entity.TRANS_ODTP_CODE));
                }
                else
                {
                    ZUODTPTMEntity oEntity = (ZUODTPTMEntity)objEntityContainer[0];
                    if (oEntity.Verified)
                    {
                        _Entity.TRANS_ODTP_CODE = oEntity.ODTP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_ODTP_CODE", "DataNotFd", _Entity.TRANS_ODTP_CODE));
                    }
                }
            }

            //預設庫別代號
            if (!Util.IsNullOrEmpty(_Entity.WH_CODE))
            {
                // The default warehouse code is checked against the warehouse table with the
                // WHCDTBM rights.
                objRetrieveEntity = new CriteriaRetrieve(typeof(WHCDTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                _DataPermission.TABLE_NAME = "WHCDTBM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                }
                else
                {
                    WHCDTBMEntity oEntity = (WHCDTBMEntity)objEntityContainer[0];
                    if (oEntity.Verified)
                    {
                        _Entity.WH_CODE = oEntity.WH_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                    }
                }
            }

            //參考預設庫別代號
            if (!Util.IsNullOrEmpty(_Entity.WH_REFX))
            {
                // WH_REFX is checked against the same warehouse table and column as WH_CODE, only
                // with its own error key.
                objRetrieveEntity = new CriteriaRetrieve(typeof(WHCDTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("WH_CODE", _Entity.WH_REFX);
                _DataPermission.TABLE_NAME = "WHCDTBM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("WH_REFX", "DataNotFd", _Entity.WH_REFX));
                }
                else
                {
                    WHCDTBMEntity oEntity = (WHCDTBMEntity)objEntityContainer[0];
                    if (oEntity.Verified)
                    {
                        _Entity.WH_REFX = oEntity.WH_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("WH_REFX", "DataNotFd", _Entity.WH_REFX));
                    }
                }
            }

            //單據類別
            if (!Util.IsNullOrEmpty(_Entity.TRANS_TP_CODE))
            {
                // A valid document type also supplies the sign: any SIGN_CODE entered is replaced
                // by the one stored with that type.
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUTRNTPMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("TRANS_TP_CODE", _Entity.TRANS_TP_CODE);
                _DataPermission.TABLE_NAME = "ZUTRNTPM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_TP_CODE", "DataNotFd", _Entity.TRANS_TP_CODE));
                }
                else
                {
                    ZUTRNTPMEntity oEntity = (ZUTRNTPMEntity)objEntityContainer[0];
                    if (oEntity.Verified)
                    {
                        _Entity.SIGN_CODE = oEntity.SIGN_CODE;

                        _Entity.TRANS_TP_CODE = oEntity.TRANS_TP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_TP_CODE", "DataNotFd", _Entity.TRANS_TP_CODE));
                    }
                }
            }

            // Returns the same instance it was given, now with trimmed and normalised codes and
            // any errors added.
            return _Entity;
        }

        /// <summary>
        /// 進出檔類別－多筆檢查
        /// </summary>
        /// <param name="_Entitys"></param>
        /// <returns></returns>
        public List<UID02106AE> Verify(List<UID02106AE> _Entitys)
        {
            // Each entity is checked and changed in place. The new list holds the same instances
            // in the same order, and an empty input gives an empty list.
            List<UID02106AE> _VerifyEntitys = new List<UID02106AE>();
            foreach (UID02106AE _Entity in _Entitys)
            {
                _VerifyEntitys.Add(this.Verify(_Entity));
            }
            return _VerifyEntitys;
        }
        #endregion

        #region 共用 : 取得預設值
        /// <summary>
        /// 進出檔類別－取得預設值
        /// </summary>
        /// <param name="_Entity">物件參考傳遞</param>
        /// <returns>UID02106AE</returns>
        public UID02106AE Default(UID02106AE _Entity)
        {
            // Each field is passed to objDefault with its name and current value, and the result
            // is written back onto the same entity.
            _Entity.TRANS_CODE = objDefault.getDefault("TRANS_CODE", _Entity.TRANS_CODE);
            _Entity.TRANS_NAME01 = objDefault.getDefault("TRANS_NAME01", _Entity.TRANS_NAME01);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.TRANS_ODTP_CODE = objDefault.getDefault("TRANS_ODTP_CODE", _Entity.TRANS_ODTP_CODE);
            _Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
            _Entity.WH_REFX = objDefault.getDefault("WH_REFX", _Entity.WH_REFX);
            _Entity.TRANS_TP_CODE = objDefault.getDefault("TRANS_TP_CODE", _Entity.TRANS_TP_CODE);
            _Entity.SIGN_CODE = objDefault.getDefault("SIGN_CODE", _Entity.SIGN_CODE);
            return _Entity;
        }

        /// <summary>
        /// 進出檔類別－傳入物件參考取得預設值
        /// </summary>
        /// <param name="_Entitys"></param>
        /// <returns>List<UID02106AE></returns>
        public List<UID02106AE> Default(List<UID02106AE> _Entitys)
        {
            // Same pattern as the list Verify: the returned list holds the same instances, changed
            // in place.
            List<UID02106AE> _DefaultEntitys = new List<UID02106AE>();
            foreach (UID02106AE _Entity in _Entitys)
            {
                _DefaultEntitys.Add(this.Default(_Entity));
            }
            return _DefaultEntitys;
        }
        #endregion
        #region 瀏覽處理

        #region 查詢
        /// <summary>
        /// 查詢
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02106AE Search(XEventArgs objEventArgs, UID02106AE _Entity)
        {
            // Only the ACCESS right is checked here; data rights are not applied to this query in
            // this method.
            if (!_DocsPermission.AccessRight("UID02106A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02106A", "NotAccessRight", ""));
                return _Entity;
            }

            ZZSQLStatement sqlstatement = new ZZSQLStatement();
            sqlstatement.Trans = this.Trans;
            sqlstatement.UID_CODE = "UID02106A";
            sqlstatement.ZZLiveBlock = this.ZZLiveBlock;
            // One row more than the page size is asked for; for example, Top 50 gives 51.
            sqlstatement.Restrict = objEventArgs.Top + 1;
            // Loads the statement named QID02106A; Make below builds the final SQL from it
            // together with the filters.
            sqlstatement.Process("QID02106A");

            ZZQLite objZZQLite = sqlstatement.oZZQLite;
            // Up to three filter pairs come from the event data: T1 to T3 with their values V1 to
            // V3.
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            // Make must come after every AddXWhereClause, since it produces the SQLStatement text
            // read next.
            objZZQLite.Make();

            QueryRows objQueryRows = new QueryRows(this.Trans);
            objQueryRows.CommandText = objZZQLite.SQLStatement;
            // Reads as many rows as the statement above is restricted to.
            objQueryRows.Top = sqlstatement.Restrict;
            objQueryRows.Open();

            Wxf wxf = new Wxf();
            // The grid's columns are declared once from the query's attribute mappings, before any
            // row is added.
            wxf.XDeclareStart();
            foreach (AttributeMapping attributemapping in objZZQLite.AttributeMappings)
            {
                wxf.XDeclare(attributemapping);
            }
            wxf.XDeclareFinal();

            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = this.Trans;
            while (!objQueryRows.EOF)
            {
                string strPK = "";
                wxf.AddNew();
                int intColumnIndex = 0;
                foreach (AttributeMapping attributemapping in objZZQLite.AttributeMappings)
                {
                    // Cells are read by position, so the query's column order must match the order
                    // of AttributeMappings.
                    object objTmpRow = objQueryRows[intColumnIndex];
                    wxf[attributemapping.Name] = objTmpRow;

                    // Loads the column's metadata to learn whether it is part of the table's
                    // primary key.
                    oZZCOLUMN.getDefault(attributemapping.TableName, attributemapping.ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT == true)
                    {
                        if (strPK != "")
                        {
                            strPK += "|";
                        }
                        // Each key column becomes Base64 of "COLUMN=value", and the parts are
                        // joined with "|". Base64 output contains no "|", so a key value that
                        // holds "|" cannot break the split. A single key column gives one token,
                        // and two give "token1|token2".
                        strPK += ZZGeneral.Base64Encoder(attributemapping.ColumnName + "=" + objTmpRow);
                    }

                    intColumnIndex++;
                }

                // PK_DATA must be set before Update commits the row, or the row is stored without
                // its key string.
                wxf.PK_DATA = strPK;
                wxf.Update();
                objQueryRows.MoveNext();
            }
            // Only the reader is closed; the filled grid is returned on the entity.
            objQueryRows.Close();
            _Entity.Wxf = wxf;
            return _Entity;
        }
        #endregion

        #region 瀏覽
        /// <summary>
        /// 瀏覽
        /// </summary>
        /// <param name="objEventArgs"></param>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02106AE Retrieves(XEventArgs objEventArgs, UID02106AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02106A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02106A", "NotAccessRight", ""));
                return _Entity;
            }

            // This local declaration hides the shared field, but the condition below still goes
            // into the shared objCondition.
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(TRANCDMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;

            objCondition = objRetrieveEntity.NewCondition();
            // The direction is read once and used by every branch: FIRST and LAST sort opposite
            // ways, and NEXT and PREV flip both the comparison and the sort.
            bool booOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    objRetrieveEntity.OrderBy("TRANS_CODE", booOrderByAsc);
                    break;

                case "LAST":
                    // LAST sorts the other way, so the first row returned is the last record.
                    objRetrieveEntity.OrderBy("TRANS_CODE", !booOrderByAsc);
                    break;

                case "NEXT":
                    // The anchor for NEXT is P_DATA when it is set, and the current TRANS_CODE
                    // otherwise.
                    if (_Entity.P_DATA == "")
                    {
                        if (booOrderByAsc == true)
                        {
                            // A strict comparison leaves out the current record. For example,
                            // ascending order with codes A, B and C and anchor B returns C.
                            objCondition.GreaterThan("TRANS_CODE", _Entity.TRANS_CODE);
                        }
                        else
                        {
                            objCondition.LessThan("TRANS_CODE", _Entity.TRANS_CODE);
                        }
                    }
                    else
                    {
                        if (booOrderByAsc == true)
                        {
                            objCondition.GreaterThan("TRANS_CODE", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("TRANS_CODE", _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("TRANS_CODE", booOrderByAsc);
                    break;

                case "PREV":
                    if (booOrderByAsc == true)
                    {
                        // PREV filters for records before the anchor and sorts in reverse, so the
                        // nearest one comes first. With ascending codes A, B and C and anchor B,
                        // it filters for codes below B, sorts descending and returns A.
                        objCondition.LessThan("TRANS_CODE", _Entity.TRANS_CODE);
                    }
                    else
                    {
                        objCondition.GreaterThan("TRANS_CODE", _Entity.TRANS_CODE);
                    }
                    objRetrieveEntity.OrderBy("TRANS_CODE", !booOrderByAsc);
                    break;

                case "CANCEL":
                    objRetrieveEntity.OrderBy("TRANS_CODE", booOrderByAsc);
                    break;

                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    // 動態輸入查詢欄位
                    string strLookupColumnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string strLookupData = objEventArgs.Data["LOOKUP_DATA"];

                    // Column names are separated by ";". Adding one more ";" means the split
                    // always ends with an empty entry; for example, "TRANS_CODE" splits into
                    // "TRANS_CODE" and "".
                    strLookupColumnName = strLookupColumnName + ";";
                    string[] strLookupColumnNameCollection = strLookupColumnName.Split(';');
                    for (int i = 0; i < strLookupColumnNameCollection.Length; i++)
                    {
                        string _column = strLookupColumnNameCollection[i];
                        // When the event data holds more than one entry, each column's expression
                        // goes into its own sub-condition made from objCondition. Otherwise the
                        // expression is added directly to objCondition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition _objCondition = objCondition.NewCondition();
                            _objCondition.Expression(_column, strLookupData);
                        }
                        else
                        {
                            objCondition.Expression(_column, strLookupData);
                        }
                    }
                    objRetrieveEntity.OrderBy("TRANS_CODE", booOrderByAsc);
                    break;

                case "ACTIVETAB":
                    // An empty TRANS_CODE adds no filter, so the first record in the configured
                    // order is returned.
                    if (_Entity.TRANS_CODE != "")
                    {
                        objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                    }
                    objRetrieveEntity.OrderBy("TRANS_CODE", booOrderByAsc);
                    break;

                default:
                    if (_Entity.TRANS_CODE != "")
                    {
                        objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                    }
                    objRetrieveEntity.OrderBy("TRANS_CODE", booOrderByAsc);
                    break;
            }

            // Data rights for the current TABLE_NAME are added after the mode's own filters, so
            // they also limit every navigation mode.
            _DataPermission.AccessCondition(objCondition);
            // The local list hides the shared field of the same name.
            List<TRANCDMEntity> objEntityContainer = Trans.RetrieveEntitys<TRANCDMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntityContainer.Count);

            // 到了底然後按下一筆
            if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                // An empty result is turned into a mode-specific error: end of data for NEXT,
                // start of data for PREV, and an empty table for FIRST or LAST.
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataEOF", "DataEOF"));
                return _Entity;
            }
            // 到了頂然後按上一筆
            else if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataBOF", "DataBOF"));
                return _Entity;
            }
            // 首筆或尾筆無資料
            else if (objEntityContainer.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                // Empty LOOKUP or ACTIVETAB results, and an empty default search, fall through
                // with no error, and the entity comes back as it was sent.
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataBlank", "DataBlank"));
                return _Entity;
            }
            // 查詢條件不正確 (LookUp)
            else if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            // 查詢條件不正確 (ActiveTab)
            else if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
            }
            // 查詢條件不正確
            else if (objEntityContainer.Count == 0)
            {
                // 資料被刪除找不到了
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    // An empty CANCEL still marks the entity Verified and leaves its fields as
                    // they were.
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is used, whatever Top allowed.
                TRANCDMEntity oEntity = objEntityContainer[0];

                // This turns on debug logging on the ZZTrace type itself, not on an instance.
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.TRANS_CODE = oEntity.TRANS_CODE;
                _Entity.TRANS_NAME01 = oEntity.TRANS_NAME01;
                _Entity.COMP_CODE = oEntity.COMP_CODE;
                _Entity.TRANS_ODTP_CODE = oEntity.TRANS_ODTP_CODE;
                _Entity.WH_CODE = oEntity.WH_CODE;
                _Entity.WH_REFX = oEntity.WH_REFX;
                _Entity.TRANS_TP_CODE = oEntity.TRANS_TP_CODE;
                _Entity.SIGN_CODE = oEntity.SIGN_CODE;
                // The audit and security columns are copied too, so the caller gets the full
                // record together with its creation and change stamps.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(oEntity.ZADD_DATE);
                _Entity.UZADD_USER = oEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = oEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = oEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = oEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = oEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = oEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = oEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = oEntity.ZSECURITY_CODE6;
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
		public UID02106AE AddNew(UID02106AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02106A", ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02106A", "NotAddnewRight", ""));
                return _Entity;
            }

            // Marks the entity's activity as adding before it is checked.
            _Entity.ATVT_CODE = "ADDNEW";
            // Any exception present, even one already on the entity when it arrived, stops the
            // insert.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            TRANCDMEntity oEntity = new TRANCDMEntity();
            oEntity.TRANS_CODE = _Entity.TRANS_CODE;
            // The duplicate check reads by key alone with no data-rights condition, so a code
            // already used in a row the user cannot see is still reported as DataExist.
            this.Trans.RetrieveEntity(oEntity);

            if (oEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataExist", _Entity.TRANS_CODE));
                return _Entity;
            }

            // Only the creation stamp is set; ZCHG_DATE and ZCHG_USER keep whatever the new entity
            // object holds.
            oEntity.ZADD_DATE = System.DateTime.Now;
            oEntity.ZADD_USER = ZZLOGON_ID;

            _DataPermission.TABLE_NAME = "TRANCDM";
            // Verify left TABLE_NAME on its last lookup table, so it is set back and the rights
            // are reloaded before ACCESS_AUTH is read.
            _DataPermission.DataAccessRight();

            // The new row is stamped with the creating user's security codes and right from
            // ACCESS_AUTH.
            oEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            oEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            oEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            oEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            oEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            oEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            oEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            // The stamps are copied back before saving, so the caller sees the values that get
            // written.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(oEntity.ZADD_DATE);
            _Entity.UZADD_USER = oEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = oEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = oEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = oEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = oEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = oEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = oEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = oEntity.ZSECURITY_CODE6;

            // The entered values are copied only after the duplicate check, onto the same object
            // that was loaded by key.
            oEntity.TRANS_CODE = _Entity.TRANS_CODE;
            oEntity.TRANS_NAME01 = _Entity.TRANS_NAME01;
            oEntity.COMP_CODE = _Entity.COMP_CODE;
            oEntity.TRANS_ODTP_CODE = _Entity.TRANS_ODTP_CODE;
            oEntity.WH_CODE = _Entity.WH_CODE;
            oEntity.WH_REFX = _Entity.WH_REFX;
            oEntity.TRANS_TP_CODE = _Entity.TRANS_TP_CODE;
            oEntity.SIGN_CODE = _Entity.SIGN_CODE;
            // One SaveChanges call writes the key, the data fields, the audit stamps and the
            // security codes together.
            this.Trans.SaveChanges(oEntity);

            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02106AE Update(UID02106AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02106A", ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02106A", "NotUpdateRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";
            // An empty code is recorded here, and Verify still runs, so every other field error is
            // reported in the same call.
            if (_Entity.TRANS_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataMiss", ""));
            }
            // Any exception, including the one just added, stops the update before any read.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(TRANCDMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);

            // The update-permission condition restricts the lookup, so a row the user may not
            // change is reported as not found instead of being overwritten. Verify left
            // TABLE_NAME on its last lookup table, so it is set back to TRANCDM first.
            _DataPermission.TABLE_NAME = "TRANCDM";
            _DataPermission.UpdateCondition(objCondition);
            // A null result and a row that is not Verified both end as DataNotFd, and nothing is
            // written.
            EntityObject objEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                TRANCDMEntity oEntity = (TRANCDMEntity)objEntity;
                if (oEntity.Verified)
                {
                    // Only the change stamp is updated; the creation stamp and the security codes
                    // keep their stored values.
                    oEntity.ZCHG_DATE = System.DateTime.Now;
                    oEntity.ZCHG_USER = ZZLOGON_ID;

                    // The key was used for the lookup, so writing it back does not change which
                    // row is updated.
                    oEntity.TRANS_CODE = _Entity.TRANS_CODE;
                    oEntity.TRANS_NAME01 = _Entity.TRANS_NAME01;
                    oEntity.COMP_CODE = _Entity.COMP_CODE;
                    oEntity.TRANS_ODTP_CODE = _Entity.TRANS_ODTP_CODE;
                    oEntity.WH_CODE = _Entity.WH_CODE;
                    oEntity.WH_REFX = _Entity.WH_REFX;
                    oEntity.TRANS_TP_CODE = _Entity.TRANS_TP_CODE;
                    oEntity.SIGN_CODE = _Entity.SIGN_CODE;

                    // The row is saved first, and then the stored stamps and security codes are
                    // copied to the entity for display.
                    this.Trans.SaveChanges(oEntity);

                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(oEntity.ZADD_DATE);
                    _Entity.UZADD_USER = oEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = oEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = oEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = oEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = oEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = oEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = oEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = oEntity.ZSECURITY_CODE6;

                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    // The error carries an empty value, unlike Verify's DataNotFd errors, which
                    // carry the code.
                    _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }
        #endregion

        #region 刪除
        /// <summary>
        /// 刪除
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02106AE Delete(UID02106AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02106A", ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02106A", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";

            // Delete does not run Verify. It needs only a non-empty key, and that key is not
            // trimmed.
            if (_Entity.TRANS_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataMiss", ""));
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(TRANCDMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);

            // The delete-permission condition limits the lookup, so a row the user may not delete
            // is reported as DataNotFd and is left alone.
            _DataPermission.DeleteCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                if (objEntity.Verified)
                {
                    // After a successful delete, the entity is returned with no error and no
                    // change to DATA_STATUS_CODE.
                    this.Trans.DeleteEntity(objEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }
        #endregion

        #endregion

        #region 自訂方法
        /// <summary>
        /// 自訂方法
        /// </summary>
        /// <param name="objEventArgs"></param>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02106AE UserDefine(XEventArgs objEventArgs, UID02106AE _Entity)
        {
            // Returns the entity unchanged, whatever the event arguments hold.
            return _Entity;
        }
        #endregion
    }
}
