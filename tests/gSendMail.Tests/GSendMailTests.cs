/*
 * Runs the built gSendMail.exe under mono against a local netDumbster SMTP server on port 25, then
 * checks what it prints, which mail arrives and how it exits. In the failing cases the program
 * waits on a message box, which the tests find and dismiss with xdotool, so they need an X display
 * and xdotool and timeout on the path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using netDumbster.smtp;
using Xunit;

namespace gSendMail.Tests
{
    // One class: the tests run one at a time, sharing port 25 and the display.
    public class GSendMailTests
    {
        /// <summary>
        /// Climbs from the test output folder to the main project's Debug net48 build, so that
        /// project must be built first.
        /// </summary>
        static readonly string Exe = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory,
            "../../../../../src/bin/Debug/net48/gSendMail.exe"));

        static Process Start(string file, string arguments)
        {
            // Redirecting output requires UseShellExecute to be false.
            var info = new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true, UseShellExecute = false };
            return Process.Start(info);
        }

        [Fact]
        public async Task SendsOneMail()
        {
            using var server = SimpleSmtpServer.Start(25);
            // The argument is not quoted, so it reaches the program as several words that it joins
            // again, leaving "Body text with spaces " with a trailing space that the final
            // assertion trims.
            using var gSendMail = Start("mono", $"\"{Exe}\" localhost,to@example.com,from@example.com,Test subject,Body text with spaces");
            // Output is read while the process runs so a full pipe cannot block it before it
            // exits.
            var output = gSendMail.StandardOutput.ReadToEndAsync();
            Assert.True(gSendMail.WaitForExit(30000));
            Assert.Equal(0, gSendMail.ExitCode);
            Assert.Contains("Body text with spaces", await output);

            Assert.Equal(1, server.ReceivedEmailCount);
            var mail = server.ReceivedEmail[0];
            Assert.Equal("from@example.com", mail.FromAddress.Address);
            Assert.Equal("to@example.com", Assert.Single(mail.ToAddresses).Address);
            Assert.Equal("Test subject", mail.Subject);
            Assert.Equal("Body text with spaces", mail.MessageParts[0].BodyData.Trim());
        }

        [Theory]
        [InlineData("", "")]
        [InlineData("localhost,to@example.com",
            "localhost,to@example.com\nlocalhost,to@example.com \nlocalhost\nto@example.com \n")]
        [InlineData("localhost,not-an-address,from@example.com,S,B",
            "localhost,not-an-address,from@example.com,S,B\nlocalhost,not-an-address,from@example.com,S,B \n" +
            "localhost\nnot-an-address\nfrom@example.com\nS\nB \n")]
        public async Task ShowsMessageBoxUntilOk(string arguments, string echoed)
        {
            using var server = SimpleSmtpServer.Start(25);
            using var gSendMail = Start("mono", $"\"{Exe}\" {arguments}");
            try
            {
                var output = gSendMail.StandardOutput.ReadToEndAsync();
                // xdotool --sync waits until a window titled gSendMail appears, and timeout caps
                // that wait at 30 seconds.
                using var search = Start("timeout", "30 xdotool search --sync --name gSendMail");
                var window = search.StandardOutput.ReadLine();
                Assert.True(search.WaitForExit(30000));
                Assert.False(string.IsNullOrEmpty(window), "no gSendMail window");
                // A process still running proves it is blocked on the message box.
                Assert.False(gSendMail.HasExited);

                using var key = Start("xdotool", $"key --window {window} Return");
                Assert.True(key.WaitForExit(30000));
                Assert.True(gSendMail.WaitForExit(30000));
                Assert.Equal(0, gSendMail.ExitCode);
                Assert.Equal(echoed, await output);
                Assert.Equal(0, server.ReceivedEmailCount);
            }
            finally
            {
                // Killing a process that is still alive frees port 25 and the display for the next
                // test.
                if (!gSendMail.HasExited) gSendMail.Kill();
            }
        }
    }
}
