/*
 * Models one ball in a linked list of balls that moves through a 3D room, and turns its position
 * into a screen position. The constructor places the ball with the arrangement mode chosen in
 * PPMGlobals. If that spot is invalid it falls back to a random free spot, and it then gives the
 * ball a unit direction Bb_v. On each step Daten turns speed into an integer move R, keeping the
 * fractions in Rest. It clips R against the box walls or the rotated room walls, checks other
 * balls through RectTest and passes hits to PPMKgVw.PPMKgZsst.Getroffen, and finally adds R to
 * Pos. Bitmap and GrafikPos_3D then take the drawn diameter and screen position from Pos. The
 * arrangement state (BaoPos, StartBaoPos, BaoWeise, Bao_Reihe_Nr) lives in PPMGlobals and carries
 * over from one constructed ball to the next.
 */
namespace PPM
{
	using System;
	using System.Drawing;

	/// <summary>
	/// A ball's box spans X from Pos.X to Pos.X + Kugel_d_Decke, Y the same way, and Z from Pos.Z -
	/// Kugel_d_Decke up to Pos.Z. Every overlap and wall test in this class uses that convention.
	/// </summary>
	[CLSCompliant(true)]
	public class PPMKUGEL
	{
		// Deklaration der Klassenattribute und -felder.
		readonly zenraTra.BASIS_GLOBALS BGlobals;
		readonly PPMOBILE_GLOBALS PPMGlobals;
		/// <summary>
		/// The ball manager: list head First, diameter table KgDm, table width Kgform_BmAnz,
		/// collision handler PPMKgZsst and step settings in PPMobile.
		/// </summary>
		readonly PPMKUGELVERW PPMKgVw;
		/// <summary>
		/// Head given at construction, used only for the placement overlap tests; Kugel_Test walks
		/// PPMKgVw.First instead.
		/// </summary>
		readonly PPMKUGEL First;
		/// <summary>
		/// The constructor sets Konstruktor to -1; Bitmap sets MemDCIndex as the depth column into
		/// KgDm[Kugelform].
		/// </summary>
		public int Konstruktor, MemDCIndex;
		/// <summary>
		/// Between 0.125 and 1 in steps of 1/8, from (Next(8) + 1) / 8.
		/// </summary>
		public float Rotat_random;
		public int Kugelform;
		/// <summary>
		/// This class only zeroes the rotation angle and turn direction; of the rotation fields,
		/// only Rotationsfaktor is changed here, by Urteil, which clamps it to plus or minus
		/// RfBasisbetrag.
		/// </summary>
		public zenraTra.BASIS_GLOBALS.PointF3D Rotat_Winkel;
		public zenraTra.BASIS_GLOBALS.Point3D Drehrichtung;
		public zenraTra.BASIS_GLOBALS.PointF3D Rotationsfaktor;
		public float RfBasisbetrag;
		/// <summary>
		/// Diameter before the last change made by Bitmap.
		/// </summary>
		public  int DmAlt;
		public Point GrafikPosAlt;
		public  Bitmap BmAusgabe;
		public Rectangle AusgabeBmRect;
		/// <summary>
		/// Set by Bitmap only when the diameter changed from a nonzero earlier value, so the first
		/// sizing never raises it.
		/// </summary>
		public  bool DmNeuMerker;
		/// <summary>
		/// Bitmap keeps the previous bitmap in BmKugelAlt and disposes the one before that, so at
		/// most these two stay alive.
		/// </summary>
		public Bitmap BmKugel, BmKugelAlt;
		/// <summary>
		/// Tick count from which gravity time is measured; Schwerkraft resets it whenever
		/// Sk_Startzeit_Init is set.
		/// </summary>
		int SkPhysikStartzeit;
		/// <summary>
		/// Tick count of the last gravity update; updates less than 10 ms apart add no gravity.
		/// </summary>
		int CT_alt;
		/// <summary>
		/// Set by the constructor and by floor contact in the wall tests, so that the next
		/// Schwerkraft call restarts gravity time at zero.
		/// </summary>
		public bool Sk_Startzeit_Init;
		/// <summary>
		/// Next ball in the list; RectTest follows it until null.
		/// </summary>
		public PPMKUGEL Next;
		/// <summary>
		/// Sk_v is the gravity velocity added to Bb_v. Rest holds the fractional move per axis that
		/// is not yet turned into whole units of R.
		/// </summary>
		zenraTra.BASIS_GLOBALS.PointF3D Sk_v, Rest;
		/// <summary>
		/// neue_Gradz marks axes whose direction just changed. Position then drops Rest on those
		/// axes and forces at least one unit of movement. HzBaoPos is the working cell of the row
		/// arrangements.
		/// </summary>
		zenraTra.BASIS_GLOBALS.Point3D neue_Gradz, HzBaoPos;
		/// <summary>
		/// Speed multiplier of at least 1. Wall contact in the rotating room raises it, and
		/// Position lowers it by 1 / PPM_Aufruf_Anz per step.
		/// </summary>
		float Wandimpulsiv;
		/// <summary>
		/// Ball of the last collision. It is kept while that ball is still among the hits, and is
		/// passed by ref to Getroffen.
		/// </summary>
		PPMKUGEL KgZsst_vorher;
		/// <summary>
		/// Aus marks a ball that passed the front without the blocker in blocker mode; Block is
		/// true while the ball lands on the blocker.
		/// </summary>
		public bool Aus, Block;
		/// <summary>
		/// Last wall touched this step: 0 none, 1 and 2 on X, 3 and 4 on Y, 5 and 6 on Z; when
		/// several walls are hit, the last one tested wins.
		/// </summary>
		public int Wand;
		/// <summary>
		/// Kugelkontakt is true after Kugel_Test when Getroffen left at least one hit;
		/// nicht_im_Showraum holds the last SRGrafikwand_Test result.
		/// </summary>
		public bool Kugelkontakt, nicht_im_Showraum = false, KgHz;
		public bool Ausgeben, Loeschen;
		public Point GrafikPos;
		/// <summary>
		/// Whole-unit move for the current step. Position builds it, the tests trim or redirect it,
		/// and Daten adds it to Pos.
		/// </summary>
		public zenraTra.BASIS_GLOBALS.Point3D R;
		/// <summary>
		/// Drawn diameter from KgDm; it stays 0 until the first Bitmap call.
		/// </summary>
		public int Dm;
		public zenraTra.BASIS_GLOBALS.Point3D Pos;
		/// <summary>
		/// Edge length of the ball's box in room units.
		/// </summary>
		public int Kugel_d_Decke;
		/// <summary>
		/// Direction of travel, normalized to length 1 after construction, after Position and after
		/// blocker contact; Bb_v_Betrag holds its length.
		/// </summary>
		public zenraTra.BASIS_GLOBALS.PointF3D Bb_v;
		/// <summary>
		/// Per-ball speed multiplier between 0.1 and 1.0.
		/// </summary>
		public float Bb_v_Betrag, KgZsImpulsiv;
		public sbobject Objektdaten;

		// Deklaration der Konstruktoren.
		public PPMKUGEL (zenraTra.BASIS_GLOBALS BasisGlobals, PPMOBILE_GLOBALS PPMobileGlobals, PPMKUGELVERW PPM_KVW, PPMKUGEL First, bool Erstes, int Kgform, int Kg_d_Decke, int Kg_d_Decke_max)
		{
			BGlobals = BasisGlobals;
			PPMGlobals = PPMobileGlobals;
			PPMKgVw = PPM_KVW;
			this.First = First;
			Aus = false;
			Konstruktor = -1;
			// (Next(10) + 1) / 10 gives 0.1 to 1.0; for example, a draw of 4 gives 0.5.
			KgZsImpulsiv = (float)(BGlobals.rand.Next(10) + 1) / 10f;
			Wandimpulsiv = 1f;
			R.X = R.Y = R.Z = 0;
			Rest.X = Rest.Y = Rest.Z = 0f;
			Wand = 0;
			Block = Kugelkontakt = false;
			Rotat_random = (float)(BGlobals.rand.Next(8) + 1) / 8f;
			Rotat_Winkel.X = Rotat_Winkel.Y = Rotat_Winkel.Z = 0f;
			Rotationsfaktor.X = Rotationsfaktor.Y = Rotationsfaktor.Z = 0f;
			RfBasisbetrag = 0f;
			Drehrichtung.X = Drehrichtung.Y = Drehrichtung.Z = 0;
			Next = null;
			KgZsst_vorher = null;
			BmAusgabe = null;
			Ausgeben = Loeschen = false;
			Kugel_d_Decke = Kg_d_Decke;
			Kugelform = Kgform;
			BmKugel = BmKugelAlt = null;
			Dm = 0;
			// Runs after Kugel_d_Decke and Kugelform are set, because the placement and overlap
			// tests read them; it sets Pos and Bb_v.
			Ballanimation(Erstes, Kg_d_Decke_max);
			// All axes are marked new, so the first Position step starts with empty Rest and is
			// forced to move.
			neue_Gradz.X = neue_Gradz.Y = neue_Gradz.Z = 1;
			// Dm is still 0 here, so the rotated-room clamp in GrafikPos_3D uses a zero diameter
			// for this first position.
			GrafikPos_3D();
			// Copies the new position into the old one, so the first redraw has no stale previous
			// position.
			GrafikPosAlt = GrafikPos;
			Sk_Startzeit_Init = true;
		}


		/// <summary>
		/// Places the ball and gives it an initial unit direction. Start is true for the first
		/// ball, which skips the overlap test.
		/// </summary>
		void Ballanimation(bool Start, int Kg_d_Decke_max)
		{
			bool Aufstellung_n_moegl = false;

			// Blocker mode always uses random placement, whatever Ballanordnung says.
			if(PPMGlobals.Ballanordnung == 1 || PPMGlobals.Mit_Blocker)
			{
				Ballanordnung_zufaellig(Start);
			}
			else if(PPMGlobals.Ballanordnung == 2)
			{
				Ballanordnung_waagerecht(Start, Kg_d_Decke_max);
			}
			else if(PPMGlobals.Ballanordnung == 3)
			{
				Ballanordnung_senkrecht(Start, Kg_d_Decke_max);
			}
			else if(PPMGlobals.Ballanordnung == 4)
			{
				Ballanordnung_diagonal(Start, Kg_d_Decke_max);
			}
			else
			{
				Ballanordnung_zufaellig(Start);
			}

			// Rejects positions outside the room box. This includes the -1 position that the row
			// arrangements return when they give up, whenever that lies outside KugelRect.
			if(Pos.Z <= PPMGlobals.SrD.Raumtiefe_dynamisch.X + Kugel_d_Decke ||
				Pos.Z >= PPMGlobals.SrD.Raumtiefe_dynamisch.Y ||
				Pos.X <= PPMGlobals.KugelRect.Left ||
				Pos.X >= PPMGlobals.KugelRect.Right - Kugel_d_Decke ||
				Pos.Y <= PPMGlobals.KugelRect.Top ||
				Pos.Y >= PPMGlobals.KugelRect.Bottom - Kugel_d_Decke)
			{
				Aufstellung_n_moegl = true;
			}
			Point PunktZ = new Point(Pos.Z - Kugel_d_Decke, Pos.Z);
			Rectangle TestRect = new Rectangle(Pos.X, Pos.Y, Kugel_d_Decke, Kugel_d_Decke);
			PPMKUGEL[] KgGetroffen = new PPMKUGEL[2];
			// Passes this ball as Kugel_Objekt so that it never counts as overlapping itself.
			if(!Start && RectTest(TestRect, PunktZ, false, First, KgGetroffen,this))
			{
				Aufstellung_n_moegl = true;
			}
			// The random fallback can still end on an occupied spot when every attempt fails.
			if(Aufstellung_n_moegl)  Ballanordnung_zufaellig(Start);

			// Either draws a random direction or takes the configured Ballbewegung. A zero vector
			// becomes (1, 0, 0) so that the normalizing division below never divides by zero.
			if(PPMGlobals.Bbw_zufaellig || PPMGlobals.Mit_Blocker)
			{
				// Next(33) - 16 gives integers from -16 to 16.
				Bb_v.X = BGlobals.rand.Next(33) - 16;
				Bb_v.Y = BGlobals.rand.Next(33) - 16;
				Bb_v.Z = BGlobals.rand.Next(33) - 16;
				if(Bb_v.X == 0f && Bb_v.Y == 0f && Bb_v.Z == 0f) Bb_v.X = 1f;
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
			}
			else
			{
				Bb_v.X = PPMGlobals.Ballbewegung.X;
				Bb_v.Y = PPMGlobals.Ballbewegung.Y;
				Bb_v.Z = PPMGlobals.Ballbewegung.Z;
				if(Bb_v.X == 0f && Bb_v.Y == 0f && Bb_v.Z == 0f) Bb_v.X = 1f;
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
			}
			// Normalizes to unit length; for example, (3, 4, 0) has length 5 and becomes (0.6,
			// 0.8, 0).
			Bb_v.X = Bb_v.X / Bb_v_Betrag;
			Bb_v.Y = Bb_v.Y / Bb_v_Betrag;
			Bb_v.Z = Bb_v.Z / Bb_v_Betrag;
			Bb_v_Betrag = 1f;
		}


