/*
 * Holds one TRANCDM record as a mutable object that the action in UID02106AUI.cs sends through its
 * model and then reads back. Eight string properties carry AttributeMapping tags naming TRANCDM
 * columns. The rest have no column mapping and carry per-request state: data status, activity
 * codes, the USECURITY_* values and the UZADD/UZCHG stamps. The action reads DATA_STATUS_CODE and
 * Exceptions from a returned entity to decide whether to commit and show it.
 */
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
  public class UID02106AE : EntityObject
  {
    public UID02106AE()
    {
    }

        /// <summary>
        /// Every string field starts empty except DATA_STATUS_CODE, so reads and concatenations
        /// such as PK_DATA meet no null unless a caller assigns one.
        /// </summary>
        private string _TRANS_CODE = "";
    /// <summary>
    /// TRANS_CODE is the only column that feeds PK_DATA. It is also the only field the PICKUP and
    /// ACTIVETAB branches of OnRetrieve set before retrieving, so it works as the record key.
    /// </summary>
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_CODE")]
    public string TRANS_CODE
    {
      get
      {
        return _TRANS_CODE;
      }
      set
      {
        _TRANS_CODE = value;
      }
    }
    
        private string _TRANS_NAME01 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_NAME01")]
    public string TRANS_NAME01
    {
      get
      {
        return _TRANS_NAME01;
      }
      set
      {
        _TRANS_NAME01 = value;
      }
    }
    
        private string _COMP_CODE = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "COMP_CODE")]
    public string COMP_CODE
    {
      get
      {
        return _COMP_CODE;
      }
      set
      {
        _COMP_CODE = value;
      }
    }
    
        private string _TRANS_ODTP_CODE = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_ODTP_CODE")]
    public string TRANS_ODTP_CODE
    {
      get
      {
        return _TRANS_ODTP_CODE;
      }
      set
      {
        _TRANS_ODTP_CODE = value;
      }
    }
    
        private string _WH_CODE = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "WH_CODE")]
    public string WH_CODE
    {
      get
      {
        return _WH_CODE;
      }
      set
      {
        _WH_CODE = value;
      }
    }
    
        private string _WH_REFX = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "WH_REFX")]
    public string WH_REFX
    {
      get
      {
        return _WH_REFX;
      }
      set
      {
        _WH_REFX = value;
      }
    }
    
        private string _TRANS_TP_CODE = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_TP_CODE")]
    public string TRANS_TP_CODE
    {
      get
      {
        return _TRANS_TP_CODE;
      }
      set
      {
        _TRANS_TP_CODE = value;
      }
    }
    
        private string _SIGN_CODE = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "SIGN_CODE")]
    public string SIGN_CODE
    {
      get
      {
        return _SIGN_CODE;
      }
      set
      {
        _SIGN_CODE = value;
      }
    }
    
    /// <summary>
    /// Errors gathered during a model call. The action commits only when this list is empty and
    /// copies it to the view on both paths. It starts empty, so Count can be read on a new entity.
    /// </summary>
    public List<LogisticException> Exceptions = new List<LogisticException>();
        /// <summary>
        /// Starts as Unproven. OnRetrieve adopts a retrieved entity only when this reads Verified,
        /// so a result left at the default is never shown from a retrieve.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
    /// <summary>
    /// From here down no property has an AttributeMapping tag, so none of them is tied to a TRANCDM
    /// column.
    /// </summary>
    public string DATA_STATUS_CODE
    {
      get
      {
        return _DATA_STATUS_CODE;
      }
      set
      {
        _DATA_STATUS_CODE = value;
      }
    }
    
        private string _DATA_ATVT_CODE = "";
    public string DATA_ATVT_CODE
    {
      get
      {
        return _DATA_ATVT_CODE;
      }
      set
      {
        _DATA_ATVT_CODE = value;
      }
    }
    
        private string _ATVT_CODE = "";
    public string ATVT_CODE
    {
      get
      {
        return _ATVT_CODE;
      }
      set
      {
        _ATVT_CODE = value;
      }
    }
    
        private string _P_DATA = "";
    public string P_DATA
    {
      get
      {
        return _P_DATA;
      }
      set
      {
        _P_DATA = value;
      }
    }
    
        /// <summary>
        /// Created with the entity, so the getter returns an object rather than null until someone
        /// assigns a different value.
        /// </summary>
        private Wxf _Wxf = new Wxf();
    public Wxf Wxf
    {
      get
      {
        return _Wxf;
      }
      set
      {
        _Wxf = value;
      }
    }
    
    /// <summary>
    /// Computed on every read and not stored. The text "TRANS_CODE=" plus the code goes to
    /// ZZGeneral.Base64Encoder, so code T01 gives the input TRANS_CODE=T01 and an empty code gives
    /// TRANS_CODE=. This name=value shape matches what the PICKUP branch splits on '=' before
    /// reading its TRANS_CODE entry. No other column takes part.
    /// </summary>
    public string PK_DATA
    {
      get
      {
        return ZZGeneral.Base64Encoder("TRANS_CODE=" + this.TRANS_CODE);
      }
    }
    
        private string _USECURITY_CODE1 = "";
    public string USECURITY_CODE1
    {
      get
      {
        return _USECURITY_CODE1;
      }
      set
      {
        _USECURITY_CODE1 = value;
      }
    }
    
        private string _USECURITY_CODE2 = "";
    public string USECURITY_CODE2
    {
      get
      {
        return _USECURITY_CODE2;
      }
      set
      {
        _USECURITY_CODE2 = value;
      }
    }
    
        private string _USECURITY_CODE3 = "";
    public string USECURITY_CODE3
    {
      get
      {
        return _USECURITY_CODE3;
      }
      set
      {
        _USECURITY_CODE3 = value;
      }
    }
    
        private string _USECURITY_CODE4 = "";
    public string USECURITY_CODE4
    {
      get
      {
        return _USECURITY_CODE4;
      }
      set
      {
        _USECURITY_CODE4 = value;
      }
    }
    
        private string _USECURITY_CODE5 = "";
    public string USECURITY_CODE5
    {
      get
      {
        return _USECURITY_CODE5;
      }
      set
      {
        _USECURITY_CODE5 = value;
      }
    }
    
        private string _USECURITY_CODE6 = "";
    public string USECURITY_CODE6
    {
      get
      {
        return _USECURITY_CODE6;
      }
      set
      {
        _USECURITY_CODE6 = value;
      }
    }
    
        /// <summary>
        /// This is the only non-string setting here, and a new entity carries 50 until it is
        /// assigned.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
    public int USECURITY_RIGHT
    {
      get
      {
        return _USECURITY_RIGHT;
      }
      set
      {
        _USECURITY_RIGHT = value;
      }
    }
    
        /// <summary>
        /// The UZADD_* and UZCHG_* values are plain strings, so no date parsing or format check
        /// happens in this class.
        /// </summary>
        private string _UZADD_DATE = "";
    public string UZADD_DATE
    {
      get
      {
        return _UZADD_DATE;
      }
      set
      {
        _UZADD_DATE = value;
      }
    }
    
        private string _UZADD_USER = "";
    public string UZADD_USER
    {
      get
      {
        return _UZADD_USER;
      }
      set
      {
        _UZADD_USER = value;
      }
    }
    
        private string _UZCHG_DATE = "";
    public string UZCHG_DATE
    {
      get
      {
        return _UZCHG_DATE;
      }
      set
      {
        _UZCHG_DATE = value;
      }
    }
    
        private string _UZCHG_USER = "";
    public string UZCHG_USER
    {
      get
      {
        return _UZCHG_USER;
      }
      set
      {
        _UZCHG_USER = value;
      }
    }
    
  }
}
