/*
 * Holds the state shared by the parts of the base project: two small 3D point structs, a back
 * reference to the project, language settings, menu, status bar and drawing handles, animation
 * control flags and a shared random generator. All members are public fields that callers read and
 * write directly. The pause flags are volatile so that a value written on one thread is seen by
 * reads on another.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

[assembly: CLSCompliant(true)]

namespace zenraTra
{
    // Gemeinsame Daten des Basisprojekts
    [CLSCompliant(true)]
    public class BASIS_GLOBALS
    {
        // 3D-Punkt (ganzzahlig)
        public struct Point3D
        {
            public int X, Y, Z;

            public Point3D(int x, int y, int z)
            {
                X = x; Y = y; Z = z;
            }
        }

        // 3D-Punkt (Gleitkomma)
        public struct PointF3D
        {
            public float X, Y, Z;

            public PointF3D(float x, float y, float z)
            {
                X = x; Y = y; Z = z;
            }

            /// <summary>
            /// Subtracts component by component, for example (1.5, 2, 3) - (1, 1, 1) gives (0.5, 1,
            /// 2).
            /// </summary>
            public static PointF3D operator -(PointF3D a, PointF3D b)
            {
                return new PointF3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
            }

            /// <summary>
            /// Lets an integer point be subtracted from a float point directly; each int component
            /// converts implicitly to float before subtracting.
            /// </summary>
            public static PointF3D operator -(PointF3D a, Point3D b)
            {
                return new PointF3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
            }
        }

        // Rückverweis auf das Projekt
        public BASISPROJEKT BPrj;

        // Testversion: immer gesetzt
        public bool TESTVERSION { get { return true; } }

        // Sprachen (1 deutsch, 2 englisch, 3 spanisch, 4 portugiesisch, 5 italienisch, 6 französisch; Hilfe 7 sonstige)
        public int User_Language = 2;
        /// <summary>
        /// Kept separate from User_Language so the help can use its own language; both start at 2
        /// (English).
        /// </summary>
        public int Help_Language = 2;
        // laufende Nummer des Programmfensters
        public int ProgrammNr = 1;

        // Menüs
        public MenuStrip BasisHauptMenue;
        public ContextMenuStrip BasisKontextMenue;
        public bool BasisHauptMenueAnzeige = true;
        public ToolStripMenuItem[] HauptMenueItems;
        public ToolStripMenuItem[] ProgrammMenueItems;
        public ToolStripMenuItem[] KontextMenueItems;
        public ToolStripMenuItem[] HilfeMenueItems;

        // Statuszeile, Zeichenfläche und Grafik
        public StatusStrip StBar;
        public Panel FormPanel;
        public Graphics GDIPlus;
        public Graphics BitmapGrafik;
        public Bitmap BasisBitmap;
        /// <summary>
        /// Size.Empty means no client size has been recorded yet.
        /// </summary>
        public Size GDIPlusClientSize = Size.Empty;

        // Ablaufsteuerung
        public bool Multimedia_Anzeige;
        /// <summary>
        /// CLSCompliant(false) is required because the compiler does not accept a volatile field as
        /// CLS-compliant inside a CLS-compliant assembly.
        /// </summary>
        [CLSCompliant(false)] public volatile bool Pause;
        [CLSCompliant(false)] public volatile bool Pause_Aussetzen;
        public int AufrufFilterAnz;

        // Position nach den Basisdaten in der Initialisierungsdatei
        public long FileStreamPos;

        // Zufallsgenerator
        public Random rand = new Random();
    }
}
