/*
 * Tests the animation core of the running program. Gesperrt holds the program's lock through
 * ThreadSynchroStart and ThreadSynchroEnde, which stops the program thread; under that lock Bilder
 * calls PPMobile() directly, so the tests advance frames one at a time with no race against the
 * animation. Ins_Bild points the shared GDIPlus target at a bitmap for the length of one call, so
 * a frame's screen output can be read pixel by pixel. Mit_Kugeln sets the ball count and turns
 * gravity off for a test, then restores both. Each test puts back the settings it changed, mostly
 * in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using zenraTra;
using static PPM.Tests.Programmlauf;
using static zenraTra.BASIS_GLOBALS;

namespace PPM.Tests
{
    // Animationskern: PPMOBILE, PPMKUGELZSST, PPMDRAWOBJECT_MT im laufenden Programm
    public class KernTests
    {
        // ### Hilfen ###

        // unter der Sperre des Programms (der Programm-Thread wartet so lange); darin kein Ui(...)
        static void Gesperrt(PERPETUUM_MOBILE pm, Action Aufruf)
        {
            // The lock is taken outside try, so if taking it fails, ThreadSynchroEnde is not
            // called for a lock that was never held.
            pm.ThreadSynchroStart();
            try { Aufruf(); }
            finally { pm.ThreadSynchroEnde(); }
        }

        // n Bilder, wie Programm() sie aufruft (nur unter der Sperre)
        static void Bilder(PERPETUUM_MOBILE pm, int n)
        {
            // Each call computes and draws one frame, the same step the program loop performs.
            for (int i = 0; i < n; i++)
                pm.PPMobile.PPMobile();
        }

        // das Fensterbild als Bitmap: die Ausgabe des Aufrufs geht in Schirm, wie bei den Schaltflaechen des Dialogs (nur unter der Sperre)
        static void Ins_Bild(BASIS_GLOBALS bg, Bitmap Schirm, Action Aufruf)
        {
            // The original Graphics is saved and restored in finally even if Aufruf throws; the
            // temporary Graphics is disposed when the using block ends.
            Graphics Bildschirm = bg.GDIPlus;
            using (Graphics gr = Graphics.FromImage(Schirm))
            {
                bg.GDIPlus = gr;
                try { Aufruf(); }
                finally { bg.GDIPlus = Bildschirm; }
            }
        }

        // n Kugeln ohne Schwerkraft unter der Sperre, danach Einstellungen zurueck
        static void Mit_Kugeln(PERPETUUM_MOBILE pm, int n, Action<PPMOBILE_GLOBALS> Test)
        {
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Ball count and gravity are saved outside the lock and written back in the inner
            // finally while the lock is still held.
            int Kmax = g.Kugelmax;
            bool Sk = g.Mit_Schwerkraft;
            Gesperrt(pm, () =>
            {
                try
                {
                    g.Kugelmax = n;
                    g.Mit_Schwerkraft = false;
                    // One frame applies the new ball count before Test sees the balls.
                    Bilder(pm, 1);
                    Test(g);
                }
                finally
                {
                    g.Kugelmax = Kmax;
                    g.Mit_Schwerkraft = Sk;
                }
            });
        }

        static bool Im_Raum(PPMOBILE_GLOBALS g, PPMKUGEL k)
        {
            Rectangle r = g.KugelRect;
            // X and Y must fit the ball's full diameter inside KugelRect; Z must lie between one
            // diameter and Raumtiefe.Y.
            return k.Pos.X >= r.Left && k.Pos.X + k.Kugel_d_Decke <= r.Right && k.Pos.Y >= r.Top && k.Pos.Y + k.Kugel_d_Decke <= r.Bottom
                && k.Pos.Z >= k.Kugel_d_Decke && k.Pos.Z <= g.Raumtiefe.Y;
        }

        // Kugel ausserhalb der Kugelliste fuer Getroffen
        static PPMKUGEL Kugel(PERPETUUM_MOBILE pm, BASIS_GLOBALS bg, int x, int y, int z, float vx)
        {
            // The ball is built with the program's own globals and ball manager but is not added
            // to the ball list, so Getroffen sees it only through the list the test passes in.
            PPMKUGEL k = new PPMKUGEL(bg, pm.PPMGlobals, pm.PPMobile.PPMKgVw, null, true, 0, 20, 20);
            k.Pos = new Point3D(x, y, z);
            k.Bb_v = new PointF3D(vx, 0f, 0f);
            // Unit direction along X with speed magnitude 1; the sign of vx sets the direction.
            k.Bb_v_Betrag = 1f;
            return k;
        }

        // Bild eines Objekts auf farbigem Grund, wie Rotation() es zeichnet
        static Bitmap Objektbild(PERPETUUM_MOBILE pm, int Nr, PointF3D Winkel, bool ganzzahlig, out Point3D Rdy, int D = 64)
        {
            // D by D bitmap, 64 unless the caller gives another size.
            Bitmap Bild = new Bitmap(D, D);
            Point3D dr = new Point3D(), r = new Point3D();
            using (Graphics gr = Graphics.FromImage(Bild))
            {
                // A magenta background makes untouched pixels countable; white cannot serve for
                // this, since it is the transparency key.
                gr.Clear(Color.Magenta);
                // Draws under the lock using the first ball and the program's rotation axis; the
                // viewing direction comes back through r.
                Gesperrt(pm, () => pm.PPMDrawObj_MT.Draw_Objekt(false, pm.PPMobile.PPMKgVw.First, ganzzahlig, gr, null, Nr,
                    new Point(D, D), false, Winkel, 0, pm.PPMGlobals.KugelRect, ref dr, pm.PPMGlobals.Drehachse, out r));
            }
            Rdy = r;
            return Bild;
        }

        static int Zaehle(Bitmap b, Func<int, int, bool> Punkt)
        {
            // Walks all pixels through one flat index i with x = i % Width and y = i / Width; on a
            // 64-wide bitmap, i = 130 is (2, 2).
            return Enumerable.Range(0, b.Width * b.Height).Count(i => Punkt(i % b.Width, i / b.Width));
        }

        // ganze Grad, damit die Tabelle denselben Winkel trifft
        static float Grad(int a) { return a / PPMOBILE_GLOBALS.PPMBOGENWERTFAKTOR + Math.Sign(a) * 0.0002f; }
        /// <summary>
        /// Four angle sets: all zero, then three that mix positive and negative whole degrees,
        /// including some beyond 180.
        /// </summary>
        static readonly PointF3D[] Winkelliste = { new PointF3D(0f, 0f, 0f), new PointF3D(Grad(40), Grad(-70), Grad(143)),
            new PointF3D(Grad(-166), Grad(235), Grad(-23)), new PointF3D(Grad(100), Grad(1), Grad(355)) };

        // ### Ablauf ###

        [Fact]
        public void Kugeln_erscheinen_fliegen_und_drehen_sich()
        {
            // Bereit supplies the running program.
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Speed and rotation must be above zero, otherwise the later checks that positions and
            // angles changed could not pass.
            Assert.True(g.Kugel_v > 0 && g.Rotation > 0);
            Point3D[] Pos = null;
            PointF3D[] Winkel = null;
            Gesperrt(pm, () =>
            {
                List<PPMKUGEL> k = Kugeln(pm);
                // Every configured ball exists, lies inside the room and has its image.
                Assert.Equal(g.Kugelmax, k.Count);
                Assert.All(k, kg => Assert.True(Im_Raum(g, kg) && kg.BmKugel != null));
                // Positions and angles are copied under the lock so they can be compared with the
                // state after the program thread has run.
                Pos = k.Select(kg => kg.Pos).ToArray();
                Winkel = k.Select(kg => kg.Rotat_Winkel).ToArray();
            });
            Thread.Sleep(600);  // der Programm-Thread laesst die Kugeln fliegen
            Gesperrt(pm, () =>
            {
                List<PPMKUGEL> k = Kugeln(pm);
                for (int i = 0; i < k.Count; i++)
                {
                    Assert.True(Im_Raum(g, k[i]));
                    // Each ball must have moved and turned, and have a nonzero turning direction.
                    Assert.NotEqual(Pos[i], k[i].Pos);
                    Assert.NotEqual(Winkel[i], k[i].Rotat_Winkel);
                    Assert.NotEqual(new Point3D(), k[i].Drehrichtung);
                }
            });
        }

        [Fact]
        public void Kugel_prallt_von_jeder_Wand_ab()
        {
            PERPETUUM_MOBILE pm = Bereit();
            Mit_Kugeln(pm, 1, g =>
            {
                PPMKUGEL k = pm.PPMobile.PPMKgVw.First;
                Rectangle r = g.KugelRect;
                int d = k.Kugel_d_Decke, T = g.Raumtiefe.Y;
                // Centre start coordinates: with r.Left 0, r.Width 400 and d 20, mx = 0 + 380 / 2
                // = 190; mz is the middle of the Z range from d to T.
                int mx = r.Left + (r.Width - d) / 2, my = r.Top + (r.Height - d) / 2, mz = (T + d) / 2;
                // Wand 1 links, 2 rechts, 3 oben, 4 unten, 5 hinten, 6 vorn: dicht davor, Richtung darauf zu
                var Faelle = new (int Wand, Point3D Pos, PointF3D v)[]
                {
                    (1, new Point3D(r.Left + 1, my, mz), new PointF3D(-1f, 0f, 0f)),
                    (2, new Point3D(r.Right - d - 1, my, mz), new PointF3D(1f, 0f, 0f)),
                    (3, new Point3D(mx, r.Top + 1, mz), new PointF3D(0f, -1f, 0f)),
                    (4, new Point3D(mx, r.Bottom - d - 1, mz), new PointF3D(0f, 1f, 0f)),
                    (5, new Point3D(mx, my, T - 1), new PointF3D(0f, 0f, 1f)),
                    (6, new Point3D(mx, my, d + 1), new PointF3D(0f, 0f, -1f)),
                };
                // Each case places the ball close to one wall and moves it straight toward that
                // wall.
                foreach (var f in Faelle)
                {
                    k.Pos = f.Pos;
                    k.Bb_v = f.v;
                    k.Bb_v_Betrag = 1f;
                    int n = 0;
                    // Steps at most 5 frames, stopping as soon as k.Wand reports the expected
                    // wall.
                    do Bilder(pm, 1); while (k.Wand != f.Wand && ++n < 5);
                    Assert.Equal(f.Wand, k.Wand);
                    // The dot product of the new velocity and the approach direction must be below
                    // -0.99, i.e. reversed; (1,0,0) turning into (-1,0,0) gives -1.
                    Assert.True(k.Bb_v.X * f.v.X + k.Bb_v.Y * f.v.Y + k.Bb_v.Z * f.v.Z < -0.99f, "Wand " + f.Wand);
                    // After the bounce the ball must still lie fully inside the room.
                    Assert.True(Im_Raum(g, k), "Wand " + f.Wand);
                }
            });
        }

        [Fact]
        public void Zwei_Kugeln_prallen_voneinander_ab()
        {
            PERPETUUM_MOBILE pm = Bereit();
            Mit_Kugeln(pm, 2, g =>
            {
                PPMKUGEL a = Kugeln(pm)[0], b = Kugeln(pm)[1];
                int cx = g.KugelRect.Left + g.KugelRect.Width / 2, cy = g.KugelRect.Top + g.KugelRect.Height / 2, cz = g.Raumtiefe.Y / 2;
                // Mitten auf einer Linie in X, 6 Pixel Luft, aufeinander zu
                a.Pos = new Point3D(cx - a.Kugel_d_Decke - 3, cy - a.Kugel_d_Decke / 2, cz + a.Kugel_d_Decke / 2);
                // Ball a spans cx - d - 3 to cx - 3 and b starts at cx + 3, which leaves 6 pixels
                // between them on one line in Y and Z.
                b.Pos = new Point3D(cx + 3, cy - b.Kugel_d_Decke / 2, cz + b.Kugel_d_Decke / 2);
                a.Bb_v = new PointF3D(1f, 0f, 0f);
                b.Bb_v = new PointF3D(-1f, 0f, 0f);
                a.Bb_v_Betrag = b.Bb_v_Betrag = 1f;
                int n = 0;
                // Steps at most 30 frames until either ball reports contact.
                do Bilder(pm, 1); while (!a.Kugelkontakt && !b.Kugelkontakt && ++n < 30);
                // Both balls must have reversed along X.
                Assert.True(a.Bb_v.X < -0.99f && b.Bb_v.X > 0.99f);
                // The left edges stay at least a diameter minus 2 apart, so the balls did not sink
                // into each other.
                Assert.True(b.Pos.X - a.Pos.X >= a.Kugel_d_Decke - 2);   // nicht ineinander
                Bilder(pm, 3);  // gehen auseinander, kein Festkleben
                // After three more frames both still move away from each other.
                Assert.True(a.Bb_v.X < 0f && b.Bb_v.X > 0f);
            });
        }

        [Fact]
        public void Schwerkraft_zieht_die_Kugel_nach_unten()
        {
            PERPETUUM_MOBILE pm = Bereit();
            Mit_Kugeln(pm, 1, g =>
            {
                PPMKUGEL k = pm.PPMobile.PPMKgVw.First;
                int y0 = g.KugelRect.Top + 2;
                // Runs the same throw once without and once with gravity, so only gravity explains
                // a difference between the two runs.
                foreach (bool an in new[] { false, true })
                {
                    g.Mit_Schwerkraft = an;
                    k.Pos = new Point3D(g.KugelRect.Left + 1, y0, g.Raumtiefe.Y / 2);
                    k.Bb_v = new PointF3D(1f, 0f, 0f);
                    k.Bb_v_Betrag = 1f;
                    // Set so that each run starts its gravity timing anew.
                    k.Sk_Startzeit_Init = true;
                    // Frames are stepped for one second of wall-clock time, so the number of
                    // frames depends on machine speed.
                    for (Stopwatch Uhr = Stopwatch.StartNew(); Uhr.ElapsedMilliseconds < 1000; )
                        Bilder(pm, 1);
                    // Only with gravity must the Y velocity exceed 0.05 and the ball fall by more
                    // than 2 pixels.
                    Assert.Equal(an, k.Bb_v.Y > 0.05f);
                    Assert.Equal(an, k.Pos.Y > y0 + 2);
                }
            });
        }

        [Fact]
        public void Jede_Objektart_wird_gezeichnet()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // The original object kind is restored in finally, with PPM_Init 2 requesting a
            // rebuild.
            int Art = g.Objekt_Art;
            try
            {
                // Kugeln 0-3, spitze Pyramiden 4-7, flache Pyramiden 8-11 (Kontrollkaestchen des Dialogs)
                foreach (int Bit in new[] { 1, 2, 4 })
                {
                    PPMOBILE alt = pm.PPMobile;
                    // Setting PPM_Init to 2 asks the program loop to rebuild with the new object
                    // kind.
                    Ui(() => { g.Objekt_Art = Bit; g.PPM_Init = 2; });
                    // Waits until the program has a new PPMOBILE instance, has finished
                    // initialising and has created all balls.
                    Assert.True(Warten(() => pm.PPMobile != alt && g.PPM_Init == 0 && pm.PPMobile.PPMKgVw.Kugel_Anz == g.Kugelmax));
                    Thread.Sleep(100);
                    // First object number of the group: bit 1 gives 0, bit 2 gives 4, bit 4 gives
                    // 8.
                    int Erstes = Bit == 1 ? 0 : Bit == 2 ? 4 : 8;
                    Gesperrt(pm, () =>
                    {
                        foreach (PPMKUGEL k in Kugeln(pm))
                        {
                            // Objekt_Nr maps a ball's form index to its object number, which must
                            // fall inside the group chosen above.
                            int Nr = pm.PPMobile.PPMKgVw.Objekt_Nr[k.Kugelform];
                            Assert.InRange(Nr, Erstes, Erstes + 3);
                            int D = k.BmKugel.Width;
                            // More than an eighth of the image must be drawn, i.e. not white.
                            Assert.True(Zaehle(k.BmKugel, (x, y) => k.BmKugel.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) > D * D / 8, "Objekt " + Nr);
                            // The top-left corner stays white, the transparent background.
                            Assert.Equal(Color.White.ToArgb(), k.BmKugel.GetPixel(0, 0).ToArgb());
                        }
                    });
                }
                // Umriss von vorn: Kugel rund, Pyramide n-Eck; von der Seite: spitze hoch, flache niedrig
                Point3D Rdy;
                // About a quarter turn around X, so the object is seen from the side.
                PointF3D Seite = new PointF3D(1.571f, 0f, 0f);
                for (int Nr = 0; Nr < 12; Nr++)
                {
                    Bitmap v = Objektbild(pm, Nr, new PointF3D(), false, out Rdy);
                    // Share of the 64 by 64 image covered by the object from the front.
                    float Flaeche = Zaehle(v, (x, y) => v.GetPixel(x, y).ToArgb() != Color.Magenta.ToArgb()) / (64f * 64f);
                    Bitmap s = Objektbild(pm, Nr, Seite, false, out Rdy);
                    // Counts the rows that contain at least one object pixel in the side view.
                    int Hoehe = Enumerable.Range(0, 64).Count(y => Enumerable.Range(0, 64).Any(x => s.GetPixel(x, y).ToArgb() != Color.Magenta.ToArgb()));
                    // Spheres cover most of the image and nearly its full height; pointed pyramids
                    // less area but tall; flat pyramids low from the side.
                    if (Nr < 4) Assert.True(Flaeche > 0.7f && Hoehe > 56, "Kugel " + Nr);
                    else if (Nr < 8) Assert.True(Flaeche > 0.15f && Flaeche < 0.6f && Hoehe > 40, "spitz " + Nr);
                    else Assert.True(Flaeche > 0.15f && Flaeche < 0.7f && Hoehe < 24, "flach " + Nr);
                }
            }
            finally { Ui(() => { g.Objekt_Art = Art; g.PPM_Init = 2; }); }
        }

        [Fact]
        public void Ausgabemodi_zeichnen_dieselbe_Szene()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            BASIS_GLOBALS bg = BGlobals;
            int Modus = g.Grafikausgabemodus, Rot = g.Rotation;
            Bitmap[] Schirm = new Bitmap[3];
            try
            {
                // angehalten und ohne Drehung: die Szene bleibt stehen
                Gesperrt(pm, () => { bg.Pause = true; g.Rotation = 0; g.Neue_Rotation = true; g.Grafikausgabemodus = 0; g.Showraum_zeichnen = 1; Bilder(pm, 2); });
                Bitmap Raum = null;
                // A copy of the room image serves as the common background for all three modes.
                Gesperrt(pm, () => Raum = (Bitmap)bg.BasisBitmap.Clone());
                for (int m = 0; m < 3; m++)
                {
                    // Each mode gets its own copy of the room to draw on.
                    Schirm[m] = new Bitmap(Raum);
                    Gesperrt(pm, () =>
                    {
                        Ins_Bild(bg, Schirm[m], () =>
                        {
                            g.Grafikausgabemodus = m;
                            // Restarts the timing measurement and requests a full room redraw, so
                            // each mode starts from the same state.
                            g.PPM_AKNeu = true;
                            g.Showraum_zeichnen = 1;
                            Bilder(pm, 2);
                        });
                        if (m == 1)     // Grafikausgabe_Ende gibt die Bilder je Kugel frei
                            Assert.All(Kugeln(pm), k => Assert.Null(k.BmAusgabe));
                    });
                }
                Rectangle r = g.KugelRect;
                int Kugelpunkte = 0;
                // Every pixel of the ball area must be identical in all three modes.
                for (int x = r.Left; x < r.Right; x++)
                    for (int y = r.Top; y < r.Bottom; y++)
                    {
                        int p = Schirm[0].GetPixel(x, y).ToArgb();
                        Assert.Equal(p, Schirm[1].GetPixel(x, y).ToArgb());
                        Assert.Equal(p, Schirm[2].GetPixel(x, y).ToArgb());
                        // Pixels that differ from the plain room belong to balls.
                        if (p != Raum.GetPixel(x, y).ToArgb()) Kugelpunkte++;
                    }
                // More than 100 such pixels show that the balls were drawn at all.
                Assert.True(Kugelpunkte > 100);     // die Kugeln sind im Bild
            }
            finally
            {
                Gesperrt(pm, () => { g.Grafikausgabemodus = Modus; g.Rotation = Rot; g.Neue_Rotation = true; g.Showraum_zeichnen = 1; bg.Pause = false; });
            }
        }

        [Fact]
        public void Zuschauerpositionen_aus_dem_Menue()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            BASIS_GLOBALS bg = BGlobals;
            // The saved position mode is restored by clicking its menu item, and the output mode
            // under the lock.
            int alt = g.Positionsmodus, Modus = g.Grafikausgabemodus;
            try
            {
                // Testversion: ohne Showablauf zeigt jede Position den Raum von vorn, sie setzt den Zuhoerer
                Assert.False(g.Showablauf);
                // The floor rectangle from before the clicks; it must stay the same for every
                // position.
                Rectangle Boden = g.SrD.ShowraumBodenRect;
                for (int i = 0; i < 5; i++)
                {
                    // Menu items 0 to 4 select position modes 1 to 5.
                    Ui(() => g.ZuschauerpositionMenueItems[i].PerformClick());
                    Assert.Equal(i + 1, g.Positionsmodus);
                    Assert.True(Ui(() => g.ZuschauerpositionMenueItems[i].Checked));
                    // Waits until the redraw requested by the click is done.
                    Assert.True(Warten(() => g.Showraum_zeichnen == 0));
                    Assert.Equal(Boden, g.SrD.ShowraumBodenRect);
                }
                Gesperrt(pm, () =>
                {
                    bg.Pause = true;
                    g.Grafikausgabemodus = 0;   // Modus 2 zeichnet den Raum neu und setzt die Lage danach zurueck
                    // Fahrstuhl: der Zuhoerer faehrt in der Tiefe
                    g.Positionsmodus = 3;
                    // Two single frames in mode 3 must give different viewer depths.
                    Bilder(pm, 1);
                    int z = g.SrD.ZuschauerPos.Z;
                    Bilder(pm, 1);
                    Assert.NotEqual(z, g.SrD.ZuschauerPos.Z);
                    // erster Ball: der Zuhoerer fliegt mit (so an Direct3D_Listener), Blick in die Richtung der Kugel
                    g.Positionsmodus = 4;
                    // In mode 4 two frames place the viewer at the first ball.
                    Bilder(pm, 2);
                    PPMKUGEL k = pm.PPMobile.PPMKgVw.First;
                    // The viewer sits at the ball's position, one ball diameter less in Z.
                    Assert.Equal(new Point3D(k.Pos.X, k.Pos.Y, k.Pos.Z - k.Kugel_d_Decke), g.SrD.ZuschauerPos);
                    PointF3D v = g.SrD.ZuschauerB_v;
                    // The viewing direction must have length 1; the squared length is checked
                    // within 0.99 to 1.01.
                    Assert.InRange(v.X * v.X + v.Y * v.Y + v.Z * v.Z, 0.99f, 1.01f);
                });
            }
            finally
            {
                Gesperrt(pm, () => { bg.Pause = false; g.Grafikausgabemodus = Modus; });
                Ui(() => g.ZuschauerpositionMenueItems[alt - 1].PerformClick());
            }
        }

        [Fact]
        public void Raumgrafik_zeichnet_ihre_Waende()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            BASIS_GLOBALS bg = BGlobals;
            int alt = g.Raumgrafik, Modus = g.Grafikausgabemodus;
            try
            {
                // Mode 0 keeps the balls out of BasisBitmap, so only the room is sampled.
                Ui(() => g.Grafikausgabemodus = 0);     // Kugeln nicht in BasisBitmap
                List<int[]> Waende = new List<int[]>();
                // Menu items 1 to 4 select room graphics 1 to 4.
                for (int i = 1; i < 5; i++)
                {
                    Ui(() => g.RaumgrafikMenueItems[i].PerformClick());
                    Assert.Equal(i, g.Raumgrafik);
                    Assert.True(Warten(() => g.Showraum_zeichnen == 0));
                    Thread.Sleep(100);
                    // Raster ueber Waende, Decke und Boden (innen die Rueckwand)
                    Rectangle r = g.KugelRect;
                    int[] Bild = null;
                    // Samples a 40 by 40 grid inside the ball area with a 2-pixel margin; n = 41
                    // is column 1, row 1, i.e. x = r.Left + 2 + (r.Width - 4) / 40.
                    Gesperrt(pm, () => Bild = Enumerable.Range(0, 40 * 40).Select(n => bg.BasisBitmap.GetPixel(r.Left + 2 + n % 40 * (r.Width - 4) / 40,
                        r.Top + 2 + n / 40 * (r.Height - 4) / 40).ToArgb()).ToArray());
                    // Fewer than 40 of the 1600 samples may show the window's back colour, so the
                    // walls really fill the area.
                    Assert.True(Bild.Count(p => p == pm.BackColor.ToArgb()) < 40, "Raumgrafik " + i);
                    Waende.Add(Bild);
                }
                // Every pair of room graphics must differ in more than 400 of the 1600 samples, a
                // quarter of the grid.
                for (int i = 0; i < 4; i++)
                    for (int j = i + 1; j < 4; j++)
                        Assert.True(Enumerable.Range(0, 1600).Count(n => Waende[i][n] != Waende[j][n]) > 400, "Raumgrafik " + (i + 1) + "/" + (j + 1));
            }
            finally { Ui(() => { g.Grafikausgabemodus = Modus; g.Raumgrafik = alt; g.Showraum_zeichnen = 2; }); }
        }

        [Fact]
        public void Reaktionsspiel_ist_in_der_Testversion_gesperrt()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // das Kontrollkaestchen im Dialog ist gesperrt (DialogTests.Testversion_...), der Blocker aus:
            // er folgt weder der Maus noch den Pfeiltasten, keine Kugel wird gezaehlt
            Assert.False(g.Mit_Blocker);
            // The mouse pointer position is saved because the key event moves it; finally puts it
            // back.
            Point Blocker = g.Blocker_Pos, Zeiger = Ui(() => Cursor.Position);
            try
            {
                // A mouse move inside the ball area is sent to the panel handler.
                Ui(() => Rufe(pm, "PanelOnMouseMove", BGlobals.FormPanel, new MouseEventArgs(MouseButtons.None, 0, g.KugelRect.Left + 50, g.KugelRect.Top + 60, 0)));
                // The right arrow key goes to the form's key handler.
                Ui(() => Rufe(pm, "OnKeyDown", new KeyEventArgs(Keys.Right)));
                // The blocker must not have moved.
                Assert.Equal(Blocker, g.Blocker_Pos);
                // The pointer is expected to end up BlGr.X further to the right of where it was.
                Assert.Equal(Zeiger.X + g.BlGr.X, Ui(() => Cursor.Position.X));
                Thread.Sleep(200);
                // After 200 ms no ball has been counted.
                Assert.Equal(0, pm.PPMobile.Kugel_Hoch);
            }
            finally { Ui(() => Cursor.Position = Zeiger); }
        }

        // ### Regeln ###

        [Fact]
        public void Auftraege_der_Schleife_werden_verbraucht()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // PPM_Init (Ziffertaste 3: Kugelgroesse): einmal neu aufbauen, nicht in jedem Bild; der erste
            // Schritt zeichnet den ganzen Raum neu, kein Bild alter Kugeln (hier Magenta) bleibt stehen
            PPMOBILE alt = pm.PPMobile;
            BASIS_GLOBALS bg = BGlobals;
            // Size factor and output mode are saved; the size is later restored through its digit
            // key.
            int Gr = g.KgGrFaktor, Modus = g.Grafikausgabemodus;
            Rectangle r = g.KugelRect;
            try
            {
                Gesperrt(pm, () =>
                {
                    g.Grafikausgabemodus = 0;
                    Bilder(pm, 1);
                    // The copy of the room is filled magenta over the ball area, standing for old
                    // ball images on the screen.
                    using (Bitmap Schirm = new Bitmap(bg.BasisBitmap))
                    {
                        using (Graphics gr = Graphics.FromImage(Schirm))
                            gr.FillRectangle(Brushes.Magenta, r);
                        Ins_Bild(bg, Schirm, () =>
                        {
                            // The digit key and one program step both draw into the magenta copy.
                            Rufe(pm, "OnKeyDown", new KeyEventArgs(Keys.D3));
                            Rufe(pm, "Programm");
                        });
                        // The key set size factor 3, and the step rebuilt the animation as a new
                        // PPMOBILE instance.
                        Assert.Equal(3, g.KgGrFaktor);
                        Assert.NotSame(alt, pm.PPMobile);
                        alt = pm.PPMobile;
                        // No magenta pixel may remain, so the first step after the rebuild redrew
                        // the whole room.
                        Assert.Equal(0, Zaehle(Schirm, (x, y) => Schirm.GetPixel(x, y).ToArgb() == Color.Magenta.ToArgb()));
                    }
                });
            }
            finally { Ui(() => { g.Grafikausgabemodus = Modus; Rufe(pm, "OnKeyDown", new KeyEventArgs(Keys.D0 + Gr % 10)); }); }
            // Waits for the rebuild with the restored size.
            Assert.True(Warten(() => pm.PPMobile != alt && g.PPM_Init == 0 && g.KgGrFaktor == Gr));
            PPMOBILE neu = Ui(() => pm.PPMobile);
            Thread.Sleep(300);
            // After 300 ms the instance is still the same, so the rebuild happened only once.
            Assert.Same(neu, Ui(() => pm.PPMobile));
            // A freshly built animation starts at the minimum call count.
            Assert.Equal(PPMOBILE_GLOBALS.PPMAUFRUFMIN, neu.PPM_Aufruf_Anz);
            // Showraum_zeichnen: an Ausgabe uebergeben und zurueckgesetzt
            Gesperrt(pm, () =>
            {
                g.Showraum_zeichnen = 2;
                Bilder(pm, 1);
                // One frame must hand the redraw request on and reset it to 0.
                Assert.Equal(0, g.Showraum_zeichnen);
            });
        }

        [Fact]
        public void PPM_Aufruf_Anz_nie_unter_dem_Mindestwert()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Target wait time and the dynamic setting are saved and restored in finally, where
            // the measurement is also started anew.
            int Warte = g.Soll_Wartezeit, Dyn = g.Kv_dynamisch;
            try
            {
                // etwa 10 Bilder je Sekunde: gemessen wird nie unter PPMAUFRUFMIN; nach der neu begonnenen
                // Messung (PPM_AKNeu verbraucht) mitteln die Sekunden 2..5 den alten Wert heraus
                Gesperrt(pm, () => { g.Soll_Wartezeit = 100; g.Kv_dynamisch = Dyn & 0xFF; g.PPM_AKNeu = true; });
                Assert.True(Warten(() =>
                {
                    bool Fertig = false;
                    // Reads both values under the lock so they belong to the same frame.
                    Gesperrt(pm, () => Fertig = !g.PPM_AKNeu && pm.PPMobile.PPM_Sekunden >= 5);
                    return Fertig;
                }, 10000, false));
                Assert.Equal(PPMOBILE_GLOBALS.PPMAUFRUFMIN, pm.PPMobile.PPM_Aufruf_Anz);
                // With fixed speed the path per frame equals SpfGrmin / 6 / PPMAUFRUFMIN.
                Assert.Equal(g.SpfGrmin / 6f / PPMOBILE_GLOBALS.PPMAUFRUFMIN, pm.PPMobile.Kugelweg);
                // dynamisch: der Weg je Bild aendert sich mit der Zeit
                Ui(() => g.Kv_dynamisch = 256 | 4);
                HashSet<float> Wege = new HashSet<float>();
                // Takes 10 samples, 100 ms apart.
                for (int i = 0; i < 10; i++, Thread.Sleep(100))
                    Wege.Add(pm.PPMobile.Kugelweg);
                // More than three distinct path lengths, each above 0 and below twice the fixed
                // value.
                Assert.True(Wege.Count > 3 && Wege.All(w => w > 0f && w < 2f * g.SpfGrmin / 6f / PPMOBILE_GLOBALS.PPMAUFRUFMIN));
            }
            finally { Ui(() => { g.Soll_Wartezeit = Warte; g.Kv_dynamisch = Dyn; g.PPM_AKNeu = true; }); }
        }

        [Fact]
        public void Getroffen_prueft_genau_kuerzt_den_Schritt_und_lenkt_beide_um()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            BASIS_GLOBALS bg = BGlobals;
            // The impulsive setting is saved outside the lock and restored in finally while still
            // locked.
            bool Imp = g.Kv_impulsiv;
            Gesperrt(pm, () =>
            {
                try
                {
                    g.Kv_impulsiv = true;
                    PPMKUGELZSST Zsst = pm.PPMobile.PPMKgVw.PPMKgZsst;
                    // a and c move left, b moves right toward a; b lies 22 pixels to the right of
                    // a along X, c diagonally below to the right.
                    PPMKUGEL a = Kugel(pm, bg, 100, 100, 300, 1f), b = Kugel(pm, bg, 122, 100, 300, -1f), c = Kugel(pm, bg, 119, 119, 300, -1f);
                    // Different impulse values let the swap be seen after the collision.
                    a.KgZsImpulsiv = 0.3f;
                    b.KgZsImpulsiv = 0.9f;
                    PPMKUGEL vorher = null;
                    Point3D R = new Point3D(6, 0, 0);
                    // c: Rechtecke ueberlappen, Kugeln nicht; b: nach 2 Pixeln Beruehrung
                    PPMKUGEL[] Liste = { c, b, null, null };
                    // Stoss runs Getroffen with a's fields passed by reference, so R, speed,
                    // impulse and the last partner are updated in place.
                    Action Stoss = () => Zsst.Getroffen(Liste, 20, ref a.Pos, ref R, ref a.Bb_v, ref a.Bb_v_Betrag, ref a.KgZsImpulsiv, 10, ref vorher);
                    Stoss();
                    // The hit list is compacted: b, the one hit, comes first and c is dropped.
                    Assert.Same(b, Liste[0]);
                    Assert.Null(Liste[1]);
                    // The 6-pixel step is cut to 1 or 2 pixels, stopping at contact; Y and Z stay
                    // 0.
                    Assert.InRange(R.X, 1, 2);
                    Assert.Equal(0, R.Y + R.Z);
                    // Both balls reverse along X and keep speed 1, while c is unchanged.
                    Assert.True(a.Bb_v.X < -0.99f && b.Bb_v.X > 0.99f && a.Bb_v_Betrag == 1f && b.Bb_v_Betrag == 1f);
                    Assert.Equal(-1f, c.Bb_v.X);
                    // a and b exchange their impulse values.
                    Assert.True(a.KgZsImpulsiv == 0.9f && b.KgZsImpulsiv == 0.3f);
                    // entfernen sich schon: kein Stoss; ohne Schritt: kein Stoss
                    Liste = new[] { b, null };
                    // The step points away from b, so nothing happens and the step stays -6.
                    R = new Point3D(-6, 0, 0);
                    Stoss();
                    Assert.True(Liste[0] == null && R.X == -6);
                    Liste = new[] { b, null };
                    R = new Point3D();
                    Stoss();
                    // A zero step gives no hit either.
                    Assert.Null(Liste[0]);
                    // noch ineinander und b der letzte Partner: kein zweiter Stoss, b bleibt gemerkt
                    a.Bb_v = new PointF3D(1f, 0f, 0f);
                    // At X 118 b still overlaps a, and b is set as the last partner.
                    b.Pos.X = 118;
                    Liste = new[] { b, null };
                    R = new Point3D(3, 0, 0);
                    vorher = b;
                    Stoss();
                    // Nothing changes: the list is emptied, b stays remembered, and speed and step
                    // are kept.
                    Assert.True(Liste[0] == null && vorher == b && a.Bb_v.X == 1f && R.X == 3);
                    // auseinander: der Partner wird vergessen
                    b.Pos.X = 140;
                    Liste = new[] { b, null };
                    Stoss();
                    Assert.Null(vorher);
                }
                finally { g.Kv_impulsiv = Imp; }
            });
        }

        [Fact]
        public void Draw_Objekt_ganzzahlig_wie_Gleitkomma_und_ohne_Weiss()
        {
            PERPETUUM_MOBILE pm = Bereit();
            Point3D Rf, Ri;
            // Covers all 12 objects at each of the four angle sets.
            for (int Nr = 0; Nr < 12; Nr++)
                foreach (PointF3D W in Winkelliste)
                {
                    Bitmap f = Objektbild(pm, Nr, W, false, out Rf), i = Objektbild(pm, Nr, W, true, out Ri);
                    int Anders = 0;
                    for (int x = 0; x < 64; x++)
                        for (int y = 0; y < 64; y++)
                        {
                            Color p = f.GetPixel(x, y), q = i.GetPixel(x, y);
                            // reines Weiss ist der Transparenzschluessel: nie auf dem Objekt
                            Assert.NotEqual(Color.White.ToArgb(), p.ToArgb());
                            Assert.NotEqual(Color.White.ToArgb(), q.ToArgb());
                            // A pixel counts as different when its three colour channels differ by
                            // more than 60 in sum.
                            if (Math.Abs(p.R - q.R) + Math.Abs(p.G - q.G) + Math.Abs(p.B - q.B) > 60) Anders++;
                        }
                    // Fewer than 64 of the 4096 pixels may differ between integer and
                    // floating-point drawing.
                    Assert.True(Anders < 64, "Objekt " + Nr + ": " + Anders);
                    // Blickrichtung nie null, ganzzahlig fast gleich
                    double l = Math.Sqrt((double)Rf.X * Rf.X + (double)Rf.Y * Rf.Y + (double)Rf.Z * Rf.Z);
                    // The viewing vector's length must lie between 31000 and 33000, so it is never
                    // zero.
                    Assert.InRange(l, 31000, 33000);
                    // The integer vector may differ from the floating-point one by less than 150
                    // summed over the three axes.
                    Assert.True(Math.Abs(Rf.X - Ri.X) + Math.Abs(Rf.Y - Ri.Y) + Math.Abs(Rf.Z - Ri.Z) < 150);
                    // ausserhalb des Umkreises bleibt der Grund
                    Assert.Equal(Color.Magenta.ToArgb(), f.GetPixel(1, 1).ToArgb());
                }
        }

        [Fact]
        public void Draw_Objekt_setzt_den_Drehsinn_nur_beim_ersten_Zeichnen()
        {
            PERPETUUM_MOBILE pm = Bereit();
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            using (Bitmap b = new Bitmap(32, 32))
            using (Graphics gr = Graphics.FromImage(b))
                Gesperrt(pm, () =>
                {
                    Point3D dr = new Point3D(), Rdy;
                    for (int i = 0; i < 10; i++)
                    {
                        // With the first-draw argument true, dr is set from the rotation axis
                        // (1,0,1).
                        pm.PPMDrawObj_MT.Draw_Objekt(false, pm.PPMobile.PPMKgVw.First, false, gr, null, 0, new Point(32, 32), true, new PointF3D(),
                            0, g.KugelRect, ref dr, new Point3D(1, 0, 1), out Rdy);
                        // Each run gives ±1 on X and Z and 0 on Y.
                        Assert.True(Math.Abs(dr.X) == 1 && dr.Y == 0 && Math.Abs(dr.Z) == 1);
                    }
                    // With false, the dr passed in must come back unchanged, even though the axis
                    // differs.
                    Point3D fest = new Point3D(-1, 1, 0);
                    dr = fest;
                    pm.PPMDrawObj_MT.Draw_Objekt(false, pm.PPMobile.PPMKgVw.First, false, gr, null, 0, new Point(32, 32), false, new PointF3D(),
                        0, g.KugelRect, ref dr, new Point3D(1, 1, 1), out Rdy);
                    Assert.Equal(fest, dr);
                });
        }
    }
}
