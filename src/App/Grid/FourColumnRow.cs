/*
 * Holds the text, value and background brush of each of four cells in one grid row, and maps a
 * zero-based column number to the matching field for the protected Try get and set overrides from
 * GridRowBase. Named public properties and the index-based overrides share the same fields, so
 * Column_01_Value and TryGetCellValue(1, ...) always agree. Every override accepts only columns 0
 * to 3 and reports any other number by returning false.
 */
using System.Reactive.Linq;
using static System.Reactive.Linq.Observable;
using System.Windows.Media;


namespace App.Grid
{
  /// <summary>
  /// The four-column shape is fixed by the fields and the switches; each override must list the
  /// same four cases for the named and indexed access to stay in step.
  /// </summary>
  sealed class FourColumnRow : GridRowBase
  {
    /// <summary>
    /// Text backing fields for columns 0 to 3, null until set.
    /// </summary>
    string _CellText0;
    string _CellText1;
    string _CellText2;
    string _CellText3;
    /// <summary>
    /// Value backing fields, holding the default of CellValue until assigned.
    /// </summary>
    CellValue _Column_00_Value;
    CellValue _Column_01_Value;
    CellValue _Column_02_Value;
    CellValue _Column_03_Value;
    /// <summary>
    /// Brush backing fields, null until assigned.
    /// </summary>
    Brush _Column_00_Background;
    Brush _Column_01_Background;
    Brush _Column_02_Background;
    Brush _Column_03_Background;

    /// <summary>
    /// Each property only stores or returns its field, with no check or other side effect.
    /// </summary>
    public string CellText0
    {
      get
      {
        return _CellText0;
      }

      set
      {
        _CellText0 = value;
      }
    }
    public string CellText1
    {
      get
      {
        return _CellText1;
      }

      set
      {
        _CellText1 = value;
      }
    }
    public string CellText2
    {
      get
      {
        return _CellText2;
      }

      set
      {
        _CellText2 = value;
      }
    }
    public string CellText3
    {
      get
      {
        return _CellText3;
      }

      set
      {
        _CellText3 = value;
      }
    }
    public CellValue Column_00_Value
    {
      get
      {
        return _Column_00_Value;
      }

      set
      {
        _Column_00_Value = value;
      }
    }
    public CellValue Column_01_Value
    {
      get
      {
        return _Column_01_Value;
      }

      set
      {
        _Column_01_Value = value;
      }
    }
    public CellValue Column_02_Value
    {
      get
      {
        return _Column_02_Value;
      }

      set
      {
        _Column_02_Value = value;
      }
    }
    public CellValue Column_03_Value
    {
      get
      {
        return _Column_03_Value;
      }

      set
      {
        _Column_03_Value = value;
      }
    }
    public Brush Column_00_Background
    {
      get
      {
        return _Column_00_Background;
      }

      set
      {
        _Column_00_Background = value;
      }
    }
    public Brush Column_01_Background
    {
      get
      {
        return _Column_01_Background;
      }

      set
      {
        _Column_01_Background = value;
      }
    }
    public Brush Column_02_Background
    {
      get
      {
        return _Column_02_Background;
      }

      set
      {
        _Column_02_Background = value;
      }
    }
    public Brush Column_03_Background
    {
      get
      {
        return _Column_03_Background;
      }

      set
      {
        _Column_03_Background = value;
      }
    }

    /// <summary>
    /// Looks up the column's value by number; for example aColMatch 2 returns Column_02_Value and
    /// true.
    /// </summary>
    protected override bool TryGetCellValue(int aColMatch, out CellValue result)
    {
      bool success = true;
      
      switch (aColMatch)
      {
        case 0:
          result = Column_00_Value;
          break;
        case 1:
          result = Column_01_Value;
          break;
        case 2:
          result = Column_02_Value;
          break;
        case 3:
          result = Column_03_Value;
          break;
        // Column 4 and above, or a negative number, give the default value and false.
        default:
          result = default;
          success = false;
          break;
      }
      
      return success;
    }

    /// <summary>
    /// Stores value through the matching property and returns true for columns 0 to 3.
    /// </summary>
    protected override bool TrySetCellValue(int aColMatch, 
                                                                        CellValue value)
    {
      bool success = true;

      switch (aColMatch)
      {
        case 0:
          Column_00_Value = value;
          break;
        case 1:
          Column_01_Value = value;
          break;
        case 2:
          Column_02_Value = value;
          break;
        case 3:
          Column_03_Value = value;
          break;
        // For any other column nothing is written and false is returned.
        default:
          success = false;
          break;
      }

      return success;
    }

    /// <summary>
    /// Same mapping as TryGetCellValue, applied to the text fields.
    /// </summary>
    protected override bool TryGetCellText(int aColMatch, out string result)
    {
      bool success = true;

      switch (aColMatch)
      {
        case 0:
          result = CellText0;
          break;
        case 1:
          result = CellText1;
          break;
        case 2:
          result = CellText2;
          break;
        case 3:
          result = CellText3;
          break;
        // Out of range, result is null and the return is false, so a null text with true means the
        // cell exists but holds no text.
        default:
          result = default;
          success = false;
          break;
      }

      return success;
    }

    /// <summary>
    /// Stores value, null included, as the text of the chosen column.
    /// </summary>
    protected override bool TrySetCellText(int aColMatch, string value)
    {
      bool success = true;

      switch (aColMatch)
      {
        case 0:
          CellText0 = value;
          break;
        case 1:
          CellText1 = value;
          break;
        case 2:
          CellText2 = value;
          break;
        case 3:
          CellText3 = value;
          break;
        default:
          success = false;
          break;
      }

      return success;
    }

    /// <summary>
    /// Returns the chosen column's brush, which may be null even when the result is true.
    /// </summary>
    protected override bool TryGetCellBackground(int aColMatch, out Brush result)
    {
      bool success = true;

      switch (aColMatch)
      {
        case 0:
          result = Column_00_Background;
          break;
        case 1:
          result = Column_01_Background;
          break;
        case 2:
          result = Column_02_Background;
          break;
        case 3:
          result = Column_03_Background;
          break;
        // Unknown columns give a null brush and false.
        default:
          result = default;
          success = false;
          break;
      }

      return success;
    }

    /// <summary>
    /// Sets the brush of the chosen column; for example aColMatch 0 replaces Column_00_Background.
    /// </summary>
    protected override bool TrySetCellBackground(int aColMatch, Brush value)
    {
      bool success = true;

      switch (aColMatch)
      {
        case 0:
          Column_00_Background = value;
          break;
        case 1:
          Column_01_Background = value;
          break;
        case 2:
          Column_02_Background = value;
          break;
        case 3:
          Column_03_Background = value;
          break;
        // An out-of-range column is ignored apart from the false result.
        default:
          success = false;
          break;
      }

      return success;
    }
  }
}
