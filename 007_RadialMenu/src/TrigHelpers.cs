/*
 * Converts a radius and an angle in degrees to a WPF point as X = r·cos and Y = r·sin, optionally
 * offset by a centre. Since Y grows downward, 90 degrees points below the centre: radius 200 at 90
 * degrees around (225,225) gives about (225,425).
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RadialMenu
{
    public class TrigHelpers
    {
    }

    public class Polar
    {
        public double Angle { get; set; }
        public double Radius { get; set; }

        public double DegToRad (double deg)
        {
            return deg * (Math.PI / 180);
        }

        public Polar (double r, double ang)
        {
            Radius = r; Angle = ang;
        }

        public Point GetPoint(Point centre)
        {
            var pt = GetPoint();
            pt.Y += centre.Y;
            pt.X += centre.X;
            return pt;
        }

        public Point GetPoint()
        {
            return new Point
            {
                X = Math.Cos(DegToRad(Angle)) * Radius,
                Y = Math.Sin(DegToRad(Angle)) * Radius
            };
        }

    }


}
