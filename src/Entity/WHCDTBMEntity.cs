/*
 * Holds one WHCDTBM row as a single WH_CODE string property, which maps to the column of that name
 * and starts as "".
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
  /// <summary>
  /// One row of WHCDTBM, the warehouses.
  /// </summary>
  public class WHCDTBMEntity : EntityObject
  {
    public WHCDTBMEntity()
    {
    }

        private string _WH_CODE = "";
    [AttributeMapping(TableName = "WHCDTBM", ColumnName = "WH_CODE")]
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
    
  }
}
