// Stand-in for the ZedGraph charting library (not served by any package registry here).
// Only the members that MainECGForm calls; written from those callers. The control paints
// its title, both axes with titles and scale labels, the grids and its curves.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZedGraph
{
    public enum SymbolType { None }

    public class Label
    {
        public string Text = "";
    }

    public class Scale
    {
        public string Format = "0.##";
        /// <summary>
        /// Min and Max stay at what the caller sets, 0 and 1 by default. ZedGraph instead ranges
        /// the scale to the data while its auto flags are on.
        /// </summary>
        public double Min = 0, Max = 1, MajorStep = 1, MinorStep = 0.5;
    }

    public class Grid
    {
        public bool IsVisible;
        public float DashOn = 1, DashOff = 0;
        public Color Color = Color.Gray;
    }

    public class Axis
    {
        public Label Title = new Label();
        public Scale Scale = new Scale();
        public Grid MajorGrid = new Grid(), MinorGrid = new Grid();
    }

    /// <summary>
    /// Points are stored as single-precision PointF. ZedGraph's list holds PointPair entries with
    /// double coordinates.
    /// </summary>
    public class PointPairList : List<PointF> { }

    public class CurveItem
    {
        public PointPairList Points;
        public Color Color;

        public void Clear() { Points.Clear(); }

        public void AddPoint(double x, double y) { Points.Add(new PointF((float)x, (float)y)); }
    }

    public class LineItem : CurveItem { }

    public class GraphPane
    {
        public Label Title = new Label();
        public Axis XAxis = new Axis(), YAxis = new Axis();
        public List<CurveItem> CurveList = new List<CurveItem>();

        /// <summary>
        /// The label and symbol arguments are ignored, so no legend is drawn. ZedGraph keeps the
        /// label for its legend.
        /// </summary>
        public LineItem AddCurve(string label, PointPairList points, Color color, SymbolType symbol)
        {
            LineItem curve = new LineItem { Points = points, Color = color };
            CurveList.Add(curve);
            return curve;
        }
    }

    public class ZedGraphControl : UserControl
    {
        public GraphPane GraphPane = new GraphPane();
        /// <summary>
        /// These scroll limits are only stored and never read here. ZedGraphControl uses them for
        /// its scroll bars.
        /// </summary>
        public double ScrollGrace, ScrollMaxX, ScrollMaxY, ScrollMaxY2, ScrollMinX, ScrollMinY, ScrollMinY2;

        public ZedGraphControl()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GraphPane p = GraphPane;
            Font font = Font;
            int h = font.Height;
            Rectangle plot = new Rectangle(h * 4, h + 4, Width - h * 4 - 10, Height - h * 3 - 8);
            if (plot.Width < 10 || plot.Height < 10) return;
            Scale xs = p.XAxis.Scale, ys = p.YAxis.Scale;
            Func<double, float> X = v => plot.Left + (float)((v - xs.Min) / (xs.Max - xs.Min) * plot.Width);
            Func<double, float> Y = v => plot.Bottom - (float)((v - ys.Min) / (ys.Max - ys.Min) * plot.Height);
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
            StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };

            g.DrawString(p.Title.Text, font, Brushes.Black, Width / 2f, 2, center);
            DrawGrid(p.XAxis.MinorGrid, xs, xs.MinorStep, (pen, v) => g.DrawLine(pen, X(v), plot.Top, X(v), plot.Bottom));
            DrawGrid(p.YAxis.MinorGrid, ys, ys.MinorStep, (pen, v) => g.DrawLine(pen, plot.Left, Y(v), plot.Right, Y(v)));
            DrawGrid(p.XAxis.MajorGrid, xs, xs.MajorStep, (pen, v) => g.DrawLine(pen, X(v), plot.Top, X(v), plot.Bottom));
            DrawGrid(p.YAxis.MajorGrid, ys, ys.MajorStep, (pen, v) => g.DrawLine(pen, plot.Left, Y(v), plot.Right, Y(v)));
            g.DrawRectangle(Pens.Black, plot);
            DrawGrid(null, xs, xs.MajorStep, (pen, v) => g.DrawString(v.ToString(xs.Format), font, Brushes.Black, X(v), plot.Bottom + 2, center));
            DrawGrid(null, ys, ys.MajorStep, (pen, v) => g.DrawString(v.ToString(ys.Format), font, Brushes.Black, plot.Left - 2, Y(v), right));
            g.DrawString(p.XAxis.Title.Text, font, Brushes.Black, plot.Left + plot.Width / 2f, plot.Bottom + h + 2, center);
            g.TranslateTransform(2, plot.Top + plot.Height / 2f);
            g.RotateTransform(-90);
            g.DrawString(p.YAxis.Title.Text, font, Brushes.Black, 0, 0, center);
            g.ResetTransform();

            g.SetClip(plot);
            foreach (CurveItem curve in p.CurveList)
            {
                List<PointF> shown = new List<PointF>();
                foreach (PointF pt in curve.Points)
                    if (pt.X >= xs.Min && pt.X <= xs.Max)
                        shown.Add(new PointF(X(pt.X), Y(Math.Max(ys.Min, Math.Min(ys.Max, pt.Y)))));
                if (shown.Count > 1)
                    using (Pen pen = new Pen(curve.Color)) g.DrawLines(pen, shown.ToArray());
            }
            g.ResetClip();
        }

        // Calls line for each step of the scale, with a pen of the grid's colour and dashes.
        private static void DrawGrid(Grid grid, Scale s, double step, Action<Pen, double> line)
        {
            if ((grid != null && !grid.IsVisible) || step <= 0 || s.Max <= s.Min) return;
            using (Pen pen = new Pen(grid == null ? Color.Black : grid.Color))
            {
                if (grid != null && grid.DashOff > 0 && grid.DashOn > 0) pen.DashPattern = new float[] { grid.DashOn, grid.DashOff };
                for (double v = Math.Ceiling(s.Min / step) * step; v <= s.Max + step / 1000; v += step) line(pen, v);
            }
        }
    }
}
