namespace  App.Grid  
 {
internal sealed class TwoColumnRow : GridRowBase
{
  private string column00Text;
  private string column01Text;
  private CellValue column00Value;
  private CellValue column01Value;
  private System.Windows.Media.Brush column00Background;
  private System.Windows.Media.Brush column01Background;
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
    }
    return found;
  }
}
 }
