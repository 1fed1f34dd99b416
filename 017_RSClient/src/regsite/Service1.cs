namespace RSClient.regsite
{
    using System;
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client of the registration site's dongle service. Url comes from whoever configures
    /// the service; until it is set every call fails and the callers' handlers report it.
    /// </summary>
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        [SoapDocumentMethod]
        public byte[] GetBuffer()
        {
            return (byte[])this.Invoke("GetBuffer", new object[0])[0];
        }

        [SoapDocumentMethod]
        public bool SrvResponceEx(byte[] buf, int id, out DataSet kl, out string email, out bool needTransfer)
        {
            object[] results = this.Invoke("SrvResponceEx", new object[] { buf, id });
            kl = (DataSet)results[1];
            email = (string)results[2];
            needTransfer = (bool)results[3];
            return (bool)results[0];
        }

        [SoapDocumentMethod]
        public bool GetToSave(int id, out byte[] buf, out int len, out string email)
        {
            object[] results = this.Invoke("GetToSave", new object[] { id });
            buf = (byte[])results[1];
            len = (int)results[2];
            email = (string)results[3];
            return (bool)results[0];
        }

        [SoapDocumentMethod]
        public string GetLink(int pidid, ref string link)
        {
            object[] results = this.Invoke("GetLink", new object[] { pidid, link });
            link = (string)results[1];
            return (string)results[0];
        }

        // BeginTransferDongle/EndTransferDongle take the SOAP description of the call from this method.
        [SoapDocumentMethod]
        public bool TransferDongle(int id, string email)
        {
            return (bool)this.Invoke("TransferDongle", new object[] { id, email })[0];
        }

        public IAsyncResult BeginTransferDongle(int id, string email, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("TransferDongle", new object[] { id, email }, callback, asyncState);
        }

        public bool EndTransferDongle(IAsyncResult asyncResult)
        {
            return (bool)this.EndInvoke(asyncResult)[0];
        }
    }
}
