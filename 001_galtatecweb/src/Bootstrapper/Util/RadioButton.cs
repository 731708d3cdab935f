using System.Windows.Controls.Primitives;

namespace UISetup.Bootstrapper.Util
{
  /// <summary>
  /// A RadioButton whose two-way IsChecked binding holds: a click sets IsChecked through
  /// SetCurrentValue, which keeps the binding, instead of replacing it with a local value.
  /// </summary>
  public class RadioButton : System.Windows.Controls.RadioButton {
    protected override void OnToggle() {
      SetCurrentValue(ToggleButton.IsCheckedProperty, true);
    }
  }
}
