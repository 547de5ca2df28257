/*
 * Builds WPF path geometry for one wedge of a circle from a centre, a radius, and start and end
 * angles in degrees, using Polar to turn each angle into a point. Because Y points down on screen,
 * larger angles lie further clockwise. The constructor fixes the sweep direction from which angle
 * is larger. Each geometry method then draws arcs that way and sets the large-arc flag when the
 * span exceeds 180 degrees.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace RadialMenu
{
    class DrawingHelpers
    {
    }

    class PieGeometry
	{
		SweepDirection sweepDirection;

		public Point Centre { get; set; }
		public double Radius { get; set; }
		public double StartAngle { get; set; }
		public double EndAngle { get; set; }


		public PieGeometry(Point centre, double radius, double startAngle, double endAngle)
		{
			Centre = centre;
			Radius = radius;
			sweepDirection = SweepDirection.Counterclockwise;
			// Start 0 and end 90 gives Clockwise, and start 90 and end 0 gives Counterclockwise,
			// so the arc always runs from start to end.
			if (startAngle < endAngle) {
				sweepDirection = SweepDirection.Clockwise;
			}
			// A whole turn would end its arc where it starts, which draws nothing, so it stops
			// just short.
			if (Math.Abs(endAngle - startAngle) >= 360)
				endAngle -= Math.Sign(endAngle - startAngle) * 0.01;
			StartAngle = startAngle;
			EndAngle = endAngle;
		}

		/// <summary>
		/// Pie slice: the outer arc from the start point to the end point, a line to the centre,
		/// and a line back to the start.
		/// </summary>
		public Geometry GetPathGeometry()
		{
			var p1 = new Polar(Radius, StartAngle);
			var p2 = new Polar(Radius, EndAngle);

			PathGeometry pg = new PathGeometry();
			var pf = new PathFigure();
			pf.StartPoint = p1.GetPoint(Centre);

			var IS_LARGE_ARC = false;
			if (Math.Abs(StartAngle - EndAngle) > 180) {
				IS_LARGE_ARC = true;
			}

			var arc = new ArcSegment(p2.GetPoint(Centre), new Size(Radius, Radius), 0 , IS_LARGE_ARC,sweepDirection, true);
			var linecenter = new LineSegment(Centre, true);
			var linep1 = new LineSegment(p1.GetPoint(Centre), true);

			pf.Segments.Add(arc);
			pf.Segments.Add(linecenter);
			pf.Segments.Add(linep1);

			pg.Figures.Add(pf);

			return pg;
		}

		/// <summary>
		/// Ring segment built as two figures that share the chord from the outer start point to the
		/// inner end point. One follows the outer arc and drops to the inner end. The other goes in
		/// to the inner start and follows the inner arc, sweeping the same way. Each is filled as
		/// if closed, but neither is marked closed, so the shared chord is not stroked.
		/// </summary>
		public Geometry GetPathGeometry(double innerRadius)
		{
			var p1 = new Polar(Radius, StartAngle);
			var p2 = new Polar(Radius, EndAngle);

			var pi1 = new Polar(innerRadius, StartAngle);
			var pi2 = new Polar(innerRadius, EndAngle);

			PathGeometry pg = new PathGeometry();
			var pf = new PathFigure();
			pf.StartPoint = p1.GetPoint(Centre);

			var IS_LARGE_ARC = false;
			if (Math.Abs(StartAngle - EndAngle) > 180) {
				IS_LARGE_ARC = true;
			}

			var arc = new ArcSegment(p2.GetPoint(Centre), new Size(Radius, Radius), 0 , IS_LARGE_ARC, sweepDirection, true);
			var lineinner = new LineSegment(pi2.GetPoint(Centre), true);
			var linep1 = new LineSegment(pi1.GetPoint(Centre), true);
            var pfi = new PathFigure();
            pfi.StartPoint = p1.GetPoint(Centre);

            var arci = new ArcSegment(pi2.GetPoint(Centre), new Size(innerRadius, innerRadius), 0, IS_LARGE_ARC, sweepDirection==SweepDirection.Counterclockwise?SweepDirection.Counterclockwise:SweepDirection.Clockwise, true);

            pf.Segments.Add(arc);
			pf.Segments.Add(lineinner);

            var linetocenter = new LineSegment(pi1.GetPoint(Centre), true);
            pfi.Segments.Add(linetocenter);
            pfi.Segments.Add(arci);

            pg.Figures.Add(pf);
            pg.Figures.Add(pfi);

			return pg;
		}

		public Point GetP1()
		{
			var p1 = new Polar(Radius, StartAngle);

			return p1.GetPoint(Centre);
		}

		public Point GetP2()
		{
			var p2 = new Polar(Radius, EndAngle);

			return p2.GetPoint(Centre);
		}
	}

}
