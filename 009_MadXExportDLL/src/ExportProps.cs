/*
 * Carries a name, a display name and a format as strings, read and written without checks.
 */
namespace Mad.XExportDLL
{
	public class ExportProps
	{
		/// <summary>
		/// Each field stays null until its property is set.
		/// </summary>
		private string nameProp, displayNameProp, format;

		public string NameProp
		{
			get { return nameProp; }
			set { this.nameProp = value; }
		}

		public string DisplayNameProp
		{
			get { return displayNameProp; }
			set { this.displayNameProp = value; }
		}

		public string Format
		{
			get { return format; }
			set { format = value; }
		}
	}
}
