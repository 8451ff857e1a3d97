/*
 * Parses a number by first turning '.' into ','. If that parse throws, it retries on the unchanged
 * string with default settings.
 */
using System;
using System.Windows.Forms;

namespace visual
{
	public class Parser
	{
		public static double Parse( string s )
		{
			double tmp;
			string s2 = s;
			try
			{
				if( s.IndexOf(".") != -1 ) 
					s = s.Replace(".", ",");
				tmp = Double.Parse( s, System.Globalization.NumberStyles.Float );
			}
			catch
			{
				tmp = Double.Parse( s2 );
			}

			return tmp;
		}

	}
}
