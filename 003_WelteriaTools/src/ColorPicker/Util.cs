/*
 * Drawing helpers for the colour picker: conversions between integer and floating-point rectangles
 * and points, a square or rounded frame outline, and gradient bars blending two or three colours.
 * Each helper draws only on the Graphics it is given and keeps no state.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Welteria.Tools.ColorPicker
{
    class Util
    {
        // Converts a rectangle between int and float.
        public static System.Drawing.Rectangle Rect(RectangleF rectF)
        {
            // Each float is cast to int, truncating toward zero: 2.7 becomes 2 and -2.7 becomes
            // -2, so sizes can shrink by up to a pixel.
            System.Drawing.Rectangle rect;
            rect = new System.Drawing.Rectangle();
            rect.X = (int)rectF.X;
            rect.Y = (int)rectF.Y;
            rect.Width = (int)rectF.Width;
            rect.Height = (int)rectF.Height;
            return rect;
        }
        public static System.Drawing.RectangleF Rect(System.Drawing.Rectangle rect)
        {
            System.Drawing.RectangleF rectF;
            rectF = new System.Drawing.RectangleF();
            rectF.X = rect.X;
            rectF.Y = rect.Y;
            rectF.Width = rect.Width;
            rectF.Height = rect.Height;
            return rectF;
        }
        // Convert PointF to Point
        public static System.Drawing.Point Point(System.Drawing.PointF pf)
        {
            return new System.Drawing.Point((int)pf.X, (int)pf.Y);
        }

        /// <summary>
        /// Returns the midpoint: a rectangle at (10, 20) sized 30 by 40 gives (25, 40).
        /// </summary>
        public static System.Drawing.PointF Center(RectangleF r)
        {
            System.Drawing.PointF pt;
            pt = r.Location;
            pt.X += r.Width / 2;
            pt.Y += r.Height / 2;
            return pt;
        }

        /// <summary>
        /// Draws a frame which may or may not have a rounded border.
        /// </summary>
        /// <param name="cornerRadius">
        /// The corner radius of the rounded corners.  Set to zero for square 
        /// corners
        /// </param>
        public static void DrawFrame(Graphics dc, RectangleF r, float cornerRadius, System.Drawing.Color color)
        {
            // A radius of zero or less draws a plain rectangle with its bounds truncated by Rect.
            Pen pen = new Pen(color);
            if (cornerRadius <= 0)
            {
                dc.DrawRectangle(pen, Rect(r));
                return;
            }
            // Round the corner radius, as needed, to make things look nice.
            cornerRadius = (float)Math.Min(cornerRadius, Math.Floor(r.Width) - 2);
            // With the line above, the radius is capped two pixels below the floor of each side: a
            // 10 by 6 rectangle with radius 8 ends with radius 4.
            cornerRadius = (float)Math.Min(cornerRadius, Math.Floor(r.Height) - 2);
            GraphicsPath path = new GraphicsPath();
            // cornerRadius is the width and height of each arc's bounding square, so it acts as
            // the corner's diameter; the arcs go clockwise from the top-left and CloseAllFigures
            // joins them with straight edges.
            path.AddArc(r.X, r.Y, cornerRadius, cornerRadius, 180, 90);
            path.AddArc(r.Right - cornerRadius, r.Y, cornerRadius, cornerRadius, 270, 90);
            path.AddArc(r.Right - cornerRadius, r.Bottom - cornerRadius, cornerRadius, cornerRadius, 0, 90);
            path.AddArc(r.X, r.Bottom - cornerRadius, cornerRadius, cornerRadius, 90, 90);
            path.CloseAllFigures();
            dc.DrawPath(pen, path);
        }
        
        #region Standard 2-Colour Bars
        /// <summary>
        /// Angle 270 runs the gradient upward, putting c1 at the bottom of a vertical bar; angle 0
        /// runs left to right. A rectangle without area draws nothing.
        /// </summary>
        public static void Draw2ColorBar(Graphics dc, RectangleF r, Orientation orientation, System.Drawing.Color c1, System.Drawing.Color c2)
        {
            RectangleF r1 = r;
            float angle = 0;
            if (orientation == Orientation.Vertical)
            {
                angle = 270.0F;
            }
            if (orientation == Orientation.Horizontal)
            {
                angle = 0.0F;
            }
            if ((r1.Height > 0) && (r1.Width > 0))
            {
                LinearGradientBrush gb = new LinearGradientBrush(r1, c1, c2, angle, false);
                dc.FillRectangle(gb, r1);
                gb.Dispose();
            }
        }

        #endregion

        #region Standard 3-Colour Bars
        /// <summary>
        /// Splits r into halves, r2 blending c1 to c2 and r1 blending c2 to c3, so the colours meet
        /// in the middle. Vertically r1 is the top half, putting c1 at the bottom and c3 at the
        /// top; horizontally r2 is the left half.
        /// </summary>
        public static void Draw3ColorBar(Graphics dc, RectangleF r, Orientation orientation, Color c1, Color c2, Color c3)
        {
            RectangleF r1 = r;
            RectangleF r2 = r;

            float angle = 0;
            if (orientation == Orientation.Vertical)
            {
                angle = 270.0F;

                r1.Height = r1.Height / 2.0F;
                r2.Height = r.Height - r1.Height;
                r2.Y += r1.Height;
            }


            if (orientation == Orientation.Horizontal)
            {
                angle = 0.0F;

                r1.Width = r1.Width / 2.0F;
                r2.Width = r.Width - r1.Width;
                // For a bar at X 0 and width 9, both halves get width 4.5 and r1 moves to X 4.5.
                r1.X = r2.Right;
            }
         
            if ((r1.Height>0)&& (r1.Width>0))
            {
                LinearGradientBrush gb = new LinearGradientBrush(r2, c1, c2, angle, false);
                LinearGradientBrush gb2 = new LinearGradientBrush(r1, c2, c3, angle, false);

                dc.FillRectangle(gb2, r1);
                dc.FillRectangle(gb, r2);

                gb2.Dispose();
                gb.Dispose();
            }

            // One-pixel lines follow the fills: vertically along each half's top edge,
            // horizontally at r2's left edge, the seam and r1's right edge.
            if (orientation == Orientation.Vertical)
            {
                Pen p1 = new Pen(c2, 1.0F);
                Pen p2 = new Pen(c3, 1.0F);
          
                dc.DrawLine(p2, r1.Left, r1.Top, r1.Right - 1.0F, r1.Top);
                dc.DrawLine(p1, r2.Left, r2.Top, r2.Right - 1.0F, r2.Top);
                p1.Dispose();
                p2.Dispose();
            }

            if (orientation == Orientation.Horizontal)
            {
                Pen p1 = new Pen(c1, 1.0F);
                Pen p2 = new Pen(c2, 1.0F);
                Pen p3 = new Pen(c3, 1.0F);
                dc.DrawLine(p1, r2.Left, r2.Top, r2.Left, r2.Bottom- 1);
                dc.DrawLine(p2, r2.Right, r2.Top, r2.Right, r2.Bottom - 1);
                dc.DrawLine(p3, r1.Right, r1.Top, r1.Right, r1.Bottom - 1);
                p1.Dispose();
                p2.Dispose();
                p3.Dispose();
            }
        }


        #endregion
   
          
    

    }
}
