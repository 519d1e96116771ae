/*
 * Asks the user to pick one certificate from the current user's personal store, signs a small XML
 * object with its private key, and checks the certificate's chain. The result, OK or NotOK, is
 * sent as the sts query value to a page opened in Chrome. An exception during signing or
 * verifying, including one from having no selection, gives NotOK.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Security.Cryptography.Xml;

namespace dorvoLia
{
    internal class Program
    {
        static void Main(string[] args)
        {
            string[] subjectParts = { "KKK" };
            string subject = "";
            string thumbprint = "";
            string subjectName = "";
            string sts = "NotOK";

            // ഘട്ടം 1: സർട്ടിഫിക്കറ്റ് തുറക്കുന്നു
            X509Store store = new X509Store(StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // With SingleSelection the dialog returns a collection holding zero or one
            // certificate.
            X509CertificateCollection col = X509Certificate2UI.SelectFromCollection(
                store.Certificates,
                "Please Select Certificate",
                "Security Verification will be done throw selection",
                X509SelectionFlag.SingleSelection
            );
            store.Close();
            X509Certificate2 certificate = null;

            // ഘട്ടം 2: സർട്ടിഫിക്കറ്റിൽ നിന്ന് ഡാറ്റ വേർതിരിച്ചെടുക്കുന്നു
            if (col.Count != 0)
            {
                certificate = (X509Certificate2)col[0];
                subject = certificate.Subject;
                subjectParts = subject.Split(',');
                // Each comma-split part is trimmed in place, so a subject "CN=A, O=B" yields
                // "CN=A" and "O=B".
                for (int i = 0; i < subjectParts.Length; i++) { subjectParts[i] = subjectParts[i].Trim(); }
                thumbprint = certificate.Thumbprint;
                subjectName = certificate.SubjectName.Name;
            }

            // ഘട്ടം 3: സൈൻ ചെയ്യുന്നതിന് ആവശ്യമായ XML സൃഷ്ടിക്കുന്നു
            XmlDocument doc = new XmlDocument();
            var contentElement = doc.CreateElement("Content", "http://www.w3.org/2000/09/xmldsig#");
            contentElement.InnerText = "comodin";
            doc.AppendChild(contentElement);

            // ഘട്ടം 4: ഡിജിറ്റൽ സിഗ്നേച്ചർ തുടങ്ങുന്നു
            SignedXml signedXml = new SignedXml();
            try
            {
                // With no selection certificate is null, so this throws and is swallowed, leaving
                // SigningKey unset.
                signedXml.SigningKey = certificate.PrivateKey;
            }
            catch { } 

            DataObject dataObject = new DataObject();
            dataObject.Data = doc.ChildNodes;
            dataObject.Id = "CONTENT";
            signedXml.AddObject(dataObject);
            
            Reference reference = new Reference();
            // The URI names the DataObject's Id, so the signature covers the wrapped Content
            // element.
            reference.Uri = "#CONTENT";
            signedXml.AddReference(reference);

            // ഘട്ടം 5: സിഗ്നേച്ചർ കണക്കാക്കുന്നു
            try
            {
                // Without a signing key this throws, and the catch below then sets NotOK.
                signedXml.ComputeSignature();
                sts = certificate.Verify() ? "OK" : "NotOK";
            }
            catch
            {
                sts = "NotOK";
            }

            // ഘട്ടം 6: ബ്രൗസറിൽ ഫലം തുറക്കുന്നു
            string url = "http://203.0.113.10:8090/inv/district/purchase-order-ds.php?sts=" + sts;
            System.Diagnostics.Process.Start("chrome.exe", url);
        }
    }
}
