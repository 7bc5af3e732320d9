// Stand-in for the system mail client (MAPI), which does not exist here: instead of opening a compose window it
// writes the message, with its recipients and the paths of its attachments, to a text file in the outbox folder
// (the MAPI_OUTBOX environment variable, else "outbox" under the temp folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mapi
{
    public static class MapiMail
    {
        public static string OutboxFolder()
        {
            string folder = Environment.GetEnvironmentVariable("MAPI_OUTBOX");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "outbox");
            }
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Writes the message and returns the file's path.</summary>
        public static string Send(string subject, string body, IEnumerable<string> recipients, IEnumerable<string> attachments)
        {
            StringBuilder text = new StringBuilder();
            foreach (string recipient in recipients)
            {
                text.Append("To: ").AppendLine(recipient);
            }
            text.Append("Subject: ").AppendLine(subject);
            foreach (string attachment in attachments)
            {
                text.Append("Attachment: ").AppendLine(attachment);
            }
            text.AppendLine().AppendLine(body);
            string path = Path.Combine(OutboxFolder(), DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt");
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }
}