		/// <summary>
		/// Random placement: Z starts just in front of the back wall, and the first ball is
		/// centered.
		/// </summary>
		void Ballanordnung_zufaellig(bool Start)
		{
			int Kz = 0;
			PPMKUGEL[] KgGetroffen = new PPMKUGEL[2];
			Rectangle TestRect = new Rectangle();
			Point PunktZ = new Point();

			// Z is the back face, so Raumtiefe_dynamisch.Y - 1 puts the ball against the far end
			// of the dynamic depth.
			Pos.Z = PPMGlobals.SrD.Raumtiefe_dynamisch.Y - 1;
			PunktZ.X = Pos.Z - Kugel_d_Decke;
			PunktZ.Y = Pos.Z;
			if(Start)
			{
				// Erste Kugel wird nach dem Start in der Raummitte aufgestellt.
				Pos.X = PPMGlobals.KugelRect.Left + (PPMGlobals.KugelRect.Width - Kugel_d_Decke) / 2;
				Pos.Y = PPMGlobals.KugelRect.Top + (PPMGlobals.KugelRect.Height - Kugel_d_Decke) / 2;
			}
			else
			{
				// Tries up to 10 random X/Y spots at the current depth. If all 10 overlap, it
				// moves half an edge length forward and tries again, until Z is no longer above
				// Kugel_d_Decke.
				do
				{
					Kz = 0;
					do
					{
						// X ranges from Left + 1 to Left + Width - Kugel_d_Decke - 2. For example,
						// Width 100 and edge 20 give Next(78), so X is from Left + 1 to Left + 78.
						// A negative argument makes Random.Next throw.
						Pos.X = BGlobals.rand.Next(PPMGlobals.KugelRect.Width - Kugel_d_Decke - 2) + PPMGlobals.KugelRect.Left + 1;
						Pos.Y = BGlobals.rand.Next(PPMGlobals.KugelRect.Height - Kugel_d_Decke - 2) + PPMGlobals.KugelRect.Top + 1;
						Kz ++;
						TestRect.X = Pos.X;
						TestRect.Y = Pos.Y;
						TestRect.Width = TestRect.Height = Kugel_d_Decke;
					} while(RectTest(TestRect, PunktZ, false, First, KgGetroffen, null) && Kz < 10);
					// After 10 failed attempts, Pos keeps the last overlapping spot unless a
					// nearer depth is tried.
					if(Kz >= 10)
					{
						Pos.Z = Pos.Z - Kugel_d_Decke / 2;
						PunktZ.X = Pos.Z - Kugel_d_Decke;
						PunktZ.Y = Pos.Z;
					}
				} while(Kz >= 10 && Pos.Z > Kugel_d_Decke);
			}
		}


		/// <summary>
		/// Row arrangement along Z: cells of size Kg_d_Decke_max + 3 are filled from the front
		/// toward the back, continued by the rules below.
		/// </summary>
		void Ballanordnung_waagerecht(bool Start, int Kg_d_Decke_max)
		{
			int Bao_Kz = 0;
			// Centers a smaller ball in a cell. For example, a largest edge of 30 and an edge of
			// 20 give 5: X and Y grow by 5 and the back face Z shrinks by 5.
			int Mittenversatz = (Kg_d_Decke_max - Kugel_d_Decke) / 2;
			// The first ball takes the cell at the X/Y center, just behind the front depth, and
			// records it as both start and last cell.
			if(Start)
			{
				Pos.X = PPMGlobals.KugelRect.Left + (PPMGlobals.KugelRect.Width - Kg_d_Decke_max) / 2;
				Pos.Y = PPMGlobals.KugelRect.Top + (PPMGlobals.KugelRect.Height - Kg_d_Decke_max) / 2;
				Pos.Z = PPMGlobals.Raumtiefe.X + Kg_d_Decke_max + 3;
				PPMGlobals.StartBaoPos = PPMGlobals.BaoPos = Pos;
				Pos.X = Pos.X + Mittenversatz;
				Pos.Y = Pos.Y + Mittenversatz;
				Pos.Z = Pos.Z - Mittenversatz;
			}
			else
			{
				// Each call starts again with a step of +Z from the last cell; the boundary rules
				// below choose a different step for the next try.
				PPMGlobals.BaoWeise.X = PPMGlobals.BaoWeise.Y = 0;
				PPMGlobals.BaoWeise.Z = 1;
				HzBaoPos = PPMGlobals.BaoPos;
				bool Neuer_Versuch;
				do
				{
					// Advances the working cell by one cell along the current direction.
					HzBaoPos.X = HzBaoPos.X + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.X;
					HzBaoPos.Y = HzBaoPos.Y + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.Y;
					HzBaoPos.Z = HzBaoPos.Z + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.Z;
					// Resets the default direction, so a direction chosen by a boundary rule
					// applies only to the next iteration.
					PPMGlobals.BaoWeise.X = PPMGlobals.BaoWeise.Y = 0;
					PPMGlobals.BaoWeise.Z = 1;
					Neuer_Versuch = false;
					// Past the back: back to the start depth, and one cell sideways in X, moving
					// right while at or right of the start column, left otherwise.
					if(HzBaoPos.Z >= PPMGlobals.SrD.Raumtiefe_dynamisch.Y)
					{
						if(HzBaoPos.X >= PPMGlobals.StartBaoPos.X)
							PPMGlobals.BaoWeise.X = 1;
						else
							PPMGlobals.BaoWeise.X = -1;
						HzBaoPos.Z = PPMGlobals.StartBaoPos.Z;
						PPMGlobals.BaoWeise.Z = 0;
						Neuer_Versuch = true;
					}
					// Past the right wall: back to the start column, then step left.
					if(HzBaoPos.X + Kg_d_Decke_max >= PPMGlobals.KugelRect.Right)
					{
						PPMGlobals.BaoWeise.X = -1;
						HzBaoPos.X = PPMGlobals.StartBaoPos.X;
						HzBaoPos.Z = PPMGlobals.StartBaoPos.Z;
						PPMGlobals.BaoWeise.Z = 0;
						Neuer_Versuch = true;
					}
					// Past the left wall: back to the start column and depth, then step down one
					// row in Y.
					if(HzBaoPos.X <= PPMGlobals.KugelRect.Left)
					{
						PPMGlobals.BaoWeise.Y = 1;
						HzBaoPos.X = PPMGlobals.StartBaoPos.X;
						HzBaoPos.Z = PPMGlobals.StartBaoPos.Z;
						PPMGlobals.BaoWeise.Z = 0;
						Neuer_Versuch = true;
					}
					// Past the bottom: back to the start cell, then step up one row.
					if(HzBaoPos.Y + Kg_d_Decke_max >= PPMGlobals.KugelRect.Bottom)
					{
						PPMGlobals.BaoWeise.Y = -1;
						HzBaoPos = PPMGlobals.StartBaoPos;
						PPMGlobals.BaoWeise.Z = 0;
						Neuer_Versuch = true;
					}
					// Past the top, the room is full; this try fails and the loop repeats until
					// its limit.
					if(HzBaoPos.Y <= PPMGlobals.KugelRect.Top)
					{
						Neuer_Versuch = true;
					}
					Bao_Kz = Bao_Kz + 1;
				} while(Neuer_Versuch && Bao_Kz < 10);
				// Success stores the cell as the new last cell; failure gives Pos (-1, -1, -1),
				// which Ballanimation replaces by random placement whenever it lies outside
				// KugelRect.
				if(! (Neuer_Versuch))
				{
					PPMGlobals.BaoPos = Pos = HzBaoPos;
					Pos.X = Pos.X + Mittenversatz;
					Pos.Y = Pos.Y + Mittenversatz;
					Pos.Z = Pos.Z - Mittenversatz;
				}
				else
					Pos.X = Pos.Y = Pos.Z = -1;
			}
		}


