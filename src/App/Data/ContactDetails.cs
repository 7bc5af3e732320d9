using Analysis;

namespace App.Data
{
    /// <summary>Shows the program's contact and support details: the About window.</summary>
    public static class ContactDetails
    {
        public static void Show()
        {
            using (AboutForm form = new AboutForm())
            {
                form.ShowDialog();
            }
        }
    }
}
