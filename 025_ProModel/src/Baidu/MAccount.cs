namespace Pro.Model.Baidu
{
    /// <summary>
    /// A Baidu account of the desktop program's local data: its name, id, balance and domains
    /// (text of the domains, as the platform lists them).
    /// </summary>
    public class MAccount
    {
        public string Accountuuid { get; set; }
        public string AccountName { get; set; }
        public double Balance { get; set; }
        public string domains { get; set; }
    }
}
