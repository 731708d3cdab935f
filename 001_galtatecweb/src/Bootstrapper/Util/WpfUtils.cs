/*
 * Builds WPF content and message dialogs. The license text beside the executing assembly is split
 * around URLs: plain text is added as runs, and each URL becomes a link that opens through the
 * shell. Each message helper attaches to the main window when there is one and otherwise shows an
 * unowned box with the same title.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;

namespace UISetup.Bootstrapper.Util
{
  public class WpfUtils {
    public static void InitializeAgreementBlock(TextBlock textBlock) {
      // urls begin with an odd number index
      var tokens = Regex.Split(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LicenseAgreement.txt")), @"(https?:\/\/[a-z\d\.-]+\.[a-z]{2,6}(?:/[a-z\d-]+)*)");
      for (int i=0; i<tokens.Length; ++i) {
        var token = tokens[i];
        if (i%2==0) {
          textBlock.Inlines.Add(token);
        } else {
          var hyperlink = new Hyperlink {NavigateUri = new Uri(token)};
          hyperlink.Inlines.Add(token);
          hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
          // Keeps links out of the Tab order.
          KeyboardNavigation.SetIsTabStop(hyperlink, false);
          textBlock.Inlines.Add(hyperlink);
        }
      }
    }

    public static void ShowError(string error) {
      var app = Application.Current;
      // Owning the box by the main window keeps it tied to the installer window. When there is no
      // such window, the box is shown unowned.
      if (app!=null && app.MainWindow!=null) {
        MessageBox.Show(app.MainWindow, error, Properties.SpecificResources.appTitle, MessageBoxButton.OK, MessageBoxImage.Error);
      } else {
        MessageBox.Show(error, Properties.SpecificResources.appTitle, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    
    public static void ShowInfo(string info) {
      var app = Application.Current;
      if (app!=null && app.MainWindow!=null) {
        MessageBox.Show(app.MainWindow, info, Properties.SpecificResources.appTitle, MessageBoxButton.OK, MessageBoxImage.Information);
      } else {
        MessageBox.Show(info, Properties.SpecificResources.appTitle, MessageBoxButton.OK, MessageBoxImage.Information);
      }
    }
    
    
    public static MessageBoxResult ShowQuestion(string question){
      var app = Application.Current;
      if (app!=null && app.MainWindow!=null) {
        return MessageBox.Show(app.MainWindow, question, Properties.SpecificResources.appTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
      } else {
        return MessageBox.Show(question, Properties.SpecificResources.appTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
      }
    }

    static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
      Process.Start(e.Uri.ToString());
      // Marks the event handled so the navigation is not processed further.
      e.Handled = true;
    }
  }
}
