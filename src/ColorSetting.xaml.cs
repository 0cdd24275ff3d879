/*
 * Lets the user pick an ARGB color for each of 26 clock-face parts, preview it on this page, and
 * store it in isolated-storage application settings. Each part has a string field holding its
 * color. RGBcolorGet turns a part's index into a four-int array (alpha, red, green, blue) read
 * from that field, and colorSet turns such an array back into the field's string and paints the
 * matching element held in obj. On load the page checks the license, reads every field from
 * settings or a built-in default, and paints all parts. A part button sets objId and pushes that
 * part's color to the sliders, while edits in the A, R, G and B text boxes change one channel of
 * the selected part through colorSet; nothing reaches storage until buttonSave_Click writes all 26
 * fields and calls Save.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using System.Text.RegularExpressions;

namespace SignalClockPh111
{
    public partial class ColorSetting : PhoneApplicationPage
    {
        /// <summary>
        /// Application-wide settings store shared with the rest of the app. The keys used here are
        /// the field names below, each holding one part's color string. Values are written only in
        /// buttonSave_Click; xapLoad only reads them.
        /// </summary>
        IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Working copy of each part's color as a twelve-digit string, in the form Function's
        /// ARGB_StringToArray reads and ARGB_ArrayToString writes. These fields are the page's
        /// source of truth while editing: colorSet rewrites one on every change, RGBcolorGet reads
        /// it back, and Save copies them all to settings. The empty initial values are always
        /// replaced by xapLoad before any use.
        /// </summary>
        string vkage ="";
        string vkanGai ="";
        string vkanByou = ""; 
        string vkanByouMe = ""; 
        string vkanByouNum = "";
        string vkanFun = "";
        string vkanFunMe = ""; 
        string vkanFunNum = "";
        string vkanJi = "";
        string vkanJiMe = ""; 
        string vkanJiNum = "";
        string vkanDate = ""; 
        string vlabelMadoDay = "";
        string vrectangleHariJi = ""; 
        string vrectangleHariFun = "";
        string vrectangleHariByou = ""; 
        string vkan24ji = ""; 
        string vrectangleKan24JiHari = "";
        string vkan24jiMe = ""; 
        string vkan24jiNum = "";
        string vkan30byou = ""; 
        string vrectangleKan30ByouHari = "";
        string vkan30byouMe = "";
        string vkan30byouNum = "";
        string vcenter1Fill = "";
        string vcenter1Stroke = "";

        /// <summary>
        /// Elements painted by colorSet, indexed by the same ids as the RGBcolorGet and colorSet
        /// switches and the objId values the part buttons set. Slots 24 and 25 hold the same
        /// element, Center1, because colorSet paints its Fill for 24 and its Stroke for 25.
        /// </summary>
        object[] obj = new object[26]; // 0：影　1；環外　2：環１　3：環1目盛　4：環1数字　5：時計環　以下同様　24：中心Fill 25：中心Stroke 
        /// <summary>
        /// Index of the part the text boxes currently edit. It starts at -1 so that any text change
        /// before a part button is pressed finds no case: RGBcolorGet returns an all-zero array and
        /// colorSet's default branch does nothing.
        /// </summary>
        int objId = -1;
        /// <summary>
        /// Helper that converts between the stored color strings and four-int ARGB arrays.
        /// </summary>
        Function f = new Function();

        public ColorSetting()
        {
            // Must come before the handler registrations below, since the text boxes are only
            // created by InitializeComponent.
            InitializeComponent();

            // イベントハンドラーの登録
            this.textBoxA.TextChanged += new TextChangedEventHandler(textBoxA_TextChanged);
            // The handlers stay attached for the page's lifetime. setAttr removes them and re-adds
            // them around its slider updates, so the count of attachments stays at one each.
            this.textBoxR.TextChanged += new TextChangedEventHandler(textBoxR_TextChanged);
            this.textBoxG.TextChanged += new TextChangedEventHandler(textBoxG_TextChanged);
            this.textBoxB.TextChanged += new TextChangedEventHandler(textBoxB_TextChanged);
        }

        /// <summary>
        /// Runs each time the page is loaded, so it rereads settings and repaints every part. Any
        /// edits not saved before leaving the page are replaced by the stored values the next time
        /// it loads.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The first application-bar button is treated as the save button; its enabled state
            // follows the license result below.
            ApplicationBarIconButton saveButton = (ApplicationBarIconButton)ApplicationBar.Buttons[0];
            LicenseCheck lc = new LicenseCheck();
            // Three outcomes are handled: "ok" enables editing, "fin" disables both the editing
            // area and saving, and any other result is treated like a trial, which stays editable.
            switch (lc.chk()) // 使用期限チェック
            {
                case "ok":
                    ApplicationTitle.Text = "Color settings";
                    ColorSettingApp.IsEnabled = true;
                    saveButton.IsEnabled = true;
                    break;
                case "fin":
                    ApplicationTitle.Text = "Color settings (The trial period has ended. Cannot be changed.)";
                    // Disabling the editing area stops the part buttons and inputs; the save
                    // button is disabled separately because it lives on the application bar,
                    // outside ColorSettingApp.
                    ColorSettingApp.IsEnabled = false;
                    saveButton.IsEnabled = false;
                    break;
                default: // 体験版の場合も対象にする
                    ApplicationTitle.Text = "Color settings (trial)";
                    ColorSettingApp.IsEnabled = true;
                    saveButton.IsEnabled = true;
                    break;
            }
            // The text boxes cannot be typed into, so their text only changes from code such as
            // setAttr or whatever is linked to them in the page markup. The TextChanged handlers
            // still validate every value.
            textBoxR.IsReadOnly = true;
            textBoxG.IsReadOnly = true;
            textBoxB.IsReadOnly = true;
            textBoxA.IsReadOnly = true;

            // Xapファイルに記述しているオブジェクトの取得
            obj[0] = kage;
            // The order of these assignments must match the index cases in RGBcolorGet and
            // colorSet; a mismatch would paint the wrong element or fail the cast to Shape, Canvas
            // or TextBlock in colorSet.
            obj[1] = kanGai;
            obj[2] = kanByou;
            obj[3] = kanByouMe;
            obj[4] = kanByouNum;
            obj[5] = kanFun;
            obj[6] = kanFunMe;
            obj[7] = kanFunNum;
            obj[8] = kanJi;
            obj[9] = kanJiMe;
            obj[10] = kanJiNum;
            obj[11] = kanDate;
            obj[12] = labelMadoDay;
            obj[13] = rectangleHariJi;
            obj[14] = rectangleHariFun;
            obj[15] = rectangleHariByou;
            obj[16] = kan24ji;
            obj[17] = rectangleKan24JiHari;
            obj[18] = kan24jiMe;
            obj[19] = kan24jiNum;
            obj[20] = kan30byou;
            obj[21] = rectangleKan30ByouHari;
            obj[22] = kan30byouMe;
            obj[23] = kan30byouNum;
            obj[24] = Center1;
            // Center1 is stored twice so one element can take two colors: index 24 for its fill
            // and index 25 for its stroke.
            obj[25] = Center1;
            // Fields must be loaded before the loop below, because RGBcolorGet reads them to build
            // each color.
            xapLoad();
            // 色を設定
            for (int i = 0; i < 26; i++)
            {
                // Paints every part with its loaded color. colorSet also writes the string back
                // into the field, which leaves it unchanged here since it came from the same
                // field.
                colorSet(RGBcolorGet(i), i);
            }
        }

        /// <summary>
        /// Reads each part's color from settings, one key per field, with the key named after the
        /// field. A key that has never been saved throws KeyNotFoundException, and the catch puts
        /// in that part's default instead. The defaults here must stay identical to the ones in
        /// buttonInitialReset_Click, or a reset would give different colors than a fresh install.
        /// </summary>
        private void xapLoad()
        {
            // The cast to string assumes the stored value was written by buttonSave_Click; only a
            // missing key is caught here.
            try { vkage = (string)userSettings["vkage"]; }
            catch (KeyNotFoundException) { vkage = "255051051051"; }
            try { vkanGai = (string)userSettings["vkanGai"]; }
            catch (KeyNotFoundException) { vkanGai = "255255255255"; }
            try { vkanByou = (string)userSettings["vkanByou"]; }
            catch (KeyNotFoundException) { vkanByou = "255000000000"; }
            try { vkanByouMe = (string)userSettings["vkanByouMe"]; }
            catch (KeyNotFoundException) { vkanByouMe = "255255102000"; }
            try { vkanByouNum = (string)userSettings["vkanByouNum"]; }
            catch (KeyNotFoundException) { vkanByouNum = "255255255255"; }
            try { vkanFun = (string)userSettings["vkanFun"]; }
            catch (KeyNotFoundException) { vkanFun = "255077077077"; }
            try { vkanFunMe = (string)userSettings["vkanFunMe"]; }
            catch (KeyNotFoundException) { vkanFunMe = "255255102000"; }
            try { vkanFunNum = (string)userSettings["vkanFunNum"]; }
            catch (KeyNotFoundException) { vkanFunNum = "255255255255"; }
            try { vkanJi = (string)userSettings["vkanJi"]; }
            catch (KeyNotFoundException) { vkanJi = "255249249249"; }
            try { vkanJiMe = (string)userSettings["vkanJiMe"]; }
            catch (KeyNotFoundException) { vkanJiMe = "255255102000"; }
            try { vkanJiNum = (string)userSettings["vkanJiNum"]; }
            catch (KeyNotFoundException) { vkanJiNum = "255000000000"; }
            try { vkanDate = (string)userSettings["vkanDate"]; }
            catch (KeyNotFoundException) { vkanDate = "255000000000"; }
            try { vlabelMadoDay = (string)userSettings["vlabelMadoDay"]; }
            catch (KeyNotFoundException) { vlabelMadoDay = "255255255255"; }
            try { vrectangleHariJi = (string)userSettings["vrectangleHariJi"]; }
            catch (KeyNotFoundException) { vrectangleHariJi = "255000000000"; }
            try { vrectangleHariFun = (string)userSettings["vrectangleHariFun"]; }
            catch (KeyNotFoundException) { vrectangleHariFun = "255000000000"; }
            try { vrectangleHariByou = (string)userSettings["vrectangleHariByou"]; }
            catch (KeyNotFoundException) { vrectangleHariByou = "255255000000"; }
            try { vkan24ji = (string)userSettings["vkan24ji"]; }
            catch (KeyNotFoundException) { vkan24ji = "255222170135"; }
            try { vrectangleKan24JiHari = (string)userSettings["vrectangleKan24JiHari"]; }
            catch (KeyNotFoundException) { vrectangleKan24JiHari = "255255000000"; }
            try { vkan24jiMe = (string)userSettings["vkan24jiMe"]; }
            catch (KeyNotFoundException) { vkan24jiMe = "255080022022"; }
            try { vkan24jiNum = (string)userSettings["vkan24jiNum"]; }
            catch (KeyNotFoundException) { vkan24jiNum = "255000000000"; }
            try { vkan30byou = (string)userSettings["vkan30byou"]; }
            catch (KeyNotFoundException) { vkan30byou = "255222170135"; }
            try { vrectangleKan30ByouHari = (string)userSettings["vrectangleKan30ByouHari"]; }
            catch (KeyNotFoundException) { vrectangleKan30ByouHari = "255255000000"; }
            try { vkan30byouMe = (string)userSettings["vkan30byouMe"]; }
            catch (KeyNotFoundException) { vkan30byouMe = "255080022022"; }
            try { vkan30byouNum = (string)userSettings["vkan30byouNum"]; }
            catch (KeyNotFoundException) { vkan30byouNum = "255255255255"; }
            try { vcenter1Fill = (string)userSettings["vcenter1Fill"]; }
            catch (KeyNotFoundException) { vcenter1Fill = "255255255255"; }
            try { vcenter1Stroke = (string)userSettings["vcenter1Stroke"]; }
            catch (KeyNotFoundException) { vcenter1Stroke = "255000050255"; }
        }

        /// <summary>
        /// Writes all 26 fields to settings. Add is used for a key not seen before and the indexer
        /// otherwise, so each key ends up holding the current field value either way. Every field
        /// is written, not only the ones edited in this visit.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (!userSettings.Contains("vkage")) { userSettings.Add("vkage", vkage); }
            else { userSettings["vkage"] = vkage; }
            if (!userSettings.Contains("vkanGai")) { userSettings.Add("vkanGai", vkanGai); }
            else { userSettings["vkanGai"] = vkanGai; }
            if (!userSettings.Contains("vkanByou")) { userSettings.Add("vkanByou", vkanByou); }
            else { userSettings["vkanByou"] = vkanByou; }
            if (!userSettings.Contains("vkanByouMe")) { userSettings.Add("vkanByouMe", vkanByouMe); }
            else { userSettings["vkanByouMe"] = vkanByouMe; }
            if (!userSettings.Contains("vkanByouNum")) { userSettings.Add("vkanByouNum", vkanByouNum); }
            else { userSettings["vkanByouNum"] = vkanByouNum; }
            if (!userSettings.Contains("vkanFun")) { userSettings.Add("vkanFun", vkanFun); }
            else { userSettings["vkanFun"] = vkanFun; }
            if (!userSettings.Contains("vkanFunMe")) { userSettings.Add("vkanFunMe", vkanFunMe); }
            else { userSettings["vkanFunMe"] = vkanFunMe; }
            if (!userSettings.Contains("vkanFunNum")) { userSettings.Add("vkanFunNum", vkanFunNum); }
            else { userSettings["vkanFunNum"] = vkanFunNum; }
            if (!userSettings.Contains("vkanJi")) { userSettings.Add("vkanJi", vkanJi); }
            else { userSettings["vkanJi"] = vkanJi; }
            if (!userSettings.Contains("vkanJiMe")) { userSettings.Add("vkanJiMe", vkanJiMe); }
            else { userSettings["vkanJiMe"] = vkanJiMe; }
            if (!userSettings.Contains("vkanJiNum")) { userSettings.Add("vkanJiNum", vkanJiNum); }
            else { userSettings["vkanJiNum"] = vkanJiNum; }
            if (!userSettings.Contains("vkanDate")) { userSettings.Add("vkanDate", vkanDate); }
            else { userSettings["vkanDate"] = vkanDate; }
            if (!userSettings.Contains("vlabelMadoDay")) { userSettings.Add("vlabelMadoDay", vlabelMadoDay); }
            else { userSettings["vlabelMadoDay"] = vlabelMadoDay; }
            if (!userSettings.Contains("vrectangleHariJi")) { userSettings.Add("vrectangleHariJi", vrectangleHariJi); }
            else { userSettings["vrectangleHariJi"] = vrectangleHariJi; }
            if (!userSettings.Contains("vrectangleHariFun")) { userSettings.Add("vrectangleHariFun", vrectangleHariFun); }
            else { userSettings["vrectangleHariFun"] = vrectangleHariFun; }
            if (!userSettings.Contains("vrectangleHariByou")) { userSettings.Add("vrectangleHariByou", vrectangleHariByou); }
            else { userSettings["vrectangleHariByou"] = vrectangleHariByou; }
            if (!userSettings.Contains("vkan24ji")) { userSettings.Add("vkan24ji", vkan24ji); }
            else { userSettings["vkan24ji"] = vkan24ji; }
            if (!userSettings.Contains("vrectangleKan24JiHari")) { userSettings.Add("vrectangleKan24JiHari", vrectangleKan24JiHari); }
            else { userSettings["vrectangleKan24JiHari"] = vrectangleKan24JiHari; }
            if (!userSettings.Contains("vkan24jiMe")) { userSettings.Add("vkan24jiMe", vkan24jiMe); }
            else { userSettings["vkan24jiMe"] = vkan24jiMe; }
            if (!userSettings.Contains("vkan24jiNum")) { userSettings.Add("vkan24jiNum", vkan24jiNum); }
            else { userSettings["vkan24jiNum"] = vkan24jiNum; }
            if (!userSettings.Contains("vkan30byou")) { userSettings.Add("vkan30byou", vkan30byou); }
            else { userSettings["vkan30byou"] = vkan30byou; }
            if (!userSettings.Contains("vrectangleKan30ByouHari")) { userSettings.Add("vrectangleKan30ByouHari", vrectangleKan30ByouHari); }
            else { userSettings["vrectangleKan30ByouHari"] = vrectangleKan30ByouHari; }
            if (!userSettings.Contains("vkan30byouMe")) { userSettings.Add("vkan30byouMe", vkan30byouMe); }
            else { userSettings["vkan30byouMe"] = vkan30byouMe; }
            if (!userSettings.Contains("vkan30byouNum")) { userSettings.Add("vkan30byouNum", vkan30byouNum); }
            else { userSettings["vkan30byouNum"] = vkan30byouNum; }
            if (!userSettings.Contains("vcenter1Fill")) { userSettings.Add("vcenter1Fill", vcenter1Fill); }
            else { userSettings["vcenter1Fill"] = vcenter1Fill; }
            if (!userSettings.Contains("vcenter1Stroke")) { userSettings.Add("vcenter1Stroke", vcenter1Stroke); }
            else { userSettings["vcenter1Stroke"] = vcenter1Stroke; }

            // Save persists the settings store to isolated storage; without it the values set
            // above would live only in memory for this run of the app.
            userSettings.Save();
            // Returns to the previous page only after saving, so that page can read the new
            // values.
            NavigationService.GoBack();
        }

        /// <summary>
        /// Leaves without writing to settings. The edited fields belong to this page instance and
        /// are reloaded from storage the next time the page loads, so unsaved changes are dropped.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// Changes only the red channel of the selected part. The current color is rebuilt from the
        /// field, so the other three channels keep their values. For example, with the selected
        /// field giving the array [255, 51, 51, 51] and the box holding 120, colorSet receives
        /// [255, 120, 51, 51], repaints the part and stores the new string.
        /// </summary>
        private void textBoxR_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An emptied box is turned into "0" so it counts as zero instead of being rejected by
            // numericCheck. Setting Text here raises TextChanged again with the new value.
            if (textBoxR.Text == "") textBoxR.Text = "0";
            // Invalid text leaves the part's color and its field as they were; numericCheck has
            // already shown the reason.
            if (!numericCheck(textBoxR.Text)) return;
            // RGBcolorGet returns a new array on every call, so changing one slot here does not
            // touch any stored state until colorSet writes the string back.
            int[] c4 = RGBcolorGet(objId);
            c4[1] = Int32.Parse(textBoxR.Text);
            colorSet(c4, objId);
        }

        /// <summary>
        /// Same steps as the red handler, for the green channel, which is slot 2 of the ARGB array.
        /// </summary>
        private void textBoxG_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textBoxG.Text == "") textBoxG.Text = "0";
            if (!numericCheck(textBoxG.Text)) return;
            int[] c4 = RGBcolorGet(objId);
            c4[2] = Int32.Parse(textBoxG.Text);
            colorSet(c4, objId);
        }

        /// <summary>
        /// Same steps as the red handler, for the blue channel, which is slot 3 of the ARGB array.
        /// </summary>
        private void textBoxB_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textBoxB.Text == "") textBoxB.Text = "0";
            if (!numericCheck(textBoxB.Text)) return;
            int[] c4 = RGBcolorGet(objId);
            c4[3] = Int32.Parse(textBoxB.Text);
            colorSet(c4, objId);
        }

        /// <summary>
        /// Same steps as the red handler, for alpha, which is slot 0. For the bezel (index 1),
        /// alpha sets only the opaque end of its gradient; colorSet makes the far end fully
        /// transparent whatever alpha is chosen.
        /// </summary>
        private void textBoxA_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textBoxA.Text == "") textBoxA.Text = "0";
            if (!numericCheck(textBoxA.Text)) return;
            int[] c4 = RGBcolorGet(objId);
            c4[0] = Int32.Parse(textBoxA.Text);
            colorSet(c4, objId);
        }

        /// <summary>
        /// Maps a part index to its current color as an array ordered alpha, red, green, blue, the
        /// same order colorSet passes to Color.FromArgb. An index outside 0 to 25, such as the
        /// starting objId of -1, falls to the default case and returns the all-zero array created
        /// on the first line.
        /// </summary>
        private int[] RGBcolorGet(int id)
        {
            int[] arr = new int[4];
            switch (id)
            {
                case 0:
                    arr = f.ARGB_StringToArray(vkage);
                    break;
                case 1:
                    arr = f.ARGB_StringToArray(vkanGai);
                    break;
                case 2:
                    arr = f.ARGB_StringToArray(vkanByou);
                    break;
                case 3:
                    arr = f.ARGB_StringToArray(vkanByouMe);
                    break;
                case 4:
                    arr = f.ARGB_StringToArray(vkanByouNum);
                    break;
                case 5:
                    arr = f.ARGB_StringToArray(vkanFun);
                    break;
                case 6:
                    arr = f.ARGB_StringToArray(vkanFunMe);
                    break;
                case 7:
                    arr = f.ARGB_StringToArray(vkanFunNum);
                    break;
                case 8:
                    arr = f.ARGB_StringToArray(vkanJi);
                    break;
                case 9:
                    arr = f.ARGB_StringToArray(vkanJiMe);
                    break;
                case 10:
                    arr = f.ARGB_StringToArray(vkanJiNum);
                    break;
                case 11:
                    arr = f.ARGB_StringToArray(vkanDate);
                    break;
                case 12:
                    arr = f.ARGB_StringToArray(vlabelMadoDay);
                    break;
                case 13:
                    arr = f.ARGB_StringToArray(vrectangleHariJi);
                    break;
                case 14:
                    arr = f.ARGB_StringToArray(vrectangleHariFun);
                    break;
                case 15:
                    arr = f.ARGB_StringToArray(vrectangleHariByou);
                    break;
                case 16:
                    arr = f.ARGB_StringToArray(vkan24ji);
                    break;
                case 17:
                    arr = f.ARGB_StringToArray(vrectangleKan24JiHari);
                    break;
                case 18:
                    arr = f.ARGB_StringToArray(vkan24jiMe);
                    break;
                case 19:
                    arr = f.ARGB_StringToArray(vkan24jiNum);
                    break;
                case 20:
                    arr = f.ARGB_StringToArray(vkan30byou);
                    break;
                case 21:
                    arr = f.ARGB_StringToArray(vrectangleKan30ByouHari);
                    break;
                case 22:
                    arr = f.ARGB_StringToArray(vkan30byouMe);
                    break;
                case 23:
                    arr = f.ARGB_StringToArray(vkan30byouNum);
                    break;
                case 24:
                    arr = f.ARGB_StringToArray(vcenter1Fill);
                    break;
                case 25:
                    arr = f.ARGB_StringToArray(vcenter1Stroke);
                    break;
                default:
                    break;
            }
            return arr;
        }

        /// <summary>
        /// Applies one color to the part at id and stores it. Each case first turns the array back
        /// into the part's string field, so the fields always match what is shown, then paints the
        /// element. Single shapes get their Fill, Canvas groups have every child filled, the date
        /// label gets its Foreground, and index 25 sets Center1's Stroke. An unknown id does
        /// nothing, neither storing nor painting.
        /// </summary>
        private void colorSet(int[] arr, int id)
        {
            SolidColorBrush scb = new SolidColorBrush();
            // Each value is cast to byte, so the array is expected to hold values from 0 to 255.
            scb.Color = Color.FromArgb((byte)arr[0], (byte)arr[1], (byte)arr[2], (byte)arr[3]);
            switch (id)
            {
                case 0:
                    // Writing the field before painting means the color is stored even though
                    // nothing is saved to settings until buttonSave_Click.
                    vkage = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 1:
                    // The bezel is the only part painted with a gradient. It runs diagonally from
                    // the chosen color at the top-left corner to the same red, green and blue with
                    // alpha 0 at the bottom-right. For example, choosing [255, 200, 0, 0] fades
                    // from opaque red at one corner to fully transparent red at the other.
                    vkanGai = f.ARGB_ArrayToString(arr);
                    Color c1 = new Color();
                    c1.A = scb.Color.A;
                    c1.R = scb.Color.R;
                    c1.G = scb.Color.G;
                    c1.B = scb.Color.B;
                    Color c2 = new Color();
                    // Only the alpha differs between the two stops, so the part fades out without
                    // the hue shifting.
                    c2.A = 0;
                    c2.R = scb.Color.R;
                    c2.G = scb.Color.G;
                    c2.B = scb.Color.B;
                    LinearGradientBrush lgb2 = new LinearGradientBrush();
                    // Start and end points are relative to the element's bounds, with (0, 0) as
                    // top-left and (1, 1) as bottom-right, so the fade runs corner to corner
                    // whatever the bezel's size.
                    lgb2.StartPoint = new Point(0, 0);
                    lgb2.EndPoint = new Point(1, 1);
                    GradientStop gs1 = new GradientStop();
                    gs1.Color = c1;
                    gs1.Offset = 0.0;
                    GradientStop gs2 = new GradientStop();
                    gs2.Color = c2;
                    gs2.Offset = 1.0;
                    lgb2.GradientStops.Add(gs1);
                    lgb2.GradientStops.Add(gs2);
                    ((Shape)obj[id]).Fill = lgb2;
                    break;
                case 2:
                    vkanByou = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 3:
                    // Marks and numbers for a ring are grouped in a Canvas. The same brush is
                    // given to every child, and each child is cast to Shape, so the Canvas must
                    // hold only Shape elements or the cast throws.
                    vkanByouMe = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 4:
                    vkanByouNum = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 5:
                    vkanFun = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 6:
                    vkanFunMe = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 7:
                    vkanFunNum = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 8:
                    vkanJi = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 9:
                    vkanJiMe = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 10:
                    vkanJiNum = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 11:
                    vkanDate = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 12:
                    // The date is a TextBlock, not a Shape, so its color goes on Foreground.
                    vlabelMadoDay = f.ARGB_ArrayToString(arr);
                    ((TextBlock)obj[id]).Foreground = scb;
                    break;
                case 13:
                    vrectangleHariJi = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 14:
                    vrectangleHariFun = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 15:
                    vrectangleHariByou = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 16:
                    vkan24ji = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 17:
                    vrectangleKan24JiHari = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 18:
                    vkan24jiMe = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 19:
                    vkan24jiNum = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 20:
                    vkan30byou = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 21:
                    vrectangleKan30ByouHari = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 22:
                    vkan30byouMe = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 23:
                    vkan30byouNum = f.ARGB_ArrayToString(arr);
                    foreach (UIElement child in ((Canvas)obj[id]).Children)
                    {
                        ((Shape)child).Fill = scb;
                    }
                    break;
                case 24:
                    // Index 24 paints the inside of Center1; index 25 below colors its outline on
                    // the same element.
                    vcenter1Fill = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Fill = scb;
                    break;
                case 25:
                    // The only case that sets Stroke instead of Fill or Foreground.
                    vcenter1Stroke = f.ARGB_ArrayToString(arr);
                    ((Shape)obj[id]).Stroke = scb;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only for text that ClassValidation.IsNumeric accepts, is not below zero,
        /// and is made only of digits and commas. Each rejection shows a Japanese message box: one
        /// for a negative value, one for a decimal, and one for text that is not a number, in that
        /// order of checks. For example, "12.5" passes the first two checks but fails the pattern,
        /// because a dot is not allowed.
        /// </summary>
        private bool numericCheck(string s)
        {
            if (ClassValidation.IsNumeric(s) == true)
            {
                // Convert.ToDecimal runs only after IsNumeric has accepted the text, so it is
                // expected to parse here.
                if (Convert.ToDecimal(s) < 0)
                {
                    MessageBox.Show("マイナスは設定できません。");
                    return false;
                }
                // Any character other than a digit or a comma fails this pattern, which is how
                // decimal points are rejected.
                Regex reg = new Regex("^[,0-9]+$");
                if (!reg.IsMatch(s))//0～9の数字で無ければ処理しない（小数点考慮）
                {
                    MessageBox.Show("小数は設定できません。");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("数値を設定してください。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the four sliders to the given ARGB array, in the same slot order as RGBcolorGet.
        /// The text-box handlers are detached while the sliders are set, so any TextChanged that
        /// these slider updates raise during this call does not run colorSet. The handlers are
        /// attached again at the end so that later edits still reach the selected part.
        /// </summary>
        private void setAttr(int[] c4)
        {
            // Removing a handler with a new delegate works because delegates to the same method on
            // the same instance compare equal.
            this.textBoxA.TextChanged -= new TextChangedEventHandler(textBoxA_TextChanged);
            this.textBoxR.TextChanged -= new TextChangedEventHandler(textBoxR_TextChanged);
            this.textBoxG.TextChanged -= new TextChangedEventHandler(textBoxG_TextChanged);
            this.textBoxB.TextChanged -= new TextChangedEventHandler(textBoxB_TextChanged);
            sliderA.Value = c4[0];
            sliderR.Value = c4[1];
            sliderG.Value = c4[2];
            sliderB.Value = c4[3];
            this.textBoxA.TextChanged += new TextChangedEventHandler(textBoxA_TextChanged);
            this.textBoxR.TextChanged += new TextChangedEventHandler(textBoxR_TextChanged);
            this.textBoxG.TextChanged += new TextChangedEventHandler(textBoxG_TextChanged);
            this.textBoxB.TextChanged += new TextChangedEventHandler(textBoxB_TextChanged);
        }

        /// <summary>
        /// Each part button follows the same three steps: set objId to the part's index in obj,
        /// show the part's name, and load its current color into the sliders. objId must be set
        /// before the text boxes change, because their handlers use it to choose the part.
        /// </summary>
        private void buttonKage_Click(object sender, RoutedEventArgs e)
        {
            objId = 0;
            labelSelectItemName.Text = "Shadow";
            // The color comes from the field, not from the element, so the sliders show exactly
            // the value that Save would store.
            setAttr(f.ARGB_StringToArray(vkage));
        }

        private void buttonKanGai_Click(object sender, RoutedEventArgs e)
        {
            objId = 1;
            labelSelectItemName.Text = "Bezel";
            setAttr(f.ARGB_StringToArray(vkanGai));
        }

        /// <summary>
        /// Despite its name, this button selects index 2, the part that RGBcolorGet and colorSet
        /// map to vkanByou.
        /// </summary>
        private void buttonKanCountDown_Click(object sender, RoutedEventArgs e)
        {
            objId = 2;
            labelSelectItemName.Text = "Second hand ring";
            setAttr(f.ARGB_StringToArray(vkanByou));
        }

        private void buttonKanCountDownMe_Click(object sender, RoutedEventArgs e)
        {
            objId = 3;
            labelSelectItemName.Text = "Dial on Second hand ring";
            setAttr(f.ARGB_StringToArray(vkanByouMe));
        }

        private void buttonKanCountDownNum_Click(object sender, RoutedEventArgs e)
        {
            objId = 4;
            labelSelectItemName.Text = "Index on Second hand ring";
            setAttr(f.ARGB_StringToArray(vkanByouNum));
        }

        /// <summary>
        /// Selects index 5, the part mapped to vkanFun, although the button name contains Byou.
        /// </summary>
        private void buttonKanByou_Click(object sender, RoutedEventArgs e)
        {
            objId = 5;
            labelSelectItemName.Text = "Minute hand ring";
            setAttr(f.ARGB_StringToArray(vkanFun));
        }

        private void buttonKanByouMe_Click(object sender, RoutedEventArgs e)
        {
            objId = 6;
            labelSelectItemName.Text = "Dial on Minute hand ring";
            setAttr(f.ARGB_StringToArray(vkanFunMe));
        }

        private void buttonKanByouNum_Click(object sender, RoutedEventArgs e)
        {
            objId = 7;
            labelSelectItemName.Text = "Index on Minute hand ring";
            setAttr(f.ARGB_StringToArray(vkanFunNum));
        }

        /// <summary>
        /// Selects index 8, the part mapped to vkanJi.
        /// </summary>
        private void button1KanJi_Click(object sender, RoutedEventArgs e)
        {
            objId = 8;
            labelSelectItemName.Text = "Hour hand ring";
            setAttr(f.ARGB_StringToArray(vkanJi));
        }

        private void button1KanJiMe_Click(object sender, RoutedEventArgs e)
        {
            objId = 9;
            labelSelectItemName.Text = "Dial on Hour hand ring";
            setAttr(f.ARGB_StringToArray(vkanJiMe));
        }

        private void button1KanJiNum_Click(object sender, RoutedEventArgs e)
        {
            objId = 10;
            labelSelectItemName.Text = "Index on Hour hand ring";
            setAttr(f.ARGB_StringToArray(vkanJiNum));
        }

        /// <summary>
        /// Selects index 11, the part mapped to vkanDate; its text label is index 12.
        /// </summary>
        private void buttonMado_Click(object sender, RoutedEventArgs e)
        {
            objId = 11;
            labelSelectItemName.Text = "Date window";
            setAttr(f.ARGB_StringToArray(vkanDate));
        }

        /// <summary>
        /// Selects index 12, the part mapped to vlabelMadoDay, which colorSet paints through
        /// Foreground.
        /// </summary>
        private void buttonMadoDay_Click(object sender, RoutedEventArgs e)
        {
            objId = 12;
            labelSelectItemName.Text = "Date";
            setAttr(f.ARGB_StringToArray(vlabelMadoDay));
        }

        /// <summary>
        /// Selects index 13, a single Shape painted through Fill.
        /// </summary>
        private void buttonHariJI_Click(object sender, RoutedEventArgs e)
        {
            objId = 13;
            labelSelectItemName.Text = "Hour hand";
            setAttr(f.ARGB_StringToArray(vrectangleHariJi));
        }

        private void buttonHariFun_Click(object sender, RoutedEventArgs e)
        {
            objId = 14;
            labelSelectItemName.Text = "Minute hand";
            setAttr(f.ARGB_StringToArray(vrectangleHariFun));
        }

        private void buttonHariByou_Click(object sender, RoutedEventArgs e)
        {
            objId = 15;
            labelSelectItemName.Text = "Second hand";
            setAttr(f.ARGB_StringToArray(vrectangleHariByou));
        }

        /// <summary>
        /// Selects index 16, the part mapped to vkan24ji; its hand, marks and numbers are indexes
        /// 17 to 19.
        /// </summary>
        private void buttonKan24Ji_Click(object sender, RoutedEventArgs e)
        {
            objId = 16;
            labelSelectItemName.Text = "24 hours clock";
            setAttr(f.ARGB_StringToArray(vkan24ji));
        }

        private void buttonKan24JiHari_Click(object sender, RoutedEventArgs e)
        {
            objId = 17;
            labelSelectItemName.Text = "Hand on 24 hours clock";
            setAttr(f.ARGB_StringToArray(vrectangleKan24JiHari));
        }

        private void buttonKan24JiMe_Click(object sender, RoutedEventArgs e)
        {
            objId = 18;
            labelSelectItemName.Text = "Dial on 24 hours clock";
            setAttr(f.ARGB_StringToArray(vkan24jiMe));
        }

        private void buttonKan24JiNum_Click(object sender, RoutedEventArgs e)
        {
            objId = 19;
            labelSelectItemName.Text = "Index on 24 hours clock";
            setAttr(f.ARGB_StringToArray(vkan24jiNum));
        }

        /// <summary>
        /// Selects index 20, the part mapped to vkan30byou; its hand, marks and numbers are indexes
        /// 21 to 23.
        /// </summary>
        private void buttonKan30Byou_Click(object sender, RoutedEventArgs e)
        {
            objId = 20;
            labelSelectItemName.Text = "30 seconds clock";
            setAttr(f.ARGB_StringToArray(vkan30byou));
        }

        private void buttonKan30ByouHari_Click(object sender, RoutedEventArgs e)
        {
            objId = 21;
            labelSelectItemName.Text = "Hand on 30 seconds clock";
            setAttr(f.ARGB_StringToArray(vrectangleKan30ByouHari));
        }

        private void buttonKan30ByouMe_Click(object sender, RoutedEventArgs e)
        {
            objId = 22;
            labelSelectItemName.Text = "Dial on 30 seconds clock";
            setAttr(f.ARGB_StringToArray(vkan30byouMe));
        }

        private void buttonKan30ByouNum_Click(object sender, RoutedEventArgs e)
        {
            objId = 23;
            labelSelectItemName.Text = "Index on 30 seconds clock";
            setAttr(f.ARGB_StringToArray(vkan30byouNum));
        }

        /// <summary>
        /// Selects index 24, the fill of Center1.
        /// </summary>
        private void buttonCenter1fill_Click(object sender, RoutedEventArgs e)
        {
            objId = 24;
            labelSelectItemName.Text = "Center Fill";
            setAttr(f.ARGB_StringToArray(vcenter1Fill));
        }

        /// <summary>
        /// Selects index 25, which shares the Center1 element with index 24 but sets its Stroke.
        /// </summary>
        private void buttonCenter1Stroke_Click(object sender, RoutedEventArgs e)
        {
            objId = 25;
            labelSelectItemName.Text = "Center Stroke";
            setAttr(f.ARGB_StringToArray(vcenter1Stroke));
        }

        /// <summary>
        /// Puts every field back to its default and repaints all parts, but writes nothing to
        /// settings. The reset is kept only if Save is pressed afterwards; Cancel or leaving the
        /// page brings back the stored colors. The sliders are not moved, so they keep showing the
        /// previously selected part's old color until a part button is pressed again.
        /// </summary>
        private void buttonInitialReset_Click(object sender, RoutedEventArgs e)
        {
            // These defaults must match the fallbacks in xapLoad.
            vkage = "255051051051";
            vkanGai = "255255255255";
            vkanByou = "255000000000";
            vkanByouMe = "255255102000";
            vkanByouNum = "255255255255";
            vkanFun = "255077077077";
            vkanFunMe = "255255102000";
            vkanFunNum = "255255255255";
            vkanJi = "255249249249";
            vkanJiMe = "255255102000";
            vkanJiNum = "255000000000";
            vkanDate = "255000000000";
            vlabelMadoDay = "255255255255";
            vrectangleHariJi = "255000000000";
            vrectangleHariFun = "255000000000";
            vrectangleHariByou = "255255000000";
            vkan24ji = "255222170135";
            vrectangleKan24JiHari = "255255000000";
            vkan24jiMe = "255080022022";
            vkan24jiNum = "255000000000";
            vkan30byou = "255222170135";
            vrectangleKan30ByouHari = "255255000000";
            vkan30byouMe = "255080022022";
            vkan30byouNum = "255255255255";
            vcenter1Fill = "255255255255";
            vcenter1Stroke = "255000050255";

            // Same repaint loop as in PhoneApplicationPage_Loaded. Each colorSet call rebuilds the
            // field's string from the array just read from it.
            for (int i = 0; i < 26; i++)
            {
                colorSet(RGBcolorGet(i), i);
            }
        }

    }
}
