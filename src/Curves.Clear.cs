/*
 * Empties the curves collection, so every stored curve is removed.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace visual
{
	public partial class Curves
	{
		public void clear()
		{
			curves.Clear();
		}
	}
}
