// Stand-in for Windows' certificate picker, built only where the OS isn't Windows:
// Mono's X509Certificate2UI.SelectFromCollection throws NotImplementedException.
// It asks on the console; a blank or unlisted answer picks nothing, as Cancel does.
namespace System.Security.Cryptography.X509Certificates
{
    public static class X509Certificate2UI
    {
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            Console.WriteLine(title);
            Console.WriteLine(message);
            for (int i = 0; i < certificates.Count; i++)
            {
                Console.WriteLine((i + 1) + ") " + certificates[i].Subject + " " + certificates[i].Thumbprint);
            }
            Console.Write("Certificate number: ");
            X509Certificate2Collection selected = new X509Certificate2Collection();
            int number;
            // Ignores selectionFlag, so it returns at most one certificate, unlike Windows under
            // MultiSelection.
            if (int.TryParse(Console.ReadLine(), out number) && number >= 1 && number <= certificates.Count)
            {
                selected.Add(certificates[number - 1]);
            }
            return selected;
        }
    }
}
