/*
 * Draws a round dashboard overlay: three captions placed around a circle on a canvas, plus text
 * fields for gear, RPM and speed. SetGaugeTexts stores two lookups, one from a gauge slot to a
 * physics channel and one from that channel to its caption, then calls PrintText to rebuild the
 * captions. The Loaded handler calls PrintText again once the canvas has a real size. SetGear,
 * SetRPM and SetSpeed only write text into named elements and do not touch the canvas.
 */
using ACCLib.ACCSharedMemory;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ACCWidgets.Models;

namespace ACCWidgets
{
    /// <summary>
    /// Interaction logic for SolidGauge360_1.xaml
    /// </summary>
    public partial class SolidGauge360_1 : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Maps a physics channel to the caption shown for it. PrintText reaches it through
        /// GaugeTexts, so every channel named there must be a key here.
        /// </summary>
        public Dictionary<ACCPhysics, string> TextsDict;
        /// <summary>
        /// Maps each gauge slot to a physics channel. Gauge1, Gauge2 and Gauge3 must all be
        /// present, or PrintText throws KeyNotFoundException.
        /// </summary>
        public Dictionary<ACCGauge, ACCPhysics> GaugeTexts;

        /// <summary>
        /// Keys 0 to 8 are raw gear numbers: 0 is reverse, 1 is neutral, and any key n from 2 up
        /// shows gear n−1.
        /// </summary>
        private Dictionary<int, string> _gearText;
        public SolidGauge360_1()
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against this control itself.
            DataContext = this;

            _gearText = new Dictionary<int, string>();
            _gearText.Add(0, "R");
            _gearText.Add(1, "N");
            _gearText.Add(2, "1");
            _gearText.Add(3, "2");
            _gearText.Add(4, "3");
            _gearText.Add(5, "4");
            _gearText.Add(6, "5");
            _gearText.Add(7, "6");
            _gearText.Add(8, "7");
        }


        private void SolidGauge360_1_Loaded(object sender, RoutedEventArgs e)
        {
            // The canvas has its size only once laid out, so the texts set in the window's
            // constructor are placed again here.
            PrintText();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Both dictionaries are kept as the same instances that were passed in, so a later change
        /// to them shows only after the next PrintText.
        /// </summary>
        public void SetGaugeTexts(Dictionary<ACCPhysics, string> textsDict, Dictionary<ACCGauge, ACCPhysics> data)
        {
            TextsDict = textsDict;
            GaugeTexts = data;
            PrintText();
        }

        private void PrintText()
        {
            canGraph.Children.Clear();
            // These sizes are zero before layout, which puts every label around the point (0,0).
            double w = canGraph.ActualWidth;
            double h = canGraph.ActualHeight;
            double cx = w / 2;
            double cy = h / 2;
            int rotation_radius = 180;
            double font_size = 17;

            List<string> dataToDisplay = new List<string>();
            // The list order fixes placement: Gauge2 is drawn first, Gauge1 second and Gauge3
            // third.
            dataToDisplay.Add(TextsDict[GaugeTexts[ACCGauge.Gauge2]]);
            dataToDisplay.Add(TextsDict[GaugeTexts[ACCGauge.Gauge1]]);
            dataToDisplay.Add(TextsDict[GaugeTexts[ACCGauge.Gauge3]]);



            // Labels sit 120° apart with the first centred at 150. Each call replaces the labels
            // drawn before.
            double max = 120;
            double semiMax = max / 2;
            double startAngle = semiMax + 90;
            for (int i = 0; i < 3; i++)
            {
                // Trace: startAngle 150, 270 and 390 gives rotations of −60, −180 and −300 and
                // directions of −150°, −270° and −390°. That puts the labels upper-left, straight
                // below the centre (upside down) and upper-right, each 180 pixels out.
                double angle = 90 - startAngle;
                double rad_angle = (angle - 90) / 180 * Math.PI;

                double x = cx + rotation_radius * Math.Cos(rad_angle);
                double y = cy + rotation_radius * Math.Sin(rad_angle);

                DrawText(canGraph, dataToDisplay[i], new Point(x, y),
                    angle, font_size, HorizontalAlignment.Center, VerticalAlignment.Center);
                startAngle += max;
            }
        }

        private void DrawText(Canvas can, String text, Point location,
            double angle, double font_size,
            HorizontalAlignment halign, VerticalAlignment valign)
        {
            Label lbl = new Label();
            lbl.Foreground = Brushes.Black;
            lbl.Content = text;
            lbl.FontSize = font_size;
            can.Children.Add(lbl);

            // A zero angle gets no transform at all, so the label stays unrotated.
            if (angle != 0)
            {
                lbl.LayoutTransform =
                    new RotateTransform(angle);
            }

            // Measure the Label.
            lbl.Measure(
                new Size(Double.MaxValue, Double.MaxValue));

            // Get the position.
            double x = location.X;
            // DesiredSize comes from the unbounded Measure above and includes the LayoutTransform,
            // so these offsets centre the rotated box on the point. Left and Top leave the point
            // as the top-left corner.
            if (halign == HorizontalAlignment.Center)
            {
                x -= lbl.DesiredSize.Width / 2;
            }
            else if (halign == HorizontalAlignment.Right)
            {
                x -= lbl.DesiredSize.Width;
            }
            Canvas.SetLeft(lbl, x);

            double y = location.Y;
            if (valign == VerticalAlignment.Center)
            {
                y -= lbl.DesiredSize.Height / 2;
            }
            else if (valign == VerticalAlignment.Bottom)
            {
                y -= lbl.DesiredSize.Height;
            }
            Canvas.SetTop(lbl, y);
        }

        public void SetGear(int _gearNumber)
        {
            // Example: SetGear(3) shows "1", "2" and "3" as down, current and up.
            switch (_gearNumber)
            {
                // Values outside 0 to 8 leave all three texts unchanged.
                default:
                    break;
                case 0:
                    gearDown.Text = string.Empty;
                    gear.Text = _gearText[_gearNumber];
                    gearUp.Text = _gearText[_gearNumber + 1];
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                    gearDown.Text = _gearText[_gearNumber - 1];
                    gear.Text = _gearText[_gearNumber];
                    gearUp.Text = _gearText[_gearNumber + 1];
                    break;
                // For key 8, the seventh gear, the up text is blank.
                case 8:
                    gearDown.Text = _gearText[_gearNumber - 1];
                    gear.Text = _gearText[_gearNumber];
                    gearUp.Text = string.Empty;
                    break;
            }
        }

        public void SetRPM(int _rpm)
        {
            // The value is shown as a plain integer, with no unit or digit grouping.
            rpm.Text = _rpm.ToString();
        }

        public void SetSpeed(int _speed)
        {
            speed.Text = _speed.ToString();
        }
    }
}
