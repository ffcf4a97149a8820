// Stand-in for LiveCharts.Wpf's Gauge control, which the package registry does not serve.
// It holds only the members ACCWidgets uses and draws the gauge's share of its range as a ring.
using System;
using System.Windows;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class Gauge : FrameworkElement
    {
        public static readonly DependencyProperty Uses360ModeProperty = DependencyProperty.Register(
            nameof(Uses360Mode), typeof(bool), typeof(Gauge), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty FromProperty = DependencyProperty.Register(
            nameof(From), typeof(double), typeof(Gauge), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ToProperty = DependencyProperty.Register(
            nameof(To), typeof(double), typeof(Gauge), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(Gauge), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public bool Uses360Mode
        {
            get { return (bool)GetValue(Uses360ModeProperty); }
            set { SetValue(Uses360ModeProperty, value); }
        }

        public double From
        {
            get { return (double)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public double To
        {
            get { return (double)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Draws only a grey track and a blue arc in fixed colours, with no text or animation. The
        /// LiveCharts Gauge also shows its value and From/To labels, animates changes and lets its
        /// fills be set.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            double size = Math.Min(ActualWidth, ActualHeight);
            if (size <= 0) return;
            double thickness = size * 0.05;
            double radius = (size - thickness) / 2;
            Point centre = new Point(ActualWidth / 2, ActualHeight / 2);

            // In 360 mode the ring starts at the top and runs clockwise all the way round; otherwise
            // it is a half ring from the left over the top to the right.
            double start = Uses360Mode ? 0 : -90;
            double span = Uses360Mode ? 360 : 180;
            double share = To == From ? 0 : Math.Max(0, Math.Min(1, (Value - From) / (To - From)));

            DrawArc(drawingContext, new Pen(Brushes.LightGray, thickness), centre, radius, start, span);
            if (share > 0)
            {
                DrawArc(drawingContext, new Pen(Brushes.SteelBlue, thickness), centre, radius, start, span * share);
            }
        }

        private static void DrawArc(DrawingContext drawingContext, Pen pen, Point centre, double radius, double start, double sweep)
        {
            if (sweep >= 360)
            {
                drawingContext.DrawEllipse(null, pen, centre, radius, radius);
                return;
            }

            // Angles are in degrees, clockwise from the top.
            Func<double, Point> at = degrees => new Point(
                centre.X + radius * Math.Sin(degrees * Math.PI / 180),
                centre.Y - radius * Math.Cos(degrees * Math.PI / 180));

            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(at(start), false, false);
                context.ArcTo(at(start + sweep), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true, false);
            }
            geometry.Freeze();
            drawingContext.DrawGeometry(null, pen, geometry);
        }
    }
}
