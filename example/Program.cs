using System;
using System.Drawing;
using System.Windows.Forms;
using Torrimex.Navsuite.Applications.Position;


namespace SatStatusExample
{
	/// <summary>
	/// Shows a SatStatus table in a window, as a host program would fill it.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "SatStatus";
			form.ClientSize = new Size(300, 439);

			SatStatus satStatus = new SatStatus();
			satStatus.Dock = DockStyle.Fill;
			satStatus.SetColLabels("Sat", "Signal", "Status", "Azimuth", "Elevation");
			//Slots 2, 4 and 6 to 11 stay empty
			satStatus.UpdateSatInfo(0, 3, 45, "", 120, 35);
			satStatus.UpdateSatInfo(1, 7, 80, "", 45, 72);
			satStatus.UpdateSatInfo(3, 12, 20, "", 300, 10);
			satStatus.UpdateSatInfo(5, 24, 65, "", 210, 50);
			satStatus.UpdateHDOP("1.2");
			form.Controls.Add(satStatus);

			Application.Run(form);
		}
	}
}
