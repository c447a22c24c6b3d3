/*
 * Holds the shared settings, drawing resources, constants and lookup tables of one perpetuum
 * mobile window, created once per window with the window and the base globals it reads. The
 * properties Showablauf, Raumrotation, Positionsmodus and Raumgrafik do more than store a value:
 * they keep the checkmarks of the program and context menus in step and, when the theater's shared
 * dialog belongs to this window, make it reload its pages. Showablauf and Raumrotation set each
 * other, so the show runs whenever space rotation is on and never while Mit_Blocker is set. The
 * menu item arrays and Perpetuum_Mobile must exist before these setters run with menus present.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using TheaterPrj;
using zenraTra;
using System.Media;
using Point3D = zenraTra.BASIS_GLOBALS.Point3D;
using PointF3D = zenraTra.BASIS_GLOBALS.PointF3D;

namespace PPM
{
    [System.CLSCompliant(true)]
    public class PPMOBILE_GLOBALS : PPM_TEXTE
    {
        /// <summary>
        /// Base globals whose main and context menus decide whether menu checkmarks are updated,
        /// and whose rand and GDIPlusClientSize the Raumrotation setter reads.
        /// </summary>
        private readonly BASIS_GLOBALS BGlobals;

        /// <summary>
        /// Must be non-null before any property setter runs, because Showablauf and Raumrotation
        /// read its MdiParent and Raumrotation calls its PPMProcs.Groessen.
        /// </summary>
        public PERPETUUM_MOBILE Perpetuum_Mobile; // Verweis von PPM_Globals auf Perpetuum_Mobile Klasse

        public string PPM_Daten_FileNamePath;
        /// <summary>
        /// The initial capacity comes from PPMMAXDATEIL, which gives 256 characters.
        /// </summary>
        public StringBuilder PPM_Dateiname = new StringBuilder(PPMMAXDATEIL);

        public int PPMDialogSeite;
        public bool PPMDialog_Init;

        /// <summary>
        /// Entry 0 is checked to match Showablauf and entry 1 to match Raumrotation;
        /// KontextMenueItems uses the same indices.
        /// </summary>
        public ToolStripMenuItem[] ProgrammMenueItems;
        public ToolStripMenuItem[] KontextMenueItems;

        /// <summary>
        /// Indexed directly by the Raumgrafik value, so value 0 checks the first item and the
        /// constructor's value 2 checks the third.
        /// </summary>
        public ToolStripMenuItem[] RaumgrafikMenueItems;
        public ToolStripMenuItem[] RaumgrafikKontextMenueItems;

        /// <summary>
        /// Indexed by Positionsmodus minus one, so position mode 1 checks the first item.
        /// </summary>
        public ToolStripMenuItem[] ZuschauerpositionMenueItems;
        public ToolStripMenuItem[] ZuschauerpositionKontextMenueItems;

        public int Gr_Init;
        /// <summary> Hintergrundmuster für Zwischenzeitspeicher der Grafikdarstellung </summary>
        public HatchBrush HatchBrush;
        /// <summary> Pinsel für Zwischenzeitspeicher der Grafikdarstellung </summary>
        public SolidBrush SolidWhiteBrush;
        /// <summary> Pinsel für Zwischenzeitspeicher der Grafikdarstellung </summary>
        public SolidBrush SolidBlackBrush;
        public Color Hintergrundfarbe;
        /// <summary> Zeichenstift für Zwischenzeitspeicher der Grafikdarstellung </summary>
        public Pen WhitePen;
        /// <summary> Zeichenstift für Zwischenzeitspeicher der Grafikdarstellung </summary>
        public Pen BlackPen;

        public Point3D BaoPos;
        public Point3D StartBaoPos;
        public Point3D BaoWeise;
        public int Bao_Reihe_Nr;
        public Point Blocker_Pos;
        public int CursorPos_Diff;
        public DIRECTSOUND DSound;
        public DIRECTDRAW DDraw;

        public const int PPMMAXDATEIL = 256;
        public const int PPMSEKUNDEN_TIMER = 2;
        public const int RAUMFAKTORMAX = 25;
        public const int PPMKUGELV_UD_MAX = 12;
        public const int PPMSKFAKTOR_UD_MAX = 99;
        public const int BBWKOMPONENTE_UD_MAX = 16;
        public const int KGFAKTOR_UD_MAX = 25;
        public const int PPMROTATION_UD_MAX = 100;
        public const float GRAFIKFAKTOR = 0.6f;
        public const float KUGELMIN_LINIE = 1.7f;
        public const float KGMIN_LINIE_BLOCKER = 3f;
        public const int PPMKUGELOBJEKTZEIT = 4;
        public const int PROGRAMMINDEXMAX = 313;
        public const float SHOWRAUM_U_PRO_S = 0.125f;
        public const int PPMDRAW_OBJEKT_ANZ = 12;
        public const int PPMKUGELFORMMAX_ANZ = 8;
        public const int PPMBITMAPANZ = 840;
        public const int PPMKUGELFORM_D = 221;
        public const int PPMKUGEL_DMIN = 11;
        public const int PPMAUFRUFMIN = 20;
        public const int PPMOBILE_FREQUENZ = 5000;
        public const int PPMMITPEN = 1;
        public const int PPMKLANGTHEMEN = 14;
        public const int PPMKLANGDATEIEN = 9;
        public const int PPMPIXELARRAY = 8;
        public const int PPMTRACKMINX = 150;
        public const int PPMTRACKMINY = 200;
        public const int PPMJOYTHRESHOLD = 32;
        public const int PPMGRZM = 360;
        public const int PPMGRZMA = 362;
        public const int PPMGRZM2 = 180;
        public const int PPMGRZM2A = 182;
        public const int PPMGRZM2I = 178;
        public const int PPMGRZM4 = 90;
        public const int PPMGRZM4A = 92;
        public const int PPMGRZM4I = 88;
        /// <summary>
        /// Equal to the PPMSINTAB indices that hold sin 90°, 180° and 270° (32000, 0 and -32000),
        /// because the table is shifted by one place.
        /// </summary>
        public const int PPMGRZM90 = 91;
        public const int PPMGRZM180 = 181;
        public const int PPMGRZM270 = 271;
        public const float PPMBOGENWERTFAKTOR = 57.29747f;
        public const int PPMCESHIFT = 11;
        /// <summary>
        /// Same scale as PPMSINTAB: a length times a table value divided by this number gives the
        /// length scaled by the sine, e.g. 100 * PPMSINTAB[31] / 32000 = 100 * 16000 / 32000 = 50
        /// for sin 30°.
        /// </summary>
        public const int PPMTABWERT = 32000;

        /// <summary> Für Zwischenzeitspeicher der Grafikdarstellung </summary>
        public int cxBorder;
        public Rectangle CursorRect;
        public Rectangle ScrClRect;

        public int SpfGrmin;
        public int FormGrmin;

        public static int[] PPMBACKBUFFERANZ = { 96, 32, 16, 32, 32, 16, 64, 3, 1 };

        public Rectangle KugelRect;
        public int Kugel_d_min;
        public Point Raumtiefe;
        public PointF3D Raummitte;
        public int Spielfeld_d;
        public Point BlGr;
        public int PPM_Init;
        public bool PPM_AKNeu;
        public int HatchStyle;
        public int Soll_Wartezeit;
        public int Soll_Wartezeit_Alt;
        public int Grafikausgabemodus;
        public int Grafikausgabemodus_Alt;
        public bool MT_Ablauf;
        public bool int_Arithmetik;
        public bool SynchronSignal;
        public bool int_Arithmetik_Alt;
        public bool SynchronSignal_Alt;
        public bool Bbw_zufaellig_Alt;
        public bool Bbw_BSSensor_Alt;
        public bool Mit_Blocker;
        public int Kugel_v;
        public bool Kv_impulsiv;
        public int Kv_dynamisch;
        public bool Mit_Schwerkraft;
        private bool Showablauf_Privat;
        public bool Showablauf_Alt;
        public bool Mit_Blocker_Alt;
        public bool Mit_Schwerkraft_Alt;
        public bool Kv_impulsiv_Alt;
        private int Positionsmodus_Privat;
        public int Kugel_v_Alt;
        public int Kv_dynamisch_Alt;
        public int Positionsmodus_Alt;
        public int Showraum_zeichnen;
        public int PPMSchwerkraftfaktor;
        public int PPMSchwerkraftfaktor_Alt;
        public int Ballanordnung_Alt;
        public int Ballanordnung;
        public PointF3D Ballbewegung;
        public PointF3D Ballbewegung_Alt;
        public bool neue_Ballbewegung;
        public bool Bbw_zufaellig;
        public bool Bbw_BSSensor;
        public bool Bbw_BSSimulator;
        private int Raumgrafik_Privat;
        public int Raumgrafik_Alt;
        public int Objekt_Art;
        public int Objekt_Art_Alt;
        /// <summary> Bits von Objekt_Art: welche 3D-Objekte erscheinen (0 oder alle = alle Arten zufällig) </summary>
        [Flags]
        public enum Objektart_Flags { Objektkugel = 1, Objektfussball = 2, Objekthandball = 4 }
        public int Umgebungslichtwert;
        public int Umgebungslichtwert_Alt;
        public bool neuer_Umgebungslichtwert;
        public bool Lichtsensor_aktiv;
        public bool Lichtsensor_aktiv_Alt;
        public int Kugelmax;
        public int KgGrFaktor;
        public int KgGrvariabel;
        public int Kugelmax_Neu;
        public int KgGrFaktor_Neu;
        public int Raumfaktor_Neu;
        public int Kugelmax_Alt;
        public int KgGrFaktor_Alt;
        public int KgGrvariabel_Alt;
        public Point3D Raumfaktor;
        public Point3D Raumfaktor_Alt;
        public bool Formgroesse_aktiv;
        public bool Formgroesse_aktiv_Alt;
        public int Rotation;
        public int Rotation_Alt;
        public bool Neue_Rotation;
        public bool Rotat_Zufall;
        public bool Rotat_Zufall_Alt;
        public Point3D Drehachse;
        public Point3D Drehachse_Alt;
        public bool Neue_Drehachse;
        public bool Raumrotation_Alt;
        private bool Raumrotation_Privat;
        public int Raumumdrehungen;
        public int Raumumdrehungen_Alt;
        public bool Raumrotation_Impulsiv;
        public bool Raumrotation_Impulsiv_Alt;
        public Point3D Raumdrehachse;
        public Point3D Raumdrehachse_Alt;
        public bool Klang3D;
        public bool Klang3D_Alt;
        public int Klangthema;
        public int Klangthema_Alt;

        /// <summary>
        /// Instance values rather than constants; the constructor copies PPMKUGELANF_ANZ into
        /// Kugelmax and PPMKUGELMAX_ANZ into PPMKGGETROFFENMAX.
        /// </summary>
        public int PPMKUGELMAX_ANZ = 500;
        public int PPMKUGELANF_ANZ = 3;
        public int PPMKGGETROFFENMAX = 500;

        /// <summary>
        /// Turning the show on while Mit_Blocker is set beeps and re-enters the setter with false
        /// instead, so the show stays off. Turning it off while Raumrotation is on beeps and
        /// switches rotation off too, because rotation needs a running show.
        /// </summary>
        public bool Showablauf
        {
            get { return Showablauf_Privat; }
            set
            {
                if (value && Mit_Blocker)
                {
                    SystemSounds.Hand.Play();
                    // The recursive call with false stores false, sets Showraum_zeichnen and
                    // updates menus and dialog. It ends without looping because the false branch
                    // only touches Raumrotation, whose false branch never sets Showablauf.
                    Showablauf = false;
                    return;
                }
                if (!value && Raumrotation)
                {
                    SystemSounds.Hand.Play();
                    Raumrotation = false;
                }
                Showablauf_Privat = value;
                // Set on every change that gets this far, whether the show is turned on or off.
                Showraum_zeichnen = 1;
                // Menu items are only touched when both base menus exist. Before that the value is
                // just stored, which lets the constructor run before the menus are built.
                if (BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null)
                {
                    ProgrammMenueItems[0].Checked = value;
                    KontextMenueItems[0].Checked = value;
                }
                // The PPMobile dialog lives in the theater's globals and can be owned by another
                // window. It is only reinitialised when this window is the owner, so settings of a
                // different window are never overwritten.
                ALMEZO_THEATER theater = Perpetuum_Mobile.MdiParent as ALMEZO_THEATER;
                if (theater != null && theater.TheaterGlobals.PPMobile_Dialog != null &&
                    theater.TheaterGlobals.PPMobile_Dialog.Owner == Perpetuum_Mobile)
                {
                    theater.TheaterGlobals.PPMobile_Dialog.Basis_Init(true, true);
                }
            }
        }

        /// <summary>
        /// Values are 1-based. The setter first unchecks the item of the old value and then checks
        /// the new one, so when menus exist the old value must already be at least 1. Otherwise the
        /// index Positionsmodus_Privat - 1 falls below zero.
        /// </summary>
        public int Positionsmodus
        {
            get { return Positionsmodus_Privat; }
            set
            {
                if (BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null)
                {
                    ZuschauerpositionMenueItems[Positionsmodus_Privat - 1].Checked = false;
                    ZuschauerpositionKontextMenueItems[Positionsmodus_Privat - 1].Checked = false;
                }
                Positionsmodus_Privat = value;
                if (BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null)
                {
                    ZuschauerpositionMenueItems[Positionsmodus_Privat - 1].Checked = true;
                    ZuschauerpositionKontextMenueItems[Positionsmodus_Privat - 1].Checked = true;
                }
            }
        }

        /// <summary>
        /// Works like Positionsmodus, except that the value is used as a zero-based menu index
        /// directly. Any value stored while menus exist must be inside both Raumgrafik arrays.
        /// </summary>
        public int Raumgrafik
        {
            get { return Raumgrafik_Privat; }
            set
            {
                if (BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null)
                {
                    RaumgrafikMenueItems[Raumgrafik_Privat].Checked = false;
                    RaumgrafikKontextMenueItems[Raumgrafik_Privat].Checked = false;
                }
                Raumgrafik_Privat = value;
                if (BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null)
                {
                    RaumgrafikMenueItems[Raumgrafik_Privat].Checked = true;
                    RaumgrafikKontextMenueItems[Raumgrafik_Privat].Checked = true;
                }
            }
        }

        /// <summary>
        /// Switching on restarts the space rotation at angle 0 with a random direction, selects
        /// Grafikausgabemodus 2 and starts the show if needed. Switching off selects mode 0. Trace
        /// with Mit_Blocker set and rotation switched on: mode becomes 2, then Showablauf = true is
        /// refused and sets Showablauf false. That sees rotation on and sets Raumrotation false,
        /// which sets mode 0. The outer call then finishes with rotation off and mode 0.
        /// </summary>
        public bool Raumrotation
        {
            get { return Raumrotation_Privat; }
            set
            {
                Raumrotation_Privat = value;
                if (BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null)
                {
                    ProgrammMenueItems[1].Checked = value;
                    KontextMenueItems[1].Checked = value;
                }
                if (Raumrotation_Privat)
                {
                    // SrD is a struct field, so its members are assigned in place here; changing a
                    // copy held in a local would not reach SrD.
                    SrD.Drehwinkel = 0f;
                    // Next(2) returns 0 or 1, so each direction has an even chance.
                    if (BGlobals.rand.Next(2) == 0)
                    {
                        SrD.Drehrichtung = true;
                    }
                    else
                    {
                        SrD.Drehrichtung = false;
                    }
                    Grafikausgabemodus = 2;
                    if (!Showablauf)
                    {
                        // Guarded so the Showablauf setter, with its beep checks and dialog
                        // reload, only runs when the show is actually off.
                        Showablauf = true;
                    }
                }
                else
                {
                    Grafikausgabemodus = 0;
                }
                ALMEZO_THEATER theater = Perpetuum_Mobile.MdiParent as ALMEZO_THEATER;
                if (theater != null && theater.TheaterGlobals.PPMobile_Dialog != null &&
                    theater.TheaterGlobals.PPMobile_Dialog.Owner == Perpetuum_Mobile)
                {
                    // Two dialog pages are reloaded here, while the Showablauf setter reloads only
                    // its base page.
                    theater.TheaterGlobals.PPMobile_Dialog.Grafik2_Init(true, true);
                    theater.TheaterGlobals.PPMobile_Dialog.Programm_Init(true, false);
                }
                // Sizes are recalculated only once the drawing client area has a width. Before the
                // first layout the width is 0 and the call is skipped.
                if (BGlobals.GDIPlusClientSize.Width != 0)
                {
                    Perpetuum_Mobile.PPMProcs.Groessen();
                }
            }
        }

        /// <summary> Sinustabellenwerte, mit 32000 multipliziert, um Rundungsfehler zu vermeiden </summary>
        public static int[] PPMSINTAB =
        {
                 0,
                 0,    558,   1117,   1675,   2232,   2789,   3345,   3900,
              4454,   5006,   5557,   6106,   6653,   7198,   7742,   8282,
              8820,   9356,   9889,  10418,  10945,  11468,  11987,  12503,
             13016,  13524,  14028,  14528,  15023,  15514,  16000,  16481,
             16957,  17428,  17894,  18354,  18809,  19258,  19701,  20138,
             20569,  20994,  21412,  21824,  22229,  22627,  23019,  23403,
             23781,  24151,  24513,  24869,  25216,  25556,  25889,  26213,
             26529,  26837,  27138,  27429,  27713,  27988,  28254,  28512,
             28761,  29002,  29233,  29456,  29670,  29875,  30070,  30257,
             30434,  30602,  30760,  30910,  31049,  31180,  31301,  31412,
             31514,  31606,  31689,  31761,  31825,  31878,  31922,  31956,
             31981,  31995,  32000,  31995,  31981,  31956,  31922,  31878,
             31825,  31761,  31689,  31606,  31514,  31412,  31301,  31180,
             31049,  30910,  30760,  30602,  30434,  30257,  30070,  29875,
             29670,  29456,  29233,  29002,  28761,  28512,  28254,  27988,
             27713,  27429,  27138,  26837,  26529,  26213,  25889,  25556,
             25216,  24869,  24513,  24151,  23781,  23403,  23019,  22627,
             22229,  21824,  21412,  20994,  20569,  20138,  19701,  19258,
             18809,  18354,  17894,  17428,  16957,  16481,  16000,  15514,
             15023,  14528,  14028,  13524,  13016,  12503,  11987,  11468,
             10945,  10418,   9889,   9356,   8820,   8282,   7742,   7198,
              6653,   6106,   5557,   5006,   4454,   3900,   3345,   2789,
              2232,   1675,   1117,    558,      0,   -558,  -1117,  -1675,
             -2232,  -2789,  -3345,  -3900,  -4454,  -5006,  -5557,  -6106,
             -6653,  -7198,  -7742,  -8282,  -8820,  -9356,  -9889, -10418,
            -10945, -11468, -11987, -12503, -13016, -13524, -14028, -14528,
            -15023, -15514, -16000, -16481, -16957, -17428, -17894, -18354,
            -18809, -19258, -19701, -20138, -20569, -20994, -21412, -21824,
            -22229, -22627, -23019, -23403, -23781, -24151, -24513, -24869,
            -25216, -25556, -25889, -26213, -26529, -26837, -27138, -27429,
            -27713, -27988, -28254, -28512, -28761, -29002, -29233, -29456,
            -29670, -29875, -30070, -30257, -30434, -30602, -30760, -30910,
            -31049, -31180, -31301, -31412, -31514, -31606, -31689, -31761,
            -31825, -31878, -31922, -31956, -31981, -31995, -32000, -31995,
            -31981, -31956, -31922, -31878, -31825, -31761, -31689, -31606,
            -31514, -31412, -31301, -31180, -31049, -30910, -30760, -30602,
            -30434, -30257, -30070, -29875, -29670, -29456, -29233, -29002,
            -28761, -28512, -28254, -27988, -27713, -27429, -27138, -26837,
            -26529, -26213, -25889, -25556, -25216, -24869, -24513, -24151,
            -23781, -23403, -23019, -22627, -22229, -21824, -21412, -20994,
            -20569, -20138, -19701, -19258, -18809, -18354, -17894, -17428,
            -16957, -16481, -16000, -15514, -15023, -14528, -14028, -13524,
            -13016, -12503, -11987, -11468, -10945, -10418,  -9889,  -9356,
             -8820,  -8282,  -7742,  -7198,  -6653,  -6106,  -5557,  -5006,
             -4454,  -3900,  -3345,  -2789,  -2232,  -1675,  -1117,   -558,
                 0,    558,   1117,   1675,   2232,   2789,   3345,   3900,
              4454,   5006,   5557,   6106,   6653,   7198,   7742,   8282,
              8820,   9356,   9889,  10418,  10945,  11468,  11987,  12503,
             13016,  13524,  14028,  14528,  15023,  15514,  16000,  16481,
             16957,  17428,  17894,  18354,  18809,  19258,  19701,  20138,
             20569,  20994,  21412,  21824,  22229,  22627,  23019,  23403,
             23781,  24151,  24513,  24869,  25216,  25556,  25889,  26213,
             26529,  26837,  27138,  27429,  27713,  27988,  28254,  28512,
             28761,  29002,  29233,  29456,  29670,  29875,  30070,  30257,
             30434,  30602,  30760,  30910,  31049,  31180,  31301,  31412,
             31514,  31606,  31689,  31761,  31825,  31878,  31922,  31956,
             31981,  31995
        };

        /// <summary>
        /// Value type, so assigning a Showraumdaten to another variable copies its scalar members.
        /// The arrays inside are still shared between the copies.
        /// </summary>
        public struct Showraumdaten
        {
            public Rectangle ShowraumRect;
            public Rectangle ShowraumBodenRect;
            public PointF3D[] ShowraumPlg;
            public PointF3D[] ShowraumBodenPlg;
            public Point3D SRGrafik_Versatz;
            public PointF3D SRGrafik_Drehachse_v;
            public PointF3D[] SRGrafikPlg_rechnerisch, SRBodenGrafikPlg_rechnerisch;
            public PointF3D[] SRGrafikPlg, SRBodenGrafikPlg;
            public Point3D SRPlgMinGrafik, SRPlgMaxGrafik;
            public Point3D ShowraumPlgMin, ShowraumPlgMax;
            public Point Raumtiefe_dynamisch;
            public Point ShowraumTiefe;
            /// <summary> Drehwinkel des Showraums </summary>
            public float Drehwinkel;
            /// <summary> Drehrichtung des Showraums </summary>
            public bool Drehrichtung;
            public Point3D ZuschauerPos;
            public PointF3D ZuschauerB_v;
            public PointF3D ShowraumB_v;

            public PointF3D SRWand_links_Normal_v, SRWand_oben_Normal_v, SRWand_vorne_Normal_v;
            public float SRWand_links_v_Betrag, SRWand_oben_v_Betrag, SRWand_vorne_v_Betrag;
            public PointF3D[] SRWand_sortiert_v;
        }

        /// <summary>
        /// The field initializer allocates four-point arrays for the showroom, floor and graphic
        /// polygons and three entries for the sorted wall vectors. SRGrafikPlg_rechnerisch and
        /// SRBodenGrafikPlg_rechnerisch are left null here.
        /// </summary>
        public Showraumdaten SrD = new Showraumdaten()
            {
                ShowraumPlg = new PointF3D[4],
                ShowraumBodenPlg = new PointF3D[4],
                SRGrafikPlg = new PointF3D[4],
                SRBodenGrafikPlg = new PointF3D[4],
                SRWand_sortiert_v = new PointF3D[3]
            };
        /// <summary>
        /// BGlobals and Perpetuum_Mobile are assigned first because the Raumgrafik, Positionsmodus
        /// and Showablauf setters called later in the body read them. Field initializers such as
        /// SrD and PPMKUGELMAX_ANZ have already run when the body starts.
        /// </summary>
        public PPMOBILE_GLOBALS(PERPETUUM_MOBILE PP_Mobile, BASIS_GLOBALS BasisGlobals)
        {
            BGlobals = BasisGlobals;
            Perpetuum_Mobile = PP_Mobile;
            PPMDialog_Init = false;
            Grafikausgabemodus = 2;
            MT_Ablauf = false;
            Soll_Wartezeit = 15;
            int_Arithmetik = false;
            // Goes through the property. With menus present it would uncheck item 0 (the default
            // value) and check item 2.
            Raumgrafik = 2;
            Raumfaktor.X = 2;
            Raumfaktor.Y = 2;
            Raumfaktor.Z = 2;
            SpfGrmin = 500;
            PPM_Init = 0;
            Hintergrundfarbe = Color.Beige;
            Rotation = 4;
            Drehachse.X = Drehachse.Y = Drehachse.Z = 1;
            Objekt_Art = 7;
            Umgebungslichtwert = 100;
            Klangthema = 1;
            Klang3D = true;
            Raumtiefe.X = 0;
            Raumtiefe.Y = 100;
            KugelRect.X = KugelRect.Y = 0;
            KugelRect.Width = KugelRect.Height = 500;
            cxBorder = 2;
            Kugel_d_min = PPMKUGEL_DMIN;
            BlGr.X = 56;
            BlGr.Y = 11;
            Blocker_Pos.X = 100;
            Blocker_Pos.Y = 100;
            Kugel_v = 3;
            Kv_dynamisch = 1;
            Mit_Schwerkraft = true;
            // Goes through the property while Positionsmodus_Privat is still 0. With both base
            // menus present, the uncheck step would read index -1.
            Positionsmodus = 1;
            // Raumrotation is still false here, so this only stores false, sets Showraum_zeichnen
            // to 1 and, if a parent theater's dialog belongs to this window, reloads its base
            // page.
            Showablauf = false;
            // Copies the current Kugel_v, so the gravity factor starts at 3.
            PPMSchwerkraftfaktor = Kugel_v;
            Ballanordnung = 1;
            Bbw_zufaellig = true;
            PPM_AKNeu = true;
            Kugelmax = PPMKUGELANF_ANZ;
            // Sets the hit limit to PPMKUGELMAX_ANZ, 500, the same value as its field initializer.
            PPMKGGETROFFENMAX = PPMKUGELMAX_ANZ;
            KgGrFaktor = 2;
            // Chained assignment: all three _Neu fields receive 255.
            Kugelmax_Neu = KgGrFaktor_Neu = Raumfaktor_Neu = 255;
            // Uses the same coin flip as the Raumrotation setter. Without it the direction keeps
            // the struct's default false.
            if (BGlobals.rand.Next(2) == 0)
            {
                SrD.Drehrichtung = true;
            }
        }

    }
}
