/*
 * Holds one TRANCDM row in memory as nineteen read-write properties. Each is backed by a private
 * field and tagged with an AttributeMapping naming table TRANCDM and a column spelled like the
 * property. Beyond what it inherits from EntityObject, the class has no logic: no validation, no
 * shared state and no required call order. COMP_CODE, WH_CODE, TRANS_TP_CODE and SIGN_CODE use the
 * same column names as the properties of ZNCOMPTMEntity, WHCDTBMEntity and ZUTRNTPMEntity.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
  /// <summary>
  /// One row of TRANCDM, the transaction-code master.
  /// </summary>
  public class TRANCDMEntity : EntityObject
  {
    /// <summary>
    /// The constructor sets nothing. Starting values come from the field initializers, so a new
    /// instance has "" in each string, DateTime.MinValue in both dates and 0 in ZSECURITY_RIGHT.
    /// </summary>
    public TRANCDMEntity()
    {
    }

        /// <summary>
        /// Starts as "" rather than null, so string methods can be called on a fresh instance's
        /// TRANS_CODE. Every string field in this class follows the same pattern.
        /// </summary>
        private string _TRANS_CODE = "";
    /// <summary>
    /// ColumnName is given explicitly, so renaming the C# property leaves the mapped column
    /// unchanged. Editing ColumnName instead points the property at another TRANCDM column.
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
        // The setter stores the value unchecked. Assigning null makes the getter return null,
        // replacing the "" default, and no length or format rule applies.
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
        /// Has no initializer, so a new instance holds DateTime.MinValue (0001-01-01 00:00:00)
        /// until a value is set.
        /// </summary>
        private DateTime _ZADD_DATE;
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZADD_DATE")]
    public DateTime ZADD_DATE
    {
      get
      {
        return _ZADD_DATE;
      }
      set
      {
        _ZADD_DATE = value;
      }
    }
    
        private string _ZADD_USER = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZADD_USER")]
    public string ZADD_USER
    {
      get
      {
        return _ZADD_USER;
      }
      set
      {
        _ZADD_USER = value;
      }
    }
    
        /// <summary>
        /// Also starts at DateTime.MinValue. Nothing in this class updates it when other properties
        /// change.
        /// </summary>
        private DateTime _ZCHG_DATE;
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZCHG_DATE")]
    public DateTime ZCHG_DATE
    {
      get
      {
        return _ZCHG_DATE;
      }
      set
      {
        _ZCHG_DATE = value;
      }
    }
    
        private string _ZCHG_USER = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZCHG_USER")]
    public string ZCHG_USER
    {
      get
      {
        return _ZCHG_USER;
      }
      set
      {
        _ZCHG_USER = value;
      }
    }
    
        /// <summary>
        /// ZSECURITY_CODE1 to ZSECURITY_CODE6 are six separate string columns handled identically,
        /// each starting as "".
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_CODE1")]
    public string ZSECURITY_CODE1
    {
      get
      {
        return _ZSECURITY_CODE1;
      }
      set
      {
        _ZSECURITY_CODE1 = value;
      }
    }
    
        private string _ZSECURITY_CODE2 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_CODE2")]
    public string ZSECURITY_CODE2
    {
      get
      {
        return _ZSECURITY_CODE2;
      }
      set
      {
        _ZSECURITY_CODE2 = value;
      }
    }
    
        private string _ZSECURITY_CODE3 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_CODE3")]
    public string ZSECURITY_CODE3
    {
      get
      {
        return _ZSECURITY_CODE3;
      }
      set
      {
        _ZSECURITY_CODE3 = value;
      }
    }
    
        private string _ZSECURITY_CODE4 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_CODE4")]
    public string ZSECURITY_CODE4
    {
      get
      {
        return _ZSECURITY_CODE4;
      }
      set
      {
        _ZSECURITY_CODE4 = value;
      }
    }
    
        private string _ZSECURITY_CODE5 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_CODE5")]
    public string ZSECURITY_CODE5
    {
      get
      {
        return _ZSECURITY_CODE5;
      }
      set
      {
        _ZSECURITY_CODE5 = value;
      }
    }
    
        private string _ZSECURITY_CODE6 = "";
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_CODE6")]
    public string ZSECURITY_CODE6
    {
      get
      {
        return _ZSECURITY_CODE6;
      }
      set
      {
        _ZSECURITY_CODE6 = value;
      }
    }
    
        /// <summary>
        /// The only int column. It starts at 0 and cannot hold null or "", so an unset value reads
        /// as 0.
        /// </summary>
        private int _ZSECURITY_RIGHT;
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "ZSECURITY_RIGHT")]
    public int ZSECURITY_RIGHT
    {
      get
      {
        return _ZSECURITY_RIGHT;
      }
      set
      {
        _ZSECURITY_RIGHT = value;
      }
    }
    
  }
}
