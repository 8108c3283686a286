using System;
using System.Net.Mail;
using System.Reflection;
using System.Threading;
using log4net;
using SNFramework.Net.SNFramework.Services.ConcreteServices;

namespace SNFramework.Net.SNFramework.ScheduleServices
{
    public static class SendMailProviderService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts a background thread that sends the queued messages through SmtpClient, as the
        /// mail settings of the configuration say (from, delivery method, pickup folder).
        /// </summary>
        public static void StartServiceSendEmail()
        {
            var thread = new Thread(() =>
            {
                while (true)
                {
                    MailMessage message;
                    while (EmailService.Queue.TryDequeue(out message))
                    {
                        try
                        {
                            using (var client = new SmtpClient())
                            {
                                client.Send(message);
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error("sending mail: " + e.Message);
                        }
                    }
                    Thread.Sleep(1000);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
