/*
 * Sends one mail from arguments: host, port, user, password, recipient, sender, subject, body,
 * optional ninth "ssl".
 */
using System;
using AlbeDex;

Mail mail = new Mail();
mail.Host = args[0];
mail.Port = short.Parse(args[1]);
mail.User = args[2];
mail.Pass = args[3];
mail.EnabledSsl = args.Length > 8 && args[8] == "ssl";

if (mail.Send(args[4], args[5], args[6], args[7]))
{
    Console.WriteLine("sent");
}
else
{
    Console.WriteLine("failed: " + mail.Exception.Message);
}
