using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace RadialMenu.Controls
{
    /// <summary>
    /// The wheel: MenuControl draws one slice of MenuViewModel per button, and each button sits in
    /// the middle of its slice. The centre button sits in the hole.
    /// </summary>
    public class WheelMenu : Grid
    {
        private const double ButtonWidth = 80;
        private const double ButtonHeight = 70;
        private static readonly Point Centre = new Point(225, 225);

        private readonly MenuViewModel m_menu = new MenuViewModel();
        private readonly Canvas m_buttons = new Canvas();

        public Button CentreButton { get; } = new Button();

        public WheelMenu()
        {
            Width = 2 * Centre.X;
            Height = 2 * Centre.Y;
            Children.Add(new MenuControl { DataContext = m_menu });
            Children.Add(m_buttons);
            CentreButton.Width = m_menu.InnerRadius;
            CentreButton.Height = m_menu.InnerRadius;
        }

        public void SetButtons(IList<Button> buttons)
        {
            m_menu.ElementCount = buttons.Count;
            m_buttons.Children.Clear();
            for (int i = 0; i < buttons.Count; i++)
            {
                ElementViewModel element = m_menu.Elements[i];
                Point middle = new Polar((m_menu.Radius + m_menu.InnerRadius) / 2, element.CentreDegrees + element.ThetaDegrees / 2).GetPoint(Centre);
                Place(buttons[i], middle, ButtonWidth, ButtonHeight);
            }
            Place(CentreButton, Centre, CentreButton.Width, CentreButton.Height);
        }

        private void Place(Button button, Point middle, double width, double height)
        {
            button.Width = width;
            button.Height = height;
            Canvas.SetLeft(button, middle.X - width / 2);
            Canvas.SetTop(button, middle.Y - height / 2);
            m_buttons.Children.Add(button);
        }
    }
}
