using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace visual
{
	/// <summary>
	/// Holds one grid of values from a data file, together with its physical extent, its value
	/// range and the colour image built from it. values is indexed [x, y], and the file fills x
	/// first.
	/// </summary>
	public class InputDataFile
	{
		private int stepsX; // количество отметок по ИКСу (строк, в которых записаны данные)
		private int stepsY; // количество отметок по ИГРЕКУ (количество строк файла данных)
		private double x1; // левый верхний угол экрана
		private double x2; // правый нижний угол 
		private double y1; // левый верхний угол экрана
		private double y2; // правый нижний угол 
		private double minValue; // минимальное значение входного массива
		private double maxValue; // максимальное значение входного массива
		private double[,] values; // входной массив с данными
		private Color[,] image; // выходной массив точек изображения
		private Bitmap outputImage; // выходное изображение
		private bool loaded = false; // загрузились ли данные из файла?
		private Color fon = Color.FromArgb(200, 200, 200); // цвет фона
		private bool calculated = false; // посчитали ли информацию о пространстве, которое нужно отрисовать? (разметка не сетке)

		// конструктор, который сразу же выделяет память под входные данные
		public InputDataFile(int stepsX, int stepsY)
		{
			this.stepsX = stepsX;
			this.stepsY = stepsY;
			this.values = new double[stepsX, stepsY];
		}

		// загружает файл данных определенного формата
		public InputDataFile openFile(string path)
		{
			InputDataFile tmp;

			using (StreamReader sr = File.OpenText(path))
			{
				string s = "";

				s = sr.ReadLine();
				// The first line is skipped and the second must be "stepsX stepsY". If the file
				// ends before that line, a 0 by 0 grid comes back that is never marked loaded.
				if ((s = sr.ReadLine()) != null)
				{
					s = s.Trim();
					String sStepsX = s.Substring(0, s.IndexOf(" "));
					String sStepsY = s.Substring(s.IndexOf(" "));
					sStepsY = sStepsY.Trim();

					System.ComponentModel.Int32Converter converter = new System.ComponentModel.Int32Converter();

					int sx = (int)converter.ConvertFromString(sStepsX);
					int sy = (int)converter.ConvertFrom(sStepsY);
					tmp = new InputDataFile(sx, sy);
				}
				else return new InputDataFile(0, 0);

				// The next three lines give "x1 x2", "y1 y2" and "min max". A missing line leaves
				// those fields at 0, and a line without a space throws, because IndexOf returns
				// -1.
				if ((s = sr.ReadLine()) != null)
				{
					s = s.Trim();
					String x1 = s.Substring(0, s.IndexOf(" "));
					String x2 = s.Substring(s.IndexOf(" "));
					x2 = x2.Trim();

					double x1d = Parser.Parse(x1);
					double x2d = Parser.Parse(x2);

					tmp.setX1(x1d);
					tmp.setX2(x2d);
				}

				if ((s = sr.ReadLine()) != null)
				{
					s = s.Trim();
					String y1 = s.Substring(0, s.IndexOf(" "));
					String y2 = s.Substring(s.IndexOf(" "));
					y2 = y2.Trim();

					double y1d = Parser.Parse(y1);
					double y2d = Parser.Parse(y2);

					tmp.setY1(y1d);
					tmp.setY2(y2d);
				}

				if ((s = sr.ReadLine()) != null)
				{
					s = s.Trim();
					String minZ = s.Substring(0, s.IndexOf(" "));
					String maxZ = s.Substring(s.IndexOf(" "));
					maxZ = maxZ.Trim();

					double minZd = Parser.Parse(minZ);
					double maxZd = Parser.Parse(maxZ);

					tmp.setMinValue(minZd);
					tmp.setMaxValue(maxZd);
				}

				// Values may be spread over any number of lines; only their order counts. With
				// stepsX = 3, the sixth value lands at [2, 1].
				int stepsX = 0; // заполнение массива данных начинается с первого же значения, поэтому изначально X = 0
				int stepsY = 0; // изначально Y = 0

				while ((s = sr.ReadLine()) != null)
				{
					while (s != null)
					{
						// A blank line in the data section reaches Parser.Parse as an empty string
						// and throws.
						s = s.Trim();
						string indVal;
						if (s.IndexOf(" ") == -1)
						{
							indVal = s.Substring(0).Trim();
							s = null;
						}
						else
						{
							indVal = s.Substring(0, s.IndexOf(" ")).Trim();
							s = s.Substring(s.IndexOf(" "));
							s = s.Trim();
						}

						double valueForWriting = Parser.Parse(indVal);

						tmp.setValueByIndexes(stepsX, stepsY, valueForWriting);

						stepsX++;
						if (stepsX == tmp.getStepsX())
						{
							stepsX = 0;
							stepsY++;
						}

						// loaded turns true only after exactly stepsX * stepsY values. One more
						// value is written at [0, stepsY] and throws IndexOutOfRangeException.
						if (stepsX == 0 && stepsY == tmp.getStepsY())
							tmp.setLoad(true);
					}
				}
			}
			return tmp;
		}

		public bool isCalculated()
		{
			return calculated;
		}

		public Bitmap getImage()
		{
			return outputImage;
		}

		public void setLoad( bool a )
		{
			loaded = a;
		}

		public bool isLoaded()
		{
			return loaded;
		}

		public void setX1( double x1 )
		{
			this.x1 = x1;
		}
		public void setX2( double x2 )
		{
			this.x2 = x2;
		}
		public void setY1( double y1 )
		{
			this.y1 = y1;
		}
		public void setY2( double y2 )
		{
			this.y2 = y2;
		}
		public void setMinValue( double minValue )
		{
			this.minValue = minValue;
		}
		public void setMaxValue( double maxValue )
		{
			this.maxValue = maxValue;
		}
		public double getX1()
		{
			return this.x1;
		}
		public double getX2()
		{
			return this.x2;
		}
		public double getY1()
		{
			return this.y1;
		}
		public double getY2()
		{
			return this.y2;
		}
		public double getMinValues()
		{
			return this.minValue;
		}
		public double getMaxValues()
		{
			return this.maxValue;
		}
		public void setValueByIndexes( int x, int y, double val )
		{
			values[x, y] = val;
		}
		public double getValueByIndexes( int x, int y )
		{
			return values[x, y];
		}
		public int getStepsX()
		{
			return this.stepsX;
		}
		public int getStepsY()
		{
			return this.stepsY;
		}

		/// <summary>
		/// Builds the image one display pixel at a time by bilinear interpolation over the grid.
		/// Both stepsX and stepsY must be at least 2, because values[Xi + 1, Yi + 1] is read for
		/// every pixel.
		/// </summary>
		public void calculate(Palette palette, Display display)
		{
			// это чтобы изображение в памяти было по-нормальному, а не в проекции "перевернуто горизонтально и вертикально"
			// то есть левый нижний угол массива image - это левый нижний угол экрана (хоть по записи и не так)
			// после этой записи можно смело передавать выходной массив image для интерполяции по линейному закону

			int dispX = display.getX();
			int dispY = display.getY();
			int dispWidth = display.getWidth();
			int dispHeight = display.getHeight();
			image = new Color[dispWidth, dispHeight];
			for (int y = dispY; y < dispY + dispHeight; y++)
			{

				for (int x = dispX; x < dispX + dispWidth; x++)
				{

					double xf, yf;
					// Pixel to physical mapping. With dispWidth 400, x1 0 and x2 100, column 200
					// gives xf 50. Column dispWidth is never reached, so xf stays below x2.
					xf = (x - dispX) * (this.x2 - this.x1) / dispWidth + this.x1;
					yf = (y - dispY) * (this.y2 - this.y1) / dispHeight + this.y1;

					double Xnext, Xpred, dX; // узлы и шаг между соседними узлами входного массива данных. Примечание: обратная координата всегда лежит между прямой
					double Ynext, Ypred, dY; // аналогичный Xnext и Xpred

					int Xi = 0; // индексы в исходном массиве по ширине
					int Yi = 0;
					int tmpy = 0; // заглушки для циклов (сказалась инерционность исходного кода)

					double f8; // значения точек входного массива
					double f6;
					double f7;
					double f5;

					dX = (this.x2 - this.x1) / (this.stepsX - 1); // считаем шаг между соседними точками входного массива по x'ам
					Xpred = Xnext = 0;
					Xi = Yi = 0;
					tmpy = 0;
					// Looks for the cell [Xpred, Xnext] that holds xf. The product is zero or
					// negative when xf lies between or on the two nodes. Example: x1 0, dX 25, xf
					// 60 gives Xi 2 and the cell [50, 75]. With no match, Xi stays 0.
					while (tmpy < this.stepsX - 1) // до последнего элемента входного массива
					{
						Xpred = this.x1 + tmpy * dX; // x1 - левая граница входного массива
						Xnext = this.x1 + (tmpy + 1) * dX;
						if ((Xpred - xf) * (Xnext - xf) <= 0) // если попал в интервал
						{
							Xi = tmpy; // записываем индекс
							break;
						}
						tmpy++;
					}

					dY = (this.y2 - this.y1) / (this.stepsY - 1);
					Ypred = Ynext = 0;
					tmpy = 0;
					while (tmpy < this.stepsY - 1)
					{
						Ypred = this.y1 + tmpy * dY;
						Ynext = this.y1 + (tmpy + 1) * dY;
						if ((Ypred - yf) * (Ynext - yf) <= 0)
						{
							Yi = tmpy;
							break;
						}
						tmpy++;
					}

					// Interpolates linearly along y in the left and right columns, then along x
					// between those two results. Example: f8 0, f6 10 and yf halfway between the
					// nodes give yy1 5.
					f8 = this.values[Xi, Yi]; // левый нижний угол интерполируемого квадрата
					f6 = this.values[Xi, Yi + 1]; // левый верхний
					f7 = this.values[Xi + 1, Yi]; // правый нижний
					f5 = this.values[Xi + 1, Yi + 1]; // правый верхний

					// интерполируем по линейному закону
					double yy1 = f8 + (f6 - f8) / (Ynext - Ypred) * (yf - Ypred);
					double yy2 = f7 + (f5 - f7) / (Ynext - Ypred) * (yf - Ypred);
					double res = yy1 + (yy2 - yy1) / (Xnext - Xpred) * (xf - Xpred);

					// The palette colour is written first and is replaced by the background colour
					// when any of the four corners is below -900.
					image[x - dispX, y - dispY] = palette.getColor(res); // закладываем цвет в выделенный массив

					// если какой-то вершинны вокруг входного сигнала нет, то закрашиваем цветом фона, закладывая значение в image
					if ((values[Xi, Yi] < -900 || values[Xi, Yi + 1] < -900 || values[Xi + 1, Yi] < -900 || values[Xi + 1, Yi + 1] < -900))
					{
						image[x - dispX, y - dispY] = fon;
					}

					// Stays false when the display has zero width or height, because the loop body
					// never runs.
					calculated = true;
				}
			}

			// заносим все это дело (выходной массив) в выходное изображение
			outputImage = new Bitmap(dispWidth, dispHeight);
			// Image row j goes to bitmap row dispHeight - j - 1, so row 0 (y1) ends up at the
			// bottom, since screen y grows downward. With dispHeight 300, j = 0 goes to row 299.
			for (int j = 0; j < dispHeight; j++)
			{
				for (int i = 0; i < dispWidth; i++)
					outputImage.SetPixel(i, dispHeight - j - 1, image[i, j]);
			}
		}

		/// <summary>
		/// Runs the same pixel loop, then draws the bitmap straight onto e.Graphics over the
		/// display rectangle.
		/// </summary>
		public void calculate(PaintEventArgs e, Palette palette, Display display)
		{
			int dispX = display.getX();
			int dispY = display.getY();
			int dispWidth = display.getWidth();
			int dispHeight = display.getHeight();
			double xf, yf;
			int Xi = 0; // индексы в массиве входных данных
			int Yi = 0;

			double Xnext, Xpred, dX; // для интерполяции
			double Ynext, Ypred, dY;
			double f8, f6, f7, f5;
			int tmpy;
			double yy1, yy2, res;
			double Xnext2, Xpred2, Ynext2, Ypred2;

			Xpred = Xnext = 0;
			Ypred = Ynext = 0;

			image = new Color[dispWidth, dispHeight];

			for (int y = dispY; y < dispY + dispHeight; y++)
			{

				for (int x = dispX; x < dispX + dispWidth; x++)
				{
					// перекладываем координаты из экранных в физические (окно)
					xf = (x - dispX) * (this.x2 - this.x1) / dispWidth + this.x1;
					yf = (y - dispY) * (this.y2 - this.y1) / dispHeight + this.y1;

					Xi = 0;
					Yi = 0;

					dX = (this.x2 - this.x1) / (this.stepsX - 1);
					Xpred = Xnext = 0;
					Xi = Yi = 0;

					tmpy = 0;


					// With no matching cell, the search ends at the last cell, and Xi stays 0.
					while (tmpy < this.stepsX - 1) // до правой границы входного массива
					{
						Xpred = this.x1 + tmpy * dX;
						Xnext = this.x1 + (tmpy + 1) * dX;
						if ((Xpred - xf) * (Xnext - xf) <= 0) // если x попал в интервал
						{
							Xi = tmpy; // записываем индекс X' в параметры

							break;
						}

						tmpy++;
					}

					dY = (this.y2 - this.y1) / (this.stepsY - 1);
					Ypred = Ynext = 0;

					tmpy = 0;


					while (tmpy < this.stepsY - 1)
					{
						Ypred = this.y1 + tmpy * dY;
						Ynext = this.y1 + (tmpy + 1) * dY;
						if ((Ypred - yf) * (Ynext - yf) <= 0) // если y попал в интервал
						{
							Yi = tmpy; // записываем индекс Y' в параметры

							break;
						}
						tmpy++;
					}

					Xpred2 = dX * Xi + this.x1; // левый предел
					Xnext2 = dX * (Xi + 1) + this.x1; // правый предел
					Ypred2 = dY * Yi + this.y1; // левый
					Ynext2 = dY * (Yi + 1) + this.y1; // правый

					// значения в точках входного массива
					f8 = this.values[Xi, Yi];
					f6 = this.values[Xi, Yi + 1];
					f7 = this.values[Xi + 1, Yi];
					f5 = this.values[Xi + 1, Yi + 1];

					yy1 = f8 + (f6 - f8) / (Ynext2 - Ypred2) * (yf - Ypred2);
					yy2 = f7 + (f5 - f7) / (Ynext2 - Ypred2) * (yf - Ypred2);
					res = yy1 + (yy2 - yy1) / (Xnext2 - Xpred2) * (xf - Xpred2);

					image[x - dispX, y - dispY] = palette.getColor(res);

					// Here the header minimum marks a missing node, checked by exact equality, in
					// place of the -900 test.
					if ((values[Xi, Yi] == this.getMinValues() || values[Xi, Yi + 1] == this.getMinValues() ||
					   values[Xi + 1, Yi] == this.getMinValues() || values[Xi + 1, Yi + 1] == this.getMinValues()))
					{
						image[x - dispX, y - dispY] = fon;
					}
					calculated = true;
				}
			}

			// заносим все это дело (выходной массив) в выходное изображение
			outputImage = new Bitmap(dispWidth, dispHeight);
			for (int j = 0; j < dispHeight; j++)
			{
				for (int i = 0; i < dispWidth; i++)
					outputImage.SetPixel(i, dispHeight - j - 1, image[i, j]);
			}

			// и отриованиваем загранированность
			e.Graphics.DrawImage(outputImage, dispX, dispY, dispWidth, dispHeight);
		}

		public void drawImage()
		{
			string fil2 = @"C:\Documents and Settings\user1\Рабочий стол\Работа\image.bmp";
			Bitmap bmp1 = new Bitmap(fil2, true);

			for (int i = 0; i <= 10; i++)
				bmp1.SetPixel(i, 0, Color.FromArgb(200, 0, 0));

		}
	}
}
