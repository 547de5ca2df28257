/*
 * Exposes two rectangles for a template to draw: Track covers the full control and Progress covers
 * the filled share of it. UpdateBar recalculates both at construction and whenever the size, Value
 * or Maximum changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace g4gui.UIPrimatives
{
    public class RoundedProgressBar : ProgressBar
    {
        public static readonly DependencyProperty TrackProperty =
            DependencyProperty.Register("Track", typeof (Rect), typeof (RoundedProgressBar),
                                        new PropertyMetadata(new Rect()));

        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof (Rect), typeof (RoundedProgressBar),
                                        new PropertyMetadata(new Rect()));

        public RoundedProgressBar()
            : base()
        {
            SizeChanged += RoundedProgressBar_SizeChanged;
            ValueChanged += RoundedProgressBar_ValueChanged;
            UpdateBar();
        }

        public Rect Track
        {
            get { return (Rect)GetValue(TrackProperty); }
            set { SetValue(TrackProperty, value); }
        }

        public Rect Progress
        {
            get { return (Rect)GetValue(ProgressProperty);}
            set { SetValue(ProgressProperty, value); }
        }

        private void RoundedProgressBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateBar();
        }

        private void RoundedProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
        {
            UpdateBar();
        }

        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            // The base call comes first; Maximum already holds newMaximum here, so UpdateBar uses
            // the new scale.
            base.OnMaximumChanged(oldMaximum, newMaximum);
            UpdateBar();
        }

        /// <summary>
        /// Uses the Width and Height properties rather than the rendered size. With Width 200,
        /// Value 25 and Maximum 100, the Progress width is 200 * 25 / 100 = 50.
        /// </summary>
        private void UpdateBar()
        {
            Track = new Rect(0, 0, Width, Height);
            Progress = new Rect(0, 0, Width * Value / Maximum, Height);
        }
    }
}
