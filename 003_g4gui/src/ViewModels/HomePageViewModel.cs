/*
 * Backs the home page: the item under the mouse, identified by a key from "0" to "4", selects the
 * status text from a static lookup, and the button command opens the web page for that same item.
 * Choosing the registration item also records and saves that the user has registered before its
 * page opens.
 */
using g4gui.Properties;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Diagnostics;

namespace g4gui.ViewModels
{
  public class HomePageViewModel : BindableBase
  {
    public MainWindowViewModel _mainWindowViewModel = null;

    public RelayCommand _ButtonCmd;

    private object _MouseOverItem;

    private string _StatusText;

    public MainWindowViewModel mainWindowViewModel
    {
      get { return _mainWindowViewModel; }
      set
      {
        _mainWindowViewModel = value;
      }
    }

    public RelayCommand ButtonCmd { get { return _ButtonCmd; } }
    /// <summary>
    /// Raises the change notification first, then looks up StatusText by the value's string form,
    /// so the value must be non-null and its ToString must be one of the lookup keys, or the
    /// indexer throws.
    /// </summary>
    public object MouseOverItem
    {
      get { return _MouseOverItem; }
      set
      {
        _MouseOverItem = value;
        RaisePropertyChanged();
        StatusText = statusTextLookup[MouseOverItem.ToString()];
      }
    }

    public string StatusText
    {
      get { return _StatusText; }
      set
      {
        _StatusText = value;
        RaisePropertyChanged();
      }
    }
    public static Dictionary<string, string> statusTextLookup = new Dictionary<string, string>
    {
      {"0", ""},
      {"1", Resources.DisplayStrings.GettingStartedText},
      {"2", Resources.DisplayStrings.RegisterText},
      {"3", Resources.DisplayStrings.HelpText},
      {"4", Resources.DisplayStrings.UserSurveyText}
    };


    public HomePageViewModel(MainWindowViewModel viewModel)
    {
      mainWindowViewModel = viewModel;

      _ButtonCmd = new RelayCommand(OpenPage);
    }

    /// <summary>
    /// The command parameter is not used; only MouseOverItem picks the page, and "0" or any value
    /// outside "1" to "4" matches no case and does nothing. Each page is opened through the shell,
    /// so the system's default handler for the link opens it.
    /// </summary>
    private void OpenPage(object obj)
    {
      switch (MouseOverItem)
      {
        case "1": Process.Start(new ProcessStartInfo("https://www.vendor.example/pages/getting-started-with-your-pen-grip-mouse") { UseShellExecute = true }); break;
        case "2":
          // The flag is saved before the launch, so it stays set even if opening the page throws.
          Settings.Default.hasRegistered = true;
          Settings.Default.Save();
          Process.Start(new ProcessStartInfo("https://www.vendor.example/pages/product-registration") { UseShellExecute = true });
          break;
        case "3": Process.Start(new ProcessStartInfo("https://support.vendor.example/portal") { UseShellExecute = true }); break;
        case "4": Process.Start(new ProcessStartInfo("https://www.vendor.example/pen-grip-survey-p3") { UseShellExecute = true }); break;
      }
    }
    private void Action2(object obj)
    {
    }
    private void Action3(object obj)
    {
    }

  }
}
