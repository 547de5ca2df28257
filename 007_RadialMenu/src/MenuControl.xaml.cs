/*
 * Models a radial menu as a ring of equal wedges and draws it on a canvas. Setting
 * MenuViewModel.ElementCount rebuilds Elements, giving each ElementViewModel its angles, a brush
 * and a Path holding a ring segment from PieGeometry, with the Path's Tag pointing back to the
 * element. MenuControl listens to the MenuViewModel in its DataContext and repaints the canvas
 * from Elements on any of its property changes. Canvas mouse moves find the wedge under the
 * pointer and store it as LastHoverElement, which triggers that repaint.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

namespace RadialMenu
{
    public class ElementViewModel : BindableBase
    {
        int _sequence;
        /// <summary>
        /// Sequence is the element's index in Elements, set when the list is built; its setter
        /// raises no change notification.
        /// </summary>
        public int Sequence {
            get {
                return _sequence;
            }
            set
            {
                _sequence = value;
            }
        }
        Brush _fillBrush;
        public Brush FillBrush
        {
            get
            {
                return _fillBrush;
            }
            set
            {
                SetProperty(ref _fillBrush, value);
            }
        }

        Path _path;
        public Path GeoPath
        {
            get
            {
                return _path;
            }
            set
            {
                SetProperty(ref _path, value);
            }
        }

        double _centreDegrees;
        public double CentreDegrees
        {
            get
            {
                return _centreDegrees;
            }
            set
            {
                SetProperty(ref _centreDegrees, value);
            }
        }

        double _thetaDegrees;
        public double ThetaDegrees
        {
            get
            {
                return _thetaDegrees;
            }
            set
            {
                SetProperty(ref _thetaDegrees, value);
            }
        }
    }
    public class MenuViewModel : BindableBase
    {
        /// <summary>
        /// The radii are set before ElementCount because setting the count builds the wedge
        /// geometry from them.
        /// </summary>
        public MenuViewModel()
        {
            InnerRadius = 100;
            Radius = 200;
            ElementCount = 0;
        }
        double _inner_radius;
        double _radius;
        int _elementCount;
        



        public List<ElementViewModel> _Elements = new List<ElementViewModel>(10);
        
        public List<ElementViewModel> Elements
        {
            get
            {
                return _Elements;
            }
            set
            {
               SetProperty(ref _Elements, value);
            }
        }

        /// <summary>
        /// Counts 0 to 8 read a fixed table. Above 8, the first wedge starts one wedge width before
        /// 90 degrees, so it ends at 90, straight below the centre. For 10 elements that is 90 - 36
        /// = 54, giving a first wedge from 54 to 90. ElementCount clamps negative counts to 0
        /// before they reach here.
        /// </summary>
        public double GetStartAngle (int elementCount)
        {
            var hardCodedStartAngle = new double[]{0,0,0,90,45,18, 0, 270.0/7, 22.5};
            if (elementCount > 8)
            {
                return 90 - 360.0/elementCount;
            }

            return hardCodedStartAngle[elementCount];
        }

        /// <summary>
        /// Empties Elements and refills it with value wedges laid end to end from the start angle,
        /// each 360/value degrees wide, around (225,225) between InnerRadius and Radius. For 4
        /// elements the start is 90, giving 90–180, 180–270, 270–360 and 360–450. A count of 0 adds
        /// nothing, and with 1 PieGeometry trims the full turn.
        /// </summary>
        void UpdateElementCount(int value)
        {
            if (Elements.Count > value)
            {
                Elements.RemoveRange(value, Elements.Count-value);
            }
            Elements.RemoveAll(item=>true);
            double cur_angle = GetStartAngle(value);
            double cur_theta = 360.0/value;
            Point centre = new Point(225,225);

            for (int i=0;i<value;i++)
            {
                var nvm = new ElementViewModel();
                Elements.Add(nvm);
                nvm.CentreDegrees = cur_angle;
                nvm.ThetaDegrees  = cur_theta;
                nvm.FillBrush = Brushes.BlanchedAlmond;
                nvm.Sequence = i;
                var pg = new PieGeometry(centre, Radius, cur_angle, cur_angle + cur_theta);
                cur_angle += cur_theta;

                Path path = new Path();
                path.Stroke = Brushes.Gray;
                path.StrokeThickness = 1;
                path.Fill = nvm.FillBrush;
                path.Data = pg.GetPathGeometry(InnerRadius);
                // The Tag lets canvas hit tests map a Path back to its element.
                path.Tag = nvm;
                nvm.GeoPath = path;
            }
        }

        /// <summary>
        /// Returns the first element in Sequence order whose wedge fill contains pt, or null. pt
        /// must be in the canvas coordinates the geometry was built in.
        /// </summary>
        public ElementViewModel GetHit (Point pt)
        {
            foreach (var i in Elements)
            {
                if (i.GeoPath.Data.FillContains(pt))
                {
                    Console.WriteLine(String.Format("GetHit: {0}", i.Sequence));
                    return i;
                }
            }

            return null;
        }



        public double InnerRadius
        {
            get
            {
                return _inner_radius;
            }

            set
            {
                SetProperty(ref _inner_radius, value);
            }
        }

        public double Radius
        {
            get
            {
                return _radius;
            }

            set
            {
                SetProperty(ref _radius, value);
            }
        }

        public int ElementCount
        {
            get
            {
                return _elementCount;
            }

            // Negative counts are clamped to 0. Elements are rebuilt before the change is raised,
            // even for the same count, so listeners redraw from the new list.
            set
            {
                if (value < 0)
                    value = 0;


                UpdateElementCount(value);
                _elementCount = value;
                RaisePropertyChanged();
            }
        }

        double _startAngle;
        public double StartAngle
        {
            get
            {
                return _startAngle;
            }

            set
            {
                SetProperty(ref _startAngle, value);
            }
        }

        double _endAngle;
        public double EndAngle
        {
            get
            {
                return _endAngle;
            }

            set
            {
                SetProperty(ref _endAngle, value);
            }
        }

        ElementViewModel _lastSelectedElement;
        public ElementViewModel LastSelectedElement
        {
            get
            {
                return _lastSelectedElement;
            }

            set
            {
                SetProperty(ref _lastSelectedElement, value);
            }
        }

        ElementViewModel _lastHoverElement;
        public ElementViewModel LastHoverElement
        {
            get
            {
                return _lastHoverElement;
            }

            set
            {
                SetProperty(ref _lastHoverElement, value);
            }
        }
    }

    /// <summary>
    /// Interaction logic for MenuControl.xaml
    /// </summary>
    public partial class MenuControl : UserControl
    {
        MenuViewModel menuViewModel;
        public MenuControl()
        {
            InitializeComponent();

            DataContextChanged += MenuControl_DataContextChanged;
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old view model to the new one. A
        /// DataContext that is not a MenuViewModel makes the cast throw InvalidCastException, and
        /// null leaves the control unsubscribed.
        /// </summary>
        private void MenuControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (menuViewModel != null)
                menuViewModel.PropertyChanged -= MenuViewModel_PropertyChanged;
            menuViewModel = (MenuViewModel)DataContext;

            if (menuViewModel != null)
                menuViewModel.PropertyChanged += MenuViewModel_PropertyChanged;
        }

        /// <summary>
        /// Redraws every wedge on any view model property change. Each fill is reset from the
        /// element's FillBrush, except the hover element, which is drawn black.
        /// </summary>
        private void MenuViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A Path can have only one visual parent, so the canvas is cleared before the same
            // Path objects are added back.
            myCanvas.Children.Clear();
            foreach (var i in menuViewModel.Elements)
            {
                i.GeoPath.Fill = i.FillBrush;
                if (i == menuViewModel.LastHoverElement)
                {
                    i.GeoPath.Fill = Brushes.Black;
                    Console.WriteLine(String.Format("Fill: {0}", i.GeoPath.Fill));
                }
                myCanvas.Children.Add(i.GeoPath);
            }
        }

        private void Button_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var button = (Button)sender;

            var path = (Path)button.Template.FindName("pth", button);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            Console.WriteLine(String.Format("Click {0}", button.Content));

        }

        /// <summary>
        /// Paints the first ElementCount elements DimGray, then the first canvas wedge containing
        /// pt black, and stores that element or null as LastSelectedElement. Every canvas child is
        /// cast to Path, so any other child type throws. Only a LastSelectedElement change raises
        /// the view model's PropertyChanged, and the new brushes show at that repaint.
        /// </summary>
        public void HitTestGeometryInVisual(Visual visual, Point pt)
        {
            for (int i = 0; i < menuViewModel.ElementCount; i++)
            {
                menuViewModel.Elements[i].FillBrush = Brushes.DimGray;
            }
            ElementViewModel hit = null;
            foreach (Path child in myCanvas.Children)
            {
                if (child.Data.FillContains(pt))
                {
                    var nvm = (ElementViewModel)child.Tag;
                    Console.WriteLine(String.Format("Tag:{0}", nvm.Sequence));
                    nvm.FillBrush = Brushes.Black;
                    hit = nvm;
                    break;
                }
            }
            if (hit != menuViewModel.LastSelectedElement)
            {
                menuViewModel.LastSelectedElement = hit;
            }
        }


        private void myCanvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Console.WriteLine(String.Format("myCanvas_MouseMove X:{0} Y:{1}", e.GetPosition(((IInputElement)sender)).X, e.GetPosition(((IInputElement)sender)).Y));
            var pt = e.GetPosition(((IInputElement)sender));
            var hit = menuViewModel.GetHit (pt);

            // Hover follows the pointer only while nothing is selected, and leaving every wedge
            // clears it in any case. SetProperty raises a change, and so a repaint, only when the
            // hover element differs.
            if (hit != null && menuViewModel.LastSelectedElement == null)
            {
                menuViewModel.LastHoverElement = hit;
            }
            if (hit == null)    
            {
                menuViewModel.LastHoverElement = null;
            }
        }


        private void myCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The null-conditional chain prints an empty number when there is no view model or no
            // selection.
            Console.WriteLine(String.Format("Click {0}", menuViewModel?.LastSelectedElement?.Sequence));
        }
    }
}
