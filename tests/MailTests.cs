/*
 * Checks the Mail sender against a local netDumbster SMTP server on port 2525. xUnit builds a new
 * class instance per test and disposes it afterwards, so every test starts a fresh server with an
 * empty inbox. One test checks that a non-ASCII subject and body arrive unchanged; the other that
 * failing sends return false, keep the exception and deliver nothing.
 */
using System;
using System.Net.Mail;
using netDumbster.smtp;
using Xunit;

namespace AlbeDex
{
    public class MailTests : IDisposable
    {
        private SimpleSmtpServer m_Server = SimpleSmtpServer.Start(2525);

        public void Dispose()
        {
            m_Server.Stop();
        }

        private Mail NewMail()
        {
            Mail mail = new Mail();
            mail.Host = "127.0.0.1";
            mail.Port = 2525;
            mail.User = "user";
            mail.Pass = "pass";
            return mail;
        }

        [Fact]
        public void SendsOneMail()
        {
            Assert.True(NewMail().Send("to@example.com", "from@example.com", "Grüße €", "Hallo wörld ✓"));

            SmtpMessage received = Assert.Single(m_Server.ReceivedEmail);
            Assert.Equal("from@example.com", received.FromAddress.ToString());
            Assert.Equal("to@example.com", Assert.Single(received.ToAddresses).ToString());
            Assert.Equal("Grüße €", received.Subject);
            Assert.Equal("Hallo wörld ✓", received.MessageParts[0].BodyData);
        }

        [Fact]
        public void ReportsFailures()
        {
            Mail mail = NewMail();
            Assert.False(mail.Send("not an address", "from@example.com", "s", "b"));
            Assert.IsType<FormatException>(mail.Exception);

            // A null subject must also fail; only the return value is checked here.
            Assert.False(mail.Send("to@example.com", "from@example.com", null, "b"));

            mail.EnabledSsl = true;
            Assert.False(mail.Send("to@example.com", "from@example.com", "s", "b"));
            Assert.IsType<SmtpException>(mail.Exception);

            // None of the three failed sends may have reached the server.
            Assert.Empty(m_Server.ReceivedEmail);
        }
    }
}
