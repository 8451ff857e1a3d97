using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace visual
{
	/// <summary>
	/// A collection of Curve objects, all drawn with one thickness and one colour.
	/// </summary>
	public class Curves
	{
		ArrayList curves = new ArrayList(); // массив кривых

		public Curves( string path )
		{
			try
			{
				using (StreamReader sr = File.OpenText(path))
				{	
					ArrayList offsets = new ArrayList();
					int offset_count = 0, j = 0;

					string s;
			
					while ((s = sr.ReadLine()) != null)
					{
						s = s.Trim();
						// Dots become commas before the line is scanned.
						s = s.Replace(".", ",");
						int i = 0;

			
						while ( i < s.Length )
						{
							if ( s[i] == ')' )
							{
								// The part of the line after the first ')' is ignored.
								offsets.Add( j );  // при необходимости добавления последнего элемента будет добавлять "0"
								j=0;
								i = s.Length;
							}
							else j++;
			
							i++;
						}

				
						// A line with no ')' adds its whole trimmed length.
						if ( j != 0 ) offsets.Add( j ); // добавляем последний элемент

						// offsets is never cleared, so the whole list is summed again on each
						// line. Counts 3 and then 4 give 3 + (3 + 4) = 10.
						for ( i=0; i < offsets.Count;  i++)
						{
							int x;
							x = int.Parse( offsets[i].ToString() );
							offset_count += x;
						}

					}

				} // тут и close()

			}
			catch (Exception e)
			{
				string exeLocation = System.Environment.CurrentDirectory;
				string pathToError = exeLocation + "\\errors.txt";
				

				if( !File.Exists(pathToError) ) 
				{
					using ( File.Create(pathToError) ) 
					{ 
					}
				}

				using (FileStream fs = File.OpenWrite(pathToError)) 
				{
					byte[] writeArr = new UTF8Encoding(true).GetBytes(e.ToString() + "Exception during reading curves");
					
					fs.Write(writeArr, 0, writeArr.Length);
				}

			}
			
		}


		/// <summary>
		/// Every curve is drawn with symbol 1.
		/// </summary>
		public void drawCurves( Graphics g, Display d, PhisArea a, int thickness,
		    Color c)
		{
			IEnumerator en = curves.GetEnumerator();
			for( int i=0; i< curves.Count; i++)
			{
				en.MoveNext();
				((Curve)en.Current).drawCurve(1, g, d, a, thickness,
				    c);
			}

		}

		public void clear()
		{
			curves.Clear();
		}
	}
}
