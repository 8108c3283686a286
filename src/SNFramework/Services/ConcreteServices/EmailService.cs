using System.Collections.Concurrent;
using System.Net.Mail;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class EmailService
    {
        /// <summary>
        /// Messages waiting for the thread that SendMailProviderService starts.
        /// </summary>
        public static readonly ConcurrentQueue<MailMessage> Queue = new ConcurrentQueue<MailMessage>();

        /// <summary>
        /// Queues one message per recipient, so no recipient sees the others.
        /// </summary>
        public void SendIndividualEmailsPerRecipient(string[] recipients, string subject, string body)
        {
            foreach (string recipient in recipients)
            {
                var message = new MailMessage();
                message.To.Add(recipient);
                message.Subject = subject;
                message.Body = body;
                Queue.Enqueue(message);
            }
        }
    }
}
