namespace  App.Grid  
 {
internal sealed class FifteenColumnRow : GridRowBase
{
  private string column00Text;
  private string column01Text;
  private string column02Text;
  private string column03Text;
  private string column04Text;
  private string column05Text;
  private string column06Text;
  private string column07Text;
  private string column08Text;
  private string column09Text;
  private string column10Text;
  private string column11Text;
  private string column12Text;
  private string column13Text;
  private string column14Text;
  private CellValue column00Value;
  private CellValue column01Value;
  private CellValue column02Value;
  private CellValue column03Value;
  private CellValue column04Value;
  private CellValue column05Value;
  private CellValue column06Value;
  private CellValue column07Value;
  private CellValue column08Value;
  private CellValue column09Value;
  private CellValue column10Value;
  private CellValue column11Value;
  private CellValue column12Value;
  private CellValue column13Value;
  private CellValue column14Value;
  private System.Windows.Media.Brush column00Background;
  private System.Windows.Media.Brush column01Background;
  private System.Windows.Media.Brush column02Background;
  private System.Windows.Media.Brush column03Background;
  private System.Windows.Media.Brush column04Background;
  private System.Windows.Media.Brush column05Background;
  private System.Windows.Media.Brush column06Background;
  private System.Windows.Media.Brush column07Background;
  private System.Windows.Media.Brush column08Background;
  private System.Windows.Media.Brush column09Background;
  private System.Windows.Media.Brush column10Background;
  private System.Windows.Media.Brush column11Background;
  private System.Windows.Media.Brush column12Background;
  private System.Windows.Media.Brush column13Background;
  private System.Windows.Media.Brush column14Background;
  public string Column00Text
  {
    get
    {
      return column00Text;
    }
    set
    {
      column00Text = value;
    }
  }
  public string Column01Text
  {
    get
    {
      return column01Text;
    }
    set
    {
      column01Text = value;
    }
  }
  public string Column02Text
  {
    get
    {
      return column02Text;
    }
    set
    {
      column02Text = value;
    }
  }
  public string Column03Text
  {
    get
    {
      return column03Text;
    }
    set
    {
      column03Text = value;
    }
  }
  public string Column04Text
  {
    get
    {
      return column04Text;
    }
    set
    {
      column04Text = value;
    }
  }
  public string Column05Text
  {
    get
    {
      return column05Text;
    }
    set
    {
      column05Text = value;
    }
  }
  public string Column06Text
  {
    get
    {
      return column06Text;
    }
    set
    {
      column06Text = value;
    }
  }
  public string Column07Text
  {
    get
    {
      return column07Text;
    }
    set
    {
      column07Text = value;
    }
  }
  public string Column08Text
  {
    get
    {
      return column08Text;
    }
    set
    {
      column08Text = value;
    }
  }
  public string Column09Text
  {
    get
    {
      return column09Text;
    }
    set
    {
      column09Text = value;
    }
  }
  public string Column10Text
  {
    get
    {
      return column10Text;
    }
    set
    {
      column10Text = value;
    }
  }
  public string Column11Text
  {
    get
    {
      return column11Text;
    }
    set
    {
      column11Text = value;
    }
  }
  public string Column12Text
  {
    get
    {
      return column12Text;
    }
    set
    {
      column12Text = value;
    }
  }
  public string Column13Text
  {
    get
    {
      return column13Text;
    }
    set
    {
      column13Text = value;
    }
  }
  public string Column14Text
  {
    get
    {
      return column14Text;
    }
    set
    {
      column14Text = value;
    }
  }
  public CellValue Column_00_Value
  {
    get
    {
      return column00Value;
    }
    set
    {
      column00Value = value;
    }
  }
  public CellValue Column_01_Value
  {
    get
    {
      return column01Value;
    }
    set
    {
      column01Value = value;
    }
  }
  public CellValue Column_02_Value
  {
    get
    {
      return column02Value;
    }
    set
    {
      column02Value = value;
    }
  }
  public CellValue Column_03_Value
  {
    get
    {
      return column03Value;
    }
    set
    {
      column03Value = value;
    }
  }
  public CellValue Column_04_Value
  {
    get
    {
      return column04Value;
    }
    set
    {
      column04Value = value;
    }
  }
  public CellValue Column_05_Value
  {
    get
    {
      return column05Value;
    }
    set
    {
      column05Value = value;
    }
  }
  public CellValue Column_06_Value
  {
    get
    {
      return column06Value;
    }
    set
    {
      column06Value = value;
    }
  }
  public CellValue Column_07_Value
  {
    get
    {
      return column07Value;
    }
    set
    {
      column07Value = value;
    }
  }
  public CellValue Column_08_Value
  {
    get
    {
      return column08Value;
    }
    set
    {
      column08Value = value;
    }
  }
  public CellValue Column_09_Value
  {
    get
    {
      return column09Value;
    }
    set
    {
      column09Value = value;
    }
  }
  public CellValue Column_10_Value
  {
    get
    {
      return column10Value;
    }
    set
    {
      column10Value = value;
    }
  }
  public CellValue Column_11_Value
  {
    get
    {
      return column11Value;
    }
    set
    {
      column11Value = value;
    }
  }
  public CellValue Column_12_Value
  {
    get
    {
      return column12Value;
    }
    set
    {
      column12Value = value;
    }
  }
  public CellValue Column_13_Value
  {
    get
    {
      return column13Value;
    }
    set
    {
      column13Value = value;
    }
  }
  public CellValue Column_14_Value
  {
    get
    {
      return column14Value;
    }
    set
    {
      column14Value = value;
    }
  }
  public System.Windows.Media.Brush Column_00_Background
  {
    get
    {
      return column00Background;
    }
    set
    {
      column00Background = value;
    }
  }
  public System.Windows.Media.Brush Column_01_Background
  {
    get
    {
      return column01Background;
    }
    set
    {
      column01Background = value;
    }
  }
  public System.Windows.Media.Brush Column_02_Background
  {
    get
    {
      return column02Background;
    }
    set
    {
      column02Background = value;
    }
  }
  public System.Windows.Media.Brush Column_03_Background
  {
    get
    {
      return column03Background;
    }
    set
    {
      column03Background = value;
    }
  }
  public System.Windows.Media.Brush Column_04_Background
  {
    get
    {
      return column04Background;
    }
    set
    {
      column04Background = value;
    }
  }
  public System.Windows.Media.Brush Column_05_Background
  {
    get
    {
      return column05Background;
    }
    set
    {
      column05Background = value;
    }
  }
  public System.Windows.Media.Brush Column_06_Background
  {
    get
    {
      return column06Background;
    }
    set
    {
      column06Background = value;
    }
  }
  public System.Windows.Media.Brush Column_07_Background
  {
    get
    {
      return column07Background;
    }
    set
    {
      column07Background = value;
    }
  }
  public System.Windows.Media.Brush Column_08_Background
  {
    get
    {
      return column08Background;
    }
    set
    {
      column08Background = value;
    }
  }
  public System.Windows.Media.Brush Column_09_Background
  {
    get
    {
      return column09Background;
    }
    set
    {
      column09Background = value;
    }
  }
  public System.Windows.Media.Brush Column_10_Background
  {
    get
    {
      return column10Background;
    }
    set
    {
      column10Background = value;
    }
  }
  public System.Windows.Media.Brush Column_11_Background
  {
    get
    {
      return column11Background;
    }
    set
    {
      column11Background = value;
    }
  }
  public System.Windows.Media.Brush Column_12_Background
  {
    get
    {
      return column12Background;
    }
    set
    {
      column12Background = value;
    }
  }
  public System.Windows.Media.Brush Column_13_Background
  {
    get
    {
      return column13Background;
    }
    set
    {
      column13Background = value;
    }
  }
  public System.Windows.Media.Brush Column_14_Background
  {
    get
    {
      return column14Background;
    }
    set
    {
      column14Background = value;
    }
  }
  protected override bool TryGetValue(int index, out CellValue value)
  {
    bool found;
    found = true;
    switch (index)
    {
      default:
        value = null;
        found = false;
        break;
      case 0:
        value = Column_00_Value;
        break;
      case 1:
        value = Column_01_Value;
        break;
      case 2:
        value = Column_02_Value;
        break;
      case 3:
        value = Column_03_Value;
        break;
      case 4:
        value = Column_04_Value;
        break;
      case 5:
        value = Column_05_Value;
        break;
      case 6:
        value = Column_06_Value;
        break;
      case 7:
        value = Column_07_Value;
        break;
      case 8:
        value = Column_08_Value;
        break;
      case 9:
        value = Column_09_Value;
        break;
      case 10:
        value = Column_10_Value;
        break;
      case 11:
        value = Column_11_Value;
        break;
      case 12:
        value = Column_12_Value;
        break;
      case 13:
        value = Column_13_Value;
        break;
      case 14:
        value = Column_14_Value;
        break;
    }
    return found;
  }
  protected override bool TrySetValue(int index, CellValue value)
  {
    bool found;
    found = true;
    switch (index)
    {
      default:
        found = false;
        break;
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
      case 5:
        Column_05_Value = value;
        break;
      case 6:
        Column_06_Value = value;
        break;
      case 7:
        Column_07_Value = value;
        break;
      case 8:
        Column_08_Value = value;
        break;
      case 9:
        Column_09_Value = value;
        break;
      case 10:
        Column_10_Value = value;
        break;
      case 11:
        Column_11_Value = value;
        break;
      case 12:
        Column_12_Value = value;
        break;
      case 13:
        Column_13_Value = value;
        break;
      case 14:
        Column_14_Value = value;
        break;
    }
    return found;
  }
  protected override bool TryGetText(int index, out string text)
  {
    bool found;
    found = true;
    switch (index)
    {
      default:
        text = null;
        found = false;
        break;
      case 0:
        text = Column00Text;
        break;
      case 1:
        text = Column01Text;
        break;
      case 2:
        text = Column02Text;
        break;
      case 3:
        text = Column03Text;
        break;
      case 4:
        text = Column04Text;
        break;
      case 5:
        text = Column05Text;
        break;
      case 6:
        text = Column06Text;
        break;
      case 7:
        text = Column07Text;
        break;
      case 8:
        text = Column08Text;
        break;
      case 9:
        text = Column09Text;
        break;
      case 10:
        text = Column10Text;
        break;
      case 11:
        text = Column11Text;
        break;
      case 12:
        text = Column12Text;
        break;
      case 13:
        text = Column13Text;
        break;
      case 14:
        text = Column14Text;
        break;
    }
    return found;
  }
  protected override bool TrySetText(int index, string text)
  {
    bool found;
    found = true;
    switch (index)
    {
      default:
        found = false;
        break;
      case 0:
        Column00Text = text;
        break;
      case 1:
        Column01Text = text;
        break;
      case 2:
        Column02Text = text;
        break;
      case 3:
        Column03Text = text;
        break;
      case 4:
        Column04Text = text;
        break;
      case 5:
        Column05Text = text;
        break;
      case 6:
        Column06Text = text;
        break;
      case 7:
        Column07Text = text;
        break;
      case 8:
        Column08Text = text;
        break;
      case 9:
        Column09Text = text;
        break;
      case 10:
        Column10Text = text;
        break;
      case 11:
        Column11Text = text;
        break;
      case 12:
        Column12Text = text;
        break;
      case 13:
        Column13Text = text;
        break;
      case 14:
        Column14Text = text;
        break;
    }
    return found;
  }
  protected override bool TryGetBackground(int index, out System.Windows.Media.Brush background)
  {
    bool found;
    found = true;
    switch (index)
    {
      default:
        found = false;
        background = null;
        break;
      case 0:
        background = Column_00_Background;
        break;
      case 1:
        background = Column_01_Background;
        break;
      case 2:
        background = Column_02_Background;
        break;
      case 3:
        background = Column_03_Background;
        break;
      case 4:
        background = Column_04_Background;
        break;
      case 5:
        background = Column_05_Background;
        break;
      case 6:
        background = Column_06_Background;
        break;
      case 7:
        background = Column_07_Background;
        break;
      case 8:
        background = Column_08_Background;
        break;
      case 9:
        background = Column_09_Background;
        break;
      case 10:
        background = Column_10_Background;
        break;
      case 11:
        background = Column_11_Background;
        break;
      case 12:
        background = Column_12_Background;
        break;
      case 13:
        background = Column_13_Background;
        break;
      case 14:
        background = Column_14_Background;
        break;
    }
    return found;
  }
  protected override bool TrySetBackground(int index, System.Windows.Media.Brush background)
  {
    bool found;
    found = true;
    switch (index)
    {
      default:
        found = false;
        break;
      case 0:
        Column_00_Background = background;
        break;
      case 1:
        Column_01_Background = background;
        break;
      case 2:
        Column_02_Background = background;
        break;
      case 3:
        Column_03_Background = background;
        break;
      case 4:
        Column_04_Background = background;
        break;
      case 5:
        Column_05_Background = background;
        break;
      case 6:
        Column_06_Background = background;
        break;
      case 7:
        Column_07_Background = background;
        break;
      case 8:
        Column_08_Background = background;
        break;
      case 9:
        Column_09_Background = background;
        break;
      case 10:
        Column_10_Background = background;
        break;
      case 11:
        Column_11_Background = background;
        break;
      case 12:
        Column_12_Background = background;
        break;
      case 13:
        Column_13_Background = background;
        break;
      case 14:
        Column_14_Background = background;
        break;
    }
    return found;
  }
}
 }
