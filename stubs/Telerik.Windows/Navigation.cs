// Stand-in for Telerik's drop-down button, menu and colour picker controls: plain WPF controls with the members the XAML uses, deriving from the WPF classes the real ones do.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>An items control whose containers are <see cref="RadMenuItem"/>s, standing in a stack panel of its orientation.</summary>
    public class RadMenu : System.Windows.Controls.ItemsControl
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(RadMenu), new FrameworkPropertyMetadata(Orientation.Horizontal));

        static RadMenu()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetBinding(StackPanel.OrientationProperty, new Binding(nameof(Orientation)) { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadMenu), 1) });
            var template = new ItemsPanelTemplate(panel);
            template.Seal();
            ItemsPanelProperty.OverrideMetadata(typeof(RadMenu), new FrameworkPropertyMetadata(template));
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadMenuItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadMenuItem;
    }

    /// <summary>
    /// A swatch of the selected colour; a click on it opens a palette below it, and the colour clicked there becomes the
    /// selected colour (through a two-way binding, the bound source's) and closes the palette, as does a click elsewhere.
    /// </summary>
    public class RadColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(RadColorPicker), new FrameworkPropertyMetadata(Colors.Black));

        private static readonly ControlTemplate PickerTemplate = ControlTemplates.Parse(@"TargetType='telerik:RadColorPicker'>
  <Grid>
    <ToggleButton x:Name='Swatch' HorizontalAlignment='Left' Padding='2' IsChecked='{Binding IsOpen, ElementName=Palette}'>
      <Border Width='32' Height='14' BorderBrush='Gray' BorderThickness='1'>
        <Border.Background><SolidColorBrush Color='{Binding SelectedColor, RelativeSource={RelativeSource TemplatedParent}}' /></Border.Background>
      </Border>
    </ToggleButton>
    <Popup x:Name='Palette' StaysOpen='False'>
      <ItemsControl Background='White' BorderBrush='Gray' BorderThickness='1' Padding='2'>
        <ItemsControl.ItemsPanel><ItemsPanelTemplate><UniformGrid Columns='8' /></ItemsPanelTemplate></ItemsControl.ItemsPanel>
        <ItemsControl.ItemTemplate>
          <DataTemplate>
            <Button Padding='1'><Border Width='16' Height='16'><Border.Background><SolidColorBrush Color='{Binding}' /></Border.Background></Border></Button>
          </DataTemplate>
        </ItemsControl.ItemTemplate>
        <Color>Black</Color><Color>DimGray</Color><Color>Gray</Color><Color>Silver</Color><Color>White</Color><Color>Brown</Color><Color>Red</Color><Color>Orange</Color>
        <Color>Yellow</Color><Color>Lime</Color><Color>Green</Color><Color>Cyan</Color><Color>Blue</Color><Color>Navy</Color><Color>Magenta</Color><Color>Purple</Color>
      </ItemsControl>
    </Popup>
  </Grid>
  <ControlTemplate.Triggers>
    <Trigger SourceName='Palette' Property='IsOpen' Value='True'><Setter TargetName='Swatch' Property='IsHitTestVisible' Value='False' /></Trigger>
  </ControlTemplate.Triggers>");

        public RadColorPicker()
        {
            Template = PickerTemplate;
            // A palette button's click bubbles out of the pop-up to the picker; the swatch's own click (a toggle button) does not match.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnPaletteClick));
        }

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        private void OnPaletteClick(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is Button button && button.DataContext is Color color)
            {
                SetCurrentValue(SelectedColorProperty, color);
                ((Popup)GetTemplateChild("Palette")).IsOpen = false;
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// A button whose click opens a pop-up below it showing <see cref="DropDownContent"/> with the button's data context
    /// (raising DropDownOpened); a click outside the pop-up closes it, written back to <see cref="IsOpen"/>, and setting IsOpen
    /// false closes it too.
    /// </summary>
    public class RadDropDownButton : RadButton
    {
        public static readonly RoutedEvent DropDownOpenedEvent =
            EventManager.RegisterRoutedEvent(nameof(DropDownOpened), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadDropDownButton));

        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(RadDropDownButton));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(RadDropDownButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly Popup popup;

        public RadDropDownButton()
        {
            // The content control makes the drop-down content a logical child of the pop-up, so the content inherits the
            // pop-up's data context (the button's) as soon as it is set, before the pop-up first opens.
            var content = new ContentControl();
            content.SetBinding(ContentProperty, new Binding(nameof(DropDownContent)) { Source = this });
            popup = new Popup { Child = content, PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            popup.SetBinding(DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
            popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(IsOpen)) { Source = this, Mode = BindingMode.TwoWay });
            popup.Opened += (sender, e) => RaiseEvent(new RoutedEventArgs(DropDownOpenedEvent, this));

            // While open, the button takes no click: the press outside the pop-up that closes it would reopen it on release.
            popup.Opened += (sender, e) => IsHitTestVisible = false;
            popup.Closed += (sender, e) => IsHitTestVisible = true;
        }

        public event RoutedEventHandler DropDownOpened
        {
            add => AddHandler(DropDownOpenedEvent, value);
            remove => RemoveHandler(DropDownOpenedEvent, value);
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            SetCurrentValue(IsOpenProperty, !IsOpen);
        }
    }

    /// <summary>
    /// As the real item, a headered items control with a command (not a WPF menu item): it shows a check mark when
    /// checked and its header, or a separator line; a click toggles a checkable item, then runs the command with its parameter.
    /// </summary>
    public class RadMenuItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsSeparatorProperty =
            DependencyProperty.Register(nameof(IsSeparator), typeof(bool), typeof(RadMenuItem));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(RadMenuItem));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(RadMenuItem));

        public static readonly DependencyProperty IsCheckableProperty =
            DependencyProperty.Register(nameof(IsCheckable), typeof(bool), typeof(RadMenuItem));

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(RadMenuItem));

        private static readonly ControlTemplate MenuItemTemplate = ControlTemplates.Parse(@"TargetType='telerik:RadMenuItem'>
  <Border Background='Transparent' Padding='{TemplateBinding Padding}'>
    <Grid>
      <Grid.ColumnDefinitions><ColumnDefinition Width='16' /><ColumnDefinition /></Grid.ColumnDefinitions>
      <Path x:Name='Check' Data='M 1,5 L 4,8 L 10,1' Stroke='{TemplateBinding Foreground}' StrokeThickness='1.5' VerticalAlignment='Center' Visibility='Hidden' />
      <ContentPresenter x:Name='Header' Grid.Column='1' ContentSource='Header' />
      <Separator x:Name='Separator' Grid.ColumnSpan='2' Visibility='Collapsed' />
    </Grid>
  </Border>
  <ControlTemplate.Triggers>
    <Trigger Property='IsChecked' Value='True'><Setter TargetName='Check' Property='Visibility' Value='Visible' /></Trigger>
    <Trigger Property='IsSeparator' Value='True'>
      <Setter TargetName='Separator' Property='Visibility' Value='Visible' />
      <Setter TargetName='Header' Property='Visibility' Value='Collapsed' />
    </Trigger>
  </ControlTemplate.Triggers>");

        public RadMenuItem() => Template = MenuItemTemplate;

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsCheckable
        {
            get => (bool)GetValue(IsCheckableProperty);
            set => SetValue(IsCheckableProperty, value);
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public bool IsSeparator
        {
            get => (bool)GetValue(IsSeparatorProperty);
            set => SetValue(IsSeparatorProperty, value);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsSeparator) return;
            e.Handled = true;
            if (IsCheckable) SetCurrentValue(IsCheckedProperty, !IsChecked);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }
}
