/*
 * Keeps the moving objects as a singly linked list of PPMKUGEL nodes headed by First, with
 * Kugel_Anz holding the node count, and drives them once per frame through Ausgabe. Each frame
 * runs in a fixed order: viewer and room update, removal of finished or surplus objects,
 * per-object physics via Daten, depth sort into KgListe, sounds, one of three drawing paths, frame
 * pacing, and finally creation of new objects appended at the tail. The constructor precomputes
 * per-form diameter tables (KgDm, Kugel_d_Decke_Arr, Objekt_Nr) that new objects and the rotation
 * code read. The field Kugel is a shared cursor: Entfernen, MM_Klang, DS_Play and
 * Bitmap_Ueberlagerung act on whatever node it points to, so callers set it just before calling
 * them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Forms;
using static zenraTra.BASIS_GLOBALS;
using static PPM.PPM_TEXTE;

namespace PPM
{
    /// <summary>
    /// Owns the object list, the per-form size tables and the off-screen bitmaps of the composite
    /// drawing path; errors in the constructor and in Ausgabe set Fehler instead of propagating.
    /// </summary>
    [CLSCompliant(true)]
    public class PPMKUGELVERW
    {
        private readonly zenraTra.BASIS_GLOBALS BGlobals;
        private readonly PPMOBILE_GLOBALS PPMGlobals;

        // ### Weitere Klassendateien ###
        public PPMOBILE PPMobile;
        /// <summary>
        /// Built as the last step of the constructor, after the first object exists.
        /// </summary>
        public PPMKUGELZSST PPMKgZsst;

        /// <summary>
        /// Head of the list; null when Kugel_Anz is 0, and the head is the oldest node because new
        /// ones are appended at the tail.
        /// </summary>
        public PPMKUGEL First;          // Wird diese Variable privat, funktioniert Kgzsst nicht !!!

        // ###########################################
        // #            Globale Variablen            #
        // ###########################################

        public bool Fehler;

        /// <summary>
        /// Cursor shared by the list loops and by the helpers that take no node parameter; any loop
        /// in this class overwrites it, so its value never survives across calls.
        /// </summary>
        private PPMKUGEL Kugel;

        /// <summary>
        /// Indexed [form][bitmap step]; Kugelform fills each row with diameters that grow linearly
        /// from the form's base diameter.
        /// </summary>
        public int[][] KgDm;                // Feld Durchmesser der Staffelungskugeln
        /// <summary>
        /// One value per form, handed to each new object together with Kugel_d_Decke_max.
        /// </summary>
        private int[] Kugel_d_Decke_Arr;    // Feld mit den Ballformwerten fuer die Kugeldecke

        /// <summary>
        /// Largest entry of Kugel_d_Decke_Arr, never below Kugel_d_min because Kugelform starts
        /// from that value.
        /// </summary>
        private int Kugel_d_Decke_max;      // Maximalwert der Kugeldecke

        /// <summary>
        /// HzSekunden remembers the last PPM_Sekunden value seen so seconds are counted once;
        /// Kgform is the round-robin form index for the next created object.
        /// </summary>
        private int HzSekunden, Kgform;
        /// <summary>
        /// Drawing object number per form, produced by Objektnummer and passed to Draw_Objekt in
        /// Rotation.
        /// </summary>
        public int[] Objekt_Nr;
        /// <summary>
        /// Integer share of PPMBITMAPANZ per form; Kugelform and Rotation divide by Kgform_BmAnz -
        /// 1, so it has to be at least 2.
        /// </summary>
        public int Kgform_BmAnz;

        /// <summary>
        /// Direction of the viewer's back-and-forth Z movement in Positionsmodus 3; flips at the
        /// two depth limits.
        /// </summary>
        private bool zPos_plus;
        /// <summary>
        /// Recomputed every frame; true when any object reports Block, and then no new objects are
        /// created that frame.
        /// </summary>
        private bool Kugel_an_Blocker;
        /// <summary>
        /// True when the room was redrawn this frame; it forces the composite drawing path over the
        /// whole room and suppresses the trail erase in Entfernen.
        /// </summary>
        private bool neuer_Showraum;

        /// <summary>
        /// Loops in Ausgabe and Sortieren iterate by this count rather than to null, so it must
        /// always equal the number of linked nodes.
        /// </summary>
        public int Kugel_Anz;
        /// <summary>
        /// Incremented each time PPM_Sekunden changes to a positive value, reset to 0 when it
        /// changes to 0 or an object is created; paces creation when a blocker is active.
        /// </summary>
        private int Sek_ohne_Blocker;
        private int Kugelform_Anz;

        /// <summary>
        /// Reference time for Wartezeit; reset after each pause so the next interval measures one
        /// frame of work.
        /// </summary>
        private DateTime Startzeit;

        /// <summary>
        /// Temporary graphics over an object bitmap; created, used and disposed within one method
        /// and set back to null.
        /// </summary>
        private Graphics HzGrBitmap;
        /// <summary>
        /// Off-screen composite of the dirty area, reallocated each frame in Bitmap_Grafikausgabe.
        /// </summary>
        private Bitmap DD_Ausgabebitmap;
        private Graphics DD_Ausgabegrafik;
        /// <summary>
        /// Between frames holds the previous frame's object area, so the next union also repaints
        /// where objects used to be.
        /// </summary>
        private Rectangle DD_AusgabeRect;
        /// <summary>
        /// Unit view direction of the first object, updated in Rotation and used to aim the viewer
        /// in Positionsmodus 4; starts as (0,0,1).
        /// </summary>
        private PointF3D First_World_Vektor;


        // #########################################################################
        //                            --- Konstructor ---
        // #########################################################################
        public PPMKUGELVERW(zenraTra.BASIS_GLOBALS BasisGlobals, PPMOBILE_GLOBALS PPMobileGlobals, PPMOBILE PPM)
        {
            // Globals are stored before the try block so the catch handler can use BGlobals for
            // the message language and logging.
            this.BGlobals = BasisGlobals;
            this.PPMGlobals = PPMobileGlobals;
            this.PPMobile = PPM;

            // Any exception leaves Fehler true and is reported and logged; the object is then
            // partly initialised.
            try
            {
                First = null;
                Fehler = false;
                zPos_plus = true;
                Sek_ohne_Blocker = 0;
                HzSekunden = Kgform = 0;
                First_World_Vektor.X = First_World_Vektor.Y = 0;
                First_World_Vektor.Z = 1;

                // A nonzero KgGrvariabel is advanced on every construction and wrapped into 1..4:
                // 4 becomes 5 and then 1, 2 becomes 3.
                if (PPMGlobals.KgGrvariabel != 0)
                {
                    PPMGlobals.KgGrvariabel += 1;
                    if (PPMGlobals.KgGrvariabel > 4 || PPMGlobals.KgGrvariabel < 1)
                        PPMGlobals.KgGrvariabel = 1;
                }

                // Init_Kugelform must run first because it sets Kugelform_Anz and Kgform_BmAnz and
                // allocates the arrays that Kugelform fills.
                Init_Kugelform();
                Kugelform();
                // The first object always uses form 0, gets null instead of the list head and true
                // for the flag that later creations pass as false.
                First = new PPMKUGEL(BGlobals, PPMGlobals, this, null, true, 0, Kugel_d_Decke_Arr[0], Kugel_d_Decke_max);
                First.Next = null;
                Kugel_Anz = 1;

                Startzeit = DateTime.Now;

                zenraTra.BASIS_GLOBALS.Point3D HzKugelStartPos;
                // Start position for the sound: half the width and half the height of KugelRect,
                // at the front depth Raumtiefe.X, with zero velocity.
                HzKugelStartPos.X = (PPMGlobals.KugelRect.Right - PPMGlobals.KugelRect.Left) / 2;
                HzKugelStartPos.Y = (PPMGlobals.KugelRect.Bottom - PPMGlobals.KugelRect.Top) / 2;
                HzKugelStartPos.Z = PPMGlobals.Raumtiefe.X;
                zenraTra.BASIS_GLOBALS.Point3D HzKugelGeschwindigkeit;
                HzKugelGeschwindigkeit.X = HzKugelGeschwindigkeit.Y = HzKugelGeschwindigkeit.Z = 0;
                // Sound 9 is played without position or velocity tracking; Klangausgabe plays the
                // same sound whenever the list is empty.
                if (PPMGlobals.DSound != null)
                    PPMGlobals.DSound.Sound_Play(9, false, false, true, HzKugelStartPos, HzKugelGeschwindigkeit);

                PPMKgZsst = new PPMKUGELZSST(BGlobals, PPMGlobals, PPMobile);
            }
            catch (Exception e)
            {
                // Failure path shared with Ausgabe: warning sound, localized message box indexed
                // by User_Language - 1, then exception logging.
                Fehler = true;
                SystemSounds.Exclamation.Play();
                MessageBox.Show(PPM_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1, 0], PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                BGlobals.BPrj.Ausnahmeprotokollierung(e, true);
            }
        }
        // #########################################################################
        //                    --- Ende von Konstructor ---
        // #########################################################################


        // #########################################################################
        //                      --- Zusaetzlicher Destructor ---
        // #########################################################################
        ~PPMKUGELVERW()
        {
            // Finalizer releases the composite bitmap and graphics, then walks the list through
            // the Kugel cursor and disposes both bitmaps of every node.
            if (DD_Ausgabebitmap != null) DD_Ausgabebitmap.Dispose();
            if (DD_Ausgabegrafik != null) DD_Ausgabegrafik.Dispose();
            if (HzGrBitmap != null) HzGrBitmap.Dispose();
            Kugel = First;
            while (Kugel != null)
            {
                if (Kugel.BmKugelAlt != null) Kugel.BmKugelAlt.Dispose();
                if (Kugel.BmKugel != null) Kugel.BmKugel.Dispose();
                Kugel = Kugel.Next;
            }
        }
        // #########################################################################
        //                    --- Ende von Destructor ---
        // #########################################################################

        private void Init_Kugelform()
        {
            // ### Bestimmung der Anzahl der Kugelformen ###

            if (PPMGlobals.Mit_Blocker)  // ganz grobes Objektkalkulationsschema
                Kugelform_Anz = PPMOBILE_GLOBALS.PPMKUGELFORMMAX_ANZ;
            else Kugelform_Anz = (PPMGlobals.Kugelmax - 1) / 2 + 1;
            // Form count: with a blocker the maximum, otherwise (Kugelmax - 1) / 2 + 1, e.g.
            // Kugelmax 7 gives 4 and Kugelmax 1 gives 1; either way capped at PPMKUGELFORMMAX_ANZ.
            if (Kugelform_Anz > PPMOBILE_GLOBALS.PPMKUGELFORMMAX_ANZ) Kugelform_Anz = PPMOBILE_GLOBALS.PPMKUGELFORMMAX_ANZ;

            // Integer division, so any remainder of PPMBITMAPANZ is left unused; e.g. a total of
            // 20 with 3 forms gives 6 per form.
            Kgform_BmAnz = PPMOBILE_GLOBALS.PPMBITMAPANZ / Kugelform_Anz;

            // One row per form, each with Kgform_BmAnz diameter steps.
            KgDm = new int[Kugelform_Anz][];

            for (int t = 0; t < Kugelform_Anz; t++)
                KgDm[t] = new int[Kgform_BmAnz];

            // Both arrays have one slot per form and are filled by Kugelform.
            Kugel_d_Decke_Arr = new int[Kugelform_Anz];
            Objekt_Nr = new int[Kugelform_Anz];
        }

        /// <summary>
        /// Fills the per-form tables; each form gets its own object number from the Objektnummer
        /// sequence and, when sizes are variable, its own size.
        /// </summary>
        private void Kugelform()
        {
            // Objmod is the size step of the current form: 0 gives the base size, Kugelform_Anz
            // gives twice the base size.
            int t, s, realknr, Objmod;
            // Sized for the largest possible form count; only the first Kugelform_Anz entries are
            // used.
            int[] HzKD = new int[PPMOBILE_GLOBALS.PPMKUGELFORMMAX_ANZ];    // Feld Durchmesser HauptstaffelungsKugeln

            // The factor is the front depth's share of the total depth, scaled by Raumfaktor.Z and
            // GRAFIKFAKTOR, plus 1; the smallest diameter Kd is Kugel_d_min divided by it, but not
            // below PPMKUGEL_DMIN.
            float Staffelungsfaktor = (float)(PPMGlobals.Raumtiefe.X * PPMGlobals.Raumfaktor.Z) / (PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y) * PPMOBILE_GLOBALS.GRAFIKFAKTOR + 1f;
            float Kd = (float)(PPMGlobals.Kugel_d_min) / Staffelungsfaktor;
            if (Kd < PPMOBILE_GLOBALS.PPMKUGEL_DMIN) Kd = PPMOBILE_GLOBALS.PPMKUGEL_DMIN;
            // Start value for the running maximum raised in the loop.
            Kugel_d_Decke_max = PPMGlobals.Kugel_d_min;  // max. Kugelhoehe
            // The first form's object number is drawn at random from the range Objekt_Art selects;
            // later forms step from it.
            realknr = Objektnummer(PPMGlobals.Objekt_Art, true, 0); // nicht Default bzw. Zufall [1-12] bzw. Kugel! [0-3]
            for (t = 0; t < Kugelform_Anz; t++)
            {
                // Without variable sizes every form has Objmod 0; with them form t gets step t,
                // and a form whose object number falls in the group KgGrvariabel selects (2: 0-3,
                // 3: 4-7, 4: 8 and up) gets the full step Kugelform_Anz.
                if (PPMGlobals.KgGrvariabel != 0)
                {
                    Objmod = t;

                    if (PPMGlobals.KgGrvariabel == 2 && realknr < 4) // Kugeln
                        Objmod = Kugelform_Anz;
                    else if (PPMGlobals.KgGrvariabel == 3 && realknr > 3 && realknr < 8) // spitze Pyramiden
                        Objmod = Kugelform_Anz;
                    else if (PPMGlobals.KgGrvariabel == 4 && realknr > 7) // flache Pyramiden
                        Objmod = Kugelform_Anz;
                }
                else Objmod = 0;

                // Integer part first: with Kugel_d_min 40, Kugelform_Anz 4 and Objmod 2 it is 40 +
                // 80 / 4 = 60, then scaled by (Raumfaktor.Z * GRAFIKFAKTOR + 1); Objmod 4 gives 80
                // before scaling.
                Kugel_d_Decke_Arr[t] = (int)((PPMGlobals.Kugel_d_min + PPMGlobals.Kugel_d_min * Objmod / Kugelform_Anz) * (PPMGlobals.Raumfaktor.Z * PPMOBILE_GLOBALS.GRAFIKFAKTOR + 1d));  // Kugelhoehe
                // Same relative step applied to the float base diameter Kd.
                HzKD[t] = (int)(Kd + Kd * Objmod / Kugelform_Anz);
                Objekt_Nr[t] = realknr;

                if (Kugel_d_Decke_Arr[t] > Kugel_d_Decke_max) Kugel_d_Decke_max = Kugel_d_Decke_Arr[t];

                // Row s runs linearly from HzKD[t] to HzKD[t] * (1 + Raumfaktor.Z * GRAFIKFAKTOR);
                // e.g. HzKD 20, that product 1 and 5 steps give 20, 25, 30, 35, 40.
                for (s = 0; s < Kgform_BmAnz; s++)
                    KgDm[t][s] = (int)(HzKD[t] + PPMGlobals.Raumfaktor.Z * PPMOBILE_GLOBALS.GRAFIKFAKTOR * s * HzKD[t] / (Kgform_BmAnz - 1));

                // Next form gets the following number in the Objekt_Art sequence.
                realknr = Objektnummer(PPMGlobals.Objekt_Art, false, realknr);
            }
        }

        /// <summary>
        /// With Erstes true returns a random start number for Objekt_Art; otherwise returns the
        /// successor of Obj_Nr, so repeated calls walk a fixed cycle.
        /// </summary>
        private int Objektnummer(int Objekt_Art, bool Erstes, int Obj_Nr)
        {
            if (Erstes)
                switch (Objekt_Art) // Anfangswert
                {
                    // Random.Next(n) yields 0..n-1, so case 1 gives 0-3, case 2 gives 4-7, case 3
                    // gives 0-7, case 4 gives 8-11.
                    case 1: Obj_Nr = BGlobals.rand.Next(4); break;                            // Kugel
                    case 2: Obj_Nr = BGlobals.rand.Next(4) + 4; break;                        // spitze Pyr.
                    case 3: Obj_Nr = BGlobals.rand.Next(8); break;                            // Kugel & spitze Pyr.
                    case 4: Obj_Nr = BGlobals.rand.Next(4) + 8; break;                        // flache Pyr.
                    case 5:                             // Kugel & flache Pyr.
                        // A draw of 4 or 5 is replaced by a new draw in 0-3, a draw of 6 or 7 by
                        // one in 8-11; other values are kept.
                        Obj_Nr = BGlobals.rand.Next(PPMOBILE_GLOBALS.PPMDRAW_OBJEKT_ANZ);
                        if (Obj_Nr > 3 && Obj_Nr < 6) Obj_Nr = BGlobals.rand.Next(4);         // Kugeln im Doppelpack sind nicht schoen
                        if (Obj_Nr > 5 && Obj_Nr < 8) Obj_Nr = BGlobals.rand.Next(4) + 8;     // flache Pyr im Doppelpack auch nicht
                        break;
                    // Values 4 to 11.
                    case 6: Obj_Nr = BGlobals.rand.Next(8) + 4; break;                        // spitze und flache Pyr.
                    default: Obj_Nr = BGlobals.rand.Next(PPMOBILE_GLOBALS.PPMDRAW_OBJEKT_ANZ); break;                          //Default=Zufall
                }
            else switch (Objekt_Art) // einzelne Objekte
                {
                    // Cycles 0, 1, 2, 3, 0.
                    case 1: Obj_Nr = (Obj_Nr + 1) % 4; break;                             // Kugel
                    case 2: if (++Obj_Nr > 7) Obj_Nr = 4; break;                          // Spitze Pyr.
                    // Alternates between the ranges: starting at 0 the cycle is 0, 5, 1, 6, 2, 7,
                    // 3, 4, 0.
                    case 3:                                                             // Kugel & spitze Pyr.
                        Obj_Nr = (Obj_Nr + 4) % 8;                                        // 0-7 aus 0-3
                        if (Obj_Nr > 3 && Obj_Nr < 8) { if (++Obj_Nr > 7) Obj_Nr = 4; }   // 4-7, aber nicht 0-3
                        break;
                    case 4: if (++Obj_Nr > 11) Obj_Nr = 8; break;                         // flache Pyr.
                    // Starting at 0 the cycle is 0, 9, 1, 10, 2, 11, 3, 8, 0.
                    case 5:                                                             // Kugel & flache Pyr.
                        Obj_Nr = (Obj_Nr + 4) % 12;                                       // 0-11 aus 0-3
                        if (Obj_Nr > 3 && Obj_Nr < 8) Obj_Nr += 4;                        // 0-11, aber nicht 4-7
                        if (Obj_Nr > 7 && Obj_Nr < 12) { if (++Obj_Nr > 11) Obj_Nr = 8; } // 8-11, aber nicht 0-7
                        break;
                    // Pairs values four apart and alternates between them, e.g. 4, 8, 4 or 5, 9,
                    // 5.
                    case 6:                                                             // spitze & flache Pyr.
                        Obj_Nr = (Obj_Nr + 4) % 12;                                       // 0-11 aus 4-7
                        if (Obj_Nr < 4) Obj_Nr += 4;                                      // 4-11, aber nicht 0-3
                        break;
                    // Starting at 0 the cycle is 0, 4, 9, 1, 5, 10, 2, 6, 11, 3, 7, 8, 0.
                    default:                                                            // Default=Zufall
                        Obj_Nr = (Obj_Nr + 4) % 12;                                       // 0-11 aus 4-7
                        if (Obj_Nr > 7 && Obj_Nr < 12) { if (++Obj_Nr > 11) Obj_Nr = 8; } // 8-11, aber nicht 0-7
                        break;
                }
            return Obj_Nr;
        }

        /// <summary>
        /// Per-frame entry point: KgSchritt is passed to each object's Daten, Showraum_neu_zeichnen
        /// is 0 for no room redraw, 2 to also clear the canvas and objects, any other positive
        /// value for a perspective-only redraw.
        /// </summary>
        public void Ausgabe(bool KgSchritt, int Showraum_neu_zeichnen)
        {
            try
            {
                // Sortieren writes up to Kugel_Anz entries plus a null terminator, so Kugel_Anz
                // must not exceed PPMKUGELMAX_ANZ.
                object[] KgListe = new object[PPMGlobals.PPMKUGELMAX_ANZ + 1];
                int LIndex = 0;

                // Viewer and room handling runs when the room rotates, a redraw is requested,
                // drawing mode 2 is on, the viewer moves by itself (modes 3 and 4), the ambient
                // light changed, or bit value 2 of Gr_Init is set.
                if (PPMGlobals.Raumrotation || Showraum_neu_zeichnen > 0 || PPMGlobals.Grafikausgabemodus == 2 || PPMGlobals.Positionsmodus == 3 || PPMGlobals.Positionsmodus == 4 || PPMGlobals.neuer_Umgebungslichtwert || (PPMGlobals.Gr_Init & 2) != 0)
                {
                    // AND with 65533 clears exactly the bit value 2 tested above and keeps all
                    // other bits, so the request is consumed once.
                    PPMGlobals.Gr_Init &= 65533;

                    if (PPMGlobals.neuer_Umgebungslichtwert)
                    {
                        PPMGlobals.neuer_Umgebungslichtwert = false;
                        // A new ambient light value forces at least a perspective redraw.
                        if (Showraum_neu_zeichnen == 0) Showraum_neu_zeichnen = 1;
                    }

                    Showablaufverwaltung(Showraum_neu_zeichnen);
                }
                else
                    neuer_Showraum = false;

                // Entfernen moves the cursor to the following node itself, so the cursor is
                // advanced here only for kept nodes; scanning from the head removes the oldest
                // surplus first, e.g. Kugelmax 3 with 5 objects removes the first two.
                Kugel = First;
                while (Kugel != null)
                {
                    if (Kugel.Aus || (!PPMGlobals.Mit_Blocker && Kugel_Anz > PPMGlobals.Kugelmax))
                        Entfernen();
                    else
                        Kugel = Kugel.Next;
                }

                // Cleared before the update so only this frame's Block states count.
                Kugel_an_Blocker = false;
                Kugel = First;
                // Runs Kugel_Anz steps, which matches the list length after the removal pass.
                for (int i = 0; i < Kugel_Anz; i++)
                {
                    // Without gravity, or right after a pause, each object is told to restart its
                    // gravity timing.
                    if (!PPMGlobals.Mit_Schwerkraft || PPMobile.Pause_Merker)
                        Kugel.Sk_Startzeit_Init = true;

                    Kugel.Daten(KgSchritt);

                    if (Kugel.Block) Kugel_an_Blocker = true;
                    Kugel = Kugel.Next;
                }

                // Both one-frame flags are consumed after every object has seen them in Daten.
                PPMobile.Pause_Merker = PPMGlobals.neue_Ballbewegung = false;

                // Viewer rides on the first object: its position moved back by Kugel_d_Decke in Z,
                // looking along First_World_Vektor; the room's front depth becomes that Z and the
                // back depth the rest of Raumtiefe_dynamisch.Y.
                if (PPMGlobals.Showablauf && PPMGlobals.Positionsmodus == 4 && First != null)
                {
                    PPMGlobals.SrD.ZuschauerPos = First.Pos;
                    PPMGlobals.SrD.ZuschauerPos.Z -= First.Kugel_d_Decke;
                    PPMGlobals.SrD.ZuschauerB_v = First_World_Vektor;
                    PPMGlobals.SrD.ShowraumTiefe.X = PPMGlobals.SrD.ZuschauerPos.Z;
                    PPMGlobals.SrD.ShowraumTiefe.Y = PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMGlobals.SrD.ShowraumTiefe.X;
                }

                // Every object's bitmap state and screen position are refreshed before sorting,
                // because Sortieren compares GrafikPos and Dm.
                Kugel = First;
                while (Kugel != null)
                {
                    Kugel.Bitmap();
                    Kugel.GrafikPos_3D();
                    Kugel = Kugel.Next;
                }

                // LIndex ends as the last filled index of KgListe; -1 means nothing to draw and
                // makes every drawing loop empty.
                if (Kugel_Anz > 0) Sortieren(KgListe, ref LIndex);
                else LIndex = -1;

                Klangausgabe();

                // Mode 2 draws straight into the base bitmap; mode 1 sends small per-object
                // patches to the screen when the room is unchanged and there is no blocker; all
                // other cases use the composite bitmap.
                if (PPMGlobals.Grafikausgabemodus == 2)
                    Basisbitmap_Grafikausgabe(KgListe, LIndex);
                else if (PPMGlobals.Grafikausgabemodus == 1 && !neuer_Showraum && !PPMGlobals.Mit_Blocker)
                    Bildschirm_Grafikausgabe(LIndex, KgListe);
                else
                    Bitmap_Grafikausgabe(KgListe, LIndex);

                // Pacing happens after drawing and before creation, so creation time counts toward
                // the next frame.
                Wartezeit();

                // A seconds counter change is counted once per new value, not once per frame.
                if (PPMobile.PPM_Sekunden != HzSekunden)
                {
                    HzSekunden = PPMobile.PPM_Sekunden;
                    if (PPMobile.PPM_Sekunden > 0)
                    { Sek_ohne_Blocker++; }
                    else Sek_ohne_Blocker = 0;
                }

                // ### Kugelerzeugung ###
                if (!Kugel_an_Blocker)
                {
                    // Creates objects while there are none; without a blocker until Kugelmax is
                    // reached; with a blocker and nonzero Kugel_v, below PPMKUGELMAX_ANZ, once
                    // Sek_ohne_Blocker reaches max(1, 4 - (Kugel_v + 1) / 2), e.g. Kugel_v 1 waits
                    // 3, Kugel_v 5 or more waits 1; creation resets the counter, so the blocker
                    // case adds at most one per frame.
                    while (Kugel_Anz < 1 || (Kugel_Anz < PPMGlobals.Kugelmax && !PPMGlobals.Mit_Blocker
                                      || (PPMGlobals.Mit_Blocker && (PPMGlobals.Kugel_v != 0 && (Kugel_Anz < PPMGlobals.PPMKUGELMAX_ANZ && Sek_ohne_Blocker >= Math.Max(1, 4 - ((PPMGlobals.Kugel_v + 1) / 2)))))))
                    {
                        // Forms are used round-robin; since the first object took form 0, the
                        // first created here gets form 1.
                        if (++Kgform >= Kugelform_Anz) Kgform = 0;
                        Kugel = new PPMKUGEL(BGlobals, PPMGlobals, this, First, false, Kgform, Kugel_d_Decke_Arr[Kgform], Kugel_d_Decke_max);

                        if (Kugel != null)
                        {
                            if (First != null)
                            {
                                // Appending at the tail keeps the list in creation order, which
                                // the oldest-first removal relies on.
                                PPMKUGEL HzKugel = First;
                                while (HzKugel.Next != null) HzKugel = HzKugel.Next;
                                HzKugel.Next = Kugel;
                            }
                            else
                                First = Kugel;
                            // Count and list grow together, keeping Kugel_Anz equal to the node
                            // count.
                            Kugel_Anz += 1;
                            Sek_ohne_Blocker = 0;
                        }
                        else SystemSounds.Question.Play();
                    }
                }
                // Cleared here because Rotation, run during drawing, reads both flags for this
                // frame.
                PPMGlobals.Neue_Drehachse = PPMGlobals.Neue_Rotation = false;
            }
            catch (Exception e)
            {
                // Any failure sets Fehler and is reported like a constructor failure.
                Fehler = true;
                SystemSounds.Exclamation.Play();
                MessageBox.Show(PPM_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1, 0], PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                BGlobals.BPrj.Ausnahmeprotokollierung(e, true);
            }
        }

        /// <summary>
        /// Builds KgListe ordered by ascending Pos.Z with a repeated minimum search over the list,
        /// skipping objects outside the show room and objects whose screen square is fully covered
        /// by a listed object of smaller Z; drawing loops run the list backwards, so the smallest Z
        /// is drawn last.
        /// </summary>
        private void Sortieren(object[] KgListe, ref int LIndex)
        {
            int Zj, Zk, Zmin;
            PPMKUGEL HzKugel, MerkKugel;

            HzKugel = First;
            while (HzKugel != null)
            {
                // KgHz marks nodes already placed; Loeschen inherits last frame's Ausgeben so an
                // object shown last frame stays listed for erasing even if hidden now.
                HzKugel.KgHz = false;
                HzKugel.nicht_im_Showraum = false;
                HzKugel.Loeschen = HzKugel.Ausgeben;
                HzKugel.Ausgeben = true;
                HzKugel = HzKugel.Next;
            }

            // Three bounds tests: without room rotation the world position against ShowraumRect
            // and the depth range; in rotating modes 1 and 5 the world position against the room
            // polygon's min and max; otherwise the screen square against the room polygon's screen
            // bounds plus the depth range.
            if (PPMGlobals.Showablauf)                                   // nur Kugeln im SR darstellen, bei Neuzeichnung bereits abgearbeitet
            {
                HzKugel = First;
                while (HzKugel != null)
                {
                    if (!PPMGlobals.Raumrotation)
                    { if ((HzKugel.Pos.Z - HzKugel.Kugel_d_Decke < PPMGlobals.SrD.ShowraumTiefe.X) || (HzKugel.Pos.Z > PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y) || (HzKugel.Pos.Y < PPMGlobals.SrD.ShowraumRect.Top) || (HzKugel.Pos.Y + HzKugel.Kugel_d_Decke > PPMGlobals.SrD.ShowraumRect.Bottom) || (HzKugel.Pos.X < PPMGlobals.SrD.ShowraumRect.Left) || (HzKugel.Pos.X + HzKugel.Kugel_d_Decke > PPMGlobals.SrD.ShowraumRect.Right)) { HzKugel.nicht_im_Showraum = true; } }
                    else if (PPMGlobals.Positionsmodus == 1 || PPMGlobals.Positionsmodus == 5) //innen und außen
                    { if ((HzKugel.Pos.X < PPMGlobals.SrD.ShowraumPlgMin.X) || (HzKugel.Pos.X + HzKugel.Kugel_d_Decke > PPMGlobals.SrD.ShowraumPlgMax.X) || (HzKugel.Pos.Y < PPMGlobals.SrD.ShowraumPlgMin.Y) || (HzKugel.Pos.Y + HzKugel.Kugel_d_Decke > PPMGlobals.SrD.ShowraumPlgMax.Y) || (HzKugel.Pos.Z - HzKugel.Kugel_d_Decke < PPMGlobals.SrD.ShowraumPlgMin.Z) || (HzKugel.Pos.Z > PPMGlobals.SrD.ShowraumPlgMax.Z)) { HzKugel.nicht_im_Showraum = true; } }
                    else //innen für Showablauf-Normal und außen für Follow-me
                    { if ((HzKugel.GrafikPos.X < PPMGlobals.SrD.SRPlgMinGrafik.X) || (HzKugel.GrafikPos.X + HzKugel.Dm > PPMGlobals.SrD.SRPlgMaxGrafik.X) || (HzKugel.GrafikPos.Y < PPMGlobals.SrD.SRPlgMinGrafik.Y) || (HzKugel.GrafikPos.Y + HzKugel.Dm > PPMGlobals.SrD.SRPlgMaxGrafik.Y) || (HzKugel.Pos.Z - HzKugel.Kugel_d_Decke < PPMGlobals.SrD.ShowraumTiefe.X) || (HzKugel.Pos.Z > PPMGlobals.SrD.ShowraumPlgMax.Z)) { HzKugel.nicht_im_Showraum = true; } }
                    HzKugel = HzKugel.Next;
                }
            }

            LIndex = 0;
            PPMKUGEL MinKugel;
            Zj = 1;
            KgListe[0] = null;
            // 32000000 serves as a start value above any expected Z.
            Zmin = 32000000;
            MerkKugel = MinKugel = First;

            // One pass over the list per placed object, Kugel_Anz passes in all; with equal Z the
            // node nearer the head wins because the comparison is strict.
            while (Zj <= Kugel_Anz)
            {
                if (!MerkKugel.KgHz)
                    if (MerkKugel.Pos.Z < Zmin)
                    {
                        Zmin = MerkKugel.Pos.Z;
                        MinKugel = MerkKugel;
                    }

                MerkKugel = MerkKugel.Next;
                // End of a pass: the smallest unplaced node is marked placed and tested for
                // visibility.
                if (MerkKugel == null)
                {
                    MinKugel.KgHz = true;
                    Zk = LIndex - 1;

                    if (MinKugel.nicht_im_Showraum) MinKugel.Ausgeben = false;

                    // Walks the already placed, smaller-Z objects backwards; the new object is
                    // hidden if a visible one's square contains its square on all four sides.
                    while (Zk >= 0 && MinKugel.Ausgeben)
                    {
                        MerkKugel = (PPMKUGEL)KgListe[Zk];
                        if (MerkKugel.Ausgeben == true && MerkKugel.GrafikPos.X <= MinKugel.GrafikPos.X && MerkKugel.GrafikPos.Y <= MinKugel.GrafikPos.Y && MerkKugel.GrafikPos.X + MerkKugel.Dm >= MinKugel.GrafikPos.X + MinKugel.Dm && MerkKugel.GrafikPos.Y + MerkKugel.Dm >= MinKugel.GrafikPos.Y + MinKugel.Dm)
                            MinKugel.Ausgeben = false;
                        else Zk--;
                    }

                    // Hidden objects that were not shown last frame are left out, since there is
                    // nothing to draw or erase for them.
                    if (MinKugel.Ausgeben || MinKugel.Loeschen) { KgListe[LIndex] = MinKugel; LIndex++; }
                    MerkKugel = First;
                    Zmin = 32000000;
                    Zj++;
                }
            }
            // Null terminator after the last entry, then LIndex is turned into the index of that
            // last entry.
            KgListe[LIndex] = null;
            LIndex -= 1;
        }

        /// <summary>
        /// Unlinks and disposes the node under the Kugel cursor and leaves the cursor on its
        /// successor, or null when it was the tail or the last node.
        /// </summary>
        private void Entfernen()
        {
            PPMKUGEL HzKugel, Vorgaenger;

            // ### hart erzeugte Spur entfernen ###
            if (!neuer_Showraum && !PPMGlobals.SynchronSignal && !PPMGlobals.Mit_Blocker)
            {
                // When drawing goes straight to the screen, the object's square is restored from
                // BasisBitmap so no trace stays visible.
                Rectangle BasisbitmapAnsicht = new Rectangle(Kugel.GrafikPos.X, Kugel.GrafikPos.Y, Kugel.Dm, Kugel.Dm);
                BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, BasisbitmapAnsicht, BasisbitmapAnsicht, GraphicsUnit.Pixel);
            }

            // ### Kugel entfernen ###
            if (Kugel.BmKugelAlt != null) Kugel.BmKugelAlt.Dispose();
            if (Kugel.BmKugel != null) Kugel.BmKugel.Dispose();
            Kugel_Anz -= 1;
            HzKugel = Kugel.Next;
            // The last node leaves an empty list with First and the cursor both null.
            if (Kugel_Anz == 0) { First = null; HzKugel = null; }
            else if (Kugel == First) First = First.Next;
            else
            {
                // Linear search for the predecessor; the node must be in the list for this loop to
                // end.
                Vorgaenger = First;
                while (Vorgaenger.Next != Kugel) { Vorgaenger = Vorgaenger.Next; }
                Vorgaenger.Next = Kugel.Next;
            }
            Kugel = HzKugel;
        }

        /// <summary>
        /// Ticks are 100 ns, so dividing the negative elapsed ticks by 10 gives elapsed
        /// microseconds; Soll_Wartezeit is scaled by 1000 to the same unit, e.g. 20 with 12000 µs
        /// elapsed waits 8000.
        /// </summary>
        private void Wartezeit()
        {
            if (!PPMGlobals.SynchronSignal)
            {
                DateTime Jetzt = DateTime.Now;

                Int64 Wartezeit = ((Startzeit.Ticks - Jetzt.Ticks) / 10L) + (PPMGlobals.Soll_Wartezeit * 1000);

                if (Wartezeit > 0) BGlobals.BPrj.AT_Mikrosek_pausieren(Wartezeit);

                // With SynchronSignal no pause is made here; the drawing paths wait for the
                // vertical retrace instead.
                Startzeit = DateTime.Now;
            }
        }

        /// <summary>
        /// Sets viewer position and direction for the current Positionsmodus, updates the 3D sound
        /// listener, and decides whether and how the room is redrawn, which sets neuer_Showraum.
        /// </summary>
        private void Showablaufverwaltung(int Showraum_neu_zeichnen)
        {
            // ##### Showablaufverwaltung ######

            Point3D Zuschauerpos_alt = PPMGlobals.SrD.ZuschauerPos;
            // Default viewing direction (0,0,1), overwritten by the mode branches below.
            PPMGlobals.SrD.ZuschauerB_v.X = PPMGlobals.SrD.ZuschauerB_v.Y = 0;
            PPMGlobals.SrD.ZuschauerB_v.Z = 1;

            // Viewer at the room centre moves in Z between Raumtiefe.X and Raumtiefe.X +
            // Raumtiefe.Y by max(1, CursorPos_Diff + (Y - X) / PPM_Aufruf_Anz) per frame, e.g. X
            // 100, Y 900, 40 calls, no cursor offset: 20 per frame; it is clamped and reverses at
            // each end.
            if (PPMGlobals.Positionsmodus == 3)
            {
                PPMGlobals.SrD.ZuschauerPos.X = (int)PPMGlobals.Raummitte.X;
                PPMGlobals.SrD.ZuschauerPos.Y = (int)PPMGlobals.Raummitte.Y;

                if (zPos_plus == true)
                {
                    // Moving forward the viewer looks opposite to ShowraumB_v, moving back along
                    // it.
                    PPMGlobals.SrD.ZuschauerB_v.X = -PPMGlobals.SrD.ShowraumB_v.X;
                    PPMGlobals.SrD.ZuschauerB_v.Y = -PPMGlobals.SrD.ShowraumB_v.Y;
                    PPMGlobals.SrD.ZuschauerB_v.Z = -PPMGlobals.SrD.ShowraumB_v.Z;
                    PPMGlobals.SrD.ZuschauerPos.Z += Math.Max(1, PPMGlobals.CursorPos_Diff + (PPMGlobals.Raumtiefe.Y - PPMGlobals.Raumtiefe.X) / PPMobile.PPM_Aufruf_Anz);
                    if (PPMGlobals.SrD.ZuschauerPos.Z > PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y) { PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y; zPos_plus = false; }
                }
                else
                {
                    PPMGlobals.SrD.ZuschauerB_v = PPMGlobals.SrD.ShowraumB_v;
                    PPMGlobals.SrD.ZuschauerPos.Z -= Math.Max(1, PPMGlobals.CursorPos_Diff + (PPMGlobals.Raumtiefe.Y - PPMGlobals.Raumtiefe.X) / PPMobile.PPM_Aufruf_Anz);
                    if (PPMGlobals.SrD.ZuschauerPos.Z < PPMGlobals.Raumtiefe.X) { PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.Raumtiefe.X; zPos_plus = true; }
                }
            }

            // Same placement as the follow-up in Ausgabe, but using the first object's position
            // from before this frame's update.
            if (PPMGlobals.Positionsmodus == 4 && First != null)
            {
                PPMGlobals.SrD.ZuschauerPos = First.Pos;
                PPMGlobals.SrD.ZuschauerPos.Z -= First.Kugel_d_Decke;
                PPMGlobals.SrD.ZuschauerB_v = First_World_Vektor;
            }

            // Viewer at the first room polygon corner at front depth, looking along its own
            // normalized position vector; the length is floored at 1 to avoid dividing by zero,
            // and a zero result falls back to (0,0,1).
            if (PPMGlobals.Positionsmodus == 5)
            {
                PPMGlobals.SrD.ZuschauerPos.X = (int)PPMGlobals.SrD.ShowraumPlg[0].X;
                PPMGlobals.SrD.ZuschauerPos.Y = (int)PPMGlobals.SrD.ShowraumPlg[0].Y;
                PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.Raumtiefe.X;
                Point3D HzZuschauerPos = PPMGlobals.SrD.ZuschauerPos; //H-Brücke
                float Sf = (float)(Math.Sqrt(HzZuschauerPos.X * HzZuschauerPos.X + HzZuschauerPos.Y * HzZuschauerPos.Y + HzZuschauerPos.Z * HzZuschauerPos.Z));
                Sf = Math.Max(1, Sf);
                PPMGlobals.SrD.ZuschauerB_v.X = HzZuschauerPos.X / Sf;
                PPMGlobals.SrD.ZuschauerB_v.Y = HzZuschauerPos.Y / Sf;
                PPMGlobals.SrD.ZuschauerB_v.Z = HzZuschauerPos.Z / Sf;
                if (PPMGlobals.SrD.ZuschauerB_v.X == 0 && PPMGlobals.SrD.ZuschauerB_v.Y == 0 && PPMGlobals.SrD.ZuschauerB_v.Z == 0)
                    PPMGlobals.SrD.ZuschauerB_v.Z = 1;
            }

            // The listener is updated only in modes 3 and above with DirectSound output and 3D
            // sound enabled.
            if (PPMGlobals.Positionsmodus >= 3 && PPMGlobals.DSound != null && PPMGlobals.DSound.DS_Ausg && PPMGlobals.Klang3D)
            {
                zenraTra.BASIS_GLOBALS.Point3D ZuschauerGeschw;
                // Listener velocity: the first object's R in mode 4, zero for a fixed viewer in
                // mode 5, otherwise this frame's change of viewer position.
                if (PPMGlobals.Positionsmodus == 4 && First != null) ZuschauerGeschw = First.R;
                else if (PPMGlobals.Positionsmodus == 5 && !PPMGlobals.Raumrotation) { ZuschauerGeschw.X = ZuschauerGeschw.Y = ZuschauerGeschw.Z = 0; }
                else
                {
                    ZuschauerGeschw.X = PPMGlobals.SrD.ZuschauerPos.X - Zuschauerpos_alt.X;
                    ZuschauerGeschw.Y = PPMGlobals.SrD.ZuschauerPos.Y - Zuschauerpos_alt.Y;
                    ZuschauerGeschw.Z = PPMGlobals.SrD.ZuschauerPos.Z - Zuschauerpos_alt.Z;
                }

                // Second orientation vector passed to the listener: (X, Z, -Y) of the view
                // direction, or (X, Z, -X) when Y is 0.
                zenraTra.BASIS_GLOBALS.PointF3D HzZuschauerB_v;
                HzZuschauerB_v.X = PPMGlobals.SrD.ZuschauerB_v.X;
                HzZuschauerB_v.Y = PPMGlobals.SrD.ZuschauerB_v.Z;
                if (PPMGlobals.SrD.ZuschauerB_v.Y != 0) HzZuschauerB_v.Z = -PPMGlobals.SrD.ZuschauerB_v.Y;
                else HzZuschauerB_v.Z = -PPMGlobals.SrD.ZuschauerB_v.X;

                PPMGlobals.DSound.Direct3D_Listener(4, PPMGlobals.SrD.Raumtiefe_dynamisch, PPMobile.PPM_Aufruf_Anz, PPMGlobals.SrD.ZuschauerPos, ZuschauerGeschw, PPMGlobals.SrD.ZuschauerB_v, HzZuschauerB_v);
            }

            // Reset first so it is true only when one of the redraw branches below runs.
            neuer_Showraum = false;
            // Without a requested redraw, mode 2 or room rotation still redraws the room every
            // frame without clearing.
            if (Showraum_neu_zeichnen == 0 && (PPMGlobals.Grafikausgabemodus == 2 || PPMGlobals.Raumrotation)) { neuer_Showraum = true; PPMGlobals.Perpetuum_Mobile.PPMShowraum.Showraum(neuer_Showraum, false); } //DD_AusgabeRect wird von BasisBitmap uebernommen
            else if (Showraum_neu_zeichnen > 0 || PPMGlobals.neuer_Umgebungslichtwert || PPMGlobals.Showablauf)
            {
                neuer_Showraum = true;
                // Value 2 clears the canvas and objects; any other request redraws only the
                // perspective.
                if (Showraum_neu_zeichnen == 2) PPMGlobals.Perpetuum_Mobile.PPMShowraum.Showraum(neuer_Showraum, true);      //Leinwand und Kugel loeschen
                else PPMGlobals.Perpetuum_Mobile.PPMShowraum.Showraum(neuer_Showraum, false);      //nur Perspektive
            }
        }

        /// <summary>
        /// Plays each object's event sounds through one of the two output kinds; with an empty list
        /// sound 9 is played at the room centre instead.
        /// </summary>
        private void Klangausgabe()
        {
            Kugel = First;
            while (Kugel != null)
            {
                if (PPMGlobals.DSound != null && PPMGlobals.DSound.Sound_Ausg)
                    MM_Klang();
                else if (PPMGlobals.DSound != null && PPMGlobals.DSound.DS_Ausg)
                    DS_Play();
                Kugel = Kugel.Next;
            }

            if (First == null && PPMGlobals.DSound != null)
            {
                zenraTra.BASIS_GLOBALS.Point3D KgPos;
                KgPos.X = (PPMGlobals.KugelRect.Right - PPMGlobals.KugelRect.Left) / 2;
                KgPos.Y = (PPMGlobals.KugelRect.Bottom - PPMGlobals.KugelRect.Top) / 2;
                KgPos.Z = PPMGlobals.Raumtiefe.X;
                zenraTra.BASIS_GLOBALS.Point3D KgGeschw;
                KgGeschw.X = KgGeschw.Y = KgGeschw.Z = 0;

                PPMGlobals.DSound.Sound_Play(9, false, false, true, KgPos, KgGeschw);
            }
        }

        /// <summary>
        /// Non-positional output: position and velocity are zero; a blocked object plays only its
        /// block sound, otherwise at most one sound per frame, walls checked in the order 6, 5, 1,
        /// 2, 3, 4 before object contact.
        /// </summary>
        private void MM_Klang() //PPM-Klaenge muessen vorher geladen werden
        {
            zenraTra.BASIS_GLOBALS.Point3D KgPosGeschw;
            KgPosGeschw.X = KgPosGeschw.Y = KgPosGeschw.Z = 0;

            if (Kugel.Block)
            {
                PPMGlobals.DSound.Sound_Play(8, false, false, true, KgPosGeschw, KgPosGeschw); //HohlVorn
                return;
            }

            if (Kugel.Kugelkontakt || Kugel.Wand != 0)
            {
                if (Kugel.Wand == 6)
                    PPMGlobals.DSound.Sound_Play(3, false, false, true, KgPosGeschw, KgPosGeschw); //HohlUnt

                else if (Kugel.Wand == 5)
                    PPMGlobals.DSound.Sound_Play(6, false, false, true, KgPosGeschw, KgPosGeschw); //Decke

                else if (Kugel.Wand == 1)
                    PPMGlobals.DSound.Sound_Play(4, false, false, true, KgPosGeschw, KgPosGeschw); //HohlLi

                else if (Kugel.Wand == 2)
                    PPMGlobals.DSound.Sound_Play(5, false, false, true, KgPosGeschw, KgPosGeschw); //HohlRe

                else if (Kugel.Wand == 3)
                    PPMGlobals.DSound.Sound_Play(2, false, false, true, KgPosGeschw, KgPosGeschw); //HohlHint

                else if (Kugel.Wand == 4)
                    PPMGlobals.DSound.Sound_Play(7, false, false, true, KgPosGeschw, KgPosGeschw); //Hintergrund

                else if (Kugel.Kugelkontakt)
                    PPMGlobals.DSound.Sound_Play(1, false, false, true, KgPosGeschw, KgPosGeschw); //Kugel
            }
        }

        /// <summary>
        /// Positional output at the object's Pos with velocity R; contact, wall and block are
        /// checked independently, so up to three sounds can start in one frame.
        /// </summary>
        private void DS_Play() //DirectSound-Sounds muessen vorher geladen werden
        {
            if (Kugel.Kugelkontakt)
                PPMGlobals.DSound.Sound_Play(1, false, false, false, Kugel.Pos, Kugel.R); //Kugel

            if (Kugel.Wand == 6)
                PPMGlobals.DSound.Sound_Play(3, false, false, false, Kugel.Pos, Kugel.R); //HohlUnt

            else if (Kugel.Wand == 5)
                PPMGlobals.DSound.Sound_Play(6, false, false, false, Kugel.Pos, Kugel.R); //Decke

            else if (Kugel.Wand == 1)
                PPMGlobals.DSound.Sound_Play(4, false, false, false, Kugel.Pos, Kugel.R); //HohlLi

            else if (Kugel.Wand == 2)
                PPMGlobals.DSound.Sound_Play(5, false, false, false, Kugel.Pos, Kugel.R); //HohlRe

            else if (Kugel.Wand == 3)
                PPMGlobals.DSound.Sound_Play(2, false, false, false, Kugel.Pos, Kugel.R); //HohlHint

            else if (Kugel.Wand == 4)
                PPMGlobals.DSound.Sound_Play(7, false, false, false, Kugel.Pos, Kugel.R); //Hintergrund

            if (Kugel.Block)
                PPMGlobals.DSound.Sound_Play(8, false, false, false, Kugel.Pos, Kugel.R); //HohlVorn
        }

        /// <summary>
        /// Composites only the changed screen area: background from BasisBitmap, objects back to
        /// front with white as transparent, the blocker, then one blit to the screen.
        /// </summary>
        private void Bitmap_Grafikausgabe(object[] KgListe, int LIndex)
        {
            // Copy kept so the output area can be restored if an exception occurs.
            Rectangle DrawRect = new Rectangle(DD_AusgabeRect.Location, DD_AusgabeRect.Size);                     // Position der gesamten Grafikdarstellung
            Rectangle LoeschAnsicht = new Rectangle(DD_AusgabeRect.Location, DD_AusgabeRect.Size);                // Vereinigungsrechteck Neu-Alt der Grafikansicht
            Rectangle KgPosRect = new Rectangle();
            Rectangle k_Rect = new Rectangle();
            System.Drawing.Imaging.ImageAttributes BmAttr;
            int t;
            bool allererster = true;

            try
            {
                // A new room or an empty list draws the whole object area; with room rotation a
                // centred Spielfeld_d square so the rotated room's corners are covered.
                if (neuer_Showraum || LIndex < 0)
                {
                    if (!PPMGlobals.Raumrotation) DD_AusgabeRect = PPMGlobals.KugelRect;                                        // Showraumgroesse
                    else DD_AusgabeRect = new Rectangle(PPMGlobals.KugelRect.Left + PPMGlobals.KugelRect.Width / 2 - PPMGlobals.Spielfeld_d / 2, PPMGlobals.KugelRect.Top + PPMGlobals.KugelRect.Height / 2 - PPMGlobals.Spielfeld_d / 2, PPMGlobals.Spielfeld_d, PPMGlobals.Spielfeld_d);      // gedrehter SR kommt in die Ecken
                }
                else
                {
                    // Union of all visible object squares of this frame; if none is visible,
                    // LoeschAnsicht keeps the previous area.
                    for (t = LIndex; t >= 0; t--)
                    {
                        Kugel = (PPMKUGEL)KgListe[t];
                        if (Kugel.Ausgeben == true)                                                              // Zeichen + letzte Bildnnnn im Merker
                        {
                            KgPosRect.X = Kugel.GrafikPos.X;
                            KgPosRect.Y = Kugel.GrafikPos.Y;
                            KgPosRect.Width = Kugel.Dm;
                            KgPosRect.Height = Kugel.Dm;
                            if (allererster) { LoeschAnsicht = KgPosRect; allererster = false; }               //nur das erste Rect
                            else LoeschAnsicht = Rectangle.Union(LoeschAnsicht, KgPosRect);
                        }
                    }

                    // The blocker's area is added every frame.
                    if (PPMGlobals.Mit_Blocker)
                    {
                        KgPosRect.X = PPMGlobals.Blocker_Pos.X;
                        KgPosRect.Y = PPMGlobals.Blocker_Pos.Y;
                        KgPosRect.Width = PPMGlobals.BlGr.X;
                        KgPosRect.Height = PPMGlobals.BlGr.Y;              //  Quadr. reicht
                        LoeschAnsicht = Rectangle.Union(LoeschAnsicht, KgPosRect);
                    }
                    // Adding the previous frame's area repaints the places objects left, e.g. a
                    // 20×20 square moving from x 10 to x 15 gives an area 25 wide from x 10.
                    DD_AusgabeRect = Rectangle.Union(LoeschAnsicht, DD_AusgabeRect);
                }

                // Old composite is released before a new one of the current area's size is made.
                if (DD_Ausgabebitmap != null) { DD_Ausgabebitmap.Dispose(); DD_Ausgabebitmap = null; }                          //  zum Destructor
                if (DD_Ausgabegrafik != null) { DD_Ausgabegrafik.Dispose(); DD_Ausgabegrafik = null; }                          //  zum Destructor
                DD_Ausgabebitmap = new Bitmap(DD_AusgabeRect.Width, DD_AusgabeRect.Height);
                DD_Ausgabegrafik = Graphics.FromImage(DD_Ausgabebitmap);
                BmAttr = new ImageAttributes();


                k_Rect.X = 0; k_Rect.Y = 0; k_Rect.Width = DD_AusgabeRect.Width; k_Rect.Height = DD_AusgabeRect.Height;
                // Background for the area is copied from the same screen position of BasisBitmap.
                DD_Ausgabegrafik.DrawImage(BGlobals.BasisBitmap, k_Rect, DD_AusgabeRect.Left, DD_AusgabeRect.Top, DD_AusgabeRect.Width, DD_AusgabeRect.Height, GraphicsUnit.Pixel, BmAttr);

                // Object bitmaps are redrawn first so the blits below use this frame's rotation.
                Rotation_MT(PPMGlobals.MT_Ablauf, KgListe, LIndex); // MultiThread Rotation

                // From the largest Z down to the smallest, so nearer objects cover farther ones.
                for (t = LIndex; t >= 0; t--)
                {
                    Kugel = (PPMKUGEL)KgListe[t];
                    if (Kugel.Ausgeben == true)                                                        // Zeichen + letzte Bildnnnn im Merker
                    {
                        k_Rect.X = Kugel.GrafikPos.X - DD_AusgabeRect.Left;
                        k_Rect.Y = Kugel.GrafikPos.Y - DD_AusgabeRect.Top;
                        k_Rect.Width = Kugel.Dm;
                        k_Rect.Height = Kugel.Dm;
                        BmAttr.SetColorKey(Color.White, Color.White);

                        DD_Ausgabegrafik.DrawImage(Kugel.BmKugel, k_Rect, 0, 0, Kugel.Dm, Kugel.Dm, GraphicsUnit.Pixel, BmAttr);
                    }
                }

                if (PPMGlobals.Mit_Blocker)
                {
                    k_Rect.X = PPMGlobals.Blocker_Pos.X - DD_AusgabeRect.Left;
                    k_Rect.Y = PPMGlobals.Blocker_Pos.Y - DD_AusgabeRect.Top;
                    k_Rect.Width = PPMGlobals.BlGr.X;
                    k_Rect.Height = PPMGlobals.BlGr.Y;
                    DD_Ausgabegrafik.FillRectangle(PPMGlobals.HatchBrush, k_Rect);
                }

                // Waits for the vertical retrace before the screen blit when synchronised output
                // is on.
                if (PPMGlobals.SynchronSignal)
                    PPMGlobals.DDraw.WfVertRetrace();

                BmAttr.ClearColorKey();
                BGlobals.GDIPlus.DrawImage(DD_Ausgabebitmap, DD_AusgabeRect, 0, 0, DD_AusgabeRect.Width, DD_AusgabeRect.Height, GraphicsUnit.Pixel, BmAttr);
                BmAttr.Dispose();

                // This frame's object area becomes the erase area for the next frame.
                DD_AusgabeRect = LoeschAnsicht;
            }
            catch (Exception e)
            {
                // On failure the output area is restored and the exception logged, without setting
                // Fehler.
                DD_AusgabeRect = DrawRect;
                BGlobals.BPrj.Ausnahmeprotokollierung(e, true);
            }
        }

        private void Rotation_MT(bool MT_Ablauf, object[] KgListe, int LIndex)
        {
            // Nothing to rotate when the sorted list is empty.
            if (LIndex < 0) { return; }
            Rotation_seriell(KgListe, LIndex); //alle anstehenden Objekte werden gedreht
        }

        /// <summary>
        /// Each listed object's BmKugel is cleared to white, the colour used as transparent when
        /// blitting, before Rotation draws into it.
        /// </summary>
        private void Rotation_seriell(object[] KgListe, int LIndex)
        {
            for (; LIndex >= 0; LIndex--)
            {
                Kugel = (PPMKUGEL)KgListe[LIndex];
                HzGrBitmap = Graphics.FromImage(Kugel.BmKugel);
                HzGrBitmap.Clear(Color.White);
                Rotation(Kugel, HzGrBitmap);
                HzGrBitmap.Dispose();
                HzGrBitmap = null;
            }
        }

        /// <summary>
        /// Advances the object's rotation angles and redraws its shape when it is shown or a
        /// rotation reset is pending; bit 0 of Konstruktor requests such a reset once and is
        /// cleared at the end.
        /// </summary>
        private void Rotation(PPMKUGEL PPMKugel, Graphics KgGrBitmap) //Rotationparameter aktualisieren
        {
            try
            {
                bool rot_re = (PPMKugel.Konstruktor & 1) != 0 || PPMGlobals.Neue_Drehachse;

                if (PPMKugel.Ausgeben | rot_re)
                {
                    // Zoom falls linearly with the bitmap step: full Raumtiefe_dynamisch.Y at step
                    // 0 and 0 at the last step, e.g. Y 1000, 5 steps, step 2: 1000 - 2000 / 4 =
                    // 500.
                    int Zoom = PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMKugel.MemDCIndex * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / (Kgform_BmAnz - 1);
                    Point3D HzBlickrichtung;

                    PPMobile.PPMDrawObj_MT.Draw_Objekt(PPMGlobals.MT_Ablauf, PPMKugel, PPMGlobals.int_Arithmetik, KgGrBitmap, null, Objekt_Nr[PPMKugel.Kugelform], new Point(PPMKugel.Dm, PPMKugel.Dm), rot_re, PPMKugel.Rotat_Winkel, Zoom, PPMGlobals.KugelRect, ref PPMKugel.Drehrichtung, PPMGlobals.Drehachse, out HzBlickrichtung);

                    // The first object's view direction is normalized and kept for viewer
                    // placement in Positionsmodus 4.
                    if (PPMKugel == First)  // nur fuer die erste Kugel
                    {
                        //fuer Showablauf und MehrKGTransformation
                        float Faktor = (float)(Math.Sqrt(HzBlickrichtung.X * HzBlickrichtung.X + HzBlickrichtung.Y * HzBlickrichtung.Y + HzBlickrichtung.Z * HzBlickrichtung.Z));
                        First_World_Vektor.X = HzBlickrichtung.X / Faktor;
                        First_World_Vektor.Y = HzBlickrichtung.Y / Faktor;
                        First_World_Vektor.Z = HzBlickrichtung.Z / Faktor;
                    }
                }

                // Rotation speed is rebuilt from PPMGlobals.Rotation times 1.571 along the
                // direction Drehrichtung, optionally scaled by the object's Rotat_random.
                if (PPMGlobals.Neue_Rotation | rot_re)
                {
                    PPMKugel.RfBasisbetrag = PPMGlobals.Rotation * 1.571f;
                    PPMKugel.Rotationsfaktor.X = PPMKugel.RfBasisbetrag * PPMKugel.Drehrichtung.X;
                    PPMKugel.Rotationsfaktor.Y = PPMKugel.RfBasisbetrag * PPMKugel.Drehrichtung.Y;
                    PPMKugel.Rotationsfaktor.Z = PPMKugel.RfBasisbetrag * PPMKugel.Drehrichtung.Z;

                    if (PPMGlobals.Rotat_Zufall)
                    { PPMKugel.Rotationsfaktor.X *= PPMKugel.Rotat_random; PPMKugel.Rotationsfaktor.Y *= PPMKugel.Rotat_random; PPMKugel.Rotationsfaktor.Z *= PPMKugel.Rotat_random; }
                }

                // Each call adds a 1/PPM_Aufruf_Anz share of the speed; the loops bring each angle
                // back into -6.283..6.283, e.g. 6.5 becomes 0.217.
                PPMKugel.Rotat_Winkel.X += PPMKugel.Rotationsfaktor.X / PPMobile.PPM_Aufruf_Anz;  // Winkelaenderung (-pi..pi)

                if (PPMKugel.Rotat_Winkel.X > 0)
                    while (PPMKugel.Rotat_Winkel.X > 6.283f)
                        PPMKugel.Rotat_Winkel.X -= 6.283f;
                if (PPMKugel.Rotat_Winkel.X < 0)
                    while (PPMKugel.Rotat_Winkel.X < -6.283f)
                        PPMKugel.Rotat_Winkel.X += 6.283f;

                PPMKugel.Rotat_Winkel.Y += PPMKugel.Rotationsfaktor.Y / PPMobile.PPM_Aufruf_Anz;
                if (PPMKugel.Rotat_Winkel.Y > 0)
                    while (PPMKugel.Rotat_Winkel.Y > 6.283f)
                        PPMKugel.Rotat_Winkel.Y -= 6.283f;
                if (PPMKugel.Rotat_Winkel.Y < 0)
                    while (PPMKugel.Rotat_Winkel.Y < -6.283f)
                        PPMKugel.Rotat_Winkel.Y += 6.283f;

                PPMKugel.Rotat_Winkel.Z += PPMKugel.Rotationsfaktor.Z / PPMobile.PPM_Aufruf_Anz;
                if (PPMKugel.Rotat_Winkel.Z > 0)
                    while (PPMKugel.Rotat_Winkel.Z > 6.283f)
                        PPMKugel.Rotat_Winkel.Z -= 6.283F;
                if (PPMKugel.Rotat_Winkel.Z < 0)
                    while (PPMKugel.Rotat_Winkel.Z < -6.283f)
                        PPMKugel.Rotat_Winkel.Z += 6.283F;

                // The mask also clears bit 31 besides bit 0.
                PPMKugel.Konstruktor &= 0x7FFFFFFE; //Bit 0 wird geloescht
            }
            catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, true); }
        }

        /// <summary>
        /// Draws the objects directly into BasisBitmap, optionally overlays the room graphics, and
        /// copies the centred Spielfeld_d square of it to the screen.
        /// </summary>
        private void Basisbitmap_Grafikausgabe(object[] KgListe, int LIndex)
        {
            Rectangle k_Rect = new Rectangle();

            // Disposed in the finally block whether or not drawing fails.
            Graphics HzDDGrafik = Graphics.FromImage(BGlobals.BasisBitmap);

            try
            {
                ImageAttributes BmAttr = new ImageAttributes();
                Rotation_MT(PPMGlobals.MT_Ablauf, KgListe, LIndex);

                for (int t = LIndex; t >= 0; t--)
                {
                    Kugel = (PPMKUGEL)KgListe[t];
                    if (Kugel.Ausgeben == true)                                                        // Zeichen + letzte Bildnnnn im Merker
                    {
                        k_Rect.X = Kugel.GrafikPos.X;
                        k_Rect.Y = Kugel.GrafikPos.Y;
                        k_Rect.Width = Kugel.Dm;
                        k_Rect.Height = Kugel.Dm;
                        BmAttr.SetColorKey(Color.White, Color.White);

                        HzDDGrafik.DrawImage(Kugel.BmKugel, k_Rect, 0, 0, Kugel.Dm, Kugel.Dm, GraphicsUnit.Pixel, BmAttr);
                    }
                }

                // In rotating room mode 1 the room graphics are drawn over the objects unless
                // Raumgrafik is 3.
                if (PPMGlobals.Raumrotation && PPMGlobals.Positionsmodus == 1 && PPMGlobals.Raumgrafik != 3)
                    PPMGlobals.Perpetuum_Mobile.PPMShowraum.SRGrafik_zeichnen(HzDDGrafik, PPMGlobals.Perpetuum_Mobile.PPMShowraum.Raumfaktorfloat, PPMGlobals.Perpetuum_Mobile.PPMShowraum.Farbwechsel_Param, false);

                if (PPMGlobals.Mit_Blocker)
                {
                    k_Rect.X = PPMGlobals.Blocker_Pos.X;
                    k_Rect.Y = PPMGlobals.Blocker_Pos.Y;
                    k_Rect.Width = PPMGlobals.BlGr.X;
                    k_Rect.Height = PPMGlobals.BlGr.Y;
                    HzDDGrafik.FillRectangle(PPMGlobals.HatchBrush, k_Rect);
                }

                if (PPMGlobals.SynchronSignal) PPMGlobals.DDraw.WfVertRetrace();
                // Same centred square as the rotating-room area of Bitmap_Grafikausgabe, used as
                // both source and target.
                k_Rect.X = PPMGlobals.KugelRect.X + PPMGlobals.KugelRect.Width / 2 - PPMGlobals.Spielfeld_d / 2;
                k_Rect.Y = PPMGlobals.KugelRect.Y + PPMGlobals.KugelRect.Height / 2 - PPMGlobals.Spielfeld_d / 2;
                k_Rect.Size = new Size(PPMGlobals.Spielfeld_d, PPMGlobals.Spielfeld_d);

                BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, k_Rect, k_Rect, GraphicsUnit.Pixel);
                BmAttr.Dispose();

            }
            catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, true); }
            finally { HzDDGrafik.Dispose(); }
        }

        /// <summary>
        /// For each listed object back to front, builds a patch of its old and new squares and
        /// blits it straight to the screen; the patches are released afterwards by
        /// Grafikausgabe_Ende.
        /// </summary>
        private void Bildschirm_Grafikausgabe(int LIndex, object[] KgListe)
        {
            int t;

            try
            {
                System.Drawing.Imaging.ImageAttributes BmAttr = new ImageAttributes();

                Rotation_MT(PPMGlobals.MT_Ablauf, KgListe, LIndex);

                if (PPMGlobals.SynchronSignal)
                    PPMGlobals.DDraw.WfVertRetrace();

                for (t = LIndex; t >= 0; t--)
                {
                    Kugel = (PPMKUGEL)KgListe[t];
                    // Bitmap_Ueberlagerung reads the cursor set just above, so that assignment
                    // must stay before this call.
                    Bitmap_Ueberlagerung(LIndex, KgListe);
                    if (Kugel.BmAusgabe != null)
                        BGlobals.GDIPlus.DrawImage(Kugel.BmAusgabe, Kugel.AusgabeBmRect, 0, 0, Kugel.AusgabeBmRect.Width, Kugel.AusgabeBmRect.Height, GraphicsUnit.Pixel, BmAttr);
                }
                Grafikausgabe_Ende();
                BmAttr.Dispose();
            }
            catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, true); }
        }

        /// <summary>
        /// Builds Kugel.BmAusgabe over the union of the object's old and new squares: background
        /// from BasisBitmap, then overlapping farther objects at their new squares, the object
        /// itself, and overlapping nearer objects at their old squares.
        /// </summary>
        private void Bitmap_Ueberlagerung(int LIndex, object[] KgListe)   // nur fuer LIndex=0, also nur eine Kugel, mithilfe des ZB-Algorithmus
        {
            bool LoeschAnsicht = true;
            Rectangle Alt_und_Neu;
            Rectangle KgPosRectAlt = new Rectangle(), KgPosRectNeu = new Rectangle(), HzImageRectLage = new Rectangle(), HzGrafLage = new Rectangle();
            ImageAttributes BmAttr = new ImageAttributes();

            // Old square uses the previous diameter DmAlt when the size changed, otherwise the
            // current Dm.
            if (Kugel.Loeschen) // aus Differenz vorliegender Rechtecke die geloeschten holen
            {
                if (Kugel.DmNeuMerker)
                {
                    KgPosRectAlt.X = Kugel.GrafikPosAlt.X;
                    KgPosRectAlt.Y = Kugel.GrafikPosAlt.Y;
                    KgPosRectAlt.Width = Kugel.DmAlt;
                    KgPosRectAlt.Height = Kugel.DmAlt;
                }
                else
                {
                    KgPosRectAlt.X = Kugel.GrafikPosAlt.X;
                    KgPosRectAlt.Y = Kugel.GrafikPosAlt.Y;
                    KgPosRectAlt.Width = Kugel.Dm;
                    KgPosRectAlt.Height = Kugel.Dm;
                }
            }

            if (Kugel.Ausgeben) // aus Differenz vorliegender Rechtecke die neuen holen
            {
                KgPosRectNeu.X = Kugel.GrafikPos.X;
                KgPosRectNeu.Y = Kugel.GrafikPos.Y;
                KgPosRectNeu.Width = Kugel.Dm;
                KgPosRectNeu.Height = Kugel.Dm;
                // If only one of old and new applies, the other is set equal to it, so the union
                // is that single square.
                if (!Kugel.Loeschen) KgPosRectAlt = KgPosRectNeu;
            }
            else KgPosRectNeu = KgPosRectAlt;

            Alt_und_Neu = Rectangle.Union(KgPosRectNeu, KgPosRectAlt);

            Kugel.AusgabeBmRect = Alt_und_Neu;
            Kugel.BmAusgabe = new Bitmap(Alt_und_Neu.Width, Alt_und_Neu.Height);
            HzGrBitmap = Graphics.FromImage(Kugel.BmAusgabe);
            HzGrafLage.X = HzGrafLage.Y = 0;
            HzGrafLage.Width = Alt_und_Neu.Width;
            HzGrafLage.Height = Alt_und_Neu.Height;
            HzGrBitmap.DrawImage(BGlobals.BasisBitmap, HzGrafLage, Alt_und_Neu.X, Alt_und_Neu.Y, Alt_und_Neu.Width, Alt_und_Neu.Height, GraphicsUnit.Pixel, BmAttr);

            // LoeschAnsicht stays true for entries farther than Kugel and turns false once Kugel
            // itself is reached.
            for (; LIndex >= 0; LIndex--) //von der tiefsten Kugel in KgListe beginnen
            {
                PPMKUGEL HzKg = (PPMKUGEL)KgListe[LIndex];

                if (HzKg == Kugel) // zaehlend hinunterwandernde Kugel erreicht, testende steht jetzt davor, weitere werden nicht untersucht
                {
                    LoeschAnsicht = false;
                    if (Kugel.Ausgeben) // Kugel wird links-unten-verschoben gezeichnet, man sieht, wie sie aus diesem Feld entnommen wurde
                    {
                        // Position of the new square relative to the patch origin.
                        HzImageRectLage.X = KgPosRectNeu.Left - Alt_und_Neu.Left;
                        HzImageRectLage.Y = KgPosRectNeu.Top - Alt_und_Neu.Top;
                        HzImageRectLage.Width = KgPosRectNeu.Width;
                        HzImageRectLage.Height = KgPosRectNeu.Height;

                        BmAttr.SetColorKey(Color.White, Color.White);
                        HzGrBitmap.DrawImage(Kugel.BmKugel, HzImageRectLage, 0, 0, KgPosRectNeu.Width, KgPosRectNeu.Height, GraphicsUnit.Pixel, BmAttr);
                    }
                    continue; //for-Schleife
                }
                else
                {
                    // Farther objects use their current square; nearer ones use their old square
                    // with DmAlt or Dm as above.
                    if (LoeschAnsicht) // Ruecklaeufig Teile der Neuansichten tieferliegender Kugeln
                    {
                        KgPosRectAlt.X = HzKg.GrafikPos.X;
                        KgPosRectAlt.Y = HzKg.GrafikPos.Y;
                        KgPosRectAlt.Width = HzKg.Dm;
                        KgPosRectAlt.Height = HzKg.Dm;
                    }
                    else if (HzKg.DmNeuMerker)
                    {
                        KgPosRectAlt.X = HzKg.GrafikPosAlt.X;
                        KgPosRectAlt.Y = HzKg.GrafikPosAlt.Y;
                        KgPosRectAlt.Width = HzKg.DmAlt;
                        KgPosRectAlt.Height = HzKg.DmAlt;
                    }
                    else
                    {
                        KgPosRectAlt.X = HzKg.GrafikPosAlt.X;
                        KgPosRectAlt.Y = HzKg.GrafikPosAlt.Y;
                        KgPosRectAlt.Width = HzKg.Dm;
                        KgPosRectAlt.Height = HzKg.Dm;
                    }

                    // Strict overlap test, so squares that only touch at an edge are not redrawn.
                    if (Alt_und_Neu.Left < KgPosRectAlt.Right && Alt_und_Neu.Right > KgPosRectAlt.Left && Alt_und_Neu.Top < KgPosRectAlt.Bottom && Alt_und_Neu.Bottom > KgPosRectAlt.Top)
                    {   // eine uebergeordnete Kugel ist im Showraum vorhanden oder wurde hineingezaehlt, die Zeichnung muss neu erfolgen
                        // Farther objects are drawn only if shown this frame, nearer ones only if
                        // they have an old image to restore.
                        if ((LoeschAnsicht && HzKg.Ausgeben) || (!LoeschAnsicht && HzKg.Loeschen)) // ein geloeschtes tiefergelegenes Bild ist in der Sortierung uebersprungen worden, also auch nicht zeichnen
                        {
                            // Farther objects, and nearer ones without a size change, use BmKugel;
                            // nearer ones whose size changed use BmKugelAlt.
                            if (LoeschAnsicht || (!LoeschAnsicht && !HzKg.DmNeuMerker)) // neue oder Showraumansicht teilweise ohne geloeschter Ansicht
                            {
                                HzImageRectLage.X = KgPosRectAlt.Left - Alt_und_Neu.Left;
                                HzImageRectLage.Y = KgPosRectAlt.Top - Alt_und_Neu.Top;
                                HzImageRectLage.Width = KgPosRectAlt.Width;
                                HzImageRectLage.Height = KgPosRectAlt.Height;
                                BmAttr.SetColorKey(Color.White, Color.White);
                                HzGrBitmap.DrawImage(HzKg.BmKugel, HzImageRectLage, 0, 0, KgPosRectAlt.Width, KgPosRectAlt.Height, GraphicsUnit.Pixel, BmAttr);
                            }
                            else // nur Teilnettoansichten
                            {
                                HzImageRectLage.X = KgPosRectAlt.Left - Alt_und_Neu.Left;
                                HzImageRectLage.Y = KgPosRectAlt.Top - Alt_und_Neu.Top;
                                HzImageRectLage.Width = KgPosRectAlt.Width;
                                HzImageRectLage.Height = KgPosRectAlt.Height;
                                BmAttr.SetColorKey(Color.White, Color.White);
                                HzGrBitmap.DrawImage(HzKg.BmKugelAlt, HzImageRectLage, 0, 0, KgPosRectAlt.Width, KgPosRectAlt.Height, GraphicsUnit.Pixel, BmAttr);
                            }
                        }
                        continue; //for-Schleife
                    }
                    continue; //for-Schleife
                }
            }
            // The patch bitmap itself is kept in Kugel.BmAusgabe for the blit and disposed later.
            HzGrBitmap.Dispose();
            HzGrBitmap = null;
            BmAttr.Dispose();
        }

        /// <summary>
        /// Disposes every node's screen patch after all blits of the frame and sets it to null.
        /// </summary>
        private void Grafikausgabe_Ende()
        {
            Kugel = First;
            while (Kugel != null)
            {
                if (Kugel.BmAusgabe != null) { Kugel.BmAusgabe.Dispose(); Kugel.BmAusgabe = null; }
                Kugel = Kugel.Next;
            }
        }
    }
}
