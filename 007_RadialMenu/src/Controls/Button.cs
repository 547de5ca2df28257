/*
 * A content control that works as a pressable button and fires both a click event and an optional
 * command. Pressing captures the mouse and sets IsPressed, and pointer moves keep IsPressed in
 * step with whether the pointer is over the control. Releasing runs Execute according to
 * SelectMode. Execute raises OnClick and then asks Command whether it may run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RadialMenu.Controls
{
	public class Button : ContentControl, ICommandSource
	{
        public static readonly DependencyProperty IsPressedProperty = DependencyProperty.Register(nameof(IsPressed),
          typeof(bool), typeof(Button), new PropertyMetadata(false));

        /// <summary>
        /// With eSelectOnClick the action runs only if the press is still active at release. With
        /// eSelectOnRelease it runs on every mouse up the control receives, whether pressed or not.
        /// </summary>
        public enum eSelectMode { eSelectOnClick, eSelectOnRelease };
        public eSelectMode SelectMode { set; get; }

        public event RoutedEventHandler OnClick;

        public bool IsPressed
        {
            get => (bool)GetValue(IsPressedProperty);
            set => SetValue(IsPressedProperty, value);
        }
     
        static Button() {
            // Points the default style key at this type, so a theme style keyed on this Button
            // type is used instead of the ContentControl style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Button), new FrameworkPropertyMetadata(typeof(Button)));
        }
        // common command realisation
        public ICommand Command { set; get; }

        public object CommandParameter { set; get; }

        public IInputElement CommandTarget { set; get; }

        private void Execute()
        {
            // OnClick handlers run first. The command runs only when it is set and CanExecute
            // returns true for the current CommandParameter.
            OnClick?.Invoke(this, new RoutedEventArgs());

            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            Console.WriteLine("OnPreviewMouseDown");
            IsPressed = true;

            // Capture sends the later mouse up and moves here even after the pointer leaves the
            // control.
            CaptureMouse();
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            ReleaseMouseCapture();
            Console.WriteLine("Mouse Up");
            if (IsPressed)
            {
                if (SelectMode == eSelectMode.eSelectOnClick)
                {
                    Execute();
                }
                IsPressed = false;
            }

            if(SelectMode == eSelectMode.eSelectOnRelease)
            {
                Execute();
            }
            base.OnMouseUp(e);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            // The hit test at the pointer, relative to this control, decides whether the pointer
            // is over it, and a subclass overriding HitTestCore changes that shape. Leaving clears
            // IsPressed, so a click-mode release outside does nothing, while coming back during
            // capture restores it.
            var isMouseOver = VisualTreeHelper.HitTest(this, e.GetPosition(this)) != null;
            if (!isMouseOver)
            {
                IsPressed = false;
            }
            else
            {
                if (IsMouseCaptured)
                {
                    IsPressed = true;
                }
            }
            base.OnPreviewMouseMove(e);
        }
    }
}
