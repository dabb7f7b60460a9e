/*
 * Tests that render SatStatus to bitmaps with DrawToBitmap and check its drawing by reading
 * pixels. Each test builds controls through Make, changes them with the same calls a host uses,
 * and compares renders with three helpers. Box gives the bounding box of one colour, optionally
 * only where an earlier render lacked it. Count counts pixels of one colour, and Same checks two
 * renders pixel by pixel.
 */
using System;
using System.Drawing;
using Xunit;


namespace Torrimex.Navsuite.Applications.Position.Tests
{
	/// <summary>
	/// Renders SatStatus as a host would use it and reads the pixels. Headers draw in red and
	/// rows in blue, so that the two can be told apart.
	/// </summary>
	public class SatStatusTests
	{
		/// <summary>
		/// Pixels are matched by ToArgb, so these two must differ from each other and from the
		/// green third colour that Make passes.
		/// </summary>
		private static readonly Color Header = Color.Red, Row = Color.Blue;

		/// <summary>
		/// Every control gets the same labels and colours, so renders of two controls of one size
		/// can be compared pixel for pixel.
		/// </summary>
		private static SatStatus Make(int width, int height)
		{
			SatStatus satStatus = new SatStatus();
			satStatus.Size = new Size(width, height);
			satStatus.SetColLabels("SV", "Signal", "Status", "Az", "El");
			satStatus.SetColors(Header, Row, Color.Green);
			return satStatus;
		}

		private static Bitmap Render(SatStatus satStatus)
		{
			Bitmap bitmap = new Bitmap(satStatus.Width, satStatus.Height);
			satStatus.DrawToBitmap(bitmap, new Rectangle(0, 0, satStatus.Width, satStatus.Height));
			return bitmap;
		}

		/// <summary>
		/// Bounding box of the pixels of colour c in a that are not so in b (all of them where b is null).
		/// </summary>
		private static Rectangle Box(Bitmap a, Bitmap b, Color c)
		{
			// Right stays -1 when nothing matches, which the return turns into Rectangle.Empty.
			int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
			for(int y=0;y<a.Height;y++)
			{
				for(int x=0;x<a.Width;x++)
				{
					if(a.GetPixel(x,y).ToArgb() == c.ToArgb() && (b == null || b.GetPixel(x,y).ToArgb() != c.ToArgb()))
					{
						left = Math.Min(left, x); top = Math.Min(top, y);
						right = Math.Max(right, x); bottom = Math.Max(bottom, y);
					}
				}
			}
			// FromLTRB takes exclusive right and bottom edges, hence the +1: a single matching
			// pixel at (4,7) gives a 1x1 box at (4,7).
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right+1, bottom+1);
		}

		private static int Count(Bitmap a, Color c)
		{
			int count = 0;
			for(int y=0;y<a.Height;y++)
				for(int x=0;x<a.Width;x++)
					if(a.GetPixel(x,y).ToArgb() == c.ToArgb())
						count++;
			return count;
		}

		/// <summary>
		/// Sizes come from a, so b must be at least as large; the tests only compare controls of
		/// equal size.
		/// </summary>
		private static bool Same(Bitmap a, Bitmap b)
		{
			for(int y=0;y<a.Height;y++)
				for(int x=0;x<a.Width;x++)
					if(a.GetPixel(x,y) != b.GetPixel(x,y))
						return false;
			return true;
		}

		[Fact]
		public void RowsDrawTheirSignalAndPackUpward()
		{
			SatStatus satStatus = Make(300, 439);
			Bitmap fresh = Render(satStatus);
			// At signal 0 the row still draws blue, and this render becomes the baseline, so later
			// boxes measure only the added fill.
			satStatus.UpdateSatInfo(0, 3, 0, "", 120, 35);
			Bitmap empty = Render(satStatus);
			Assert.False(Box(empty, fresh, Row).IsEmpty);

			satStatus.UpdateSatInfo(0, 3, 50, "", 120, 35);
			Rectangle half = Box(Render(satStatus), empty, Row);
			satStatus.UpdateSatInfo(0, 3, 100, "", 120, 35);
			Rectangle full = Box(Render(satStatus), empty, Row);
			// The fill grows in proportion to the signal: if full is 101 wide, half must be 49 to
			// 51 wide.
			Assert.InRange(2*half.Width, full.Width-3, full.Width+1);
			// At 100 the fill reaches the outline's right edge
			Assert.Equal(Row.ToArgb(), empty.GetPixel(full.Right, full.Top + full.Height/2).ToArgb());

			// Slots 0 and 5 render the same as slots 0 and 1, so empty slots take no room.
			SatStatus gap = Make(300, 439), adjacent = Make(300, 439);
			gap.UpdateSatInfo(0, 3, 50, "", 120, 35);
			gap.UpdateSatInfo(5, 7, 80, "", 45, 72);
			adjacent.UpdateSatInfo(0, 3, 50, "", 120, 35);
			adjacent.UpdateSatInfo(1, 7, 80, "", 45, 72);
			Assert.True(Same(Render(gap), Render(adjacent)));

			SatStatus outside = Make(300, 439);
			// Indices -1 and 12 fall outside the slots and change nothing.
			outside.UpdateSatInfo(-1, 3, 50, "", 120, 35);
			outside.UpdateSatInfo(12, 7, 80, "", 45, 72);
			Assert.True(Same(Render(outside), fresh));
		}

