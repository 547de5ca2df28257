/*
 * Shows a break popup bound to a BreakPopupViewModel. It fills the message with a tip chosen by
 * break length and raises OnClick when its button is pressed.
 */
using Health.Resources;
using Health.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Health.Views
{
    public partial class BreakBalloon : UserControl
    {
        private BreakPopupViewModel m_viewModel;

        public event RoutedEventHandler OnClick;

        public BreakBalloon(BreakPopupViewModel viewModel)
        {
            this.DataContext = viewModel;
            m_viewModel = viewModel;
            InitializeComponent();
            // Runs after InitializeComponent and writes the chosen tip through the view model's
            // Message property, which raises a change notification for the bound view.
            PopulateMessage();
            this.Loaded += BreakBalloon_Loaded;
        }

        private void BreakBalloon_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once layout has happened, so the message's actual height is known. The button's
            // minimum height becomes 70 plus that height.
            m_Button.MinHeight = 70 + m_Message.ActualHeight;
        }

        private void PopulateMessage()
        {
            // A timeout of 20 seconds or less picks a random micro-break tip, and a longer one
            // picks a rest-break tip. A popup without progress then overrides either choice with
            // the daily-limit tip.
            if (m_viewModel.MaxTimeout <= 20)
            {
                Random random = new Random();
                int count = DisplayStringsCollection.Microbreak_Tips.Count;
                m_viewModel.Message = DisplayStringsCollection.Microbreak_Tips[random.Next(count)];
            }
            if (m_viewModel.MaxTimeout > 20)
            {
                Random random = new Random();
                int count = DisplayStringsCollection.Restbreak_Tips.Count;
                m_viewModel.Message = DisplayStringsCollection.Restbreak_Tips[random.Next(count)];
            }
            if (!m_viewModel.m_HasProgress)
            {
                m_viewModel.Message = DisplayStringsCollection.Limit_Tips[0];
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OnClick?.Invoke(sender, e);
        }
    }
}
