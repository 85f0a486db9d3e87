/*
 * Drives the QR code form resolved from a container built as the program builds it, and reads the
 * form's private controls by reflection. Each ShowText call or encode click goes through Run,
 * whose timer closes any message box and collects its text in warnings, so tests can assert on
 * both the picture and the warnings. Pictures are checked by decoding them with ZXing and by
 * measuring modules directly from pixels. Dispose releases the form that each test instance
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.CommonService2;
using Belnevan.MyWebTools;
using ClientMain;
using Unity;
using Xunit;
using ZXing;

namespace Tests
{
    public class QRCodeTests : IDisposable
    {
        /// <summary>
        /// Includes both instance and static non-public members, so the same flags reach the form's
        /// private fields and the static DecodeBase64Unicode method.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        /// <summary>
        /// Each test instance gets its own container, composed as the program composes it.
        /// </summary>
        readonly IUnityContainer container = Program.CreateContainer();
        readonly IQRCode qr;
        readonly List<string> warnings = new List<string>();

        public QRCodeTests()
        {
            // QRFrom on this service is the form that every helper below reads and that Dispose
            // releases.
            qr = container.Resolve<IQRCode>();
        }

        public void Dispose()
        {
            qr.QRFrom.Dispose();
        }

        T Get<T>(string field)
        {
            // GetField returns null for an unknown name, so a misspelt field fails with
            // NullReferenceException, and a wrong T fails the cast.
            return (T)typeof(QRCodeForm).GetField(field, Hidden).GetValue(qr.QRFrom);
        }

        static string Warning(string literal)
        {
            // The expected warning text comes from the static method in the form's own assembly,
            // so tests compare against whatever it returns for the literal rather than a string
            // written here.
            return (string)typeof(QRCodeForm).Assembly.GetType("Licensing.LicenseLock")
                .GetMethod("DecodeBase64Unicode", Hidden).Invoke(null, new object[] { literal });
        }

        // Runs the action while a timer closes each message box it raises, keeping its text.
        void Run(Action action)
        {
            // A WinForms timer ticks only while a message loop runs, and a modal box runs its own
            // loop, so boxes raised inside the action are closed while the action is still blocked
            // on them.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList snapshots the matching forms before any is closed, since closing a
                    // form changes Application.OpenForms during enumeration.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The text is read from the private msgbox_text field before Close, so
                        // warnings keep the order in which boxes were found.
                        warnings.Add((string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                // The timer is disposed once the action returns, so boxes shown afterwards are not
                // caught.
                action();
            }
        }

        Bitmap Image
        {
            // Null until an encode has drawn a picture, as the empty-text test expects.
            get { return (Bitmap)Get<PictureBox>("picEncode").Image; }
        }

        // A copy: the form disposes the picture that the next encode replaces.
        Bitmap Click()
        {
            Run(() => Get<Button>("btnEncode").PerformClick());
            // A null picture stays null, so callers can assert that bad input drew nothing.
            return Image == null ? null : new Bitmap(Image);
        }

        static Result Decode(Bitmap image)
        {
            // Decode returns null when no QR code is found, so a caller reading .Text then fails
            // with NullReferenceException rather than an assertion message.
            return new BarcodeReader { Options = { PossibleFormats = new[] { BarcodeFormat.QR_CODE } } }.Decode(image);
        }

        static bool Dark(Bitmap b, int x, int y)
        {
            // Brightness below one half counts as dark; for example, black (0.0) is dark and white
            // (1.0) is not.
            return b.GetPixel(x, y).GetBrightness() < 0.5f;
        }

        // Pixels per module, from the top row of the finder pattern (7 modules dark), and modules across.
        static int[] ModuleSizeAndCount(Bitmap b)
        {
            // The first row containing any dark pixel is the top edge of the top-left finder
            // pattern; First throws if the picture has no dark pixel.
            int y = Enumerable.Range(0, b.Height).First(r => Enumerable.Range(0, b.Width).Any(x => Dark(b, x, r)));
            int left = Enumerable.Range(0, b.Width).First(x => Dark(b, x, y));
            int right = Enumerable.Range(0, b.Width).Last(x => Dark(b, x, y));
            // The top row of a finder pattern is 7 dark modules, so run / 7 gives pixels per
            // module. Example: a 6-pixel module gives run 42 and size 6; a dark span of 174 pixels
            // from left to right then gives 174 / 6 = 29 modules.
            int run = Enumerable.Range(left, b.Width - left).TakeWhile(x => Dark(b, x, y)).Count();
            return new[] { run / 7, (right - left + 1) / (run / 7) };
        }

        static bool SamePixels(Bitmap a, Bitmap b)
        {
            // Pixels are compared as dark or light, not by exact colour; the size check comes
            // first, so GetPixel never reads past a smaller image.
            return a.Size == b.Size && Enumerable.Range(0, a.Width * a.Height)
                .All(i => Dark(a, i % a.Width, i / a.Width) == Dark(b, i % a.Width, i / a.Width));
        }

        [Fact]
        public void ShowText_ShowsFormWithQRCodeOfTheText()
        {
            // The text mixes ASCII and CJK characters, so a successful decode shows the whole text
            // round-trips.
            Run(() => qr.ShowText("WMS-0042 仓库"));

            Assert.True(qr.QRFrom.Visible);
            Assert.Empty(warnings);
            Assert.Equal("WMS-0042 仓库", Decode(Image).Text);
        }

        [Fact]
        public void ModesAndLevels_EncodeTheTextEachTheirOwnWay()
        {
            qr.ShowText("12345");
            ComboBox encoding = Get<ComboBox>("cboEncoding"), level = Get<ComboBox>("cboCorrectionLevel");
            // Encodes once per encoding option; each result is a copy, so later clicks cannot
            // dispose it.
            Bitmap[] byMode = Enumerable.Range(0, encoding.Items.Count).Select(i => { encoding.SelectedIndex = i; return Click(); }).ToArray();
            Assert.All(byMode, b => Assert.Equal("12345", Decode(b).Text));
            // For the same digits, options 1 and 2 must produce different matrices, while every
            // option must still decode to the same text.
            Assert.False(SamePixels(byMode[1], byMode[2]));
            // A text with letters, a space and a digit, encoded under options 0 and 2, must also
            // give different pictures.
            Get<TextBox>("txtEncodeData").Text = "HELLO 7";
            encoding.SelectedIndex = 0;
            Bitmap alpha = Click();
            encoding.SelectedIndex = 2;
            Assert.False(SamePixels(alpha, Click()));

            for (int i = 0; i < level.Items.Count; i++)
            {
                level.SelectedIndex = i;
                // The level's displayed text must equal ZXing's reported level name, so the combo
                // items are expected to read L, M, Q or H.
                Assert.Equal(level.Text, Decode(Click()).ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL].ToString());
            }
            Assert.Empty(warnings);
        }

        [Fact]
        public void VersionAndSize_SetModulesAndPixelsPerModule()
        {
            qr.ShowText("12345");
            ComboBox version = Get<ComboBox>("cboVersion");
            foreach (int i in new[] { 0, 23, 39 })
            {
                version.SelectedIndex = i;
                // Version v = index + 1 has 17 + 4v modules across: index 0 gives 21, index 23
                // gives 113 and index 39 gives 177, each at the default 6 pixels per module.
                Assert.Equal(new[] { 6, 17 + 4 * (i + 1) }, ModuleSizeAndCount(Click()));
            }
            Get<TextBox>("txtSize").Text = "3";
            // Index 39 is still selected: 177 modules at 3 pixels each.
            Assert.Equal(new[] { 3, 177 }, ModuleSizeAndCount(Click()));
            Assert.Empty(warnings);
        }

        [Fact]
        public void EmptyTextOrBadSize_WarnsWithoutImage_BadVersionWarnsAndEncodes()
        {
            // Whitespace-only text counts as empty: one warning and no picture.
            Run(() => qr.ShowText("  "));
            Assert.Equal(new[] { Warning("RABhAHQAYQAgAG0AdQBzAHQAIABuAG8AdAAgAGIAZQAgAGUAbQBwAHQAeQAuAA==") }, warnings);
            Assert.Null(Image);

            warnings.Clear();
            Get<TextBox>("txtSize").Text = "six";
            Get<TextBox>("txtEncodeData").Text = "abc";
            // A non-numeric size warns and draws nothing, so Image is still null from the step
            // above.
            Assert.Null(Click());
            Assert.Equal(new[] { Warning("SQBuAHYAYQBsAGkAZAAgAHMAaQB6AGUAIQA=") }, warnings);

            warnings.Clear();
            Get<TextBox>("txtSize").Text = "4";
            // With no version selected, the form warns but still encodes, so the decode succeeds.
            Get<ComboBox>("cboVersion").SelectedIndex = -1;
            Assert.Equal("abc", Decode(Click()).Text);
            Assert.Equal(new[] { Warning("SQBuAHYAYQBsAGkAZAAgAHYAZQByAHMAaQBvAG4AIAAhAA==") }, warnings);

            // text too long for the version warns, and the picture stays
            warnings.Clear();
            // This is the form's own picture, not a copy, so Assert.Same checks that the form kept
            // that exact instance rather than replacing it.
            Bitmap shown = Image;
            Get<ComboBox>("cboVersion").SelectedIndex = 0;
            Get<TextBox>("txtEncodeData").Text = new string('a', 100);
            Click();
            Assert.Same(shown, Image);
            Assert.Single(warnings);
        }
    }
}