		/// <summary>
		/// Column arrangement along Y: starts 3 units below the top at the X center and works
		/// through the same cell steps as the row arrangement, with Y as the main axis.
		/// </summary>
		void Ballanordnung_senkrecht(bool Start, int Kg_d_Decke_max)
		{
			int Bao_Kz = 0;
			int Mittenversatz = (Kg_d_Decke_max - Kugel_d_Decke) / 2;

			// Records the start cell in PPMGlobals, and the later balls step from it.
			if(Start)
			{
				Pos.X = PPMGlobals.KugelRect.Left + (PPMGlobals.KugelRect.Width - Kg_d_Decke_max) / 2;
				Pos.Y = PPMGlobals.KugelRect.Top + 3;
				Pos.Z = PPMGlobals.Raumtiefe.X + Kg_d_Decke_max + 3;
				PPMGlobals.StartBaoPos = PPMGlobals.BaoPos = Pos;
				Pos.X = Pos.X + Mittenversatz;
				Pos.Y = Pos.Y + Mittenversatz;
				Pos.Z = Pos.Z - Mittenversatz;
			}
			else
			{
				// Default step per call is one cell down in Y.
				PPMGlobals.BaoWeise.X = PPMGlobals.BaoWeise.Z = 0;
				PPMGlobals.BaoWeise.Y = 1;
				HzBaoPos = PPMGlobals.BaoPos;
				bool Neuer_Versuch;
				do
				{
					HzBaoPos.X = HzBaoPos.X + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.X;
					HzBaoPos.Y = HzBaoPos.Y + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.Y;
					HzBaoPos.Z = HzBaoPos.Z + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.Z;
					PPMGlobals.BaoWeise.Y = 1;
					PPMGlobals.BaoWeise.X = PPMGlobals.BaoWeise.Z = 0;
					Neuer_Versuch = false;
					// Past the bottom: back to the top start row, one cell sideways in X, right or
					// left depending on the side of the start column.
					if(HzBaoPos.Y + Kg_d_Decke_max >= PPMGlobals.KugelRect.Bottom)
					{
						if(HzBaoPos.X >= PPMGlobals.StartBaoPos.X)
							PPMGlobals.BaoWeise.X = 1;
						else
							PPMGlobals.BaoWeise.X = -1;
						HzBaoPos.Y = PPMGlobals.StartBaoPos.Y;
						PPMGlobals.BaoWeise.Y = 0;
						Neuer_Versuch = true;
					}
					// Past the right wall: back to the start column and row, then step left.
					if(HzBaoPos.X + Kg_d_Decke_max >= PPMGlobals.KugelRect.Right)
					{
						PPMGlobals.BaoWeise.X = -1;
						HzBaoPos.X = PPMGlobals.StartBaoPos.X;
						HzBaoPos.Y = PPMGlobals.StartBaoPos.Y;
						PPMGlobals.BaoWeise.Y = 0;
						Neuer_Versuch = true;
					}
					// Past the left wall: back to the start column and row, then step one cell
					// deeper in Z.
					if(HzBaoPos.X <= PPMGlobals.KugelRect.Left)
					{
						PPMGlobals.BaoWeise.Z = 1;
						HzBaoPos.X = PPMGlobals.StartBaoPos.X;
						HzBaoPos.Y = PPMGlobals.StartBaoPos.Y;
						PPMGlobals.BaoWeise.X = PPMGlobals.BaoWeise.Y = 0;
						Neuer_Versuch = true;
					}
					// Past the back, no cell is left; this try fails.
					if(HzBaoPos.Z >= PPMGlobals.SrD.Raumtiefe_dynamisch.Y)
					{
						Neuer_Versuch = true;
					}
					Bao_Kz = Bao_Kz + 1;
				} while(Neuer_Versuch && Bao_Kz < 10);
				if(! (Neuer_Versuch))
				{
					PPMGlobals.BaoPos = Pos = HzBaoPos;
					Pos.X = Pos.X + Mittenversatz;
					Pos.Y = Pos.Y + Mittenversatz;
					Pos.Z = Pos.Z - Mittenversatz;
				}
				else
					Pos.X = Pos.Y = Pos.Z = -1;
			}
		}


		/// <summary>
		/// Diagonal arrangement: moves from a start cell along one of eight diagonal directions
		/// chosen by Bao_Reihe_Nr, and after all eight it moves the start plane deeper.
		/// </summary>
		void Ballanordnung_diagonal(bool Start, int Kg_d_Decke_max)
		{
			int Bao_Kz = 0;
			int Mittenversatz = (Kg_d_Decke_max - Kugel_d_Decke) / 2;
			if(Start)
			{
				Pos.X = PPMGlobals.KugelRect.X + (PPMGlobals.KugelRect.Width - Kg_d_Decke_max) / 2;
				Pos.Y = PPMGlobals.KugelRect.Y + (PPMGlobals.KugelRect.Height - Kg_d_Decke_max) / 2;
				// Start depth is the dynamic front plus the depth span plus one cell, divided by
				// Raumfaktor.Z + 1.
				Pos.Z = PPMGlobals.SrD.Raumtiefe_dynamisch.X + (PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMGlobals.SrD.Raumtiefe_dynamisch.X + Kg_d_Decke_max) / (PPMGlobals.Raumfaktor.Z + 1);
				PPMGlobals.StartBaoPos = PPMGlobals.BaoPos = Pos;
				PPMGlobals.Bao_Reihe_Nr = 1;
				PPMGlobals.BaoWeise.X = 1;
				PPMGlobals.BaoWeise.Y = -1;
				PPMGlobals.BaoWeise.Z = -1;
				Pos.X = Pos.X + Mittenversatz;
				Pos.Y = Pos.Y + Mittenversatz;
				Pos.Z = Pos.Z - Mittenversatz;
			}
			else
			{
				// Direction is not reset here; it comes from the previous call or from a direction
				// switch below.
				HzBaoPos = PPMGlobals.BaoPos;
				bool Neuer_Versuch;
				do
				{
					HzBaoPos.X = HzBaoPos.X + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.X;
					HzBaoPos.Y = HzBaoPos.Y + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.Y;
					HzBaoPos.Z = HzBaoPos.Z + (Kg_d_Decke_max + 3) * PPMGlobals.BaoWeise.Z;
					Neuer_Versuch = false;
					// The cell left the room box with a margin of one cell, so the next diagonal
					// direction is chosen.
					if(HzBaoPos.Z <= PPMGlobals.SrD.Raumtiefe_dynamisch.X + Kg_d_Decke_max || HzBaoPos.Z >= PPMGlobals.SrD.Raumtiefe_dynamisch.Y ||
					   HzBaoPos.X <= PPMGlobals.KugelRect.Left || HzBaoPos.X >= PPMGlobals.KugelRect.Right - Kg_d_Decke_max ||
					   HzBaoPos.Y <= PPMGlobals.KugelRect.Top || HzBaoPos.Y >= PPMGlobals.KugelRect.Bottom - Kg_d_Decke_max)
					{
						// Picks direction number Bao_Reihe_Nr; for example, when row 1 runs out,
						// the direction becomes (-1, 1, 1) and the counter becomes 2.
						switch(PPMGlobals.Bao_Reihe_Nr)
						{
						case 1:
							PPMGlobals.BaoWeise.X = -1;
							PPMGlobals.BaoWeise.Y = 1;
							PPMGlobals.BaoWeise.Z = 1;
							break;
						case 2:
							PPMGlobals.BaoWeise.X = -1;
							PPMGlobals.BaoWeise.Y = -1;
							PPMGlobals.BaoWeise.Z = -1;
							break;
						case 3:
							
							PPMGlobals.BaoWeise.X = 1;
							PPMGlobals.BaoWeise.Y = 1;
							PPMGlobals.BaoWeise.Z = 1;
							break;
						case 4:
							
							PPMGlobals.BaoWeise.X = 0;
							PPMGlobals.BaoWeise.Y = 1;
							PPMGlobals.BaoWeise.Z = -1;
							break;
						case 5:
							
							PPMGlobals.BaoWeise.X = 0;
							PPMGlobals.BaoWeise.Y = -1;
							PPMGlobals.BaoWeise.Z = 1;
							break;
						case 6:
							
							PPMGlobals.BaoWeise.X = 1;
							PPMGlobals.BaoWeise.Y = 1;
							PPMGlobals.BaoWeise.Z = 0;
							break;
						case 7:
							
							PPMGlobals.BaoWeise.X = -1;
							PPMGlobals.BaoWeise.Y = -1;
							PPMGlobals.BaoWeise.Z = 0;
							break;
						case 8:
							
							PPMGlobals.BaoWeise.X = 1;
							PPMGlobals.BaoWeise.Y = -1;
							PPMGlobals.BaoWeise.Z = -1;
							break;
						}
						// After the eighth direction, the start plane moves back by one depth
						// slice plus one cell. The counter resets, and the new start cell is taken
						// without a further boundary test; Ballanimation checks it afterwards.
						if(++PPMGlobals.Bao_Reihe_Nr>8)
						{
							PPMGlobals.StartBaoPos.Z = PPMGlobals.StartBaoPos.Z + (PPMGlobals.SrD.Raumtiefe_dynamisch.Y - PPMGlobals.SrD.Raumtiefe_dynamisch.X - Kg_d_Decke_max) / (PPMGlobals.Raumfaktor.Z + 1) + Kg_d_Decke_max;
							PPMGlobals.Bao_Reihe_Nr = 1;
							Neuer_Versuch = false;
						}
						else
						{
							Neuer_Versuch = true;
						}
						// The next try starts again from the start cell along the new direction.
						HzBaoPos = PPMGlobals.StartBaoPos;
					}
					Bao_Kz = Bao_Kz + 1;
				} while(Neuer_Versuch && Bao_Kz < 10);
				// On success the cell becomes the last cell; otherwise Pos is (-1, -1, -1).
				if(! (Neuer_Versuch))
				{
					PPMGlobals.BaoPos = Pos = HzBaoPos;
					Pos.X = Pos.X + Mittenversatz;
					Pos.Y = Pos.Y + Mittenversatz;
					Pos.Z = Pos.Z - Mittenversatz;
				}
				else
					Pos.Z = Pos.Y = Pos.X = -1;
			}
		}


		/// <summary>
		/// Walks the list from KgFirst and reports balls whose box overlaps TestRect in X/Y and the
		/// range Testz.X to Testz.Y in Z. Touching edges count as overlap, and Kugel_Object is
		/// skipped.
		/// </summary>
		public bool RectTest(Rectangle TestRect, Point Testz, bool Ptr_Array, PPMKUGEL KgFirst, PPMKUGEL[] KgGetroffen, PPMKUGEL Kugel_Objekt)
		{
			int Kz = 0;
			for(PPMKUGEL HzKugel = KgFirst; HzKugel != null; HzKugel = HzKugel.Next)
			{
				// The strict comparisons make touching count as a hit. For example, a TestRect
				// left edge of 100 and a ball at X 85 with edge 20, so right edge 105, overlap on
				// X.
				if(    HzKugel.Pos.Z < Testz.X ||
				    HzKugel.Pos.Z - HzKugel.Kugel_d_Decke > Testz.Y ||
				   HzKugel == Kugel_Objekt ||
				   HzKugel.Pos.Y + HzKugel.Kugel_d_Decke < TestRect.Top ||
				   HzKugel.Pos.Y > TestRect.Bottom ||
				   HzKugel.Pos.X + HzKugel.Kugel_d_Decke < TestRect.Left ||
				   HzKugel.Pos.X > TestRect.Right)    continue;
				else
				{
					// Ptr_Array true collects every hit; false stops after the first.
					KgGetroffen[Kz] = HzKugel;
					Kz ++;
					if(Ptr_Array)	continue;
					else	break;
				}
			}
			// A null always ends the list of hits, so KgGetroffen needs room for the hits plus
			// one.
			KgGetroffen[Kz] = null;
			if(Kz > 0)	return true;
			else	return false;
		}


