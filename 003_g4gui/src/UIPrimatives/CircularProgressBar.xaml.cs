/*
 * Draws progress as a circular arc by turning the ProgressBar Value into an angle and exposing the
 * arc geometry as dependency properties for a template to bind to. A value change computes a
 * target EndAngle and animates EndAngle toward it. Every animated step of EndAngle passes through
 * OnPropertyChanged, which calls UpdateEndPoint to recompute the start and end points, the
 * large-arc flag and whether the arc is shown. Changing Radius resizes the control and its text
 * offset and recomputes the same geometry. Points are computed around an origin of (0, 0) from
 * angles in degrees; WPF's y axis points down, so increasing angles sweep clockwise on screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation; // For animation

namespace g4gui.UIPrimatives
{
    internal class CircularProgressBar : ProgressBar
    {
        #region Fields
        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register(
            "Radius", typeof(double), typeof(CircularProgressBar),
            new PropertyMetadata(50d));

        public static readonly DependencyProperty ProgressVisibilityProperty = DependencyProperty.Register(
            "ProgressVisibility", typeof(Visibility), typeof(CircularProgressBar),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Angle in degrees where the arc begins; the default of -90 puts the start at the top,
        /// about (0, -50) with the default Radius of 50.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(
            "StartAngle", typeof(double), typeof(CircularProgressBar),
            new PropertyMetadata(-90d));

        /// <summary>
        /// Angle where the arc currently ends. The value-change animation drives this property, so
        /// while an animation runs its effective value lags behind Value.
        /// </summary>
        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register(
            "EndAngle", typeof(double), typeof(CircularProgressBar),
            new PropertyMetadata(0d));

        /// <summary>
        /// Set by UpdateEndPoint when the sweep from StartAngle to EndAngle is 180 degrees or more,
        /// so an arc through the two points can take the longer way round.
        /// </summary>
        public static readonly DependencyProperty IsLargeArcProperty = DependencyProperty.Register(
            "IsLargeArc", typeof(bool), typeof(CircularProgressBar),
            new PropertyMetadata(false));

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            "Stroke", typeof(Brush), typeof(CircularProgressBar),
            new PropertyMetadata(Brushes.Green));

        public static readonly DependencyProperty TrackStrokeProperty = DependencyProperty.Register(
            "TrackStroke", typeof(Brush), typeof(CircularProgressBar),
            new PropertyMetadata(Brushes.Green));

        /// <summary>
        /// Degrees swept when Value equals Maximum; the default of 270 leaves a quarter of the
        /// circle unfilled at full progress.
        /// </summary>
        public static readonly DependencyProperty ArcLengthProperty = DependencyProperty.Register(
            "ArcLength", typeof(double), typeof(CircularProgressBar), new PropertyMetadata(270d));

        public static readonly DependencyProperty ExtraTextOffsetProperty = DependencyProperty.Register(
            "ExtraTextOffset", typeof(Thickness), typeof(CircularProgressBar),
            new PropertyMetadata(new Thickness(0d, 0d,0d, 0d)));

        public static readonly DependencyProperty TextOffsetProperty = DependencyProperty.Register(
            "TextOffset", typeof(Thickness), typeof(CircularProgressBar),
            new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(CircularProgressBar),
            new PropertyMetadata(""));

        public static readonly DependencyProperty ArcEndPointProperty = DependencyProperty.Register(
            "ArcEndPoint", typeof(Point), typeof(CircularProgressBar),
            new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty ArcStartPointProperty =
            DependencyProperty.Register(
                "ArcStartPoint", typeof(Point), typeof(CircularProgressBar),
                new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty CentreProperty = DependencyProperty.Register(
            "Centre", typeof(Point), typeof(CircularProgressBar),
            new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty UnfilledArcSizeProperty =
            DependencyProperty.Register("UnfilledArcSize", typeof(Size), typeof(CircularProgressBar),
                                        new PropertyMetadata(new Size(20, 20)));

        public static readonly DependencyProperty UnfilledThicknessProperty =
            DependencyProperty.Register("UnfilledThickness", typeof(double), typeof(CircularProgressBar),
                                        new PropertyMetadata(10.0d));
        #endregion

        #region Constructors
        public CircularProgressBar()
            : base()
        {
            SizeChanged += CircularProgressBar_SizeChanged;
            ValueChanged += CircularProgressBar_ValueChanged;

            Value = 0;
            // Collapses the arc to zero sweep. EndAngle's default of 0 differs from StartAngle's
            // -90, so this change runs UpdateEndPoint, which hides the progress arc.
            EndAngle = StartAngle;
            // Repeats what UpdateEndPoint has just set, putting both points at about (0, -50) with
            // the defaults.
            ArcStartPoint =
                new Point(Radius * Math.Cos((this.StartAngle * Math.PI) / 180),
                          Radius * Math.Sin((StartAngle * Math.PI) / 180));

            ArcEndPoint = ArcStartPoint;
        }

        /// <summary>
        /// Called when the Value of CircularProgressBar changes - actually called when it has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CircularProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
        {
            // The fraction is Value over Maximum, measured from zero, so with Maximum 100 and a
            // new Value of 50 it is 0.5.
            var pBar = sender as CircularProgressBar;
            // 1. Calculate the new EndAngle
            double prcntChange = e.NewValue/pBar.Maximum;

            // With the default ArcLength of 270, that fraction gives 135 degrees of sweep.
            double newArcLength = ArcLength*prcntChange;
            ArcStartPoint = new Point(Radius*Math.Cos((StartAngle*Math.PI)/180),
                                      Radius*Math.Sin((StartAngle*Math.PI)/180));

            // 3. Animate it to the correct value
            var from = EndAngle;
            // The target is measured from StartAngle: -90 + 135 = 45 degrees.
            var to = StartAngle + newArcLength;
            // Duration scales with the angle still to cover, about 500 ms for a full turn: moving
            // from -90 to 45 covers 135 degrees, about 187.5 ms. When the duration is not above
            // zero, the next line falls back to 10 ms.
            double duration = (Math.Abs(from - to)/359.999)*500.0; // 1/2 second at full range.
            var animation = new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(duration > 0.0 ? duration : 10.0));
            // "from" reads EndAngle's current animated value, so a new animation picks up from
            // wherever the previous one has reached, and replaces it.
            pBar.BeginAnimation(EndAngleProperty, animation, HandoffBehavior.SnapshotAndReplace);
        }

        private void CircularProgressBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        #endregion

        #region Properties
        public double Radius
        {
            get { return (double) GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        public Visibility ProgressVisibility
        {
            get { return (Visibility) GetValue(ProgressVisibilityProperty); }
            set { SetValue(ProgressVisibilityProperty, value); }
        }

        public double StartAngle
        {
            get { return (double) GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double) GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public bool IsLargeArc
        {
            get { return (bool) GetValue(IsLargeArcProperty); }
            set { SetValue(IsLargeArcProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush) GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        public Brush TrackStroke
        {
            get { return (Brush) GetValue(TrackStrokeProperty); }
            set { SetValue(TrackStrokeProperty, value); }
        }

        public double ArcLength
        {
            get { return (double) GetValue(ArcLengthProperty); }
            set { SetValue(ArcLengthProperty, value); }
        }
        
        public Thickness ExtraTextOffset
        {
            get { return (Thickness)GetValue(ExtraTextOffsetProperty); }
            set { SetValue(ExtraTextOffsetProperty, value); }
        }

        public Thickness TextOffset
        {
            get { return (Thickness) GetValue(TextOffsetProperty); }
            set { SetValue(TextOffsetProperty, value); }
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Point ArcEndPoint
        {
            get { return (Point) GetValue(ArcEndPointProperty); }
            set { SetValue(ArcEndPointProperty, value); }
        }

        public Point ArcStartPoint
        {
            get { return (Point) GetValue(ArcStartPointProperty); }
            set { SetValue(ArcStartPointProperty, value); }
        }

        public Point Centre
        {
            get { return (Point) GetValue(CentreProperty); }
            set { SetValue(CentreProperty, value); }
        }

        public Size UnfilledArcSize
        {
            get { return (Size) GetValue(UnfilledArcSizeProperty); }
            set { SetValue(UnfilledArcSizeProperty, value); }
        }

        public double UnfilledThickness
        {
            get { return (double) GetValue(UnfilledThicknessProperty); }
            set { SetValue(UnfilledThicknessProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs for every dependency property change on this control, including each animated frame
        /// of EndAngle. Properties set inside it, such as UnfilledArcSize or ArcEndPoint, come back
        /// through here but match neither branch, so there is no loop.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == RadiusProperty)
            {
                // For example, Radius 60 gives a 120 by 120 control, an UnfilledArcSize of 60 by
                // 60 and a TextOffset of (-120, -70, 0, 0).
                Width = Radius * 2;
                Height = Radius * 2;
                UnfilledArcSize = new Size(Radius, Radius);
                TextOffset = new Thickness(-2 * Radius, -Radius - 10, 0, 0);
                UpdateEndPoint();
            }
            if (e.Property == EndAngleProperty)
                UpdateEndPoint();

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Recomputes the geometry from StartAngle, EndAngle and Radius. It is called only on
        /// Radius or EndAngle changes, so a new StartAngle alone takes effect at the next such
        /// change.
        /// </summary>
        private void UpdateEndPoint()
        {
            ArcStartPoint =
                new Point(Radius*Math.Cos((StartAngle*Math.PI)/180),
                          Radius*Math.Sin((StartAngle*Math.PI)/180));
            
            // The sweep is EndAngle minus StartAngle, so from the default -90 an EndAngle of 90 or
            // more sets the large-arc flag.
            if ((EndAngle - StartAngle) >= 180)
            {
                IsLargeArc = true;
            }
            else
            {
                IsLargeArc = false;
            }

            ArcEndPoint =
                new Point(Radius*Math.Cos((EndAngle*Math.PI)/180),
                          Radius*Math.Sin((EndAngle*Math.PI)/180));
            // Equal points, as when EndAngle equals StartAngle, mean there is nothing to draw, so
            // the progress arc is hidden.
            if (ArcEndPoint == ArcStartPoint)
            {
                ProgressVisibility = Visibility.Hidden;
            }
            else
            {
                ProgressVisibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
