/*
 * Draws an analog clock with hour, minute and second hands, a 24-hour subdial and a 30-second
 * subdial, and sounds short tones as selected minutes end. When the page loads, soundSet reads the
 * alarm settings from isolated storage and builds two tone instances, and colorSet reads the
 * stored face colors, falling back to built-in defaults, and keeps the hand brushes in fields. The
 * Rendering handler, attached in the constructor, redraws at most twice per second. On each redraw
 * it rebuilds every hand as a fresh pair of Paths, a hand plus an offset shadow, using those
 * brushes, and compares currentDate with previousDate and the alarm flags to decide whether to
 * play a tone. The app bar buttons open other pages or toggle and save the sound switch, and the
 * buy button opens the store page.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Audio;

namespace SignalClockPh111
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Settings store that is read by key in colorSet, soundSet and buttonTone_Click; within
        /// this page only buttonTone_Click writes to it.
        /// </summary>
        IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;
        /// <summary>
        /// soundSet overwrites all six alarm fields. Its defaults for missing keys match these
        /// starting values, except vStart0, which falls back to 540 there.
        /// </summary>
        bool vMinutebasis = true;
        bool vHourlybasis;
        bool vTimeSet;
        double vStart0;
        /// <summary>
        /// Selects the tone file pair in soundSet: 1 and 2 each pick their own files, and any other
        /// value picks the third pair.
        /// </summary>
        int vLoudness = 2;
        bool vSound = true;

        /// <summary>
        /// Turns the stored vStart0 into the DateTime whose hour and minute are compared when a set
        /// time is chosen.
        /// </summary>
        IntToTimeValueConverter itot = new IntToTimeValueConverter();
        /// <summary>
        /// Clock reading taken on each frame that passes the gate; it becomes previousDate at the
        /// end of a draw.
        /// </summary>
        DateTime currentDate;
        /// <summary>
        /// soundTime and soundTimeOld are scratch values for the set-time comparison in
        /// clock_Rendering only.
        /// </summary>
        DateTime soundTime;
        DateTime soundTimeOld;

        /// <summary>
        /// Resource handles for the two wave files; soundSet disposes their streams once the
        /// effects are built from them.
        /// </summary>
        StreamResourceInfo resource440;
        StreamResourceInfo resource880;

        /// <summary>
        /// Owned by soundSet, which disposes the previous effects and instances before it builds
        /// new ones.
        /// </summary>
        SoundEffect soundEffect440;
        SoundEffect soundEffect880;

        /// <summary>
        /// instance440 plays once at each of seconds 57, 58 and 59; instance880 plays when the
        /// second wraps to 0.
        /// </summary>
        SoundEffectInstance instance440;
        SoundEffectInstance instance880;

        // Hands
        System.Windows.Shapes.Path PathH;
        /// <summary>
        /// Each hand is a Path in its own brush plus a matching _S Path in translucent black,
        /// offset slightly as a shadow; all ten are replaced on every draw.
        /// </summary>
        System.Windows.Shapes.Path PathM;
        System.Windows.Shapes.Path PathS;
        System.Windows.Shapes.Path PathHD;
        System.Windows.Shapes.Path PathSH;
        System.Windows.Shapes.Path PathH_S;
        System.Windows.Shapes.Path PathM_S;
        System.Windows.Shapes.Path PathS_S;
        System.Windows.Shapes.Path PathHD_S;
        System.Windows.Shapes.Path PathSH_S;

        /// <summary>
        /// These geometries, and the figures and segments below, are recreated on every draw; the
        /// fields only hold the latest ones.
        /// </summary>
        PathGeometry PathGeometryH;
        PathGeometry PathGeometryM;
        PathGeometry PathGeometryS;
        PathGeometry PathGeometryHD;
        PathGeometry PathGeometrySH;
        PathGeometry PathGeometryH_S;
        PathGeometry PathGeometryM_S;
        PathGeometry PathGeometryS_S;
        PathGeometry PathGeometryHD_S;
        PathGeometry PathGeometrySH_S;

        PathFigure handH;
        PathFigure handH_S;
        PathFigure handM;
        PathFigure handM_S;
        PathFigure handS;
        PathFigure handS_S;
        PathFigure handHD;
        PathFigure handHD_S;
        PathFigure handSH;
        PathFigure handSH_S;

        QuadraticBezierSegment qbsH;
        QuadraticBezierSegment qbsH_S;
        QuadraticBezierSegment qbsM;
        QuadraticBezierSegment qbsM_S;
        QuadraticBezierSegment qbsS;
        QuadraticBezierSegment qbsS_S;
        QuadraticBezierSegment qbsHD;
        QuadraticBezierSegment qbsHD_S;
        QuadraticBezierSegment qbsSH;
        QuadraticBezierSegment qbsSH_S;

        /// <summary>
        /// Hand brushes created by colorSet and read by clock_Rendering; they stay null until
        /// colorSet has run.
        /// </summary>
        SolidColorBrush handHscb;
        SolidColorBrush handMscb;
        SolidColorBrush handSscb;
        SolidColorBrush handHDscb;
        SolidColorBrush handSHscb;

        /// <summary>
        /// One brush shared by all five shadow Paths; each shadow's Opacity of 0.3 makes it
        /// translucent.
        /// </summary>
        SolidColorBrush scbBlack = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// For each hand: the angle in degrees clockwise from twelve, the same angle in radians
        /// turned back by 90 degrees, and the tip offset from the pivot; the T fields do the same
        /// for the short tail on the opposite side.
        /// </summary>
        double angleH;
        double angleHw;
        double angleHx;
        double angleHy;
        Point handHpos;
        Point handHpos_S;

        double angleHwT;
        double angleHxT;
        double angleHyT;
        Point handHposT;
        Point handHposT_S;

        double angleM;
        double angleMw;
        double angleMx;
        double angleMy;
        Point handMpos;
        Point handMpos_S;

        double angleMwT;
        double angleMxT;
        double angleMyT;
        Point handMposT;
        Point handMposT_S;

        double angleS;
        double angleSw;
        double angleSx;
        double angleSy;
        Point handSpos;
        Point handSpos_S;

        double angleSwT;
        double angleSxT;
        double angleSyT;
        Point handSposT;
        Point handSposT_S;

        double angleHD;
        double angleHDw;
        double angleHDx;
        double angleHDy;
        Point handHDpos;
        Point handHDpos_S;

        double angleHDwT;
        double angleHDxT;
        double angleHDyT;
        Point handHDposT;
        Point handHDposT_S;

        double angleSH;
        double angleSHw;
        double angleSHx;
        double angleSHy;
        Point handSHpos;
        Point handSHpos_S;

        double angleSHwT;
        double angleSHxT;
        double angleSHyT;
        Point handSHposT;
        Point handSHposT_S;

        // Hand Length
        Point centerPos = new Point(125, 125);
        /// <summary>
        /// Pivots of the two subdials, placed above and below the main pivot at (125, 125).
        /// </summary>
        Point centerPosHD = new Point(125, 91);
        Point centerPosSH = new Point(125, 158);

        double handHr = 55; // hands long
        /// <summary>
        /// Each hand has a tip radius (r) and a tail radius (rT) that runs past the pivot. The
        /// three main hands share the 14-unit tail and differ only in reach: 55, 77 and 100.
        /// </summary>
        double handHrT = 14;

        double handMr = 55 + 22;
        double handMrT = 14;

        double handSr = 55 + 45;
        double handSrT = 14;

        /// <summary>
        /// Subdial hands: the 24-hour hand reaches 10 with a tail of 4, and the 30-second hand
        /// reaches 16 with a tail of 4.
        /// </summary>
        double handHDr = 14 - 4;
        double handHDrT = 4;

        double handSHr = 14 + 2;
        double handSHrT = 4;

        /// <summary>
        /// Time of the last frame that was drawn, not of the last frame seen. The tone logic
        /// compares it with currentDate to catch a second or minute that changed between two draws.
        /// </summary>
        DateTime previousDate = DateTime.MinValue;

        /// <summary>
        /// Set when a frame may draw and cleared by that draw. It starts true, so the very first
        /// frame draws whatever its millisecond.
        /// </summary>
        bool syoriFlag = true;

        /// <summary>
        /// Half of the second that was last drawn: "B" after a draw in the first 100 ms, "A" after
        /// one at 500 ms or later, and empty before either.
        /// </summary>
        string syoriZone = "";

        public MainPage()
        {
            InitializeComponent();

            // previousDate starts at construction time, so the first draw is compared with a real
            // clock reading.
            previousDate = DateTime.Now;

            // The handler runs on every UI frame; clock_Rendering itself decides which frames
            // redraw.
            CompositionTarget.Rendering += clock_Rendering;
        }

        /// <summary>
        /// Shows or hides the purchase prompt from the license result, then loads sound and color
        /// settings and brings the tone button in line with vSound.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // License Check 
            LicenseCheck licenseCheck = new LicenseCheck();
            // Only "fin" shows the message and the buy button; "ok" and any other result hide
            // both.
            switch (licenseCheck.chk())
            {

                case "ok":
                    textBlockMessage.Text = "";
                    textBlockMessage.Visibility = Visibility.Collapsed;
                    buttonBuy.Visibility = Visibility.Collapsed;
                    break;
                case "fin":
                    textBlockMessage.Text = "The trial period has ended." + "\r\n" +
                                             " If you continue to use, please purchase.";


                    textBlockMessage.Visibility = Visibility.Visible;
                    buttonBuy.Visibility = Visibility.Visible;
                    break;
                default:
                    textBlockMessage.Text = "";
                    textBlockMessage.Visibility = Visibility.Collapsed;
                    buttonBuy.Visibility = Visibility.Collapsed;
                    break;
            }

            // soundSet must run before the tone button is set below, because it loads vSound from
            // storage.
            soundSet();

            colorSet();

            // The app bar's third button is treated as the tone toggle here and in
            // buttonTone_Click, so both depend on the bar keeping that button order.
            ApplicationBarIconButton appButtonTone = (ApplicationBarIconButton)ApplicationBar.Buttons[2];
            if (vSound)
            {
                appButtonTone.Text = "on";
                appButtonTone.IconUri = new Uri("/Images/toneOn.png", UriKind.Relative);
            }
            else
            {
                appButtonTone.Text = "off";
                appButtonTone.IconUri = new Uri("/Images/toneOff.png", UriKind.Relative);
            }
        }

        /// <summary>
        /// Returns the stored color string for a setting key, or a built-in default when the key is
        /// missing. A key not listed below gets the same string as several of the listed ones.
        /// </summary>
        private string userSettingColorGet(string name)
        {
            string colorStr = "";
            try
            {
                // A missing key throws KeyNotFoundException, which selects the defaults below. A
                // stored value that is not a string throws InvalidCastException instead, and that
                // is not caught here.
                colorStr = (string)userSettings[name];
            }
            catch (KeyNotFoundException)
            {
                // Defaults must use the same string format that ARGB_StringToArray parses in
                // colorSet; any new entry has to keep that format.
                switch (name)
                {
                    case "vkage":
                        colorStr = "255051051051";
                        break;
                    case "vkanGai":
                        colorStr = "255255255255";
                        break;
                    case "vkanByou":
                        colorStr = "255000000000";
                        break;
                    case "vkanByouMe":
                        colorStr = "255255102000";
                        break;
                    case "vkanByouNum":
                        colorStr = "255255255255";
                        break;
                    case "vkanFun":
                        colorStr = "255077077077";
                        break;
                    case "vkanFunMe":
                        colorStr = "255255102000";
                        break;
                    case "vkanFunNum":
                        colorStr = "255255255255";
                        break;
                    case "vkanJi":
                        colorStr = "255249249249";
                        break;
                    case "vkanJiMe":
                        colorStr = "255255102000";
                        break;
                    case "vkanJiNum":
                        colorStr = "255000000000";
                        break;
                    case "vkanDate":
                        colorStr = "255000000000";
                        break;
                    case "vlabelMadoDay":
                        colorStr = "255255255255";
                        break;
                    case "vrectangleHariJi":
                        colorStr = "255000000000";
                        break;
                    case "vrectangleHariFun":
                        colorStr = "255000000000";
                        break;
                    case "vrectangleHariByou":
                        colorStr = "255255000000";
                        break;
                    case "vkan24ji":
                        colorStr = "255222170135";
                        break;
                    case "vrectangleKan24JiHari":
                        colorStr = "255255000000";
                        break;
                    case "vkan24jiMe":
                        colorStr = "255080022022";
                        break;
                    case "vkan24jiNum":
                        colorStr = "255000000000";
                        break;
                    case "vkan30byou":
                        colorStr = "255222170135";
                        break;
                    case "vrectangleKan30ByouHari":
                        colorStr = "255255000000";
                        break;
                    case "vkan30byouMe":
                        colorStr = "255080022022";
                        break;
                    case "vkan30byouNum":
                        colorStr = "255255255255";
                        break;
                    case "vcenter1Fill":
                        colorStr = "255255255255";
                        break;
                    case "vcenter1Stroke":
                        colorStr = "255000050255";
                        break;
                    default: colorStr = "255255255255";
                        break;
                }
            }
            return colorStr;
        }

        /// <summary>
        /// Reads every face color through userSettingColorGet, turns each into a brush and assigns
        /// it to the matching face element. The hand brushes are kept in fields instead, for
        /// clock_Rendering to use on its next draw.
        /// </summary>
        private void colorSet()
        {
            Function functionCS = new Function();
            int[] parseA;
            SolidColorBrush tmpS;

            ///////////// 影設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkage"));
            // The parsed array is read as four entries in A, R, G, B order. Each entry is cast to
            // byte, so the color only comes out as stored if the parser yields values from 0 to
            // 255.
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kage.Fill = tmpS;

            ///////////// 時刻円設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanGai"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);

            // The outer ring fades diagonally, from the chosen color fully opaque to the same RGB
            // with zero alpha.
            Color startColor = new Color();
            startColor.A = tmpS.Color.A;
            startColor.R = tmpS.Color.R;
            startColor.G = tmpS.Color.G;
            startColor.B = tmpS.Color.B;

            Color endColor = new Color();
            endColor.A = 0;
            endColor.R = tmpS.Color.R;
            endColor.G = tmpS.Color.G;
            endColor.B = tmpS.Color.B;

            // By default, StartPoint and EndPoint are relative to the filled element's bounds, so
            // (0,0) to (1,1) runs from the top-left corner to the bottom-right corner.
            LinearGradientBrush m_Brush = new LinearGradientBrush();
            m_Brush.StartPoint = new Point(0, 0);
            m_Brush.EndPoint = new Point(1, 1);

            GradientStop m_StartStop = new GradientStop();
            m_StartStop.Color = startColor;
            m_StartStop.Offset = 0;

            GradientStop m_EndStop = new GradientStop();
            m_EndStop.Color = endColor;
            m_EndStop.Offset = 1;

            m_Brush.GradientStops.Add(m_StartStop);
            m_Brush.GradientStops.Add(m_EndStop);

            kanGai.Fill = m_Brush;

            ///////////// 秒自分、秒数字設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanByou"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kanByou.Fill = tmpS;

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanByouMe"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            // Every child of this panel, and of the similar panels below, is cast to Path, so any
            // other element type there makes colorSet throw. All children share the one brush.
            foreach (UIElement element in kanByouMe.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanByouNum"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kanByouNum.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            ///////////// 分自分、分数字設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanFun"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kanFun.Fill = tmpS;

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanFunMe"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kanFunMe.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanFunNum"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kanFunNum.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            ///////////// 時自分、時数字設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanJi"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kanJi.Fill = tmpS;

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanJiMe"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kanJiMe.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanJiNum"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kanJiNum.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            ///////////// カレンダー設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkanDate"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kanDate.Fill = tmpS;

            ///////////// カレンダー文字設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vlabelMadoDay"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            // The weekday label and the day label share one brush.
            labelYobi.Foreground = tmpS;
            labelDay.Foreground = tmpS;

            ///////////// 針設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vrectangleHariJi"));
            // Hand colors go into fields rather than onto elements, because the hand Paths are
            // rebuilt on each draw and take these brushes then.
            handHscb = new SolidColorBrush();
            handHscb.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vrectangleHariFun"));
            handMscb = new SolidColorBrush();
            handMscb.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vrectangleHariByou"));
            handSscb = new SolidColorBrush();
            handSscb.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);

            ///////////// 24時間表示設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkan24ji"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kan24ji.Fill = tmpS;

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vrectangleKan24JiHari"));
            // Like the main hand brushes, this 24-hour hand brush is only stored here for
            // clock_Rendering.
            handHDscb = new SolidColorBrush();
            handHDscb.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkan24jiMe"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kan24jiMe.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkan24jiNum"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kan24jiNum.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            ///////////// 30秒表示設定 /////////////
            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkan30byou"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            kan30byou.Fill = tmpS;

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vrectangleKan30ByouHari"));
            handSHscb = new SolidColorBrush();
            handSHscb.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkan30byouMe"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kan30byouMe.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vkan30byouNum"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            foreach (UIElement element in kan30byouNum.Children)
            {
                ((System.Windows.Shapes.Path)element).Fill = tmpS;
            }

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vcenter1Fill"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            // Center1 takes separate fill and stroke colors, read from two keys.
            Center1.Fill = tmpS;

            parseA = functionCS.ARGB_StringToArray(userSettingColorGet("vcenter1Stroke"));
            tmpS = new SolidColorBrush();
            tmpS.Color = Color.FromArgb((byte)parseA[0], (byte)parseA[1], (byte)parseA[2], (byte)parseA[3]);
            Center1.Stroke = tmpS;
        }

        /// <summary>
        /// Runs on every UI frame but draws at most once in each half of a second. A draw updates
        /// the date labels, recomputes all hand geometry, replaces the Paths in layerHands and
        /// decides whether to play a tone.
        /// </summary>
        private void clock_Rendering(object sender, EventArgs e)
        {

            // Holds the UI thread for 2 ms on every frame, whether or not it draws, before the
            // clock is read.
            Thread.Sleep(2);
            currentDate = DateTime.Now;

            // In the first 100 ms of a second, draw once if the last draw was in the second half
            // (zone A) or nothing has been drawn yet; later frames in this window return. Example:
            // frames at :05.020 and :05.040 — the first sets zone B and draws, the second returns.
            if (currentDate.Millisecond < 100)
            {
                if (syoriZone == "A" || syoriZone == "")
                {
                    syoriZone = "B";
                    syoriFlag = true;
                }
                else
                {
                    return;
                }
            }

            // From 500 ms on, the same one-shot gate applies to the second half, allowed after a
            // zone B draw. If a second has no frame in its first 100 ms, the zone stays A, its
            // second-half frames also return, and that second is not redrawn.
            if (currentDate.Millisecond >= 500)
            {
                if (syoriZone == "B" || syoriZone == "")
                {
                    syoriZone = "A";
                    syoriFlag = true;
                }
                else
                {
                    return;
                }
            }

            // Frames between 100 and 499 ms find the flag cleared and return. The exception is the
            // very first frame, which finds the initial true.
            if (syoriFlag == false)
            {
                return;
            }
            else
            {
                syoriFlag = false;
            }

            // Weekday and day strings use the current culture's formats.
            labelYobi.Text = currentDate.Date.ToString("ddd");
            labelDay.Text = currentDate.Date.ToString("dd");

            ////// Hour Hand //////

            angleH = ((currentDate.Hour / 12.0f) * 360.0f) + (currentDate.Minute / 2);

            // angleH, computed just above, adds half a degree per minute. Minute / 2 is integer
            // division, so the hour hand steps 1 degree every two minutes. Hour runs 0–23, so
            // afternoon angles exceed 360 and wrap through cos and sin. Example: 15:45 gives 450 +
            // 22 = 472, the same as 112 degrees.
            angleHw = Math.PI * ((angleH - 90) / 180.0);
            // Subtracting 90 degrees makes 0 point up. Screen y grows downward, so angle 0 gives a
            // tip offset of (0, -55) and a tip at (125, 70), and larger angles turn clockwise.
            angleHx = Math.Cos(angleHw) * handHr;
            angleHy = Math.Sin(angleHw) * handHr;
            handHpos = new Point(angleHx + centerPos.X, angleHy + centerPos.Y);
            // The shadow tip is the same point moved 2 units right and 2 down.
            handHpos_S = new Point(angleHx + centerPos.X + 2, angleHy + centerPos.Y + 2);

            // The tail uses the angle plus 180 degrees, so it points opposite the tip, 14 units
            // from the pivot.
            angleHwT = Math.PI * ((angleH - 90 + 180) / 180.0);
            angleHxT = Math.Cos(angleHwT) * handHrT;
            angleHyT = Math.Sin(angleHwT) * handHrT;
            handHposT = new Point(angleHxT + centerPos.X, angleHyT + centerPos.Y);
            handHposT_S = new Point(angleHxT + centerPos.X + 2, angleHyT + centerPos.Y + 2);

            ////// Minute Hand //////
            angleM = (currentDate.Minute / 60.0f) * 360.0f;

            // The minute hand moves only on whole minutes, because its angle ignores seconds.
            // Example: minute 15 gives 90 degrees and a tip at (202, 125).
            angleMw = Math.PI * ((angleM - 90) / 180.0);
            angleMx = Math.Cos((angleMw)) * handMr;
            angleMy = Math.Sin((angleMw)) * handMr;
            handMpos = new Point(angleMx + centerPos.X, angleMy + centerPos.Y);
            handMpos_S = new Point(angleMx + centerPos.X + 2, angleMy + centerPos.Y + 2);

            angleMwT = Math.PI * ((angleM - 90 + 180) / 180.0);
            angleMxT = Math.Cos((angleMwT)) * handMrT;
            angleMyT = Math.Sin((angleMwT)) * handMrT;
            handMposT = new Point(angleMxT + centerPos.X, angleMyT + centerPos.Y);
            handMposT_S = new Point(angleMxT + centerPos.X + 2, angleMyT + centerPos.Y + 2);

            ////// Second Hand //////
            angleS = (currentDate.Second / 60.0f) * 360.0f;
            // The second hand also jumps in whole seconds, 6 degrees each, even though it is drawn
            // twice per second.
            angleSw = Math.PI * ((angleS - 90) / 180.0);
            angleSx = Math.Cos((angleSw)) * handSr;
            angleSy = Math.Sin((angleSw)) * handSr;
            handSpos = new Point(angleSx + centerPos.X, angleSy + centerPos.Y);
            handSpos_S = new Point(angleSx + centerPos.X + 2, angleSy + centerPos.Y + 2);

            angleSwT = Math.PI * ((angleS - 90 + 180) / 180.0);
            angleSxT = Math.Cos((angleSwT)) * handSrT;
            angleSyT = Math.Sin((angleSwT)) * handSrT;
            handSposT = new Point(angleSxT + centerPos.X, angleSyT + centerPos.Y);
            handSposT_S = new Point(angleSxT + centerPos.X + 2, angleSyT + centerPos.Y + 2);

            ////// Hour 24 Hand //////
            angleHD = ((currentDate.Hour / 24.0f) * 360.0f);
            // Whole hours over 24 place the subdial hand: hour 18 gives 270 degrees, a tip at
            // (115, 91), left of its pivot. Shadows on both subdials are offset by 1 instead of 2.
            angleHDw = Math.PI * ((angleHD - 90) / 180.0);
            angleHDx = Math.Cos((angleHDw)) * handHDr;
            angleHDy = Math.Sin((angleHDw)) * handHDr;
            handHDpos = new Point(angleHDx + centerPosHD.X, angleHDy + centerPosHD.Y);
            handHDpos_S = new Point(angleHDx + centerPosHD.X + 1, angleHDy + centerPosHD.Y + 1);
            angleHDwT = Math.PI * ((angleHD - 90 + 180) / 180.0);
            angleHDxT = Math.Cos((angleHDwT)) * handHDrT;
            angleHDyT = Math.Sin((angleHDwT)) * handHDrT;
            handHDposT = new Point(angleHDxT + centerPosHD.X, angleHDyT + centerPosHD.Y);
            handHDposT_S = new Point(angleHDxT + centerPosHD.X + 1, angleHDyT + centerPosHD.Y + 1);

            ////// Second short Hand //////
            angleSH = (((currentDate.Second * 1000) + currentDate.Millisecond) / 30000.0f) * 360.0f;
            // This hand turns once every 30 seconds and includes milliseconds. Example: 45.250 s
            // gives 45250 / 30000 × 360 = 543 degrees, the same as 183, just past straight down.
            angleSHw = Math.PI * ((angleSH - 90) / 180.0);
            angleSHx = Math.Cos((angleSHw)) * handSHr;
            angleSHy = Math.Sin((angleSHw)) * handSHr;
            handSHpos = new Point(angleSHx + centerPosSH.X, angleSHy + centerPosSH.Y);
            handSHpos_S = new Point(angleSHx + centerPosSH.X + 1, angleSHy + centerPosSH.Y + 1);
            angleSHwT = Math.PI * ((angleSH - 90 + 180) / 180.0);
            angleSHxT = Math.Cos((angleSHwT)) * handSHrT;
            angleSHyT = Math.Sin((angleSHwT)) * handSHrT;
            handSHposT = new Point(angleSHxT + centerPosSH.X, angleSHyT + centerPosSH.Y);
            handSHposT_S = new Point(angleSHxT + centerPosSH.X + 1, angleSHyT + centerPosSH.Y + 1);

            /////////////////////////////////////////////////////////////////////////////////////////////
            PathGeometryH = new PathGeometry();
            PathGeometryM = new PathGeometry();
            PathGeometryS = new PathGeometry();
            PathGeometryHD = new PathGeometry();
            PathGeometrySH = new PathGeometry();

            PathGeometryH_S = new PathGeometry();
            PathGeometryM_S = new PathGeometry();
            PathGeometryS_S = new PathGeometry();
            PathGeometryHD_S = new PathGeometry();
            PathGeometrySH_S = new PathGeometry();

            // Each hand is one quadratic Bézier from the tail, with the pivot as control point, to
            // the tip. For the hand itself the three points lie on one line, so the stroke is
            // straight.
            handH = new PathFigure();
            handH.StartPoint = handHposT;
            qbsH = new QuadraticBezierSegment();
            qbsH.Point1 = centerPos;
            qbsH.Point2 = handHpos;
            handH.Segments.Add(qbsH);
            PathGeometryH.Figures.Add(handH);

            // The shadow moves its start and end points but keeps the unmoved pivot as control
            // point, so it bows slightly toward the pivot; its middle is offset by about 1 instead
            // of 2.
            handH_S = new PathFigure();
            handH_S.StartPoint = handHposT_S;
            qbsH_S = new QuadraticBezierSegment();
            qbsH_S.Point1 = centerPos;
            qbsH_S.Point2 = handHpos_S;
            handH_S.Segments.Add(qbsH_S);
            PathGeometryH_S.Figures.Add(handH_S);

            handM = new PathFigure();
            handM.StartPoint = handMposT;
            qbsM = new QuadraticBezierSegment();
            qbsM.Point1 = centerPos;
            qbsM.Point2 = handMpos;
            handM.Segments.Add(qbsM);
            PathGeometryM.Figures.Add(handM);

            handM_S = new PathFigure();
            handM_S.StartPoint = handMposT_S;
            qbsM_S = new QuadraticBezierSegment();
            qbsM_S.Point1 = centerPos;
            qbsM_S.Point2 = handMpos_S;
            handM_S.Segments.Add(qbsM_S);
            PathGeometryM_S.Figures.Add(handM_S);

            handS = new PathFigure();
            handS.StartPoint = handSposT;
            qbsS = new QuadraticBezierSegment();
            qbsS.Point1 = centerPos;
            qbsS.Point2 = handSpos;
            handS.Segments.Add(qbsS);
            PathGeometryS.Figures.Add(handS);

            handS_S = new PathFigure();
            handS_S.StartPoint = handSposT_S;
            qbsS_S = new QuadraticBezierSegment();
            qbsS_S.Point1 = centerPos;
            qbsS_S.Point2 = handSpos_S;
            handS_S.Segments.Add(qbsS_S);
            PathGeometryS_S.Figures.Add(handS_S);

            // Subdial hands use their own pivots, both as the control point and as the base for
            // their tips.
            handHD = new PathFigure();
            handHD.StartPoint = handHDposT;
            qbsHD = new QuadraticBezierSegment();
            qbsHD.Point1 = centerPosHD;
            qbsHD.Point2 = handHDpos;
            handHD.Segments.Add(qbsHD);
            PathGeometryHD.Figures.Add(handHD);

            handHD_S = new PathFigure();
            handHD_S.StartPoint = handHDposT_S;
            qbsHD_S = new QuadraticBezierSegment();
            qbsHD_S.Point1 = centerPosHD;
            qbsHD_S.Point2 = handHDpos_S;
            handHD_S.Segments.Add(qbsHD_S);
            PathGeometryHD_S.Figures.Add(handHD_S);

            handSH = new PathFigure();
            handSH.StartPoint = handSHposT;
            qbsSH = new QuadraticBezierSegment();
            qbsSH.Point1 = centerPosSH;
            qbsSH.Point2 = handSHpos;
            handSH.Segments.Add(qbsSH);
            PathGeometrySH.Figures.Add(handSH);

            handSH_S = new PathFigure();
            handSH_S.StartPoint = handSHposT_S;
            qbsSH_S = new QuadraticBezierSegment();
            qbsSH_S.Point1 = centerPosSH;
            qbsSH_S.Point2 = handSHpos_S;
            handSH_S.Segments.Add(qbsSH_S);
            PathGeometrySH_S.Figures.Add(handSH_S);

            /////////////////////////////////////////////////////////////////////////////////////////////
            PathH = new System.Windows.Shapes.Path();
            // Only the end cap at the tip is rounded; the tail keeps the default flat start cap.
            PathH.Stroke = handHscb;
            PathH.StrokeThickness = 5.5;
            PathH.StrokeLineJoin = PenLineJoin.Round;
            PathH.StrokeEndLineCap = PenLineCap.Round;
            PathH.Data = PathGeometryH;

            // Each shadow is drawn in black at 30% opacity, here slightly thicker than its hand
            // (6.0 against 5.5).
            PathH_S = new System.Windows.Shapes.Path();
            PathH_S.Stroke = scbBlack;
            PathH_S.Opacity = 0.3;
            PathH_S.StrokeThickness = 6.0;
            PathH_S.StrokeLineJoin = PenLineJoin.Round;
            PathH_S.StrokeEndLineCap = PenLineCap.Round;
            PathH_S.Data = PathGeometryH_S;

            PathM = new System.Windows.Shapes.Path();
            PathM.Stroke = handMscb;
            PathM.StrokeThickness = 2.5;
            // StrokeMiterLimit only applies to miter joins, and the join here is round.
            PathM.StrokeMiterLimit = 1;
            PathM.StrokeLineJoin = PenLineJoin.Round;
            PathM.StrokeEndLineCap = PenLineCap.Round;
            PathM.Data = PathGeometryM;

            PathM_S = new System.Windows.Shapes.Path();
            PathM_S.Stroke = scbBlack;
            PathM_S.Opacity = 0.3;
            PathM_S.StrokeThickness = 3.0;
            PathM_S.StrokeMiterLimit = 1;
            PathM_S.StrokeLineJoin = PenLineJoin.Round;
            PathM_S.StrokeEndLineCap = PenLineCap.Round;
            PathM_S.Data = PathGeometryM_S;

            PathS = new System.Windows.Shapes.Path();
            PathS.Stroke = handSscb;
            PathS.StrokeThickness = 1.8;
            PathS.StrokeLineJoin = PenLineJoin.Round;
            PathS.StrokeEndLineCap = PenLineCap.Round;
            PathS.Data = PathGeometryS;

            PathS_S = new System.Windows.Shapes.Path();
            PathS_S.Stroke = scbBlack;
            PathS_S.Opacity = 0.3;
            PathS_S.StrokeThickness = 2.0;
            PathS_S.StrokeLineJoin = PenLineJoin.Round;
            PathS_S.StrokeEndLineCap = PenLineCap.Round;
            PathS_S.Data = PathGeometryS_S;

            PathHD = new System.Windows.Shapes.Path();
            PathHD.Stroke = handHDscb;
            PathHD.StrokeThickness = 3.5;
            PathHD.StrokeLineJoin = PenLineJoin.Round;
            PathHD.StrokeEndLineCap = PenLineCap.Round;
            PathHD.Data = PathGeometryHD;

            PathHD_S = new System.Windows.Shapes.Path();
            PathHD_S.Stroke = scbBlack;
            PathHD_S.Opacity = 0.3;
            PathHD_S.StrokeThickness = 3.5;
            PathHD_S.StrokeLineJoin = PenLineJoin.Round;
            PathHD_S.StrokeEndLineCap = PenLineCap.Round;
            PathHD_S.Data = PathGeometryHD_S;

            PathSH = new System.Windows.Shapes.Path();
            PathSH.Stroke = handSHscb;
            PathSH.StrokeThickness = 3.0;
            PathSH.StrokeLineJoin = PenLineJoin.Round;
            PathSH.StrokeEndLineCap = PenLineCap.Round;
            PathSH.Data = PathGeometrySH;

            PathSH_S = new System.Windows.Shapes.Path();
            PathSH_S.Stroke = scbBlack;
            PathSH_S.Opacity = 0.3;
            PathSH_S.StrokeThickness = 3.5;
            PathSH_S.StrokeLineJoin = PenLineJoin.Round;
            PathSH_S.StrokeEndLineCap = PenLineCap.Round;
            PathSH_S.Data = PathGeometrySH_S;

            // Children are added in paint order: subdial hands first, then hour, minute and
            // second. Each shadow comes just before its own hand so the hand covers it, and the
            // second hand ends up on top.
            layerHands.Children.Clear();
            layerHands.Children.Add(PathSH_S);
            layerHands.Children.Add(PathSH);
            layerHands.Children.Add(PathHD_S);
            layerHands.Children.Add(PathHD);
            layerHands.Children.Add(PathH_S);
            layerHands.Children.Add(PathH);
            layerHands.Children.Add(PathM_S);
            layerHands.Children.Add(PathM);
            layerHands.Children.Add(PathS_S);
            layerHands.Children.Add(PathS);

            //////////////////////////////////////////////////////////////////
            bool syoriSound = false;

            if (vHourlybasis) // 時間ごと
            {
                // previousDate is the last drawn frame, about half a second back. So minute 59
                // holds for the ticks at 57–59 s, and also for the 880 tone on the turn to the new
                // hour, when previousDate still reads xx:59:59.
                if (previousDate.Minute == 59)
                {
                    syoriSound = true;
                }
            }

            if (vMinutebasis) // 分毎
            {
                syoriSound = true;
            }

            if (!syoriSound)
            {
                if (vTimeSet) // 時刻指定
                {
                    // The set-time match looks one minute ahead: it holds when previousDate plus
                    // one minute has the set hour and minute. Example: if the converted time is
                    // 09:00, previousDate 08:59:57 gives 09:00:57 and matches, so the ticks end as
                    // 09:00 begins.
                    soundTime = itot.Convert(vStart0);
                    soundTimeOld = previousDate.AddMinutes(1);
                    if (soundTimeOld.Hour == soundTime.Hour && soundTimeOld.Minute == soundTime.Minute)
                    {
                        syoriSound = true;
                    }
                }
            }

            if (vSound)
            {
                if (syoriSound)
                {
                    // Two consecutive draws that straddle one of these second boundaries play the
                    // 440 tone once; two draws within the same second have equal seconds and don't
                    // repeat it. Example: draws at :56.6 and :57.05 play it, and the draw at
                    // :57.55 compares 57 with 57 and does not.
                    if ((previousDate.Second == 56 && currentDate.Second == 57) ||
                       (previousDate.Second == 57 && currentDate.Second == 58) ||
                       (previousDate.Second == 58 && currentDate.Second == 59))
                    {
                        // XNA audio played from a Silverlight page needs
                        // FrameworkDispatcher.Update pumped before playback, so it is called right
                        // before each Play.
                        Microsoft.Xna.Framework.FrameworkDispatcher.Update();
                        instance440.Play();
                    }

                    // The 880 tone marks the minute rolling over, in whichever mode selected it.
                    if (previousDate.Second == 59 && currentDate.Second == 0)
                    {
                        Microsoft.Xna.Framework.FrameworkDispatcher.Update();
                        instance880.Play();
                    }
                }
            }

            // The face scale is set to 1.8 again on every draw.
            faceScaleTransform.ScaleX = 1.8;
            faceScaleTransform.ScaleY = 1.8;
            // Only frames that draw reach this line, so previousDate trails currentDate by one
            // draw, not by one UI frame.
            previousDate = currentDate;
        }

        /// <summary>
        /// Loads the alarm flags, set time, loudness and sound switch from storage, each with its
        /// own default for a missing key, then rebuilds both tone instances from the wave files for
        /// the chosen loudness.
        /// </summary>
        private void soundSet()
        {
            try
            {
                vHourlybasis = (bool)userSettings["vHourlybasis"];
            }
            catch (KeyNotFoundException)
            {
                vHourlybasis = false;
            }

            try
            {
                vMinutebasis = (bool)userSettings["vMinutebasis"];
            }
            catch (KeyNotFoundException)
            {
                vMinutebasis = true;
            }

            try
            {
                vTimeSet = (bool)userSettings["vTimeSet"];
            }
            catch (KeyNotFoundException)
            {
                vTimeSet = false;
            }

            try
            {
                vStart0 = (double)userSettings["vStart0"];
            }
            catch (KeyNotFoundException)
            {
                // 540 is the default passed to the converter in clock_Rendering when no set time
                // is stored.
                vStart0 = 9 * 60;
            }

            try
            {
                vLoudness = (int)userSettings["vLoudness"];
            }
            catch (KeyNotFoundException)
            {
                vLoudness = 2; // 大
            }

            try
            {
                vSound = (bool)userSettings["vSound"];
            }
            catch (KeyNotFoundException)
            {
                vSound = true; // on
            }

            // Loudness 1 and 2 each pick their own file pair; any other value, such as 0 or 3,
            // falls to the third pair.
            if (vLoudness == 1)
            {
                resource440 = Application.GetResourceStream(new Uri("Resources/A440p4.wav", UriKind.Relative));
                resource880 = Application.GetResourceStream(new Uri("Resources/A880p4Long.wav", UriKind.Relative));
            }
            else if (vLoudness == 2)
            {
                resource440 = Application.GetResourceStream(new Uri("Resources/A440p2.wav", UriKind.Relative));
                resource880 = Application.GetResourceStream(new Uri("Resources/A880p2Long.wav", UriKind.Relative));
            }
            else
            {
                resource440 = Application.GetResourceStream(new Uri("Resources/A440.wav", UriKind.Relative));
                resource880 = Application.GetResourceStream(new Uri("Resources/A880Long.wav", UriKind.Relative));
            }

            // The sounds of an earlier call are released before they are replaced.
            if (soundEffect440 != null)
            {
                instance440.Dispose();
                instance880.Dispose();
                soundEffect440.Dispose();
                soundEffect880.Dispose();
            }

            // Each wave stream is disposed right after FromStream has built the effect from it.
            // Each effect then gets one instance, which clock_Rendering replays.
            soundEffect440 = SoundEffect.FromStream(resource440.Stream);
            resource440.Stream.Dispose();

            soundEffect880 = SoundEffect.FromStream(resource880.Stream);
            resource880.Stream.Dispose();

            instance440 = soundEffect440.CreateInstance();

            instance880 = soundEffect880.CreateInstance();

            // Master volume is fixed at full, so loudness differs only through the chosen files.
            SoundEffect.MasterVolume = 1f; // マスターボリューム
        }

        private void buttonColorSettings_Click(object sender, EventArgs e)
        {
            // Navigate only starts the navigation, so colorSet here runs before the color page is
            // shown and reapplies the colors stored at this moment.
            Uri uri = new Uri("/ColorSetting.xaml", UriKind.Relative);
            this.NavigationService.Navigate(uri);
            colorSet();
        }

        private void buttonAlarm_Click(object sender, EventArgs e)
        {
            // As with the color button, soundSet runs here before the alarm page is shown,
            // reloading the settings stored at this moment.
            Uri uri = new Uri("/AlarmSetting.xaml", UriKind.Relative);
            this.NavigationService.Navigate(uri);
            soundSet();
        }

        /// <summary>
        /// Flips the sound switch, updates the button, saves the new value, then calls soundSet.
        /// soundSet reads vSound back from the value just saved and rebuilds the tone instances.
        /// </summary>
        private void buttonTone_Click(object sender, EventArgs e)
        {
            ApplicationBarIconButton appButtonTone = (ApplicationBarIconButton)ApplicationBar.Buttons[2];
            if (vSound)
            {
                vSound = false;
                appButtonTone.Text = "off";
                appButtonTone.IconUri = new Uri("/Images/toneOff.png", UriKind.Relative);
            }
            else
            {
                vSound = true;
                appButtonTone.Text = "on";
                appButtonTone.IconUri = new Uri("/Images/toneOn.png", UriKind.Relative);
            }

            // Add is used only for a missing key; an existing key is overwritten through the
            // indexer.
            if (!userSettings.Contains("vSound"))
            {
                userSettings.Add("vSound", vSound);
            }
            else
            {
                userSettings["vSound"] = vSound;
            }
            // Save writes the settings out so the switch keeps its value the next time soundSet
            // reads it.
            userSettings.Save();
            soundSet();
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            Uri uri = new Uri("/About.xaml", UriKind.Relative);
            this.NavigationService.Navigate(uri);
        }

        private void buttonBuy_Click(object sender, RoutedEventArgs e)
        {
            // No content identifier is set, so the task shows the current application's store
            // page.
            MarketplaceDetailTask markTask = new MarketplaceDetailTask();
            markTask.ContentType = MarketplaceContentType.Applications;
            markTask.Show();
        }
    }
}
