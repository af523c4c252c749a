// Stands in for the Exchange Web Services client library (Microsoft.Exchange.WebServices, not served on NuGet):
// only the members Helper.SendmailViaEWS uses. Send() posts an EWS CreateItem (SendOnly) SOAP request to service.Url.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    public enum BodyType
    {
        HTML,
        Text
    }

    public class WebCredentials
    {
        public NetworkCredential Credentials;

        public WebCredentials(string username, string password, string domain)
        {
            Credentials = new NetworkCredential(username, password, domain);
        }
    }

    public class ExchangeService
    {
        public ExchangeVersion RequestedServerVersion;
        public WebCredentials Credentials;
        public Uri Url;

        public ExchangeService(ExchangeVersion version)
        {
            RequestedServerVersion = version;
        }
    }

    public class MessageBody
    {
        public BodyType BodyType;
        public string Text;

        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }
    }

    public class EmailAddress
    {
        public string Address;

        public EmailAddress(string address)
        {
            Address = address;
        }
    }

    public class EmailAddressCollection : List<EmailAddress>
    {
        public EmailAddress Add(string address)
        {
            EmailAddress a = new EmailAddress(address);
            Add(a);
            return a;
        }
    }

    public class EmailMessage
    {
        private const string T = "http://schemas.microsoft.com/exchange/services/2006/types";
        private const string M = "http://schemas.microsoft.com/exchange/services/2006/messages";
        private readonly ExchangeService service;
        public string Subject = "";
        public MessageBody Body = new MessageBody(BodyType.Text, "");
        public EmailAddress From;
        public EmailAddressCollection ToRecipients = new EmailAddressCollection();

        public EmailMessage(ExchangeService service)
        {
            this.service = service;
        }

        public void Send()
        {
            StringBuilder to = new StringBuilder();
            foreach (EmailAddress a in ToRecipients)
            {
                to.Append("<t:Mailbox><t:EmailAddress>" + SecurityElement.Escape(a.Address) + "</t:EmailAddress></t:Mailbox>");
            }
            string from = From == null ? "" : "<t:From><t:Mailbox><t:EmailAddress>" + SecurityElement.Escape(From.Address) + "</t:EmailAddress></t:Mailbox></t:From>";
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:t=\"" + T + "\" xmlns:m=\"" + M + "\">"
                + "<soap:Header><t:RequestServerVersion Version=\"" + service.RequestedServerVersion + "\" /></soap:Header>"
                + "<soap:Body><m:CreateItem MessageDisposition=\"SendOnly\"><m:Items><t:Message>"
                + "<t:Subject>" + SecurityElement.Escape(Subject) + "</t:Subject>"
                + "<t:Body BodyType=\"" + Body.BodyType + "\">" + SecurityElement.Escape(Body.Text) + "</t:Body>"
                + "<t:ToRecipients>" + to + "</t:ToRecipients>" + from
                + "</t:Message></m:Items></m:CreateItem></soap:Body></soap:Envelope>";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(service.Url);
            req.Method = "POST";
            req.ContentType = "text/xml; charset=utf-8";
            if (service.Credentials != null)
            {
                req.Credentials = service.Credentials.Credentials;
            }
            byte[] data = Encoding.UTF8.GetBytes(xml);
            using (Stream s = req.GetRequestStream())
            {
                s.Write(data, 0, data.Length);
            }
            using (WebResponse res = req.GetResponse())
            using (StreamReader r = new StreamReader(res.GetResponseStream()))
            {
                string answer = r.ReadToEnd();
                if (!answer.Contains("ResponseClass=\"Success\""))
                {
                    // The real library reports an error response as a ServiceResponseException
                    // carrying the EWS error code; this stub throws a plain Exception holding the
                    // whole response text.
                    throw new Exception("EWS CreateItem failed: " + answer);
                }
            }
        }
    }
}
