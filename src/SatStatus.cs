using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Torrimex.Toolkit.LanguageTranslation;


namespace Torrimex.Navsuite.Applications.Position
{
	public class SatStatus : System.Windows.Forms.UserControl
	{
	    /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private int _width, _height, _textHeight, _headerTextHeight;
		private double _scale; //_scale = Frame.Height / Nominal Height (439)

		private SolidBrush _displayBrush;
		private Pen _pen;
		private Font _headerFont, _font;
		private Color _headerColor, _rowColor;

		private int _left, _top, _vertDist, _vertBarSpacing;
		/// <summary>
		/// The trailing space separates the label from the HDOP value appended in OnPaint.
		/// </summary>
		private readonly string HDOP_HEADER = LT.Get("HDOP:") + ' '; //accound for added space after our label

		//Table data
		private string[] _colLabel;	//5 col labels
		private int[] _colWidth;		//5 col widths
		private int[] _satNo;		//12 rows - Satellite Numbers
		private string[] _satStatus;	//12 rows - Satellite Statuses
		private int[] _satSignal;		//12 rows - Satellite Signal Strengths
		private int[] _satAz;		//12 rows - Satellite Azimuths
		private int[] _satEl;		//12 rows - Satellite Elevations

		private bool _callResize;
		private string _HDOP;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SatStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SatStatus";
			this.Resize += new System.EventHandler(this.SatStatus_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		public SatStatus()
		{
			// Double buffering with all painting in WM_PAINT avoids flicker when the table is
			// redrawn on every update.
			this.SetStyle(ControlStyles.UserPaint  | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
			this.UpdateStyles();

			//Default Values
			_headerColor = _rowColor = Color.Black;
			this.ForeColor = Color.Black;
			this.BackColor = Color.LightGoldenrodYellow;
			_headerFont = new Font(this.Font.FontFamily, 12, FontStyle.Bold, GraphicsUnit.Pixel);

			//Table Data
			_colLabel = new string[5];
			_colWidth = new int[5];
			_satNo = new int[12];
			_satStatus = new string[12];
			_satSignal = new int[12];
			_satAz = new int[12];
			_satEl = new int[12];
			for(int i=0;i<12;i++)
			{
				// -2 is the empty-slot marker that OnPaint tests for. Every slot starts empty.
				_satNo[i] = -2;
			}

		    _callResize = false;
			InitializeComponent();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Sets the flag before invalidating so the repaint recomputes the layout at the new
			// size.
			_callResize = true;
			Invalidate();
		}

		#region Overrides and Callbacks
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Layout runs lazily on the next paint, so label, colour and font changes made before
			// the control has a usable size are measured only once, at paint time.
			if(_callResize)
			{
				_callResize = false;
				SatStatus_Resize(null,null);
			}

			// Draw the contents of the table.
			StringFormat strFmt = new StringFormat();
			// Far alignment right-justifies each string at the X passed in, so numbers line up
			// against the right edge of their column.
			strFmt.Alignment = StringAlignment.Far;  //default format string centers text around X targ.
			SolidBrush headerBrush = new SolidBrush(_headerColor);
			SolidBrush rowBrush = new SolidBrush(_rowColor);
			Pen rowPen = new Pen(_rowColor);
			
			int xpos = _left;
			//Table Col Labels
			pe.Graphics.DrawString(_colLabel[0], _headerFont, headerBrush, xpos + _colWidth[0], _top, strFmt);
			xpos += _colWidth[0];
			pe.Graphics.DrawString(_colLabel[1], _headerFont, headerBrush, xpos, _top); //Vert Bar is left aligned
			// Only half of column 2's width is added before column 3, so the azimuth header and
			// values sit partly within column 2's space.
			xpos += _colWidth[1]; xpos += _colWidth[2]/2;
			pe.Graphics.DrawString(_colLabel[3], _headerFont, headerBrush, xpos + _colWidth[3], _top, strFmt);
			xpos += _colWidth[3];
			pe.Graphics.DrawString(_colLabel[4], _headerFont, headerBrush, xpos + _colWidth[4], _top, strFmt);

			//Table Rows (Nominal Height = 16)
			int ypos = _top + _headerTextHeight; //Add Padding
			for(int i=0;i<12;i++)
			{
				// -2 marks an empty slot. Empty slots are skipped without advancing ypos, so
				// filled rows always pack upward with no gaps.
				if(_satNo[i] != -2)
				{
					xpos = _left;
					pe.Graphics.DrawString(_satNo[i].ToString(), _font, rowBrush, xpos + _colWidth[0], ypos, strFmt);
					xpos += _colWidth[0]+_colWidth[1]; //XPos of Vert Bar (left hand side)
					// The signal bar starts 1/30 of its column in and is 9/10 of the column wide.
					// A signal of 50 in a 100-pixel column fills 50*90/100 = 45 pixels. Values
					// above 100 draw past the outline.
					pe.Graphics.DrawRectangle(rowPen, _left+_colWidth[0]+_colWidth[1]/30, ypos + _vertBarSpacing/2,
						9*_colWidth[1]/10, _textHeight - _vertBarSpacing);
					pe.Graphics.FillRectangle(rowBrush, _left+_colWidth[0]+_colWidth[1]/30, ypos + _vertBarSpacing/2,
						_satSignal[i]*(9*_colWidth[1]/10)/100, _textHeight - _vertBarSpacing);

					xpos += _colWidth[2]/2 + _colWidth[3];
					pe.Graphics.DrawString(_satAz[i].ToString(), _font, rowBrush, xpos, ypos, strFmt);
					xpos += _colWidth[4];
					pe.Graphics.DrawString(_satEl[i].ToString(), _font, rowBrush, xpos, ypos, strFmt);
					ypos += _textHeight; //New Row
				}
			}
			ypos += _textHeight/2	;

			if (_HDOP != null)
			{
				// A null HDOP draws the label alone.
				pe.Graphics.DrawString(HDOP_HEADER + _HDOP, _font, rowBrush, _left, ypos);
			}
			else
				pe.Graphics.DrawString(HDOP_HEADER , _font, rowBrush, _left, ypos);
			strFmt.Dispose(); headerBrush.Dispose(); rowBrush.Dispose(); rowPen.Dispose();
		}
		#endregion

		#region Callbacks

		/// <summary>
		/// Occurs when the parent Resizes.  The layout is SET in this Callback, to generate values for use in OnPaint
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SatStatus_Resize(object sender, EventArgs e)
		{
			_width = this.Width;
			_height = this.Height;
			// Everything scales from height alone. At 439 pixels high, _scale is 1, so _left is 5
			// and _top is 10. At 878 pixels, these become 10 and 20.
			_scale = (double)this.Height / 439;
			//439 is the nominal height of the of the control.  Using this scaling we can scale up/down all properties

			_left = (int)(_scale * 5);
			_top = (int)(_scale * 10);
			_vertDist = (int)(_scale * 10);
			_vertBarSpacing = (int)(_scale * 8);

			// The starting font height is one sixteenth of the control height. For example, 439/16
			// gives 27 pixels, before the width-fitting loop shrinks it. It starts at 2 pixels at
			// least, so that the loop's first step leaves a font of 1 pixel.
			int fontHeight = Math.Max(_height/16, 2); //Divide Into 16 Rows to Start

			_pen = new Pen(this.ForeColor);
			_headerFont = new Font(_headerFont.FontFamily, fontHeight, _headerFont.Style, GraphicsUnit.Pixel);
			_font = new Font(this.Font.FontFamily, fontHeight, FontStyle.Regular, GraphicsUnit.Pixel);
			_displayBrush = new SolidBrush(this.ForeColor);
                    
			// Get the text size for each column
			Graphics g = this.CreateGraphics();
			// Steps the header font down one pixel per pass until the five measured columns plus
			// the left margin fit the control width, or the font is down to 1 pixel. The font is
			// reduced after measuring, so the final font is one pixel smaller than the size last
			// measured.
			do
			{
				_colWidth[0] = g.MeasureString(_colLabel[0], _headerFont).ToSize().Width;
				_colWidth[1] = g.MeasureString(_colLabel[1], _headerFont).ToSize().Width*2; //Twice the Width of Title
				_colWidth[2] = 5*g.MeasureString(_colLabel[2], _headerFont).ToSize().Width/4; //25% larger than title
				_colWidth[3] = g.MeasureString(_colLabel[3], _headerFont).ToSize().Width;
				_colWidth[4] = g.MeasureString(_colLabel[4], _headerFont).ToSize().Width;
								
				fontHeight--;
				_headerFont = new Font(_headerFont.FontFamily, fontHeight, _headerFont.Style, GraphicsUnit.Pixel);

			}while(fontHeight > 1 && _left+_colWidth[0]+_colWidth[1]+_colWidth[2]+_colWidth[3]+_colWidth[4] > _width);

			// Rows use the same final pixel height as the header, so row pitch and header pitch
			// scale together.
			_font = new Font(Font.FontFamily, fontHeight, Font.Style, GraphicsUnit.Pixel); //Reset Font for Rows

			_headerTextHeight = (int)_headerFont.GetHeight();
			_textHeight = (int)_font.GetHeight();
			g.Dispose();	//Dispose of the object.

			this.Invalidate(); 
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets or Sets the Font for the Headers.
		/// </summary>
		[Description("")]
		public Font FontHeader
		{
			get
			{
				return _headerFont;
			}
			set
			{
				_headerFont = value;
				// Setting this only flags a relayout. The flag is handled on the next paint, but
				// this setter does not invalidate.
				_callResize = true;
			}
		}
		#endregion

		/// <summary>
		/// Sets Head, Row, and Foreground Colors.  Head color controls Col Headers, Row color controls everything else
		/// </summary>
		/// <param name="header"></param>
		/// <param name="rows"></param>
		/// <param name="fore"></param>
		public void SetColors(Color header, Color rows, Color fore)
		{
			_headerColor = header;
			_rowColor = rows;
			// Takes effect on the next paint, which this method does not request.
			_callResize = true;

			_displayBrush	= new SolidBrush(fore);
			_pen			= new Pen(this.ForeColor);
		}

		/// <summary>
		/// Sets 5 Column Header Labels
		/// </summary>
		/// <param name="col1"></param>
		/// <param name="col2"></param>
		/// <param name="col3"></param>
		/// <param name="col4"></param>
		/// <param name="col5"></param>
		public void SetColLabels(string col1, string col2, string col3, string col4, string col5)
		{
			_colLabel[0] = col1;
			_colLabel[1] = col2;
			_colLabel[2] = col3;
			_colLabel[3] = col4;
			_colLabel[4] = col5;
			_callResize = true;
		}

		/// <summary>
		/// Updates Sat Info for a particular SV entry in the Table.  
		/// </summary>
		/// <param name="satIndex">Index of the Satellite in the array (starts with 0)</param>
		/// <param name="satNo">Sat Number</param>
		/// <param name="signal">Sat SNR</param>
		/// <param name="status">Sat Status, old parameter.</param>
		/// <param name="az">Az Value</param>
		/// <param name="el">El Value</param>
		public void UpdateSatInfo(int satIndex, int satNo, int signal, string status, int az, int el)
		{
            // Indices outside 0..11 are ignored silently because the table holds exactly 12 rows.
            if (satIndex < 0 || satIndex >= 12)
                return;

			_satNo[satIndex] = satNo;
			_satSignal[satIndex] = signal;
			_satStatus[satIndex] = status;
			_satAz[satIndex] = az;
			_satEl[satIndex] = el;
		}

		public void UpdateHDOP(string prCurrentHDOP)
		{
			_HDOP = prCurrentHDOP;
		}

		/// <summary>
		/// Call this to Clear all entries in the table.
		/// </summary>
		public void ClearTable()
		{
			for(int i=0;i<12;i++)
			{
				// Only the satellite number is reset. The other arrays keep stale values, but
				// OnPaint never reads them for an empty slot.
				_satNo[i] = -2;
			}
		}
	}
}
