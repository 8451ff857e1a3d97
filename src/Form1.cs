/*
 * A WinForms program that works in one of two modes. In batch mode, Main finds config.txt in the
 * working folder, reads a fixed header of size, ranges, steps, output name, title and line width,
 * and draws a framed chart with tick labels onto an off-screen bitmap. It then hands each '*'
 * record to a drawing type chosen by a numeric code, and saves the result as PNG. Any exception in
 * that path is written to errors.txt. In window mode, Open File builds an InputDataFile, OnPaint
 * colours it with a palette file when it is not yet calculated and draws its image, and the two
 * save items write that image as BMP or PNG.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace visual
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.MenuItem menuItem4;
        private string path;
        /// <summary>
        /// Stays null until a file is opened; OnPaint and both save handlers test it and isLoaded
        /// before using it.
        /// </summary>
        private InputDataFile inputFile;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Drawing.Bitmap DImage;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, meaning Dispose was
            // called from code rather than from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (inputFile != null && inputFile.isLoaded())
            {
                // The drawing rectangle is fixed at 400x400 pixels at (40, 20), which fits inside
                // the 608x473 client area set in InitializeComponent.
                Display display = new Display(40, 20, 400, 400);
                // The palette is read from palette.txt beside the executable, not from the working
                // folder that batch mode uses. It is given the file's minimum and maximum values,
                // and calculate is called only while isCalculated reports false.
                if (!inputFile.isCalculated())
                    inputFile.calculate(new Palette(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "palette.txt"), inputFile.getMinValues(), inputFile.getMaxValues(), true), display);
                // The image is stretched or shrunk to the display rectangle, whatever its own
                // pixel size.
                e.Graphics.DrawImage(inputFile.getImage(), display.getX(), display.getY(), display.getWidth(), display.getHeight());
            }
        }

        /// <summary>
        /// Menu items menuItem3 and menuItem2 have empty text and no handlers, so only the Menu
        /// entry carries actions.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem3,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem4,
            this.menuItem5,
            this.menuItem7,
            this.menuItem6});
            this.menuItem1.Text = "Menu";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 0;
            this.menuItem4.Text = "Open File";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "Sava BMP";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 2;
            this.menuItem7.Text = "Save PNG";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 3;
            this.menuItem6.Text = "Exit";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "Open File";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(608, 473);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Visualization";
            this.Load += new System.EventHandler(this.Form1_Load);

        }
        /// <summary>
        /// Renders config.txt from the working folder to a PNG without creating a form. Expected
        /// layout: "width height" first, then, each after one skipped line, "Xmin Xmax", "Ymin
        /// Ymax", "XStep YStep", the output file name, the title and the line width. After that
        /// come records, each starting with a '*' line. When config.txt is absent, the window opens.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string config;
            Boolean configExists = false;
            int Width = 400;
            int Height = 400;
            int X = 40;
            int Y = 20;
            int DisplayWidth = 400;
            int DisplayHeight = 400;
            PhisArea area;
            double Xmin, Xmax, Ymin, Ymax;
            string OutName = "";
            string Title = "";
            int Linew = 0;
            double XStep, Ystep;
            // This local named Path hides System.IO.Path, which is why the code below spells out
            // System.IO.Path.Combine in full.
            string Path = System.Environment.CurrentDirectory;
            FileInfo fileInfo = new FileInfo(Path + @"\" + "config.txt");
            if (fileInfo.Exists) configExists = true;

            #region Reading config.txt
            if (configExists)
            {
                try
                {
                    using (System.IO.StreamReader sr = System.IO.File.OpenText(Path + @"\" + "config.txt"))
                    {
                        string sx, sy;
                        // The first line is split at its first space. For example, "500 300" gives
                        // a display of 500 by 300. A line with no space makes IndexOf return -1,
                        // Substring then throws, and the catch block writes errors.txt.
                        config = sr.ReadLine().Trim();
                        sx = config.Substring(0, config.IndexOf(" ")).Trim();
                        config = config.Substring(config.IndexOf(" ")).Trim();
                        X = 40;
                        Y = 20;
                        DisplayWidth = Int32.Parse(sx);
                        DisplayHeight = Int32.Parse(config);

                        // init Display
                        Display dp = new Display(X, Y, DisplayWidth, DisplayHeight);
                        // The bitmap adds margins for labels. For example, a 500x300 display gives
                        // a 670x380 image. A display height of 150 gives 230, which is below 280,
                        // so the height becomes 320.
                        Width = DisplayWidth + 170;
                        Height = DisplayHeight + 80;
                        if (Height < 280) Height = 320;
                        Bitmap image = new Bitmap(Width, Height);
                        Graphics g = Graphics.FromImage(image);
                        g.FillRectangle(new SolidBrush(Color.White), 0, 0, Width, Height);
                        // Each value line is preceded by one line that is read and discarded, so
                        // the header's layout must keep those lines.
                        config = sr.ReadLine();

                        // init Area
                        config = sr.ReadLine().Trim();
                        sx = config.Substring(0, config.IndexOf(" ")).Trim();
                        sy = config.Substring(config.IndexOf(" ")).Trim();
                        Xmin = Parser.Parse(sx);
                        Xmax = Parser.Parse(sy);

                        config = sr.ReadLine();
                        config = sr.ReadLine().Trim();
                        sx = config.Substring(0, config.IndexOf(" ")).Trim();
                        sy = config.Substring(config.IndexOf(" ")).Trim();
                        Ymin = Parser.Parse(sx);
                        Ymax = Parser.Parse(sy);
                        area = new PhisArea(Xmin, Xmax, Ymin, Ymax);

                        //reed step
                        config = sr.ReadLine();
                        config = sr.ReadLine().Trim();
                        sx = config.Substring(0, config.IndexOf(" ")).Trim();
                        sy = config.Substring(config.IndexOf(" ")).Trim();
                        XStep = Parser.Parse(sx);
                        Ystep = Parser.Parse(sy);

                        // read filename
                        config = sr.ReadLine();
                        OutName = sr.ReadLine().Trim();
                        OutName = System.IO.Path.Combine(Path, OutName);

                        //read Title
                        config = sr.ReadLine();
                        Title = sr.ReadLine().Trim();

                        //read Width
                        config = sr.ReadLine();
                        Linew = Int32.Parse(sr.ReadLine().Trim()) ;

                        // The title is roughly centred by assuming about 4 pixels per character,
                        // and it sits 20 pixels above the plot.
                        g.DrawString(Title, new Font("Arial", 10), Brushes.Black, dp.getX() + dp.getWidth() / 2 - Title.Length * 4, dp.getY() - 20);
                        #region Get X
                        // The four lines frame the plot. The left and top edges are drawn one
                        // pixel outside the display rectangle.
                        g.DrawLine(new Pen(Color.Black), dp.getX() - 1, dp.getY(), dp.getX() - 1, dp.getY() + dp.getHeight());

                        g.DrawLine(new Pen(Color.Black), dp.getX(), dp.getY() + dp.getHeight(), dp.getX() + dp.getWidth(), dp.getY() + dp.getHeight());

                        g.DrawLine(new Pen(Color.Black), dp.getX(), dp.getY() - 1, dp.getX() + dp.getWidth(), dp.getY() - 1);

                        g.DrawLine(new Pen(Color.Black), dp.getX() + dp.getWidth(), dp.getY(), dp.getX() + dp.getWidth(), dp.getY() + dp.getHeight());

                        int tickCount, tickGap, r;
                        double XN = area.getXMin();
                        double XK = area.getXMax();
                        // Tick maths example: with Xmin 0, Xmax 10, XStep 2 and width 400, Q is 5,
                        // so tickCount is 5 and tickGap is 80. If the range is not a whole number
                        // of steps, such as 0..9 with step 2, Q is 4.5, tickCount is 4 and tickGap
                        // is 400/4.5 truncated to 88.
                        double Q = (XK - XN) / XStep;//step X;
                        tickCount = (int)Q;
                        Q = dp.getWidth() / Q;
                        tickGap = (int)Q;
                        // Labels are cut to at most 5 characters of ToString output, so 3.14159 is
                        // shown as "3.141".
                        r = XK.ToString().Length;
                        if (r > 5) r = 5;
                        g.DrawString(XK.ToString().Substring(0, r), new Font("Arial", 10), Brushes.Black, dp.getX() + dp.getWidth() - 10, dp.getY() + dp.getHeight() + 10);
                        g.DrawLine(new Pen(Color.Black), dp.getX() + dp.getWidth(), dp.getY() + dp.getHeight(), dp.getX() + dp.getWidth(), dp.getY() + dp.getHeight() + 5);
                        // Ticks run from i = 0 to tickCount-1, so the maximum is never labelled by
                        // the loop. It is drawn separately at the right edge just above.
                        for (int i = 0; i < tickCount; i++)
                        {
                            Q = XN + i * XStep;
                            r = Q.ToString().Length;
                            if (r > 5) r = 5;
                            g.DrawString(Q.ToString().Substring(0, r), new Font("Arial", 10), Brushes.Black, dp.getX() - 5 + i * tickGap, dp.getY() + dp.getHeight() + 10);
                            g.DrawLine(new Pen(Color.Black), dp.getX() + i * tickGap, dp.getY() + dp.getHeight(), dp.getX() + i * tickGap, dp.getY() + dp.getHeight() + 5);
                        }
                        #endregion

                        // Y
                        double YN = area.getYMin();
                        double YK = area.getYMax();
                        // The Y axis uses the same step arithmetic as X, with the display height
                        // in place of its width.
                        Q = (YK - YN) / Ystep;//step Y;
                        tickCount = (int)Q;
                        Q = dp.getHeight() / Q;
                        tickGap = (int)Q;

                        r = YK.ToString().Length;
                        if (r > 5) r = 5;

                        // Ymax is labelled at the top-left corner of the plot, outside the tick
                        // loop, for the same reason as Xmax.
                        g.DrawString(YK.ToString().Substring(0, r), new Font("Arial", 10), Brushes.Black, dp.getX() - 30, dp.getY());
                        g.DrawLine(new Pen(Color.Black), dp.getX(), dp.getY(), dp.getX() - 5, dp.getY());

                        // Ticks run upward from the bottom edge because image y grows downward.
                        // Tick i sits i*tickGap pixels above that edge.
                        for (int i = 0; i < tickCount; i++)
                        {
                            Q = YN + i * Ystep;
                            r = Q.ToString().Length;
                            if (r > 5) r = 5;

                            g.DrawString(Q.ToString().Substring(0, r), new Font("Arial", 10), Brushes.Black, dp.getX() - 40, dp.getY() + dp.getHeight() - i * tickGap - 15);
                            g.DrawLine(new Pen(Color.Black), dp.getX(), dp.getY() + dp.getHeight() - i * tickGap, dp.getX() - 5, dp.getY() + dp.getHeight() - i * tickGap);
                        }

                        #region Reading data from file
                        // The rest of the file is scanned line by line, and lines not starting
                        // with '*' are skipped. After a '*' line, the next line is an integer
                        // code. Codes 1 to 5 choose Contour, Line, Dots, Vector or Text, which
                        // read their own lines from the same reader and then paint with the shared
                        // display and area. Any other code draws nothing.
                        int driver = 0;
                        while ((config = sr.ReadLine()) != null)
                        {
                            if (config.Length > 0 && config.ToCharArray()[0] == '*')
                            {
                                config = sr.ReadLine().Trim();
                                driver = Int32.Parse(config);
                                if (driver == 1)
                                {
                                    Contour ob = new Contour();
                                    ob.Load(sr);
                                    ob.Paint(g, dp, area);
                                }
                                else if (driver == 2)
                                {
                                    Line ob = new Line();
                                    ob.Load(sr);
                                    ob.Paint(g, dp, area);
                                }
                                else if (driver == 3)
                                {
                                    Dots ob = new Dots();
                                    ob.Load(sr);
                                    ob.Paint(g, dp, area);
                                }
                                else if (driver == 4)
                                {
                                    Vector ob = new Vector();
                                    ob.Load(sr);
                                    ob.Paint(g, dp, area);
                                }
                                else if (driver == 5)
                                {
                                    Text ob = new Text();
                                    ob.Load(sr);
                                    ob.Paint(g, dp, area);
                                }
                            }
                        }
                        #endregion

                        // The file is always written as PNG, whatever extension the configured
                        // name has.
                        image.Save(OutName, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                catch (Exception error)
                {
                    #region error
                    // Any exception while reading or drawing lands here. Its text is written to
                    // errors.txt in the working folder, which is created anew.
                    string Namefile_error = System.Environment.CurrentDirectory + @"\" + "errors.txt";
                    // File.Create replaces any earlier errors.txt, so it holds only the latest
                    // failure.
                    using (FileStream fs = File.Create(Namefile_error))
                    {
                        Byte[] info = new UTF8Encoding(true).GetBytes(error.ToString() + "Exception during reading config.txt");
                        fs.Write(info, 0, info.Length);
                    }
                    #endregion
                }
            }
            else Application.Run(new Form1());
            #endregion
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {

        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {

        }

        private void folderBrowserDialog1_HelpRequest(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// This does nothing; the chosen file is handled in menuItem4_Click after ShowDialog
        /// returns.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.DialogResult result = openFileDialog1.ShowDialog();
            // Only the OK button loads a file. On cancel the previously opened file stays
            // current.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                path = openFileDialog1.FileName;
                // The placeholder instance exists only to call openFile, whose return value
                // becomes the current input file.
                inputFile = new InputDataFile(0, 0);
                inputFile = inputFile.openFile(path);
            }
            // Refresh repaints right away, so OnPaint runs calculate for a newly opened file.
            this.Refresh();
        }

        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            if (inputFile != null && inputFile.isLoaded())
            {
                // Saving is offered only once a file is loaded. If the dialog is cancelled,
                // nothing is written.
                if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                string result = saveFileDialog1.FileName;
                // The image is written as BMP regardless of the extension typed into the dialog.
                inputFile.getImage().Save(result, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }

        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            // Closing the main form ends Application.Run, and with it the program.
            Close();
        }

        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            if (inputFile != null && inputFile.isLoaded())
            {
                if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                string result = saveFileDialog1.FileName;
                // The image is written as PNG regardless of the extension typed into the dialog.
                inputFile.getImage().Save(result, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }
}
