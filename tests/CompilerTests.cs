/*
 * Tests reading a file's product version, parsing and ordering VersionNumber values, and the wait
 * dialog's closing for a process that has already exited.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Genesis.Forms;
using Genesis.Utility;
using Xunit;

namespace Genesis.Tests
{
    public class CompilerTests
    {
        [Fact]
        public void TheGamesProductVersionComesFromItsVersionBlock()
        {
            Assert.Equal("1.60", Win32Util.GetProductVersion(Game.Resources.GetResourcePath("se5.exe")));
            // A file without a version resource and a path that doesn't exist both give an empty
            // string rather than an exception.
            Assert.Equal("", Win32Util.GetProductVersion(Game.Resources.GetResourcePath(@"Data\Settings.txt")));
            Assert.Equal("", Win32Util.GetProductVersion(Game.Resources.GetResourcePath("missing.exe")));
        }

        [Fact]
        public void VersionNumbersParseAndCompareByPart()
        {
            VersionNumber v160 = new VersionNumber("1.60");
            VersionNumber v165 = new VersionNumber(new[] { 1, 65, 0, 0 });
            // Parts compare as numbers from the left: 1 equals 1, then 60 is below 65.
            Assert.True(v160 < v165);
            Assert.True(new VersionNumber("1.65.0.1") > v165);
            Assert.True(new VersionNumber("2.1") > new VersionNumber("1.99.99"));
            // Parts are read as numbers, so "01" equals 1, and the parts "1.65" leaves out count
            // as zero.
            Assert.Equal(0, new VersionNumber("01.65").CompareTo(v165));
            Assert.Equal(60, v160.MinorVersionNumber);
            // An empty part between dots and a fifth part both throw ApplicationException.
            Assert.Throws<ApplicationException>(() => new VersionNumber("1..2"));
            Assert.Throws<ApplicationException>(() => new VersionNumber("1.2.3.4.5"));
            // CompareTo takes only another VersionNumber; a string is rejected, not parsed.
            Assert.Throws<ApplicationException>(() => v160.CompareTo("1.60"));
        }

        [Fact]
        public void TheWaitDialogClosesForACompilerThatHasAlreadyExited()
        {
            Process compiler = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
            compiler.WaitForExit();
            WaitForExitForm dialog = new WaitForExitForm(compiler);
            // The exit as the process reports it, before the dialog has a window; Mono doesn't
            // always report an exit that came before EnableRaisingEvents.
            Game.Call(dialog, "OnProcessExited", compiler, EventArgs.Empty);
            bool closedByItself = true;
            // Closes the dialog after five seconds if it hasn't closed itself, so a failing test
            // ends instead of hanging, and records that failure.
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 5000 };
            watchdog.Tick += delegate { closedByItself = false; dialog.Close(); };
            watchdog.Start();
            dialog.ShowDialog();
            watchdog.Dispose();
            dialog.Dispose();
            Assert.True(closedByItself);
        }
    }
}
