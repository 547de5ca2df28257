/*
 * Lets the user edit a radial wheel and a list of custom macro functions. Every item on the
 * configuration wheel gets a context menu built from the content library, offering to add content
 * at its position, replace it, or remove it. Each edit writes the wheel back to the configuration,
 * rebuilds all context menus, and rebuilds the live wheel from the configuration wheel's items.
 * Custom functions live in CustomFunctionsViewModel and are copied as macro entries into the macro
 * library, which is saved after each add, rename or removal. Renaming or removing a function also
 * renames or removes it on the wheel.
 */
using g4gui.MacroLibrary;
using Prism.Mvvm;
using Radial_gui;
using RadialMenu.Defaults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace g4gui.ViewModels
{
  public class WheelSettingsViewModel : BindableBase
  {
    /// <summary>
    /// Pairs a header with an optional click handler. A null handler means no Click subscription,
    /// as with the add and replace headers, which get submenus instead.
    /// </summary>
    public class ContextMenuItem
    {
      public object Header;
      public RoutedEventHandler onClick;

      public ContextMenuItem(string label, RoutedEventHandler onClick)
      {
        this.Header = label;
        this.onClick = onClick;
      }
    }

    public List<ContextMenuItem> contextMenuCollection; // Simple container to store both header string and onClick function in one object
    /// <summary>
    /// Tag placed on each content entry in a submenu, so the click handlers know the chosen
    /// content, the wheel item the menu belongs to (null for the centre button) and the index to
    /// insert at.
    /// </summary>
    public class ContextMenuAddItem
    {
      public MenuContent selectedContent; // Selected menu content
      public RadialPopup.RadialItem radialButton; // Selected radial button
      public int index; // Index in the wheel
    }

    public RadialMenuManager configRadial { get; set; } // Media/App Launch
    public RadialMenuManager liveRadial { get; set; } // Clicky Buttons

    private RelayCommand openConfigBox;

    public RadialPopup LiveRadialPopup
    {
      get { return liveRadial.GetRadialPopup(); }
    }

    public RadialPopup ConfigRadialPopup
    {
      get { return configRadial.GetRadialPopup(); }
    }

    public RadialMenu.Controls.WheelMenu RadialMenu
    {
      get { return configRadial.GetRadialPopup().GetWheelMenu(); }
    }

    private CustomWheelFunctionViewModel _customFunctionsViewModel;
    public CustomWheelFunctionViewModel CustomFunctionsViewModel
    {
      get { return _customFunctionsViewModel; }

      set
      {
        _customFunctionsViewModel = value;
      }
    }
    public RelayCommand AddNewCustomCommand { get; set; }
    public RelayCommand RemoveCustomCommand { get; set; }
    public RelayCommand UpdateCustomCommand { get; set; }
    public RelayCommand RecordCustomCommand { get; set; }
    public RelayCommand BrowseCommand { get; set; }

    public void AssignRemoveCommandToCustomEntries()
    {
      foreach (var entry in CustomFunctionsViewModel.CustomEntries)
      {
        entry.RemoveCmd = RemoveCustomCommand;
      }
    }

    /// <summary>
    /// Appends a view model for every custom entry in the macro library without clearing the list
    /// first, so each call adds the library's entries again.
    /// </summary>
    public void UpdateCustomEntries()
    {
      var entries = configRadial.macroLibCfg.GetCustomEntries();

      foreach (var entry in entries)
      {
        var newEntry = new CustomWheelEntryViewModel(entry);
        newEntry.RemoveCmd = RemoveCustomCommand;
        CustomFunctionsViewModel.CustomEntries.Add(newEntry);
      }
    }

    /// <summary>
    /// Rebuilds the whole macro array from the custom list, in list order, and saves it, so the
    /// library ends up holding exactly what the list holds.
    /// </summary>
    public void UpdateConfigFromCustomEntries()
    {
      CustomWheelEntryViewModel[] entries = CustomFunctionsViewModel.CustomEntries.ToArray();
      List<MacroEntry> macroEntries = new List<MacroEntry>();
      foreach (var entry in entries)
      {
        macroEntries.Add(new MacroEntry(entry.Name, entry.ScriptPath, entry.Icon, entry.Category));
      }
      configRadial.macroLibCfg.database.Library.Macro = macroEntries.ToArray();
      configRadial.macroLibCfg.Save(null);
    }

    /// <summary>
    /// The list is filled from the library before index 0 is selected, and unsaved-change tracking
    /// is cleared last so the initial load does not count as an edit.
    /// </summary>
    public WheelSettingsViewModel()
    {
      configRadial = new RadialMenuManager(null);
      openConfigBox = new RelayCommand(OpenConfigBox);

      CustomFunctionsViewModel = new CustomWheelFunctionViewModel();

      AddNewCustomCommand = new RelayCommand(AddNewCustomEntry);
      RemoveCustomCommand = new RelayCommand(RemoveCustomEntry);
      UpdateCustomCommand = new RelayCommand(UpdateCustomEntry);
      RecordCustomCommand = new RelayCommand(RecordCustomEntry);

      BrowseCommand = new RelayCommand(BrowseApplicationPath);

      UpdateCustomEntries();
      AssignRemoveCommandToCustomEntries();

      CustomFunctionsViewModel.SelectedIndex = 0;
      CustomFunctionsViewModel.ClearUnsavedChanges();
    }

    /// <summary>
    /// Each configuration wheel item is matched to library content by DisplayText, and the matches
    /// are added to the live popup in wheel order.
    /// </summary>
    public void UpdateLiveMenu()
    {
      // The live wheel is built again from a new library, so the macros of the earlier ones go.
      configRadial.ClearAllMacros();
      configRadial.UpdateContentLibrary();
      LiveRadialPopup.ClearAllMenuItems();

      foreach (RadialPopup.RadialItem item in ConfigRadialPopup.RadialItems)
      {
        MenuContent contentRef = null;
        try
        {
          // First throws when no library entry has this DisplayText; that case is caught below and
          // the item is left out of the live wheel. With duplicate names, the first library entry
          // wins.
          contentRef = configRadial.contentLibrary.First(x => x.DisplayText == item.content.DisplayText);
        }
        catch (Exception)
        {
          //Do nothing. If there is no predefined menu content for this item, it is skipped.
        }
        if (contentRef != null)
          LiveRadialPopup.AddMenuContent(contentRef);
      }
    }

    /// <summary>
    /// The centre button gets only the add entry, and its submenu tags carry a null radial button
    /// and index 0, so content chosen there is inserted at index 0.
    /// </summary>
    public ContextMenu CreateCentreButtonContextMenu()
    {
      ContextMenu contextMenu = new ContextMenu();

      contextMenuCollection = new List<ContextMenuItem>()
      {
        new ContextMenuItem(Resources.DisplayStrings.RadialCfgAddItemLabel, null)
      };

      foreach (var item in contextMenuCollection)
      {
        MenuItem newItem = new MenuItem();
        newItem.Header = item.Header;

        contextMenu.Items.Add(newItem);
      }

      MenuItem menuItem = contextMenu.Items.GetItemAt(0) as MenuItem; // First layer
      PopulateMenuItem(menuItem, null, MenuItemAdd_Click);

      return contextMenu;
    }

    /// <summary>
    /// All three headers are tagged with the radial item. Only remove gets a direct handler; add
    /// and replace get submenus whose entries carry a ContextMenuAddItem tag.
    /// </summary>
    public ContextMenu CreateContextMenuItems(RadialPopup.RadialItem radialItem)
    {
      // Create the menu item and set the data context
      ContextMenu contextMenu = new ContextMenu();

      contextMenuCollection = new List<ContextMenuItem>()
      {
        new ContextMenuItem(Resources.DisplayStrings.RadialCfgAddItemLabel, null),
        new ContextMenuItem(Resources.DisplayStrings.RadialCfgReplaceItemLabel, null),
        new ContextMenuItem(Resources.DisplayStrings.RadialCfgRemoveItemLabel, RadialItemRemove_Click)
      };

      foreach (var item in contextMenuCollection)
      {
        MenuItem newItem = new MenuItem();
        newItem.Header = item.Header;

        contextMenu.Items.Add(newItem);
        if (item.onClick != null)
          newItem.Click += item.onClick;
        newItem.Tag = radialItem;
      }

      // Indices 0 and 1 follow the order of contextMenuCollection above: add, then replace.
      MenuItem menuItem = contextMenu.Items.GetItemAt(0) as MenuItem; // First layer
      PopulateMenuItem(menuItem, radialItem, MenuItemAdd_Click);
      menuItem = contextMenu.Items.GetItemAt(1) as MenuItem; // Second layer
      PopulateMenuItem(menuItem, radialItem, MenuItemReplace_Click);

      contextMenu.Tag = radialItem;
      return contextMenu;
    }

    /// <summary>
    /// Content in the system category goes directly under menu in library order. Other content is
    /// grouped under one header per category, created the first time that category appears, and the
    /// headers are appended after all system entries. Example: Copy (system), Calc (Apps), Notes
    /// (Apps) gives Copy, then an Apps header holding Calc and Notes.
    /// </summary>
    private void PopulateMenuItem(MenuItem menu, RadialPopup.RadialItem radialItem, RoutedEventHandler clickCommand)
    {
      // List of categories
      List<MenuItem> newItems = new List<MenuItem>();

      // Populate content menu with our radial buttons
      foreach (var item in configRadial.contentLibrary)
      {
        MenuItem newItem = new MenuItem();

        ContextMenuAddItem menuItemTag = new ContextMenuAddItem();
        menuItemTag.radialButton = radialItem;
        menuItemTag.selectedContent = item;
        if (radialItem != null)
          menuItemTag.index = radialItem.index;
        else menuItemTag.index = 0;

        newItem.Header = item.DisplayText;
        newItem.Click += clickCommand;

        newItem.Tag = menuItemTag;

        if (item.Category == Resources.DisplayStrings.SystemLabel)
        {
          menu.Items.Add(newItem);
        }
        else
        {
          int exists = newItems.FindAll(x => (string)x.Header == item.Category).Count();
          if (exists == 0)
          {
            MenuItem headerItem = new MenuItem();
            headerItem.Header = item.Category;
            newItems.Add(headerItem);
          }

          MenuItem category = newItems.Find(x => (string)x.Header == item.Category);
          category.Items.Add(newItem);
        }
      }

      // Append category lists to our context menu
      foreach (var categoryItem in newItems)
      {
        menu.Items.Add(categoryItem);
      }
    }

    /// <summary>
    /// Set as the command of every configuration wheel item, with that item as the parameter, so
    /// clicking an item opens its context menu instead of running its action.
    /// </summary>
    private void OpenConfigBox(object obj)
    {
      RadialPopup.RadialItem radialButton = obj as RadialPopup.RadialItem;

      // Click to open selection on TextBox button
      radialButton.contextMenu.IsOpen = true;
    }

    /// <summary>
    /// Refreshes the library first so the menus list current content. Then, for each item, it
    /// stores the item's current position as its index and builds a fresh menu. Any change to the
    /// wheel or the library calls it again, because stored indexes and menus describe the wheel as
    /// it was when they were built.
    /// </summary>
    public void OverrideActionsToShowContextMenu()
    {
      // Load all the standard menu items
      configRadial.UpdateContentLibrary();

      // Force the radial menu to open context menu
      foreach (var radialItem in ConfigRadialPopup.RadialItems)
      {
        ConfigRadialPopup.SetCommand(radialItem.content, openConfigBox);
        radialItem.index = ConfigRadialPopup.RadialItems.IndexOf(radialItem);
        ContextMenu contextMenu = CreateContextMenuItems(radialItem);
        radialItem.contextMenu = contextMenu;
      }

      ConfigRadialPopup.SetCentreContextMenu(CreateCentreButtonContextMenu());
    }

    /// <summary>
    /// The menu item's Tag is the radial item set in CreateContextMenuItems. Removing it writes the
    /// configuration, then the menus and the live wheel are rebuilt.
    /// </summary>
    public void RadialItemRemove_Click(object sender, RoutedEventArgs e)
    {
      MenuItem menuItem = sender as MenuItem;
      RemoveRadialItem((RadialPopup.RadialItem)menuItem.Tag);

      OverrideActionsToShowContextMenu();
      UpdateLiveMenu();
    }

    public void MenuItemAdd_Click(object sender, RoutedEventArgs e)
    {
      MenuItem menuItem = sender as MenuItem;
      ContextMenuAddItem menuItemTag = menuItem.Tag as ContextMenuAddItem;

      // The index is the clicked item's position stored when the menus were last built, or 0 from
      // the centre button.
      ConfigRadialPopup.InsertMenuContent(menuItemTag.selectedContent, menuItemTag.index);

      UpdateRadialConfigFile(ConfigRadialPopup);
      OverrideActionsToShowContextMenu();
      UpdateLiveMenu();
    }

    public void MenuItemReplace_Click(object sender, RoutedEventArgs e)
    {
      MenuItem menuItem = sender as MenuItem;
      ContextMenuAddItem menuItemTag = menuItem.Tag as ContextMenuAddItem;

      // The clicked item is removed, then the chosen content is inserted at the index that item
      // had when the menu was built.
      ConfigRadialPopup.RemoveRadialItem(menuItemTag.radialButton);
      ConfigRadialPopup.InsertMenuContent(menuItemTag.selectedContent, menuItemTag.index);

      UpdateRadialConfigFile(ConfigRadialPopup);
      OverrideActionsToShowContextMenu();
      UpdateLiveMenu();
    }

    /// <summary>
    /// Swaps every wheel item showing origName for the library entry named replaceName, at the same
    /// position. Returns false if no such entry exists or if any step throws.
    /// </summary>
    private bool ReplaceMenuItem(string origName, string replaceName)
    {
      try
      {
        var list = ConfigRadialPopup.RadialItems.FindAll(x => x.content.DisplayText == origName);

        //find all same items and replace all
        MenuContent newContentRef = configRadial.contentLibrary.Find(x => x.DisplayText == replaceName);
        if (newContentRef == null)
          return false;

        foreach (var item in list)
        {
          //replace all
          var index = ConfigRadialPopup.RadialItems.IndexOf(item);
          ConfigRadialPopup.RemoveRadialItem(item);
          ConfigRadialPopup.InsertMenuContent(newContentRef, index);
        }

        UpdateRadialConfigFile(ConfigRadialPopup);
        OverrideActionsToShowContextMenu();
        UpdateLiveMenu();
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    public void RemoveRadialItem(RadialPopup.RadialItem radialItem)
    {
      ConfigRadialPopup.RemoveRadialItem(radialItem);

      UpdateRadialConfigFile(ConfigRadialPopup);
    }

    // Updates the radial configuration with latest content
    public void UpdateRadialConfigFile(RadialPopup radialPopup)
    {
      List<RadialPopup.RadialItem> radialItems = radialPopup.RadialItems;
      // Content is taken in wheel order, so the saved configuration follows the order of the
      // wheel's items.
      IEnumerable<MenuContent> newContent = radialItems.Select(x => x.content);
      configRadial.UpdateConfigUsingMenuContent(newContent);
    }

    private bool IsMacroNameExist(string searchStr)
    {
      var res = false;
      foreach (var entry in configRadial.macroLibCfg.database.Library.Macro)
      {
        if (entry.Name == searchStr)
        {
          res = true;
          break;
        }
      }
      return res;
    }

    /// <summary>
    /// Tries the base name, then appends 1, 2, and so on until no macro uses it. With "Custom
    /// Function" and "Custom Function 1" taken, it returns "Custom Function 2".
    /// </summary>
    private string GetNewCustomFunctionName()
    {
      var newString = "Custom Function";
      var i = 1;
      while (IsMacroNameExist(newString))
      {
        //Need to find a new name
        newString = "Custom Function " + i;
        i++;
      }
      return newString;
    }

    /// <summary>
    /// The unique name is chosen before adding the function, and the library is saved before the
    /// menus are rebuilt, so the new function can appear in the add and replace submenus.
    /// </summary>
    public void AddNewCustomEntry(object parameters)
    {
      CustomFunctionsViewModel.DisplayName = GetNewCustomFunctionName();

      CustomFunctionsViewModel.AddNewFunction(CustomFunctionsViewModel.DisplayName);

      AssignRemoveCommandToCustomEntries();
      UpdateConfigFromCustomEntries();
      OverrideActionsToShowContextMenu();
    }

    public void UpdateCustomEntry(object parameters)
    {
      if (CustomFunctionsViewModel.CustomEntries.Count == 0)
        return;

      // Keeping the entry's own name is allowed. A name already used by another macro gets " 1", "
      // 2" and so on appended; renaming to "Zoom" when "Zoom" exists gives "Zoom 1". A j above 1
      // means a suffix was added.
      if (CustomFunctionsViewModel.SelectedIndex >= 0)
      {
        string origName = CustomFunctionsViewModel.SelectedEntry.Name;
        var newName = CustomFunctionsViewModel.DisplayName;

        var j = 1;
        // Check if name exists, if so, add number to the end
        string testName = newName;
        while (testName != origName && IsMacroNameExist(testName))
        {
          testName = newName + " " + j;
          j++;
        }
        if (j > 1) //if add number
        {
          newName = testName;
          CustomFunctionsViewModel.DisplayName = newName;
        }

        CustomFunctionsViewModel.UpdateFunction();

        AssignRemoveCommandToCustomEntries();
        UpdateConfigFromCustomEntries();
        OverrideActionsToShowContextMenu();
        // The library is saved and the content library refreshed before this call, so the new name
        // can be found when replacing wheel items that still show the old one.
        ReplaceMenuItem(origName, newName); //try to replace on live wheel if exists
      }
    }

    public void RemoveCustomEntry(object parameters)
    {
      if (CustomFunctionsViewModel.SelectedIndex >= 0)
      {
        // Wheel items showing this name are removed before the function leaves the list, and the
        // configuration is written once per removed item.
        string toRemoveName = CustomFunctionsViewModel.CustomEntries[CustomFunctionsViewModel.SelectedIndex].Name;

        var list = ConfigRadialPopup.RadialItems.FindAll(x => x.content.DisplayText == toRemoveName);
        foreach (var item in list)
        {
          RemoveRadialItem(item);
        }
        CustomFunctionsViewModel.RemoveIndex(CustomFunctionsViewModel.SelectedIndex);

        AssignRemoveCommandToCustomEntries();
        UpdateConfigFromCustomEntries();
        OverrideActionsToShowContextMenu();
        UpdateLiveMenu();
      }
    }

    public void RecordCustomEntry(object parameters)
    {
      // Only flips the recording flag; each call alternates between starting and stopping.
      CustomFunctionsViewModel.IsRecording = !CustomFunctionsViewModel.IsRecording;
    }

    public void BrowseApplicationPath(object parameters)
    {
      string path = (string)parameters;
      // The parameter must be a string path, which is wrapped in double quotes: C:\Apps\my
      // tool.exe becomes "C:\Apps\my tool.exe".
      CustomFunctionsViewModel.SetNewAppLaunchPath("\"" + path + "\"");
    }

  }
}