		[Fact]
		public void ClearTableEmptiesTheRows()
		{
			SatStatus satStatus = Make(300, 439);
			satStatus.UpdateSatInfo(0, 3, 50, "", 120, 35);
			satStatus.UpdateSatInfo(7, 7, 80, "", 45, 72);
			satStatus.ClearTable();
			Assert.True(Same(Render(satStatus), Render(Make(300, 439))));
		}

		[Fact]
		public void HdopDrawsUnderTheRows()
		{
			SatStatus satStatus = Make(300, 439);
			// With no HDOP value set, blue pixels already appear; the next line checks for them.
			Bitmap label = Render(satStatus);
			Assert.False(Box(label, null, Row).IsEmpty);
			satStatus.UpdateHDOP("1.2");
			Rectangle alone = Box(Render(satStatus), label, Row);
			Assert.False(alone.IsEmpty);
			// Null brings back exactly the render from before any value was set.
			satStatus.UpdateHDOP(null);
			Assert.True(Same(Render(satStatus), label));	//The label alone

			satStatus.UpdateSatInfo(0, 3, 50, "", 120, 35);
			Bitmap row = Render(satStatus);
			satStatus.UpdateHDOP("1.2");
			// With a row present, the HDOP value starts no higher than the bottom of where it
			// stood alone.
			Assert.True(Box(Render(satStatus), row, Row).Top >= alone.Bottom);
		}

		[Fact]
		public void HeadersDrawAlongTheTopInTheHeaderColor()
		{
			SatStatus satStatus = Make(300, 439);
			satStatus.UpdateSatInfo(0, 3, 50, "", 120, 35);
			satStatus.UpdateHDOP("1.2");
			Bitmap bitmap = Render(satStatus);
			Rectangle header = Box(bitmap, null, Header);
			Rectangle rows = Box(bitmap, null, Row);
			Assert.True(header.Width > rows.Width/2);
			Assert.True(header.Bottom <= rows.Top);
			// Neither headers, rows nor HDOP use the third colour.
			Assert.Equal(0, Count(bitmap, Color.Green));
		}

		[Fact]
		public void FontHeaderStyleTakesEffectAtTheNextPaint()
		{
			SatStatus satStatus = Make(300, 439);
			Bitmap bold = Render(satStatus);	//The default header font is bold
			satStatus.FontHeader = new Font(satStatus.Font.FontFamily, 12, FontStyle.Regular);
			Assert.True(Count(Render(satStatus), Header) < Count(bold, Header));

			// The size is laid out again from the control's height
			satStatus.FontHeader = new Font(satStatus.Font.FontFamily, 40, FontStyle.Bold);
			// Matching the first render shows that only the style of the new font is kept.
			Assert.True(Same(Render(satStatus), bold));
		}

		[Fact]
		public void LayoutFollowsTheControlSize()
		{
			// The tall control is the reference that the resized one must match exactly.
			SatStatus satStatus = Make(800, 439), tall = Make(800, 878);
			satStatus.UpdateSatInfo(0, 3, 50, "", 120, 35);
			tall.UpdateSatInfo(0, 3, 50, "", 120, 35);
			Rectangle small = Box(Render(satStatus), null, Row);

			satStatus.Size = new Size(800, 878);
			Bitmap resized = Render(satStatus);
			Assert.True(Same(resized, Render(tall)));
			Assert.True(Box(resized, null, Row).Height > small.Height);

			// Under 16 pixels high, or too narrow for the labels, the fonts stop at one pixel
			Render(Make(300, 10));
			Render(Make(5, 439));
		}
	}
}
