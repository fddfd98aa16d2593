/*
 * Carries a single text tag as a plain data holder.
 */
namespace App.Tagging
{
	internal class TagInfo
	{
		/// <summary>
		/// Starts null until a value is assigned.
		/// </summary>
		public string Tag { get; set; }
	}
}
