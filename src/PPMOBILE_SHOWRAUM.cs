/*
 * Draws a perspective box into an off-screen bitmap and copies it onto BGlobals.BasisBitmap. The
 * box is a front rectangle joined by four walls to a floor rectangle, and it can be drawn turning
 * or still. With Raumrotation and Showablauf both set, Showraum advances SrD.Drehwinkel and
 * rotates the eight 3D corners about Raummitte. It then stores the depth range and wall order in
 * PPMGlobals.SrD, projects the corners with a depth divide, marks each face's facing by the sign
 * of a 2D cross product, and paints through SRGrafik_zeichnen and Showraumgrafik into a
 * Spielfeld_d square. Otherwise Showraum_ohne_Drehung derives a floor rectangle from ShowraumRect
 * and the viewer position and paints through Hintergrund into a bitmap the size of KugelRect. Both
 * paths choose one of five styles by Raumgrafik and darken colours by depth with
 * Diffuse_Reflexion, while Aussenansicht, SurroundColor and the colour fields carry state from
 * call to call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using zenraTra;
using static zenraTra.BASIS_GLOBALS;

namespace PPM
    {
    /// <summary>
    /// Holds the bitmaps and per-call state for one box display; nearly all geometry is read from
    /// and written back to PPMGlobals.SrD on each call, so the steps of one frame communicate
    /// through that shared object rather than through return values.
    /// </summary>
    [CLSCompliant(true)]
    public class PPMOBILE_SHOWRAUM
        {
        /// <summary>
        /// Window object the box is drawn for: its BackColor clears the base bitmap, PointToScreen
        /// and MdiParent serve the screen snapshot, and InvokeRequired guards the first bitmap
        /// build in Showraum.
        /// </summary>
        readonly BASISPROJEKT BPrj;
        readonly BASIS_GLOBALS BGlobals;
        readonly PPMOBILE_GLOBALS PPMGlobals;
        /// <summary>
        /// Facing flags for the six projected faces, indexed 0 left, 1 top, 2 right, 3 bottom, 4
        /// floor, 5 ceiling, written by Wandansichten; every painter skips a face whose flag equals
        /// its Hintergrund argument, so the background pass paints faces marked false and the
        /// shadow pass faces marked true.
        /// </summary>
        bool[] Aussenansicht;
        /// <summary>
        /// Set by Rotationsberechnungen when the rotated floor reaches a larger Z than the front
        /// face; Showraum reads it to decide how Raumfaktorfloat is bent before shading.
        /// </summary>
        bool Boden_hinten;

        /// <summary>
        /// On the rotating path a square of side Spielfeld_d, replaced every frame; on the flat
        /// path the size of KugelRect plus one pixel, replaced only on request. HintergrundGrafik
        /// draws into it, and the flat painters use that Graphics directly.
        /// </summary>
        Bitmap HintergrundBitmap;
        Graphics HintergrundGrafik;
        /// <summary>
        /// Screen snapshot used as texture when Raumgrafik is 3; it is taken again only while bit 0
        /// of PPMGlobals.Gr_Init is set, otherwise the previous image is reused on every frame.
        /// </summary>
        public Bitmap DesktopBitmap;
        public Graphics DesktopGrafik;

        /// <summary>
        /// Colour memory for the solid-gradient style: these fields get a random colour only when a
        /// colour change is requested and keep it otherwise; the right wall has no field of its own
        /// and reads Farbe_Links, so left and right share one base colour.
        /// </summary>
        Color Farbe_Links = Color.Red;
        Color Farbe_Oben = Color.Beige;
        Color Farbe_Unten = Color.Beige;
        /// <summary>
        /// Public shading factor of the most recent rotating frame; Showraum overwrites it each
        /// frame before painting and hands it to every Diffuse_Reflexion call of that frame.
        /// </summary>
        public float Raumfaktorfloat;
        /// <summary>
        /// Copy of the Farbwechsel value last passed to SRGrafik_zeichnen, stored only for a
        /// background pass (Hintergrund true).
        /// </summary>
        public bool Farbwechsel_Param;

        //SurroundColor = Links, Oben, Rechts, Unten 
        readonly Color[] SurroundColor = { Color.LimeGreen, Color.CadetBlue, Color.Blue, Color.OrangeRed };
        /// <summary>
        /// Centre colour of the path-gradient style; it is randomised together with SurroundColor,
        /// and each face darkens a local copy, so the stored value stays undimmed between frames.
        /// </summary>
        Color Zentralfarbe = Color.White;

        /// <summary>
        /// Four-corner scratch polygon shared by SR_PathGradientmuster and PathGradientmuster;
        /// every face overwrites all four entries before building its brush, and SRGrafik_zeichnen
        /// declares a local of the same name that hides this field.
        /// </summary>
        readonly PointF[] Plg_Points = new PointF[4];


        /// <summary>
        /// Takes BPrj from the shared BASIS_GLOBALS and allocates six facing flags, all false, so
        /// until the first projection every face counts as inward: the background pass paints all
        /// of them and a shadow pass paints none.
        /// </summary>
        public PPMOBILE_SHOWRAUM(BASIS_GLOBALS BasisGlobals, PPMOBILE_GLOBALS PPMobileGlobals)
            {
            BGlobals = BasisGlobals;
            BPrj = BGlobals.BPrj;
            PPMGlobals = PPMobileGlobals;
            Aussenansicht = new bool[6];
            }

        /// <summary>
        /// Finalizer that releases whichever GDI+ bitmaps and graphics exist at that moment; each
        /// is checked for null because any of them may not have been created yet or may have been
        /// cleared during a rebuild.
        /// </summary>
        ~PPMOBILE_SHOWRAUM()
            {
            if( HintergrundBitmap != null )
                HintergrundBitmap.Dispose();
            if( HintergrundGrafik != null )
                HintergrundGrafik.Dispose();
            if( DesktopBitmap != null )
                DesktopBitmap.Dispose();
            if( DesktopGrafik != null )
                DesktopGrafik.Dispose();
            }

        /// <summary>
        /// Draws one frame onto BGlobals.BasisBitmap; neu_zeichnen only matters on the flat path,
        /// since the rotating path repaints everything every time. It returns at once without a
        /// base bitmap, and also when no background bitmap exists yet and the call comes from a
        /// thread other than BPrj's.
        /// </summary>
        public void Showraum(bool neu_zeichnen, bool Farbwechsel)
            {
            if( BGlobals.BasisBitmap == null ) return;
            // InvokeRequired is true when called off the window's own thread, so the very first
            // background bitmap is only built from BPrj's thread; once one exists, later frames
            // pass this check from any thread.
            if( HintergrundBitmap == null && BPrj.InvokeRequired ) return;

            // Rotation needs both switches; with either one off, including rotation on but show
            // mode off, the flat drawing runs instead and the return keeps the rotating steps from
            // following.
            if( !PPMGlobals.Raumrotation || !PPMGlobals.Showablauf )
                {
                Showraum_ohne_Drehung(neu_zeichnen, Farbwechsel);
                return;
                }

            try
                {
                // Mode 2: the viewer sits at the room centre and ShowraumTiefe.Y becomes half of
                // the dynamic depth span; e.g. a span from 100 to 500 gives 200.
                if( PPMGlobals.Positionsmodus == 2 )
                    {
                    PPMGlobals.SrD.ShowraumRect = PPMGlobals.KugelRect;
                    PPMGlobals.SrD.ShowraumTiefe.X = (int)PPMGlobals.Raummitte.Z;
                    // Raumtiefe_dynamisch still holds the Z range of the previous frame here,
                    // because Rotationsberechnungen refreshes it only further down; on the first
                    // frame it is whatever SrD holds at that point.
                    PPMGlobals.SrD.ShowraumTiefe.Y = (PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMGlobals.SrD.Raumtiefe_dynamisch.X) / 2;
                    PPMGlobals.SrD.ZuschauerPos.X = (int)PPMGlobals.Raummitte.X;
                    PPMGlobals.SrD.ZuschauerPos.Y = (int)PPMGlobals.Raummitte.Y;
                    PPMGlobals.SrD.ZuschauerPos.Z = (int)PPMGlobals.Raummitte.Z;
                    }

                else if( PPMGlobals.Positionsmodus >= 3 )
                    {
                    // Modes 3 and above keep the stored viewer and split the dynamic depth at its
                    // Z: ShowraumTiefe.X is the viewer depth and .Y the rest, e.g. viewer Z 150
                    // and maximum 500 give (150, 350). Unlike the flat path, the viewer is not
                    // clamped into KugelRect here.
                    PPMGlobals.SrD.ShowraumRect = PPMGlobals.KugelRect;
                    PPMGlobals.SrD.ShowraumTiefe.X = PPMGlobals.SrD.ZuschauerPos.Z;
                    PPMGlobals.SrD.ShowraumTiefe.Y = PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMGlobals.SrD.ShowraumTiefe.X;
                    }

                else
                    {
                    // Remaining modes: the viewer is centred on Raummitte in X and Y and placed at
                    // the front plane Raumtiefe.X, and the depth span is the whole dynamic Z
                    // range.
                    PPMGlobals.SrD.ShowraumRect = PPMGlobals.KugelRect;
                    PPMGlobals.SrD.ZuschauerPos.X = (int)PPMGlobals.Raummitte.X;
                    PPMGlobals.SrD.ZuschauerPos.Y = (int)PPMGlobals.Raummitte.Y;
                    PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.Raumtiefe.X;
                    PPMGlobals.SrD.ShowraumTiefe.X = PPMGlobals.SrD.Raumtiefe_dynamisch.X;
                    PPMGlobals.SrD.ShowraumTiefe.Y = PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMGlobals.SrD.Raumtiefe_dynamisch.X;
                    }

                // Order matters: the angle is advanced first, then the corners are rotated, then
                // depth range and Boden_hinten are derived from them, walls sorted, and finally
                // the projection reads the Raumtiefe_dynamisch stored two steps earlier.
                Showraum_Drehwinkel();
                // The corners are rebuilt from ShowraumRect and turned by the absolute angle each
                // frame, so rounding from earlier frames never accumulates in the shape.
                Showraum_Rotation(PPMGlobals.SrD.ShowraumRect, PPMGlobals.SrD.Drehwinkel, ref PPMGlobals.SrD.ShowraumPlg, ref PPMGlobals.SrD.ShowraumBodenPlg, PPMGlobals.Raummitte);

                // Besides the SrD fields this also sets Boden_hinten, which the shading step below
                // reads.
                Rotationsberechnungen(ref PPMGlobals.SrD.ShowraumPlg, ref PPMGlobals.SrD.ShowraumBodenPlg, ref PPMGlobals.SrD.ShowraumB_v, PPMGlobals.Raummitte);

                // Results land in SrD: the three chosen wall midpoints in SRWand_sortiert_v plus
                // their unit directions and distances from Raummitte.
                Wandberechnungen(PPMGlobals.SrD.ShowraumPlg, PPMGlobals.SrD.ShowraumBodenPlg, PPMGlobals.Raummitte, PPMGlobals.SrD.SRWand_sortiert_v,
                    ref PPMGlobals.SrD.SRWand_links_Normal_v, ref PPMGlobals.SrD.SRWand_oben_Normal_v, ref PPMGlobals.SrD.SRWand_vorne_Normal_v,
                    ref PPMGlobals.SrD.SRWand_links_v_Betrag, ref PPMGlobals.SrD.SRWand_oben_v_Betrag, ref PPMGlobals.SrD.SRWand_vorne_v_Betrag);

                // For modes 1 and 5 the projection starts from the corners just rotated; all other
                // modes rebuild them in Showraumgrafik_Rotation with the viewer offset, and every
                // mode ends with the facing flags updated.
                Showraumposition_2D(PPMGlobals.SrD.ShowraumPlg, PPMGlobals.SrD.ZuschauerPos, PPMGlobals.SrD.ShowraumBodenPlg,
                    PPMGlobals.SrD.SRGrafikPlg, PPMGlobals.SrD.SRBodenGrafikPlg);

                //Berechnungen für den richtigen Stand
                if( HintergrundBitmap != null )
                    {
                    // The background bitmap is discarded and recreated on every rotating frame, so
                    // no pixels from the previous angle survive in it.
                    HintergrundBitmap.Dispose();
                    HintergrundBitmap = null;
                    }
                if( HintergrundGrafik != null )
                    {
                    HintergrundGrafik.Dispose();
                    HintergrundGrafik = null;
                    }

                // A square of side Spielfeld_d; SRGrafik_zeichnen shifts the box so ShowraumRect's
                // centre lands on the centre of this square.
                HintergrundBitmap = new Bitmap(PPMGlobals.Spielfeld_d, PPMGlobals.Spielfeld_d);
                HintergrundGrafik = Graphics.FromImage(HintergrundBitmap);
                // Depth share in front of the floor times Raumfaktor.Z, relative to the new
                // maximum depth; e.g. ShowraumTiefe.Y 200, Raumfaktor.Z 2 and
                // Raumtiefe_dynamisch.Y 400 give 1.0.
                Raumfaktorfloat = (float)(PPMGlobals.SrD.ShowraumTiefe.Y * PPMGlobals.Raumfaktor.Z) / PPMGlobals.SrD.Raumtiefe_dynamisch.Y;

                // When the floor is not behind the front face, the factor is bent to at most 1:
                // values above 1 are inverted and values up to 1 squared, so 2 becomes 0.5 and 0.5
                // becomes 0.25; with the floor behind, the raw factor is kept.
                if( !Boden_hinten )
                    {
                    //Inverse Farberzeugung
                    if( Raumfaktorfloat > 1 )
                        {
                        Raumfaktorfloat = 1 / Raumfaktorfloat;
                        }
                    else
                        {
                        Raumfaktorfloat *= Raumfaktorfloat;
                        }
                    }

                // Background pass: faces whose Aussenansicht flag is false are painted into the
                // centred square.
                SRGrafik_zeichnen(HintergrundGrafik, Raumfaktorfloat, Farbwechsel, true);

                // The base bitmap is cleared to the window colour and the square drawn with its
                // centre on KugelRect's centre; e.g. KugelRect at (100,100) sized 400 with
                // Spielfeld_d 600 puts the square's corner at (0,0).
                Graphics g1 = Graphics.FromImage(BGlobals.BasisBitmap);
                g1.Clear(BPrj.BackColor);
                g1.DrawImage(HintergrundBitmap, PPMGlobals.KugelRect.X + PPMGlobals.KugelRect.Width / 2 - PPMGlobals.Spielfeld_d / 2,
                     PPMGlobals.KugelRect.Y + PPMGlobals.KugelRect.Height / 2 - PPMGlobals.Spielfeld_d / 2);
                g1.Dispose();
                }
            catch( Exception e1 )
                {
                // Any failure is logged through BPrj and sets Showraum_zeichnen to 2 when a colour
                // change was requested, otherwise to 1.
                BGlobals.BPrj.Ausnahmeprotokollierung(e1, false);
                if( Farbwechsel )
                    PPMGlobals.Showraum_zeichnen = 2;
                else
                    PPMGlobals.Showraum_zeichnen = 1;
                }
            }

        //Hintergrundgrafik oder Schattenbild
        public void SRGrafik_zeichnen(Graphics Ausgabegrafik, float Raumfaktor, bool Farbwechsel, bool Hintergrund)
            {
            // Copies X and Y of the projected corners into fresh 2D arrays, so the shift below
            // leaves SrD untouched. For a background pass it stores the colour flag, sets
            // BGlobals.Pause_Aussetzen and moves the points so ShowraumRect's centre sits at the
            // centre of the Spielfeld_d bitmap. For a shadow pass the points keep their window
            // coordinates and only outward faces are painted into the given Graphics.
            PointF[] Plg_Points = new PointF[4];
            PointF[] Bod_Points = new PointF[4];

            Plg_Points[0].X = PPMGlobals.SrD.SRGrafikPlg[0].X;
            Plg_Points[0].Y = PPMGlobals.SrD.SRGrafikPlg[0].Y;
            Plg_Points[1].X = PPMGlobals.SrD.SRGrafikPlg[1].X;
            Plg_Points[1].Y = PPMGlobals.SrD.SRGrafikPlg[1].Y;
            Plg_Points[2].X = PPMGlobals.SrD.SRGrafikPlg[2].X;
            Plg_Points[2].Y = PPMGlobals.SrD.SRGrafikPlg[2].Y;
            Plg_Points[3].X = PPMGlobals.SrD.SRGrafikPlg[3].X;
            Plg_Points[3].Y = PPMGlobals.SrD.SRGrafikPlg[3].Y;
            Bod_Points[0].X = PPMGlobals.SrD.SRBodenGrafikPlg[0].X;
            Bod_Points[0].Y = PPMGlobals.SrD.SRBodenGrafikPlg[0].Y;
            Bod_Points[1].X = PPMGlobals.SrD.SRBodenGrafikPlg[1].X;
            Bod_Points[1].Y = PPMGlobals.SrD.SRBodenGrafikPlg[1].Y;
            Bod_Points[2].X = PPMGlobals.SrD.SRBodenGrafikPlg[2].X;
            Bod_Points[2].Y = PPMGlobals.SrD.SRBodenGrafikPlg[2].Y;
            Bod_Points[3].X = PPMGlobals.SrD.SRBodenGrafikPlg[3].X;
            Bod_Points[3].Y = PPMGlobals.SrD.SRBodenGrafikPlg[3].Y;

            if( Hintergrund )
                {
                Farbwechsel_Param = Farbwechsel;
                BGlobals.Pause_Aussetzen = true;

                // The shift centres ShowraumRect in the bitmap; e.g. left 50, width 400 and
                // Spielfeld_d 600 give -50 - 200 + 300 = 50, moving the rectangle's centre from
                // 250 to 300, the bitmap's middle.
                System.Drawing.Point Versatz = new System.Drawing.Point();
                //Mittelpunkt des Ausgabbitmaps = Mittelpunkt des Rechtecks
                Versatz.X = -PPMGlobals.SrD.ShowraumRect.Left - PPMGlobals.SrD.ShowraumRect.Width / 2 + PPMGlobals.Spielfeld_d / 2;
                Versatz.Y = -PPMGlobals.SrD.ShowraumRect.Top - PPMGlobals.SrD.ShowraumRect.Height / 2 + PPMGlobals.Spielfeld_d / 2;
                Polygon_Offset(ref Plg_Points, Versatz);
                Polygon_Offset(ref Bod_Points, Versatz);
                }

            // HatchStyle goes by ref so an advanced hatch style is stored straight back into
            // PPMGlobals.
            Showraumgrafik(Ausgabegrafik, PPMGlobals.SrD.ShowraumRect, Plg_Points, Bod_Points, Raumfaktor, PPMGlobals.Raumgrafik, Farbwechsel,
                PPMGlobals.Raumtiefe, ref PPMGlobals.HatchStyle, Hintergrund);
            }

        /// <summary>
        /// Advances SrD.Drehwinkel by one step and does nothing while paused or without a PPMobile.
        /// The step is Raumumdrehungen converted with 2π and SHOWRAUM_U_PRO_S, then divided by
        /// PPM_Aufruf_Anz, so that many calls together add the whole Drehgeschw; e.g. Drehgeschw
        /// 0.6 and PPM_Aufruf_Anz 30 add 0.02 rad per call.
        /// </summary>
        void Showraum_Drehwinkel()
            {
            if( BGlobals.Pause ) return;
            if( PPMGlobals.Perpetuum_Mobile.PPMobile == null ) return;

            float Drehgeschw;

            // Zero turns stop the angle except in mode 4, where the step then comes only from the
            // rotation angles read below.
            if( PPMGlobals.Raumumdrehungen == 0 && PPMGlobals.Positionsmodus != 4 ) return;

            Drehgeschw = PPMGlobals.Raumumdrehungen * (2 * 3.1416f) * PPMOBILE_GLOBALS.SHOWRAUM_U_PRO_S;

            float WGeschwindigkeit = 0f;
            // Mode 4 adds the absolute mean of the first element's three rotation angles, spread
            // over PPM_Aufruf_Anz calls; angles 0.3, 0.3 and 0.3 with 10 calls add 0.9 / 30 = 0.03
            // per call.
            if( PPMGlobals.Positionsmodus == 4 )
                WGeschwindigkeit = Math.Abs((PPMGlobals.Perpetuum_Mobile.PPMobile.PPMKgVw.First.Rotat_Winkel.X + PPMGlobals.Perpetuum_Mobile.PPMobile.PPMKgVw.First.Rotat_Winkel.Y +
                    PPMGlobals.Perpetuum_Mobile.PPMobile.PPMKgVw.First.Rotat_Winkel.Z) / ((float)3 * PPMGlobals.Perpetuum_Mobile.PPMobile.PPM_Aufruf_Anz));

            // Drehrichtung picks the sign of the step, and the while loops remove whole turns of
            // 2·3.1415 on that side only; e.g. 6.5 becomes about 0.217, while a negative angle
            // reached earlier is not wrapped while turning forward.
            if( PPMGlobals.SrD.Drehrichtung )
                {
                PPMGlobals.SrD.Drehwinkel += Drehgeschw / PPMGlobals.Perpetuum_Mobile.PPMobile.PPM_Aufruf_Anz;
                if( PPMGlobals.Positionsmodus == 4 ) PPMGlobals.SrD.Drehwinkel += WGeschwindigkeit;
                while( PPMGlobals.SrD.Drehwinkel > 2f * 3.1415f )
                    PPMGlobals.SrD.Drehwinkel -= 2f * 3.1415f;
                }

            else
                {
                PPMGlobals.SrD.Drehwinkel -= Drehgeschw / PPMGlobals.Perpetuum_Mobile.PPMobile.PPM_Aufruf_Anz;
                if( PPMGlobals.Positionsmodus == 4 ) PPMGlobals.SrD.Drehwinkel -= WGeschwindigkeit;
                while( PPMGlobals.SrD.Drehwinkel < -2f * 3.1415f )
                    PPMGlobals.SrD.Drehwinkel += 2f * 3.1415f;
                }
            }

        /// <summary>
        /// Builds the front face at Z = Raumtiefe.X and the floor at Z = Raumtiefe.X + Raumtiefe.Y,
        /// both from ShowraumRect's corners (0 top-left, 1 top-right, 2 bottom-right, 3
        /// bottom-left). It then turns all eight points about Drehachse_v and writes them into the
        /// caller's arrays; the refs never replace the arrays.
        /// </summary>
        void Showraum_Rotation(System.Drawing.Rectangle ShowraumRect, float Drehwinkel, ref PointF3D[] ShowraumPlg,
            ref PointF3D[] ShowraumbodenPlg, PointF3D Drehachse_v)
            {
            //Ausrichtung zum Betrachter
            ShowraumPlg[0].X = ShowraumRect.Left;
            ShowraumPlg[0].Y = ShowraumRect.Top;
            ShowraumPlg[1].X = ShowraumRect.Right;
            ShowraumPlg[1].Y = ShowraumRect.Top;
            ShowraumPlg[2].X = ShowraumRect.Right;
            ShowraumPlg[2].Y = ShowraumRect.Bottom;
            ShowraumPlg[3].X = ShowraumRect.Left;
            ShowraumPlg[3].Y = ShowraumRect.Bottom;
            // Before rotation the box is a straight prism whose floor is exactly as large as the
            // front, and only the depth divide in Polygon_Position later makes the floor look
            // smaller.
            ShowraumPlg[0].Z = ShowraumPlg[1].Z = ShowraumPlg[2].Z = ShowraumPlg[3].Z = PPMGlobals.Raumtiefe.X;

            ShowraumbodenPlg[0].X = ShowraumRect.Left;
            ShowraumbodenPlg[0].Y = ShowraumRect.Top;
            ShowraumbodenPlg[1].X = ShowraumRect.Right;
            ShowraumbodenPlg[1].Y = ShowraumRect.Top;
            ShowraumbodenPlg[2].X = ShowraumRect.Right;
            ShowraumbodenPlg[2].Y = ShowraumRect.Bottom;
            ShowraumbodenPlg[3].X = ShowraumRect.Left;
            ShowraumbodenPlg[3].Y = ShowraumRect.Bottom;
            ShowraumbodenPlg[0].Z = ShowraumbodenPlg[1].Z = ShowraumbodenPlg[2].Z = ShowraumbodenPlg[3].Z =
                PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y;

            //Drehung um den Raummittelpunkt
            PointF3D Hilfsv0, Hilfsv1;
            // Hilfsv0 moves the pivot to the origin and Hilfsv1 moves it back; the formulas in
            // Achsen_Rotation turn about (0,0,0), so without these shifts the box would swing
            // about that point instead of the room centre.
            Hilfsv0 = new PointF3D(-Drehachse_v.X, -Drehachse_v.Y, -Drehachse_v.Z);
            Hilfsv1 = new PointF3D(-Hilfsv0.X, -Hilfsv0.Y, -Hilfsv0.Z);
            Polygon_Offset(ref ShowraumPlg, Hilfsv0);
            Polygon_Offset(ref ShowraumbodenPlg, Hilfsv0);
            Achsen_Rotation(Drehwinkel, PPMGlobals.Raumdrehachse, ShowraumPlg, ShowraumbodenPlg);
            Polygon_Offset(ref ShowraumPlg, Hilfsv1);
            Polygon_Offset(ref ShowraumbodenPlg, Hilfsv1);
            }

        /// <summary>
        /// Turns both four-point arrays in place by Drehwinkel about each axis whose Raumdrehachse
        /// component is non-zero, in the order X, Y, Z and all by the same angle; an all-zero axis
        /// falls back to Z. Only zero or non-zero matters, not size or sign. Each axis writes to
        /// the Hilf arrays first and copies back, so every new coordinate is computed from the
        /// unmodified values of its point.
        /// </summary>
        void Achsen_Rotation(float Drehwinkel, Point3D Raumdrehachse, PointF3D[] ShowraumPlg, PointF3D[] ShowraumbodenPlg)
            {
            PointF3D[] ShowraumPlgHilf = new PointF3D[4];
            PointF3D[] ShowraumbodenPlgHilf = new PointF3D[4];

            //Rotation X
            if( Raumdrehachse.X != 0 )
                {
                // X axis: an angle of π/2 takes (x, 10, 0) to (x, 0, 10).
                ShowraumPlgHilf[0].X = ShowraumPlg[0].X;
                ShowraumPlgHilf[0].Y = (float)(ShowraumPlg[0].Y * Math.Cos(Drehwinkel) - ShowraumPlg[0].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[0].Z = (float)(ShowraumPlg[0].Z * Math.Cos(Drehwinkel) + ShowraumPlg[0].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[1].X = ShowraumPlg[1].X;
                ShowraumPlgHilf[1].Y = (float)(ShowraumPlg[1].Y * Math.Cos(Drehwinkel) - ShowraumPlg[1].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[1].Z = (float)(ShowraumPlg[1].Z * Math.Cos(Drehwinkel) + ShowraumPlg[1].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[2].X = ShowraumPlg[2].X;
                ShowraumPlgHilf[2].Y = (float)(ShowraumPlg[2].Y * Math.Cos(Drehwinkel) - ShowraumPlg[2].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[2].Z = (float)(ShowraumPlg[2].Z * Math.Cos(Drehwinkel) + ShowraumPlg[2].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[3].X = ShowraumPlg[3].X;
                ShowraumPlgHilf[3].Y = (float)(ShowraumPlg[3].Y * Math.Cos(Drehwinkel) - ShowraumPlg[3].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[3].Z = (float)(ShowraumPlg[3].Z * Math.Cos(Drehwinkel) + ShowraumPlg[3].Y * Math.Sin(Drehwinkel));
                // CopyTo stores the turned points before the next axis reads them, so several axes
                // compose one after another.
                ShowraumPlgHilf.CopyTo(ShowraumPlg, 0);

                ShowraumbodenPlgHilf[0].X = ShowraumbodenPlg[0].X;
                ShowraumbodenPlgHilf[0].Y = (float)(ShowraumbodenPlg[0].Y * Math.Cos(Drehwinkel) - ShowraumbodenPlg[0].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[0].Z = (float)(ShowraumbodenPlg[0].Z * Math.Cos(Drehwinkel) + ShowraumbodenPlg[0].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[1].X = ShowraumbodenPlg[1].X;
                ShowraumbodenPlgHilf[1].Y = (float)(ShowraumbodenPlg[1].Y * Math.Cos(Drehwinkel) - ShowraumbodenPlg[1].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[1].Z = (float)(ShowraumbodenPlg[1].Z * Math.Cos(Drehwinkel) + ShowraumbodenPlg[1].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[2].X = ShowraumbodenPlg[2].X;
                ShowraumbodenPlgHilf[2].Y = (float)(ShowraumbodenPlg[2].Y * Math.Cos(Drehwinkel) - ShowraumbodenPlg[2].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[2].Z = (float)(ShowraumbodenPlg[2].Z * Math.Cos(Drehwinkel) + ShowraumbodenPlg[2].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[3].X = ShowraumbodenPlg[3].X;
                ShowraumbodenPlgHilf[3].Y = (float)(ShowraumbodenPlg[3].Y * Math.Cos(Drehwinkel) - ShowraumbodenPlg[3].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[3].Z = (float)(ShowraumbodenPlg[3].Z * Math.Cos(Drehwinkel) + ShowraumbodenPlg[3].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf.CopyTo(ShowraumbodenPlg, 0);
                }

            //Rotation Y
            if( Raumdrehachse.Y != 0 )
                {
                // Y axis, with the signs opposite to the X case: an angle of π/2 takes (10, y, 0)
                // to (0, y, -10).
                ShowraumPlgHilf[0].Y = ShowraumPlg[0].Y;
                ShowraumPlgHilf[0].X = (float)(ShowraumPlg[0].X * Math.Cos(Drehwinkel) + ShowraumPlg[0].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[0].Z = (float)(ShowraumPlg[0].Z * Math.Cos(Drehwinkel) - ShowraumPlg[0].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[1].Y = ShowraumPlg[1].Y;
                ShowraumPlgHilf[1].X = (float)(ShowraumPlg[1].X * Math.Cos(Drehwinkel) + ShowraumPlg[1].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[1].Z = (float)(ShowraumPlg[1].Z * Math.Cos(Drehwinkel) - ShowraumPlg[1].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[2].Y = ShowraumPlg[2].Y;
                ShowraumPlgHilf[2].X = (float)(ShowraumPlg[2].X * Math.Cos(Drehwinkel) + ShowraumPlg[2].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[2].Z = (float)(ShowraumPlg[2].Z * Math.Cos(Drehwinkel) - ShowraumPlg[2].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[3].Y = ShowraumPlg[3].Y;
                ShowraumPlgHilf[3].X = (float)(ShowraumPlg[3].X * Math.Cos(Drehwinkel) + ShowraumPlg[3].Z * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[3].Z = (float)(ShowraumPlg[3].Z * Math.Cos(Drehwinkel) - ShowraumPlg[3].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf.CopyTo(ShowraumPlg, 0);

                ShowraumbodenPlgHilf[0].Y = ShowraumbodenPlg[0].Y;
                ShowraumbodenPlgHilf[0].X = (float)(ShowraumbodenPlg[0].X * Math.Cos(Drehwinkel) + ShowraumbodenPlg[0].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[0].Z = (float)(ShowraumbodenPlg[0].Z * Math.Cos(Drehwinkel) - ShowraumbodenPlg[0].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[1].Y = ShowraumbodenPlg[1].Y;
                ShowraumbodenPlgHilf[1].X = (float)(ShowraumbodenPlg[1].X * Math.Cos(Drehwinkel) + ShowraumbodenPlg[1].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[1].Z = (float)(ShowraumbodenPlg[1].Z * Math.Cos(Drehwinkel) - ShowraumbodenPlg[1].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[2].Y = ShowraumbodenPlg[2].Y;
                ShowraumbodenPlgHilf[2].X = (float)(ShowraumbodenPlg[2].X * Math.Cos(Drehwinkel) + ShowraumbodenPlg[2].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[2].Z = (float)(ShowraumbodenPlg[2].Z * Math.Cos(Drehwinkel) - ShowraumbodenPlg[2].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[3].Y = ShowraumbodenPlg[3].Y;
                ShowraumbodenPlgHilf[3].X = (float)(ShowraumbodenPlg[3].X * Math.Cos(Drehwinkel) + ShowraumbodenPlg[3].Z * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[3].Z = (float)(ShowraumbodenPlg[3].Z * Math.Cos(Drehwinkel) - ShowraumbodenPlg[3].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf.CopyTo(ShowraumbodenPlg, 0);
                }

            //Rotation Z
            if( Raumdrehachse.Z != 0 || (Raumdrehachse.X == 0 && Raumdrehachse.Y == 0 && Raumdrehachse.Z == 0) )
                {
                // Z axis: an angle of π/2 takes (10, 0, z) to (0, 10, z), which on a screen with Y
                // pointing down turns clockwise.
                ShowraumPlgHilf[0].X = (float)(ShowraumPlg[0].X * Math.Cos(Drehwinkel) - ShowraumPlg[0].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[0].Y = (float)(ShowraumPlg[0].Y * Math.Cos(Drehwinkel) + ShowraumPlg[0].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[0].Z = ShowraumPlg[0].Z;
                ShowraumPlgHilf[1].X = (float)(ShowraumPlg[1].X * Math.Cos(Drehwinkel) - ShowraumPlg[1].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[1].Y = (float)(ShowraumPlg[1].Y * Math.Cos(Drehwinkel) + ShowraumPlg[1].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[1].Z = ShowraumPlg[1].Z;
                ShowraumPlgHilf[2].X = (float)(ShowraumPlg[2].X * Math.Cos(Drehwinkel) - ShowraumPlg[2].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[2].Y = (float)(ShowraumPlg[2].Y * Math.Cos(Drehwinkel) + ShowraumPlg[2].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[2].Z = ShowraumPlg[2].Z;
                ShowraumPlgHilf[3].X = (float)(ShowraumPlg[3].X * Math.Cos(Drehwinkel) - ShowraumPlg[3].Y * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[3].Y = (float)(ShowraumPlg[3].Y * Math.Cos(Drehwinkel) + ShowraumPlg[3].X * Math.Sin(Drehwinkel));
                ShowraumPlgHilf[3].Z = ShowraumPlg[3].Z;
                ShowraumPlgHilf.CopyTo(ShowraumPlg, 0);

                ShowraumbodenPlgHilf[0].X = (float)(ShowraumbodenPlg[0].X * Math.Cos(Drehwinkel) - ShowraumbodenPlg[0].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[0].Y = (float)(ShowraumbodenPlg[0].Y * Math.Cos(Drehwinkel) + ShowraumbodenPlg[0].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[0].Z = ShowraumbodenPlg[0].Z;
                ShowraumbodenPlgHilf[1].X = (float)(ShowraumbodenPlg[1].X * Math.Cos(Drehwinkel) - ShowraumbodenPlg[1].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[1].Y = (float)(ShowraumbodenPlg[1].Y * Math.Cos(Drehwinkel) + ShowraumbodenPlg[1].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[1].Z = ShowraumbodenPlg[1].Z;
                ShowraumbodenPlgHilf[2].X = (float)(ShowraumbodenPlg[2].X * Math.Cos(Drehwinkel) - ShowraumbodenPlg[2].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[2].Y = (float)(ShowraumbodenPlg[2].Y * Math.Cos(Drehwinkel) + ShowraumbodenPlg[2].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[2].Z = ShowraumbodenPlg[2].Z;
                ShowraumbodenPlgHilf[3].X = (float)(ShowraumbodenPlg[3].X * Math.Cos(Drehwinkel) - ShowraumbodenPlg[3].Y * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[3].Y = (float)(ShowraumbodenPlg[3].Y * Math.Cos(Drehwinkel) + ShowraumbodenPlg[3].X * Math.Sin(Drehwinkel));
                ShowraumbodenPlgHilf[3].Z = ShowraumbodenPlg[3].Z;
                ShowraumbodenPlgHilf.CopyTo(ShowraumbodenPlg, 0);
                }
            }

        /// <summary>
        /// Variant of Showraum_Rotation for the projected drawing: it rebuilds the same two faces
        /// from ShowraumRect, moves them by the viewer in SrD.ZuschauerPos, records that move in
        /// SRGrafik_Versatz and the chosen pivot in Drehachse_v, and then turns both arrays about
        /// the pivot.
        /// </summary>
        void Showraumgrafik_Rotation(System.Drawing.Rectangle ShowraumRect, float Drehwinkel, ref PointF3D[] ShowraumPlg,
            ref PointF3D[] ShowraumbodenPlg, ref PointF3D Drehachse_v, ref Point3D SRGrafik_Versatz)
            {
            //Ausrichtung zum Betrachter
            ShowraumPlg[0].X = ShowraumRect.Left;
            ShowraumPlg[0].Y = ShowraumRect.Top;
            ShowraumPlg[1].X = ShowraumRect.Right;
            ShowraumPlg[1].Y = ShowraumRect.Top;
            ShowraumPlg[2].X = ShowraumRect.Right;
            ShowraumPlg[2].Y = ShowraumRect.Bottom;
            ShowraumPlg[3].X = ShowraumRect.Left;
            ShowraumPlg[3].Y = ShowraumRect.Bottom;
            ShowraumPlg[0].Z = ShowraumPlg[1].Z = ShowraumPlg[2].Z = ShowraumPlg[3].Z = PPMGlobals.Raumtiefe.X;

            ShowraumbodenPlg[0].X = ShowraumRect.Left;
            ShowraumbodenPlg[0].Y = ShowraumRect.Top;
            ShowraumbodenPlg[1].X = ShowraumRect.Right;
            ShowraumbodenPlg[1].Y = ShowraumRect.Top;
            ShowraumbodenPlg[2].X = ShowraumRect.Right;
            ShowraumbodenPlg[2].Y = ShowraumRect.Bottom;
            ShowraumbodenPlg[3].X = ShowraumRect.Left;
            ShowraumbodenPlg[3].Y = ShowraumRect.Bottom;
            ShowraumbodenPlg[0].Z = ShowraumbodenPlg[1].Z = ShowraumbodenPlg[2].Z = ShowraumbodenPlg[3].Z =
                PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y;

            //Drehung um den Raummittelpunkt
            switch( PPMGlobals.Positionsmodus )
                {
                // Modes 2 and 3 move only the floor in Z by Raumtiefe.X minus the viewer Z, and
                // the pivot is Raummitte in X and Y with Z halfway to the shifted floor. Example:
                // Raumtiefe (0,400) and viewer Z 100 put the floor at 300 and the pivot Z at 150.
                case 2:
                case 3:
                    SRGrafik_Versatz.X = SRGrafik_Versatz.Y = 0;
                    SRGrafik_Versatz.Z = PPMGlobals.Raumtiefe.X - PPMGlobals.SrD.ZuschauerPos.Z;
                    Polygon_Offset(ref ShowraumbodenPlg, SRGrafik_Versatz);
                    Drehachse_v.X = PPMGlobals.Raummitte.X;
                    Drehachse_v.Y = PPMGlobals.Raummitte.Y;
                    Drehachse_v.Z = PPMGlobals.Raumtiefe.X + (ShowraumbodenPlg[0].Z - ShowraumPlg[0].Z) / 2;
                    break;

                // Mode 4 moves the whole box by the distance from viewer to Raummitte, then puts
                // the front face back on Raumtiefe.X so only the floor changes depth; the pivot is
                // the front face's centre in X and Y and halfway to the floor in Z.
                case 4:
                    SRGrafik_Versatz.X = (int)PPMGlobals.Raummitte.X - PPMGlobals.SrD.ZuschauerPos.X;
                    SRGrafik_Versatz.Y = (int)PPMGlobals.Raummitte.Y - PPMGlobals.SrD.ZuschauerPos.Y;
                    SRGrafik_Versatz.Z = PPMGlobals.Raumtiefe.X - PPMGlobals.SrD.ZuschauerPos.Z;
                    Polygon_Offset(ref ShowraumPlg, SRGrafik_Versatz);
                    ShowraumPlg[0].Z = ShowraumPlg[1].Z = ShowraumPlg[2].Z = ShowraumPlg[3].Z = PPMGlobals.Raumtiefe.X;
                    Polygon_Offset(ref ShowraumbodenPlg, SRGrafik_Versatz);

                    Drehachse_v.X = ShowraumPlg[0].X + (ShowraumPlg[2].X - ShowraumPlg[0].X) / 2f;
                    Drehachse_v.Y = ShowraumPlg[0].Y + (ShowraumPlg[2].Y - ShowraumPlg[0].Y) / 2f;
                    Drehachse_v.Z = ShowraumPlg[0].Z + (ShowraumbodenPlg[0].Z - ShowraumPlg[0].Z) / 2f;
                    break;

                // Other modes shift in X and Y only; all floor corners share one Z before turning,
                // so index 3 here gives the same depth as index 0 in the other cases.
                default:
                    SRGrafik_Versatz.X = (int)PPMGlobals.Raummitte.X - PPMGlobals.SrD.ZuschauerPos.X;
                    SRGrafik_Versatz.Y = (int)PPMGlobals.Raummitte.Y - PPMGlobals.SrD.ZuschauerPos.Y;
                    SRGrafik_Versatz.Z = 0;
                    Polygon_Offset(ref ShowraumPlg, SRGrafik_Versatz);
                    Polygon_Offset(ref ShowraumbodenPlg, SRGrafik_Versatz);

                    Drehachse_v.X = ShowraumPlg[0].X + (ShowraumPlg[2].X - ShowraumPlg[0].X) / 2f;
                    Drehachse_v.Y = ShowraumPlg[0].Y + (ShowraumPlg[2].Y - ShowraumPlg[0].Y) / 2f;
                    Drehachse_v.Z = ShowraumPlg[0].Z + (ShowraumbodenPlg[3].Z - ShowraumPlg[0].Z) / 2f;
                    break;
                }
            PointF3D Hilfsv0, Hilfsv1;

            // Same move, turn and move-back sequence as in Showraum_Rotation, around the pivot
            // picked above.
            Hilfsv0 = new PointF3D(-Drehachse_v.X, -Drehachse_v.Y, -Drehachse_v.Z);
            Hilfsv1 = new PointF3D(-Hilfsv0.X, -Hilfsv0.Y, -Hilfsv0.Z);
            Polygon_Offset(ref ShowraumPlg, Hilfsv0);
            Polygon_Offset(ref ShowraumbodenPlg, Hilfsv0);
            Achsen_Rotation(Drehwinkel, PPMGlobals.Raumdrehachse, ShowraumPlg, ShowraumbodenPlg);
            Polygon_Offset(ref ShowraumPlg, Hilfsv1);
            Polygon_Offset(ref ShowraumbodenPlg, Hilfsv1);
            }

        /// <summary>
        /// Derives facts from the rotated corners: Boden_hinten, the integer bounding box of all
        /// eight corners, the dynamic depth range as that box's Z extent, and ShowraumB_v, the
        /// offset from Showraummitte_v to the centre of the front face.
        /// </summary>
        void Rotationsberechnungen(ref PointF3D[] ShowraumPlg, ref PointF3D[] ShowraumbodenPlg, ref PointF3D ShowraumB_v,
            PointF3D Showraummitte_v)
            {
            // Maxima are truncated to int, so faces less than a unit apart in depth compare equal
            // and leave Boden_hinten false.
            Point3D ShowraumPlgMax_v = Polygon_MaxWert(ShowraumPlg);

            if( Polygon_MaxWert(ShowraumbodenPlg).Z > ShowraumPlgMax_v.Z )
                {
                Boden_hinten = true;
                }
            else
                {
                Boden_hinten = false;
                }

            //MinWert für alle 8 Punkte
            PPMGlobals.SrD.ShowraumPlgMin = Polygon_MinWert(ShowraumPlg, ShowraumbodenPlg);
            //MaxWert für alle 8 Punkte
            PPMGlobals.SrD.ShowraumPlgMax = Polygon_MaxWert(ShowraumPlg, ShowraumbodenPlg);

            //Berechnung der Raumbreite und Raumtiefe
            PPMGlobals.SrD.Raumtiefe_dynamisch.X = PPMGlobals.SrD.ShowraumPlgMin.Z;
            // Polygon_Position later divides by this maximum, so the strength of the perspective
            // follows the rotated depth.
            PPMGlobals.SrD.Raumtiefe_dynamisch.Y = PPMGlobals.SrD.ShowraumPlgMax.Z;
            // The front face centre is the midpoint of its diagonal 0–2, which stays correct after
            // rotation, when the face is no longer axis-aligned.
            ShowraumB_v.X = (ShowraumPlg[0].X + (ShowraumPlg[2].X - ShowraumPlg[0].X) / 2) - Showraummitte_v.X;
            ShowraumB_v.Y = (ShowraumPlg[0].Y + (ShowraumPlg[2].Y - ShowraumPlg[0].Y) / 2) - Showraummitte_v.Y;
            ShowraumB_v.Z = (ShowraumPlg[0].Z + (ShowraumPlg[2].Z - ShowraumPlg[0].Z) / 2) - Showraummitte_v.Z;

            //Punkte Kleiner 0.0001 werden eliminiert
            if( Math.Abs(ShowraumB_v.X) < 0.0001 ) ShowraumB_v.X = 0;
            if( Math.Abs(ShowraumB_v.Y) < 0.0001 ) ShowraumB_v.Y = 0;
            if( Math.Abs(ShowraumB_v.Z) < 0.0001 ) ShowraumB_v.Z = 0;
            }

        /// <summary>
        /// Picks up to three walls, one per axis, and returns their directions from the room
        /// centre. Face midpoints are numbered 0 left, 1 right, 2 top, 3 bottom, 4 front, 5 floor,
        /// a different order from Aussenansicht. The face with the smallest X fills slot 0, the
        /// smallest Y among the two unused opposite pairs fills slot 1, and the smallest Z of the
        /// last pair fills slot 2. Each slot becomes a unit vector from Showraummitte_v, with its
        /// length returned separately.
        /// </summary>
        public void Wandberechnungen(PointF3D[] ShowraumPlg, PointF3D[] ShowraumbodenPlg, PointF3D Showraummitte_v, PointF3D[] Wandvektoren,
            ref PointF3D SRWand_links_Normal_v, ref PointF3D SRWand_oben_Normal_v, ref PointF3D SRWand_vorne_Normal_v, ref float SRWand_links_v_Betrag,
            ref float SRWand_oben_v_Betrag, ref float SRWand_vorne_v_Betrag)
            {
            //Berechnung der Wand-Raummitte-Vektoren
            PointF3D[] Wandmitten = new PointF3D[6];
            // The six flags are always set in twos, matching the opposite-face pairs 0/1, 2/3 and
            // 4/5; a pair counts as used once either of its faces has won a slot.
            bool Band_L_A = false, Band_O_A = false;
            bool Band_R_A = false, Band_U_A = false;
            bool Band_V_A = false, Band_H_A = false;

            // Each face centre is taken as the midpoint of one diagonal between a front corner and
            // a floor corner, which stays correct after rotation because a turned face remains a
            // parallelogram.
            Wandmitten[0].X = ShowraumPlg[0].X + (ShowraumbodenPlg[3].X - ShowraumPlg[0].X) / 2;
            Wandmitten[0].Y = ShowraumPlg[0].Y + (ShowraumbodenPlg[3].Y - ShowraumPlg[0].Y) / 2;
            Wandmitten[0].Z = ShowraumPlg[0].Z + (ShowraumbodenPlg[3].Z - ShowraumPlg[0].Z) / 2;

            Wandmitten[1].X = ShowraumPlg[1].X + (ShowraumbodenPlg[2].X - ShowraumPlg[1].X) / 2;
            Wandmitten[1].Y = ShowraumPlg[1].Y + (ShowraumbodenPlg[2].Y - ShowraumPlg[1].Y) / 2;
            Wandmitten[1].Z = ShowraumPlg[1].Z + (ShowraumbodenPlg[2].Z - ShowraumPlg[1].Z) / 2;

            Wandmitten[2].X = ShowraumPlg[0].X + (ShowraumbodenPlg[1].X - ShowraumPlg[0].X) / 2;
            Wandmitten[2].Y = ShowraumPlg[0].Y + (ShowraumbodenPlg[1].Y - ShowraumPlg[0].Y) / 2;
            Wandmitten[2].Z = ShowraumPlg[0].Z + (ShowraumbodenPlg[1].Z - ShowraumPlg[0].Z) / 2;

            Wandmitten[3].X = ShowraumPlg[3].X + (ShowraumbodenPlg[2].X - ShowraumPlg[3].X) / 2;
            Wandmitten[3].Y = ShowraumPlg[3].Y + (ShowraumbodenPlg[2].Y - ShowraumPlg[3].Y) / 2;
            Wandmitten[3].Z = ShowraumPlg[3].Z + (ShowraumbodenPlg[2].Z - ShowraumPlg[3].Z) / 2;

            Wandmitten[4].X = ShowraumPlg[0].X + (ShowraumPlg[2].X - ShowraumPlg[0].X) / 2;
            Wandmitten[4].Y = ShowraumPlg[0].Y + (ShowraumPlg[2].Y - ShowraumPlg[0].Y) / 2;
            Wandmitten[4].Z = ShowraumPlg[0].Z + (ShowraumPlg[2].Z - ShowraumPlg[0].Z) / 2;

            Wandmitten[5].X = ShowraumbodenPlg[0].X + (ShowraumbodenPlg[2].X - ShowraumbodenPlg[0].X) / 2;
            Wandmitten[5].Y = ShowraumbodenPlg[0].Y + (ShowraumbodenPlg[2].Y - ShowraumbodenPlg[0].Y) / 2;
            Wandmitten[5].Z = ShowraumbodenPlg[0].Z + (ShowraumbodenPlg[2].Z - ShowraumbodenPlg[0].Z) / 2;

            //Wandanordnungsüberprüfung auf der X-Achse
            if( Wandmitten[0].X <= Wandmitten[1].X && Wandmitten[0].X <= Wandmitten[2].X &&
                 Wandmitten[0].X <= Wandmitten[3].X && Wandmitten[0].X <= Wandmitten[4].X &&
                 Wandmitten[0].X <= Wandmitten[5].X )
                {
                // The <= tests let the first face in index order win a tie. Example: an unturned
                // box with left and right midpoints at X 100 and 500 and the other four faces at X
                // 300 gives slot 0 to face 0.
                Wandvektoren[0] = Wandmitten[0];
                Band_L_A = true;
                Band_O_A = true;

                // Both faces of the chosen pair get int.MaxValue in every coordinate, so they can
                // never block another face's <= tests in the Y and Z rounds, while the flags keep
                // the pair itself from being picked again.
                Wandmitten[0].X = Wandmitten[0].Y = Wandmitten[0].Z = int.MaxValue;
                Wandmitten[1].X = Wandmitten[1].Y = Wandmitten[1].Z = int.MaxValue;
                }

            else if( Wandmitten[1].X <= Wandmitten[0].X && Wandmitten[1].X <= Wandmitten[2].X &&
                 Wandmitten[1].X <= Wandmitten[3].X && Wandmitten[1].X <= Wandmitten[4].X &&
                 Wandmitten[1].X <= Wandmitten[5].X )
                {
                Wandvektoren[0] = Wandmitten[1];
                Band_L_A = true;
                Band_O_A = true;

                Wandmitten[0].X = Wandmitten[0].Y = Wandmitten[0].Z = int.MaxValue;
                Wandmitten[1].X = Wandmitten[1].Y = Wandmitten[1].Z = int.MaxValue;
                }

            else if( Wandmitten[2].X <= Wandmitten[0].X &&
                 Wandmitten[2].X <= Wandmitten[1].X && Wandmitten[2].X <= Wandmitten[3].X &&
                 Wandmitten[2].X <= Wandmitten[4].X && Wandmitten[2].X <= Wandmitten[5].X )
                {
                Wandvektoren[0] = Wandmitten[2];
                Band_R_A = true;
                Band_U_A = true;

                Wandmitten[2].X = Wandmitten[2].Y = Wandmitten[2].Z = int.MaxValue;
                Wandmitten[3].X = Wandmitten[3].Y = Wandmitten[3].Z = int.MaxValue;
                }

            else if( Wandmitten[3].X <= Wandmitten[0].X &&
                 Wandmitten[3].X <= Wandmitten[1].X && Wandmitten[3].X <= Wandmitten[2].X &&
                 Wandmitten[3].X <= Wandmitten[4].X && Wandmitten[3].X <= Wandmitten[5].X )
                {
                Wandvektoren[0] = Wandmitten[3];
                Band_R_A = true;
                Band_U_A = true;

                Wandmitten[2].X = Wandmitten[2].Y = Wandmitten[2].Z = int.MaxValue;
                Wandmitten[3].X = Wandmitten[3].Y = Wandmitten[3].Z = int.MaxValue;
                }

            else if( Wandmitten[4].X <= Wandmitten[0].X &&
                 Wandmitten[4].X <= Wandmitten[1].X && Wandmitten[4].X <= Wandmitten[2].X &&
                 Wandmitten[4].X <= Wandmitten[3].X && Wandmitten[4].X <= Wandmitten[5].X )
                {
                Wandvektoren[0] = Wandmitten[4];
                Band_V_A = true;
                Band_H_A = true;

                Wandmitten[4].X = Wandmitten[4].Y = Wandmitten[4].Z = int.MaxValue;
                Wandmitten[5].X = Wandmitten[5].Y = Wandmitten[5].Z = int.MaxValue;
                }

            else if( Wandmitten[5].X <= Wandmitten[0].X &&
                 Wandmitten[5].X <= Wandmitten[1].X && Wandmitten[5].X <= Wandmitten[2].X &&
                 Wandmitten[5].X <= Wandmitten[3].X && Wandmitten[5].X <= Wandmitten[4].X )
                {
                Wandvektoren[0] = Wandmitten[5];
                Band_V_A = true;
                Band_H_A = true;

                Wandmitten[4].X = Wandmitten[4].Y = Wandmitten[4].Z = int.MaxValue;
                Wandmitten[5].X = Wandmitten[5].Y = Wandmitten[5].Z = int.MaxValue;
                }

            //Wandanordnungsüberprüfung auf der Y-Achse
            if( !(Band_L_A | Band_O_A) && Wandmitten[0].Y <= Wandmitten[1].Y && Wandmitten[0].Y <= Wandmitten[2].Y &&
                 Wandmitten[0].Y <= Wandmitten[3].Y && Wandmitten[0].Y <= Wandmitten[4].Y &&
                 Wandmitten[0].Y <= Wandmitten[5].Y )
                {
                // Y round, open only to unused pairs: continuing the example, top at Y 100 and
                // bottom at Y 500 give slot 1 to face 2, leaving front and floor for the Z round.
                Wandvektoren[1] = Wandmitten[0];

                Band_L_A = true;
                Band_O_A = true;

                Wandmitten[0].X = Wandmitten[0].Y = Wandmitten[0].Z = int.MaxValue;
                Wandmitten[1].X = Wandmitten[1].Y = Wandmitten[1].Z = int.MaxValue;
                }

            else if( !(Band_L_A | Band_O_A) && Wandmitten[1].Y <= Wandmitten[0].Y && Wandmitten[1].Y <= Wandmitten[2].Y &&
                 Wandmitten[1].Y <= Wandmitten[3].Y && Wandmitten[1].Y <= Wandmitten[4].Y &&
                 Wandmitten[1].Y <= Wandmitten[5].Y )
                {
                Wandvektoren[1] = Wandmitten[1];

                Band_L_A = true;
                Band_O_A = true;

                Wandmitten[0].X = Wandmitten[0].Y = Wandmitten[0].Z = int.MaxValue;
                Wandmitten[1].X = Wandmitten[1].Y = Wandmitten[1].Z = int.MaxValue;
                }

            else if( !(Band_R_A | Band_U_A) && Wandmitten[2].Y <= Wandmitten[0].Y && Wandmitten[2].Y <= Wandmitten[1].Y &&
                 Wandmitten[2].Y <= Wandmitten[3].Y && Wandmitten[2].Y <= Wandmitten[4].Y &&
                 Wandmitten[2].Y <= Wandmitten[5].Y )

                {
                Wandvektoren[1] = Wandmitten[2];

                Band_R_A = true;
                Band_U_A = true;

                Wandmitten[2].X = Wandmitten[2].Y = Wandmitten[2].Z = int.MaxValue;
                Wandmitten[3].X = Wandmitten[3].Y = Wandmitten[3].Z = int.MaxValue;
                }

            else if( !(Band_R_A | Band_U_A) && Wandmitten[3].Y <= Wandmitten[0].Y && Wandmitten[3].Y <= Wandmitten[1].Y &&
                 Wandmitten[3].Y <= Wandmitten[2].Y && Wandmitten[3].Y <= Wandmitten[4].Y &&
                 Wandmitten[3].Y <= Wandmitten[5].Y )
                {
                Wandvektoren[1] = Wandmitten[3];

                Band_R_A = true;
                Band_U_A = true;

                Wandmitten[2].X = Wandmitten[2].Y = Wandmitten[2].Z = int.MaxValue;
                Wandmitten[3].X = Wandmitten[3].Y = Wandmitten[3].Z = int.MaxValue;
                }

            else if( !(Band_V_A | Band_H_A) && Wandmitten[4].Y <= Wandmitten[0].Y && Wandmitten[4].Y <= Wandmitten[1].Y &&
                 Wandmitten[4].Y <= Wandmitten[2].Y && Wandmitten[4].Y <= Wandmitten[3].Y &&
                 Wandmitten[4].Y <= Wandmitten[5].Y )
                {
                Wandvektoren[1] = Wandmitten[4];

                Band_V_A = true;
                Band_H_A = true;

                Wandmitten[4].X = Wandmitten[4].Y = Wandmitten[4].Z = int.MaxValue;
                Wandmitten[5].X = Wandmitten[5].Y = Wandmitten[5].Z = int.MaxValue;
                }

            else if( !(Band_V_A | Band_H_A) && Wandmitten[5].Y <= Wandmitten[0].Y && Wandmitten[5].Y <= Wandmitten[1].Y &&
                 Wandmitten[5].Y <= Wandmitten[2].Y && Wandmitten[5].Y <= Wandmitten[3].Y &&
                 Wandmitten[5].Y <= Wandmitten[4].Y )
                {
                Wandvektoren[1] = Wandmitten[5];

                Band_V_A = true;
                Band_H_A = true;

                Wandmitten[4].X = Wandmitten[4].Y = Wandmitten[4].Z = int.MaxValue;
                Wandmitten[5].X = Wandmitten[5].Y = Wandmitten[5].Z = int.MaxValue;
                }

            //Wandanordnungsüberprüfung auf der Z-Achse
            if( !(Band_L_A | Band_O_A) && Wandmitten[0].Z <= Wandmitten[1].Z && Wandmitten[0].Z <= Wandmitten[2].Z &&
                 Wandmitten[0].Z <= Wandmitten[3].Z && Wandmitten[0].Z <= Wandmitten[4].Z &&
                 Wandmitten[0].Z <= Wandmitten[5].Z )
                {
                // Z round over the last free pair; in the example the front face lies at a smaller
                // Z than the floor, so face 4 takes slot 2. This round sets no flags because
                // nothing follows it.
                Wandvektoren[2] = Wandmitten[0];
                }

            else if( !(Band_L_A | Band_O_A) && Wandmitten[1].Z <= Wandmitten[0].Z && Wandmitten[1].Z <= Wandmitten[2].Z &&
                 Wandmitten[1].Z <= Wandmitten[3].Z && Wandmitten[1].Z <= Wandmitten[4].Z &&
                 Wandmitten[1].Z <= Wandmitten[5].Z )
                {
                Wandvektoren[2] = Wandmitten[1];
                }

            else if( !(Band_R_A | Band_U_A) && Wandmitten[2].Z <= Wandmitten[0].Z && Wandmitten[2].Z <= Wandmitten[1].Z &&
                 Wandmitten[2].Z <= Wandmitten[3].Z && Wandmitten[2].Z <= Wandmitten[4].Z &&
                 Wandmitten[2].Z <= Wandmitten[5].Z )
                {
                Wandvektoren[2] = Wandmitten[2];
                }

            else if( !(Band_R_A | Band_U_A) && Wandmitten[3].Z <= Wandmitten[0].Z && Wandmitten[3].Z <= Wandmitten[1].Z &&
                 Wandmitten[3].Z <= Wandmitten[2].Z && Wandmitten[3].Z <= Wandmitten[4].Z &&
                 Wandmitten[3].Z <= Wandmitten[5].Z )
                {
                Wandvektoren[2] = Wandmitten[3];
                }

            else if( !(Band_V_A | Band_H_A) && Wandmitten[4].Z <= Wandmitten[0].Z && Wandmitten[4].Z <= Wandmitten[1].Z &&
                 Wandmitten[4].Z <= Wandmitten[2].Z && Wandmitten[4].Z <= Wandmitten[3].Z &&
                 Wandmitten[4].Z <= Wandmitten[5].Z )
                {
                Wandvektoren[2] = Wandmitten[4];
                }

            else if( !(Band_V_A | Band_H_A) && Wandmitten[5].Z <= Wandmitten[0].Z && Wandmitten[5].Z <= Wandmitten[1].Z &&
                 Wandmitten[5].Z <= Wandmitten[2].Z && Wandmitten[5].Z <= Wandmitten[3].Z &&
                 Wandmitten[5].Z <= Wandmitten[4].Z )
                {
                Wandvektoren[2] = Wandmitten[5];
                }

            // Subtracting the room centre gives the direction to the chosen face, and dividing by
            // its length makes it a unit vector; e.g. centre (300,300,200) and left midpoint
            // (100,300,200) give (-1,0,0) with length 200.
            SRWand_links_Normal_v = Wandvektoren[0] - Showraummitte_v;
            //Einheitsvektor
            float SRWand_links_Betrag = (float)Math.Sqrt(SRWand_links_Normal_v.X * SRWand_links_Normal_v.X + SRWand_links_Normal_v.Y * SRWand_links_Normal_v.Y + SRWand_links_Normal_v.Z * SRWand_links_Normal_v.Z);
            SRWand_links_Normal_v.X = SRWand_links_Normal_v.X / SRWand_links_Betrag;
            SRWand_links_Normal_v.Y = SRWand_links_Normal_v.Y / SRWand_links_Betrag;
            SRWand_links_Normal_v.Z = SRWand_links_Normal_v.Z / SRWand_links_Betrag;
            // The length before normalising goes back through SRWand_links_v_Betrag, so distance
            // and direction are both kept.
            SRWand_links_v_Betrag = SRWand_links_Betrag;

            SRWand_oben_Normal_v = Wandvektoren[1] - Showraummitte_v;
            //Einheitsvektor
            var SRWand_oben_Betrag = (float)Math.Sqrt(SRWand_oben_Normal_v.X * SRWand_oben_Normal_v.X + SRWand_oben_Normal_v.Y * SRWand_oben_Normal_v.Y + SRWand_oben_Normal_v.Z * SRWand_oben_Normal_v.Z);
            SRWand_oben_Normal_v.X = SRWand_oben_Normal_v.X / SRWand_oben_Betrag;
            SRWand_oben_Normal_v.Y = SRWand_oben_Normal_v.Y / SRWand_oben_Betrag;
            SRWand_oben_Normal_v.Z = SRWand_oben_Normal_v.Z / SRWand_oben_Betrag;
            SRWand_oben_v_Betrag = SRWand_oben_Betrag;

            SRWand_vorne_Normal_v = Wandvektoren[2] - Showraummitte_v;
            //Einheitsvektor
            var SRWand_vorne_Betrag = (float)Math.Sqrt(SRWand_vorne_Normal_v.X * SRWand_vorne_Normal_v.X + SRWand_vorne_Normal_v.Y * SRWand_vorne_Normal_v.Y + SRWand_vorne_Normal_v.Z * SRWand_vorne_Normal_v.Z);
            SRWand_vorne_Normal_v.X = SRWand_vorne_Normal_v.X / SRWand_vorne_Betrag;
            SRWand_vorne_Normal_v.Y = SRWand_vorne_Normal_v.Y / SRWand_vorne_Betrag;
            SRWand_vorne_Normal_v.Z = SRWand_vorne_Normal_v.Z / SRWand_vorne_Betrag;
            SRWand_vorne_v_Betrag = SRWand_vorne_Betrag;
            }

        //Transformation von der 3. auf die 2. Dimension
        void Showraumposition_2D(PointF3D[] ShowraumPlg, Point3D ZuschauerPos, PointF3D[] ShowraumbodenPlg, PointF3D[] SRGrafikPlg, PointF3D[] SRBodenGrafikPlg)
            {
            // Resets the graphics offset, then fills SRGrafikPlg and SRBodenGrafikPlg according to
            // Positionsmodus. Every corner then gets the depth divide of Polygon_Position, the 2D
            // bounding box is stored in SrD, and Wandansichten sets the facing flags from the
            // projected X and Y.
            PPMGlobals.SrD.SRGrafik_Versatz.X = PPMGlobals.SrD.SRGrafik_Versatz.Y = PPMGlobals.SrD.SRGrafik_Versatz.Z = 0;

            //Ersatzmöglichkeit um Fehlerbehebung zu testen
            if( PPMGlobals.Positionsmodus == 1 )
                {
                // Mode 1 takes the turned corners exactly as they are, with no viewer offset.
                ShowraumPlg.CopyTo(SRGrafikPlg, 0);
                ShowraumbodenPlg.CopyTo(SRBodenGrafikPlg, 0);
                }

            //Ansicht von Raummitte
            else if( PPMGlobals.Positionsmodus == 5 )
                {
                ShowraumPlg.CopyTo(SRGrafikPlg, 0);
                ShowraumbodenPlg.CopyTo(SRBodenGrafikPlg, 0);
                // Mode 5 shifts X and Y by Raummitte minus viewer; e.g. Raummitte X 300 and viewer
                // X 250 move every corner 50 to the right.
                PPMGlobals.SrD.SRGrafik_Versatz.X = (int)PPMGlobals.Raummitte.X - ZuschauerPos.X;
                PPMGlobals.SrD.SRGrafik_Versatz.Y = (int)PPMGlobals.Raummitte.Y - ZuschauerPos.Y;
                PPMGlobals.SrD.SRGrafik_Versatz.Z = 0;
                Polygon_Offset(ref SRGrafikPlg, PPMGlobals.SrD.SRGrafik_Versatz);
                Polygon_Offset(ref SRBodenGrafikPlg, PPMGlobals.SrD.SRGrafik_Versatz);
                }

            else
                Showraumgrafik_Rotation(PPMGlobals.SrD.ShowraumRect, PPMGlobals.SrD.Drehwinkel, ref SRGrafikPlg, ref SRBodenGrafikPlg,
                    ref PPMGlobals.SrD.SRGrafik_Drehachse_v, ref PPMGlobals.SrD.SRGrafik_Versatz);

            // Each corner is changed in place through ref; Z is left untouched, so depth is still
            // available after the divide.
            Polygon_Position(ref SRGrafikPlg[0]);
            Polygon_Position(ref SRGrafikPlg[1]);
            Polygon_Position(ref SRGrafikPlg[2]);
            Polygon_Position(ref SRGrafikPlg[3]);
            Polygon_Position(ref SRBodenGrafikPlg[0]);
            Polygon_Position(ref SRBodenGrafikPlg[1]);
            Polygon_Position(ref SRBodenGrafikPlg[2]);
            Polygon_Position(ref SRBodenGrafikPlg[3]);

            // The bounding box is taken after projection, so it encloses the drawn outline,
            // truncated to whole units.
            PPMGlobals.SrD.SRPlgMinGrafik = Polygon_MinWert(SRGrafikPlg, SRBodenGrafikPlg);
            PPMGlobals.SrD.SRPlgMaxGrafik = Polygon_MaxWert(SRGrafikPlg, SRBodenGrafikPlg);

            // Facing is decided on the projected points, after the divide, so the flags match what
            // ends up on screen.
            Wandansichten(SRGrafikPlg, SRBodenGrafikPlg);
            }

        /// <summary>
        /// Perspective divide toward Raummitte: with pz = Z·Raumfaktor.Z /
        /// Raumtiefe_dynamisch.Y·GRAFIKFAKTOR + 1, X and Y end at Raummitte + (point - Raummitte) /
        /// pz. Z 0 gives pz 1 and no change, and with positive factors a larger Z pulls the point
        /// toward the centre. Example: Raummitte X 200, point X 300 and pz 2 give 250.
        /// </summary>
        void Polygon_Position(ref PointF3D Polygon_v)
            {
            float pz;
            PointF3D w, f;

            //Positionsberechnung
            pz = Polygon_v.Z * PPMGlobals.Raumfaktor.Z / PPMGlobals.SrD.Raumtiefe_dynamisch.Y * PPMOBILE_GLOBALS.GRAFIKFAKTOR + 1;
            w = default;

            f = Polygon_v - PPMGlobals.Raummitte;
            w.X = f.X - f.X / pz;                   //reduzierte Breite
            w.Y = f.Y - f.Y / pz;                   //reduzierte Höhe

            Polygon_v.X = Polygon_v.X - w.X;
            Polygon_v.Y = Polygon_v.Y - w.Y;
            }

        void Wandansichten(PointF3D[] SRGrafikPlg, PointF3D[] SRBodenGrafikPlg)
            {
            // Each wall quad runs front corner, floor corner, floor corner, front corner around
            // its face, so all four side walls share one winding.
            PointF3D[] LWPlg = { SRGrafikPlg[3], SRBodenGrafikPlg[3], SRBodenGrafikPlg[0], SRGrafikPlg[0] }; //Links
            PointF3D[] OWPlg = { SRGrafikPlg[0], SRBodenGrafikPlg[0], SRBodenGrafikPlg[1], SRGrafikPlg[1] }; //Oben
            PointF3D[] RWPlg = { SRGrafikPlg[1], SRBodenGrafikPlg[1], SRBodenGrafikPlg[2], SRGrafikPlg[2] }; //Rechs
            PointF3D[] UWPlg = { SRGrafikPlg[2], SRBodenGrafikPlg[2], SRBodenGrafikPlg[3], SRGrafikPlg[3] }; //Unten
            // The floor is listed in reverse order against the ceiling, so when both project with
            // the same turning sense they get opposite flags.
            PointF3D[] BodenPlg = { SRBodenGrafikPlg[3], SRBodenGrafikPlg[2], SRBodenGrafikPlg[1], SRBodenGrafikPlg[0] }; //Boden

            //Links
            Aussenansicht[0] = Kreuzprodukt(LWPlg);
            //Oben
            Aussenansicht[1] = Kreuzprodukt(OWPlg);
            //Recht
            Aussenansicht[2] = Kreuzprodukt(RWPlg);
            //Unten
            Aussenansicht[3] = Kreuzprodukt(UWPlg);
            //Boden
            Aussenansicht[4] = Kreuzprodukt(BodenPlg);
            //Decke
            Aussenansicht[5] = Kreuzprodukt(SRGrafikPlg);
            }

        /// <summary>
        /// Z component of (p1 - p0) × (p2 - p0) using only X and Y, true when zero or positive, and
        /// only the first three points count. Example: (0,0), (10,0), (0,10) gives 100, true;
        /// swapping the last two gives -100, false; a face seen edge-on gives 0 and counts as true.
        /// </summary>
        bool Kreuzprodukt(PointF3D[] WandPlg)
            {
            return( WandPlg[1].X - WandPlg[0].X ) * ( WandPlg[2].Y - WandPlg[0].Y ) - ( WandPlg[1].Y - WandPlg[0].Y ) * ( WandPlg[2].X - WandPlg[0].X ) >= 0;
            }

        /// <summary>
        /// Adds Versatz to each of the first four points in place; the arrays are changed through
        /// their elements, the ref never replaces them. The overloads differ only in offset type:
        /// float 3D, integer 3D and 2D Point.
        /// </summary>
        static void Polygon_Offset(ref PointF3D[] Polygon, PointF3D Versatz)
            {
            Polygon[0].X += Versatz.X; Polygon[0].Y += Versatz.Y; Polygon[0].Z += Versatz.Z;
            Polygon[1].X += Versatz.X; Polygon[1].Y += Versatz.Y; Polygon[1].Z += Versatz.Z;
            Polygon[2].X += Versatz.X; Polygon[2].Y += Versatz.Y; Polygon[2].Z += Versatz.Z;
            Polygon[3].X += Versatz.X; Polygon[3].Y += Versatz.Y; Polygon[3].Z += Versatz.Z;
            }

        static void Polygon_Offset(ref PointF3D[] Polygon, Point3D Versatz)
            {
            Polygon[0].X += Versatz.X; Polygon[0].Y += Versatz.Y; Polygon[0].Z += Versatz.Z;
            Polygon[1].X += Versatz.X; Polygon[1].Y += Versatz.Y; Polygon[1].Z += Versatz.Z;
            Polygon[2].X += Versatz.X; Polygon[2].Y += Versatz.Y; Polygon[2].Z += Versatz.Z;
            Polygon[3].X += Versatz.X; Polygon[3].Y += Versatz.Y; Polygon[3].Z += Versatz.Z;
            }

        /// <summary>
        /// 2D variant for the drawing arrays, shifting by whole pixels.
        /// </summary>
        static void Polygon_Offset(ref PointF[] Polygon, System.Drawing.Point Versatz)
            {
            Polygon[0].X += Versatz.X; Polygon[0].Y += Versatz.Y;
            Polygon[1].X += Versatz.X; Polygon[1].Y += Versatz.Y;
            Polygon[2].X += Versatz.X; Polygon[2].Y += Versatz.Y;
            Polygon[3].X += Versatz.X; Polygon[3].Y += Versatz.Y;
            }

        /// <summary>
        /// Per-axis minimum over the first four points of both arrays, starting from int.MaxValue
        /// and casting with truncation toward zero; e.g. X values 10.7 and -3.4 give -3, one above
        /// the true minimum.
        /// </summary>
        public static Point3D Polygon_MinWert(PointF3D[] Polygon, PointF3D[] Polygon2)
            {
            Point3D Polygon_Min = new Point3D(int.MaxValue, int.MaxValue, int.MaxValue);

            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].X < Polygon_Min.X ) Polygon_Min.X = (int)Polygon[i].X;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Y < Polygon_Min.Y ) Polygon_Min.Y = (int)Polygon[i].Y;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Z < Polygon_Min.Z ) Polygon_Min.Z = (int)Polygon[i].Z;
                }

            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon2[i].X < Polygon_Min.X ) Polygon_Min.X = (int)Polygon2[i].X;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon2[i].Y < Polygon_Min.Y ) Polygon_Min.Y = (int)Polygon2[i].Y;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon2[i].Z < Polygon_Min.Z ) Polygon_Min.Z = (int)Polygon2[i].Z;
                }
            return Polygon_Min;
            }

        /// <summary>
        /// Per-axis maximum over the first four points of both arrays, starting from int.MinValue;
        /// 10.7 is stored as 10.
        /// </summary>
        public static Point3D Polygon_MaxWert(PointF3D[] Polygon, PointF3D[] Polygon2)
            {
            Point3D Polygon_Max = new Point3D(int.MinValue, int.MinValue, int.MinValue);

            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].X > Polygon_Max.X ) Polygon_Max.X = (int)Polygon[i].X;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Y > Polygon_Max.Y ) Polygon_Max.Y = (int)Polygon[i].Y;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Z > Polygon_Max.Z ) Polygon_Max.Z = (int)Polygon[i].Z;
                }

            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon2[i].X > Polygon_Max.X ) Polygon_Max.X = (int)Polygon2[i].X;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon2[i].Y > Polygon_Max.Y ) Polygon_Max.Y = (int)Polygon2[i].Y;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon2[i].Z > Polygon_Max.Z ) Polygon_Max.Z = (int)Polygon2[i].Z;
                }
            return Polygon_Max;
            }

        /// <summary>
        /// Single-array minimum, same truncation as the two-array version.
        /// </summary>
        public static Point3D Polygon_MinWert(PointF3D[] Polygon)
            {
            Point3D Polygon_Min = new Point3D(int.MaxValue, int.MaxValue, int.MaxValue);

            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].X < Polygon_Min.X ) Polygon_Min.X = (int)Polygon[i].X;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Y < Polygon_Min.Y ) Polygon_Min.Y = (int)Polygon[i].Y;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Z < Polygon_Min.Z ) Polygon_Min.Z = (int)Polygon[i].Z;
                }

            return Polygon_Min;
            }

        /// <summary>
        /// Single-array maximum; Rotationsberechnungen compares the Z of two of these results.
        /// </summary>
        public static Point3D Polygon_MaxWert(PointF3D[] Polygon)
            {
            Point3D Polygon_Max = new Point3D(int.MinValue, int.MinValue, int.MinValue);

            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].X > Polygon_Max.X ) Polygon_Max.X = (int)Polygon[i].X;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Y > Polygon_Max.Y ) Polygon_Max.Y = (int)Polygon[i].Y;
                }
            for( int i = 0; i <= 3; i++ )
                {
                if( Polygon[i].Z > Polygon_Max.Z ) Polygon_Max.Z = (int)Polygon[i].Z;
                }

            return Polygon_Max;
            }

        /// <summary>
        /// Paints the projected box for the rotating path by style: 0 path gradient, 1 solid
        /// gradients plus hatch, 2 linear gradients, 3 screen snapshot texture, 4 solid gradients
        /// plus line families, then black edges. Every painter filters faces by Aussenansicht
        /// against Hintergrund, except the texture style, which fills the four walls and floor
        /// regardless.
        /// </summary>
        public void Showraumgrafik(Graphics Ausgabegrafik, Rectangle ShowraumRect, PointF[] ShowraumPlg,
            PointF[] ShowraumBodenPlg, float Raumfaktor, int Raumgrafik, bool Farbwechsel, System.Drawing.Point Raumtiefe, ref int HatchStyle, bool Hintergrund)
            {
            //Farbverlauf über die Spritzen oder Farben vorhanden. Alpha-Verlauf im BildModus tut nicht
            if( Raumgrafik == 4 )
                {
                SR_Raumfarben(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel, Hintergrund);
                SR_Linienmuster(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Hintergrund);
                }

            else if( Raumgrafik == 3 )
                {
                // Bit 0 of Gr_Init requests a new snapshot; the mask 65534 clears that bit and any
                // bit above 15, so the capture runs once per request.
                if( ( PPMGlobals.Gr_Init & 1 ) != 0 )
                    {
                    PPMGlobals.Gr_Init &= 65534;
                    // Old snapshot objects are disposed before new ones are made, so repeated
                    // captures do not pile up GDI+ handles.
                    if( DesktopBitmap != null )
                        {
                        DesktopBitmap.Dispose();
                        DesktopBitmap = null;
                        }
                    if( DesktopGrafik != null )
                        {
                        DesktopGrafik.Dispose();
                        DesktopGrafik = null;
                        }

                    // With rotation the capture is a Spielfeld_d square centred on ShowraumRect,
                    // matching the rotating background bitmap; without it, the rectangle itself.
                    // Both bitmaps are one pixel larger than the area copied into them.
                    if( PPMGlobals.Raumrotation )
                        DesktopBitmap = new Bitmap(PPMGlobals.Spielfeld_d + 1, PPMGlobals.Spielfeld_d + 1);
                    else
                        DesktopBitmap = new Bitmap(ShowraumRect.Width + 1, ShowraumRect.Height + 1);

                    DesktopGrafik = Graphics.FromImage(DesktopBitmap);

                    // The MDI parent is hidden and the thread waits 200 ms before copying, so the
                    // capture shows the screen without that window; it is shown again afterwards,
                    // and the calling thread is blocked for that time.
                    BPrj.MdiParent.Visible = false;
                    Thread.Sleep(200);

                    System.Drawing.Point ulClient;
                    System.Drawing.Point ulScreen;

                    if( PPMGlobals.Raumrotation )
                        ulClient = new System.Drawing.Point(ShowraumRect.X + ShowraumRect.Width / 2 - PPMGlobals.Spielfeld_d / 2, ShowraumRect.Y +
                            ShowraumRect.Height / 2 - PPMGlobals.Spielfeld_d / 2);
                    else
                        ulClient = new System.Drawing.Point(ShowraumRect.Left, ShowraumRect.Top);

                    // PointToScreen turns the client corner into screen coordinates, which
                    // CopyFromScreen expects.
                    ulScreen = BPrj.PointToScreen(ulClient);
                    if( PPMGlobals.Raumrotation )
                        {
                        DesktopGrafik.CopyFromScreen(ulScreen, System.Drawing.Point.Empty, new System.Drawing.Size(PPMGlobals.Spielfeld_d, PPMGlobals.Spielfeld_d));
                        }
                    else
                        DesktopGrafik.CopyFromScreen(ulScreen, System.Drawing.Point.Empty, ShowraumRect.Size);

                    BPrj.MdiParent.Visible = true;
                    }

                // Runs on every frame, also without a new snapshot; SR_Bildgrafik returns when no
                // snapshot has ever been taken.
                SR_Bildgrafik(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, DesktopBitmap);
                }

            else if( Raumgrafik == 2 )
                SR_LinearGradient_Farbmuster(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel, Hintergrund);

            else if( Raumgrafik == 1 )
                {
                SR_Raumfarben(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel, Hintergrund);
                SR_Hatchmuster(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel, ref HatchStyle, Hintergrund);
                }

            else if( Raumgrafik == 0 )
                {
                SR_PathGradientmuster(Ausgabegrafik, ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel, Hintergrund);
                }

            // Full outline when not rotating or in texture style, reading PPMGlobals.Raumgrafik
            // rather than the parameter; in the rotating background pass only edges of faces
            // flagged false are drawn, and the shadow pass gets no edges at all.
            if( !PPMGlobals.Raumrotation || PPMGlobals.Raumgrafik == 3 )
                {
                using( Pen blackpen = new Pen(Color.Black, 1) )
                    {
                    Ausgabegrafik.DrawPolygon(blackpen, ShowraumPlg);
                    Ausgabegrafik.DrawPolygon(blackpen, ShowraumBodenPlg);
                    Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[0].X, ShowraumPlg[0].Y, ShowraumBodenPlg[0].X, ShowraumBodenPlg[0].Y);
                    Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[1].X, ShowraumPlg[1].Y, ShowraumBodenPlg[1].X, ShowraumBodenPlg[1].Y);
                    Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[2].X, ShowraumPlg[2].Y, ShowraumBodenPlg[2].X, ShowraumBodenPlg[2].Y);
                    Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[3].X, ShowraumPlg[3].Y, ShowraumBodenPlg[3].X, ShowraumBodenPlg[3].Y);
                    }
                }

            else if( Hintergrund )
                {
                //Außenansicht muss auch wegfallen somst kommt es zur Schwarz-Weißen nachgezeichnungen
                using( Pen blackpen = new Pen(Color.Black, 1) )
                    {
                    //Außenansicht wird nicht gezeichnet
                    if( Aussenansicht[5] == false ) Ausgabegrafik.DrawPolygon(blackpen, ShowraumPlg);

                    //Außenansicht wird nicht gezeichnet
                    if( Aussenansicht[4] == false ) Ausgabegrafik.DrawPolygon(blackpen, ShowraumBodenPlg);

                    //Von außen nur links und Rechts oben sichtbar
                    if( Aussenansicht[4] == false && Aussenansicht[0] == false ) Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[0].X, ShowraumPlg[0].Y, ShowraumBodenPlg[0].X, ShowraumBodenPlg[0].Y);
                    // Side edges 1 and 2 follow the right wall's flag, edges 0 and 3 the left
                    // wall's, and all four also need the floor flag false.
                    if( Aussenansicht[4] == false && Aussenansicht[2] == false ) Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[1].X, ShowraumPlg[1].Y, ShowraumBodenPlg[1].X, ShowraumBodenPlg[1].Y);
                    if( Aussenansicht[4] == false && Aussenansicht[2] == false ) Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[2].X, ShowraumPlg[2].Y, ShowraumBodenPlg[2].X, ShowraumBodenPlg[2].Y);
                    if( Aussenansicht[4] == false && Aussenansicht[0] == false ) Ausgabegrafik.DrawLine(blackpen, ShowraumPlg[3].X, ShowraumPlg[3].Y, ShowraumBodenPlg[3].X, ShowraumBodenPlg[3].Y);
                    }
                }
            }

        /// <summary>
        /// Solid style: each visible side wall gets a linear gradient from its front-edge midpoint
        /// to its floor-edge midpoint, from the base colour dimmed by 0.5 to it dimmed by
        /// Raumfaktor; floor and ceiling are filled solid with Hintergrundfarbe dimmed by
        /// Raumfaktor. With Farbwechsel, left, top, bottom and floor draw new random colours only
        /// when visible in this pass.
        /// </summary>
        void SR_Raumfarben(Graphics Ausgabegrafik, PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Farbwechsel, bool Hintergrund)
            {
            PointF[] FarbPlg = new PointF[4];
            PointF FWechsel_Anf, FWechsel_End;
            LinearGradientBrush LGBrush;
            // One solid brush serves floor and ceiling; its colour is set per face and it is
            // disposed after the loop.
            SolidBrush sbrush = new SolidBrush(Color.Blue);
            Color Color1, Color2;

            //Wände: Links, Oben, Rechts, Unten, Boden, Decke
            for( int Wand = 0; Wand < 6; Wand++ )
                {
                //Hintergrund zeigt die Innenseiten, das Schattenbild die Außenseiten
                if( Hintergrund == Aussenansicht[Wand] ) continue;

                // Face numbers follow Aussenansicht: 0 left, 1 top, 2 right, 3 bottom, 4 floor,
                // and default for the ceiling.
                switch( Wand )
                    {
                    case 0:
                        //flFarbverlauf
                        FarbPlg[0] = ShowraumPlg[3];
                        FarbPlg[1] = RaumbodenPlg[3];
                        FarbPlg[2] = RaumbodenPlg[0];
                        FarbPlg[3] = ShowraumPlg[0];

                        FWechsel_Anf = new PointF(ShowraumPlg[3].X + (ShowraumPlg[0].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[0].Y - ShowraumPlg[3].Y) / 2);
                        FWechsel_End = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[0].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[0].Y - RaumbodenPlg[3].Y) / 2);
                        if( Farbwechsel )
                            {
                            // Stored colour and both gradient ends are set together; only the two
                            // different dimming factors below make the ends differ.
                            Farbe_Links = Color1 = Color2 =
                                Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
                            }
                        else
                            Color1 = Color2 = Farbe_Links;

                        // With Umgebungslichtwert 100, factor 0.5 divides each channel by 1.0575
                        // (255 becomes 241) and factor 2 by 1.32 (255 becomes 193).
                        Diffuse_Reflexion(ref Color2, Raumfaktor);
                        Diffuse_Reflexion(ref Color1, 0.5f);

                        // LinearGradientBrush needs two distinct points, so a wall whose two edge
                        // midpoints coincide is left unpainted.
                        if( FWechsel_Anf != FWechsel_End )
                            {
                            using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                                {
                                // TileFlipXY mirrors the gradient beyond its end points, so parts
                                // of the quad outside the start–end segment run back and forth
                                // through it instead of ending in a hard edge.
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, FarbPlg);
                                }
                            }
                        break;

                    case 1:
                        // Top wall quad: front1, floor1, floor0, front0, with the gradient axis
                        // from the middle of front edge 0–1 to the middle of floor edge 0–1.
                        FarbPlg[0] = ShowraumPlg[1];
                        FarbPlg[1] = RaumbodenPlg[1];
                        FarbPlg[2] = RaumbodenPlg[0];
                        FarbPlg[3] = ShowraumPlg[0];

                        FWechsel_Anf = new PointF(ShowraumPlg[0].X + (ShowraumPlg[1].X - ShowraumPlg[0].X) / 2, ShowraumPlg[0].Y + (ShowraumPlg[1].Y - ShowraumPlg[0].Y) / 2);
                        FWechsel_End = new PointF(RaumbodenPlg[0].X + (RaumbodenPlg[1].X - RaumbodenPlg[0].X) / 2, RaumbodenPlg[0].Y + (RaumbodenPlg[1].Y - RaumbodenPlg[0].Y) / 2);

                        if( Farbwechsel )
                            {
                            Farbe_Oben = Color1 = Color2 =
                                Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
                            }
                        else
                            Color1 = Color2 = Farbe_Oben;

                        Diffuse_Reflexion(ref Color2, Raumfaktor);
                        Diffuse_Reflexion(ref Color1, 0.5f);

                        if( FWechsel_Anf != FWechsel_End )
                            {
                            using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, FarbPlg);
                                }
                            }
                        break;

                    case 2:
                        FarbPlg[0] = ShowraumPlg[1];
                        FarbPlg[1] = RaumbodenPlg[1];
                        FarbPlg[2] = RaumbodenPlg[2];
                        FarbPlg[3] = ShowraumPlg[2];

                        FWechsel_Anf = new PointF(ShowraumPlg[1].X + (ShowraumPlg[2].X - ShowraumPlg[1].X) / 2, ShowraumPlg[1].Y + (ShowraumPlg[2].Y - ShowraumPlg[1].Y) / 2);
                        FWechsel_End = new PointF(RaumbodenPlg[1].X + (RaumbodenPlg[2].X - RaumbodenPlg[1].X) / 2, RaumbodenPlg[1].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[1].Y) / 2);
                        // The right wall draws no random colour and has no field of its own; it
                        // uses Farbe_Links.
                        Color1 = Color2 = Farbe_Links;

                        Diffuse_Reflexion(ref Color2, Raumfaktor);
                        Diffuse_Reflexion(ref Color1, 0.5f);

                        if( FWechsel_Anf != FWechsel_End )
                            {
                            using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, FarbPlg);
                                }
                            }
                        break;

                    case 3:
                        FarbPlg[0] = ShowraumPlg[3];
                        FarbPlg[1] = RaumbodenPlg[3];
                        FarbPlg[2] = RaumbodenPlg[2];
                        FarbPlg[3] = ShowraumPlg[2];

                        FWechsel_Anf = new PointF(ShowraumPlg[3].X + (ShowraumPlg[2].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[2].Y - ShowraumPlg[3].Y) / 2);
                        FWechsel_End = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[2].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[3].Y) / 2);
                        if( Farbwechsel )
                            {
                            Color1 = Color2 =
                            Farbe_Unten = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
                            }
                        else
                            Color1 = Color2 = Farbe_Unten;

                        Diffuse_Reflexion(ref Color2, Raumfaktor);
                        Diffuse_Reflexion(ref Color1, 0.5f);

                        if( FWechsel_Anf != FWechsel_End )
                            {
                            using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, FarbPlg);
                                }
                            }
                        break;

                    case 4:
                        // The floor colour lives in PPMGlobals.Hintergrundfarbe, so a new random
                        // value here is visible outside this class.
                        if( Farbwechsel )
                            PPMGlobals.Hintergrundfarbe = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
                        Color2 = PPMGlobals.Hintergrundfarbe;
                        Diffuse_Reflexion(ref Color2, Raumfaktor);

                        sbrush.Color = Color2;
                        Ausgabegrafik.FillPolygon(sbrush, RaumbodenPlg);
                        break;

                    // Ceiling: this extra check means it is painted only in the background pass,
                    // since a shadow pass reaches this case only when flag 5 is true.
                    default:
                        //Decke
                        if( Aussenansicht[5] == false )
                            {
                            Color2 = PPMGlobals.Hintergrundfarbe;
                            Diffuse_Reflexion(ref Color2, Raumfaktor);

                            sbrush.Color = Color2;
                            Ausgabegrafik.FillPolygon(sbrush, ShowraumPlg);
                            }
                        break;
                    }
                }

            sbrush.Dispose();
            }

        /// <summary>
        /// Hatch style drawn over the solid colours: white lines dimmed by Raumfaktor on
        /// Color.Empty, whose alpha is 0, so the colours beneath show between the lines. HatchStyle
        /// is kept between 6 and 51, so HatchStyle + 1 stays within the 0–52 range of the
        /// HatchStyle enumeration; e.g. a stored 3 or 60 becomes 6.
        /// </summary>
        void SR_Hatchmuster(Graphics Ausgabegrafik, PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Musterwechsel,
            ref int HatchStyle, bool Hintergrund)
            {
            PointF[] HatchPlg = new PointF[4];
            Color hatchColor = Color.White;
            // Faces 1, 2, 4 and 5 use whichever brush is current: this one, built from the
            // incoming style with plain white, until face 0 or face 3 replaces it.
            HatchBrush hatchbrush = new HatchBrush((HatchStyle)HatchStyle, hatchColor, Color.Empty);

            if( HatchStyle < 6 || HatchStyle >= 52 )
                HatchStyle = 6;

            for( int Wand = 0; Wand < 6; Wand++ )
                {
                // Same face filter as in SR_Raumfarben.
                if( Hintergrund == Aussenansicht[Wand] ) continue;

                switch( Wand )
                    {
                    case 0:
                        HatchPlg[0] = ShowraumPlg[3];
                        HatchPlg[1] = RaumbodenPlg[3];
                        HatchPlg[2] = RaumbodenPlg[0];
                        HatchPlg[3] = ShowraumPlg[0];

                        // hatchColor is dimmed only here, so it is dimmed once per call and only
                        // when the left wall is painted.
                        Diffuse_Reflexion(ref hatchColor, Raumfaktor);
                        hatchbrush.Dispose();
                        hatchbrush = new HatchBrush((HatchStyle)HatchStyle, hatchColor, Color.Empty);

                        Ausgabegrafik.FillPolygon(hatchbrush, HatchPlg);
                        break;

                    case 1:
                        HatchPlg[0] = ShowraumPlg[1];
                        HatchPlg[1] = RaumbodenPlg[1];
                        HatchPlg[2] = RaumbodenPlg[0];
                        HatchPlg[3] = ShowraumPlg[0];
                        Ausgabegrafik.FillPolygon(hatchbrush, HatchPlg);
                        break;

                    case 2:
                        HatchPlg[0] = ShowraumPlg[1];
                        HatchPlg[1] = RaumbodenPlg[1];
                        HatchPlg[2] = RaumbodenPlg[2];
                        HatchPlg[3] = ShowraumPlg[2];
                        Ausgabegrafik.FillPolygon(hatchbrush, HatchPlg);
                        break;

                    case 3:
                        // From the bottom wall on, the next hatch style is used, and the floor and
                        // ceiling cases after it inherit that brush.
                        hatchbrush.Dispose();
                        hatchbrush = new HatchBrush((HatchStyle)(HatchStyle + 1), hatchColor, Color.Empty);
                        HatchPlg[0] = ShowraumPlg[3];
                        HatchPlg[1] = RaumbodenPlg[3];
                        HatchPlg[2] = RaumbodenPlg[2];
                        HatchPlg[3] = ShowraumPlg[2];
                        Ausgabegrafik.FillPolygon(hatchbrush, HatchPlg);
                        break;

                    case 4:
                        Ausgabegrafik.FillPolygon(hatchbrush, RaumbodenPlg);
                        break;

                    default:
                        if( Aussenansicht[5] == false )
                            Ausgabegrafik.FillPolygon(hatchbrush, ShowraumPlg);
                        break;
                    }
                }

            hatchbrush.Dispose();
            // With Musterwechsel the style advances after drawing and wraps from 53 to 6; a value
            // of 52 reached from 51 is reset to 6 by the range check at the next call.
            if( Musterwechsel && ++HatchStyle > 52 )
                HatchStyle = 6;
            }

        /// <summary>
        /// Linear-gradient style from the four SurroundColor entries: each side wall runs from its
        /// front-edge midpoint to its floor-edge midpoint, from one entry dimmed by 0.5 to another
        /// dimmed by Raumfaktor. Floor and ceiling get a four-stop blend of all entries dimmed by
        /// Raumfaktor.
        /// </summary>
        void SR_LinearGradient_Farbmuster(Graphics Ausgabegrafik, PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Farbwechsel, bool Hintergrund)
            {
            PointF[] Gradientplg = new PointF[4];
            //oben, rechts, unten, links
            if( Farbwechsel )
                {
                // With Farbwechsel all four entries get new random values on every call, whether
                // or not any face is painted afterwards.
                SurroundColor[0] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));

                SurroundColor[1] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));

                SurroundColor[2] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));

                SurroundColor[3] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));
                }

            //TileFlipXY
            PointF Anfangspunkt, Endpunkt;
            LinearGradientBrush LGBrush;
            Color Color1, Color2;
            PointF Start, End;
            float[] positions;
            Color[] SrColors;

            for( int Wand = 0; Wand < 6; Wand++ )
                {
                if( Hintergrund == Aussenansicht[Wand] ) continue;

                switch( Wand )
                    {
                    case 0:
                        Gradientplg[0] = ShowraumPlg[3];
                        Gradientplg[1] = RaumbodenPlg[3];
                        Gradientplg[2] = RaumbodenPlg[0];
                        Gradientplg[3] = ShowraumPlg[0];

                        Anfangspunkt = new PointF(ShowraumPlg[3].X + (ShowraumPlg[0].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[0].Y - ShowraumPlg[3].Y) / 2);
                        Endpunkt = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[0].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[0].Y - RaumbodenPlg[3].Y) / 2);

                        // Left wall pairs entries 0 and 1; the start is dimmed lightly with 0.5
                        // and the end with Raumfaktor.
                        Color1 = SurroundColor[0];
                        Color2 = SurroundColor[1];

                        Diffuse_Reflexion(ref Color1, 0.5f);
                        Diffuse_Reflexion(ref Color2, Raumfaktor);

                        if( Anfangspunkt != Endpunkt )
                            {
                            using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, Gradientplg);
                                }
                            }
                        break;

                    case 1:
                        Gradientplg[0] = ShowraumPlg[1];
                        Gradientplg[1] = RaumbodenPlg[1];
                        Gradientplg[2] = RaumbodenPlg[0];
                        Gradientplg[3] = ShowraumPlg[0];

                        Anfangspunkt = new PointF(ShowraumPlg[0].X + (ShowraumPlg[1].X - ShowraumPlg[0].X) / 2, ShowraumPlg[0].Y + (ShowraumPlg[1].Y - ShowraumPlg[0].Y) / 2);
                        Endpunkt = new PointF(RaumbodenPlg[0].X + (RaumbodenPlg[1].X - RaumbodenPlg[0].X) / 2, RaumbodenPlg[0].Y + (RaumbodenPlg[1].Y - RaumbodenPlg[0].Y) / 2);

                        // Top wall uses entries 1 and 2.
                        Color1 = SurroundColor[1];
                        Color2 = SurroundColor[2];

                        Diffuse_Reflexion(ref Color1, 0.5f);
                        Diffuse_Reflexion(ref Color2, Raumfaktor);

                        if( Anfangspunkt != Endpunkt )
                            {
                            using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, Gradientplg);
                                }
                            }
                        break;

                    case 2:
                        Gradientplg[0] = ShowraumPlg[1];
                        Gradientplg[1] = RaumbodenPlg[1];
                        Gradientplg[2] = RaumbodenPlg[2];
                        Gradientplg[3] = ShowraumPlg[2];

                        Anfangspunkt = new PointF(ShowraumPlg[1].X + (ShowraumPlg[2].X - ShowraumPlg[1].X) / 2, ShowraumPlg[1].Y + (ShowraumPlg[2].Y - ShowraumPlg[1].Y) / 2);
                        Endpunkt = new PointF(RaumbodenPlg[1].X + (RaumbodenPlg[2].X - RaumbodenPlg[1].X) / 2, RaumbodenPlg[1].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[1].Y) / 2);

                        // Right wall uses the same pair as the left wall, entries 0 and 1.
                        Color1 = SurroundColor[0];
                        Color2 = SurroundColor[1];

                        Diffuse_Reflexion(ref Color1, 0.5f);
                        Diffuse_Reflexion(ref Color2, Raumfaktor);

                        if( Anfangspunkt != Endpunkt )
                            {
                            using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, Gradientplg);
                                }
                            }
                        break;

                    case 3:
                        Gradientplg[0] = ShowraumPlg[3];
                        Gradientplg[1] = RaumbodenPlg[3];
                        Gradientplg[2] = RaumbodenPlg[2];
                        Gradientplg[3] = ShowraumPlg[2];

                        Anfangspunkt = new PointF(ShowraumPlg[3].X + (ShowraumPlg[2].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[2].Y - ShowraumPlg[3].Y) / 2);
                        Endpunkt = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[2].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[3].Y) / 2);

                        // Bottom wall uses entries 2 and 3.
                        Color1 = SurroundColor[2];
                        Color2 = SurroundColor[3];

                        Diffuse_Reflexion(ref Color1, 0.5f);
                        Diffuse_Reflexion(ref Color2, Raumfaktor);

                        if( Anfangspunkt != Endpunkt )
                            {
                            using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                                {
                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, Gradientplg);
                                }
                            }
                        break;

                    case 4:
                        // The floor's gradient axis runs down its left edge, from corner 0 to
                        // corner 3.
                        Start = RaumbodenPlg[0];
                        End = RaumbodenPlg[3];

                        //Fließender Farbübergang von oben nach Richtung Boden
                        positions = new float[] { 0.0f, 0.3f, 0.7f, 1.0f };

                        // Cloning keeps the dimming off SurroundColor itself, so the next frame
                        // starts again from undimmed colours.
                        SrColors = (Color[])SurroundColor.Clone();
                        Diffuse_Reflexion(ref SrColors[0], Raumfaktor);
                        Diffuse_Reflexion(ref SrColors[1], Raumfaktor);
                        Diffuse_Reflexion(ref SrColors[2], Raumfaktor);
                        Diffuse_Reflexion(ref SrColors[3], Raumfaktor);

                        // InterpolationColors replaces the two constructor colours, and stops at
                        // 0, 0.3, 0.7 and 1 place entries 0 to 3 along the axis.
                        using( LGBrush = new LinearGradientBrush(Start, End, SrColors[3], SrColors[2]) )
                            {
                            ColorBlend cblend = new ColorBlend();
                            cblend.Colors = SrColors;
                            cblend.Positions = positions;
                            LGBrush.InterpolationColors = cblend;

                            LGBrush.WrapMode = WrapMode.TileFlipXY;
                            Ausgabegrafik.FillPolygon(LGBrush, RaumbodenPlg);
                            }
                        break;

                    default:
                        //letztes Polygon ist die Decke
                        if( Aussenansicht[5] == false )
                            {
                            // The ceiling's axis is the front face's left edge, from corner 0 to
                            // corner 3.
                            Start = ShowraumPlg[0];
                            End = ShowraumPlg[3];
                            //Fließender Farbübergang von oben nach Richtung Boden
                            positions = new float[] { 0.0f, 0.3f, 0.7f, 1.0f };

                            SrColors = (Color[])SurroundColor.Clone();
                            Diffuse_Reflexion(ref SrColors[0], Raumfaktor);
                            Diffuse_Reflexion(ref SrColors[1], Raumfaktor);
                            Diffuse_Reflexion(ref SrColors[2], Raumfaktor);
                            Diffuse_Reflexion(ref SrColors[3], Raumfaktor);

                            using( LGBrush = new LinearGradientBrush(Start, End, SrColors[3], SrColors[2]) )
                                {
                                ColorBlend cblend = new ColorBlend();
                                cblend.Colors = SrColors;
                                cblend.Positions = positions;
                                LGBrush.InterpolationColors = cblend;

                                LGBrush.WrapMode = WrapMode.TileFlipXY;
                                Ausgabegrafik.FillPolygon(LGBrush, ShowraumPlg);
                                }
                            }
                        break;
                    }
                }
            }

        /// <summary>
        /// Path-gradient style: each visible face gets a PathGradientBrush on its quad, mostly with
        /// Zentralfarbe dimmed by Raumfaktor at the centre and the four SurroundColor entries at
        /// the corners. The top face uses entry 0 as centre with a triangular blend, and the bottom
        /// face uses a four-stop blend instead. Exceptions are caught per face and discarded, so
        /// one failing face does not stop the rest.
        /// </summary>
        void SR_PathGradientmuster(Graphics Ausgabegrafik, PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Farbwechsel, bool Hintergrund)
            {
            try
                {
                if( Farbwechsel )
                    {
                    SurroundColor[0] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));

                    SurroundColor[1] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));

                    SurroundColor[2] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));

                    SurroundColor[3] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));
                    // Zentralfarbe changes only together with a colour change request.
                    Zentralfarbe = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
                    }

                //PathGradientBrush
                for( int Wand = 0; Wand < 6; Wand++ )
                    {
                    if( Hintergrund == Aussenansicht[Wand] ) continue;

                    switch( Wand )
                        {
                        case 0:
                            // Left face quad: front0, floor0, floor3, front3.
                            Plg_Points[0] = ShowraumPlg[0];
                            Plg_Points[1] = RaumbodenPlg[0];
                            Plg_Points[2] = RaumbodenPlg[3];
                            Plg_Points[3] = ShowraumPlg[3];

                            try
                                {
                                using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                                    {
                                    Color Co_Farbe = Zentralfarbe;
                                    Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                                    pBrush.CenterColor = Co_Farbe;
                                    // Four surround colours for four path points; a
                                    // PathGradientBrush does not accept more surround colours than
                                    // it has points.
                                    pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                                    Ausgabegrafik.FillPolygon(pBrush, Plg_Points);
                                    }
                                }
                            catch( Exception FehlerMeldung )
                                {
                                string unused = FehlerMeldung.Message;
                                }
                            break;

                        case 1:
                            Plg_Points[0] = ShowraumPlg[1];
                            Plg_Points[1] = RaumbodenPlg[1];
                            Plg_Points[2] = RaumbodenPlg[0];
                            Plg_Points[3] = ShowraumPlg[0];
                            try
                                {
                                using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.TileFlipXY) )
                                    {
                                    Color Co_Farbe = SurroundColor[0];
                                    Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                                    pBrush.CenterColor = Co_Farbe;
                                    pBrush.SurroundColors = (Color[])SurroundColor.Clone();
                                    // Triangular blend: the centre colour peaks at 40% of the way
                                    // from the edge to the centre with 60% strength and falls off
                                    // linearly on both sides.
                                    pBrush.SetBlendTriangularShape(0.4f, 0.6f);

                                    Ausgabegrafik.FillPolygon(pBrush, Plg_Points);
                                    }
                                }
                            catch( Exception FehlerMeldung )
                                {
                                string unused = FehlerMeldung.Message;
                                }
                            break;

                        case 2:
                            Plg_Points[0] = ShowraumPlg[1];
                            Plg_Points[1] = RaumbodenPlg[1];
                            Plg_Points[2] = RaumbodenPlg[2];
                            Plg_Points[3] = ShowraumPlg[2];

                            try
                                {
                                using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                                    {
                                    Color Co_Farbe = Zentralfarbe;
                                    Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                                    pBrush.CenterColor = Co_Farbe;
                                    pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                                    Ausgabegrafik.FillPolygon(pBrush, Plg_Points);
                                    }
                                }
                            catch( Exception FehlerMeldung )
                                {
                                string unused = FehlerMeldung.Message;
                                }
                            break;

                        case 3:
                            Plg_Points[0] = ShowraumPlg[3];
                            Plg_Points[1] = RaumbodenPlg[3];
                            Plg_Points[2] = RaumbodenPlg[2];
                            Plg_Points[3] = ShowraumPlg[2];
                            try
                                {
                                using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                                    {
                                    Color[] SrColors = (Color[])SurroundColor.Clone();

                                    // Entry 0 stays undimmed while entries 1 to 3 are dimmed; for
                                    // a path brush blend position 0 is the outer edge, so the edge
                                    // keeps full brightness and the inside darkens.
                                    Diffuse_Reflexion(ref SrColors[1], Raumfaktor);
                                    Diffuse_Reflexion(ref SrColors[2], Raumfaktor);
                                    Diffuse_Reflexion(ref SrColors[3], Raumfaktor);

                                    ColorBlend colorBlend = new ColorBlend();
                                    colorBlend.Colors = SrColors;
                                    colorBlend.Positions = new float[] { 0.0f, 0.3f, 0.7f, 1.0f };
                                    pBrush.InterpolationColors = colorBlend;
                                    Ausgabegrafik.FillPolygon(pBrush, Plg_Points);
                                    }
                                }
                            catch( Exception FehlerMeldung )
                                {
                                string unused = FehlerMeldung.Message;
                                }
                            break;

                        case 4:
                            //Boden
                            Plg_Points[0] = RaumbodenPlg[0];
                            Plg_Points[1] = RaumbodenPlg[1];
                            Plg_Points[2] = RaumbodenPlg[2];
                            Plg_Points[3] = RaumbodenPlg[3];
                            try
                                {
                                using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                                    {
                                    Color Co_Farbe = Zentralfarbe;
                                    Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                                    pBrush.CenterColor = Co_Farbe;
                                    // The floor's centre point is the midpoint of its edge 0–1, so
                                    // the centre colour sits on that edge rather than in the
                                    // middle of the face.
                                    pBrush.CenterPoint = new PointF(RaumbodenPlg[0].X + (RaumbodenPlg[1].X - RaumbodenPlg[0].X) / 2,
                                        RaumbodenPlg[0].Y + (RaumbodenPlg[1].Y - RaumbodenPlg[0].Y) / 2);
                                    pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                                    Ausgabegrafik.FillPolygon(pBrush, Plg_Points);
                                    }
                                }
                            catch( Exception FehlerMeldung )
                                {
                                string unused = FehlerMeldung.Message;
                                }
                            break;

                        default:
                            //letztes Polygon ist die Decke
                            if( Aussenansicht[5] == false )
                                {
                                Plg_Points[0] = ShowraumPlg[0];
                                Plg_Points[1] = ShowraumPlg[1];
                                Plg_Points[2] = ShowraumPlg[2];
                                Plg_Points[3] = ShowraumPlg[3];

                                try
                                    {
                                    using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                                        {
                                        Color Co_Farbe = Zentralfarbe;
                                        Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                                        pBrush.CenterColor = Co_Farbe;
                                        // The ceiling's centre point is likewise the midpoint of
                                        // front edge 0–1.
                                        pBrush.CenterPoint = new PointF(ShowraumPlg[0].X + (ShowraumPlg[1].X - ShowraumPlg[0].X) / 2,
                                            ShowraumPlg[0].Y + (ShowraumPlg[1].Y - ShowraumPlg[0].Y) / 2);
                                        pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                                        Ausgabegrafik.FillPolygon(pBrush, Plg_Points);
                                        }
                                    }
                                catch( Exception FehlerMeldung )
                                    {
                                    string unused = FehlerMeldung.Message;
                                    }
                                }
                            break;
                        }
                    }
                }
            catch( Exception FehlerMeldung )
                {
                // The outer catch also swallows failures from the random colour draws at the top.
                string unused = FehlerMeldung.Message;
                }
            }

        /// <summary>
        /// Texture style: fills the four side walls and the floor with the snapshot, tiled from the
        /// drawing surface's origin; it ignores the facing flags and leaves the ceiling open.
        /// </summary>
        void SR_Bildgrafik(Graphics Ausgabegrafik, PointF[] ShowraumPlg, PointF[] RaumbodenPlg, Bitmap Bild)
            {
            if( Bild == null ) return;

            TextureBrush tbrush = new TextureBrush(Bild);

            PointF[] BildPlg = new PointF[4];
            // In mode 4 the texture is turned by the current angle, converted from radians to
            // degrees; the rotation acts on the brush transform, about the surface origin rather
            // than the box.
            if( PPMGlobals.Positionsmodus == 4 )
                tbrush.RotateTransform(PPMGlobals.SrD.Drehwinkel * 180 / 3.1416f);

            // One array serves all four walls, two corners changing per step: left [front3,
            // floor3, floor0, front0], top [front1, floor1, floor0, front0], right [front1,
            // floor1, floor2, front2], bottom [front3, floor3, floor2, front2].
            BildPlg[0] = ShowraumPlg[3];
            BildPlg[1] = RaumbodenPlg[3];
            BildPlg[2] = RaumbodenPlg[0];
            BildPlg[3] = ShowraumPlg[0];
            Ausgabegrafik.FillPolygon(tbrush, BildPlg);

            BildPlg[0] = ShowraumPlg[1];
            BildPlg[1] = RaumbodenPlg[1];
            Ausgabegrafik.FillPolygon(tbrush, BildPlg);

            BildPlg[2] = RaumbodenPlg[2];
            BildPlg[3] = ShowraumPlg[2];
            Ausgabegrafik.FillPolygon(tbrush, BildPlg);

            BildPlg[0] = ShowraumPlg[3];
            BildPlg[1] = RaumbodenPlg[3];
            Ausgabegrafik.FillPolygon(tbrush, BildPlg);

            // The floor is filled last, over the walls wherever they overlap.
            Ausgabegrafik.FillPolygon(tbrush, RaumbodenPlg);

            tbrush.Dispose();
            }

        /// <summary>
        /// Draws line fans on the four side walls only, filtered by the facing flags; start spacing
        /// along the front edge is 4 for left and right, 3 for top and 5 for bottom.
        /// </summary>
        void SR_Linienmuster(Graphics Ausgabegrafik, PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Hintergrund)
            {
            PointF LStart_Anf = PointF.Empty;
            PointF LStart_End = PointF.Empty;
            PointF LZiel_Anf = PointF.Empty;
            PointF LZiel_End = PointF.Empty;
            PointF LAbstand_Start = PointF.Empty;

            for( int Wand = 0; Wand < 6; Wand++ )
                {
                if( Hintergrund == Aussenansicht[Wand] ) continue;

                switch( Wand )
                    {
                    case 0:
                        //Links
                        LAbstand_Start.X = LAbstand_Start.Y = 4f;
                        LStart_Anf.X = ShowraumPlg[0].X;
                        LStart_Anf.Y = ShowraumPlg[0].Y;
                        LStart_End.X = ShowraumPlg[3].X;
                        LStart_End.Y = ShowraumPlg[3].Y;

                        LZiel_Anf.X = RaumbodenPlg[0].X;
                        LZiel_Anf.Y = RaumbodenPlg[0].Y;
                        LZiel_End.X = RaumbodenPlg[3].X;
                        LZiel_End.Y = RaumbodenPlg[3].Y;

                        SR_Linienschar(Ausgabegrafik, LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);
                        break;

                    case 1:
                        //Oben
                        LAbstand_Start.X = LAbstand_Start.Y = 3f;

                        LStart_Anf.X = ShowraumPlg[0].X;
                        LStart_Anf.Y = ShowraumPlg[0].Y;
                        LStart_End.X = ShowraumPlg[1].X;
                        LStart_End.Y = ShowraumPlg[1].Y;

                        LZiel_Anf.X = RaumbodenPlg[0].X;
                        LZiel_Anf.Y = RaumbodenPlg[0].Y;
                        LZiel_End.X = RaumbodenPlg[1].X;
                        LZiel_End.Y = RaumbodenPlg[1].Y;

                        SR_Linienschar(Ausgabegrafik, LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);
                        break;

                    case 2:
                        //Rechts
                        LAbstand_Start.X = LAbstand_Start.Y = 4f;
                        LStart_Anf.X = ShowraumPlg[1].X;
                        LStart_Anf.Y = ShowraumPlg[1].Y;
                        LStart_End.X = ShowraumPlg[2].X;
                        LStart_End.Y = ShowraumPlg[2].Y;

                        LZiel_Anf.X = RaumbodenPlg[1].X;
                        LZiel_Anf.Y = RaumbodenPlg[1].Y;
                        LZiel_End.X = RaumbodenPlg[2].X;
                        LZiel_End.Y = RaumbodenPlg[2].Y;

                        SR_Linienschar(Ausgabegrafik, LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);
                        break;

                    case 3:
                        //Unten
                        LAbstand_Start.X = LAbstand_Start.Y = 5f;

                        LStart_Anf.X = ShowraumPlg[3].X;
                        LStart_Anf.Y = ShowraumPlg[3].Y;
                        LStart_End.X = ShowraumPlg[2].X;
                        LStart_End.Y = ShowraumPlg[2].Y;

                        LZiel_Anf.X = RaumbodenPlg[3].X;
                        LZiel_Anf.Y = RaumbodenPlg[3].Y;
                        LZiel_End.X = RaumbodenPlg[2].X;
                        LZiel_End.Y = RaumbodenPlg[2].Y;

                        SR_Linienschar(Ausgabegrafik, LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);
                        break;
                    }
                }
            }

        //Illusion einer 3 Dimensionalen Szene
        private void SR_Linienschar(Graphics Ausgabegrafik, PointF LStart_Anf, PointF LStart_End, PointF LZiel_Anf, PointF LZiel_End,
            float Raumfaktor, PointF LAbstand_Start)
            {
            // Draws a fan of lines between two edges: starts step along the front edge from
            // LStart_Anf toward LStart_End, ends along the floor edge from LZiel_Anf toward
            // LZiel_End in the same number of steps. The count per axis is edge length over
            // spacing; the larger count sets the number of lines, and the other axis' step is
            // rescaled to follow the edge's slope. The first line starts one step in from
            // LStart_Anf.
            PointF LAbstand_Ziel = PointF.Empty;
            PointF LHilfsvektor = PointF.Empty;
            PointF LAnzahl = PointF.Empty;

            // Spacing must be non-zero, and callers pass 3, 4 or 5; a zero count on an axis, for
            // an edge running along the other axis, sets that axis' floor step to 0.
            LAnzahl.X = Math.Abs((LStart_Anf.X - LStart_End.X) / LAbstand_Start.X);
            if( LAnzahl.X == 0 )
                LAbstand_Ziel.X = 0f;
            else
                LAbstand_Ziel.X = ( LZiel_End.X - LZiel_Anf.X ) / LAnzahl.X;

            // Same count and floor step for the Y axis.
            LAnzahl.Y = Math.Abs((LStart_Anf.Y - LStart_End.Y) / LAbstand_Start.Y);
            if( LAnzahl.Y == 0 )
                LAbstand_Ziel.Y = 0f;
            else
                LAbstand_Ziel.Y = ( LZiel_End.Y - LZiel_Anf.Y ) / LAnzahl.Y;

            LHilfsvektor.X = LStart_Anf.X - LStart_End.X;
            LHilfsvektor.Y = LStart_Anf.Y - LStart_End.Y;

            PointF LZielvektor = new PointF(LZiel_Anf.X - LZiel_End.X, LZiel_Anf.Y - LZiel_End.Y);

            // Example: front edge (0,0)–(0,100), floor edge (20,20)–(20,80), spacing 4 give counts
            // X 0 and Y 25, floor step Y 60/25 = 2.4 and both X steps 0; the 25 lines run from
            // (0,4)–(20,22.4) to (0,100)–(20,80).
            if( LAnzahl.Y > LAnzahl.X )
                {
                if( LHilfsvektor.Y != 0 )
                    LAbstand_Start.X = Math.Abs(LAbstand_Start.Y * LHilfsvektor.X / LHilfsvektor.Y);
                else
                    LAbstand_Start.X = 0.0f;

                if( LZielvektor.Y != 0 )
                    LAbstand_Ziel.X = Math.Abs(LAbstand_Ziel.Y * LZielvektor.X / LZielvektor.Y);
                else
                    LAbstand_Ziel.X = 0.0f;

                // The rescaled steps come from Math.Abs, so their signs are restored here from the
                // edge direction; the dominant axis' floor step already carries its sign from the
                // subtraction above.
                if( LStart_Anf.X > LStart_End.X )   LAbstand_Start.X = -LAbstand_Start.X;
                if( LStart_Anf.Y > LStart_End.Y )   LAbstand_Start.Y = -LAbstand_Start.Y;
                if( LZiel_Anf.X > LZiel_End.X )     LAbstand_Ziel.X = -LAbstand_Ziel.X;
                }

            else
                {
                // The X-dominant case mirrors the Y case: the Y steps are derived from the X steps
                // by each edge's slope.
                if( LHilfsvektor.X != 0 )
                    LAbstand_Start.Y = Math.Abs(LAbstand_Start.X * LHilfsvektor.Y / LHilfsvektor.X);
                else
                    LAbstand_Start.Y = 0;

                if( LZielvektor.X != 0 )
                    LAbstand_Ziel.Y = Math.Abs(LAbstand_Ziel.X * LZielvektor.Y / LZielvektor.X);
                else
                    LAbstand_Ziel.Y = 0;

                if( LStart_Anf.X > LStart_End.X )   LAbstand_Start.X = -LAbstand_Start.X;
                if( LStart_Anf.Y > LStart_End.Y )   LAbstand_Start.Y = -LAbstand_Start.Y;
                if( LZiel_Anf.Y > LZiel_End.Y )     LAbstand_Ziel.Y = -LAbstand_Ziel.Y;
                }

            // Both runs move one step in before drawing, so the start corner itself gets no line
            // and the last line ends on the far corner.
            LStart_Anf.X = LStart_Anf.X + LAbstand_Start.X;
            LStart_End.X = LStart_End.X - LAbstand_Start.X;
            LZiel_Anf.X = LZiel_Anf.X + LAbstand_Ziel.X;

            LStart_Anf.Y = LStart_Anf.Y + LAbstand_Start.Y;
            LStart_End.Y = LStart_End.Y - LAbstand_Start.Y;
            LZiel_Anf.Y = LZiel_Anf.Y + LAbstand_Ziel.Y;

            Pen lpen = new Pen(Color.Black, 1);

            // The (int) cast drops the fraction: an edge of 102 with spacing 4 gives 25.5, so 25
            // lines, the last stopping 2 short of the far corner.
            int Linienanzahl = LAnzahl.Y > LAnzahl.X ? (int)LAnzahl.Y : (int)LAnzahl.X;
            // Each pass draws one line, then moves both ends one step on.
            while( Linienanzahl-- > 0 )
                {
                Ausgabegrafik.DrawLine(lpen, LStart_Anf.X, LStart_Anf.Y, LZiel_Anf.X, LZiel_Anf.Y);
                LStart_Anf.Y = LStart_Anf.Y + LAbstand_Start.Y;
                LZiel_Anf.Y = LZiel_Anf.Y + LAbstand_Ziel.Y;

                LStart_Anf.X = LStart_Anf.X + LAbstand_Start.X;
                LZiel_Anf.X = LZiel_Anf.X + LAbstand_Ziel.X;
                }
            lpen.Dispose();
            }

        /// <summary>
        /// Flat drawing without rotation: sets viewer, depth and Raumfaktor per mode, derives the
        /// floor rectangle with Showraumboden, and on request or without a background rebuilds the
        /// KugelRect-sized bitmap and the flat corner arrays and paints them through Hintergrund.
        /// The cached background is then drawn at KugelRect's corner on every call, so calls
        /// without neu_zeichnen only copy the stored image.
        /// </summary>
        public void Showraum_ohne_Drehung(bool neu_zeichnen, bool Farbwechsel)
            {
            try
                {
                Graphics g1 = Graphics.FromImage(BGlobals.BasisBitmap);
                float Raumfaktor = 0;
                //Rechteckige Darstellung
                if( PPMGlobals.Showablauf && PPMGlobals.Positionsmodus == 2 )
                    {
                    // Show mode 2: viewer in the rectangle's centre at half depth, with half the
                    // depth factor, which gives a larger floor and so a shallower-looking box.
                    PPMGlobals.SrD.ShowraumRect = PPMGlobals.KugelRect;
                    PPMGlobals.SrD.ShowraumTiefe.X = PPMGlobals.SrD.ShowraumTiefe.Y = PPMGlobals.Raumtiefe.Y / 2;
                    PPMGlobals.SrD.ZuschauerPos.X = PPMGlobals.KugelRect.Left + PPMGlobals.KugelRect.Width / 2;
                    PPMGlobals.SrD.ZuschauerPos.Y = PPMGlobals.KugelRect.Top + PPMGlobals.KugelRect.Height / 2;
                    PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.SrD.ShowraumTiefe.X;

                    Raumfaktor = PPMGlobals.Raumfaktor.Z / 2;
                    Showraumboden(PPMGlobals.SrD.ShowraumRect, Raumfaktor, PPMGlobals.SrD.ZuschauerPos, ref PPMGlobals.SrD.ShowraumBodenRect);
                    }

                else if( PPMGlobals.Showablauf && PPMGlobals.Positionsmodus >= 3 )
                    {
                    // Modes 3 and up clamp the viewer: X or Y outside KugelRect snap to its
                    // centre, Z is kept between 0 and Raumtiefe.Y. Example: Raumtiefe.Y 400 and
                    // viewer Z 100 give ShowraumTiefe (100, 300) and Raumfaktor 0.75·Raumfaktor.Z.
                    if( PPMGlobals.SrD.ZuschauerPos.X < PPMGlobals.KugelRect.Left || PPMGlobals.SrD.ZuschauerPos.X >
                        PPMGlobals.KugelRect.Left + PPMGlobals.KugelRect.Width )
                        PPMGlobals.SrD.ZuschauerPos.X = PPMGlobals.KugelRect.Left + PPMGlobals.KugelRect.Width / 2;

                    if( PPMGlobals.SrD.ZuschauerPos.Y < PPMGlobals.KugelRect.Top || PPMGlobals.SrD.ZuschauerPos.Y >
                        PPMGlobals.KugelRect.Top + PPMGlobals.KugelRect.Height )
                        PPMGlobals.SrD.ZuschauerPos.Y = PPMGlobals.KugelRect.Top + PPMGlobals.KugelRect.Height / 2;

                    if( PPMGlobals.SrD.ZuschauerPos.Z < 0 )
                        PPMGlobals.SrD.ZuschauerPos.Z = 0;

                    if( PPMGlobals.SrD.ZuschauerPos.Z > PPMGlobals.Raumtiefe.Y )
                        PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.Raumtiefe.Y;

                    PPMGlobals.SrD.ShowraumRect = PPMGlobals.KugelRect;
                    PPMGlobals.SrD.ShowraumTiefe.X = PPMGlobals.SrD.ZuschauerPos.Z;
                    PPMGlobals.SrD.ShowraumTiefe.Y = PPMGlobals.Raumtiefe.Y - PPMGlobals.SrD.ShowraumTiefe.X;
                    Raumfaktor = (float)( PPMGlobals.SrD.ShowraumTiefe.Y * PPMGlobals.Raumfaktor.Z ) / PPMGlobals.Raumtiefe.Y;

                    Showraumboden(PPMGlobals.SrD.ShowraumRect, Raumfaktor, PPMGlobals.SrD.ZuschauerPos, ref PPMGlobals.SrD.ShowraumBodenRect);
                    }

                else
                    {
                    // Without show mode the viewer is centred; mode 1 puts it at depth 0, mode 2
                    // at half depth, and other modes keep the stored Z, with the full
                    // Raumfaktor.Z.
                    PPMGlobals.SrD.ZuschauerPos.X = PPMGlobals.KugelRect.Left + PPMGlobals.KugelRect.Width / 2;
                    PPMGlobals.SrD.ZuschauerPos.Y = PPMGlobals.KugelRect.Top + PPMGlobals.KugelRect.Height / 2;
                    if( PPMGlobals.Positionsmodus == 1 ) PPMGlobals.SrD.ZuschauerPos.Z = 0;
                    else if( PPMGlobals.Positionsmodus == 2 ) PPMGlobals.SrD.ZuschauerPos.Z = PPMGlobals.Raumtiefe.Y / 2;

                    PPMGlobals.SrD.ShowraumRect = PPMGlobals.KugelRect;
                    // ShowraumTiefe spans the whole depth, starting at 0.
                    PPMGlobals.SrD.ShowraumTiefe = new System.Drawing.Point(0, PPMGlobals.Raumtiefe.Y);
                    Raumfaktor = PPMGlobals.Raumfaktor.Z;

                    Showraumboden(PPMGlobals.SrD.ShowraumRect, Raumfaktor, PPMGlobals.SrD.ZuschauerPos, ref PPMGlobals.SrD.ShowraumBodenRect);
                    }

                // neu_zeichnen is forced true after a rebuild, so the new, empty bitmap gets
                // painted in the same call.
                if( neu_zeichnen || HintergrundBitmap == null )
                    {
                    if( HintergrundBitmap != null )
                        {
                        HintergrundBitmap.Dispose();
                        HintergrundBitmap = null;
                        }
                    if( HintergrundGrafik != null )
                        {
                        HintergrundGrafik.Dispose();
                        HintergrundGrafik = null;
                        }

                    // Corner arrays in window coordinates: front face from ShowraumRect, floor
                    // from ShowraumBodenRect; they are rebuilt only in this branch, so a call
                    // without repaint keeps the older ones even if the viewer moved.
                    HintergrundBitmap = new Bitmap(PPMGlobals.KugelRect.Width + 1, PPMGlobals.KugelRect.Height + 1);
                    PPMGlobals.SrD.ShowraumPlg[0].X = PPMGlobals.SrD.ShowraumRect.Left;
                    PPMGlobals.SrD.ShowraumPlg[0].Y = PPMGlobals.SrD.ShowraumRect.Top;
                    PPMGlobals.SrD.ShowraumPlg[1].X = PPMGlobals.SrD.ShowraumRect.Right;
                    PPMGlobals.SrD.ShowraumPlg[1].Y = PPMGlobals.SrD.ShowraumRect.Top;
                    PPMGlobals.SrD.ShowraumPlg[2].X = PPMGlobals.SrD.ShowraumRect.Right;
                    PPMGlobals.SrD.ShowraumPlg[2].Y = PPMGlobals.SrD.ShowraumRect.Bottom;
                    PPMGlobals.SrD.ShowraumPlg[3].X = PPMGlobals.SrD.ShowraumRect.Left;
                    PPMGlobals.SrD.ShowraumPlg[3].Y = PPMGlobals.SrD.ShowraumRect.Bottom;
                    PPMGlobals.SrD.ShowraumBodenPlg[0].X = PPMGlobals.SrD.ShowraumBodenRect.Left;
                    PPMGlobals.SrD.ShowraumBodenPlg[0].Y = PPMGlobals.SrD.ShowraumBodenRect.Top;
                    PPMGlobals.SrD.ShowraumBodenPlg[1].X = PPMGlobals.SrD.ShowraumBodenRect.Right;
                    PPMGlobals.SrD.ShowraumBodenPlg[1].Y = PPMGlobals.SrD.ShowraumBodenRect.Top;
                    PPMGlobals.SrD.ShowraumBodenPlg[2].X = PPMGlobals.SrD.ShowraumBodenRect.Right;
                    PPMGlobals.SrD.ShowraumBodenPlg[2].Y = PPMGlobals.SrD.ShowraumBodenRect.Bottom;
                    PPMGlobals.SrD.ShowraumBodenPlg[3].X = PPMGlobals.SrD.ShowraumBodenRect.Left;
                    PPMGlobals.SrD.ShowraumBodenPlg[3].Y = PPMGlobals.SrD.ShowraumBodenRect.Bottom;

                    // Flat depths put the front at Z 0 and the floor at Raumtiefe.Y, unlike the
                    // rotating path, which puts the front at Raumtiefe.X.
                    PPMGlobals.SrD.ShowraumPlg[0].Z = PPMGlobals.SrD.ShowraumPlg[1].Z = 0;
                    PPMGlobals.SrD.ShowraumPlg[2].Z = PPMGlobals.SrD.ShowraumPlg[3].Z = 0;
                    PPMGlobals.SrD.ShowraumBodenPlg[0].Z = PPMGlobals.SrD.ShowraumBodenPlg[1].Z = PPMGlobals.Raumtiefe.Y;
                    PPMGlobals.SrD.ShowraumBodenPlg[2].Z = PPMGlobals.SrD.ShowraumBodenPlg[3].Z = PPMGlobals.Raumtiefe.Y;

                    // ShowraumB_v is set to (0, 0, -Raummitte.Z), the offset from the room centre
                    // back to the Z 0 plane.
                    PPMGlobals.SrD.ShowraumB_v.X = PPMGlobals.SrD.ShowraumB_v.Y = 0;
                    PPMGlobals.SrD.ShowraumB_v.Z = -PPMGlobals.Raummitte.Z;

                    HintergrundGrafik = Graphics.FromImage(HintergrundBitmap);
                    neu_zeichnen = true;
                    }

                //Hintergrundgrafik und Schattenbild
                if( neu_zeichnen )
                    {
                    PointF[] Plg_Points = new PointF[4];
                    PointF[] Bod_Points = new PointF[4];

                    Plg_Points[0].X = PPMGlobals.SrD.ShowraumPlg[0].X;
                    Plg_Points[0].Y = PPMGlobals.SrD.ShowraumPlg[0].Y;
                    Plg_Points[1].X = PPMGlobals.SrD.ShowraumPlg[1].X;
                    Plg_Points[1].Y = PPMGlobals.SrD.ShowraumPlg[1].Y;
                    Plg_Points[2].X = PPMGlobals.SrD.ShowraumPlg[2].X;
                    Plg_Points[2].Y = PPMGlobals.SrD.ShowraumPlg[2].Y;
                    Plg_Points[3].X = PPMGlobals.SrD.ShowraumPlg[3].X;
                    Plg_Points[3].Y = PPMGlobals.SrD.ShowraumPlg[3].Y;
                    Bod_Points[0].X = PPMGlobals.SrD.ShowraumBodenPlg[0].X;
                    Bod_Points[0].Y = PPMGlobals.SrD.ShowraumBodenPlg[0].Y;
                    Bod_Points[1].X = PPMGlobals.SrD.ShowraumBodenPlg[1].X;
                    Bod_Points[1].Y = PPMGlobals.SrD.ShowraumBodenPlg[1].Y;
                    Bod_Points[2].X = PPMGlobals.SrD.ShowraumBodenPlg[2].X;
                    Bod_Points[2].Y = PPMGlobals.SrD.ShowraumBodenPlg[2].Y;
                    Bod_Points[3].X = PPMGlobals.SrD.ShowraumBodenPlg[3].X;
                    Bod_Points[3].Y = PPMGlobals.SrD.ShowraumBodenPlg[3].Y;

                    System.Drawing.Point Versatz = new System.Drawing.Point();
                    // Moves the points into bitmap coordinates with ShowraumRect's corner at
                    // (0,0); every branch above sets ShowraumRect to KugelRect, and the bitmap is
                    // drawn at KugelRect's corner.
                    Versatz.X = -PPMGlobals.SrD.ShowraumRect.Left;
                    Versatz.Y = -PPMGlobals.SrD.ShowraumRect.Top;
                    Polygon_Offset(ref Plg_Points, Versatz);
                    Polygon_Offset(ref Bod_Points, Versatz);

                    // HatchStyle by ref stores an advanced hatch style back into PPMGlobals.
                    Hintergrund(PPMGlobals.SrD.ShowraumRect, Plg_Points, Bod_Points, Raumfaktor,
                        PPMGlobals.Raumgrafik, Farbwechsel, ref PPMGlobals.HatchStyle);
                    }

                // The cached background is drawn whether or not it was repainted in this call.
                g1.DrawImage(HintergrundBitmap, PPMGlobals.KugelRect.X, PPMGlobals.KugelRect.Y);
                g1.Dispose();
                }
            catch( Exception e1 )
                {
                BGlobals.BPrj.Ausnahmeprotokollierung(e1, false);
                // & evaluates both operands; the value 2 is set only when a repaint with colour
                // change failed.
                if( neu_zeichnen & Farbwechsel )
                    PPMGlobals.Showraum_zeichnen = 2;
                else
                    PPMGlobals.Showraum_zeichnen = 1;
                }

            }

        /// <summary>
        /// Floor rectangle for the flat view: each side is the front side divided by
        /// Raumfaktor·GRAFIKFAKTOR + 1, centred in ShowraumRect, then moved toward the viewer's
        /// side in proportion to the viewer's distance from the centre. Example: width 400 and
        /// divisor 2 give a floor 200 wide, inset 100; a viewer at relative X 0 shifts it by (0 -
        /// 400)·100/400 = -100, flush left, and one at X 400 by +100. Integer arithmetic truncates
        /// at every step.
        /// </summary>
        void Showraumboden(System.Drawing.Rectangle ShowraumRect, float Raumfaktor, Point3D ZuschauerPos, ref System.Drawing.Rectangle ShowraumBodenRect)
            {
            //Bodenrechtecksberechnung
            int Bodenseite = (int)(ShowraumRect.Height / (Raumfaktor * PPMOBILE_GLOBALS.GRAFIKFAKTOR + 1));
            // The floor height is the front height over the divisor, and its top is placed so the
            // floor is vertically centred before the viewer shift.
            ShowraumBodenRect.Y = ShowraumRect.Top + ShowraumRect.Height / 2 - Bodenseite / 2;
            ShowraumBodenRect.Height = Bodenseite;

            Bodenseite = (int)(ShowraumRect.Width / (Raumfaktor * PPMOBILE_GLOBALS.GRAFIKFAKTOR + 1));
            ShowraumBodenRect.X = ShowraumRect.Left + ShowraumRect.Width / 2 - Bodenseite / 2;
            ShowraumBodenRect.Width = Bodenseite;

            //Zuschauerposition im Bezug zum Showraumrechteck
            ZuschauerPos.X -= ShowraumRect.Left;
            // ZuschauerPos is made relative to the rectangle's corner before the shift is
            // computed.
            ZuschauerPos.Y -= ShowraumRect.Top;

            System.Drawing.Point versatz = new System.Drawing.Point();
            //Zuschauerpos. + reduzierte Breit
            versatz.X = (2 * ZuschauerPos.X - ShowraumRect.Width) * (ShowraumBodenRect.Left - ShowraumRect.Left) / ShowraumRect.Width;
            versatz.Y = (2 * ZuschauerPos.Y - ShowraumRect.Height) * (ShowraumBodenRect.Top - ShowraumRect.Top) / ShowraumRect.Height;

            // Offset moves the floor rectangle without changing its size.
            ShowraumBodenRect.Offset(versatz);
            }

        /// <summary>
        /// Flat counterpart of Showraumgrafik: same style numbers, painting into HintergrundGrafik
        /// with no facing checks, then the full black outline of both rectangles and the four edges
        /// between matching corners.
        /// </summary>
        private void Hintergrund(System.Drawing.Rectangle ShowraumRect, PointF[] ShowraumPlg,
            PointF[] ShowraumBodenPlg, float Raumfaktor, int Raumgrafik, bool Farbwechsel, ref int HatchStyle)
            {
            //Farbverlauf über die Spritzen oder Farben vorhanden
            if( Raumgrafik == 4 )
                {
                // Solid colours first, then the line fans on top.
                Raumfarben(ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel);
                Linienmuster(ShowraumPlg, ShowraumBodenPlg, Raumfaktor);
                }

            else if( Raumgrafik == 3 )
                {
                // Same snapshot procedure as in Showraumgrafik, including the square capture when
                // Raumrotation is set but show mode is off.
                if( ( PPMGlobals.Gr_Init & 1 ) != 0 )
                    {
                    PPMGlobals.Gr_Init &= 65534;
                    if( DesktopBitmap != null )
                        {
                        DesktopBitmap.Dispose();
                        DesktopBitmap = null;
                        }
                    if( DesktopGrafik != null )
                        {
                        DesktopGrafik.Dispose();
                        DesktopGrafik = null;
                        }

                    if( PPMGlobals.Raumrotation )
                        DesktopBitmap = new Bitmap(PPMGlobals.Spielfeld_d + 1, PPMGlobals.Spielfeld_d + 1);
                    else
                        DesktopBitmap = new Bitmap(ShowraumRect.Width + 1, ShowraumRect.Height + 1);

                    DesktopGrafik = Graphics.FromImage(DesktopBitmap);

                    BPrj.MdiParent.Visible = false;
                    Thread.Sleep(200);

                    System.Drawing.Point ulClient;
                    System.Drawing.Point ulScreen;

                    if( PPMGlobals.Raumrotation )
                        ulClient = new System.Drawing.Point(ShowraumRect.X + ShowraumRect.Width / 2 - PPMGlobals.Spielfeld_d / 2, ShowraumRect.Y +
                            ShowraumRect.Height / 2 - PPMGlobals.Spielfeld_d / 2);
                    else
                        ulClient = new System.Drawing.Point(ShowraumRect.Left, ShowraumRect.Top);

                    ulScreen = BPrj.PointToScreen(ulClient);
                    if( PPMGlobals.Raumrotation )
                        {
                        DesktopGrafik.CopyFromScreen(ulScreen, System.Drawing.Point.Empty, new System.Drawing.Size(PPMGlobals.Spielfeld_d, PPMGlobals.Spielfeld_d));
                        }
                    else
                        DesktopGrafik.CopyFromScreen(ulScreen, System.Drawing.Point.Empty, ShowraumRect.Size);

                    BPrj.MdiParent.Visible = true;
                    }

                Bildgrafik(ShowraumPlg, ShowraumBodenPlg, DesktopBitmap);
                }

            else if( Raumgrafik == 2 )
                LinearGradient_Farbmuster(ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel);

            else if( Raumgrafik == 1 )
                {
                Raumfarben(ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel);
                Hatchmuster(ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel, ref HatchStyle);
                }

            else if( Raumgrafik == 0 )
                PathGradientmuster(ShowraumPlg, ShowraumBodenPlg, Raumfaktor, Farbwechsel);

            //Schwarze Rahmen
            using( Pen blackpen = new Pen(Color.Black, 1) )
                {
                // Outline: front and floor rectangles plus the edges joining corners 0–0, 1–1, 2–2
                // and 3–3.
                HintergrundGrafik.DrawPolygon(blackpen, ShowraumPlg);
                HintergrundGrafik.DrawPolygon(blackpen, ShowraumBodenPlg);
                HintergrundGrafik.DrawLine(blackpen, ShowraumPlg[0].X, ShowraumPlg[0].Y, ShowraumBodenPlg[0].X, ShowraumBodenPlg[0].Y);
                HintergrundGrafik.DrawLine(blackpen, ShowraumPlg[1].X, ShowraumPlg[1].Y, ShowraumBodenPlg[1].X, ShowraumBodenPlg[1].Y);
                HintergrundGrafik.DrawLine(blackpen, ShowraumPlg[2].X, ShowraumPlg[2].Y, ShowraumBodenPlg[2].X, ShowraumBodenPlg[2].Y);
                HintergrundGrafik.DrawLine(blackpen, ShowraumPlg[3].X, ShowraumPlg[3].Y, ShowraumBodenPlg[3].X, ShowraumBodenPlg[3].Y);
                }
            }

        /// <summary>
        /// Solid style for the flat view, always painting all four walls and the floor with the
        /// same gradients and dimming as SR_Raumfarben; the right wall again reuses Farbe_Links and
        /// no ceiling is filled.
        /// </summary>
        private void Raumfarben(PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Farbwechsel)
            {
            PointF[] FarbPlg = new PointF[4];
            PointF FWechsel_Anf, FWechsel_End;
            LinearGradientBrush LGBrush;
            SolidBrush sbrush = new SolidBrush(Color.Blue);

            //flFarbverlauf
            FarbPlg[0] = ShowraumPlg[3];
            // Left wall quad: front3, floor3, floor0, front0.
            FarbPlg[1] = RaumbodenPlg[3];
            FarbPlg[2] = RaumbodenPlg[0];
            FarbPlg[3] = ShowraumPlg[0];

            FWechsel_Anf = new PointF(ShowraumPlg[3].X + (ShowraumPlg[0].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[0].Y - ShowraumPlg[3].Y) / 2);
            FWechsel_End = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[0].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[0].Y - RaumbodenPlg[3].Y) / 2);
            Color Color1, Color2;
            if( Farbwechsel )
                {
                Farbe_Links = Color1 = Color2 =
                    Color.FromArgb(BGlobals.rand.Next(256),
                                    BGlobals.rand.Next(256),
                                    BGlobals.rand.Next(256));
                }
            else
                Color1 = Color2 = Farbe_Links;

            Diffuse_Reflexion(ref Color2, Raumfaktor);
            Diffuse_Reflexion(ref Color1, 0.5f);

            if( FWechsel_Anf != FWechsel_End )
                {
                using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, FarbPlg);
                    }
                }

            //newly
            FarbPlg[0] = ShowraumPlg[1];
            // Top wall: corners 2 and 3 (floor0, front0) are kept from the left wall, giving
            // front1, floor1, floor0, front0.
            FarbPlg[1] = RaumbodenPlg[1];

            FWechsel_Anf = new PointF(ShowraumPlg[0].X + (ShowraumPlg[1].X - ShowraumPlg[0].X) / 2, ShowraumPlg[0].Y + (ShowraumPlg[1].Y - ShowraumPlg[0].Y) / 2);
            FWechsel_End = new PointF(RaumbodenPlg[0].X + (RaumbodenPlg[1].X - RaumbodenPlg[0].X) / 2, RaumbodenPlg[0].Y + (RaumbodenPlg[1].Y - RaumbodenPlg[0].Y) / 2);


            if( Farbwechsel )
                {
                Farbe_Oben = Color1 = Color2 =
                    Color.FromArgb(BGlobals.rand.Next(256),
                                       BGlobals.rand.Next(256),
                                       BGlobals.rand.Next(256));
                }
            else
                Color1 = Color2 = Farbe_Oben;

            Diffuse_Reflexion(ref Color2, Raumfaktor);
            Diffuse_Reflexion(ref Color1, 0.5f);

            if( FWechsel_Anf != FWechsel_End )
                {
                using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, FarbPlg);
                    }
                }

            //newly
            FarbPlg[2] = RaumbodenPlg[2];
            // Right wall keeps front1 and floor1 and takes floor2 and front2.
            FarbPlg[3] = ShowraumPlg[2];

            FWechsel_Anf = new PointF(ShowraumPlg[1].X + (ShowraumPlg[2].X - ShowraumPlg[1].X) / 2, ShowraumPlg[1].Y + (ShowraumPlg[2].Y - ShowraumPlg[1].Y) / 2);
            FWechsel_End = new PointF(RaumbodenPlg[1].X + (RaumbodenPlg[2].X - RaumbodenPlg[1].X) / 2, RaumbodenPlg[1].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[1].Y) / 2);


            Color1 = Color2 = Farbe_Links;

            Diffuse_Reflexion(ref Color2, Raumfaktor);
            Diffuse_Reflexion(ref Color1, 0.5f);

            if( FWechsel_Anf != FWechsel_End )
                {
                using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, FarbPlg);
                    }
                }

            // Bottom wall: front3 and floor3 with floor2 and front2 kept from the right wall.
            FarbPlg[0] = ShowraumPlg[3];
            FarbPlg[1] = RaumbodenPlg[3];

            FWechsel_Anf = new PointF(ShowraumPlg[3].X + (ShowraumPlg[2].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[2].Y - ShowraumPlg[3].Y) / 2);
            FWechsel_End = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[2].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[3].Y) / 2);

            if( Farbwechsel )
                {
                Color1 = Color2 =
                Farbe_Unten = Color.FromArgb(BGlobals.rand.Next(256),
                                            BGlobals.rand.Next(256),
                                            BGlobals.rand.Next(256));
                }
            else
                Color1 = Color2 = Farbe_Unten;

            Diffuse_Reflexion(ref Color2, Raumfaktor);
            Diffuse_Reflexion(ref Color1, 0.5f);

            if( FWechsel_Anf != FWechsel_End )
                {
                using( LGBrush = new LinearGradientBrush(FWechsel_Anf, FWechsel_End, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, FarbPlg);
                    }
                }

            // With Farbwechsel the floor colour in PPMGlobals is replaced on every call.
            if( Farbwechsel )
                PPMGlobals.Hintergrundfarbe = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));
            Color2 = PPMGlobals.Hintergrundfarbe;
            Diffuse_Reflexion(ref Color2, Raumfaktor);

            sbrush.Color = Color2;
            HintergrundGrafik.FillPolygon(sbrush, RaumbodenPlg);

            sbrush.Dispose();
            }

        /// <summary>
        /// Flat hatch over the solid colours: left, top and right walls with the clamped style,
        /// bottom wall and floor with the next style, white dimmed once by Raumfaktor on a
        /// transparent background, and the same advance and wrap of HatchStyle as SR_Hatchmuster.
        /// </summary>
        private void Hatchmuster(PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Musterwechsel, ref int HatchStyle)
            {
            PointF[] HatchPlg = new PointF[4];
            Color hatchColor = Color.White;
            HatchBrush hatchbrush;

            // Same range rule as SR_Hatchmuster, so HatchStyle + 1 below stays at most 52.
            if( HatchStyle < 6 || HatchStyle >= 52 )
                HatchStyle = 6;

            HatchPlg[0] = ShowraumPlg[3];
            HatchPlg[1] = RaumbodenPlg[3];
            HatchPlg[2] = RaumbodenPlg[0];
            HatchPlg[3] = ShowraumPlg[0];

            Diffuse_Reflexion(ref hatchColor, Raumfaktor);
            hatchbrush = new HatchBrush((HatchStyle)HatchStyle, hatchColor, Color.Empty);

            HintergrundGrafik.FillPolygon(hatchbrush, HatchPlg);

            HatchPlg[0] = ShowraumPlg[1];
            HatchPlg[1] = RaumbodenPlg[1];
            HintergrundGrafik.FillPolygon(hatchbrush, HatchPlg);

            HatchPlg[2] = RaumbodenPlg[2];
            HatchPlg[3] = ShowraumPlg[2];
            HintergrundGrafik.FillPolygon(hatchbrush, HatchPlg);

            hatchbrush.Dispose();
            // Bottom wall and floor get the following hatch style.
            hatchbrush = new HatchBrush((HatchStyle)(HatchStyle + 1), hatchColor, Color.Empty);
            HatchPlg[0] = ShowraumPlg[3];
            HatchPlg[1] = RaumbodenPlg[3];
            HintergrundGrafik.FillPolygon(hatchbrush, HatchPlg);

            HintergrundGrafik.FillPolygon(hatchbrush, RaumbodenPlg);

            hatchbrush.Dispose();
            if( Musterwechsel && ++HatchStyle > 52 )
                HatchStyle = 6;
            }

        /// <summary>
        /// Darkens a colour with the falloff 1 + 0.1·d + 0.03·d², where d is Raumfaktor scaled by
        /// 100 / Umgebungslichtwert; the result is always opaque because alpha is dropped. Example:
        /// Raumfaktor 1 and Umgebungslichtwert 50 give d 2 and divisor 1.32, so a channel of 200
        /// becomes 151.
        /// </summary>
        public void Diffuse_Reflexion(ref Color Farbwert, float Raumfaktor)
            {
            int Rot = Farbwert.R;
            int Gruen = Farbwert.G;
            int Blau = Farbwert.B;

            // Umgebungslichtwert 0 sets d to one million, which divides every channel down to 0,
            // giving black.
            if( PPMGlobals.Umgebungslichtwert != 0 )
                Raumfaktor *= 100f / PPMGlobals.Umgebungslichtwert;
            else
                Raumfaktor = 1000000;

            float kc, kl, kq;
            float d = Raumfaktor;
            kc = 1.0f;
            kl = 0.1f;
            kq = 0.03f;

            float EndRaumfaktor = kc + kl * d + kq * d * d;
            // A d between about -3.33 and 0 would give a divisor below 1; raising it to 1 means
            // colours are never brightened and channels stay within 0 to 255.
            if( EndRaumfaktor < 1 )
                {
                EndRaumfaktor = 1;
                }
            // Channels are truncated toward zero; 255 / 1.0575 = 241.1 becomes 241.
            Rot = (int)( Rot / EndRaumfaktor );
            Gruen = (int)( Gruen / EndRaumfaktor );
            Blau = (int)( Blau / EndRaumfaktor );
            Farbwert = Color.FromArgb(Rot, Gruen, Blau);
            }

        /// <summary>
        /// Flat counterpart of SR_LinearGradient_Farbmuster: same colour pairs and dimming for
        /// left, top, right and bottom, the quad reused two corners at a time, then the floor with
        /// the four-stop blend; no ceiling is drawn.
        /// </summary>
        private void LinearGradient_Farbmuster(PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Farbwechsel)
            {
            PointF[] Gradientplg = new PointF[4];
            //oben, rechts, unten, links
            if( Farbwechsel )
                {
                SurroundColor[0] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));

                SurroundColor[1] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));

                SurroundColor[2] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));

                SurroundColor[3] = Color.FromArgb(BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256),
                                                      BGlobals.rand.Next(256));
                }

            Gradientplg[0] = ShowraumPlg[3];
            Gradientplg[1] = RaumbodenPlg[3];
            Gradientplg[2] = RaumbodenPlg[0];
            Gradientplg[3] = ShowraumPlg[0];

            //TileFlipXY
            PointF Anfangspunkt, Endpunkt;
            LinearGradientBrush LGBrush;

            Anfangspunkt = new PointF(ShowraumPlg[3].X + (ShowraumPlg[0].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[0].Y - ShowraumPlg[3].Y) / 2);
            Endpunkt = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[0].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[0].Y - RaumbodenPlg[3].Y) / 2);

            Color Color1, Color2;

            Color1 = SurroundColor[0];
            Color2 = SurroundColor[1];

            Diffuse_Reflexion(ref Color1, 0.5f);
            Diffuse_Reflexion(ref Color2, Raumfaktor);

            if( Anfangspunkt != Endpunkt )
                {
                using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, Gradientplg);
                    }
                }

            //newly
            Gradientplg[0] = ShowraumPlg[1];
            // Top wall: front1 and floor1 replace the first two corners, keeping floor0 and
            // front0.
            Gradientplg[1] = RaumbodenPlg[1];

            Anfangspunkt = new PointF(ShowraumPlg[0].X + (ShowraumPlg[1].X - ShowraumPlg[0].X) / 2, ShowraumPlg[0].Y + (ShowraumPlg[1].Y - ShowraumPlg[0].Y) / 2);
            Endpunkt = new PointF(RaumbodenPlg[0].X + (RaumbodenPlg[1].X - RaumbodenPlg[0].X) / 2, RaumbodenPlg[0].Y + (RaumbodenPlg[1].Y - RaumbodenPlg[0].Y) / 2);

            Color1 = SurroundColor[1];
            Color2 = SurroundColor[2];

            Diffuse_Reflexion(ref Color1, 0.5f);
            Diffuse_Reflexion(ref Color2, Raumfaktor);

            if( Anfangspunkt != Endpunkt )
                {
                using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, Gradientplg);
                    }
                }

            //newly
            Gradientplg[2] = RaumbodenPlg[2];
            // Right wall: floor2 and front2 replace the last two corners.
            Gradientplg[3] = ShowraumPlg[2];

            Anfangspunkt = new PointF(ShowraumPlg[1].X + (ShowraumPlg[2].X - ShowraumPlg[1].X) / 2, ShowraumPlg[1].Y + (ShowraumPlg[2].Y - ShowraumPlg[1].Y) / 2);
            Endpunkt = new PointF(RaumbodenPlg[1].X + (RaumbodenPlg[2].X - RaumbodenPlg[1].X) / 2, RaumbodenPlg[1].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[1].Y) / 2);

            Color1 = SurroundColor[0];
            Color2 = SurroundColor[1];

            Diffuse_Reflexion(ref Color1, 0.5f);
            Diffuse_Reflexion(ref Color2, Raumfaktor);

            if( Anfangspunkt != Endpunkt )
                {
                using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, Gradientplg);
                    }
                }

            // Bottom wall: front3 and floor3 replace the first two corners, keeping floor2 and
            // front2.
            Gradientplg[0] = ShowraumPlg[3];
            Gradientplg[1] = RaumbodenPlg[3];

            Anfangspunkt = new PointF(ShowraumPlg[3].X + (ShowraumPlg[2].X - ShowraumPlg[3].X) / 2, ShowraumPlg[3].Y + (ShowraumPlg[2].Y - ShowraumPlg[3].Y) / 2);
            Endpunkt = new PointF(RaumbodenPlg[3].X + (RaumbodenPlg[2].X - RaumbodenPlg[3].X) / 2, RaumbodenPlg[3].Y + (RaumbodenPlg[2].Y - RaumbodenPlg[3].Y) / 2);

            Color1 = SurroundColor[2];
            Color2 = SurroundColor[3];

            Diffuse_Reflexion(ref Color1, 0.5f);
            Diffuse_Reflexion(ref Color2, Raumfaktor);

            if( Anfangspunkt != Endpunkt )
                {
                using( LGBrush = new LinearGradientBrush(Anfangspunkt, Endpunkt, Color1, Color2) )
                    {
                    LGBrush.WrapMode = WrapMode.TileFlipXY;
                    HintergrundGrafik.FillPolygon(LGBrush, Gradientplg);
                    }
                }

            PointF Start, End;
            Start = RaumbodenPlg[0];
            End = RaumbodenPlg[3];

            //Fließender Farbübergang von oben nach Richtung Boden
            float[] positions = { 0.0f, 0.3f, 0.7f, 1.0f };

            // Cloned so the floor's dimming leaves SurroundColor unchanged.
            Color[] SrColors = (Color[])SurroundColor.Clone();
            Diffuse_Reflexion(ref SrColors[0], Raumfaktor);
            Diffuse_Reflexion(ref SrColors[1], Raumfaktor);
            Diffuse_Reflexion(ref SrColors[2], Raumfaktor);
            Diffuse_Reflexion(ref SrColors[3], Raumfaktor);

            using( LGBrush = new LinearGradientBrush(Start, End, SrColors[3], SrColors[2]) )
                {
                ColorBlend cblend = new ColorBlend();
                cblend.Colors = SrColors;
                cblend.Positions = positions;
                LGBrush.InterpolationColors = cblend;

                LGBrush.WrapMode = WrapMode.TileFlipXY;
                HintergrundGrafik.FillPolygon(LGBrush, RaumbodenPlg);
                }
            }

        /// <summary>
        /// Flat path-gradient style: paints bottom, top, left and right walls, then the floor, each
        /// in its own try so a failing brush skips only that face. The bottom wall uses the
        /// four-stop blend with entry 0 undimmed at the edge, the top wall entry 0 as centre with
        /// the triangular blend, and the rest Zentralfarbe dimmed at the centre.
        /// </summary>
        private void PathGradientmuster(PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor, bool Farbwechsel)
            {
            try
                {
                if( Farbwechsel )
                    {
                    SurroundColor[0] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));

                    SurroundColor[1] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));

                    SurroundColor[2] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));

                    SurroundColor[3] = Color.FromArgb(BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256),
                                                          BGlobals.rand.Next(256));
                    Zentralfarbe = Color.FromArgb(BGlobals.rand.Next(256),
                                                    BGlobals.rand.Next(256),
                                                    BGlobals.rand.Next(256));
                    }
                //PathGradientBrush
                try
                    {
                    // Bottom wall first: front3, floor3, floor2, front2.
                    Plg_Points[0] = ShowraumPlg[3];
                    Plg_Points[1] = RaumbodenPlg[3];
                    Plg_Points[2] = RaumbodenPlg[2];
                    Plg_Points[3] = ShowraumPlg[2];
                    using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                        {
                        Color[] SrColors = (Color[])SurroundColor.Clone();
                        Diffuse_Reflexion(ref SrColors[1], Raumfaktor);
                        Diffuse_Reflexion(ref SrColors[2], Raumfaktor);
                        Diffuse_Reflexion(ref SrColors[3], Raumfaktor);

                        ColorBlend colorBlend = new ColorBlend();
                        colorBlend.Colors = SrColors;
                        colorBlend.Positions = new float[] { 0.0f, 0.3f, 0.7f, 1.0f };
                        pBrush.InterpolationColors = colorBlend;
                        HintergrundGrafik.FillPolygon(pBrush, Plg_Points);
                        }
                    }
                catch( Exception FehlerMeldung )
                    {
                    string unused = FehlerMeldung.Message;
                    }
                //newly
                Plg_Points[0] = ShowraumPlg[1];
                // Top wall quad, completed with floor0 and front0.
                Plg_Points[1] = RaumbodenPlg[1];
                Plg_Points[2] = RaumbodenPlg[0];
                Plg_Points[3] = ShowraumPlg[0];
                try
                    {
                    using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.TileFlipXY) )
                        {
                        Color Co_Farbe = SurroundColor[0];
                        Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                        pBrush.CenterColor = Co_Farbe;
                        pBrush.SurroundColors = (Color[])SurroundColor.Clone();
                        pBrush.SetBlendTriangularShape(0.4f, 0.6f);

                        HintergrundGrafik.FillPolygon(pBrush, Plg_Points);
                        }
                    }
                catch( Exception FehlerMeldung )
                    {
                    string unused = FehlerMeldung.Message;
                    }

                //newly
                Plg_Points[0] = ShowraumPlg[0];
                // Left wall quad: front0, floor0, floor3, front3.
                Plg_Points[1] = RaumbodenPlg[0];
                Plg_Points[2] = RaumbodenPlg[3];
                Plg_Points[3] = ShowraumPlg[3];

                try
                    {
                    using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                        {
                        Color Co_Farbe = Zentralfarbe;
                        Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                        pBrush.CenterColor = Co_Farbe;
                        pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                        HintergrundGrafik.FillPolygon(pBrush, Plg_Points);
                        }
                    }
                catch( Exception FehlerMeldung )
                    {
                    string unused = FehlerMeldung.Message;
                    }

                //newly
                Plg_Points[0] = ShowraumPlg[1];
                // Right wall quad: front1, floor1, floor2, front2.
                Plg_Points[1] = RaumbodenPlg[1];
                Plg_Points[2] = RaumbodenPlg[2];
                Plg_Points[3] = ShowraumPlg[2];

                try
                    {
                    using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                        {
                        Color Co_Farbe = Zentralfarbe;
                        Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                        pBrush.CenterColor = Co_Farbe;
                        pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                        HintergrundGrafik.FillPolygon(pBrush, Plg_Points);
                        }
                    }
                catch( Exception FehlerMeldung )
                    {
                    string unused = FehlerMeldung.Message;
                    }

                //Boden
                Plg_Points[0] = RaumbodenPlg[0];
                // Floor with its centre point moved to the middle of edge 0–1.
                Plg_Points[1] = RaumbodenPlg[1];
                Plg_Points[2] = RaumbodenPlg[2];
                Plg_Points[3] = RaumbodenPlg[3];
                try
                    {
                    using( PathGradientBrush pBrush = new PathGradientBrush(Plg_Points, WrapMode.Clamp) )
                        {
                        Color Co_Farbe = Zentralfarbe;
                        Diffuse_Reflexion(ref Co_Farbe, Raumfaktor);
                        pBrush.CenterColor = Co_Farbe;
                        pBrush.CenterPoint = new PointF(RaumbodenPlg[0].X + (RaumbodenPlg[1].X - RaumbodenPlg[0].X) / 2,
                            RaumbodenPlg[0].Y + (RaumbodenPlg[1].Y - RaumbodenPlg[0].Y) / 2);
                        pBrush.SurroundColors = (Color[])SurroundColor.Clone();

                        HintergrundGrafik.FillPolygon(pBrush, Plg_Points);
                        }
                    }
                catch( Exception FehlerMeldung )
                    {
                    string unused = FehlerMeldung.Message;
                    }
                }
            catch( Exception FehlerMeldung )
                {
                string unused = FehlerMeldung.Message;
                }
            }

        /// <summary>
        /// Flat texture style: only the front rectangle is filled, with the snapshot tiled from the
        /// bitmap origin, which is ShowraumRect's corner after the shift in Showraum_ohne_Drehung;
        /// a snapshot taken at that corner therefore lines up with where it was captured.
        /// </summary>
        private void Bildgrafik(PointF[] ShowraumPlg, PointF[] RaumbodenPlg, Bitmap Bild)
            {
            if( Bild == null ) return;

            TextureBrush tbrush = new TextureBrush(Bild);

            HintergrundGrafik.FillPolygon(tbrush, ShowraumPlg);

            tbrush.Dispose();
            }

        /// <summary>
        /// Flat line style: the same fans as SR_Linienmuster on left (spacing 4), right (4), top
        /// (3) and bottom (5), always all four, drawn into HintergrundGrafik.
        /// </summary>
        private void Linienmuster(PointF[] ShowraumPlg, PointF[] RaumbodenPlg, float Raumfaktor)
            {
            PointF LStart_Anf = PointF.Empty;
            PointF LStart_End = PointF.Empty;
            PointF LZiel_Anf = PointF.Empty;
            PointF LZiel_End = PointF.Empty;
            PointF LAbstand_Start = PointF.Empty;

            //Links
            LAbstand_Start.X = LAbstand_Start.Y = 4f;
            LStart_Anf.X = ShowraumPlg[0].X;
            LStart_Anf.Y = ShowraumPlg[0].Y;
            LStart_End.X = ShowraumPlg[3].X;
            LStart_End.Y = ShowraumPlg[3].Y;

            LZiel_Anf.X = RaumbodenPlg[0].X;
            LZiel_Anf.Y = RaumbodenPlg[0].Y;
            LZiel_End.X = RaumbodenPlg[3].X;
            LZiel_End.Y = RaumbodenPlg[3].Y;

            Linienschar(LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);

            //Rechts
            LAbstand_Start.X = LAbstand_Start.Y = 4f;
            LStart_Anf.X = ShowraumPlg[1].X;
            LStart_Anf.Y = ShowraumPlg[1].Y;
            LStart_End.X = ShowraumPlg[2].X;
            LStart_End.Y = ShowraumPlg[2].Y;

            LZiel_Anf.X = RaumbodenPlg[1].X;
            LZiel_Anf.Y = RaumbodenPlg[1].Y;
            LZiel_End.X = RaumbodenPlg[2].X;
            LZiel_End.Y = RaumbodenPlg[2].Y;

            Linienschar(LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);

            //Links Rechts
            LAbstand_Start.X = LAbstand_Start.Y = 3f;

            LStart_Anf.X = ShowraumPlg[0].X;
            LStart_Anf.Y = ShowraumPlg[0].Y;
            LStart_End.X = ShowraumPlg[1].X;
            LStart_End.Y = ShowraumPlg[1].Y;

            LZiel_Anf.X = RaumbodenPlg[0].X;
            LZiel_Anf.Y = RaumbodenPlg[0].Y;
            LZiel_End.X = RaumbodenPlg[1].X;
            LZiel_End.Y = RaumbodenPlg[1].Y;

            Linienschar(LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);

            LAbstand_Start.X = LAbstand_Start.Y = 5f;

            LStart_Anf.X = ShowraumPlg[3].X;
            LStart_Anf.Y = ShowraumPlg[3].Y;
            LStart_End.X = ShowraumPlg[2].X;
            LStart_End.Y = ShowraumPlg[2].Y;

            LZiel_Anf.X = RaumbodenPlg[3].X;
            LZiel_Anf.Y = RaumbodenPlg[3].Y;
            LZiel_End.X = RaumbodenPlg[2].X;
            LZiel_End.Y = RaumbodenPlg[2].Y;

            Linienschar(LStart_Anf, LStart_End, LZiel_Anf, LZiel_End, Raumfaktor, LAbstand_Start);
            }

        //Illusion einer 3 Dimensionalen Szene
        private void Linienschar(PointF LStart_Anf, PointF LStart_End, PointF LZiel_Anf, PointF LZiel_End, float Raumfaktor, PointF LAbstand_Start)
            {
            // Same stepping as SR_Linienschar, drawing into HintergrundGrafik. Example: top edge
            // (0,0)–(300,0), spacing 3, floor edge (100,100)–(200,100) give counts X 100 and Y 0,
            // floor step X 1 and Y steps 0; the 100 lines run from (3,0)–(101,100) to
            // (300,0)–(200,100).
            PointF LAbstand_Ziel = PointF.Empty;
            PointF LHilfsvektor = PointF.Empty;
            PointF LAnzahl = PointF.Empty;

            LAnzahl.X = Math.Abs((LStart_Anf.X - LStart_End.X) / LAbstand_Start.X);
            if( LAnzahl.X == 0 )
                LAbstand_Ziel.X = 0f;
            else
                LAbstand_Ziel.X = ( LZiel_End.X - LZiel_Anf.X ) / LAnzahl.X;

            LAnzahl.Y = Math.Abs((LStart_Anf.Y - LStart_End.Y) / LAbstand_Start.Y);
            if( LAnzahl.Y == 0 )
                LAbstand_Ziel.Y = 0f;
            else
                LAbstand_Ziel.Y = ( LZiel_End.Y - LZiel_Anf.Y ) / LAnzahl.Y;

            LHilfsvektor.X = LStart_Anf.X - LStart_End.X;
            LHilfsvektor.Y = LStart_Anf.Y - LStart_End.Y;

            PointF LZielvektor = new PointF(LZiel_Anf.X - LZiel_End.X, LZiel_Anf.Y - LZiel_End.Y);

            // Whichever axis has more steps drives the fan, and the other axis follows each edge's
            // slope.
            if( LAnzahl.Y > LAnzahl.X )
                {
                if( LHilfsvektor.Y != 0 )
                    LAbstand_Start.X = Math.Abs(LAbstand_Start.Y * LHilfsvektor.X / LHilfsvektor.Y);
                else
                    LAbstand_Start.X = 0.0f;

                if( LZielvektor.Y != 0 )
                    LAbstand_Ziel.X = Math.Abs(LAbstand_Ziel.Y * LZielvektor.X / LZielvektor.Y);
                else
                    LAbstand_Ziel.X = 0.0f;

                if( LStart_Anf.X > LStart_End.X )   LAbstand_Start.X = -LAbstand_Start.X;
                if( LStart_Anf.Y > LStart_End.Y )   LAbstand_Start.Y = -LAbstand_Start.Y;
                if( LZiel_Anf.X > LZiel_End.X )     LAbstand_Ziel.X = -LAbstand_Ziel.X;
                }

            else
                {
                if( LHilfsvektor.X != 0 )
                    LAbstand_Start.Y = Math.Abs(LAbstand_Start.X * LHilfsvektor.Y / LHilfsvektor.X);
                else
                    LAbstand_Start.Y = 0;

                if( LZielvektor.X != 0 )
                    LAbstand_Ziel.Y = Math.Abs(LAbstand_Ziel.X * LZielvektor.Y / LZielvektor.X);
                else
                    LAbstand_Ziel.Y = 0;

                if( LStart_Anf.X > LStart_End.X )   LAbstand_Start.X = -LAbstand_Start.X;
                if( LStart_Anf.Y > LStart_End.Y )   LAbstand_Start.Y = -LAbstand_Start.Y;
                if( LZiel_Anf.Y > LZiel_End.Y )     LAbstand_Ziel.Y = -LAbstand_Ziel.Y;
                }

            // Both runs step in once before the first line, so the last line lands on the far
            // corner.
            LStart_Anf.X = LStart_Anf.X + LAbstand_Start.X;
            LStart_End.X = LStart_End.X - LAbstand_Start.X;
            LZiel_Anf.X = LZiel_Anf.X + LAbstand_Ziel.X;

            LStart_Anf.Y = LStart_Anf.Y + LAbstand_Start.Y;
            LStart_End.Y = LStart_End.Y - LAbstand_Start.Y;
            LZiel_Anf.Y = LZiel_Anf.Y + LAbstand_Ziel.Y;

            Pen lpen = new Pen(Color.Black, 1);

            // The count is truncated, so a fractional remainder of the edge gets no line.
            int Linienanzahl = LAnzahl.Y > LAnzahl.X ? (int)LAnzahl.Y : (int)LAnzahl.X;
            while( Linienanzahl-- > 0 )
                {
                HintergrundGrafik.DrawLine(lpen, LStart_Anf.X, LStart_Anf.Y, LZiel_Anf.X, LZiel_Anf.Y);
                LStart_Anf.Y = LStart_Anf.Y + LAbstand_Start.Y;
                LZiel_Anf.Y = LZiel_Anf.Y + LAbstand_Ziel.Y;

                LStart_Anf.X = LStart_Anf.X + LAbstand_Start.X;
                LZiel_Anf.X = LZiel_Anf.X + LAbstand_Ziel.X;
                }
            lpen.Dispose();
            }
        }
    }
