/*
 * Drives a draggable widget window from the physics and graphics updates that the App raises. The
 * constructor sets up the gauge mapping, subscribes to those App events and registers the window
 * with ACCData.GlobalConnection. Once the content has rendered, each physics update is stored in
 * Physics and passed through a fixed chain of methods, each of which sends one UI change to the
 * Dispatcher: gauges, g-force dot and value, car rotation, suspension, damage markers, speed, RPM
 * and gear. Each graphics update is stored in Graphics and becomes a pit-entry or pit-exit event,
 * which hides the content and parks the window at 0,0, or restores it; it can also trigger a
 * once-per-lap finish line hook that starts a 5 s timer. Mouse handlers drag the window, open a
 * Library window, close the window, and show the settings and close buttons for 3 s after the
 * pointer enters.
 */
using ACCLib.ACCSharedMemory;
using ACCServerNamespace;
using ACCWidgets.Models;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace ACCWidgets
{
    public partial class ACCMainWidget : Window
    {
        #region Event
        /// <summary>
        /// Raised by the graphics handler on every update while either pit flag is set; the
        /// window's own handler, subscribed in the constructor, acts only on the first update of
        /// such a run.
        /// </summary>
        public event EventHandler<EventArgs> IsInPitstop;
        /// <summary>
        /// Counterpart raised on every graphics update while neither pit flag is set.
        /// </summary>
        public event EventHandler<EventArgs> IsNotInPitstop;
        #endregion

        #region Members
        /// <summary>
        /// Latches for the two pit handlers; after the first handler runs, exactly one of them is
        /// true, so a run of updates in the same state does its work once.
        /// </summary>
        public bool IsInPitTriggered = false;
        public bool IsNotInPitTriggered = false;
        /// <summary>
        /// Set when the car enters the lap's finish line window and cleared once it is outside, so
        /// OnFinishLine runs once per pass.
        /// </summary>
        public bool passedFinishLine = false;
        /// <summary>
        /// Window position saved on pit entry and restored on pit exit; both stay 0 until the first
        /// pit entry.
        /// </summary>
        public double LastTop = 0;
        public double LastLeft = 0;
        /// <summary>
        /// en-US culture, so the g-force text always uses a point as the decimal separator whatever
        /// the system culture is.
        /// </summary>
        CultureInfo ci;
        public long RAM { get => _ram; set => _ram = value; }
        /// <summary>
        /// Which physics quantity each of the three gauges shows. It is passed to
        /// main.SetGaugeTexts and read by ChangeGauge1 to 3 through GetValue, so one entry drives
        /// both calls.
        /// </summary>
        public Dictionary<ACCGauge, ACCPhysics> GaugeDict;
        private Dictionary<ACCPhysics, string> TextsDict;
        /// <summary>
        /// Maps four flag types to image resources under Flags in the assembly; other flag types
        /// have no entry, so the indexer throws KeyNotFoundException for them.
        /// </summary>
        public Dictionary<AC_FLAG_TYPE, Uri> flags;
        /// <summary>
        /// Gear used only by the test buttons, kept between -1 and 6.
        /// </summary>
        private int actGear = 0;
        private long _ram;
        private Physics _physics;
        public Physics Physics { get => _physics; set => _physics = value; }
        private Graphics _graphics;
        public Graphics Graphics { get => _graphics; set => _graphics = value; }
        /// <summary>
        /// Pending finish line timer, or null once it has fired.
        /// </summary>
        public System.Timers.Timer _showRAMTimer;
        /// <summary>
        /// Set by ContentRendered; both telemetry handlers drop updates until then, so no element
        /// is touched before the window has first drawn.
        /// </summary>
        private bool isRendered = false;
        /// <summary>
        /// Pending timer that hides the settings and close buttons; each mouse enter replaces it.
        /// </summary>
        public System.Timers.Timer _showSettings;
        /// <summary>
        /// Pixels the g-force dot moves per 2.5 g on the lateral axis; see CalcGForce for the
        /// scaling.
        /// </summary>
        private int radius = 160;
        #endregion
        public ACCMainWidget()
        {
            // Must come before SetEnvironmentData, which calls main.SetGaugeTexts on the named
            // XAML element.
            InitializeComponent();
            ci = new CultureInfo("en-US");
            ContentRendered += ACCMainWidget_ContentRendered;
            IsInPitstop += ACCMainWidget_IsInPitstop;
            IsNotInPitstop += ACCMainWidget_IsNotInPitstop;
            // The gauge mapping must be filled before SetEnvironmentData hands it to main.
            GaugeDict = new Dictionary<ACCGauge, ACCPhysics>();
            GaugeDict.Add(ACCGauge.Gauge1, ACCPhysics.turboBoost);
            GaugeDict.Add(ACCGauge.Gauge2, ACCPhysics.gas);
            GaugeDict.Add(ACCGauge.Gauge3, ACCPhysics.brake);
            SetEnvironmentData();
            SetFlags();
            // Makes this window reachable through the shared connection object.
            ACCData.GlobalConnection.MainWindow = this;
        }

        private void SetFlags()
        {
            // Rebuilt on each call; Add would throw on a duplicate key only if entries were added
            // twice to the same instance.
            flags = new Dictionary<AC_FLAG_TYPE, Uri>();
            flags.Add(AC_FLAG_TYPE.AC_BLUE_FLAG, new Uri("pack://application:,,,/AssemblyName;component/Flags/blueflag.gif"));
            flags.Add(AC_FLAG_TYPE.AC_CHECKERED_FLAG, new Uri("pack://application:,,,/AssemblyName;component/Flags/raceend.png"));
            flags.Add(AC_FLAG_TYPE.AC_WHITE_FLAG, new Uri("pack://application:,,,/AssemblyName;component/Flags/whiteflag.gif"));
            flags.Add(AC_FLAG_TYPE.AC_YELLOW_FLAG, new Uri("pack://application:,,,/AssemblyName;component/Flags/yellow_sc.gif"));
        }

        /// <summary>
        /// Does work only on the first update after leaving the pit; clearing IsInPitTriggered here
        /// lets the next pit entry through.
        /// </summary>
        private void ACCMainWidget_IsNotInPitstop(object sender, EventArgs e)
        {
            if (IsNotInPitTriggered) return;
            IsNotInPitTriggered = true;
            IsInPitTriggered = false;
            SetPitstopMode(false);
        }

        /// <summary>
        /// Does work only on the first update after entering the pit; clearing IsNotInPitTriggered
        /// here lets the next pit exit through.
        /// </summary>
        private void ACCMainWidget_IsInPitstop(object sender, EventArgs e)
        {
            if (IsInPitTriggered) return;
            IsInPitTriggered = true;
            IsNotInPitTriggered = false;
            SetPitstopMode(true);
        }

        /// <summary>
        /// Must alternate with the opposite mode: a second true in a row would save 0,0 over the
        /// stored position, so the latches in the pit handlers let only a change of state through.
        /// The graphics event runs on a pool thread, so the window changes go through the Dispatcher.
        /// </summary>
        private void SetPitstopMode(bool pitstop)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (pitstop)
                {
                    main.Visibility = Visibility.Hidden;
                    LastTop = this.Top;
                    LastLeft = this.Left;
                    this.Top = 0;
                    this.Left = 0;
                }
                else
                {
                    main.Visibility = Visibility.Visible;
                    this.Top = LastTop;
                    this.Left = LastLeft;
                }
            });
        }

        #region Methods
        /// <summary>
        /// Called from the constructor. Shows the current gear, subscribes the five App events and
        /// gives main the texts and gauge mapping; a second call would subscribe every handler
        /// again, so each update would be handled twice.
        /// </summary>
        public void SetEnvironmentData()
        {
            SetGear();
            (Application.Current as App).ACCPhysics += _app_ACCPhysics;
            (Application.Current as App).ACCGraphics += _app_ACCGraphics;
            (Application.Current as App).ACCGameStatus += _app_ACCGameStatus;
            (Application.Current as App).ACCStaticInfo += _app_ACCStaticInfo;
            (Application.Current as App).RAMStatus += app_RAMStatus;
            // Texts come from the App, so they follow whatever the App holds in TextsDict at this
            // moment.
            TextsDict = (Application.Current as App).TextsDict;
            main.SetGaugeTexts(TextsDict, GaugeDict);
        }

        #region Eventhandling
        private void app_RAMStatus(object sender, RAMEventArgs e)
        {

        }

        void ACCMainWidget_ContentRendered(object sender, EventArgs e)
        {
            // Only after this do the physics and graphics handlers start touching the UI.
            isRendered = true;
        }

        private void _app_ACCStaticInfo(object sender, StaticInfoEventArgs e)
        {
        }

        private void _app_ACCGraphics(object sender, GraphicsEventArgs e)
        {
            // Graphics updates that arrive before the first render are dropped without being
            // stored.
            if (!isRendered) return;
            Graphics = e.Graphics;
            // The pit check and the finish line check sit in separate try blocks, so an exception
            // in one does not skip the other; both swallow exceptions silently.
            try
            {
                // Either flag above zero counts as in pit; for example isInPitLane 1 with isInPit
                // 0 raises IsInPitstop.
                if (Graphics.isInPitLane > 0 || Graphics.isInPit > 0)
                {
                    OnIsInPitstop();
                }
                else
                {
                    OnIsNotInPitstop();
                }
            }
            catch (Exception)
            {

            }
            //If on finish line
            try
            {
                // The window is the first 2% of the lap with 0 excluded, e.g. a normalized
                // position of 0.01 is inside and 0.02 is not. The flag is reset only outside it, so
                // a lap raises the finish line once.
                if (Graphics.normalizedCarPosition > 0 && Graphics.normalizedCarPosition < 0.02)
                {
                    if (!passedFinishLine)
                    {
                        passedFinishLine = true;
                        OnFinishLine();
                    }
                }
                else
                {
                    passedFinishLine = false;
                }
            }
            catch (Exception)
            {
            }

        }

        private void OnFinishLine()
        {
            this.Dispatcher.Invoke(() =>
            {
                
            });
            // The handler closes the timer after its first tick, so despite AutoReset it fires
            // once, 5 s after the finish line. A timer still pending is closed before it is replaced.
            _showRAMTimer?.Close();
            _showRAMTimer = new System.Timers.Timer(5000);
            _showRAMTimer.AutoReset = true;
            _showRAMTimer.Elapsed += _showRAMTimer_Elapsed;
            _showRAMTimer.Start();
        }

        private void _showRAMTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
              

            });
            // Closing the timer that fired is what makes it one-shot; the field is cleared only if
            // it still holds that timer.
            var timer = (System.Timers.Timer)sender;
            timer.Close();
            if (_showRAMTimer == timer) _showRAMTimer = null;
        }

        /// <summary>
        /// Raised with a new EventArgs each time; the null check makes it a no-op without
        /// subscribers, though the constructor always adds one.
        /// </summary>
        private void OnIsNotInPitstop()
        {
            if (IsNotInPitstop != null)
            {
                IsNotInPitstop.Invoke(this, new EventArgs());
            }
        }

        private void OnIsInPitstop()
        {
            if (IsInPitstop != null)
            {
                IsInPitstop.Invoke(this, new EventArgs());
            }
        }

        private void _app_ACCGameStatus(object sender, GameStatusEventArgs e)
        {
        }

        /// <summary>
        /// Physics updates before the first render are dropped. Each step below does its own
        /// synchronous Dispatcher.Invoke, so the calling thread waits for the UI thread up to
        /// eleven times per update.
        /// </summary>
        private void _app_ACCPhysics(object sender, PhysicsEventArgs e)
        {
            if (!isRendered) return;
            Physics = e.Physics;
            try
            {
                // All steps share one try block in this order, so an exception in any step skips
                // the rest; for example, a throw in CalcDamage leaves speed, RPM and gear at their
                // previous values.
                ChangeGauge1();
                ChangeGauge2();
                ChangeGauge3();
                CalcGForce();
                CalcCarPos();
                CalcSuspension();
                CalcDamage();
                CalcGForceValue();
                CalcCarAngle();

                SetSpeed();
                SetRPM();
                SetGear();
            }
            catch (Exception)
            {

            }

        }

        private void SetRPM()
        {
            this.Dispatcher.Invoke(() =>
            {
                // Passes the raw RPM value with no scaling.
                main.SetRPM(Physics.Rpms);
            });
        }

        private void SetSpeed()
        {

            this.Dispatcher.Invoke(() =>
            {
                // The cast truncates toward zero, so 123.9 km/h shows as 123.
                main.SetSpeed((int)Physics.SpeedKmh);
            });



        }

        private void SetGear()
        {
            this.Dispatcher.Invoke(() =>
            {
                // Reads the gear from the stored Physics; the int overload below is used by the
                // test buttons instead.
                main.SetGear(Physics.Gear);
            });

        }

        private void ChangeGauge1()
        {
            this.Dispatcher.Invoke(() =>
            {
                // GetValue runs inside the lambda on the UI thread, so it reads Physics as it
                // stands when the UI thread executes it.
                main.gauge1.Value = GetValue(GaugeDict[ACCGauge.Gauge1]);
            });
        }

        private void ChangeGauge2()
        {
            this.Dispatcher.Invoke(() =>
            {
                main.gauge2.Value = GetValue(GaugeDict[ACCGauge.Gauge2]);
            });
        }
        private void ChangeGauge3()
        {
            this.Dispatcher.Invoke(() =>
            {
                main.gauge3.Value = GetValue(GaugeDict[ACCGauge.Gauge3]);
            });
        }
        #endregion
        #endregion



        #region Mouse
        private void ACCMainWidget_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException when the left button is not down, for
                // example on a right click; the empty catch ignores that.
                DragMove();
            }
            catch (Exception)
            {
            }

        }



        private void Settings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each click opens a new Library window; windows opened earlier stay open.
            var settingsWin = new Library();
            settingsWin.Show();
        }

        private void Close_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Runs on the UI thread, so no Dispatcher is needed. Shows both buttons and restarts the 3
        /// s countdown; the previous timer is stopped and detached first so it cannot hide the
        /// buttons early.
        /// </summary>
        private void logo_MouseEnter(object sender, MouseEventArgs e)
        {
            settings.Visibility = Visibility.Visible;
            close.Visibility = Visibility.Visible;
            if (_showSettings != null)
            {
                _showSettings.Stop();
                _showSettings.Elapsed -= _showSettings_Elapsed;
                _showSettings = null;
            }
            _showSettings = new System.Timers.Timer(3000);
            _showSettings.AutoReset = true;
            _showSettings.Elapsed += _showSettings_Elapsed;
            _showSettings.Start();
        }

        /// <summary>
        /// Same behaviour as logo_MouseEnter, for the pointer entering the main content.
        /// </summary>
        private void main_MouseEnter(object sender, MouseEventArgs e)
        {
            settings.Visibility = Visibility.Visible;
            close.Visibility = Visibility.Visible;
            if (_showSettings != null)
            {
                _showSettings.Stop();
                _showSettings.Elapsed -= _showSettings_Elapsed;
                _showSettings = null;
            }
            _showSettings = new System.Timers.Timer(3000);
            _showSettings.AutoReset = true;
            _showSettings.Elapsed += _showSettings_Elapsed;
            _showSettings.Start();
        }
        /// <summary>
        /// Stopping and detaching here makes the timer one-shot despite AutoReset. The Elapsed
        /// event runs on a pool thread, so the field and the visibility change go through the
        /// Dispatcher, like the mouse-enter handlers; a timer replaced meanwhile stops only itself.
        /// </summary>
        private void _showSettings_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                var timer = (System.Timers.Timer)sender;
                timer.Stop();
                timer.Elapsed -= _showSettings_Elapsed;
                if (_showSettings != timer) return;
                _showSettings = null;
                settings.Visibility = Visibility.Hidden;
                close.Visibility = Visibility.Hidden;
            });
        }
        #endregion

        #region Calc
        /// <summary>
        /// Gibt den Wert zurück, der von dem Gauge angezeigt werden soll
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private double GetValue(ACCPhysics type)
        {
            // Any other ACCPhysics value yields 0, so a gauge mapped to one of them stays at 0.
            switch (type)
            {
                case ACCPhysics.gas:
                    return CalcGas();
                case ACCPhysics.brake:
                    return CalcBrake();
                case ACCPhysics.turboBoost:
                    return CalcTurbo();
                default:
                    return 0;
            }
        }
        private void CalcCarPos()
        {
            this.Dispatcher.Invoke(() =>
            {
                RotateTransform carRotation, damageRotation;
                // Rotation applies only above 50 km/h with a steer magnitude over 0.01. For
                // example, SteerAngle 0.4 at 100 km/h turns both elements by 10 degrees, while 40
                // km/h or SteerAngle 0.005 resets both to 0.
                if (Physics.SpeedKmh > 50)
                {
                    if (Physics.SteerAngle > 0.01 || Physics.SteerAngle < -0.01)
                    {
                        // The car rotates about (70,130) and the damage canvas about (140,130),
                        // each in its own element's coordinates.
                        carRotation = new RotateTransform(Physics.SteerAngle * 25, 70, 130);
                        damageRotation = new RotateTransform(Physics.SteerAngle * 25, 140, 130);
                    }
                    else
                    {
                        carRotation = new RotateTransform(0);
                        damageRotation = new RotateTransform(0);
                    }
                }
                else
                {
                    carRotation = new RotateTransform(0);
                    damageRotation = new RotateTransform(0);
                }

                main.car.RenderTransform = carRotation;
                main.damageCan.RenderTransform = damageRotation;

            });
        }
        private void CalcGForce()
        {
            // AccG is read at indexes 0 to 2, so it must hold at least three values.
            if (Physics.AccG == null) return;
            this.Dispatcher.Invoke(() =>
            {
                TranslateTransform moveDot = new TranslateTransform();
                // AccG[0] 1.25 gives X = 160 × 0.5 = 80. AccG[1] 1 with AccG[2] 0 gives Y = 160 ×
                // 0.5 = 80. Positive values move the dot right and down in WPF coordinates.
                moveDot.X = radius * (Physics.AccG[0] / 2.5);
                moveDot.Y = radius * (Physics.AccG[1] / 2f + Physics.AccG[2] / 2.5);

                main.sphere.RenderTransform = moveDot;
            });
        }
        private void CalcGForceValue()
        {
            if (Physics.AccG == null) return;
            // If any component is exactly zero, the method returns and the previous text stays
            // unchanged.
            if (Physics.AccG[0] == 0 || Physics.AccG[1] == 0 || Physics.AccG[2] == 0) return;
            this.Dispatcher.Invoke(() =>
            {
                // Length of the acceleration vector; (0.3, 0.4, 1.2) gives √1.69 = 1.3, shown as
                // "1.3".
                var value = Math.Sqrt(Math.Pow(Physics.AccG[0], 2) + Math.Pow(Physics.AccG[1], 2) + Math.Pow(Physics.AccG[2], 2));
                main.gforceData.Text = value.ToString("F1", ci);
            });
        }
        #region Gauges
        private double CalcTurbo()
        {
            // Each gauge shows the quantity times 120; for example, 0.5 becomes 60.
            return Physics.TurboBoost * 120.0;
        }
        private double CalcBrake()
        {
            return Physics.Brake * 120.0;
        }
        private double CalcGas()
        {
            return Physics.Gas * 120.0;
        }
        private void CalcSuspension()
        {
            // SuspensionTravel is read at indexes 0 to 3, in the order FL, FR, RL, RR of the
            // gauges below.
            if (Physics.SuspensionTravel == null) return;
            this.Dispatcher.Invoke(() =>
            {
                // Travel is multiplied by 1800, so 0.05 becomes 90.
                main.gaugeFL.Value = Physics.SuspensionTravel[0] * 90 * 20;
                main.gaugeFR.Value = Physics.SuspensionTravel[1] * 90 * 20;
                main.gaugeRL.Value = Physics.SuspensionTravel[2] * 90 * 20;
                main.gaugeRR.Value = Physics.SuspensionTravel[3] * 90 * 20;
            });
        }
        private void CalcCarAngle()
        {
        }
        #region Damage
        private void CalcDamage()
        {
            // CarDamage is read at indexes 0 to 4.
            if (Physics.CarDamage == null) return;
            this.Dispatcher.Invoke(() =>
            {
                // A zero in CarDamage[4] clears all four sides and returns before the per-side
                // values are looked at.
                if (Physics.CarDamage[4] == 0)
                {
                    SetFrontDamage(0);
                    SetRearDamage(0);
                    SetLeftDamage(0);
                    SetRightDamage(0);
                    return;
                }

                // Index 0 is front, 1 rear, 2 left and 3 right. Only sides above zero are
                // re-evaluated, so a side at 0 keeps whatever markers it had.
                if (Physics.CarDamage[0] > 0)
                {
                    SetFrontDamage(Physics.CarDamage[0]);
                }
                if (Physics.CarDamage[1] > 0)
                {
                    SetRearDamage(Physics.CarDamage[1]);
                }
                if (Physics.CarDamage[2] > 0)
                {
                    SetLeftDamage(Physics.CarDamage[2]);
                }
                if (Physics.CarDamage[3] > 0)
                {
                    SetRightDamage(Physics.CarDamage[3]);
                }
            });
        }

        /// <summary>
        /// Thresholds are strict: above 120 heavy, above 80 medium, above 30 light, otherwise
        /// cleared; 120 exactly is medium and 100 is medium.
        /// </summary>
        private void SetRightDamage(double v)
        {
            if (v > 120)
            {
                SetHeavyDamage(ACCDamage.Right);
            }
            else if (v > 80)
            {
                SetMediumDamage(ACCDamage.Right);
            }
            else if (v > 30)
            {
                SetLightDamage(ACCDamage.Right);
            }
            else
            {
                ClearDamage(ACCDamage.Right);
            }
        }

        /// <summary>
        /// Same thresholds as the right side: above 120 heavy, above 80 medium, above 30 light,
        /// otherwise cleared.
        /// </summary>
        private void SetLeftDamage(double v)
        {
            if (v > 120)
            {
                SetHeavyDamage(ACCDamage.Left);
            }
            else if (v > 80)
            {
                SetMediumDamage(ACCDamage.Left);
            }
            else if (v > 30)
            {
                SetLightDamage(ACCDamage.Left);
            }
            else
            {
                ClearDamage(ACCDamage.Left);
            }
        }

        /// <summary>
        /// The rear uses lower thresholds, 90, 60 and 20; for example, 70 is medium and 20 exactly
        /// is cleared.
        /// </summary>
        private void SetRearDamage(double v)
        {
            if (v > 90)
            {
                SetHeavyDamage(ACCDamage.Rear);
            }
            else if (v > 60)
            {
                SetMediumDamage(ACCDamage.Rear);
            }
            else if (v > 20)
            {
                SetLightDamage(ACCDamage.Rear);
            }
            else
            {
                ClearDamage(ACCDamage.Rear);
            }
        }

        /// <summary>
        /// The front uses the highest thresholds, 300, 150 and 50; for example, 200 shows medium
        /// and 50 exactly is cleared.
        /// </summary>
        private void SetFrontDamage(double v)
        {
            if (v > 300)
            {
                SetHeavyDamage(ACCDamage.Front);
            }
            else if (v > 150)
            {
                SetMediumDamage(ACCDamage.Front);
            }
            else if (v > 50)
            {
                SetLightDamage(ACCDamage.Front);
            }
            else
            {
                ClearDamage(ACCDamage.Front);
            }

        }


        /// <summary>
        /// Shows the side's base element and its light marker. The three Set methods only make
        /// markers visible; hiding is left to ClearDamage.
        /// </summary>
        private void SetLightDamage(ACCDamage _type)
        {
            switch (_type)
            {
                case ACCDamage.Front:
                    main.damageFront.Visibility = Visibility.Visible;
                    main.front_light.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Rear:
                    main.damageRear.Visibility = Visibility.Visible;
                    main.rear_light.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Left:
                    main.damageLeft.Visibility = Visibility.Visible;
                    main.left_light.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Right:
                    main.damageRight.Visibility = Visibility.Visible;
                    main.right_light.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Medium adds the medium marker on top of the base element and light marker.
        /// </summary>
        private void SetMediumDamage(ACCDamage _type)
        {
            switch (_type)
            {
                case ACCDamage.Front:
                    main.damageFront.Visibility = Visibility.Visible;
                    main.front_light.Visibility = Visibility.Visible;
                    main.front_medium.Visibility = Visibility.Visible;

                    break;
                case ACCDamage.Rear:
                    main.damageRear.Visibility = Visibility.Visible;
                    main.rear_light.Visibility = Visibility.Visible;
                    main.rear_medium.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Left:
                    main.damageLeft.Visibility = Visibility.Visible;
                    main.left_light.Visibility = Visibility.Visible;
                    main.left_medium.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Right:
                    main.damageRight.Visibility = Visibility.Visible;
                    main.right_light.Visibility = Visibility.Visible;
                    main.right_medium.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Heavy shows all four elements of the side.
        /// </summary>
        private void SetHeavyDamage(ACCDamage _type)
        {
            switch (_type)
            {
                case ACCDamage.Front:
                    main.damageFront.Visibility = Visibility.Visible;
                    main.front_light.Visibility = Visibility.Visible;
                    main.front_medium.Visibility = Visibility.Visible;
                    main.front_heavy.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Rear:
                    main.damageRear.Visibility = Visibility.Visible;
                    main.rear_light.Visibility = Visibility.Visible;
                    main.rear_medium.Visibility = Visibility.Visible;
                    main.rear_heavy.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Left:
                    main.damageLeft.Visibility = Visibility.Visible;
                    main.left_light.Visibility = Visibility.Visible;
                    main.left_medium.Visibility = Visibility.Visible;
                    main.left_heavy.Visibility = Visibility.Visible;
                    break;
                case ACCDamage.Right:
                    main.damageRight.Visibility = Visibility.Visible;
                    main.right_light.Visibility = Visibility.Visible;
                    main.right_medium.Visibility = Visibility.Visible;
                    main.right_heavy.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides all four elements of the side; this is the only method that hides damage markers.
        /// </summary>
        private void ClearDamage(ACCDamage _type)
        {
            switch (_type)
            {
                case ACCDamage.Front:
                    main.damageFront.Visibility = Visibility.Hidden;
                    main.front_light.Visibility = Visibility.Hidden;
                    main.front_medium.Visibility = Visibility.Hidden;
                    main.front_heavy.Visibility = Visibility.Hidden;
                    break;
                case ACCDamage.Rear:
                    main.damageRear.Visibility = Visibility.Hidden;
                    main.rear_light.Visibility = Visibility.Hidden;
                    main.rear_medium.Visibility = Visibility.Hidden;
                    main.rear_heavy.Visibility = Visibility.Hidden;
                    break;
                case ACCDamage.Left:
                    main.damageLeft.Visibility = Visibility.Hidden;
                    main.left_light.Visibility = Visibility.Hidden;
                    main.left_medium.Visibility = Visibility.Hidden;
                    main.left_heavy.Visibility = Visibility.Hidden;
                    break;
                case ACCDamage.Right:
                    main.damageRight.Visibility = Visibility.Hidden;
                    main.right_light.Visibility = Visibility.Hidden;
                    main.right_medium.Visibility = Visibility.Hidden;
                    main.right_heavy.Visibility = Visibility.Hidden;
                    break;
                default:
                    break;
            }
        }
        #endregion
        #endregion
        #endregion

        #region Methods
        #region TestGear
        private void TestGearUp_Click(object sender, RoutedEventArgs e)
        {
            // The upper limit is 6; at 6, a click does nothing.
            if (actGear + 1 > 6) return;
            actGear++;
            SetGear(actGear);
        }

        private void TestGearDown_Click(object sender, RoutedEventArgs e)
        {
            // The lower limit is -1; at -1, a click does nothing.
            if (actGear - 1 < -1) return;
            actGear--;
            SetGear(actGear);
        }
        #endregion
        /// <summary>
        /// Shows the given value directly, independent of the stored Physics.
        /// </summary>
        private void SetGear(int _gear)
        {
            this.Dispatcher.Invoke(() =>
            {
                main.SetGear(_gear);
            });

        }
        #endregion

        /// <summary>
        /// The test buttons call SetPitstopMode directly and leave both latch flags unchanged.
        /// </summary>
        private void TestPitIn_Click(object sender, RoutedEventArgs e)
        {
            SetPitstopMode(true);
        }

        private void TestPitOut_Click(object sender, RoutedEventArgs e)
        {
            SetPitstopMode(false);
        }
    }
}