		/// <summary>
		/// Picks the depth column of the diameter table and, when the diameter changes, makes a new
		/// square bitmap of that size.
		/// </summary>
		public void Bitmap()
		{
			int ZwInt;
			if(!PPMGlobals.Raumrotation)
			{
				// Maps depth to a column: back wall 0, front Kgform_BmAnz - 1. For example, depth
				// 1000, edge 50 and 20 columns put Pos.Z 525 at column 475 × 19 / 950 = 9.
				MemDCIndex = ((PPMGlobals.Raumtiefe.Y - Pos.Z) * (PPMKgVw.Kgform_BmAnz - 1)) / (PPMGlobals.Raumtiefe.Y - Kugel_d_Decke);
				if(PPMGlobals.SrD.ShowraumTiefe.X > 0)
				{
					// When the ball's front face lies at or behind the showroom front, the index
					// moves by ShowraumTiefe.X converted on the same scale.
					if(Pos.Z - Kugel_d_Decke >= PPMGlobals.SrD.ShowraumTiefe.X)
					{
						ZwInt = PPMGlobals.SrD.ShowraumTiefe.X - Pos.Z + Kugel_d_Decke;
						if(ZwInt <= 0)
							ZwInt = PPMGlobals.SrD.ShowraumTiefe.X;
						else
							ZwInt = PPMGlobals.SrD.ShowraumTiefe.X - ZwInt;
						MemDCIndex = MemDCIndex + (ZwInt * (PPMKgVw.Kgform_BmAnz - 1) / (PPMGlobals.Raumtiefe.Y - Kugel_d_Decke));
					}
				}
			}
			else
			{
				// In the rotating room the depth span is the sum of both dynamic depth limits.
				int Spielfeld_d = PPMGlobals.SrD.Raumtiefe_dynamisch.Y + PPMGlobals.SrD.Raumtiefe_dynamisch.X;
				MemDCIndex = ((Spielfeld_d - Pos.Z) * (PPMKgVw.Kgform_BmAnz - 1)) / (Spielfeld_d - Kugel_d_Decke);
				// Positionsmodus 1 and 5 skip the showroom shift.
				if(PPMGlobals.Positionsmodus != 1 && PPMGlobals.Positionsmodus != 5)
				{// normaler Raum
					if(PPMGlobals.SrD.ShowraumTiefe.X - PPMGlobals.SrD.Raumtiefe_dynamisch.X > 0)
					{
						if(Pos.Z - Kugel_d_Decke >= PPMGlobals.SrD.ShowraumTiefe.X)
						{
							ZwInt = PPMGlobals.SrD.ShowraumTiefe.X - Pos.Z + Kugel_d_Decke;
							if(ZwInt <= 0)
								ZwInt = PPMGlobals.SrD.ShowraumTiefe.X - PPMGlobals.SrD.Raumtiefe_dynamisch.X;
							else
								ZwInt = PPMGlobals.SrD.ShowraumTiefe.X - ZwInt;
							MemDCIndex = MemDCIndex + (ZwInt * (PPMKgVw.Kgform_BmAnz - 1) / (PPMGlobals.SrD.Raumtiefe_dynamisch.Y - Kugel_d_Decke));
						}
					}
				}
			}
			// Clamps the index into the table, so a ball outside the depth range takes the nearest
			// column.
			DmNeuMerker = false;
			if(MemDCIndex < 0)
				MemDCIndex = 0;
			else if(MemDCIndex >= PPMKgVw.Kgform_BmAnz)
				MemDCIndex = PPMKgVw.Kgform_BmAnz - 1;
			// Only a changed diameter replaces the bitmap; the current one is kept as BmKugelAlt
			// for one more change.
			if(Dm != PPMKgVw.KgDm[Kugelform][MemDCIndex])
			{
				DmAlt = Dm;
				Dm = PPMKgVw.KgDm[Kugelform][MemDCIndex];
				// The first sizing from 0 is not reported as a size change.
				if(DmAlt != 0)
					DmNeuMerker = true;
				if(BmKugelAlt != null)
					BmKugelAlt.Dispose();
				BmKugelAlt = BmKugel;
				BmKugel = new Bitmap(PPMKgVw.KgDm[Kugelform][MemDCIndex], PPMKgVw.KgDm[Kugelform][MemDCIndex]);
			}
		}



