/*
 * Builds a name of the form title plus number for a folder: GetMaxFileName scans files and
 * GetMaxDireName scans subdirectories. Both gather the integer suffixes that follow title,
 * optionally only for entries whose extension equals fext. They then return title followed by one
 * more than the end of the consecutive run that starts at 1.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace QuadaVan
{
	public sealed class EnvironmentQuadaVan
	{
		public static string Path_Conf = "/Config";

		public static string GetMaxFileName( string title, string direpath, string fext )
		{
			string[] files = Directory.GetFiles( direpath );
			List<int> nlist = new List<int>();

			foreach ( string item in files )
			{
				FileInfo buff = new FileInfo( item );
				string buffext = buff.Extension;
				string buffname = String.Empty;
				// A null fext accepts every entry; otherwise the extension, which includes its
				// leading dot, must match exactly, and it is cut from the name before the title
				// test.
				if ( fext == null || buffext.Equals( fext ) )
				{
					if ( buffext.Length > 0 )
					{
						buffname = buff.Name.Substring( 0, buff.Name.Length - buffext.Length );
					}
					else
					{
						buffname = buff.Name;
					}
					if ( buffname.StartsWith( title ) == true )
					{
						string buffnum = buffname.Substring( title.Length, buffname.Length - title.Length );
						int buffnumint = 0;

						// The text after title must parse as an int, so an entry that is just the
						// title, or has a non-numeric suffix, is skipped.
						if ( int.TryParse( buffnum, out buffnumint ) )
						{
							if ( nlist.Contains( buffnumint ) == false )
							{
								nlist.Add( buffnumint );
							}
						}
					}
				}
			}

			if ( nlist.Count == 0 )
			{
				return title + "1";
			}

			nlist.Sort();

			// The run counts up from 1 whether or not 1 exists: suffixes 1,2,3,5 give title4,
			// suffixes 2,3 also give title4, and suffix 5 alone gives title2.
			int max = 1;
			foreach ( int item in nlist )
			{
				if ( item == max + 1 )
				{
					max = item;
				}
			}

			return title + ( max + 1 ).ToString();
		}

		public static string GetMaxDireName( string title, string direpath, string fext )
		{
			string[] files = Directory.GetDirectories( direpath );
			List<int> nlist = new List<int>();

			foreach ( string item in files )
			{
				DirectoryInfo buff = new DirectoryInfo( item );
				string buffext = buff.Extension;
				string buffname = String.Empty;
				// The filter and suffix rules are the same as in GetMaxFileName; here
				// DirectoryInfo.Extension is whatever follows the last dot of the folder name.
				if ( fext == null || buffext.Equals( fext ) )
				{
					if ( buffext.Length > 0 )
					{
						buffname = buff.Name.Substring( 0, buff.Name.Length - buffext.Length );
					}
					else
					{
						buffname = buff.Name;
					}
					if ( buffname.StartsWith( title ) == true )
					{
						string buffnum = buffname.Substring( title.Length, buffname.Length - title.Length );
						int buffnumint = 0;

						if ( int.TryParse( buffnum, out buffnumint ) )
						{
							if ( nlist.Contains( buffnumint ) == false )
							{
								nlist.Add( buffnumint );
							}
						}
					}
				}
			}

			if ( nlist.Count == 0 )
			{
				return title + "1";
			}

			nlist.Sort();

			int max = 1;
			foreach ( int item in nlist )
			{
				if ( item == max + 1 )
				{
					max = item;
				}
			}

			return title + ( max + 1 ).ToString();
		}
	}
}
