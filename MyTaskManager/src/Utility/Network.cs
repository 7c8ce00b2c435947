using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Utility
{
    /// <summary>
    /// This class is Email Client for sending email through an SMTP server.
    /// </summary>
    public class EmailClass
    {
        private System.Exception Err = new System.Exception("No Error");

        /// <summary>
        /// Sets up an instance of the email client class.
        /// </summary>
        public EmailClass()
        {
        }
        /// <summary>
        /// This routine will send an email message without authenticating to the SMTP server.
        /// </summary>
        /// <param name="ToEmailAddress">The Email Address of the user to send the email to.</param>
        /// <param name="ToDisplayName">The Display name for the user to send the email to.</param>
        /// <param name="FromEmailAddress">The Email Address of who is sending the email.</param>
        /// <param name="FromDisplayName">The Display Name of who is sending the email.</param>
        /// <param name="Subject">The subject line of the Email</param>
        /// <param name="Message">The Body of the message.</param>
        /// <param name="ServerAddress">The HostName or IP address of the SMTP server.</param>
        /// <param name="Port">The Port thst the SMTP server is listening on. Normally 25.</param>
        /// <returns>Return false if an error occurs.  To get more information on error Get the value of the Error property.</returns>
        public bool SendMail(string ToEmailAddress, string ToDisplayName, string FromEmailAddress, string FromDisplayName, string Subject, string Message, string ServerAddress, int Port)
        {
            return SendMail(ToEmailAddress, ToDisplayName, FromEmailAddress, FromDisplayName, Subject, Message, "", "", ServerAddress, Port);
        }
        /// <summary>
        /// This routine will send an email message using and authenticating to the SMTP server.
        /// </summary>
        /// <param name="ToEmailAddress">The Email Address of the user to send the email to.</param>
        /// <param name="ToDisplayName">The Display name for the user to send the email to.</param>
        /// <param name="FromEmailAddress">The Email Address of who is sending the email.</param>
        /// <param name="FromDisplayName">The Display Name of who is sending the email.</param>
        /// <param name="Subject">The subject line of the Email</param>
        /// <param name="Message">The Body of the message.</param>
        /// <param name="LogonID">The Logon ID for authenticating.</param>
        /// <param name="Password">The password used when authenticating.</param>
        /// <param name="ServerAddress">The Server IP Address.</param>
        /// <param name="Port">The Port the SMTP server is listenning on. Normally 25.</param>
        /// <returns>Returns false if an error occurs.  to get more information about the error get the value of the Error property.</returns>
        public bool SendMail(string ToEmailAddress, string ToDisplayName, string FromEmailAddress, string FromDisplayName, string Subject, string Message, string LogonID, string Password, string ServerAddress, int Port)
        {
            ASCIIEncoding encode = new ASCIIEncoding();
            NetworkClass theSMTPNetwork = new NetworkClass();
            String Result = null;
            String FinalResult = null;
            DateTime timeout;

            try
            {
                CheckHeaderValue(ToEmailAddress, "destination address");
                CheckHeaderValue(ToDisplayName, "destination display name");
                CheckHeaderValue(FromEmailAddress, "origin address");
                CheckHeaderValue(FromDisplayName, "origin display name");
                CheckHeaderValue(Subject, "subject");
                CheckHeaderValue(LogonID, "logon ID");

                if (!theSMTPNetwork.Connect(ServerAddress, Port))
                {
                    throw new System.Exception("Error Connection to SMTP Server", theSMTPNetwork.GetErr);
                }
                timeout = DateTime.Now;
                timeout = timeout.AddSeconds(10);
                while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                {
                    Thread.Sleep(20);
                }
                FinalResult = null;
                while ((Result = theSMTPNetwork.ReadData()) != null)
                {
                    FinalResult = FinalResult + Result;
                }
                if (FinalResult.IndexOf("220") == -1)
                {
                    throw new System.Exception("Error Connecting to SMTP Server", theSMTPNetwork.GetErr);
                }

                theSMTPNetwork.SendData("ehlo\r\n");
                timeout = DateTime.Now;
                timeout = timeout.AddSeconds(10);
                while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                {
                    Thread.Sleep(20);
                }
                FinalResult = null;

                while ((Result = theSMTPNetwork.ReadData()) != null)
                {
                    FinalResult = FinalResult + Result;
                }
                if (FinalResult.IndexOf("250") == -1)
                {
                    throw new System.Exception("Error Talking to SMTP Server", theSMTPNetwork.GetErr);
                }
                // The overload without authentication passes an empty logon ID, and then no AUTH is sent.
                if (LogonID != "")
                {
                    theSMTPNetwork.SendData("auth login\r\n");
                    timeout = DateTime.Now;
                    timeout = timeout.AddSeconds(10);
                    while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                    {
                        Thread.Sleep(20);
                    }
                    FinalResult = null;

                    while ((Result = theSMTPNetwork.ReadData()) != null)
                    {
                        FinalResult = FinalResult + Result;
                    }
                    if (FinalResult.IndexOf("334 VXNlcm5hbWU6") == -1)
                    {
                        if (!FinalResult.StartsWith("502 Command is locally disabled"))
                        {
                            throw new System.Exception("Error Talking to SMTP Server", theSMTPNetwork.GetErr);
                        }
                    }
                    else
                    {
                        string EncodedLogon = Convert.ToBase64String(encode.GetBytes(LogonID));
                        theSMTPNetwork.SendData(EncodedLogon + "\r\n");
                        timeout = DateTime.Now;
                        timeout = timeout.AddSeconds(10);
                        while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                        {
                            Thread.Sleep(20);
                        }
                        FinalResult = null;

                        while ((Result = theSMTPNetwork.ReadData()) != null)
                        {
                            FinalResult = FinalResult + Result;
                        }
                        if (FinalResult.IndexOf("334 UGFzc3dvcmQ6") == -1)
                        {
                            throw new System.Exception("Error Talking to SMTP Server", theSMTPNetwork.GetErr);
                        }
                        string EncodedPassword = Convert.ToBase64String(encode.GetBytes(Password));
                        theSMTPNetwork.SendData(EncodedPassword + "\r\n");
                        timeout = DateTime.Now;
                        timeout = timeout.AddSeconds(10);
                        while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                        {
                            Thread.Sleep(20);
                        }
                        FinalResult = null;

                        while ((Result = theSMTPNetwork.ReadData()) != null)
                        {
                            FinalResult = FinalResult + Result;
                        }
                        if (FinalResult.IndexOf("235") == -1)
                        {
                            throw new System.Exception("Error Authenticating to SMTP Server");
                        }
                    }
                }
                theSMTPNetwork.SendData("MAIL FROM: " + FromEmailAddress + "\r\n");
                timeout = DateTime.Now;
                timeout = timeout.AddSeconds(10);
                while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                {
                    Thread.Sleep(20);
                }
                FinalResult = null;

                while ((Result = theSMTPNetwork.ReadData()) != null)
                {
                    FinalResult = FinalResult + Result;
                }
                if (FinalResult.IndexOf("250") == -1)
                {
                    throw new System.Exception("Error with orgin address: " + FromEmailAddress);
                }
                theSMTPNetwork.SendData("RCPT TO: " + ToEmailAddress + "\r\n");
                timeout = DateTime.Now;
                timeout = timeout.AddSeconds(10);
                while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                {
                    Thread.Sleep(20);
                }
                FinalResult = null;

                while ((Result = theSMTPNetwork.ReadData()) != null)
                {
                    FinalResult = FinalResult + Result;
                }
                if (FinalResult.IndexOf("250") == -1)
                {
                    throw new System.Exception("Error with Destination address: " + ToEmailAddress);
                }
                theSMTPNetwork.SendData("DATA\r\n");
                timeout = DateTime.Now;
                timeout = timeout.AddSeconds(10);
                while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                {
                    Thread.Sleep(20);
                }
                FinalResult = null;

                while ((Result = theSMTPNetwork.ReadData()) != null)
                {
                    FinalResult = FinalResult + Result;
                }
                if (FinalResult.IndexOf("354") == -1)
                {
                    throw new System.Exception("Error While trying to Send Email Subject & Body");
                }
                theSMTPNetwork.SendData("Subject: " + Subject + "\r\n");

                theSMTPNetwork.SendData(String.Format("To: \"{0}\" <{1}>\r\n", ToDisplayName, ToEmailAddress));
                theSMTPNetwork.SendData(String.Format("From: \"{0}\" <{1}>\r\n", FromDisplayName, FromEmailAddress));
                theSMTPNetwork.SendData("\r\n");
                theSMTPNetwork.SendData(StuffDots(Message) + "\r\n");
                theSMTPNetwork.SendData(".\r\n");
                timeout = DateTime.Now;
                timeout = timeout.AddSeconds(10);
                while ((timeout > DateTime.Now) & (!theSMTPNetwork.DataWaiting))
                {
                    Thread.Sleep(20);
                }
                FinalResult = null;

                while ((Result = theSMTPNetwork.ReadData()) != null)
                {
                    FinalResult = FinalResult + Result;
                }
                if (FinalResult.IndexOf("250") == -1)
                {
                    throw new System.Exception("Error while attempting to close message on server.");
                }
                theSMTPNetwork.DisConnect();
                return true;
            }
            catch (System.Exception e)
            {
                theSMTPNetwork.DisConnect();
                Err = new System.Exception("Error Sending Email", e);
                return false;
            }
        }
        private static void CheckHeaderValue(string value, string name)
        {
            if (value != null && (value.IndexOf('\r') >= 0 || value.IndexOf('\n') >= 0))
            {
                throw new System.Exception("Line breaks are not allowed in the " + name);
            }
        }
        private static string StuffDots(string body)
        {
            if (body == null)
            {
                return body;
            }
            string stuffed = body.Replace("\n.", "\n..");
            if (stuffed.StartsWith(".", StringComparison.Ordinal))
            {
                stuffed = "." + stuffed;
            }
            return stuffed;
        }
        /// <summary>
        /// Returns the error object.
        /// </summary>
        public System.Exception GetErr
        {
            get
            {
                return Err;
            }
        }
        /// <summary>
        /// Resets the error object to no error.
        /// </summary>
        public void ClearErr()
        {
            Err = new System.Exception("No Error");
        }
    }
    /// <summary>
    /// This Network class is used for sending and receiving data on network.
    /// </summary>
    public class NetworkClass
    {
        private System.Exception Err = new System.Exception("No Error");
        private NetworkStream TheStream;
        private TcpClient TheClient = new TcpClient();

        /// <summary>
        /// Sets up an instance of the network class.
        /// </summary>
        public NetworkClass()
        {
            Err = new System.Exception("No Error");
            TheClient = new TcpClient();
        }
        /// <summary>
        /// Returns true if there is data waiting on the network.
        /// </summary>
        public bool DataWaiting
        {
            get
            {
                return TheStream.DataAvailable;
            }
        }
        /// <summary>
        /// Opens a connection to a server at a specific port. (A port is required).
        /// </summary>
        /// <param name="ServerName">The hostname or IP address of the server to connect to.</param>
        /// <param name="Port">The port the server is listening on for that specific application.</param>
        /// <returns>Returns false if an error occurs to get the error information access the Error property.</returns>
        public bool Connect(String ServerName, int Port)
        {
            try
            {
                TheClient.Connect(ServerName, Port);
                TheStream = TheClient.GetStream();
                return true;
            }
            catch (System.Exception e)
            {
                Err = new System.Exception("Connect Error", e);
                return false;
            }
        }
        /// <summary>
        /// Allows you to read the data, as a string, sent down the current connected stream.
        /// </summary>
        public string ReadData()
        {
            try
            {
                string odata = null;
                byte[] sdata;
                System.Text.ASCIIEncoding encode = new System.Text.ASCIIEncoding();
                ClearErr();
                if (!(TheStream.CanRead))
                {
                    throw new System.Exception("Can not read from network stream, Has connection been opened?");
                }
                if (!(TheStream.DataAvailable))
                {
                    return null;
                }
                sdata = new byte[TheClient.ReceiveBufferSize];
                int count = TheStream.Read(sdata, 0, sdata.Length);
                odata = encode.GetString(sdata, 0, count);
                return odata;
            }
            catch (System.Exception e)
            {
                Err = new System.Exception("Read Error", e);
                return null;
            }

        }
        /// <summary>
        /// This routine will send a string of data down the network stream.
        /// </summary>
        /// <param name="Data">The string of data you would like to send down the stream.</param>
        /// <returns>Returns false if an error occurs.</returns>
        public bool SendData(string Data)
        {
            try
            {
                System.Text.ASCIIEncoding encode = new System.Text.ASCIIEncoding();
                byte[] sdata;
                if (!(TheStream.CanWrite))
                {
                    throw new System.Exception("Con not write to stream, is the connection open?");
                }
                sdata = encode.GetBytes(Data);
                TheStream.Write(sdata, 0, sdata.GetLength(0));
                return true;
            }
            catch (System.Exception e)
            {
                Err = new System.Exception("Send data error", e);
                return false;
            }
        }
        /// <summary>
        /// Disconnects from the current stream and closes the connection.
        /// </summary>
        /// <returns>Returns false if an error occurs - use the Error property to get more information.</returns>
        public bool DisConnect()
        {
            try
            {
                TheClient.Close();
                return true;
            }
            catch (System.Exception e)
            {
                Err = new System.Exception("Disconnect Error", e);
                return false;
            }
        }
        /// <summary>
        /// Returns the exception object so you can get more detailed information about the error.
        /// </summary>
        public System.Exception GetErr
        {
            get
            {
                return Err;
            }
        }
        /// <summary>
        /// Resets the exception object to have no error.
        /// </summary>
        public void ClearErr()
        {
            Err = new System.Exception("No Error");
        }
    }
}
