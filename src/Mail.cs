/*
 * Sends one plain-text UTF-8 email over SMTP using server settings stored on the instance. Callers
 * set Host, Port, User, Pass and EnabledSsl, then call Send, which builds the message, applies
 * those settings and returns success as a bool, keeping any thrown exception in Exception rather
 * than rethrowing it.
 */
using System;
using System.Text;
using System.Net.Mail;

namespace AlbeDex
{
    public class Mail
    {
        private string m_Host;
        /// <summary>
        /// Used as-is when Port is never set.
        /// </summary>
        private short m_Port = 587;
        private string m_User;
        private string m_Pass;

        private bool m_Ssl = false;

        /// <summary>
        /// Holds the exception from the most recent failed Send; a later successful Send does not
        /// clear it.
        /// </summary>
        private Exception m_Exception;

        public string Host
        {
            set { m_Host = value; }
            get { return m_Host; }
        }

        public short Port
        {
            set { m_Port = value; }
            get { return m_Port; }
        }

        public string User
        {
            set { m_User = value; }
            get { return m_User; }
        }

        public string Pass
        {
            set { m_Pass = value; }
            get { return m_Pass; }
        }

        public Exception Exception
        {
            get { return m_Exception; }
        }

        public bool EnabledSsl
        {
            set { m_Ssl = value; }
        }

        public bool Send(string mailTo, string mailFrom, string mailSubject, string mailBody)
        {
            SmtpClient smtp = new SmtpClient();
            MailMessage mail = new MailMessage();

            try
            {
                mail.From = new MailAddress(mailFrom);
                mail.To.Add(mailTo);

                // A null subject or body throws here, which the catch turns into a false result.
                mail.Subject = mailSubject.ToString();
                mail.Body = mailBody.ToString();

                mail.IsBodyHtml = false;
                mail.Priority = MailPriority.Normal;

                mail.SubjectEncoding = Encoding.GetEncoding("UTF-8");
                mail.BodyEncoding = Encoding.GetEncoding("UTF-8");

                smtp.Host = m_Host;
                smtp.EnableSsl = m_Ssl;
                // Credentials are rebuilt from User and Pass on every call, so changes between
                // sends take effect.
                smtp.Credentials = new System.Net.NetworkCredential(m_User, m_Pass);
                smtp.Port = m_Port;

                smtp.Send(mail);

                return true;
            }                        
            catch (Exception _e)
            {
                m_Exception = _e;
                return false;
            }
            finally
            {
                // Runs on both success and failure, so each call's client and message are released
                // before returning.
                smtp.Dispose();
                mail.Dispose();
            }
        }
    }
}
