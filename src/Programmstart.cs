/*
 * Creates the theater window and the perpetuum mobile form, makes the form an MDI child of the
 * theater, shows it and runs the message loop on the theater.
 */
using System;
using System.Windows.Forms;
using TheaterPrj;

namespace PPM
{
    // Programmstart: das Programmfenster als MDI-Fenster im Theater
    public static class Programmstart
    {
        [STAThread]
        public static void Main()
        {
            ALMEZO_THEATER Theater = new ALMEZO_THEATER();
            PERPETUUM_MOBILE Perpetuum_Mobile = new PERPETUUM_MOBILE();
            Perpetuum_Mobile.MdiParent = Theater;
            Perpetuum_Mobile.Show();
            Application.Run(Theater);
        }
    }
}
