// Stand-in for LiveCharts.Wpf 0.9, which the package registry does not serve. It holds only the
// members Weather.Client uses, and draws the first series as a line with the x axis labels under it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LiveCharts
{
    public class ChartValues<T> : ObservableCollection<T>
    {
    }
}

namespace LiveCharts.Wpf
{
    public class SeriesCollection : List<LineSeries>
    {
    }

    public class AxesCollection : List<Axis>
    {
    }

    public class LineSeries : DependencyObject
    {
        public static readonly DependencyProperty ValuesProperty = DependencyProperty.Register(
            nameof(Values), typeof(IList), typeof(LineSeries), new PropertyMetadata(null, OnValuesChanged));

        public IList Values
        {
            get => (IList)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }

        internal event Action Changed;

        private static void OnValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (LineSeries)d;
            if (e.OldValue is INotifyCollectionChanged oldValues)
                oldValues.CollectionChanged -= series.ValuesCollectionChanged;
            if (e.NewValue is INotifyCollectionChanged newValues)
                newValues.CollectionChanged += series.ValuesCollectionChanged;
            series.Changed?.Invoke();
        }

        private void ValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Changed?.Invoke();
    }

    public class Axis : DependencyObject
    {
        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis));

        public IList<string> Labels
        {
            get => (IList<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }
    }

    /// <summary>
    /// Spreads the points evenly over its width, the values on top and the labels at the bottom.
    /// Its one visual child is the canvas it draws on.
    /// </summary>
    public class CartesianChart : Decorator
    {
        private readonly Canvas canvas = new Canvas();
        private bool redrawPending;

        public CartesianChart()
        {
            Child = canvas;
        }

        public SeriesCollection Series { get; set; } = new SeriesCollection();

        public AxesCollection AxisX { get; set; } = new AxesCollection();

        /// <summary>
        /// Never read in this stub, while LiveCharts shows this control as the tooltip for the
        /// point under the mouse.
        /// </summary>
        public UserControl DataTooltip { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Only series present at initialisation trigger a redraw when their values change,
            // while LiveCharts also follows series added to or removed from its collection later.
            foreach (var series in Series)
                series.Changed += Redraw;
            Redraw();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Redraw();
        }

        /// <summary>
        /// Draws once after the current changes, so labels filled after the values are read too.
        /// </summary>
        private void Redraw()
        {
            if (redrawPending)
                return;
            redrawPending = true;
            Dispatcher.BeginInvoke(new Action(Draw));
        }

        private void Draw()
        {
            redrawPending = false;
            canvas.Children.Clear();
            // Only the first series is drawn, with no axis lines, grid or legend; LiveCharts draws
            // every series and its axes.
            var values = Series.FirstOrDefault()?.Values?.Cast<object>().Select(Convert.ToDouble).ToList();
            if (values == null || values.Count == 0)
                return;
            var labels = AxisX.FirstOrDefault()?.Labels;
            double step = ActualWidth / values.Count, min = values.Min(), range = Math.Max(values.Max() - min, 1);
            double top = 20, height = Math.Max(ActualHeight - 50, 1);
            var line = new Polyline { Stroke = Brushes.White, StrokeThickness = 2 };
            for (int i = 0; i < values.Count; i++)
            {
                var point = new Point(step * (i + 0.5), top + height * (1 - (values[i] - min) / range));
                line.Points.Add(point);
                AddText(values[i].ToString("0"), point.X, point.Y - 20);
                if (labels != null && i < labels.Count)
                    AddText(labels[i], point.X, ActualHeight - 20);
            }
            canvas.Children.Add(line);
        }

        private void AddText(string text, double x, double y)
        {
            var block = new TextBlock { Text = text, Foreground = Brushes.White };
            Canvas.SetLeft(block, x - 15);
            Canvas.SetTop(block, y);
            canvas.Children.Add(block);
        }
    }
}
