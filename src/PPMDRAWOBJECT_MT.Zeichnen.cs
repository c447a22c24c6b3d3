/*
 * Builds one face model per object number at construction, as latitude-longitude spheres or
 * pyramids that fit the unit sphere, and paints the chosen one with flat shading. Draw_Objekt must
 * call Winkel_setzen before Drehen, because Winkel_setzen fills the shared sine/cosine arrays that
 * Drehen reads. Every normal and corner of the model passes through that rotation. Faces whose
 * rotated normal points away from the viewer on the -Z side are skipped. The rest are filled with
 * ambient, diffuse and highlight light, scaled by a depth factor, and every channel is capped by
 * Kanal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using zenraTra;
using static zenraTra.BASIS_GLOBALS;

namespace PPM
{
    public partial class PPMDRAWOBJECT_MT
    {
        // Flaeche eines Objektmodells (Einheitsgroesse, Mittelpunkt im Ursprung, passt in die Einheitskugel)
        private class Flaeche
        {
            /// <summary>
            /// Model-space corners; only X and Y are used for drawing after rotation.
            /// </summary>
            public PointF3D[] Ecken;
            /// <summary>
            /// Unit normal pointing away from the model centre, set by Neue_Flaeche.
            /// </summary>
            public PointF3D Normale;
            public Color Farbe;
            public bool Kante;      // dunkle Kante (Pyramiden), sonst Kante in Flaechenfarbe
        }

        // Objekte 0-3 Kugeln, 4-7 spitze Pyramiden, 8-11 flache Pyramiden
        private readonly Flaeche[][] Modelle = new Flaeche[PPMOBILE_GLOBALS.PPMDRAW_OBJEKT_ANZ][];
        /// <summary>
        /// Sine at the even index and cosine at the odd index for the X, Y and Z angles, in that
        /// order. Drehen is valid only after Winkel_setzen has run with the same int_Arithmetik
        /// choice.
        /// </summary>
        private readonly float[] SinCos = new float[6];
        /// <summary>
        /// Integer counterpart, read only by the int_Arithmetik branch of Drehen; its entries are
        /// still scaled by PPMTABWERT.
        /// </summary>
        private readonly int[] SinCosTab = new int[6];

        // #########################################################################
        //                            --- Konstructor ---
        // #########################################################################
        public PPMDRAWOBJECT_MT(BASIS_GLOBALS BGlobals, PPMOBILE_GLOBALS PPMGlobals, PPMOBILE_PROCS PPMProcs)
        {
            this.BGlobals = BGlobals;
            this.PPMGlobals = PPMGlobals;
            this.PPMProcs = PPMProcs;

            for (int Nr = 0; Nr < PPMOBILE_GLOBALS.PPMDRAW_OBJEKT_ANZ; Nr++)
                Modelle[Nr] = Nr < 4 ? Kugelmodell(Nr) : Pyramidenmodell(Nr);
        }

        public void Draw_Objekt(bool MT_Ablauf, PPMKUGEL Kugel, bool int_Arithmetik, Graphics Ausgabe, sbobject Objektdaten, int Objektnummer, Point Groesse, bool Rotation_neu, BASIS_GLOBALS.PointF3D Rotat_Winkel, int Zoom, Rectangle KugelRect, ref BASIS_GLOBALS.Point3D Drehrichtung, BASIS_GLOBALS.Point3D Drehachse, out BASIS_GLOBALS.Point3D Blickrichtung)
        {
            if (Rotation_neu)   // Drehsinn je Drehachse zufaellig
            {
                // Next(2) yields 0 or 1, so the sign is -1 or +1. An axis whose component is 0
                // gets 0. The values reach the caller only through the ref parameter.
                Drehrichtung.X = Drehachse.X != 0 ? BGlobals.rand.Next(2) * 2 - 1 : 0;
                Drehrichtung.Y = Drehachse.Y != 0 ? BGlobals.rand.Next(2) * 2 - 1 : 0;
                Drehrichtung.Z = Drehachse.Z != 0 ? BGlobals.rand.Next(2) * 2 - 1 : 0;
            }

            Winkel_setzen(int_Arithmetik, Rotat_Winkel);

            // ### Blickrichtung des Objekts (Vorderachse 0,0,1 gedreht) ###
            PointF3D v = Drehen(new PointF3D(0f, 0f, 1f), int_Arithmetik);
            // Scaled by PPMTABWERT and truncated toward zero to give an integer direction.
            Blickrichtung = new Point3D((int)(v.X * PPMOBILE_GLOBALS.PPMTABWERT), (int)(v.Y * PPMOBILE_GLOBALS.PPMTABWERT), (int)(v.Z * PPMOBILE_GLOBALS.PPMTABWERT));

            // ### Licht von links oben vorn, zur Raummitte hin versetzt; Halbvektor zum Betrachter (0,0,-1) ###
            float Weite = Math.Max(1, Math.Max(KugelRect.Width, KugelRect.Height));
            // The first two terms are room centre minus object centre, divided by the larger room
            // side. For an object in the room centre this gives (-0.5, -0.6, -1), of length about
            // 1.269, so L is about (-0.394, -0.473, -0.788).
            PointF3D L = Einheit(new PointF3D((KugelRect.X + KugelRect.Width / 2f - Kugel.GrafikPos.X - Groesse.X / 2f) / Weite - 0.5f,
                                              (KugelRect.Y + KugelRect.Height / 2f - Kugel.GrafikPos.Y - Groesse.Y / 2f) / Weite - 0.6f, -1f));
            // Half vector between L and the view direction (0,0,-1), used for the highlight.
            PointF3D H = Einheit(new PointF3D(L.X, L.Y, L.Z - 1f));

            // ### Tiefenschattierung wie bei den Waenden ###
            Color Tiefe = Color.FromArgb(255, 255, 255);
            // The room depth is clamped to at least 1 before dividing. Only the red channel of the
            // result is read, as brightness factor Tf; an unchanged white gives Tf = 1.
            PPMGlobals.Perpetuum_Mobile.PPMShowraum.Diffuse_Reflexion(ref Tiefe, 0.5f + (float)Zoom * PPMGlobals.Raumfaktor.Z / Math.Max(1, PPMGlobals.SrD.Raumtiefe_dynamisch.Y));
            float Tf = Tiefe.R / 255f;

            // Maps model coordinates -1..1 onto pixels 0..Groesse.X-1. For Groesse.X = 33, Mitte
            // is 16, and a corner at -1 lands on pixel 0. Both axes use this width-based value.
            float Mitte = (Groesse.X - 1) / 2f;
            using (SolidBrush Pinsel = new SolidBrush(Color.Black))
            using (Pen Stift = new Pen(Color.Black) { LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel })
            {
                // Sphere and pyramid are convex, so the faces left after culling do not overlap
                // and are filled in list order without depth sorting.
                foreach (Flaeche F in Modelle[Objektnummer])
                {
                    PointF3D n = Drehen(F.Normale, int_Arithmetik);
                    // A normal with Z at or above 0 faces away from the viewer; edge-on faces are
                    // skipped too.
                    if (n.Z >= 0f) continue;        // Rueckseite

                    float Diffus = Math.Max(0f, n.X * L.X + n.Y * L.Y + n.Z * L.Z);
                    float Glanz = (float)Math.Pow(Math.Max(0f, n.X * H.X + n.Y * H.Y + n.Z * H.Z), 30d);
                    // Thirty percent of the face colour is kept as ambient light. The highlight
                    // adds up to 150 to each channel. With Diffus 0 and Tf 1, a red of 220 becomes
                    // 66.
                    Pinsel.Color = Farbwert(F.Farbe, (0.3f + 0.7f * Diffus) * Tf, 150f * Glanz * Tf);

                    PointF[] P = new PointF[F.Ecken.Length];
                    for (int k = 0; k < P.Length; k++)
                    {
                        v = Drehen(F.Ecken[k], int_Arithmetik);
                        P[k] = new PointF(Mitte + v.X * Mitte, Mitte + v.Y * Mitte);
                    }
                    Ausgabe.FillPolygon(Pinsel, P);
                    if (PPMOBILE_GLOBALS.PPMMITPEN != 0)
                    {
                        // Pyramid faces get an outline at 60 percent of the fill, while sphere
                        // faces are outlined in their own fill colour.
                        Stift.Color = F.Kante ? Farbwert(Pinsel.Color, 0.6f, 0f) : Pinsel.Color;
                        Ausgabe.DrawPolygon(Stift, P);
                    }
                }
            }
        }

        // ### Winkelfunktionen: Gleitkomma oder ganzzahlig aus PPMSINTAB (Grad, mal PPMTABWERT) ###
        private void Winkel_setzen(bool int_Arithmetik, PointF3D W)
        {
            float[] w = { W.X, W.Y, W.Z };
            for (int a = 0; a < 3; a++)
            {
                if (int_Arithmetik)
                {
                    // C# % keeps the sign of a negative value, so the next line folds it into
                    // 0..PPMGRZM-1; for example, -1 becomes PPMGRZM-1.
                    int g = (int)(w[a] * PPMOBILE_GLOBALS.PPMBOGENWERTFAKTOR) % PPMOBILE_GLOBALS.PPMGRZM;
                    if (g < 0) g += PPMOBILE_GLOBALS.PPMGRZM;
                    // Sine is read at g+1 and cosine PPMGRZM90 entries further on, so the table
                    // needs at least PPMGRZM+PPMGRZM90 entries.
                    SinCosTab[2 * a] = PPMOBILE_GLOBALS.PPMSINTAB[g + 1];
                    SinCosTab[2 * a + 1] = PPMOBILE_GLOBALS.PPMSINTAB[g + PPMOBILE_GLOBALS.PPMGRZM90];
                }
                else
                {
                    SinCos[2 * a] = (float)Math.Sin(w[a]);
                    SinCos[2 * a + 1] = (float)Math.Cos(w[a]);
                }
            }
        }

        // ### Drehung um X, dann Y, dann Z (wie Achsen_Rotation) ###
        private PointF3D Drehen(PointF3D p, bool int_Arithmetik)
        {
            float x = p.X, y = p.Y, z = p.Z, h;
            if (int_Arithmetik)
            {
                // Coordinates become fixed point through E. Each product with a table value is
                // divided by T, so values stay in units of E until the final division. Integer
                // division truncates, so rounding errors add up over the three steps.
                const int T = PPMOBILE_GLOBALS.PPMTABWERT, E = 1 << PPMOBILE_GLOBALS.PPMCESHIFT;
                int[] t = SinCosTab;
                int xi = (int)(x * E), yi = (int)(y * E), zi = (int)(z * E), hi;
                // X rotation: y' = y·cos − z·sin and z' = z·cos + y·sin; hi keeps the new y while
                // z still needs the old one.
                hi = (yi * t[1] - zi * t[0]) / T; zi = (zi * t[1] + yi * t[0]) / T; yi = hi;
                // Y rotation on the new z: x' = x·cos + z·sin and z' = z·cos − x·sin.
                hi = (xi * t[3] + zi * t[2]) / T; zi = (zi * t[3] - xi * t[2]) / T; xi = hi;
                // Z rotation: x' = x·cos − y·sin and y' = y·cos + x·sin.
                hi = (xi * t[5] - yi * t[4]) / T; yi = (yi * t[5] + xi * t[4]) / T; xi = hi;
                return new PointF3D((float)xi / E, (float)yi / E, (float)zi / E);
            }
            float[] s = SinCos;
            // Same three steps and signs in float, so both branches agree up to rounding.
            h = y * s[1] - z * s[0]; z = z * s[1] + y * s[0]; y = h;
            h = x * s[3] + z * s[2]; z = z * s[3] - x * s[2]; x = h;
            h = x * s[5] - y * s[4]; y = y * s[5] + x * s[4]; x = h;
            return new PointF3D(x, y, z);
        }

        // ### Kugel aus 6 Breiten- und 12 Laengenfeldern, vier Muster ###
        private static Flaeche[] Kugelmodell(int Variante)
        {
            // Six bands by twelve columns give 72 quads.
            const int B = 6, S = 12;
            Color[] Farben = { Color.FromArgb(220, 30, 30), Color.FromArgb(240, 200, 20), Color.FromArgb(30, 80, 220), Color.FromArgb(30, 170, 60) };
            List<Flaeche> Liste = new List<Flaeche>();
            for (int i = 0; i < B; i++)
                for (int j = 0; j < S; j++)
                {
                    Color Farbe;
                    switch (Variante)
                    {
                        // j/3 picks one of the four colours for each block of three columns.
                        case 0: Farbe = i == 0 || i == B - 1 ? Color.FromArgb(245, 245, 235) : Farben[j / 3]; break;                   // Wasserball
                        case 1: Farbe = (i + j) % 2 == 0 ? Color.FromArgb(200, 20, 20) : Color.FromArgb(250, 240, 200); break;         // Schachbrett
                        case 2: Farbe = j % 3 == 0 || i == B / 2 ? Color.FromArgb(60, 30, 10) : Color.FromArgb(240, 130, 20); break; // Naehte
                        // For example, i = 0 and j = 4 give 28 % 4 = 0, so that face is yellow.
                        default: Farbe = (i * 5 + j * 7) % 4 == 0 ? Color.FromArgb(250, 220, 60) : Color.FromArgb(120, 40, 160); break; // Tupfen
                    }
                    // In the top and bottom bands, the two pole corners coincide, so those quads
                    // are triangles with a repeated point. Column j+1 = S returns to angle 2π and
                    // closes the ring.
                    Liste.Add(Neue_Flaeche(new[] { Kugelpunkt(i, j, B, S), Kugelpunkt(i, j + 1, B, S), Kugelpunkt(i + 1, j + 1, B, S), Kugelpunkt(i + 1, j, B, S) }, Farbe, false));
                }
            return Liste.ToArray();
        }

        private static PointF3D Kugelpunkt(int i, int j, int B, int S)
        {
            // t runs from 0 at the +Z pole to π at the -Z pole, and f runs around the Z axis.
            double t = Math.PI * i / B, f = 2d * Math.PI * j / S;
            return new PointF3D((float)(Math.Sin(t) * Math.Cos(f)), (float)(Math.Sin(t) * Math.Sin(f)), (float)Math.Cos(t));
        }

        // ### Pyramide mit 3-6 Ecken, Spitze zum Betrachter ###
        private static Flaeche[] Pyramidenmodell(int Nr)
        {
            bool spitz = Nr < 8;
            // Nr 4 gives 3 corners and Nr 7 gives 6.
            int n = Nr % 4 + 3;
            // Both shapes stay inside the unit sphere. A pointed base corner lies at sqrt(0.86² +
            // 0.5²) ≈ 0.995, and a flat one at sqrt(0.97² + 0.2²) ≈ 0.99.
            float zSpitze = spitz ? -1f : -0.35f, zBoden = spitz ? 0.5f : 0.2f, rBoden = spitz ? 0.86f : 0.97f;
            Color[,] Farben = { { Color.FromArgb(220, 40, 40), Color.FromArgb(250, 200, 40) }, { Color.FromArgb(40, 120, 220), Color.FromArgb(230, 230, 230) },
                                { Color.FromArgb(40, 170, 70), Color.FromArgb(250, 150, 30) }, { Color.FromArgb(150, 60, 190), Color.FromArgb(240, 230, 120) } };
            // Flat pyramids take the palette two rows on. Nr 4 uses row 0, while Nr 8, also a
            // triangle, uses row 2.
            int Farbvariante = (Nr + (spitz ? 0 : 2)) % 4;
            Flaeche[] Liste = new Flaeche[n + 1];
            PointF3D[] Boden = new PointF3D[n];
            for (int k = 0; k < n; k++)
                Boden[k] = new PointF3D(rBoden * (float)Math.Cos(2d * Math.PI * k / n), rBoden * (float)Math.Sin(2d * Math.PI * k / n), zBoden);
            for (int k = 0; k < n; k++)
                Liste[k] = Neue_Flaeche(new[] { new PointF3D(0f, 0f, zSpitze), Boden[(k + 1) % n], Boden[k] }, Farben[Farbvariante, k % 2], true);
            Liste[n] = Neue_Flaeche(Boden, Color.FromArgb(90, 90, 90), true);
            return Liste;
        }

        // Flaeche mit nach aussen gerichteter Normale (Newell-Verfahren)
        private static Flaeche Neue_Flaeche(PointF3D[] Ecken, Color Farbe, bool Kante)
        {
            PointF3D n = new PointF3D(), c = new PointF3D();
            for (int k = 0; k < Ecken.Length; k++)
            {
                PointF3D a = Ecken[k], b = Ecken[(k + 1) % Ecken.Length];
                // Newell sums give a normal for any planar polygon, including one with a repeated
                // corner.
                n.X += (a.Y - b.Y) * (a.Z + b.Z);
                n.Y += (a.Z - b.Z) * (a.X + b.X);
                n.Z += (a.X - b.X) * (a.Y + b.Y);
                // This is the corner sum, not the mean; only its sign against the normal matters.
                c.X += a.X; c.Y += a.Y; c.Z += a.Z;
            }
            n = Einheit(n);
            // With the model centred at the origin, a face's corner sum points outward. Flipping a
            // normal on the other side makes the corner order irrelevant.
            if (n.X * c.X + n.Y * c.Y + n.Z * c.Z < 0f) n = new PointF3D(-n.X, -n.Y, -n.Z);
            return new Flaeche { Ecken = Ecken, Normale = n, Farbe = Farbe, Kante = Kante };
        }

        private static PointF3D Einheit(PointF3D v)
        {
            float l = (float)Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            return l > 0f ? new PointF3D(v.X / l, v.Y / l, v.Z / l) : new PointF3D(0f, 0f, 1f);
        }

        // Farbe schattiert; hoechstens 254, denn reines Weiss ist der Transparenzschluessel
        private static Color Farbwert(Color c, float f, float g)
        {
            return Color.FromArgb(Kanal(c.R * f + g), Kanal(c.G * f + g), Kanal(c.B * f + g));
        }

        private static int Kanal(float w)
        {
            // Clamps to 0..254 and then truncates: 300 gives 254, -3 gives 0, and 100.9 gives 100.
            return w < 0f ? 0 : w > 254f ? 254 : (int)w;
        }
    }
}
