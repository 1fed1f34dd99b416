/*
 * Wraps a native dongle library and a web service client in static helpers that share the dongle
 * number, buffers and result fields between calls. DongleConnect opens the device and stores its
 * number in id, and CheckDongle later compares a fresh read against that value. GetListSRV fetches
 * a buffer from the service, passes it through GetUid to fill cryptedBuf and id, and sends both
 * back to receive kl and email. SaveList downloads a byte block for the stored id and hands it to
 * the device through unmanaged memory. Transfer starts an asynchronous service call whose outcome
 * is reported through the TransferComplete event, and GetResource loads the user-facing strings.
 */
namespace RSClient
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Resources;
    using System.Reflection;
    using System.Net;

    /// <summary>
    /// Carries the outcome of an asynchronous transfer to TransferComplete handlers; Successful is
    /// false both when the service reported failure and when ending the call threw.
    /// </summary>
    public class TransferEventArgs : EventArgs
    {
        private bool succes;
        public bool Successful
        {
           get
           {
              return succes;
           }
        }

        public TransferEventArgs(bool successful)
        {
           this.succes = successful;
        }
    }

    public class RSC
    {
        /// <summary>
        /// Native calls made inside lock blocks on this object run one at a time, so threads do not
        /// overlap on the device.
        /// </summary>
        private static Object s_LockObject = new Object();

        [DllImport("dngsdkdll.dll")]
        public static extern int GetUid([In] byte[] ins, [Out] byte[] outid, ref int id);

        [DllImport("dngsdkdll.dll")]
        public static extern int SaveKeyList([In] IntPtr ins, [In] int len);

        [DllImport("dngsdkdll.dll")]
        public static extern int Connect();

        /// <summary>
        /// Set by DongleConnect and GetListSRV, compared by CheckDongle, and sent to the service by
        /// SaveList and Transfer; it stays 0 until one of those reads succeeds.
        /// </summary>
        public static int id = 0;
        /// <summary>
        /// Shared by CheckDongle and GetListSRV; GetListSRV replaces buf with whatever array the
        /// service returns, so its length can differ from 16 afterwards.
        /// </summary>
        private static byte[] buf = new byte[16];
        private static byte[] cryptedBuf = new byte[16];
        /// <summary>
        /// Filled through out parameters of the service calls; SaveList also overwrites email.
        /// </summary>
        public static System.Data.DataSet kl = new System.Data.DataSet();
        public static string email = "";
        public static RSClient.regsite.Service1 registeService = new RSClient.regsite.Service1();
        /// <summary>
        /// These message strings stay null until GetResource has been called.
        /// </summary>
        public static string msNoFile;
        public static string msUpdateSuccess;
        public static string msDownloadMessage;
        public static string msNotIdentified;
        public static string msCBUErrorText;
        public static string msCBUError;
        public static string msServerError;
        public static string msNewCBU;
        public static string msWrongDongle;
        public static string msSubscrExp;
        /// <summary>
        /// Starts with the system default proxy and the current user's credentials; AskCredentials
        /// switches to explicit credentials only after a web error.
        /// </summary>
        static RSC()
        {
           registeService.Proxy = WebRequest.DefaultWebProxy;
           registeService.UseDefaultCredentials = true;
        }

        /// <summary>
        /// Returns "Connected to Dongle" only when Connect returns a positive value; a throw or a
        /// zero or negative result gives "ERROR". On success the number is read with local buffers,
        /// leaving the static ones untouched.
        /// </summary>
        static public string DongleConnect()
        {
           int con1 = 0;
           try
           {
               lock (s_LockObject)
               {
                  Trace.WriteLine("Connecting to dongle");
                  con1 = Connect();
               }
           }
           catch (Exception exc)
           {
               Trace.WriteLine(exc);
               exc.ToString();
           }
           // con1 keeps its initial 0 when Connect threw, so that case also falls through to
           // "ERROR".
           if (con1 > 0)
              {
                 byte[] buf, cryptedBuf;
                 buf = new byte[16];
                 cryptedBuf = new byte[16];
                 lock (s_LockObject)
                 {
                    GetUid(buf, cryptedBuf, ref id);
                 }
                 Trace.WriteLine("Connected to dongle #" + id);
                 return "Connected to Dongle";
              }
           Trace.WriteLine("Connecting failed");
           return "ERROR";
        }

        /// <summary>
        /// Returns "" when the number read now equals id, "CHANGED" when it differs and GetUid
        /// returned non-zero, and "ERROR" otherwise. Example: with id 5, a read of 7 with result 1
        /// gives "CHANGED", while a read of 0 with result 0 gives "ERROR"; with id still 0, that
        /// same failed read matches and returns "".
        /// </summary>
        public static string CheckDongle()
        {
           int id1 = 0;
           int con1 = 0;
           try
           {
               lock (s_LockObject)
               {
                  con1 = GetUid(buf, cryptedBuf, ref id1);
               }
           }
           catch (Exception exc)
           {
               Trace.WriteLine(exc);
               return "ERROR";
           }
           if (id1 == id)
               {
               return "";
               }
           else
               {
               if (con1 == 0)
                   {
                   return "ERROR";
                   }
               else
                   {
                   return "CHANGED";
                   }
               }
        }

        /// <summary>
        /// Cancelling returns false, which ends the retry loop in GetListSRV.
        /// </summary>
        private static bool AskCredentials()
        {
           AskCredentialsForm credentialsForm = new AskCredentialsForm();
           if (credentialsForm.ShowDialog() == DialogResult.OK)
           {
              registeService.UseDefaultCredentials = false;
              registeService.Proxy.Credentials = credentialsForm.Credential;
              return true;
           }
           return false;
        }

        public static string ServiceUrl()
                    {
                    return registeService.Url;
                    }

        /// <summary>
        /// A WebException shows the credentials dialog and retries for as long as the user
        /// confirms; if the user cancels, the loop ends and the code continues with the buf held
        /// from before. Any other exception returns false with needTransfer left false.
        /// </summary>
        public static bool GetListSRV(out bool needTransfer)
                {
                bool needCredential = false;
           needTransfer = false;
                do
                    {
                        needCredential = false;
                        try
                        {
                            buf = registeService.GetBuffer();
                        }
                        catch (WebException exc)
                        {
                            Trace.WriteLine(exc);
                            needCredential = AskCredentials();
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine(exc); 
                            return false;
                        }
                    } while (needCredential);
                // Fills cryptedBuf and refreshes id from the buffer just received, before both are
                // sent back.
                GetUid(buf, cryptedBuf, ref id);
                bool result = true;
                try
                {
                    result = registeService.SrvResponceEx(cryptedBuf, id, out kl, out email, out needTransfer);
                }
                catch (Exception exc)
                {
                    Trace.WriteLine(exc);
                    return false;
                }
                return result;
                }

            /// <summary>
            /// Returns "SITE ERROR" for service failures or an out-of-range length, "ERROR" when
            /// the native call throws or returns 0, and "List saved." otherwise.
            /// </summary>
            public static string SaveList()
                {
                byte[] buf;
           // This array is replaced by the out parameter of GetToSave.
           buf = new byte[3550];
           int len = 0;
           try
           {
               if (!registeService.GetToSave(id, out buf, out len, out email)) return "SITE ERROR";
           }
           catch (Exception exc)
           {
               Trace.WriteLine(exc);
               return "SITE ERROR";
           }
                // Keeps Marshal.Copy within the array: a len of 4000 with a 3550-byte buf is
                // rejected, and a len of 0 passes.
                if (buf == null || len < 0 || len > buf.Length) return "SITE ERROR";
                IntPtr ptrbuf;
                ptrbuf = Marshal.AllocCoTaskMem(len);
                Marshal.Copy(buf, 0, ptrbuf, len);
                int res = 0;
                try
                {
                    lock (s_LockObject)
                    {
                        res = SaveKeyList(ptrbuf, len);
                    }
                }
                catch (Exception exc)
                {
                    Trace.WriteLine(exc); 
                    return "ERROR";
                }
                if (res == 0) return "ERROR"; else return "List saved.";
                }

                public static string GetLink(int pidid)
                {
                 string link = "";
           try
           {
                 // Returns whatever string the service returns; an exception yields "SITE ERROR"
                 // instead.
                 return registeService.GetLink(pidid, ref link);
           }
           catch (Exception exc)
           {
               Trace.WriteLine(exc);
               return "SITE ERROR";
           }
                }
        /// <summary>
        /// Raised from the asynchronous callback with a null sender, so handlers are not
        /// necessarily on the UI thread.
        /// </summary>
        public static event EventHandler<TransferEventArgs> TransferComplete;

        /// <summary>
        /// True only means the request was started; the outcome arrives later through
        /// TransferComplete. The email parameter hides the static email field here.
        /// </summary>
        public static bool Transfer(string email)
                {
           try
           {
                 AsyncCallback callback = new AsyncCallback(Trans);
                 registeService.BeginTransferDongle(id, email, callback, new Object());
                 return true;
                }
           catch (Exception exc)
           {
               Trace.WriteLine(exc);
               return false;
           }
                }
        /// <summary>
        /// The finally block raises the event once per callback, whether EndTransferDongle returned
        /// true, returned false or threw.
        /// </summary>
        private static void Trans(IAsyncResult ar)
        {
           bool complete = false;
           try
           {
              if (registeService.EndTransferDongle(ar))
               {
                  complete = true;
               }
           }
           catch (Exception exc)
           {
               Trace.WriteLine(exc);
               complete = false;
           }
           finally
           {
                  if (TransferComplete != null)
                {
                     TransferComplete(null, new TransferEventArgs(complete));
                  }
                  }
                }

        public static void GetResource()
                 {
           // Reads the "RSClient.res" resources from the running assembly; a missing key leaves
           // its field null.
           ResourceManager msGUIlLength = new ResourceManager("RSClient.res", Assembly.GetExecutingAssembly());
           msNoFile = msGUIlLength.GetString("no_file");
           msCBUError = msGUIlLength.GetString("cbu_error");
           msNotIdentified = msGUIlLength.GetString("not_identified");
           msServerError = msGUIlLength.GetString("server_error");
           msCBUErrorText = msGUIlLength.GetString("cbu_error_text");
           msUpdateSuccess = msGUIlLength.GetString("update_success");
           msDownloadMessage = msGUIlLength.GetString("download_message");
           msWrongDongle = msGUIlLength.GetString("wrong_dongle");
           msSubscrExp = msGUIlLength.GetString("subscribe_expire");
                }
    }
}
