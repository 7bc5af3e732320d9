namespace App.Grid
{
    /// <summary>
    /// One name and its value, a row of PairTable.
    /// </summary>
    public class NameValuePair
    {
        private string name;
        private string value;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
