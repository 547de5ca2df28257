using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using RadialMenu.Controls;
using RadialMenu.Defaults;
using Button = RadialMenu.Controls.Button;

namespace Radial_gui
{
    /// <summary>
    /// A wheel of menu contents, and the popup that shows it at the pointer. Each item's button
    /// runs its content's command with the item as parameter.
    /// </summary>
    public class RadialPopup
    {
        public class RadialItem
        {
            public MenuContent content;
            public int index;
            public ContextMenu contextMenu;
        }

        private readonly WheelMenu m_wheel = new WheelMenu();
        private readonly Popup m_popup = new Popup
        {
            Placement = PlacementMode.MousePoint,
            AllowsTransparency = true,
            StaysOpen = false
        };

        public List<RadialItem> RadialItems { get; } = new List<RadialItem>();

        /// <summary>
        /// The wheel's buttons, one per item in the same order.
        /// </summary>
        private readonly List<Button> m_buttons = new List<Button>();

        public RadialPopup()
        {
            // A click of the centre opens its menu, as a right click does.
            m_wheel.CentreButton.OnClick += (sender, e) =>
            {
                if (m_wheel.CentreButton.ContextMenu != null)
                    m_wheel.CentreButton.ContextMenu.IsOpen = true;
            };
            m_popup.HorizontalOffset = -m_wheel.Width / 2;
            m_popup.VerticalOffset = -m_wheel.Height / 2;
            Update();
        }

        public WheelMenu GetWheelMenu()
        {
            return m_wheel;
        }

        /// <summary>
        /// Shows the wheel centred on the pointer; a click of an item, or outside, closes it.
        /// </summary>
        public void Open()
        {
            m_popup.Child = m_wheel;
            m_popup.IsOpen = true;
        }

        public void ClearAllMenuItems()
        {
            RadialItems.Clear();
            Update();
        }

        public void AddMenuContent(MenuContent content)
        {
            InsertMenuContent(content, RadialItems.Count);
        }

        /// <summary>
        /// The wheel keeps its own copy of the content, so that a command set here stays with
        /// this wheel.
        /// </summary>
        public void InsertMenuContent(MenuContent content, int index)
        {
            RadialItems.Insert(Math.Min(Math.Max(index, 0), RadialItems.Count), new RadialItem { content = new MenuContent(content), index = index });
            Update();
        }

        public void RemoveRadialItem(RadialItem item)
        {
            RadialItems.Remove(item);
            Update();
        }

        /// <summary>
        /// Only the item's own button takes the command; the wheel is not built again.
        /// </summary>
        public void SetCommand(MenuContent content, ICommand command)
        {
            content.CommandProperty = command;
            int index = RadialItems.FindIndex(x => x.content == content);
            if (index >= 0)
                m_buttons[index].Command = command;
        }

        public void SetCentreContextMenu(ContextMenu contextMenu)
        {
            m_wheel.CentreButton.ContextMenu = contextMenu;
        }

        private void Update()
        {
            m_buttons.Clear();
            foreach (RadialItem item in RadialItems)
            {
                Button button = new Button
                {
                    Content = item.content.CreateUiContent(),
                    Command = item.content.CommandProperty,
                    CommandParameter = item
                };
                button.OnClick += (sender, e) => m_popup.IsOpen = false;
                m_buttons.Add(button);
            }
            m_wheel.SetButtons(m_buttons);
        }
    }
}
