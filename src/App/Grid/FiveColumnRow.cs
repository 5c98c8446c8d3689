/*
 * Holds the text, value and background brush of each of five cells in one grid row, and maps a
 * zero-based column number to the matching field for the protected Try get and set overrides from
 * GridRowBase. Each kind of data has one field per column, reachable both through a named public
 * property and through the index-based overrides, so setting CellText2 and calling
 * TrySetCellText(2, ...) change the same field. Every override accepts only columns 0 to 4 and
 * reports any other number by returning false instead of throwing.
 */
using System.Reactive.Linq;
using static System.Reactive.Linq.Observable;
using System.Windows.Media;


namespace App.Grid
{
  /// <summary>
  /// The column count is fixed by the fields and the switches, so adding a column needs a new
  /// field, a new property and a new case in each of the six overrides.
  /// </summary>
  sealed class FiveColumnRow : GridRowBase
  {
    /// <summary>
    /// Text backing fields for columns 0 to 4, null until a setter or TrySetCellText stores
    /// something.
    /// </summary>
    string _CellText0;
    string _CellText1;
    string _CellText2;
    string _CellText3;
    string _CellText4;
    /// <summary>
    /// Value backing fields, one per column, holding the default of CellValue until assigned.
    /// </summary>
    CellValue _Column_00_Value;
    CellValue _Column_01_Value;
    CellValue _Column_02_Value;
    CellValue _Column_03_Value;
    CellValue _Column_04_Value;
    /// <summary>
    /// Brush backing fields, null until assigned, so a reader of a column that was never set gets
    /// null with a true result.
    /// </summary>
    Brush _Column_00_Background;
    Brush _Column_01_Background;
    Brush _Column_02_Background;
    Brush _Column_03_Background;
    Brush _Column_04_Background;

    /// <summary>
    /// The public properties only store or return their field, with no check, so null is accepted
    /// and handed back as is.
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
    public string CellText4
    {
      get
      {
        return _CellText4;
      }

      set
      {
        _CellText4 = value;
      }
    }
    /// <summary>
    /// These value properties are the same slots that TryGetCellValue and TrySetCellValue reach by
    /// column number.
    /// </summary>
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
    public CellValue Column_04_Value
    {
      get
      {
        return _Column_04_Value;
      }

      set
      {
        _Column_04_Value = value;
      }
    }
    /// <summary>
    /// The background properties are the slots read and written by TryGetCellBackground and
    /// TrySetCellBackground.
    /// </summary>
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
    public Brush Column_04_Background
    {
      get
      {
        return _Column_04_Background;
      }

      set
      {
        _Column_04_Background = value;
      }
    }

    /// <summary>
    /// Reads through the property for the chosen column; for example aColMatch 3 gives
    /// Column_03_Value and true.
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
        case 4:
          result = Column_04_Value;
          break;
        // Negatives and anything from 5 up give the default value and false, so callers must check
        // the return before trusting result.
        default:
          result = default;
          success = false;
          break;
      }
      
      return success;
    }

    /// <summary>
    /// Writes through the property setter, so the stored value is the same as assigning the public
    /// property directly.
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
        case 4:
          Column_04_Value = value;
          break;
        // An unknown column leaves all fields unchanged and only reports false.
        default:
          success = false;
          break;
      }

      return success;
    }

    /// <summary>
    /// Uses the same column-to-field mapping as TryGetCellValue, applied to the text fields.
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
        case 4:
          result = CellText4;
          break;
        // Out of range, result is null, the default for string, and the return is false.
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
        case 4:
          CellText4 = value;
          break;
        default:
          success = false;
          break;
      }

      return success;
    }

    /// <summary>
    /// Returns the brush of the chosen column; a true result can still carry a null brush if that
    /// column was never set.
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
        case 4:
          result = Column_04_Background;
          break;
        default:
          result = default;
          success = false;
          break;
      }

      return success;
    }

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
        case 4:
          Column_04_Background = value;
          break;
        // No brush is stored for an unknown column; false is the only sign of the miss.
        default:
          success = false;
          break;
      }

      return success;
    }
  }
}
