// Stellvertreter für das eigenständige Theater-Hostprogramm, in dessen MDI-Fenster das
// Programm läuft: nur ein MDI-Container mit den Theaterdaten, die das Programm benutzt.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TheaterPrj
{
    // Theaterdaten, die die Programmfenster gemeinsam benutzen
    public class THEATER_GLOBALS
    {
        // der eine Einstellungsdialog der Programmfenster (null = keiner offen)
        public PPM.PPMOBILE_DIALOG PPMobile_Dialog;
        // Zähler zum Ein- und Ausblenden des Mauszeigers
        public int Cursor_Zustand;
    }

    public class ALMEZO_THEATER : Form
    {
        public THEATER_GLOBALS TheaterGlobals = new THEATER_GLOBALS();

        public ALMEZO_THEATER()
        {
            IsMdiContainer = true;
            Text = "Theater";
            Size = new Size(1024, 768);
            WindowState = FormWindowState.Maximized;
        }

        // Programmfenster, die vor dem Theater gezeigt wurden, jetzt zeigen: unter Mono bleibt ein
        // MDI-Fenster, dessen Handle schon vor dem Setzen von MdiParent bestand, sonst ohne Load
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            foreach (Form Kind in MdiChildren)
                if (!Kind.Visible)
                    Kind.Show();
        }
    }
}
