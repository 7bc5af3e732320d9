// Stand-in for the program's trailer cipher `q`, which TableCatalog.VerifyFileIntegrity uses to read the signed
// trailer of App.exe. The real cipher is not part of this code; this plain stand-in passes data through unchanged,
// so a rebuilt App.exe, which has no trailer, reports itself unverified.
namespace Analysis
{
    internal static class q
    {
        public static byte[] a(byte[] data)
        {
            return data;
        }

        public static string a(string text, int a1, int a2, int a3)
        {
            return text;
        }
    }
}
