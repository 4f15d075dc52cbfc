// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono implementation is
// empty (it throws NotImplementedException). It has only the members that Form107, Form108,
// Form114 and Form116 use. This file holds the chart elements; Chart.cs draws them, mostly
// through ScottPlot. X values of DateTime points are stored as OLE Automation dates, as in the original.
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting;

public enum SeriesChartType { Line, Spline }
public enum ChartDashStyle { Dash, DashDot, Dot, Solid }
public enum MarkerStyle { None, Square, Circle, Diamond, Triangle }
public enum ChartValueType { Auto, DateTime }
public enum DateTimeIntervalType { Auto, Hours }
public enum AxisEnabled { Auto, True, False }
// The names match ScottPlot.Edge, where Chart.cs places the legend.
public enum Docking { Top, Right, Bottom }

public abstract class ChartNamedElement
{
    internal Chart Chart;
    public string Name { get; set; } = "";
}

/// <summary>A list of chart elements that can also be looked up by name. Any change repaints the chart.</summary>
public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
{
    private readonly Chart chart;
    internal ChartNamedElementCollection(Chart chart) => this.chart = chart;

    public T this[string name] => FindByName(name) ?? throw new ArgumentException($"No chart element named '{name}'.");
    public T FindByName(string name) => this.FirstOrDefault(e => e.Name == name);
    public int IndexOf(string name) => IndexOf(FindByName(name));

    protected override void InsertItem(int index, T item)
    {
        item.Chart = chart;
        base.InsertItem(index, item);
        chart.Invalidate();
    }

    protected override void ClearItems()
    {
        base.ClearItems();
        chart.Invalidate();
    }
}

public class TitleCollection : ChartNamedElementCollection<Title>
{
    internal TitleCollection(Chart chart) : base(chart) { }

    /// <summary>The string is both the new title's name and the text it shows.</summary>
    public Title Add(string text)
    {
        var title = new Title { Name = text, Text = text };
        Add(title);
        return title;
    }
}

public class Title : ChartNamedElement
{
    public string Text { get; set; } = "";
    public Docking Docking { get; set; } = Docking.Top;
    public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
    public Font Font { get; set; }
    public Color ForeColor { get; set; } = Color.Black;
}

public class Legend : ChartNamedElement
{
    public bool Enabled { get; set; } = true;
    public Docking Docking { get; set; } = Docking.Right;
}

/// <summary>Accepted for the designer code; ScottPlot lays out the plot area itself.</summary>
public class ElementPosition
{
    public ElementPosition() { }
    public ElementPosition(float x, float y, float width, float height) { }
    public bool Auto { get; set; } = true;
}

public class ChartArea : ChartNamedElement
{
    public ChartArea()
    {
        AxisX = new Axis(this, true);
        AxisY = new Axis(this, false);
        AxisX2 = new Axis(this, true);
        AxisY2 = new Axis(this, false);
        CursorX = new Cursor(this);
    }

    public Axis AxisX { get; }
    public Axis AxisY { get; }
    public Axis AxisX2 { get; }
    public Axis AxisY2 { get; }
    public Cursor CursorX { get; }
    public Color BackColor { get; set; }
    public ElementPosition Position { get; set; } = new();
    public ElementPosition InnerPlotPosition { get; } = new();
}

public class Axis
{
    private readonly ChartArea area;
    private readonly bool isX;
    internal Axis(ChartArea area, bool isX) => (this.area, this.isX) = (area, isX);

    public AxisEnabled Enabled { get; set; }
    public double Minimum { get; set; } = double.NaN;
    public double Maximum { get; set; } = double.NaN;
    /// <summary>0 means automatic ticks.</summary>
    public double Interval { get; set; }
    public DateTimeIntervalType IntervalType { get; set; }
    public bool IsLabelAutoFit { get; set; } = true;
    public LabelStyle LabelStyle { get; } = new();
    public Grid MajorGrid { get; } = new(true);
    public Grid MinorGrid { get; } = new(false);
    public TickMark MajorTickMark { get; } = new(true);
    public TickMark MinorTickMark { get; } = new(false);
    public string Title { get; set; } = "";
    public Color TitleForeColor { get; set; } = Color.Black;
    public Color LineColor { get; set; } = Color.Black;

    /// <summary>Maps a client pixel to an axis value through the last drawn plot; NaN before the first paint.</summary>
    public double PixelPositionToValue(double position)
    {
        var c = area.Chart?.CoordinatesAt(position, position);
        return c == null ? double.NaN : isX ? c.Value.X : c.Value.Y;
    }
}

public class LabelStyle
{
    public bool Enabled { get; set; } = true;
    public int Angle { get; set; }
    public string Format { get; set; } = "";
    public Color ForeColor { get; set; } = Color.Black;
}

public class Grid
{
    internal Grid(bool enabled) => Enabled = enabled;
    public bool Enabled { get; set; }
    public Color LineColor { get; set; } = Color.Black;
}

public class TickMark : Grid
{
    internal TickMark(bool enabled) : base(enabled) { }
}

/// <summary>A vertical line at Position; with IsUserEnabled a click in the plot area moves it.</summary>
public class Cursor
{
    private readonly ChartArea area;
    internal Cursor(ChartArea area) => this.area = area;

    internal double Position { get; private set; } = double.NaN;
    /// <summary>Positions snap to multiples of this; 0 turns snapping off.</summary>
    public double Interval { get; set; } = 1;
    public bool IsUserEnabled { get; set; }
    public bool IsUserSelectionEnabled { get; set; }
    public Color LineColor { get; set; } = Color.Red;

    public void SetCursorPosition(double position)
    {
        Position = Interval > 0 ? Math.Round(position / Interval) * Interval : position;
        area.Chart?.Invalidate();
    }
}

public class Series : ChartNamedElement
{
    public Series() => Points = new DataPointCollection(this);
    public Series(string name) : this() => Name = name;

    public DataPointCollection Points { get; }
    public SeriesChartType ChartType { get; set; }
    public bool Enabled { get; set; } = true;
    /// <summary>Empty means a colour from the palette.</summary>
    public Color Color { get; set; }
    public Color BorderColor { get; set; }
    public int BorderWidth { get; set; } = 1;
    public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
    public MarkerStyle MarkerStyle { get; set; }
    public int MarkerSize { get; set; } = 5;
    public ChartValueType XValueType { get; set; }
    public int YValuesPerPoint { get; set; } = 1;
    public Color ShadowColor { get; set; }
    public string ChartArea { get; set; } = "";
    public string Legend { get; set; } = "";
}

public class DataPointCollection : Collection<DataPoint>
{
    private readonly Series series;
    internal DataPointCollection(Series series) => this.series = series;

    public int AddXY(double x, double y)
    {
        Add(new DataPoint(x, y));
        return Count - 1;
    }

    public int AddXY(DateTime x, double y) => AddXY(x.ToOADate(), y);

    protected override void InsertItem(int index, DataPoint item)
    {
        base.InsertItem(index, item);
        series.Chart?.Invalidate();
    }

    protected override void ClearItems()
    {
        base.ClearItems();
        series.Chart?.Invalidate();
    }
}

public class DataPoint
{
    public DataPoint(double x, double y) => (XValue, YValues) = (x, [y]);
    public double XValue { get; set; }
    public double[] YValues { get; set; }
}

public class HitTestResult
{
    /// <summary>Null when the pixel is outside the plot area.</summary>
    public ChartArea ChartArea { get; internal set; }
    public Series Series { get; internal set; }
    /// <summary>-1 when no point is near the pixel.</summary>
    public int PointIndex { get; internal set; } = -1;
}
