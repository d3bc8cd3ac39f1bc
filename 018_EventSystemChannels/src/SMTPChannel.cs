/*
 * Delivers router events as e-mail through an SMTP server, implementing IEventChannel. Open parses
 * an XML configuration: the SMTP element supplies the server and credentials for one shared
 * SmtpClient, and the Mail element supplies recipients, templates, importance and encoding.
 * ProcessEvent builds a new MailMessage for each event from those stored settings and the event's
 * data, then sends it through the shared client. UpdateMessage later replaces only the Mail
 * settings, so Open must run before either method.
 */
using System;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.Net.Mail;
using EventSystem.Router;

namespace EventSystem.Channels
{
    public class SMTPChannel : IEventChannel
    {
        /// <summary>
        /// Mail settings are set by Open and replaced by UpdateMessage. ProcessEvent reads them for
        /// every event, so they must be set before the first event arrives.
        /// </summary>
        private string _mailTo;
        private string _mailFrom;
        private string _mailSubject;
        private string _mailBody;
        private string _mailCc;
        private string _mailBcc;
        private string _mailPriority;
        private string _mailEncoding;
        /// <summary>
        /// SMTP settings are read only in Open. _smtpClient is built from them once and reused for
        /// every send.
        /// </summary>
        private string _smtpServer;
        private string _smtpUser;
        private string _smtpPassword;
        private SmtpClient _smtpClient;
        private string _applicationName;
        
        public ChannelCapabilities Capabilities
        {
            // Returns a new default ChannelCapabilities on each read; none of its properties is
            // set here.
            get
            {
                
                ChannelCapabilities c = new ChannelCapabilities();
                return c;
            }
        }
        
        public void Open(string xmlConfig, string applicationName)
        {
            _applicationName = applicationName;
            XmlDocument doc = new XmlDocument();
            
            try
            {
                doc.LoadXml(xmlConfig);
                XmlNodeList list;
                
                
                // Each loop pass overwrites the fields, so if there are several SMTP elements the
                // last one wins. If an attribute is missing, the indexer returns null and .Value
                // throws NullReferenceException, which the catch below traces and rethrows.
                list = doc.GetElementsByTagName("SMTP");
                foreach (XmlNode node in list)
                {
                    _smtpServer = node.Attributes["Server"].Value;
                    _smtpUser = node.Attributes["User"].Value;
                    // The Password attribute goes through Encryption.Decrypt before it is stored
                    // and used as a credential.
                    _smtpPassword = Encryption.Decrypt(node.Attributes["Password"].Value);
                    
                }
                
                list = doc.GetElementsByTagName("Mail");
                foreach (XmlNode node in list)
                {
                    _mailTo = node.Attributes["To"].Value;
                    _mailFrom = node.Attributes["From"].Value;
                    _mailSubject = node.Attributes["Subject"].Value;
                    _mailBody = node.Attributes["Body"].Value;
                    _mailCc = node.Attributes["Cc"].Value;
                    _mailBcc = node.Attributes["Bcc"].Value;
                    _mailPriority = node.Attributes["Importance"].Value;
                    _mailEncoding = node.Attributes["Encoding"].Value;
                    
                }

                #region SmtpClient
                _smtpClient = new SmtpClient(_smtpServer);
                // Explicit credentials are used only when both user and password are non-empty;
                // otherwise the client uses the process's default credentials.
                if (_smtpUser.Length > 0 && _smtpPassword.Length > 0)
                {
                    _smtpClient.Credentials = new System.Net.NetworkCredential(_smtpUser, _smtpPassword);
                }
                else
                {
                    _smtpClient.UseDefaultCredentials = true;
                }
                #endregion
                
                
            }
            catch (System.Exception exception)
            {
                // Any failure during Open is traced and then rethrown to the caller.
                Trace.TraceError("SMTPChannel.Open   Exception message: {0}\n", new[] { exception.Message });
                throw exception;
            }
            
            
        }

