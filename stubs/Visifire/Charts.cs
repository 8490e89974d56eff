// Stand-in for the Visifire chart library (namespace Visifire.Charts), which cannot be had here.
// It holds only the types and members the program calls. The Chart keeps its titles, axes, series
// and points and draws them plainly with WPF drawing calls: columns, lines (Line, QuickLine, Spline,
// StepLine), a filled area (StackedArea), pie and doughnut, and radar. Theme, View3D and the
// animation, indicator, toolbar, zooming and scrolling switches are kept but not drawn.
// A series with a DataSource makes one point per item: DataMappings name the point member
// (YValue, also written "Value"; AxisXLabel; LabelText; MarkerType, "Square" or else a circle; MarkerColor,
// a colour name) and the item member (Path) it is read from;
// a point member with no mapping is read from the item member of the same name when there is one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Visifire.Charts
{
    public enum RenderAs { Column, Line, QuickLine, Spline, StepLine, StackedArea, Pie, Doughnut, Radar, RadarArea, RadarLine }

    /// <summary>
    /// Base of the chart parts: tells the chart that something it draws has changed.
    /// </summary>
    public abstract class ChartPart
    {
        internal event Action Changed;

        internal void OnChanged()
        {
            if (Changed != null) Changed();
        }

        internal static ObservableCollection<T> Watch<T>(Action changed) where T : ChartPart
        {
            var items = new ObservableCollection<T>();
            items.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (ChartPart part in e.NewItems) { part.Changed -= changed; part.Changed += changed; }
                }
                changed();
            };
            return items;
        }
    }

    public class Title : ChartPart
    {
        private string _text;
        public string Text { get { return _text; } set { _text = value; OnChanged(); } }
    }

    public class AxisLabels : ChartPart
    {
        private double _angle;
        public double Angle { get { return _angle; } set { _angle = value; OnChanged(); } }
    }

    public class Axis : ChartPart
    {
        private string _title;
        private AxisLabels _axisLabels;
        public string Title { get { return _title; } set { _title = value; OnChanged(); } }
        public double ScrollBarOffset { get; set; }
        public AxisLabels AxisLabels
        {
            get { return _axisLabels; }
            set { _axisLabels = value; if (value != null) { value.Changed -= OnChanged; value.Changed += OnChanged; } OnChanged(); }
        }
    }

    public class DataPoint : ChartPart
    {
        private string _axisXLabel, _labelText, _markerType;
        private double _yValue;
        private Brush _markerColor;
        public string AxisXLabel { get { return _axisXLabel; } set { _axisXLabel = value; OnChanged(); } }
        public double YValue { get { return _yValue; } set { _yValue = value; OnChanged(); } }
        public string LabelText { get { return _labelText; } set { _labelText = value; OnChanged(); } }
        public string MarkerType { get { return _markerType; } set { _markerType = value; OnChanged(); } }
        public Brush MarkerColor { get { return _markerColor; } set { _markerColor = value; OnChanged(); } }
    }

    public class DataMapping : ChartPart
    {
        public string MemberName { get; set; }
        public string Path { get; set; }
    }

    public class DataSeries : ChartPart
    {
        private RenderAs _renderAs;
        private bool? _labelEnabled;
        private double _markerSize = 8, _lineThickness = 2;
        private object _dataSource;

        public DataSeries()
        {
            DataPoints = Watch<DataPoint>(OnChanged);
            DataMappings = Watch<DataMapping>(OnChanged);
        }

        public RenderAs RenderAs { get { return _renderAs; } set { _renderAs = value; OnChanged(); } }
        public bool? LabelEnabled { get { return _labelEnabled; } set { _labelEnabled = value; OnChanged(); } }
        public double MarkerSize { get { return _markerSize; } set { _markerSize = value; OnChanged(); } }
        public double LineThickness { get { return _lineThickness; } set { _lineThickness = value; OnChanged(); } }
        public Collection<DataPoint> DataPoints { get; private set; }
        public Collection<DataMapping> DataMappings { get; private set; }

        /// <summary>
        /// A list of items, one point each; a collection that notifies redraws the chart when it changes.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                var old = _dataSource as INotifyCollectionChanged;
                if (old != null) old.CollectionChanged -= SourceChanged;
                _dataSource = value;
                var now = value as INotifyCollectionChanged;
                if (now != null) now.CollectionChanged += SourceChanged;
                OnChanged();
            }
        }

        private void SourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnChanged();
        }

        /// <summary>
        /// The points to draw: DataPoints, or one point per DataSource item.
        /// </summary>
        internal List<DataPoint> Points()
        {
            var source = _dataSource as IEnumerable;
            if (source == null) return DataPoints.ToList();
            var points = new List<DataPoint>();
            foreach (object item in source)
            {
                object y = Read(item, PathOf("YValue", "Value")), x = Read(item, PathOf("AxisXLabel")), label = Read(item, PathOf("LabelText"));
                object marker = Read(item, PathOf("MarkerType")), colour = Read(item, PathOf("MarkerColor"));
                points.Add(new DataPoint
                {
                    YValue = y == null ? 0 : Convert.ToDouble(y, CultureInfo.InvariantCulture),
                    AxisXLabel = x == null ? null : x.ToString(),
                    LabelText = label == null ? null : label.ToString(),
                    MarkerType = marker == null ? null : marker.ToString(),
                    MarkerColor = colour == null ? null : colour as Brush ?? (Brush)new BrushConverter().ConvertFromString(colour.ToString())
                });
            }
            return points;
        }

        private string PathOf(params string[] memberNames)
        {
            return DataMappings.Where(m => memberNames.Contains(m.MemberName)).Select(m => m.Path).FirstOrDefault() ?? memberNames[0];
        }

        private static object Read(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path)) return null;
            var property = item.GetType().GetProperty(path);
            if (property != null) return property.GetValue(item);
            var field = item.GetType().GetField(path);
            return field == null ? null : field.GetValue(item);
        }
    }

    public class Chart : Control
    {
        private static readonly Brush[] Palette =
        {
            Brushes.SteelBlue, Brushes.IndianRed, Brushes.SeaGreen, Brushes.Orange, Brushes.MediumPurple,
            Brushes.Goldenrod, Brushes.CadetBlue, Brushes.Tomato, Brushes.OliveDrab, Brushes.SlateGray
        };

        public Chart()
        {
            Action changed = InvalidateVisual;
            AxesX = ChartPart.Watch<Axis>(changed);
            AxesY = ChartPart.Watch<Axis>(changed);
            Titles = ChartPart.Watch<Title>(changed);
            Series = ChartPart.Watch<DataSeries>(changed);
            ClipToBounds = true;
        }

        public bool AnimationEnabled { get; set; }
        public bool AnimatedUpdate { get; set; }
        public bool IndicatorEnabled { get; set; }
        public bool ToolBarEnabled { get; set; }
        public bool ZoomingEnabled { get; set; }
        public bool ScrollingEnabled { get; set; }
        public string Theme { get; set; }
        public bool View3D { get; set; }
        public Collection<Axis> AxesX { get; private set; }
        public Collection<Axis> AxesY { get; private set; }
        public Collection<Title> Titles { get; private set; }
        public Collection<DataSeries> Series { get; private set; }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Background ?? Brushes.White, null, new Rect(RenderSize));
            var area = new Rect(Padding.Left, Padding.Top,
                Math.Max(0, ActualWidth - Padding.Left - Padding.Right), Math.Max(0, ActualHeight - Padding.Top - Padding.Bottom));
            // Only the first title is drawn in this stub, centred at the top. Visifire draws every
            // Title in the collection.
            if (Titles.Count > 0 && !string.IsNullOrEmpty(Titles[0].Text))
            {
                var title = Text(Titles[0].Text, 15);
                dc.DrawText(title, new Point(area.Left + (area.Width - title.Width) / 2, area.Top));
                area = Shrink(area, 0, title.Height + 8, 0, 0);
            }
            var series = Series.Select(s => new { Series = s, Points = s.Points() }).Where(s => s.Points.Count > 0).ToList();
            if (series.Count == 0 || area.Width < 40 || area.Height < 40) return;
            var first = series[0].Series;
            // Pie, doughnut and radar charts use only the first series that has points, and any
            // other series are not drawn. Visifire draws each radar series over the same axes.
            if (first.RenderAs == RenderAs.Pie || first.RenderAs == RenderAs.Doughnut)
            {
                DrawPie(dc, area, first, series[0].Points);
            }
            else if (first.RenderAs == RenderAs.Radar || first.RenderAs == RenderAs.RadarArea || first.RenderAs == RenderAs.RadarLine)
            {
                DrawRadar(dc, area, first, series[0].Points);
            }
            else
            {
                DrawCartesian(dc, area, series.Select(s => Tuple.Create(s.Series, s.Points)).ToList());
            }
        }

        private void DrawCartesian(DrawingContext dc, Rect area, List<Tuple<DataSeries, List<DataPoint>>> series)
        {
            // Only the first X axis and the first Y axis are read here, so any further axes in the
            // collections have no effect. Visifire can place a secondary axis from these
            // collections.
            Axis axisX = AxesX.FirstOrDefault(), axisY = AxesY.FirstOrDefault();
            double angle = axisX != null && axisX.AxisLabels != null ? axisX.AxisLabels.Angle : 0;
            if (axisY != null && !string.IsNullOrEmpty(axisY.Title))
            {
                var title = Text(axisY.Title, 12);
                dc.PushTransform(new RotateTransform(-90, area.Left, area.Top + area.Height / 2));
                dc.DrawText(title, new Point(area.Left - title.Width / 2, area.Top + area.Height / 2));
                dc.Pop();
                area = Shrink(area, title.Height + 4, 0, 0, 0);
            }
            if (axisX != null && !string.IsNullOrEmpty(axisX.Title))
            {
                var title = Text(axisX.Title, 12);
                dc.DrawText(title, new Point(area.Left + (area.Width - title.Width) / 2, area.Bottom - title.Height));
                area = Shrink(area, 0, 0, 0, title.Height + 4);
            }
            double max = Math.Max(0, series.SelectMany(s => s.Item2).Max(p => p.YValue));
            double min = Math.Min(0, series.SelectMany(s => s.Item2).Min(p => p.YValue));
            if (max == min) max = min + 1;
            int count = series.Max(s => s.Item2.Count);
            List<DataPoint> labels = series.First(s => s.Item2.Count == count).Item2;
            double labelHeight = angle == 0 ? 18 : 50;
            var plot = Shrink(area, 44, 8, 8, labelHeight);
            if (plot.Width < 10 || plot.Height < 10) return;
            Func<double, double> toY = v => plot.Bottom - (v - min) / (max - min) * plot.Height;
            double slot = plot.Width / count;
            var gridPen = new Pen(Brushes.Gainsboro, 1);
            // The Y axis is always divided into five equal steps between min and max. For example,
            // values from 0 to 7 give gridlines at 0, 1.4, 2.8, 4.2, 5.6 and 7. Visifire chooses
            // its own axis interval.
            for (int i = 0; i <= 5; i++)
            {
                double value = min + (max - min) * i / 5, y = toY(value);
                dc.DrawLine(gridPen, new Point(plot.Left, y), new Point(plot.Right, y));
                var text = Text(Math.Round(value, 2).ToString(CultureInfo.CurrentCulture), 10);
                dc.DrawText(text, new Point(plot.Left - text.Width - 4, y - text.Height / 2));
            }
            dc.DrawLine(new Pen(Brushes.Gray, 1), new Point(plot.Left, toY(0)), new Point(plot.Right, toY(0)));
            int step = Math.Max(1, (int)Math.Ceiling(count * 14 / plot.Width));
            for (int i = 0; i < count; i += step)
            {
                var text = Text(labels[i].AxisXLabel ?? (i + 1).ToString(), 10);
                var at = new Point(plot.Left + slot * (i + 0.5), plot.Bottom + 3);
                dc.PushTransform(new RotateTransform(angle, at.X, at.Y));
                dc.DrawText(text, angle == 0 ? new Point(at.X - text.Width / 2, at.Y) : new Point(at.X - text.Width, at.Y));
                dc.Pop();
            }
            for (int s = 0; s < series.Count; s++)
            {
                DataSeries data = series[s].Item1;
                List<DataPoint> points = series[s].Item2;
                Brush brush = Palette[s % Palette.Length];
                var centres = points.Select((p, i) => new Point(plot.Left + slot * (i + 0.5), toY(p.YValue))).ToList();
                if (data.RenderAs == RenderAs.Column)
                {
                    double width = slot * 0.7 / series.Count;
                    for (int i = 0; i < points.Count; i++)
                    {
                        double left = plot.Left + slot * i + slot * 0.15 + width * s;
                        dc.DrawRectangle(brush, null, new Rect(new Point(left, toY(0)), new Point(left + width, centres[i].Y)));
                        centres[i] = new Point(left + width / 2, centres[i].Y);
                    }
                }
                else
                {
                    // Spline and QuickLine are joined with straight segments here, the same as
                    // Line. Visifire draws a Spline as a smooth curve through the points.
                    var line = new List<Point>();
                    for (int i = 0; i < centres.Count; i++)
                    {
                        if (data.RenderAs == RenderAs.StepLine && i > 0) line.Add(new Point(centres[i].X, centres[i - 1].Y));
                        line.Add(centres[i]);
                    }
                    // Areas are not stacked in this stub. Each series is filled from zero up to
                    // its own values, and the scale uses each value alone. Visifire's StackedArea
                    // places each series on top of the ones before it.
                    if (data.RenderAs == RenderAs.StackedArea)
                    {
                        line.Add(new Point(centres.Last().X, toY(0)));
                        line.Insert(0, new Point(centres[0].X, toY(0)));
                        dc.DrawGeometry(Fade(brush), new Pen(brush, data.LineThickness), Shape(line, true));
                    }
                    else
                    {
                        dc.DrawGeometry(null, new Pen(brush, data.LineThickness), Shape(line, false));
                        for (int i = 0; i < centres.Count; i++)
                        {
                            Brush fill = points[i].MarkerColor ?? Brushes.White;
                            double r = data.MarkerSize / 3;
                            // Only "Square" gives a different marker here, and every other
                            // MarkerType value is drawn as a circle. Visifire draws its other
                            // marker shapes as well, such as triangle and diamond.
                            if (points[i].MarkerType == "Square") dc.DrawRectangle(fill, new Pen(brush, 1.5), new Rect(centres[i].X - r, centres[i].Y - r, 2 * r, 2 * r));
                            else dc.DrawEllipse(fill, new Pen(brush, 1.5), centres[i], r, r);
                        }
                    }
                }
                if (data.LabelEnabled == true)
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        var text = Text(points[i].LabelText ?? points[i].YValue.ToString(CultureInfo.CurrentCulture), 10);
                        dc.DrawText(text, new Point(centres[i].X - text.Width / 2, centres[i].Y - text.Height - 2));
                    }
                }
            }
        }

        private void DrawPie(DrawingContext dc, Rect area, DataSeries data, List<DataPoint> points)
        {
            double total = points.Sum(p => Math.Max(0, p.YValue));
            if (total <= 0) return;
            double radius = Math.Min(area.Width, area.Height) / 2 * 0.8;
            var centre = new Point(area.Left + area.Width / 2, area.Top + area.Height / 2);
            double start = -90;
            for (int i = 0; i < points.Count; i++)
            {
                double sweep = Math.Max(0, points[i].YValue) / total * 360;
                if (sweep <= 0) continue;
                Brush brush = Palette[i % Palette.Length];
                if (sweep >= 359.99)
                {
                    dc.DrawEllipse(brush, new Pen(Brushes.White, 1), centre, radius, radius);
                }
                else
                {
                    var wedge = new StreamGeometry();
                    using (var g = wedge.Open())
                    {
                        g.BeginFigure(centre, true, true);
                        g.LineTo(OnCircle(centre, radius, start), true, false);
                        g.ArcTo(OnCircle(centre, radius, start + sweep), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true, false);
                    }
                    dc.DrawGeometry(brush, new Pen(Brushes.White, 1), wedge);
                }
                var text = Text(points[i].LabelText ?? points[i].AxisXLabel ?? points[i].YValue.ToString(CultureInfo.CurrentCulture), 10);
                var at = OnCircle(centre, radius + 12, start + sweep / 2);
                if (data.LabelEnabled != false) dc.DrawText(text, new Point(at.X - text.Width / 2, at.Y - text.Height / 2));
                start += sweep;
            }
            if (data.RenderAs == RenderAs.Doughnut) dc.DrawEllipse(Background ?? Brushes.White, null, centre, radius / 2, radius / 2);
        }

        private void DrawRadar(DrawingContext dc, Rect area, DataSeries data, List<DataPoint> points)
        {
            double max = Math.Max(points.Max(p => p.YValue), 1e-9);
            double radius = Math.Min(area.Width, area.Height) / 2 * 0.8;
            var centre = new Point(area.Left + area.Width / 2, area.Top + area.Height / 2);
            var gridPen = new Pen(Brushes.Gainsboro, 1);
            var corners = new List<Point>();
            for (int i = 0; i < points.Count; i++)
            {
                double angle = -90 + 360.0 * i / points.Count;
                dc.DrawLine(gridPen, centre, OnCircle(centre, radius, angle));
                var text = Text(points[i].AxisXLabel ?? (i + 1).ToString(), 10);
                var at = OnCircle(centre, radius + 12, angle);
                dc.DrawText(text, new Point(at.X - text.Width / 2, at.Y - text.Height / 2));
                corners.Add(OnCircle(centre, radius * Math.Max(0, points[i].YValue) / max, angle));
            }
            Brush brush = Palette[0];
            dc.DrawGeometry(data.RenderAs == RenderAs.RadarLine ? null : Fade(brush), new Pen(brush, data.LineThickness), Shape(corners, true));
            if (data.LabelEnabled == true)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    var text = Text(points[i].LabelText ?? points[i].YValue.ToString(CultureInfo.CurrentCulture), 10);
                    dc.DrawText(text, new Point(corners[i].X - text.Width / 2, corners[i].Y - text.Height - 2));
                }
            }
        }

        private FormattedText Text(string text, double size)
        {
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), size, Foreground ?? Brushes.Black,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        private static Rect Shrink(Rect rect, double left, double top, double right, double bottom)
        {
            return new Rect(rect.Left + left, rect.Top + top, Math.Max(0, rect.Width - left - right), Math.Max(0, rect.Height - top - bottom));
        }

        private static Point OnCircle(Point centre, double radius, double degrees)
        {
            double radians = degrees * Math.PI / 180;
            return new Point(centre.X + radius * Math.Cos(radians), centre.Y + radius * Math.Sin(radians));
        }

        private static Geometry Shape(List<Point> points, bool closed)
        {
            var geometry = new StreamGeometry();
            using (var g = geometry.Open())
            {
                g.BeginFigure(points[0], closed, closed);
                g.PolyLineTo(points.Skip(1).ToList(), true, true);
            }
            return geometry;
        }

        private static Brush Fade(Brush brush)
        {
            var faded = brush.Clone();
            faded.Opacity = 0.35;
            return faded;
        }
    }
}
