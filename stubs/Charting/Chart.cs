// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono implementation is
// empty (it throws NotImplementedException). It has only the members that Form107, Form108,
// Form114 and Form116 use. This file holds the Chart control: each paint draws the first chart
// area's series, axes and cursor through ScottPlot, and the title, axis titles and legend around
// that image with GDI+. ScottPlot draws a label in one typeface, and the CJK font here (Droid
// Sans Fallback) has no Latin glyphs, so mixed text such as "流量(m³/h)" would show boxes; GDI+
// under Mono falls back per glyph through fontconfig. Hit tests and pixel-to-value mapping use
// the last drawn plot.
using System.ComponentModel;
using System.Drawing.Drawing2D;
using SP = ScottPlot;

namespace System.Windows.Forms.DataVisualization.Charting;

public class Chart : Control, ISupportInitialize
{
    private static readonly SP.Palettes.Category10 Palette = new();
    private static readonly StringFormat Centered = new() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
    private SP.Plot plot;
    private Point origin;

    public Chart()
    {
        ChartAreas = new(this);
        Series = new(this);
        Legends = new(this);
        Titles = new(this);
        BackColor = Color.White;
        DoubleBuffered = true;
        ResizeRedraw = true;
    }

    public ChartNamedElementCollection<ChartArea> ChartAreas { get; }
    public ChartNamedElementCollection<Series> Series { get; }
    public ChartNamedElementCollection<Legend> Legends { get; }
    public TitleCollection Titles { get; }
    public Color BorderlineColor { get; set; }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }

    /// <summary>Data coordinates under a client pixel in the last drawn plot, or null before the first paint.</summary>
    internal SP.Coordinates? CoordinatesAt(double x, double y) => plot?.GetCoordinates((float)x - origin.X, (float)y - origin.Y);

    /// <summary>Finds the chart area and the nearest data point within 10 pixels of (x, y).</summary>
    public HitTestResult HitTest(int x, int y)
    {
        var result = new HitTestResult();
        if (plot == null || ChartAreas.Count == 0 || !plot.LastRender.DataRect.Contains(x - origin.X, y - origin.Y))
            return result;
        result.ChartArea = ChartAreas[0];
        double best = 10;
        foreach (var s in Series.Where(s => s.Enabled))
            for (int i = 0; i < s.Points.Count; i++)
            {
                var px = plot.GetPixel(new SP.Coordinates(s.Points[i].XValue, s.Points[i].YValues[0]));
                double dx = px.X + origin.X - x, dy = px.Y + origin.Y - y, d = Math.Sqrt(dx * dx + dy * dy);
                if (d < best)
                    (best, result.Series, result.PointIndex) = (d, s, i);
            }
        return result;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        var area = HitTest(e.X, e.Y).ChartArea;
        if (area != null && area.CursorX.IsUserEnabled)
            area.CursorX.SetCursorPosition(area.AxisX.PixelPositionToValue(e.X));
        base.OnMouseDown(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) plot?.Dispose();
        base.Dispose(disposing);
    }

    private Color SeriesColor(int i) => Series[i].Color.IsEmpty ? Palette.GetColor(i).ToSDColor() : Series[i].Color;

    private static SP.Color C(Color c) => SP.Color.FromColor(c);

    /// <summary>Takes strips for the title, legend and axis titles off the client area, then draws the plot in the rest.</summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        var g = e.Graphics;
        var r = ClientRectangle;
        var title = string.Join("\n", Titles.Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));
        if (title != "")
        {
            var first = Titles[0];
            var font = first.Font ?? Font;
            int h = (int)g.MeasureString(title, font, r.Width).Height + 4;
            var align = first.Alignment.ToString();
            using var format = new StringFormat { Alignment = align.EndsWith("Left") ? StringAlignment.Near : align.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center };
            using var brush = new SolidBrush(first.ForeColor);
            g.DrawString(title, font, brush, new RectangleF(r.X + 4, r.Y + 2, r.Width - 8, h), format);
            r = Rectangle.FromLTRB(r.Left, r.Top + h, r.Right, r.Bottom);
        }

        var items = Enumerable.Range(0, Series.Count).Where(i => Legends.Count > 0 && Legends[0].Enabled && Series[i].Enabled).ToList();
        if (items.Count > 0)
        {
            bool bottom = Legends[0].Docking == Docking.Bottom;
            var widths = items.Select(i => 34 + g.MeasureString(Series[i].Name, Font).Width).ToList();
            int lineHeight = Font.Height + 4;
            float x = bottom ? r.Left + (r.Width - widths.Sum()) / 2 : r.Right - widths.Max(), y = bottom ? r.Bottom - lineHeight - 2 : r.Top + 10;
            r = bottom ? Rectangle.FromLTRB(r.Left, r.Top, r.Right, (int)y - 4) : Rectangle.FromLTRB(r.Left, r.Top, (int)x, r.Bottom);
            for (int k = 0; k < items.Count; k++)
            {
                var s = Series[items[k]];
                using var pen = new Pen(SeriesColor(items[k]), Math.Min(s.BorderWidth, 4)) { DashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), s.BorderDashStyle.ToString()) };
                g.DrawLine(pen, x + 4, y + lineHeight / 2, x + 26, y + lineHeight / 2);
                g.DrawString(s.Name, Font, Brushes.Black, x + 30, y + 2);
                if (bottom) x += widths[k];
                else y += lineHeight;
            }
        }

        if (ChartAreas.Count == 0) return;
        var area = ChartAreas[0];
        bool xTitle = area.AxisX.Title != "" && area.AxisX.Enabled != AxisEnabled.False, yTitle = area.AxisY.Title != "";
        r = Rectangle.FromLTRB(r.Left + (yTitle ? Font.Height + 4 : 0), r.Top, r.Right, r.Bottom - (xTitle ? Font.Height + 4 : 0));
        if (r.Width < 1 || r.Height < 1) return;
        plot?.Dispose();
        plot = BuildPlot(area);
        origin = r.Location;
        using (var stream = new MemoryStream(plot.GetImageBytes(r.Width, r.Height, SP.ImageFormat.Png)))
        using (var image = new Bitmap(stream))
            g.DrawImage(image, r.Location);

        var data = plot.LastRender.DataRect;
        if (xTitle)
            DrawText(g, area.AxisX, r.Left + data.HorizontalCenter, r.Bottom + Font.Height / 2 + 2, 0);
        if (yTitle)
            DrawText(g, area.AxisY, r.Left - Font.Height / 2 - 2, r.Top + data.VerticalCenter, -90);
    }

    private void DrawText(Graphics g, Axis axis, float x, float y, float angle)
    {
        var state = g.Save();
        g.TranslateTransform(x, y);
        g.RotateTransform(angle);
        using var brush = new SolidBrush(axis.TitleForeColor);
        g.DrawString(axis.Title, Font, brush, 0, 0, Centered);
        g.Restore(state);
    }

    private SP.Plot BuildPlot(ChartArea area)
    {
        var plot = new SP.Plot();
        plot.FigureBackground.Color = C(BackColor);
        plot.DataBackground.Color = C(area.BackColor.IsEmpty ? BackColor : area.BackColor);
        for (int i = 0; i < Series.Count; i++)
        {
            var s = Series[i];
            if (!s.Enabled || s.Points.Count == 0) continue;
            var line = plot.Add.Scatter(s.Points.Select(p => p.XValue).ToArray(), s.Points.Select(p => p.YValues[0]).ToArray(), C(SeriesColor(i)));
            line.LineWidth = s.BorderWidth;
            line.Smooth = s.ChartType == SeriesChartType.Spline;
            line.LinePattern = s.BorderDashStyle switch
            {
                ChartDashStyle.Dash => SP.LinePattern.Dashed,
                ChartDashStyle.Dot => SP.LinePattern.Dotted,
                ChartDashStyle.DashDot => new SP.LinePattern([8, 4, 2, 4], 0, "DashDot"),
                _ => SP.LinePattern.Solid,
            };
            line.MarkerShape = s.MarkerStyle switch
            {
                MarkerStyle.Square => SP.MarkerShape.FilledSquare,
                MarkerStyle.Circle => SP.MarkerShape.FilledCircle,
                MarkerStyle.Diamond => SP.MarkerShape.FilledDiamond,
                MarkerStyle.Triangle => SP.MarkerShape.FilledTriangleUp,
                _ => SP.MarkerShape.None,
            };
            line.MarkerSize = s.MarkerSize;
        }

        // Data limits, overridden by the axis minimum and maximum that are set.
        plot.Axes.AutoScale();
        var auto = plot.Axes.GetLimits();
        static double Or(double set, double auto) => double.IsNaN(set) ? auto : set;
        plot.Axes.SetLimits(Or(area.AxisX.Minimum, auto.Left), Or(area.AxisX.Maximum, auto.Right),
            Or(area.AxisY.Minimum, auto.Bottom), Or(area.AxisY.Maximum, auto.Top));
        bool dates = area.AxisX.IntervalType == DateTimeIntervalType.Hours || Series.Any(s => s.XValueType == ChartValueType.DateTime);
        Configure(area.AxisX, plot.Axes.Bottom, plot.Grid.XAxisStyle, dates);
        Configure(area.AxisY, plot.Axes.Left, plot.Grid.YAxisStyle, false);
        plot.Axes.Top.FrameLineStyle.Color = C(area.AxisX2.LineColor);
        plot.Axes.Right.FrameLineStyle.Color = C(area.AxisY2.LineColor);
        if (!double.IsNaN(area.CursorX.Position))
            plot.Add.VerticalLine(area.CursorX.Position, 1, C(area.CursorX.LineColor));
        return plot;
    }

    private static void Configure(Axis axis, SP.IAxis target, SP.GridStyle grid, bool dates)
    {
        target.IsVisible = axis.Enabled != AxisEnabled.False;
        target.FrameLineStyle.Color = C(axis.LineColor);
        var labels = target.TickLabelStyle;
        labels.IsVisible = axis.LabelStyle.Enabled;
        labels.ForeColor = C(axis.LabelStyle.ForeColor);
        if (axis.LabelStyle.Angle != 0)
        {
            labels.Rotation = axis.LabelStyle.Angle;
            labels.Alignment = SP.Alignment.MiddleRight;
            target.MinimumSize = 50;
        }
        grid.MajorLineStyle.Width = axis.MajorGrid.Enabled ? 1 : 0;
        grid.MajorLineStyle.Color = C(axis.MajorGrid.LineColor);
        grid.MinorLineStyle.Width = axis.MinorGrid.Enabled ? 1 : 0;
        grid.MinorLineStyle.Color = C(axis.MinorGrid.LineColor);
        target.MajorTickStyle.Color = C(axis.MajorTickMark.LineColor);
        target.MinorTickStyle.Color = C(axis.MinorTickMark.LineColor);
        if (!axis.MinorTickMark.Enabled) target.MinorTickStyle.Length = 0;

        string Format(double v) => dates ? DateTime.FromOADate(v).ToString(axis.LabelStyle.Format) : Math.Round(v, 9).ToString(axis.LabelStyle.Format);
        // A fixed interval (in hours on a date axis) gives ticks at its multiples; otherwise ScottPlot places them.
        double step = axis.Interval / (axis.IntervalType == DateTimeIntervalType.Hours ? 24 : 1);
        if (step > 0 && (target.Max - target.Min) / step <= 100)
        {
            var ticks = new List<double>();
            for (double k = Math.Ceiling(target.Min / step - 1e-6); k * step <= target.Max + step * 1e-6; k++)
                ticks.Add(Math.Min(Math.Max(k * step, target.Min), target.Max)); // keeps rounding from dropping edge ticks
            target.SetTicks(ticks.ToArray(), ticks.Select(Format).ToArray());
        }
        else
            target.TickGenerator = new SP.TickGenerators.NumericAutomatic { LabelFormatter = Format };
    }
}
