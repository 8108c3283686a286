/*
 * Delivers mail in the background. StartServiceSendEmail starts a thread that drains
 * EmailService.Queue, then sleeps a second and repeats. It sends each message with a new
 * SmtpClient and logs failures through log4net.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Reflection;
using System.Threading;
using System.Web;
using log4net;
using SNFramework.Net.SNFramework.Services.ConcreteServices;

namespace SNFramework.Net.SNFramework.ScheduleServices
{
    public static class SendMailProviderService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts a background thread that sends the queued messages through SmtpClient, as the
        /// mail settings of the configuration say; a relative pickup folder is in the site's folder.
        /// </summary>
        public static void StartServiceSendEmail()
        {
            // The section is read once, before the thread starts, and the thread uses that object
            // for its pickup-folder check.
            var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            var thread = new Thread(() =>
            {
                while (true)
                {
                    MailMessage message;
                    // The inner loop empties the queue before sleeping, so a burst of messages
                    // goes out with no pause between them.
                    while (EmailService.Queue.TryDequeue(out message))
                    {
                        try
                        {
                            using (var client = new SmtpClient())
                            {
                                // Mono's SmtpClient does not read the delivery method itself.
                                if (settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                                {
                                    client.DeliveryMethod = settings.DeliveryMethod;
                                    // Path.Combine returns the configured folder unchanged when it
                                    // is absolute; a relative one such as Mail becomes the site's
                                    // root folder plus Mail.
                                    client.PickupDirectoryLocation = Path.Combine(HttpRuntime.AppDomainAppPath, settings.SpecifiedPickupDirectory.PickupDirectoryLocation);
                                }
                                client.Send(message);
                            }
                        }
                        catch (Exception e)
                        {
                            // A message that fails is logged with its exception text and dropped;
                            // it is not put back on the queue.
                            log.Error("sending mail: " + e.Message);
                        }
                    }
                    // With the queue empty, the thread waits one second before looking again.
                    Thread.Sleep(1000);
                }
            });
            // As a background thread it does not keep the process alive when the application shuts
            // down.
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
