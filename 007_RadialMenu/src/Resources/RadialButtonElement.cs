/*
 * A Button whose point hit testing uses the Path named pth in its applied template, so only the
 * drawn shape reacts to the mouse. It also carries the ElementViewModel it stands for.
 */
using Prism.Mvvm;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RadialMenu.Resources
{
    public class RadialButtonElement : Button
    {
        public RadialButtonElement()
        {

        }
        ElementViewModel _element;
        public ElementViewModel Element
        {
            get
            {
                return _element;
            }
            set
            {
                _element = value;
            }

        }

        /// <summary>
        /// Geometry hit tests always report this element, with the intersection left uncalculated.
        /// </summary>
        protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters)
        {
            IntersectionDetail intersectionDetail = IntersectionDetail.NotCalculated;

            return new GeometryHitTestResult(this, intersectionDetail);
        }
        /// <summary>
        /// Needs the template applied and Element set, since the log line reads Element.Sequence
        /// and a null Element throws NullReferenceException.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            var point = hitTestParameters.HitPoint;
            HitTestResult result = VisualTreeHelper.HitTest((Path)this.Template.FindName("pth", this), point);
            Console.WriteLine(String.Format("Hit Test2:: Point={0},{1} , {2}: {3}", point.X, point.Y, this.Element.Sequence, result));
            return result;
        }
    }
}
