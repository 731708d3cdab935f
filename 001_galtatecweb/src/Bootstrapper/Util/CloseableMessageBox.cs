/*
 * Builds a WPF dialog in code that acts like MessageBox.Show but can be shut from outside. Show
 * adds buttons for the MessageBoxButton value, an optional system icon and wrapping text, then
 * blocks in ShowDialog until a button or Close ends it. The window field links the two methods and
 * is set only while Show runs.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace UISetup.Bootstrapper.Util
{
  /// <summary>
  /// A modal message box over the owner window that the program can close, as when the apply completes.
  /// </summary>
  public class CloseableMessageBox {
    private readonly Window owner;
    /// <summary>
    /// Null outside Show, so a Close with no dialog open does nothing.
    /// </summary>
    private Window window;

    public CloseableMessageBox(Window owner) {
      this.owner = owner;
    }

    public MessageBoxResult Show(string text, string caption, MessageBoxButton buttons, MessageBoxImage image) {
      // Stays None when the window is closed other than by a button, such as through Close or the
      // title bar.
      var result = MessageBoxResult.None;
      var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
      foreach (var choice in Choices(buttons)) {
        var button = new Button { Content = choice.ToString(), MinWidth = 75, Margin = new Thickness(5) };
        button.Click += (sender, e) => { result = choice; window.Close(); };
        buttonPanel.Children.Add(button);
      }

      var content = new DockPanel { Margin = new Thickness(10) };
      // Docked first so it holds the bottom edge; the text, added last, fills what the icon
      // leaves.
      DockPanel.SetDock(buttonPanel, Dock.Bottom);
      content.Children.Add(buttonPanel);
      var icon = Icon(image);
      if (icon != null) {
        var picture = new System.Windows.Controls.Image { Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()), Width = 32, Margin = new Thickness(0, 0, 10, 0) };
        DockPanel.SetDock(picture, Dock.Left);
        content.Children.Add(picture);
      }
      content.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, VerticalAlignment = VerticalAlignment.Center });

      window = new Window {
        Owner = owner, Title = caption, Content = content, SizeToContent = SizeToContent.WidthAndHeight,
        ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner, ShowInTaskbar = false
      };
      window.ShowDialog();
      window = null;
      return result;
    }

    public void Close() {
      if (window != null) {
        window.Close();
      }
    }

    /// <summary>
    /// OK and any value not listed give a single OK button.
    /// </summary>
    private static MessageBoxResult[] Choices(MessageBoxButton buttons) {
      switch (buttons) {
        case MessageBoxButton.OKCancel: return new[] { MessageBoxResult.OK, MessageBoxResult.Cancel };
        case MessageBoxButton.YesNo: return new[] { MessageBoxResult.Yes, MessageBoxResult.No };
        case MessageBoxButton.YesNoCancel: return new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel };
        default: return new[] { MessageBoxResult.OK };
      }
    }

    /// <summary>
    /// Hand, Stop, Exclamation and Asterisk are aliases of these values, so they map too; None
    /// gives null and no picture.
    /// </summary>
    private static Icon Icon(MessageBoxImage image) {
      switch (image) {
        case MessageBoxImage.Error: return SystemIcons.Error;
        case MessageBoxImage.Warning: return SystemIcons.Warning;
        case MessageBoxImage.Question: return SystemIcons.Question;
        case MessageBoxImage.Information: return SystemIcons.Information;
        default: return null;
      }
    }
  }
}
