/*
 * Holds one ZUTRNTPM row as two string properties, TRANS_TP_CODE and SIGN_CODE. Each maps to the
 * ZUTRNTPM column of the same name and starts as "". The setters store any value unchecked, null
 * included.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
  /// <summary>
  /// One row of ZUTRNTPM, the document types with their sign.
  /// </summary>
  public class ZUTRNTPMEntity : EntityObject
  {
    public ZUTRNTPMEntity()
    {
    }

        private string _TRANS_TP_CODE = "";
    [AttributeMapping(TableName = "ZUTRNTPM", ColumnName = "TRANS_TP_CODE")]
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
    [AttributeMapping(TableName = "ZUTRNTPM", ColumnName = "SIGN_CODE")]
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
    
  }
}
