/*
 * Holds the text, icon canvas, command and category of one menu entry and turns them into a
 * visual. Each instance, copies included, gets a new Guid in uid. The *Property members hold the
 * state, and DisplayText reads and writes DisplayTextProperty. CreateUiContent stacks a white
 * label above a 38 by 38 square painted from the icon, after recolouring the icon's first Path
 * white.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace RadialMenu.Defaults
{
    public class MenuContent
    {
        string _DisplayText;
        Canvas _Icon;
        ICommand _Command;
        /// <summary>
        /// The copy shares the same Canvas and command objects as the source, so recolouring one
        /// icon recolours both; only uid differs.
        /// </summary>
        public MenuContent (MenuContent menuContent)
        {
            DisplayTextProperty = menuContent.DisplayTextProperty;
            IconProperty = menuContent.IconProperty;
            CommandProperty = menuContent.CommandProperty;
            Category = menuContent.Category;
            uid = Guid.NewGuid();
        }
        /// <summary>
        /// Icon must be a Canvas or null, since the cast throws InvalidCastException on any other
        /// type; Category stays null here.
        /// </summary>
        public MenuContent (String DisplayText, object Icon, ICommand command)
        {
            DisplayTextProperty = DisplayText;
            IconProperty = (Canvas)Icon;
            CommandProperty = command;

            uid = Guid.NewGuid();
        }

        public Guid uid { get; set; }

        public String DisplayText { get => DisplayTextProperty; set => DisplayTextProperty = value; }

        /// <summary>
        /// The group the content is listed under in menus.
        /// </summary>
        public String Category { get; set; }

        public String DisplayTextProperty
        {
            get
            {
                return _DisplayText;
            }
            set
            {
                _DisplayText = value;
            }
        }
        public Canvas IconProperty
        {
            get
            {
                return _Icon;
            }
            set
            {
                _Icon = value;
            }
        }
        public ICommand CommandProperty
        {
            get
            {
                return _Command;
            }

            set
            {
                _Command = value;
            }
        }

        /// <summary>
        /// Needs an icon whose first child is a Path. A null icon or a non-Path first child throws
        /// NullReferenceException, and an empty canvas throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetIconFill (Color color)
        {
            (IconProperty.Children[0] as Path).Fill = new SolidColorBrush(color);
        }

        public UIElement CreateUiContent()
        {
            StackPanel actContent = new StackPanel();
            Label iconLabel = new Label();
            iconLabel.HorizontalContentAlignment = HorizontalAlignment.Center;
            iconLabel.Content = DisplayTextProperty;
            iconLabel.Foreground = Brushes.White;
            iconLabel.FontSize = 12;
            actContent.Children.Add(iconLabel);

            Rectangle iconContent = new Rectangle();
            IconProperty.VerticalAlignment = VerticalAlignment.Center;
            IconProperty.HorizontalAlignment = HorizontalAlignment.Center;
            iconContent.Width = 38;
            iconContent.Height = 38;
            SetIconFill(Color.FromRgb(255, 255, 255));
            // The VisualBrush renders the icon canvas itself, so later changes to that canvas show
            // in the rectangle too.
            VisualBrush myVisualBrush = new VisualBrush(IconProperty);
            myVisualBrush.Stretch = Stretch.Uniform;
            iconContent.Fill = myVisualBrush;
            actContent.Children.Add(iconContent);
            actContent.VerticalAlignment = VerticalAlignment.Center;
            actContent.HorizontalAlignment = HorizontalAlignment.Center;

            // Measuring against a 200 by 200 space fills in the label's DesiredSize before layout,
            // which the width check below needs.
            actContent.Measure(new Size(200, 200));

            // A label 50 or more wide is scaled uniformly down to 50, so a desired width of 80
            // gives a scale of 0.625. Narrower labels keep their size, and the scale computed for
            // them goes unapplied.
            var scale = 50 / iconLabel.DesiredSize.Width;
            if (iconLabel.DesiredSize.Width >= 50)
            { 
                iconLabel.LayoutTransform = new ScaleTransform(scale,scale);
            }

            return actContent;
        }

    }
}
