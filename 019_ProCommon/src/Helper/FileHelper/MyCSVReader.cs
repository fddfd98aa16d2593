namespace Pro.Common.Helper.FileHelper
{
    /// <summary>
    /// The CSV line reader of the report downloads; it reads lines as <see cref="ReadCSV"/> does.
    /// </summary>
    public class MyCSVReader : ReadCSV
    {
    }
}
