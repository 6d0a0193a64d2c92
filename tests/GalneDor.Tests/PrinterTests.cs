/*
 * Tests the printer helpers against the first CUPS printer. A fake rundll32.exe on PATH records
 * the printui arguments. The tests also check the error paths for empty or unknown names and the
 * shield style on a button.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using GalneDor.HealthCheck;
using Xunit;

namespace GalneDor.Tests
{
    public class PrinterTests : FakeToolTests
    {
        // The first printer that CUPS has: .ci/run adds one.
        private static string Printer => PrinterSettings.InstalledPrinters[0];

        [Fact]
        public void PrintingPreferences_RunsPrintUi()
        {
            FakeTool("rundll32.exe", 0);

            Assert.True(PrinterUIHelper.ShowPrintingPreferences(Printer));
            // Preferences take /p after the name, and properties take it before /n; the exact
            // order is checked.
            Assert.Equal(new[] { "printui.dll,PrintUIEntry", "/n", Printer, "/p" }, FakeToolArgs());
        }

        [Fact]
        public void PrinterProperties_RunsPrintUi()
        {
            FakeTool("rundll32.exe", 0);

            Assert.True(PrinterUIHelper.ShowPrinterProperties(Printer));
            Assert.Equal(new[] { "printui.dll,PrintUIEntry", "/p", "/n", Printer }, FakeToolArgs());
        }

        [Theory]
        [InlineData("")]
        [InlineData("没有这台打印机")]
        public void PrintingPreferences_EmptyOrUnknownPrinter_Throws(string name)
        {
            // Both an empty and an unknown name throw rather than return false.
            Assert.Throws<ArgumentException>(() => PrinterUIHelper.ShowPrintingPreferences(name));
        }

        [Fact]
        public void PrinterProperties_UnknownPrinter_ShowsErrorAndReturnsFalse()
        {
            using (var boxes = new BoxAnswerer(DialogResult.OK))
            {
                // Unlike preferences, properties for an unknown printer show one error box and
                // return false.
                Assert.False(PrinterUIHelper.ShowPrinterProperties("没有这台打印机"));
                Assert.Equal(new[] { "错误" }, boxes.Captions);
            }
        }

        [Fact]
        public void Shield_SetsSystemFlatStyle()
        {
            using (var button = new Button())
            {
                UacHelper.AddShieldToButton(button);

                // The shield needs a system-drawn button, so the helper must set FlatStyle.System.
                Assert.Equal(FlatStyle.System, button.FlatStyle);
            }
        }
    }
}
