using System.Collections;
using System.Collections.Generic;

namespace ColumnMapping
{
    /// <summary>
    /// A mail message with a subject, a body, recipients and attached files, handed to the system mail client
    /// (MAPI). Used to send error reports to support.
    /// </summary>
    public class ReportBuilder
    {
        private readonly string subject;
        private readonly string body;
        private readonly RecipientList recipients = new RecipientList();
        private readonly ArrayList files = new ArrayList();

        public ReportBuilder(string subject, string body)
        {
            this.subject = subject;
            this.body = body;
        }

        /// <summary>The recipients.</summary>
        public RecipientList B()
        {
            return recipients;
        }

        /// <summary>The paths of the attached files.</summary>
        public ArrayList b()
        {
            return files;
        }

        /// <summary>Hands the message to the mail client.</summary>
        public void C()
        {
            List<string> attachments = new List<string>();
            foreach (object file in files)
            {
                attachments.Add(file.ToString());
            }
            Mapi.MapiMail.Send(subject, body, recipients, attachments);
        }

        public class RecipientList : List<string>
        {
            /// <summary>Adds a recipient address.</summary>
            public void A(string address)
            {
                Add(address);
            }
        }
    }
}