		/// <summary>
		/// Turns Pos into the screen position GrafikPos, and keeps the old one in GrafikPosAlt. Any
		/// exception is logged and leaves GrafikPos partly updated.
		/// </summary>
		public void  GrafikPos_3D()
		{
			try
			{
				GrafikPosAlt = GrafikPos;
				if(! (PPMGlobals.Raumrotation))
				{
					Rectangle SRLinie = new Rectangle();
					int L_Lkug = int.MinValue,Lkug = int.MinValue;

					// Box room: the screen frame at the ball's depth is interpolated between the
					// front frame ShowraumRect and the back frame ShowraumBodenRect. For example,
					// tops 0 and 100, showroom depth 200 and a ball 50 deep give a frame top of
					// 25.
					if(Pos.Z - Kugel_d_Decke >= PPMGlobals.SrD.ShowraumTiefe.X)
					{
						L_Lkug = Pos.Z - Kugel_d_Decke - PPMGlobals.SrD.ShowraumTiefe.X;
						SRLinie.Y = PPMGlobals.SrD.ShowraumRect.Top + L_Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Top - PPMGlobals.SrD.ShowraumRect.Top) / PPMGlobals.SrD.ShowraumTiefe.Y;
						SRLinie.X = PPMGlobals.SrD.ShowraumRect.Left + L_Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Left - PPMGlobals.SrD.ShowraumRect.Left) / PPMGlobals.SrD.ShowraumTiefe.Y;
						SRLinie.Height = PPMGlobals.SrD.ShowraumRect.Bottom - SRLinie.Y + L_Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Bottom - PPMGlobals.SrD.ShowraumRect.Bottom) / PPMGlobals.SrD.ShowraumTiefe.Y;
						SRLinie.Width = PPMGlobals.SrD.ShowraumRect.Right - SRLinie.X + L_Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Right - PPMGlobals.SrD.ShowraumRect.Right) / PPMGlobals.SrD.ShowraumTiefe.Y;
					}
					else
					{// Kugel ist außerhalb des Showraums.
						// A ball in front of the showroom is interpolated from depth 0 over the
						// full room depth instead.
						Lkug = Pos.Z - Kugel_d_Decke;
						SRLinie.Y = PPMGlobals.SrD.ShowraumRect.Top + Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Top - PPMGlobals.SrD.ShowraumRect.Top) / (PPMGlobals.Raumtiefe.Y - PPMGlobals.Raumtiefe.X);
						SRLinie.X = PPMGlobals.SrD.ShowraumRect.Left + Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Left - PPMGlobals.SrD.ShowraumRect.Left) / (PPMGlobals.Raumtiefe.Y - PPMGlobals.Raumtiefe.X);
						SRLinie.Height = PPMGlobals.SrD.ShowraumRect.Bottom - SRLinie.Y + Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Bottom - PPMGlobals.SrD.ShowraumRect.Bottom) / (PPMGlobals.Raumtiefe.Y - PPMGlobals.Raumtiefe.X);
						SRLinie.Width = PPMGlobals.SrD.ShowraumRect.Right - SRLinie.X + Lkug * (PPMGlobals.SrD.ShowraumBodenRect.Right - PPMGlobals.SrD.ShowraumRect.Right) / (PPMGlobals.Raumtiefe.Y - PPMGlobals.Raumtiefe.X);
					}
					// Places the ball in the interpolated frame in proportion to its place within
					// the front frame.
					GrafikPos.X = SRLinie.Left + (Pos.X - PPMGlobals.SrD.ShowraumRect.Left) * SRLinie.Width / PPMGlobals.SrD.ShowraumRect.Width;
					GrafikPos.Y = SRLinie.Top + (Pos.Y - PPMGlobals.SrD.ShowraumRect.Top) * SRLinie.Height / PPMGlobals.SrD.ShowraumRect.Height;
				}
				else
				{
					// Rotating room: shifts the ball by the graphics offset and then pulls it
					// toward the viewer point by a depth-dependent perspective factor.
					float Faktor;
					PointF Pos_XY = System.Drawing.PointF.Empty, Aenderung = System.Drawing.PointF.Empty;
					zenraTra.BASIS_GLOBALS.Point3D Mitte = PPMGlobals.SrD.ZuschauerPos;
					GrafikPos.X = Pos.X + PPMGlobals.SrD.SRGrafik_Versatz.X;
					GrafikPos.Y = Pos.Y + PPMGlobals.SrD.SRGrafik_Versatz.Y;
					// Faktor is 1 at the viewer depth and grows with depth, scaled by Raumfaktor.Z
					// and GRAFIKFAKTOR.
					Faktor = (float)(((Pos.Z - Kugel_d_Decke - Mitte.Z + PPMGlobals.SrD.Raumtiefe_dynamisch.X) * PPMGlobals.Raumfaktor.Z)) / (float)PPMGlobals.SrD.Raumtiefe_dynamisch.Y * PPMOBILE_GLOBALS.GRAFIKFAKTOR + 1f;
					Pos_XY.X = (float)(Pos.X - Mitte.X);
					Pos_XY.Y = (float)(Pos.Y - Mitte.Y);
					// Aenderung = d - d / Faktor. For example, 100 units from the viewer with
					// Faktor 2 gives 50, so the ball is drawn 50 units closer to the viewer point.
					Aenderung.X = Pos_XY.X - Pos_XY.X / Faktor;
					Aenderung.Y = Pos_XY.Y - Pos_XY.Y / Faktor;
					GrafikPos.X = GrafikPos.X - (int)Aenderung.X;
					GrafikPos.Y = GrafikPos.Y - (int)Aenderung.Y;
					// Keeps the whole drawn ball, of diameter Dm, inside the graphic limits.
					if(GrafikPos.X < PPMGlobals.SrD.SRPlgMinGrafik.X) GrafikPos.X = PPMGlobals.SrD.SRPlgMinGrafik.X;
					if(GrafikPos.X + Dm > PPMGlobals.SrD.SRPlgMaxGrafik.X) GrafikPos.X = PPMGlobals.SrD.SRPlgMaxGrafik.X - Dm;
					if(GrafikPos.Y < PPMGlobals.SrD.SRPlgMinGrafik.Y) GrafikPos.Y = PPMGlobals.SrD.SRPlgMinGrafik.Y;
					if(GrafikPos.Y + Dm > PPMGlobals.SrD.SRPlgMaxGrafik.Y) GrafikPos.Y = PPMGlobals.SrD.SRPlgMaxGrafik.Y - Dm;
				}
			}
			catch(Exception exc)
			{
				// Logs the exception and continues; the integer divisions above throw on
				// zero-sized frames or depths.
				BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
			}
		}


		/// <summary>
		/// One movement step: compute the move, trim it at walls, resolve ball and blocker contact,
		/// reflect at walls, then move. KgSchritt false keeps R at zero but still runs the contact
		/// tests.
		/// </summary>
		public void Daten(bool KgSchritt)
		{
			PPMKUGEL[] KgGetroffen = new PPMKUGEL[PPMGlobals.PPMKGGETROFFENMAX];

			if(KgSchritt)
				Position();
			else
				R.X = R.Y = R.Z = 0;
			// A first wall pass without reflection trims R, so the collision search box covers
			// only the reachable move.
			if(!PPMGlobals.Raumrotation)
				Wand_Test(false);
			// Getroffen may change Pos, R, Bb_v and the speed factor by ref, so this runs before
			// the final wall test.
			Kugel_Test(KgGetroffen);
			if(PPMGlobals.Mit_Blocker)
				Blocker_Test();
			else
				Block = false;
			// Flags already used by Position this step are cleared, so only changes found from
			// here on reach the next Position call.
			neue_Gradz.X = neue_Gradz.Y = neue_Gradz.Z = 0;
			Urteil(KgGetroffen);
			// The full wall test reflects Bb_v and can trim R again after collisions changed it.
			if(PPMGlobals.Raumrotation)
				Showraum_Test(true);
			else
				Wand_Test(true);
			// The only place where the step is applied to the position.
			Pos.X = Pos.X + R.X;
			Pos.Y = Pos.Y + R.Y;
			Pos.Z = Pos.Z + R.Z;
			// In the rotating room the ball is then clamped into the showroom bounding box.
			if(PPMGlobals.Raumrotation)
			{
				if(Pos.X < PPMGlobals.SrD.ShowraumPlgMin.X) Pos.X = PPMGlobals.SrD.ShowraumPlgMin.X;
				if(Pos.X + Kugel_d_Decke > PPMGlobals.SrD.ShowraumPlgMax.X) Pos.X = PPMGlobals.SrD.ShowraumPlgMax.X - Kugel_d_Decke;
				if(Pos.Y < PPMGlobals.SrD.ShowraumPlgMin.Y) Pos.Y = PPMGlobals.SrD.ShowraumPlgMin.Y;
				if(Pos.Y + Kugel_d_Decke > PPMGlobals.SrD.ShowraumPlgMax.Y) Pos.Y = PPMGlobals.SrD.ShowraumPlgMax.Y - Kugel_d_Decke;
				if(Pos.Z - Kugel_d_Decke < PPMGlobals.SrD.ShowraumPlgMin.Z) Pos.Z = PPMGlobals.SrD.ShowraumPlgMin.Z + Kugel_d_Decke;
				if(Pos.Z > PPMGlobals.SrD.ShowraumPlgMax.Z) Pos.Z = PPMGlobals.SrD.ShowraumPlgMax.Z;
			}
		}


		/// <summary>
		/// Turns speed and direction into the whole-unit move R. Fractions carry over in Rest, and
		/// Bb_v is left normalized.
		/// </summary>
		void Position()
		{
			float Betrag;
			// A new global direction replaces Bb_v and marks all axes new.
			if(PPMGlobals.neue_Ballbewegung)
			{
				Bb_v.X = PPMGlobals.Ballbewegung.X;
				Bb_v.Y = PPMGlobals.Ballbewegung.Y;
				Bb_v.Z = PPMGlobals.Ballbewegung.Z;
				// Sensor mode allows a zero direction, so the ball can stand still.
				if(Bb_v.X == 0f && Bb_v.Y == 0f && Bb_v.Z == 0f && !PPMGlobals.Bbw_BSSensor) Bb_v.X = 1f;
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
				neue_Gradz.X = neue_Gradz.Y = neue_Gradz.Z = 1;
			}
			// Sensor mode without ball contact treats Ballbewegung as acceleration added to Bb_v,
			// and speed then follows the length of Bb_v.
			if(PPMGlobals.Bbw_BSSensor && !(Kugelkontakt))
			{
				Bb_v.X = Bb_v.X + PPMGlobals.Ballbewegung.X;
				Bb_v.Y = Bb_v.Y + PPMGlobals.Ballbewegung.Y;
				Bb_v.Z = Bb_v.Z + PPMGlobals.Ballbewegung.Z;
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
				// The simulator uses a divisor of 2 instead of 12.
				if(!PPMGlobals.Bbw_BSSimulator)
					Betrag = (Bb_v_Betrag * PPMGlobals.Kugel_v) / 12f;
				else
					Betrag = (Bb_v_Betrag * PPMGlobals.Kugel_v) / 2f;
			}
			else
				Betrag = PPMKgVw.PPMobile.Kugelweg * PPMGlobals.Kugel_v;
			// The per-ball factor applies only outside sensor mode.
			if(PPMGlobals.Kv_impulsiv && !PPMGlobals.Bbw_BSSensor) Betrag = Betrag * KgZsImpulsiv;
			// While the room rotates, Wandimpulsiv multiplies the speed, or becomes the speed
			// itself when Kugel_v is 0 and the room turns.
			if(PPMGlobals.Raumrotation && PPMGlobals.Raumrotation_Impulsiv)
			{
				if(PPMGlobals.Kugel_v == 0 && PPMGlobals.Raumumdrehungen != 0)
					Betrag = Wandimpulsiv;
				else
					Betrag = Betrag * Wandimpulsiv;
				// The boost decays by 1 / PPM_Aufruf_Anz per step and never below 1; for example,
				// 50 calls lower it by 0.02 each step.
				Wandimpulsiv = Wandimpulsiv - 1f / PPMKgVw.PPMobile.PPM_Aufruf_Anz;
				if(Wandimpulsiv < 1f) Wandimpulsiv = 1f;
			}
			// Caps the speed at 2500, or at 250 in the rotating room.
			if(Betrag > 2500f || (PPMGlobals.Raumrotation && Betrag > 250f))
			{
				if(!PPMGlobals.Raumrotation)
					Betrag = Math.Min(Betrag, 2500f);
				else
					Betrag = Math.Min(Betrag, 250f);
			}
			// Gravity adds Sk_v to Bb_v; in sensor mode the Y and Z parts of Sk_v are swapped.
			if(PPMGlobals.Mit_Schwerkraft)
			{
				Schwerkraft();
				if(!PPMGlobals.Bbw_BSSensor)
				{
					Bb_v.X = Bb_v.X + Sk_v.X;
					Bb_v.Y = Bb_v.Y + Sk_v.Y;
					Bb_v.Z = Bb_v.Z + Sk_v.Z;
				}
				else
				{
					Bb_v.X = Bb_v.X + Sk_v.X;
					Bb_v.Y = Bb_v.Y + Sk_v.Z;
					Bb_v.Z = Bb_v.Z + Sk_v.Y;
				}
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
			}
			// Scales the unit direction to the speed and adds it to the carried fraction. Axes
			// marked new drop their old fraction first, so a reflection does not inherit a
			// leftover move.
			if(Betrag > 0f && Bb_v_Betrag > 0f)
			{
				if(neue_Gradz.X != 0) Rest.X = 0f;
				if(neue_Gradz.Y != 0) Rest.Y = 0f;
				if(neue_Gradz.Z != 0) Rest.Z = 0f;
				Bb_v.X = Betrag * Bb_v.X / Bb_v_Betrag;
				Bb_v.Y = Betrag * Bb_v.Y / Bb_v_Betrag;
				Bb_v.Z = Betrag * Bb_v.Z / Bb_v_Betrag;
				Rest.X = Rest.X + Bb_v.X;
				Rest.Y = Rest.Y + Bb_v.Y;
				Rest.Z = Rest.Z + Bb_v.Z;
			}
			// Truncation toward zero keeps the remainder. For example, speed 2.5 along (0.6, 0.8,
			// 0) gives (1.5, 2.0, 0), so R = (1, 2, 0) with 0.5 carried on X, and the next step
			// moves X by 2.
			R.X = (int)Rest.X;
			Rest.X -= R.X;
			R.Y = (int)Rest.Y;
			Rest.Y -= R.Y;
			R.Z = (int)Rest.Z;
			Rest.Z -= R.Z;
			// Brings Bb_v back to unit length after scaling.
			Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
			if(Bb_v_Betrag > 0f)
			{
				Bb_v.X = Bb_v.X / Bb_v_Betrag;
				Bb_v.Y = Bb_v.Y / Bb_v_Betrag;
				Bb_v.Z = Bb_v.Z / Bb_v_Betrag;
				Bb_v_Betrag = 1f;
			}
			// Without ball contact, a newly turned axis whose fraction stayed below one unit moves
			// one unit in its sign anyway. For example, a Rest.X of -0.4 becomes R.X = -1, so the
			// ball leaves a wall at once.
			if(! (Kugelkontakt))
			{
				if(R.X == 0 && neue_Gradz.X != 0 && Rest.X != 0f)
				{
					if(Rest.X > 0f)
					{
						R.X = 1;
						Rest.X = 0f;
					}
					else
					{
						R.X = -1;
						Rest.X = 0f;
					}
				}
				if(R.Y == 0 && neue_Gradz.Y != 0 && Rest.Y != 0f)
				{
					if(Rest.Y > 0f)
					{
						R.Y = 1;
						Rest.Y = 0f;
					}
					else
					{
						R.Y = -1;
						Rest.Y = 0f;
					}
				}
				if(R.Z == 0 && neue_Gradz.Z != 0 && Rest.Z != 0f)
				{
					if(Rest.Z > 0f)
					{
						R.Z = 1;
						Rest.Z = 0f;
					}
					else
					{
						R.Z = -1;
						Rest.Z = 0f;
					}
				}
			}
		}


		/// <summary>
		/// Computes the gravity velocity Sk_v from the time since the last restart, at most once
		/// per 10 ms; calls in between leave Sk_v at zero.
		/// </summary>
		void Schwerkraft()
		{
			int Jetzt = Environment.TickCount;

			// The first call after a restart request stamps the start time, so time counts from 0.
			if(Sk_Startzeit_Init)
			{
				SkPhysikStartzeit = Jetzt;
				Sk_Startzeit_Init = false;
			}
			if(Jetzt - CT_alt > 9)
			{
				// Elapsed milliseconds / 100. For example, 200 ms gives 2.
				float Sk_t = (float)(Jetzt - SkPhysikStartzeit)/100f;
				Sk_v.X = Sk_v.Y = Sk_t;
				Sk_v.X = Sk_v.X * PPMKgVw.PPMobile.Schwerkraftbasis;
				// Z gets the same size as X only in sensor mode or while moving in Z.
				if(PPMGlobals.Bbw_BSSensor || Bb_v.Z != 0f)
					Sk_v.Z = Sk_v.X;
				else
					Sk_v.Z = 0f;
				// Horizontal parts point the same way as the current motion, so they speed it up.
				if(Bb_v.X < 0f) Sk_v.X = -Sk_v.X;
				if(! (PPMGlobals.Bbw_BSSensor) && Bb_v.Z < 0f)
					Sk_v.Z = -Sk_v.Z;
				else if(PPMGlobals.Bbw_BSSensor && Bb_v.Y < 0f)
					Sk_v.Z = -Sk_v.Z;
				// Y grows as 0.5 × Schwerkraftbasis × t². For example, t = 2 and Schwerkraftbasis
				// 0.5 give X = 1 and Y = 1.
				Sk_v.Y = Sk_v.Y * Sk_v.Y;
				Sk_v.Y = Sk_v.Y * (0.5f * PPMKgVw.PPMobile.Schwerkraftbasis);
				CT_alt = Jetzt;
			}
			else
				Sk_v.X = Sk_v.Y = Sk_v.Z = 0f;
		}


		/// <summary>
		/// Wall test for the rotating room. Each pair of opposite walls is a plane given by a
		/// normal and a distance from the room center, and the pair shares one normal, negated for
		/// the far wall.
		/// </summary>
		void Showraum_Test(bool Volltest)
		{
			zenraTra.BASIS_GLOBALS.PointF3D Normale, Pos_OV;
			Wand = 0;
			Aus = false;

			// Takes the middle of the ball's face toward that wall after the tentative move,
			// relative to the room center.
			Pos_OV.X = Pos.X + R.X - PPMGlobals.Raummitte.X;
			Pos_OV.Y = Pos.Y + Kugel_d_Decke / 2 + R.Y - PPMGlobals.Raummitte.Y;
			Pos_OV.Z = Pos.Z - Kugel_d_Decke / 2 + R.Z - PPMGlobals.Raummitte.Z;
			Normale = PPMGlobals.SrD.SRWand_links_Normal_v;
			// A dot product with the normal, truncated to int, at or beyond the plane distance
			// means the move crosses that wall.
			if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) >= PPMGlobals.SrD.SRWand_links_v_Betrag)
			{
				// Points the X motion away from the wall and gives the face point before the move
				// to Showraum_Kontakt.
				if(Bb_v.X > 0f) Bb_v.X = -Bb_v.X;
				Pos_OV.X = Pos_OV.X - R.X;
				Pos_OV.Y = Pos_OV.Y - R.Y;
				Pos_OV.Z = Pos_OV.Z - R.Z;
				Wand = 1;
				neue_Gradz.X = 1;
				Showraum_Kontakt(Volltest, Pos_OV, Normale, PPMGlobals.SrD.SRWand_links_v_Betrag);
			}
			else
			{
				// The opposite wall is tested from the other face, one edge length further on,
				// against the negated normal.
				Pos_OV.X = Pos_OV.X + Kugel_d_Decke;
				Normale.X = -PPMGlobals.SrD.SRWand_links_Normal_v.X;
				Normale.Y = -PPMGlobals.SrD.SRWand_links_Normal_v.Y;
				Normale.Z = -PPMGlobals.SrD.SRWand_links_Normal_v.Z;
				if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) >= PPMGlobals.SrD.SRWand_links_v_Betrag)
				{
					if(Bb_v.X < 0f) Bb_v.X = -Bb_v.X;
					Pos_OV.X = Pos_OV.X - R.X;
					Pos_OV.Y = Pos_OV.Y - R.Y;
					Pos_OV.Z = Pos_OV.Z - R.Z;
					Wand = 2;
					neue_Gradz.X = 1;
					Showraum_Kontakt(Volltest, Pos_OV, Normale, PPMGlobals.SrD.SRWand_links_v_Betrag);
				}
			}
			// Same test for the top pair, probing the top face.
			Pos_OV.X = Pos.X + Kugel_d_Decke / 2 + R.X - PPMGlobals.Raummitte.X;
			Pos_OV.Y = Pos.Y + R.Y - PPMGlobals.Raummitte.Y;
			Pos_OV.Z = Pos.Z - Kugel_d_Decke / 2 + R.Z - PPMGlobals.Raummitte.Z;
			Normale = PPMGlobals.SrD.SRWand_oben_Normal_v;
			if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) >= PPMGlobals.SrD.SRWand_oben_v_Betrag)
			{
				if(Bb_v.Y > 0f) Bb_v.Y = -Bb_v.Y;
				Pos_OV.X = Pos_OV.X - R.X;
				Pos_OV.Y = Pos_OV.Y - R.Y;
				Pos_OV.Z = Pos_OV.Z - R.Z;
				Wand = 3;
				neue_Gradz.Y = 1;
				Showraum_Kontakt(Volltest, Pos_OV, Normale, PPMGlobals.SrD.SRWand_oben_v_Betrag);
			}
			else
			{
				Pos_OV.Y = Pos_OV.Y + Kugel_d_Decke;
				Normale.X = -PPMGlobals.SrD.SRWand_oben_Normal_v.X;
				Normale.Y = -PPMGlobals.SrD.SRWand_oben_Normal_v.Y;
				Normale.Z = -PPMGlobals.SrD.SRWand_oben_Normal_v.Z;
				if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) >= PPMGlobals.SrD.SRWand_oben_v_Betrag)
				{
					if(Bb_v.Y < 0f) Bb_v.Y = -Bb_v.Y;
					Pos_OV.X = Pos_OV.X - R.X;
					Pos_OV.Y = Pos_OV.Y - R.Y;
					Pos_OV.Z = Pos_OV.Z - R.Z;
					Wand = 4;
					neue_Gradz.Y = 1;
					Showraum_Kontakt(Volltest, Pos_OV, Normale, PPMGlobals.SrD.SRWand_oben_v_Betrag);
					// Contact with the wall opposite the top restarts gravity time outside sensor
					// mode.
					if(!PPMGlobals.Bbw_BSSensor) Sk_Startzeit_Init = true;
				}
			}
			// Same test for the front pair, probing the front face Pos.Z - Kugel_d_Decke.
			Pos_OV.X = Pos.X + Kugel_d_Decke / 2 + R.X - PPMGlobals.Raummitte.X;
			Pos_OV.Y = Pos.Y + Kugel_d_Decke / 2 + R.Y - PPMGlobals.Raummitte.Y;
			Pos_OV.Z = Pos.Z - Kugel_d_Decke + R.Z - PPMGlobals.Raummitte.Z;
			Normale = PPMGlobals.SrD.SRWand_vorne_Normal_v;
			if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) >= PPMGlobals.SrD.SRWand_vorne_v_Betrag)
			{
				// In blocker mode, reaching the front without a block marks the ball as out and
				// records no wall.
				if(PPMGlobals.Mit_Blocker && !Block)
					Aus = true;
				if(Bb_v.Z > 0f) Bb_v.Z = -Bb_v.Z;
				Pos_OV.X = Pos_OV.X - R.X;
				Pos_OV.Y = Pos_OV.Y - R.Y;
				Pos_OV.Z = Pos_OV.Z - R.Z;
				if(!Aus)
				{
					Wand = 6;
					neue_Gradz.Z = 1;
				}
				Showraum_Kontakt(Volltest, Pos_OV, Normale, PPMGlobals.SrD.SRWand_vorne_v_Betrag);
			}
			else
			{
				// The back wall probes the back face Pos.Z.
				Pos_OV.Z = Pos_OV.Z + Kugel_d_Decke;
				Normale.X = -PPMGlobals.SrD.SRWand_vorne_Normal_v.X;
				Normale.Y = -PPMGlobals.SrD.SRWand_vorne_Normal_v.Y;
				Normale.Z = -PPMGlobals.SrD.SRWand_vorne_Normal_v.Z;
				if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) >= PPMGlobals.SrD.SRWand_vorne_v_Betrag)
				{
					if(Bb_v.Z < 0f) Bb_v.Z = -Bb_v.Z;
					Pos_OV.X = Pos_OV.X - R.X;
					Pos_OV.Y = Pos_OV.Y - R.Y;
					Pos_OV.Z = Pos_OV.Z - R.Z;
					Wand = 5;
					neue_Gradz.Z = 1;
					Showraum_Kontakt(Volltest, Pos_OV, Normale, PPMGlobals.SrD.SRWand_vorne_v_Betrag);
					// In sensor mode, back wall contact restarts gravity time.
					if(PPMGlobals.Bbw_BSSensor) Sk_Startzeit_Init = true;
				}
			}
		}


		/// <summary>
		/// Moves the ball up to a rotated wall and, for a full test, reflects its direction and may
		/// raise Wandimpulsiv.
		/// </summary>
		void Showraum_Kontakt(bool Volltest, zenraTra.BASIS_GLOBALS.PointF3D OV_Pos, zenraTra.BASIS_GLOBALS.PointF3D SRW_Normal, float SRW_Normal_Betrag)
		{
			zenraTra.BASIS_GLOBALS.PointF3D Verlotv, SRW_Normalx;
			float OV_Pos_Betrag;
			zenraTra.BASIS_GLOBALS.PointF3D Reflex_v;
			zenraTra.BASIS_GLOBALS.PointF3D Projektion = OV_Pos;
			double t;
			double Winkel, x;
			Winkel = 0.5d;
			// Makes Bb_v unit length before it is used as a scale factor.
			if(Bb_v_Betrag != 1f)
			{
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
				Bb_v.X = Bb_v.X / Bb_v_Betrag;
				Bb_v.Y = Bb_v.Y / Bb_v_Betrag;
				Bb_v.Z = Bb_v.Z / Bb_v_Betrag;
				Bb_v_Betrag = 1f;
			}

			// Unit vector from the room center toward the ball's face point.
			OV_Pos_Betrag = (float)Math.Sqrt(OV_Pos.X * OV_Pos.X + OV_Pos.Y * OV_Pos.Y + OV_Pos.Z * OV_Pos.Z);
			Verlotv.X = OV_Pos.X / OV_Pos_Betrag;
			Verlotv.Y = OV_Pos.Y / OV_Pos_Betrag;
			Verlotv.Z = OV_Pos.Z / OV_Pos_Betrag;
			// Distance along that ray to the wall plane; Projektion is where the ray from the
			// center through the ball meets the wall.
			t = (SRW_Normal_Betrag) / (Verlotv.X * SRW_Normal.X + Verlotv.Y * SRW_Normal.Y + Verlotv.Z * SRW_Normal.Z);
			Projektion.X = (float)(t * Verlotv.X);
			Projektion.Y = (float)(t * Verlotv.Y);
			Projektion.Z = (float)(t * Verlotv.Z);
			// Each move component covers the gap to the wall, scaled by the size of the direction
			// component. A zero component still moves the full gap when the room spins about
			// another axis.
			if(Bb_v.X != 0f)
				R.X = (int)((Projektion.X - OV_Pos.X) * System.Math.Abs(Bb_v.X));
			else if(PPMGlobals.Raumumdrehungen != 0)
			{
				if(PPMGlobals.SrD.ShowraumB_v.Y != 0f || PPMGlobals.SrD.ShowraumB_v.Z != 0f)
					R.X = (int)(Projektion.X - OV_Pos.X);
			}
			if(Bb_v.Y != 0f)
				R.Y = (int)((Projektion.Y - OV_Pos.Y) * System.Math.Abs(Bb_v.Y));
			else if(PPMGlobals.Raumumdrehungen != 0)
			{
				if(PPMGlobals.SrD.ShowraumB_v.X != 0f || PPMGlobals.SrD.ShowraumB_v.Z != 0f)
					R.Y = (int)(Projektion.Y - OV_Pos.Y);
			}
			if(Bb_v.Z != 0f)
				R.Z = (int)((Projektion.Z - OV_Pos.Z) * System.Math.Abs(Bb_v.Z));
			else if(PPMGlobals.Raumumdrehungen != 0)
			{
				if(PPMGlobals.SrD.ShowraumB_v.X != 0f || PPMGlobals.SrD.ShowraumB_v.Y != 0f)
					R.Z = (int)(Projektion.Z - OV_Pos.Z);
			}
			// Reflection: x is the cosine between Bb_v and the inward normal, kept in [-1, 1] for
			// Asin.
			if(Volltest)
			{
				SRW_Normalx.X = -SRW_Normal.X;
				SRW_Normalx.Y = -SRW_Normal.Y;
				SRW_Normalx.Z = -SRW_Normal.Z;
				x = Bb_v.X * SRW_Normalx.X + Bb_v.Y * SRW_Normalx.Y + Bb_v.Z * SRW_Normalx.Z;
				if(x < -1d)
					x = -1d;
				else if(x > 1d)
					x = 1d;
				// Since cos(2·asin x) = 1 - 2x², t equals 2|x|, so Bb_v gains 2|x| along the
				// inward normal. For example, an inward normal (-1, 0, 0) and Bb_v (0.6, 0.8, 0)
				// give x = -0.6 and t = 1.2, and Bb_v becomes (-0.6, 0.8, 0).
				Winkel = 2d * Math.Asin(x);
				t = Math.Sqrt(2d - 2d * Math.Cos(Winkel));
				Bb_v.X = (float)(t * SRW_Normalx.X + Bb_v.X);
				Bb_v.Y = (float)(t * SRW_Normalx.Y + Bb_v.Y);
				Bb_v.Z = (float)(t * SRW_Normalx.Z + Bb_v.Z);
				Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
				// Impulsive rotation: the contact point's side relative to the spin decides
				// whether the boost is set anew or a quarter of it is added.
				if(PPMGlobals.Raumrotation_Impulsiv)
				{
					// A vector in the X/Y plane at right angles to the normal; its dot product
					// with the face point gives the side.
					Reflex_v.X = SRW_Normalx.Y;
					Reflex_v.Y = -SRW_Normalx.X;
					Reflex_v.Z = SRW_Normalx.Z;
					// For example, Ergebnis 8, Vergleich 100 and Spielfeld_d 400 set the boost to
					// 1 + 2 = 3, or add 0.5 in the other case.
					float Ergebnis = (PPMGlobals.Raumumdrehungen * 4) * PPMOBILE_GLOBALS.SHOWRAUM_U_PRO_S;
					float Vergleich = OV_Pos.X * Reflex_v.X + OV_Pos.Y * Reflex_v.Y + OV_Pos.Z * Reflex_v.Z;
					if(Vergleich >= 0f && PPMGlobals.SrD.Drehrichtung)
					{
						Wandimpulsiv = 1f + (Ergebnis * Vergleich / PPMGlobals.Spielfeld_d);
					}
					else if(Vergleich >= 0f && !(PPMGlobals.SrD.Drehrichtung))
					{
						Wandimpulsiv = Wandimpulsiv + (Ergebnis * Vergleich / PPMGlobals.Spielfeld_d / 4f);
					}
					else if(Vergleich < 0f && PPMGlobals.SrD.Drehrichtung)
					{
						Wandimpulsiv = Wandimpulsiv + (Ergebnis * -Vergleich / PPMGlobals.Spielfeld_d / 4f);
					}
					else if(Vergleich < 0f && !(PPMGlobals.SrD.Drehrichtung))
					{
						Wandimpulsiv = 1f + (Ergebnis * -Vergleich / PPMGlobals.Spielfeld_d);
					}
					if(Wandimpulsiv < 1f) Wandimpulsiv = 1f;
				}
			}
		}


		/// <summary>
		/// Reports whether any face of the ball lies beyond one of the given walls of the drawn
		/// showroom, tested like Showraum_Test but with a strict comparison and the graphics offset
		/// removed from the center.
		/// </summary>
		public bool SRGrafikwand_Test(zenraTra.BASIS_GLOBALS.PointF3D Showraummitte_v, zenraTra.BASIS_GLOBALS.PointF3D SRWand_links_Normal_v, zenraTra.BASIS_GLOBALS.PointF3D SRWand_oben_Normal_v, zenraTra.BASIS_GLOBALS.PointF3D SRWand_vorne_Normal_v, float SRWand_links_v_Betrag, float SRWand_oben_v_Betrag, float SRWand_vorne_v_Betrag)
		{
			zenraTra.BASIS_GLOBALS.PointF3D Normale, Pos_OV;
			// Moves the showroom center by the graphics offset.
			zenraTra.BASIS_GLOBALS.PointF3D SR_Mitte = Showraummitte_v - PPMGlobals.SrD.SRGrafik_Versatz;
			nicht_im_Showraum = false;

			Pos_OV.X = Pos.X - SR_Mitte.X;
			Pos_OV.Y = Pos.Y + Kugel_d_Decke / 2 - SR_Mitte.Y;
			Pos_OV.Z = Pos.Z - Kugel_d_Decke / 2 - SR_Mitte.Z;
			Normale = SRWand_links_Normal_v;
			// A face beyond the wall plane means the ball is not in the showroom.
			if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) > SRWand_links_v_Betrag)
				nicht_im_Showraum = true;
			else
			{
				Pos_OV.X = Pos_OV.X + Kugel_d_Decke;
				Normale.X = -SRWand_links_Normal_v.X;
				Normale.Y = -SRWand_links_Normal_v.Y;
				Normale.Z = -SRWand_links_Normal_v.Z;
				if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) > SRWand_links_v_Betrag)
					nicht_im_Showraum = true;
			}
			// Returns as soon as one wall pair fails; later pairs are not tested.
			if(nicht_im_Showraum)
				return true;
			Pos_OV.X = Pos.X + Kugel_d_Decke / 2 - SR_Mitte.X;
			Pos_OV.Y = Pos.Y - SR_Mitte.Y;
			Pos_OV.Z = Pos.Z - Kugel_d_Decke / 2 - SR_Mitte.Z;
			Normale = SRWand_oben_Normal_v;
			if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) > SRWand_oben_v_Betrag)
				nicht_im_Showraum = true;
			else
			{
				Pos_OV.Y = Pos_OV.Y + Kugel_d_Decke;
				Normale.X = -SRWand_oben_Normal_v.X;
				Normale.Y = -SRWand_oben_Normal_v.Y;
				Normale.Z = -SRWand_oben_Normal_v.Z;
				if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) > SRWand_oben_v_Betrag)
					nicht_im_Showraum = true;
			}
			if(nicht_im_Showraum)
				return true;
			Pos_OV.X = Pos.X + Kugel_d_Decke / 2 - SR_Mitte.X;
			Pos_OV.Y = Pos.Y + Kugel_d_Decke / 2 - SR_Mitte.Y;
			Pos_OV.Z = Pos.Z - Kugel_d_Decke - SR_Mitte.Z;
			Normale = SRWand_vorne_Normal_v;
			if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) > SRWand_vorne_v_Betrag)
				nicht_im_Showraum = true;
			else
			{
				Pos_OV.Z = Pos_OV.Z + Kugel_d_Decke;
				Normale.X = -SRWand_vorne_Normal_v.X;
				Normale.Y = -SRWand_vorne_Normal_v.Y;
				Normale.Z = -SRWand_vorne_Normal_v.Z;
				if((int)(Normale.X * Pos_OV.X + Normale.Y * Pos_OV.Y + Normale.Z * Pos_OV.Z) > SRWand_vorne_v_Betrag)
					nicht_im_Showraum = true;
			}
			// Also left in nicht_im_Showraum for the caller.
			return nicht_im_Showraum;
		}


		/// <summary>
		/// Wall test for the box room. R is cut so the ball stops exactly at a wall. A full test
		/// also reflects the direction, and in blocker mode passing the front sets Aus.
		/// </summary>
		void Wand_Test(bool Volltest)
		{
			// The original move, used to keep the direction when a component is cut.
			zenraTra.BASIS_GLOBALS.Point3D R_alt = R;
			Wand = 0;
			Aus = false;
			// Left wall: X is cut to the wall, and Y and Z shrink in the same ratio unless in
			// sensor mode. For example, Pos.X 105, Left 100 and R (-10, 4, 0) give R.X = -5 and
			// R.Y = 2.
			if(Pos.X + R.X <= PPMGlobals.KugelRect.Left)
			{
				R.X = PPMGlobals.KugelRect.Left - Pos.X;
				if(R_alt.X != 0 && !PPMGlobals.Bbw_BSSensor)
				{
					// Later axes rescale from R_alt again, so when several walls are hit the last
					// cut decides the other components.
					R.Y = (R.X * R_alt.Y) / R_alt.X;
					R.Z = (R.X * R_alt.Z) / R_alt.X;
				}
				if(Volltest)
				{
					Wand = 1;
					Bb_v.X = -Bb_v.X;
					neue_Gradz.X = 1;
				}
			}
			else if(Pos.X + R.X + Kugel_d_Decke >= PPMGlobals.KugelRect.Right)
			{
				R.X = PPMGlobals.KugelRect.Right - Pos.X - Kugel_d_Decke;
				if(R_alt.X != 0 && !PPMGlobals.Bbw_BSSensor)
				{
					R.Y = (R.X * R_alt.Y) / R_alt.X;
					R.Z = (R.X * R_alt.Z) / R_alt.X;
				}
				if(Volltest)
				{
					Wand = 2;
					Bb_v.X = -Bb_v.X;
					neue_Gradz.X = 1;
				}
			}
			// Top and bottom walls work like the X pair; bottom contact restarts gravity time
			// outside sensor mode.
			if(Pos.Y + R.Y <= PPMGlobals.KugelRect.Top)
			{
				R.Y = PPMGlobals.KugelRect.Top - Pos.Y;
				if(R_alt.Y != 0 && !PPMGlobals.Bbw_BSSensor)
				{
					R.X = (R.Y * R_alt.X) / R_alt.Y;
					R.Z = (R.Y * R_alt.Z) / R_alt.Y;
				}
				if(Volltest)
				{
					Wand = 3;
					Bb_v.Y = -Bb_v.Y;
					neue_Gradz.Y = 1;
				}
			}
			else if(Pos.Y + R.Y + Kugel_d_Decke >= PPMGlobals.KugelRect.Bottom)
			{
				R.Y = PPMGlobals.KugelRect.Bottom - Pos.Y - Kugel_d_Decke;
				if(R_alt.Y != 0 && !PPMGlobals.Bbw_BSSensor)
				{
					R.X = (R.Y * R_alt.X) / R_alt.Y;
					R.Z = (R.Y * R_alt.Z) / R_alt.Y;
				}
				if(Volltest)
				{
					Wand = 4;
					Bb_v.Y = -Bb_v.Y;
					neue_Gradz.Y = 1;
					if(!PPMGlobals.Bbw_BSSensor) Sk_Startzeit_Init = true;
				}
			}
			// Back wall: the back face Pos.Z may not pass Raumtiefe.Y.
			if(Pos.Z + R.Z >= PPMGlobals.Raumtiefe.Y)
			{
				R.Z = PPMGlobals.Raumtiefe.Y - Pos.Z;
				if(R_alt.Z != 0 && !PPMGlobals.Bbw_BSSensor)
				{
					R.X = (R.Z * R_alt.X) / R_alt.Z;
					R.Y = (R.Z * R_alt.Y) / R_alt.Z;
				}
				if(Volltest)
				{
					Wand = 5;
					Bb_v.Z = -Bb_v.Z;
					neue_Gradz.Z = 1;
					if(PPMGlobals.Bbw_BSSensor) Sk_Startzeit_Init = true;
				}
			}
			// Front: the front face may not go below 0.
			if(Pos.Z + R.Z - Kugel_d_Decke <= 0)
			{
				R.Z = Kugel_d_Decke - Pos.Z;
				if(R_alt.Z != 0 && !PPMGlobals.Bbw_BSSensor)
				{
					R.X = (R.Z * R_alt.X) / R_alt.Z;
					R.Y = (R.Z * R_alt.Y) / R_alt.Z;
				}
				if(Volltest)
				{
					// With a blocker the front does not reflect; the ball is out unless
					// Blocker_Test found a block this step.
					if(PPMGlobals.Mit_Blocker)
					{
						if(!Block)
							Aus = true;
					}
					else
					{
						Wand = 6;
						Bb_v.Z = -Bb_v.Z;
						neue_Gradz.Z = 1;
					}
				}
			}
			// For the pre-test, a ball pinned against walls on every axis keeps its full intended
			// move, so the collision search still covers it.
			if(! (Volltest))
			{
				if(R.X == 0 && R.Y == 0 && R.Z == 0)
					R = R_alt;
			}
		}


		/// <summary>
		/// Finds the balls in the ball's path and passes them to the collision handler.
		/// </summary>
		void Kugel_Test(PPMKUGEL[] KgGetroffen)
		{
			Point PunktZ = new Point(Pos.Z - Kugel_d_Decke, Pos.Z);
			Rectangle TestRect = new Rectangle(Pos.X, Pos.Y, Kugel_d_Decke, Kugel_d_Decke);

			// A positive move widens the box to cover start and end; a negative move shifts it to
			// the end. For example, X 50 with edge 20 gives 50–75 for R.X 5, or 45–65 for R.X -5.
			if(R.X > 0)
				TestRect.Width = TestRect.Width + R.X;
			else
				TestRect.X = TestRect.X + R.X;
			if(R.Y > 0)
				TestRect.Height = TestRect.Height + R.Y;
			else
				TestRect.Y = TestRect.Y + R.Y;
			// The Z range is changed the same way on its near or far end.
			if(R.Z > 0)
				PunktZ.Y = PunktZ.Y + R.Z;
			else
				PunktZ.X = PunktZ.X + R.Z;
			Kugelkontakt = false;
			// Collects every hit, so the array from Daten must hold PPMKGGETROFFENMAX - 1 hits
			// plus the null.
			if(RectTest(TestRect, PunktZ, true, PPMKgVw.First, KgGetroffen, this))
			{
				// Forgets the previous partner once it is no longer among the hits.
				if(KgZsst_vorher != null)
				{
					int Kz = 0;
					for(; KgGetroffen[Kz] != null && KgGetroffen[Kz] != KgZsst_vorher; Kz ++);
					if(KgGetroffen[Kz] == null)  KgZsst_vorher = null;
				}
				// The handler may change the position, move, direction, speed and partner; the hit
				// list it leaves sets Kugelkontakt.
				PPMKgVw.PPMKgZsst.Getroffen(KgGetroffen, Kugel_d_Decke, ref Pos, ref R, ref Bb_v, ref Bb_v_Betrag, ref KgZsImpulsiv, 10, ref KgZsst_vorher);
				if(KgGetroffen[0] != null)
					Kugelkontakt = true;
			}
			else KgZsst_vorher = null;
		}


		/// <summary>
		/// Checks whether this step takes the ball's front face to Z 0 or below over the blocker
		/// rectangle, and if so, stops it there and gives it a new direction.
		/// </summary>
		void Blocker_Test()
		{
			Rectangle TestRect = new Rectangle(Pos.X, Pos.Y, Kugel_d_Decke, Kugel_d_Decke);
			Point Bl_Mitte = System.Drawing.Point.Empty;
			int Kugel_z = Pos.Z - Kugel_d_Decke;

			// Builds the swept box as in Kugel_Test.
			if(R.X > 0)
				TestRect.Width = TestRect.Width + R.X;
			else
				TestRect.X = TestRect.X + R.X;
			if(R.Y > 0)
				TestRect.Height = TestRect.Height + R.Y;
			else
				TestRect.Y = TestRect.Y + R.Y;
			Kugel_z += R.Z;
			// After a block the test is one unit stricter, so a ball resting at Z 0 on the blocker
			// is not blocked again.
			if(Block) Kugel_z ++;
			Block = false;
			// The blocker is the rectangle at Blocker_Pos of size BlGr on the front plane; edges
			// count as contact.
			if(Kugel_z <= 0 &&  TestRect.Bottom >= PPMGlobals.Blocker_Pos.Y && TestRect.Top <= PPMGlobals.Blocker_Pos.Y + PPMGlobals.BlGr.Y && TestRect.Right >= PPMGlobals.Blocker_Pos.X && TestRect.Left <= PPMGlobals.Blocker_Pos.X + PPMGlobals.BlGr.X)
			{
				int Rz_alt = R.Z;
				// With no Z motion the X/Y move is dropped. Otherwise R shrinks so the front face
				// lands on Z 0. For example, Pos.Z 30, edge 20 and R (6, 3, -20) become (3, 1,
				// -10).
				if(R.Z == 0)
				{
					R.X = 0;
					R.Y = 0;
				}
				else
				{
					R.Z = -Pos.Z + Kugel_d_Decke;
					R.X = (R.Z * R.X) / Rz_alt;
					R.Y = (R.Z * R.Y) / Rz_alt;
				}
				TestRect.X = Pos.X + R.X;
				TestRect.Width = Kugel_d_Decke;
				TestRect.Y = Pos.Y + R.Y;
				TestRect.Height = Kugel_d_Decke;
				// Re-tests the landing spot without sweep, so only a ball that lands on the
				// blocker is blocked.
				if(TestRect.Bottom >= PPMGlobals.Blocker_Pos.Y && TestRect.Top <= PPMGlobals.Blocker_Pos.Y + PPMGlobals.BlGr.Y && TestRect.Right >= PPMGlobals.Blocker_Pos.X && TestRect.Left <= PPMGlobals.Blocker_Pos.X + PPMGlobals.BlGr.X)
				{
					Block = true;
					// Offset of the ball's far corner from the blocker origin; at the blocker's
					// center it equals (BlGr + Kugel_d_Decke) / 2 on each axis.
					Bl_Mitte.X = Pos.X + R.X + Kugel_d_Decke - PPMGlobals.Blocker_Pos.X;
					Bl_Mitte.Y = Pos.Y + R.Y + Kugel_d_Decke - PPMGlobals.Blocker_Pos.Y;
					Blocker_Winkel(Bl_Mitte);
				}
			}
		}


		/// <summary>
		/// Sets a new unit direction from where the ball meets the blocker: X and Y follow the
		/// offset from the blocker's center, and Z is positive.
		/// </summary>
		void Blocker_Winkel(Point KBPos)
		{
			// X and Y are offsets from the center of the contact range.
			Bb_v.X = KBPos.X - (PPMGlobals.BlGr.X + Kugel_d_Decke) / 2;
			Bb_v.Y = KBPos.Y - (PPMGlobals.BlGr.Y + Kugel_d_Decke) / 2;
			Bb_v.Z = KBPos.Y;
			// Z is KBPos.Y, capped at the half range. For example, BlGr (60, 20), edge 20 and
			// KBPos (50, 25) give (10, 5, 20), about (0.44, 0.22, 0.87) after normalizing.
			if(Bb_v.Z > (PPMGlobals.BlGr.Y + Kugel_d_Decke) / 2)
				Bb_v.Z = Bb_v.Z - (KBPos.Y - (PPMGlobals.BlGr.Y + Kugel_d_Decke) / 2);
			Bb_v_Betrag = (float)Math.Sqrt(Bb_v.X * Bb_v.X + Bb_v.Y * Bb_v.Y + Bb_v.Z * Bb_v.Z);
			Bb_v.X = Bb_v.X / Bb_v_Betrag;
			Bb_v.Y = Bb_v.Y / Bb_v_Betrag;
			Bb_v.Z = Bb_v.Z / Bb_v_Betrag;
			Bb_v_Betrag = 1f;
		}


		/// <summary>
		/// After contact, marks all axes new for this ball and every ball it hit. In impulsive mode
		/// it mixes rotation factors, and it records partners for the next collision.
		/// </summary>
		void Urteil(PPMKUGEL[] KgGetroffen)
		{
			int Kz = 0;
			zenraTra.BASIS_GLOBALS.PointF3D rf = new zenraTra.BASIS_GLOBALS.PointF3D();

			if(Block)
				neue_Gradz.X = neue_Gradz.Y = neue_Gradz.Z = 1;
			if(Kugelkontakt)
			{
				neue_Gradz.X = neue_Gradz.Y = neue_Gradz.Z = 1;
				// The loop ends at the null terminator, and Kz is then the number of hits.
				for(; KgGetroffen[Kz] != null; Kz ++)
				{
					KgGetroffen[Kz].neue_Gradz.X = 1;
					KgGetroffen[Kz].neue_Gradz.Y = 1;
					KgGetroffen[Kz].neue_Gradz.Z = 1;
					// Adds this ball's rotation factor to the hit ball's, each axis clamped to
					// that ball's plus or minus RfBasisbetrag.
					if(PPMGlobals.Kv_impulsiv)
					{
						// rf is read from each hit ball before its update, so after the loop it
						// comes from the last hit.
						rf = KgGetroffen[Kz].Rotationsfaktor;
						KgGetroffen[Kz].Rotationsfaktor.X = KgGetroffen[Kz].Rotationsfaktor.X + Rotationsfaktor.X;
						if(KgGetroffen[Kz].Rotationsfaktor.X > KgGetroffen[Kz].RfBasisbetrag)
							KgGetroffen[Kz].Rotationsfaktor.X = KgGetroffen[Kz].RfBasisbetrag;
						else if(KgGetroffen[Kz].Rotationsfaktor.X < -KgGetroffen[Kz].RfBasisbetrag)
							KgGetroffen[Kz].Rotationsfaktor.X = -KgGetroffen[Kz].RfBasisbetrag;
						KgGetroffen[Kz].Rotationsfaktor.Y = KgGetroffen[Kz].Rotationsfaktor.Y + Rotationsfaktor.Y;
						if(KgGetroffen[Kz].Rotationsfaktor.Y > KgGetroffen[Kz].RfBasisbetrag)
							KgGetroffen[Kz].Rotationsfaktor.Y = KgGetroffen[Kz].RfBasisbetrag;
						else if(KgGetroffen[Kz].Rotationsfaktor.Y < -KgGetroffen[Kz].RfBasisbetrag)
							KgGetroffen[Kz].Rotationsfaktor.Y = -KgGetroffen[Kz].RfBasisbetrag;
						KgGetroffen[Kz].Rotationsfaktor.Z = KgGetroffen[Kz].Rotationsfaktor.Z + Rotationsfaktor.Z;
						if(KgGetroffen[Kz].Rotationsfaktor.Z > KgGetroffen[Kz].RfBasisbetrag)
							KgGetroffen[Kz].Rotationsfaktor.Z = KgGetroffen[Kz].RfBasisbetrag;
						else if(KgGetroffen[Kz].Rotationsfaktor.Z < -KgGetroffen[Kz].RfBasisbetrag)
							KgGetroffen[Kz].Rotationsfaktor.Z = -KgGetroffen[Kz].RfBasisbetrag;
					}
				}
				// This ball takes the last hit ball's earlier factor, clamped to its own limit.
				if(PPMGlobals.Kv_impulsiv)
				{
					Rotationsfaktor.X = Rotationsfaktor.X + rf.X;
					if(Rotationsfaktor.X > RfBasisbetrag)
						Rotationsfaktor.X = RfBasisbetrag;
					else if(Rotationsfaktor.X < -RfBasisbetrag)
						Rotationsfaktor.X = -RfBasisbetrag;
					Rotationsfaktor.Y = Rotationsfaktor.Y + rf.Y;
					if(Rotationsfaktor.Y > RfBasisbetrag)
						Rotationsfaktor.Y = RfBasisbetrag;
					else if(Rotationsfaktor.Y < -RfBasisbetrag)
						Rotationsfaktor.Y = -RfBasisbetrag;
					Rotationsfaktor.Z = Rotationsfaktor.Z + rf.Z;
					if(Rotationsfaktor.Z > RfBasisbetrag)
						Rotationsfaktor.Z = RfBasisbetrag;
					else if(Rotationsfaktor.Z < -RfBasisbetrag)
						Rotationsfaktor.Z = -RfBasisbetrag;
				}
				// Without a remembered partner, the last hit becomes the partner, and every hit
				// ball records this ball as its partner.
				if(KgZsst_vorher == null && Kz > 0)
				{
					KgZsst_vorher = KgGetroffen[Kz - 1];
					Kz = 0;
					for(; KgGetroffen[Kz] != null; Kz ++)
						KgGetroffen[Kz].KgZsst_vorher = this;
				}
			}
		}
	}//---Ende der Klasse PPMKUGEL.
}//---Ende des Namensraums PPM.
