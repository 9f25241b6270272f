/*
 * Sends one mail through SMTP from a single comma-separated argument: server, recipient, sender,
 * subject and body. The command-line words are joined again with spaces and then split on commas,
 * so the body may hold spaces but not commas. Every outcome that stops early or fails is shown in
 * a message box instead of being returned as an exit code.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace gSendMail
{
    [StandardModule]
    internal sealed class gSendMail
    {
        [STAThread]
        public static void Main()
        {
            string[] args = null;
            ProjectData.ClearProjectError();
            try
            {
                args = Environment.GetCommandLineArgs();
                // GetCommandLineArgs puts the program path at index 0, so a count of 1 means no
                // arguments were given.
                if (args.Count() == 1)
                {
                    Interaction.MsgBox("引数:メールサーバ,宛先,送信者,件名,本文");
                    return;
                }

                var text = "";
                for (int i = 1; i < args.Length; i++)
                {
                    Console.WriteLine(args[i]);
                    // Every word gets a trailing space, so the words "a,b" and "c" become "a,b c "
                    // and the last field keeps that final space.
                    text = text + args[i] + " ";
                }

                Console.WriteLine(text);
                args = Strings.Split(text, ",");
                for (int i = 0; i < args.Length; i++)
                {
                    Console.WriteLine(args[i]);
                }

                // Fields past the fifth are ignored, so a body cut by a comma loses everything
                // after it.
                if (args.Count() < 5)
                {
                    Interaction.MsgBox("引数の数が足りません:メールサーバ,宛先,送信者,件名,本文");
                    return;
                }

                using (var client = new System.Net.Mail.SmtpClient())
                {
                    client.Host = args[0];
                    // Send takes sender, recipient, subject and body in that order, which is why
                    // index 2 comes before index 1.
                    client.Send(args[2], args[1], args[3], args[4]); // メール送信 (送信元,送信先,件名,本文)
                }
            }
            catch (Exception ex)
            {
                // The error must be recorded before Information.Err() is read below; the exception
                // is swallowed, so the process still exits with 0.
                ProjectData.SetProjectError(ex);
                var message = Information.Err().Number.ToString() + ":" + Information.Err().Description;
                message = message + "\r\nサーバ:" + args[0];
                message = message + "\r\n宛　先:" + args[1];
                message = message + "\r\n送信者:" + args[2];
                Interaction.MsgBox(message);
                ProjectData.ClearProjectError();
            }
        }
    }
}