        /// <summary>
        /// Close releases nothing; the SMTP client stays referenced after this call.
        /// </summary>
        public void Close()
        {
            
        }

        
        public void ProcessEvent(EventData eventData)
        {
            // If either the sender or the To list is empty, the event is dropped without sending.
            // If neither Open nor UpdateMessage has run, these fields are null and the check
            // throws outside the try.
            if (_mailFrom.Length > 0 && _mailTo.Length > 0)
            {
                try
                {
                    MailMessage email = new MailMessage();


                    // The templates go through the event's Substitute on every send, and the
                    // results are assigned to the message, not back to the fields.
                    email.Subject = eventData.Substitute(_mailSubject);
                    email.Body = eventData.Substitute(_mailBody);


                    email.From = new MailAddress(_mailFrom);

                    MailAddressCollection col_to = email.To;
                    MailAddressCollection col_cc = email.CC;

                    #region split recipients
                    string[] listTo = _mailTo.Split(new char[] { ';' });
                    string[] listCc = _mailCc.Split(new char[] { ';' });
                    string[] listBcc = _mailBcc.Split(new char[] { ';' });

                    foreach (string toAddress in listTo)
                    {
                        if (toAddress != null && toAddress.Trim() != "")
                        {
                            MailAddress recipient = new MailAddress(toAddress);
                            col_to.Add(recipient);
                        }
                    }
                    foreach (string ccAddress in listCc)
                    {
                        if (ccAddress != null && ccAddress.Trim() != "")
                        {
                            MailAddress recipient = new MailAddress(ccAddress);
                            col_cc.Add(recipient);
                        }
                    }
                    foreach (string bccAddress in listBcc)
                    {
                        if (bccAddress != null && bccAddress.Trim() != "")
                        {
                            new MailAddress(bccAddress);
                            email.Bcc.Add(bccAddress);
                        }
                    }

                    #endregion


                    #region mail priority
                    // Importance is matched case-sensitively. Automatic maps Error to High,
                    // Warning to Normal and Information to Low, and any other severity keeps the
                    // message's default priority. Any value other than Automatic, High or Low
                    // gives Normal.
                    switch (_mailPriority)
                    {
                        case "Automatic":
                            if (eventData.Severity == "Error")
                                email.Priority = MailPriority.High;
                            else if (eventData.Severity == "Warning") email.Priority = MailPriority.Normal;
                            else if (eventData.Severity == "Information") email.Priority = MailPriority.Low;
                            break;
                        case "High":
                            email.Priority = MailPriority.High;
                            break;
                        case "Low":
                            email.Priority = MailPriority.Low;
                            break;
                        default:
                            email.Priority = MailPriority.Normal;
                            break;
                    }
                    #endregion


                    #region encoding
                    // The encoding name is looked up on every send. An unknown name throws
                    // ArgumentException, which the general catch traces and rethrows.
                    email.BodyEncoding = System.Text.Encoding.GetEncoding(_mailEncoding);
                    email.SubjectEncoding = System.Text.Encoding.GetEncoding(_mailEncoding);
                    #endregion

                    _smtpClient.Send(email);
                }
                catch (SmtpException exception)
                {
                    // SMTP failures are traced with their status code and other failures with
                    // their message; both are rethrown to the caller.
                    Trace.TraceError("SMTPChannel.ProcessEvent   SmtpException exception   status code: {0}\n", new[] { exception.StatusCode.ToString() });
                    throw exception;
                }
                catch (System.Exception exception)
                {
                    Trace.TraceError("SMTPChannel.ProcessEvent   Exception message: {0}\n", new[] { exception.Message });
                    throw exception;
                }
            }
            
        }

        /// <summary>
        /// Replaces only the Mail settings and keeps the client built in Open, so recipients and
        /// templates can change without rebuilding it. Unlike Open, this method does not trace
        /// errors. The last-element and missing-attribute behavior is the same as in Open.
        /// </summary>
        public void UpdateMessage(string channelConfiguration)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(channelConfiguration);
            XmlNodeList list;
            
            list = doc.GetElementsByTagName("Mail");
            foreach (XmlNode node in list)
            {
                _mailTo = node.Attributes["To"].Value;
                _mailFrom = node.Attributes["From"].Value;
                _mailSubject = node.Attributes["Subject"].Value;
                _mailBody = node.Attributes["Body"].Value;
                _mailCc = node.Attributes["Cc"].Value;
                _mailBcc = node.Attributes["Bcc"].Value;
                _mailPriority = node.Attributes["Importance"].Value;
                _mailEncoding = node.Attributes["Encoding"].Value;

            }
        }

        
        
    }
}
