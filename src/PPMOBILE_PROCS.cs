/*
 * Sets up and drives one animation window: sound start, brushes and pens, play-area geometry and
 * depth, mouse and keyboard input, limits on sizes and counts, and loading and saving its settings
 * to a text file. All state lives in the shared PPMGlobals and BGlobals objects, which other
 * classes also read. Groessen derives the rectangles and depth from the current client size and
 * calls Kugelbegrenzung before using the depth factor, because that method may lower it. PPM_Datei
 * reads each setting through GetPPInt and then calls Groessen so the loaded values take effect, or
 * writes each setting through WritePPString, which reads and rewrites the whole file once per key.
 * Methods that change shared geometry bracket their work with ThreadSynchroStart and
 * ThreadSynchroEnde.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;


namespace PPM
{
	/// <summary>
	/// Definition einer Klasse für das Hauptprogramm
	/// </summary>
	[CLSCompliant( true )]
    public class PPMOBILE_PROCS
    {
        // Referenz auf Objekt der Klasse mit allen grafischen Basisinformationen
        private readonly zenraTra.BASISPROJEKT BPrj;

        /// <summary>
        /// Shared framework state, such as language index, pause flags, status strip, menus and the
        /// drawing bitmap.
        /// </summary>
        private readonly zenraTra.BASIS_GLOBALS BGlobals;
        /// <summary>
        /// Shared animation state that every method here reads and writes; the constructor does not
        /// copy it, so changes are seen by all holders of the same object.
        /// </summary>
        private readonly PPMOBILE_GLOBALS PPMGlobals;

        /// <summary>
        /// Klassen-Constructor
        /// </summary>
        public PPMOBILE_PROCS( zenraTra.BASIS_GLOBALS BasisGlobals, PPMOBILE_GLOBALS PPMobileGlobals )
        {
            //  Referenzen in die Klasse legen
            BGlobals = BasisGlobals;
            // BPrj is taken from BGlobals, so both fields refer to the same project object and its
            // screen mapping, client rectangle and exception logger.
            BPrj = BGlobals.BPrj;
            PPMGlobals = PPMobileGlobals;
        }

        /// <summary>
        /// Has the same parameter list as DSound.PPMKlangthema, so that call can be started with
        /// BeginInvoke instead of blocking the caller.
        /// </summary>
        private delegate void PPMKlangthema_Delegate( Rectangle Spielfeld, Point Raumtiefe, int Thema, bool Klang3D );


		/// <summary>
		/// Aktionen, die vom Helfer zu starten und auszuführen sind.
		/// </summary>
        public void Aufbauen()
        {
            // Any exception in the setup below is passed to Ausnahmeprotokollierung and not
            // rethrown; the steps after the failing one are then skipped, so the brushes and pens
            // may stay unset.
            try
			{
				//	-----	Eingabe-Code	-----


                if ( PPMGlobals.DSound == null || !PPMGlobals.DSound.DirectSoundOK )
                {
                    // Warns with a sound and a message box when there is no sound object or it
                    // reports that DirectSound is not usable.
                    SystemSounds.Exclamation.Play();

                    // The text tables are indexed as [User_Language - 1, n], so User_Language must
                    // be 1 or more; a value of 0 would index row -1 and throw.
                    MessageBox.Show( PPM_TEXTE.MessageBoxTexte2[ BGlobals.User_Language - 1, 5 ],
                        PPM_TEXTE.ProjektTexte[ BGlobals.User_Language - 1, 0 ],
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
                }
                else
                {
                    // Sound_Ausg is cleared only when the sound object exists and reports
                    // DirectSound as working.
                    PPMGlobals.DSound.Sound_Ausg = false;
                }
                // This runs whenever the object exists, even when DirectSoundOK was false and the
                // warning above was shown.
                if ( PPMGlobals.DSound != null )
                {
                    // Starts the sound theme on another thread and does not wait for it or observe
                    // its result, since both callback and state are null. KugelRect and Raumtiefe
                    // are structs, so their values at this moment are passed.
                    new PPMKlangthema_Delegate( PPMGlobals.DSound.PPMKlangthema ).BeginInvoke( PPMGlobals.KugelRect, PPMGlobals.Raumtiefe,
                       PPMGlobals.Klangthema, PPMGlobals.Klang3D, null, null );
                }

                // Runs the synchronisation test only when the signal is requested and a DDraw
                // object exists; the method may change SynchronSignal through the ref parameter.
                if ( PPMGlobals.SynchronSignal && PPMGlobals.DDraw != null )
                {
                    int iz = 0;
                    // iz only satisfies the ref parameter; its value is not read afterwards.
                    PPMGlobals.DDraw.SynchronAblauftest( false, ref PPMGlobals.SynchronSignal, ref iz );
                }

                // Drawing resources are created once here and kept in the shared globals for later
                // drawing code; the hatch uses Color.Empty, which has alpha 0, so its background
                // is transparent.
                PPMGlobals.HatchBrush = new System.Drawing.Drawing2D.HatchBrush( System.Drawing.Drawing2D.HatchStyle.DiagonalCross, Color.White, Color.Empty );
                PPMGlobals.SolidWhiteBrush = new SolidBrush( Color.White );
                PPMGlobals.SolidBlackBrush = new SolidBrush( Color.Black );

                PPMGlobals.WhitePen = new Pen( Color.White, 1.0f );
                PPMGlobals.BlackPen = new Pen( Color.Black, 1.0f );

                // Sets Pause_Aussetzen at the end of setup; the space key sets it again.
                BGlobals.Pause_Aussetzen = true;

                //	-----	Ende Eingabe-Code	-----
            }
			catch ( Exception Ausnahme )
			{
				BPrj.Ausnahmeprotokollierung( Ausnahme, true );
			}
		}

	    /// <summary>
	    /// Recomputes all size-dependent values after a resize or a settings change, then clamps
	    /// the settings, redraws and flags the animation for re-initialisation.
	    /// </summary>
	    public void Groessen()
		{
			// The finally block below always calls ThreadSynchroEnde, so the synchronisation
			// started next is released even when a step throws.
			try
			{
				BPrj.ThreadSynchroStart();

				// Base play-area size in pixels, later scaled by Raumfaktor.X and Raumfaktor.Y.
				Point 
					Spielfeld2D = new Point( 192, 200 );

				// With Formgroesse_aktiv the play area fills the whole client area; otherwise it
				// is scaled from the base size and centred.
				if ( PPMGlobals.Formgroesse_aktiv )
				{
					PPMGlobals.KugelRect.X = 0;
					PPMGlobals.KugelRect.Y = 0;
					PPMGlobals.KugelRect.Size = BGlobals.GDIPlusClientSize;
				}
				else
				{
					// Example: Raumfaktor 3 by 3 gives 576 by 600 pixels.
					PPMGlobals.KugelRect.Width = PPMGlobals.Raumfaktor.X * Spielfeld2D.X;
					PPMGlobals.KugelRect.Height = PPMGlobals.Raumfaktor.Y * Spielfeld2D.Y;

					// Centres the area; with a client of 800 by 700 and an area of 576 by 600, X =
					// (800 - 576) / 2 = 112 and Y = (700 - 600) / 2 = 50. If the area is larger
					// than the client these become negative.
					PPMGlobals.KugelRect.X = ( BGlobals.GDIPlusClientSize.Width - PPMGlobals.KugelRect.Width ) / 2;
					PPMGlobals.KugelRect.Y = ( BGlobals.GDIPlusClientSize.Height - PPMGlobals.KugelRect.Height ) / 2;
				}

				// SpfGrmin is the shorter side of the play area (576 in the example) and is the
				// base for depth, block size and the limits in Kugelbegrenzung.
				if ( PPMGlobals.KugelRect.Width > PPMGlobals.KugelRect.Height )
				{
					PPMGlobals.SpfGrmin = PPMGlobals.KugelRect.Height;
				}
				else
				{
					PPMGlobals.SpfGrmin = PPMGlobals.KugelRect.Width;
				}

				// FormGrmin is the shorter side of the form's client area, used together with
				// SpfGrmin to size the minimum ball diameter.
				if ( BPrj.ClientRectangle.Width > BPrj.ClientRectangle.Height )
				{
					PPMGlobals.FormGrmin = BPrj.ClientRectangle.Height;
				}
				else
				{
					PPMGlobals.FormGrmin = BPrj.ClientRectangle.Width;
				}

				// Screen coordinates of the client area, needed because Cursor.Clip and the cursor
				// rectangle work in screen coordinates.
				PPMGlobals.ScrClRect = BPrj.RectangleToScreen( BPrj.ClientRectangle );
				// Horizontal distance from the form's outer left edge to its client area on
				// screen.
				PPMGlobals.cxBorder = PPMGlobals.ScrClRect.X - BPrj.Location.X;

				// Must run before Raumtiefe.Y is computed, because Kugelbegrenzung may lower
				// Raumfaktor.Z. It also sets Kugel_d_min through the ref parameter.
				Kugelbegrenzung( PPMGlobals.SpfGrmin, PPMGlobals.FormGrmin, ref PPMGlobals.Kugel_d_min, PPMGlobals.Mit_Blocker );

				// Depth in pixels; with SpfGrmin 576 and Raumfaktor.Z 3 this is 1728.
				PPMGlobals.Raumtiefe.Y = PPMGlobals.SpfGrmin * PPMGlobals.Raumfaktor.Z;

				//	Bildschirmdiagonale
				PPMGlobals.Spielfeld_d = (int)Math.Sqrt( PPMGlobals.KugelRect.Width * PPMGlobals.KugelRect.Width + PPMGlobals.KugelRect.Height *
					PPMGlobals.KugelRect.Height + PPMGlobals.Raumtiefe.Y * PPMGlobals.Raumtiefe.Y );

				// Example diagonal: sqrt(576² + 600² + 1728²) = sqrt(3677760), which is 1917 after
				// truncation. With room rotation and a depth factor below 3, SpfGrmin / Z is added
				// on top.
				if ( PPMGlobals.Raumrotation )
				{
					if ( PPMGlobals.Raumfaktor.Z < 3 )
					{
						PPMGlobals.Spielfeld_d += PPMGlobals.SpfGrmin / PPMGlobals.Raumfaktor.Z;
					}

					// With room rotation, a quarter of the diagonal (479 in the example) is
					// reserved as extra depth in front; without it the offset is 0.
					PPMGlobals.Raumtiefe.X = PPMGlobals.Spielfeld_d / 4;
				}
				else
				{
					PPMGlobals.Raumtiefe.X = 0;
				}

				// SrD receives the front offset and the far depth boundary (front offset plus
				// depth), plus a copy of the depth point.
				PPMGlobals.SrD.Raumtiefe_dynamisch.X = PPMGlobals.Raumtiefe.X;
				PPMGlobals.SrD.Raumtiefe_dynamisch.Y = PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y;
				PPMGlobals.SrD.ShowraumTiefe = PPMGlobals.Raumtiefe;

				// Centre of the 3-D space: the centre of KugelRect in X and Y, and the middle of
				// the depth range after the front offset in Z.
				PPMGlobals.Raummitte.X = PPMGlobals.KugelRect.Left + PPMGlobals.KugelRect.Width / 2;
				PPMGlobals.Raummitte.Y = PPMGlobals.KugelRect.Top + PPMGlobals.KugelRect.Height / 2;
				PPMGlobals.Raummitte.Z = PPMGlobals.Raumtiefe.X + PPMGlobals.Raumtiefe.Y / 2;

				// BlGr is a square one sixth of the shorter play-area side; 576 / 6 = 96.
				PPMGlobals.BlGr.X = PPMGlobals.SpfGrmin / 6;
				PPMGlobals.BlGr.Y = PPMGlobals.BlGr.X;

				// Cursor rectangle in screen coordinates, shrunk by the block size so a block at
				// the cursor stays inside the area: width 576 - 96 + 1 = 481. Verschieben uses the
				// same formulas.
				PPMGlobals.CursorRect.X = PPMGlobals.ScrClRect.Left + PPMGlobals.KugelRect.Left;
				PPMGlobals.CursorRect.Y = PPMGlobals.ScrClRect.Top + PPMGlobals.KugelRect.Top;
				PPMGlobals.CursorRect.Width = PPMGlobals.KugelRect.Width - PPMGlobals.BlGr.X + 1;
				PPMGlobals.CursorRect.Height = PPMGlobals.KugelRect.Height - PPMGlobals.BlGr.Y + 1;

				// Clears the whole drawing bitmap to the form background before the room is drawn
				// again.
				BGlobals.BitmapGrafik.Clear( BPrj.BackColor );

				// Gr_Init is set before Showraum is called, so the room drawing sees the new
				// value.
				PPMGlobals.Gr_Init = 0xffff;
				PPMGlobals.Perpetuum_Mobile.PPMShowraum.Showraum( true, false );

                // Requests a repaint of the panel so the redrawn bitmap is shown.
                BGlobals.FormPanel.Invalidate();

                if ( PPMGlobals.DSound != null )
                {
                    // Applies the sound volume setting for PPMKLANGDATEIEN sound files when a
                    // sound object exists.
                    PPMGlobals.DSound.Klangstaerke( 9, 1, PPMOBILE_GLOBALS.PPMKLANGDATEIEN );
                }

                // Marks the animation as needing a rebuild; PPM_Init 1 is the value set after a
                // resize, while a digit key sets 2.
                PPMGlobals.PPM_AKNeu = true;
                PPMGlobals.PPM_Init = 1;
            }
			catch ( Exception Ausnahme )
			{
				BPrj.Ausnahmeprotokollierung( Ausnahme, true );
			}
			finally
			{
				BPrj.ThreadSynchroEnde();
			}
        }


        /// <summary>
        /// Recomputes the screen client rectangle and the cursor rectangle from the values passed
        /// in, using the same formulas as the end of Groessen, so both should be changed together.
        /// </summary>
        public void Verschieben( Point BlGr, Rectangle KugelRect,
            ref Rectangle CursorRect, ref Rectangle ScrClRect )
        {
            ScrClRect = BPrj.RectangleToScreen( BPrj.ClientRectangle );

            CursorRect.X = ScrClRect.Left + KugelRect.Left;
            CursorRect.Y = ScrClRect.Top + KugelRect.Top;
            CursorRect.Width = KugelRect.Width - BlGr.X + 1;
            CursorRect.Height = KugelRect.Height - BlGr.Y + 1;
        }


        /// <summary>
        /// Lets StatusBarText_Init queue itself on the status strip's UI thread.
        /// </summary>
        private delegate void StatusBarTextInitDelegate();

        /// <summary>
        /// Sets the text and tooltip of the first status-strip item; Items[0] must exist.
        /// </summary>
        public void StatusBarText_Init()
        {
            StatusStrip Statuszeile = BGlobals.StBar;

            // Does nothing when no status strip is attached.
            if ( Statuszeile == null )
            {
                return;
            }

            // Called from a non-UI thread, the method re-queues itself on the strip's thread with
            // BeginInvoke and returns at once, so the text changes later, not before this call
            // returns.
            if ( Statuszeile.InvokeRequired )
            {
                Delegate NeuMethode = new StatusBarTextInitDelegate( StatusBarText_Init );
                Statuszeile.BeginInvoke( NeuMethode, new object[] { } );
                return;
            }


            ToolStripItemCollection Items = Statuszeile.Items;

            // A loaded or saved file name takes priority: its file-name part is shown and the
            // other cases are skipped.
            if ( PPMGlobals.PPM_Dateiname.Length != 0 )
            {
                string Dateiname = Path.GetFileName( PPMGlobals.PPM_Dateiname.ToString() );

                Items[0].Text = Dateiname;
                Items[0].ToolTipText = PPM_TEXTE.MessageBoxTexte2[ BGlobals.User_Language - 1, 1 ];
                return;
            }

            // Without a file name, this text is chosen when sound exists, neither output flag is
            // set and a sound theme above 0 is selected; otherwise the final default text is
            // shown.
            if ( PPMGlobals.DSound != null && !PPMGlobals.DSound.DS_Ausg && !PPMGlobals.DSound.Sound_Ausg && PPMGlobals.Klangthema > 0 )
            {
                Items[0].Text = PPM_TEXTE.ProjektTexte[ BGlobals.User_Language - 1, 4 ];
                Items[0].ToolTipText = zenraTra.BASIS_TEXTE.BasisTexte[ BGlobals.User_Language - 1, 2 ];
                return;
            }

            Items[0].Text = PPM_TEXTE.ProjektTexte[ BGlobals.User_Language - 1, 2 ];
            Items[0].ToolTipText = zenraTra.BASIS_TEXTE.BasisTexte[ BGlobals.User_Language - 1, 3 ];

        }


        /// <summary>
        /// Tracks the mouse as the blocker position and counts vertical movement, but only with the
        /// blocker while not paused, or in show mode with Positionsmodus 3.
        /// </summary>
        public void Mausbewegung( MouseEventArgs mea )
		{
			if ( ( PPMGlobals.Mit_Blocker && !BGlobals.Pause ) ||
				 ( PPMGlobals.Showablauf && PPMGlobals.Positionsmodus == 3 ) )
			{
				// The old position is kept so it can be restored when the mouse leaves the play
				// area.
				Point Blocker_Pos_merk = PPMGlobals.Blocker_Pos;
				
				PPMGlobals.Blocker_Pos.X = mea.X;
				PPMGlobals.Blocker_Pos.Y = mea.Y;

				// Positions outside KugelRect are rejected below, so Blocker_Pos always stays
				// inside the play area.
				if ( PPMGlobals.KugelRect.Contains( PPMGlobals.Blocker_Pos ) )
				{
					// Each upward move (smaller Y than before) adds 1 to CursorPos_Diff; every
					// other move, including purely horizontal ones, subtracts 1.
					if ( Blocker_Pos_merk.Y - PPMGlobals.Blocker_Pos.Y > 0 )
					{
						PPMGlobals.CursorPos_Diff++;
					}
					else
					{
						PPMGlobals.CursorPos_Diff--;
					}

					// CursorPos_Diff is kept in the range -200 to 400.
					if ( PPMGlobals.CursorPos_Diff < -200 )
					{
						PPMGlobals.CursorPos_Diff = -200;
					}

					if ( PPMGlobals.CursorPos_Diff > 400 )
					{
						PPMGlobals.CursorPos_Diff = 400;
					}
				}
				else
				{
					PPMGlobals.Blocker_Pos = Blocker_Pos_merk;
				}
			}
		}


		/// <summary>
		/// Without the blocker a left click pauses; with the blocker it does nothing here.
		/// </summary>
		public void LMausTaste( MouseEventArgs mea )
		{
			if ( !PPMGlobals.Mit_Blocker )
			{
				BGlobals.Pause = true;
			}
		}


		/// <summary>
		/// Toggles mouse capture: when paused it makes the cursor visible again and frees it; when
		/// running with the blocker it moves the cursor to the blocker, clips it to the play area
		/// and hides it. This method does not change BGlobals.Pause.
		/// </summary>
		public void RMausTaste( MouseEventArgs mea )
		{
		    if ( BGlobals.Pause )
            {
                if ( PPMGlobals.Mit_Blocker )
                {
                    // The visibility counter lives in the theater parent window; when the form has
                    // no such parent, the cursor is neither shown nor hidden.
                    TheaterPrj.ALMEZO_THEATER Theater = PPMGlobals.Perpetuum_Mobile.MdiParent as TheaterPrj.ALMEZO_THEATER;

                    if ( Theater != null )
                    {
                        Theater.TheaterGlobals.Cursor_Zustand++;

                        // Calls Cursor.Show Cursor_Zustand + 1 times and leaves the counter at -1;
                        // e.g. starting at 0 it increases to 1, shows once at 0, then stops at -1.
                        while ( --Theater.TheaterGlobals.Cursor_Zustand >= 0 )
                        {
                            Cursor.Show();
                        }
                    }
                }

                // Releases the clip to the bounds of the screen that contains point (0,0).
                Cursor.Clip = Screen.GetBounds( Point.Empty );
            }
			else
			{
				if ( PPMGlobals.Mit_Blocker )
				{
					// Blocker_Pos is in client coordinates and is converted to screen coordinates
					// for Cursor.Position.
					Cursor.Position = BPrj.PointToScreen( PPMGlobals.Blocker_Pos );
					// Keeps the cursor inside the cursor rectangle computed in Groessen or
					// Verschieben.
					Cursor.Clip = PPMGlobals.CursorRect;

					TheaterPrj.ALMEZO_THEATER Theater = PPMGlobals.Perpetuum_Mobile.MdiParent as TheaterPrj.ALMEZO_THEATER;

					if ( Theater != null )
					{
						Theater.TheaterGlobals.Cursor_Zustand--;

						// Hides the cursor until the counter passes 0; e.g. from -1 it drops to
						// -2, then hides at -1 and at 0 and stops at 1.
						while ( ++Theater.TheaterGlobals.Cursor_Zustand <= 0 )
						{
							Cursor.Hide();
						}
					}
				}
			}

			// In both states the running animation, when present, is told that a pause change
			// happened and that it must be rebuilt.
			if ( PPMGlobals.Perpetuum_Mobile.PPMobile != null )
			{
				PPMGlobals.PPM_AKNeu = PPMGlobals.Perpetuum_Mobile.PPMobile.Pause_Merker = true;
			}
		}


        /// <summary>
        /// Handles keys: arrows and number-pad keys move the mouse cursor by one block, Pause and
        /// Space press the first program menu item, and digits set the ball size factor.
        /// </summary>
        public void Tastatur( KeyEventArgs kea )
        {
            // Synchronisation started here is ended at the end of the method.
            BPrj.ThreadSynchroStart();

            // Every key ends with Cursor.Position set to this point, so keys that do not move it
            // leave it in place.
            Point Position = Cursor.Position;
            // With Ctrl held the step is a quarter block; with BlGr.X 96 it is 24 instead of 96
            // pixels.
            int BlGrX = ( kea.Control ) ? PPMGlobals.BlGr.X / 4 : PPMGlobals.BlGr.X;


            switch ( kea.KeyCode )
            {
                //	-----	Stop-Pause-Taste	-----	//
                case ( Keys.Pause ):
                    {
                        // Clears the pause flag before pressing the first program menu item.
                        BGlobals.Pause = false;
                        BGlobals.ProgrammMenueItems[ 0 ].PerformClick();
                    }
                    break;

                // Right arrow and NumPad6 move right; the next groups move left, down and up. Each
                // step is subject to any active Cursor.Clip.
                case ( Keys.NumPad6 ):
                case ( Keys.Right ):  //	-----	Cursor Taste '->'	-----
                    {
                        Position.X += BlGrX;
                    }
                    break;

                case ( Keys.NumPad4 ):
                case ( Keys.Left ):	//	-----	Cursor Taste '<-'	-----
                    {
                        Position.X -= BlGrX;
                    }
                    break;

                case ( Keys.NumPad2 ):
                case ( Keys.Down ):	//	-----	Cursor Taste 'v'	-----
                    {
                        Position.Y += BlGrX;
                    }
                    break;

                case ( Keys.Up ):	//	-----	Cursor Taste '^'	-----
                case ( Keys.NumPad8 ):
                    {
                        Position.Y -= BlGrX;
                    }
                    break;

                //	-----	Space-Leertaste	-----	//
                case ( Keys.Space ):
                    {
                        // Same as the Pause key, then Pause_Aussetzen is also set.
                        BGlobals.Pause = false;
                        BGlobals.ProgrammMenueItems[ 0 ].PerformClick();
                        BGlobals.Pause_Aussetzen = true;
                    }
                    break;

                // Keys 1 to 9 set the size factor to 1 to 9; key 0 sets it to 10.
                case ( Keys.D0 ):
                case ( Keys.D1 ):
                case ( Keys.D2 ):
                case ( Keys.D3 ):
                case ( Keys.D4 ):
                case ( Keys.D5 ):
                case ( Keys.D6 ):
                case ( Keys.D7 ):
                case ( Keys.D8 ):
                case ( Keys.D9 ):
                    {
                        PPMGlobals.KgGrFaktor = (int)kea.KeyCode - (int)Keys.D0;

                        if ( PPMGlobals.KgGrFaktor == 0 )
                        {
                            PPMGlobals.KgGrFaktor = 10;
                        }

                        // Flags the size factor as changed, so Kugelbegrenzung checks it against
                        // its maximum, and asks for re-initialisation with value 2.
                        PPMGlobals.KgGrFaktor_Neu = 0xff;
                        PPMGlobals.PPM_Init = 2;

                        // Applies the limits at once; Kugelbegrenzung may lower the chosen factor
                        // again and show a message.
                        PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung( PPMGlobals.SpfGrmin, PPMGlobals.FormGrmin,
                            ref PPMGlobals.Kugel_d_min, PPMGlobals.Mit_Blocker );
                    }
                    break;

                // These keys, and any key not listed, change nothing apart from resetting the
                // cursor to its current position.
                case ( Keys.Return ):
                case ( Keys.CapsLock ):
                case ( Keys.KanaMode ):
                case ( Keys.RButton | Keys.ShiftKey | Keys.MButton ):
                case ( Keys.JunjaMode ):
                case ( Keys.FinalMode ):
                case ( Keys.HanjaMode ):
                case ( Keys.RButton | Keys.ShiftKey | Keys.Back ):
                case ( Keys.Escape ):
                case ( Keys.IMEConvert ):
                case ( Keys.IMENonconvert ):
                case ( Keys.IMEAccept ):
                case ( Keys.IMEModeChange ):
                case ( Keys.PageUp ):
                case ( Keys.PageDown ):
                case ( Keys.End ):
                case ( Keys.Home ):
                case ( Keys.Select ):
                case ( Keys.Print ):
                case ( Keys.Execute ):
                case ( Keys.PrintScreen ):
                case ( Keys.Insert ):
                case ( Keys.Delete ):
                case ( Keys.Help ):
                case ( Keys.NumPad3 ):
                case ( Keys.NumPad5 ):
                case ( Keys.NumPad7 ):
                    break;
            }

            Cursor.Position = Position;

            BPrj.ThreadSynchroEnde();
        }


		/// <summary>
		/// Adjusts settings that do not fit the play area and recomputes Kugel_d_min, showing a
		/// warning for each change. Steps in order: cap depth and gravity with the blocker, base
		/// diameter, depth factor, size factor, and maximum ball count without the blocker. The
		/// change flags are cleared at the end.
		/// </summary>
		public void Kugelbegrenzung( int SpfGrmin, int FormGrmin, ref int Kugel_d_min, bool Mit_Blocker )
		{
			int
				Kugelmax_h,
				KgGrFaktor_max;

			float
				Spfdpm,
				Kv_eff;

			// Default data for the first warning: fills its placeholder with 3.
			int[] Daten = new int[] { 3 };


			// With the blocker, depth factor and gravity factor may not exceed 3; each is lowered
			// to 3 and one warning is shown.
			if ( ( Mit_Blocker && PPMGlobals.Raumfaktor.Z > 3 ) ||
				 ( Mit_Blocker && PPMGlobals.PPMSchwerkraftfaktor > 3 ) )
			{
				if ( PPMGlobals.Raumfaktor.Z > 3 )
				{
					PPMGlobals.Raumfaktor.Z = 3;
				}

				if ( PPMGlobals.PPMSchwerkraftfaktor > 3 )
				{
					PPMGlobals.PPMSchwerkraftfaktor = 3;
				}

				SystemSounds.Exclamation.Play();
				Daten_MessageBox( PPM_TEXTE.MessageBoxTexte3[ BGlobals.User_Language - 1, 0 ], Daten );
			}


			// Base diameter is the smaller of both minimum sides divided by 20, grown by a third
			// per size-factor step: min 600 and factor 4 give 30 + 30 * 3 / 3 = 60.
			Kugel_d_min = Math.Min( SpfGrmin, FormGrmin ) / 20;
			Kugel_d_min = Kugel_d_min + ( Kugel_d_min * ( PPMGlobals.KgGrFaktor - 1 ) ) / 3;

			// The diameter never drops below PPMKUGEL_DMIN.
			if ( Kugel_d_min < PPMOBILE_GLOBALS.PPMKUGEL_DMIN )
			{
				Kugel_d_min = PPMOBILE_GLOBALS.PPMKUGEL_DMIN;
			}


			// The depth factor is checked only when Raumfaktor_Neu marks it as changed.
			if ( PPMGlobals.Raumfaktor_Neu != 0 )
			{
				if ( PPMGlobals.KgGrvariabel != 0 )
				{
					// How far the area side exceeds the diameter, less 1; SpfGrmin is divided by a
					// float, so this is float division. With 600 and 60 in the variable-size case,
					// 600 / 204 - 1 is about 1.94 before dividing by GRAFIKFAKTOR.
					Spfdpm = ( SpfGrmin / ( 3.4f * Kugel_d_min ) - 1 );
				}
				else
				{
					Spfdpm = ( SpfGrmin / ( PPMOBILE_GLOBALS.KUGELMIN_LINIE * Kugel_d_min ) - 1 );
				}

				Spfdpm /= PPMOBILE_GLOBALS.GRAFIKFAKTOR;

				// A depth factor above this ratio is lowered to its whole part, but not below 1,
				// and the user is told the new value.
				if ( Spfdpm < PPMGlobals.Raumfaktor.Z )
				{
					PPMGlobals.Raumfaktor.Z = (int)Spfdpm;

					if ( PPMGlobals.Raumfaktor.Z < 1 )
					{
						PPMGlobals.Raumfaktor.Z = 1;
					}

					Daten = new int[] { PPMGlobals.Raumfaktor.Z, 25 };
					SystemSounds.Exclamation.Play();
					Daten_MessageBox( PPM_TEXTE.MessageBoxTexte3[ BGlobals.User_Language - 1, 1 ], Daten );
				}
			}

			// The size factor is checked when it was changed or whenever the blocker is on; both
			// operands are bool, so the non-short-circuit | gives the same result as ||.
			if ( PPMGlobals.KgGrFaktor_Neu != 0 | Mit_Blocker )
			{
				if ( Mit_Blocker )
				{
					Kv_eff = PPMOBILE_GLOBALS.KGMIN_LINIE_BLOCKER;
				}
				else
				{
					Kv_eff = PPMOBILE_GLOBALS.KUGELMIN_LINIE;
				}

				// Largest allowed value derived from the area side, a line factor that depends on
				// the blocker, and the depth factor; without the blocker and with fixed size it is
				// doubled.
				Kugelmax_h = (int)( SpfGrmin / ( 2 * Kv_eff * ( 1 + PPMGlobals.Raumfaktor.Z * PPMOBILE_GLOBALS.GRAFIKFAKTOR ) ) );

				if ( PPMGlobals.KgGrvariabel == 0 && !Mit_Blocker )
				{
					Kugelmax_h *= 2;
				}

				// Converts that value into a maximum size factor: e.g. 60 * 50 / 600 - 3 + 1 = 3.
				KgGrFaktor_max = 60 * Kugelmax_h / SpfGrmin - 3 + 1;


				// A factor above the maximum is lowered (at least 1) and the diameter is
				// recomputed with the same formula and lower bound as above.
				if ( KgGrFaktor_max < PPMGlobals.KgGrFaktor )
				{
					PPMGlobals.KgGrFaktor = KgGrFaktor_max;

					if ( PPMGlobals.KgGrFaktor < 1 )
					{
						PPMGlobals.KgGrFaktor = 1;
					}

					Kugel_d_min = Math.Min( SpfGrmin, FormGrmin ) / 20;
					Kugel_d_min = Kugel_d_min + ( Kugel_d_min * ( PPMGlobals.KgGrFaktor - 1 ) ) / 3;

					if ( Kugel_d_min < PPMOBILE_GLOBALS.PPMKUGEL_DMIN )
					{
						Kugel_d_min = PPMOBILE_GLOBALS.PPMKUGEL_DMIN;
					}


					SystemSounds.Exclamation.Play();

					// The warning text differs with and without the blocker; both show the new
					// factor.
					if ( Mit_Blocker )
					{
						Daten_MessageBox( PPM_TEXTE.MessageBoxTexte3[ BGlobals.User_Language - 1, 2 ], new int[] { PPMGlobals.KgGrFaktor } );
					}
					else
					{
						Daten_MessageBox( PPM_TEXTE.MessageBoxTexte3[ BGlobals.User_Language - 1, 3 ], new int[] { PPMGlobals.KgGrFaktor } );
					}
				}
			}


			// Without the blocker the maximum ball count is derived from how many diameters fit
			// along the area, adjusted for depth.
			if ( !Mit_Blocker )
			{
				Kv_eff = SpfGrmin / ( Kugel_d_min * ( 1 + PPMGlobals.Raumfaktor.Z * PPMOBILE_GLOBALS.GRAFIKFAKTOR ) );

				if ( PPMGlobals.KgGrvariabel != 0 )
				{
					// For variable sizes the ratio is scaled by 0.55, then raised to at least
					// KUGELMIN_LINIE.
					Kv_eff *= 0.55f;
				}

				if ( Kv_eff < PPMOBILE_GLOBALS.KUGELMIN_LINIE )
				{
					Kv_eff = PPMOBILE_GLOBALS.KUGELMIN_LINIE;
				}

				// Cube of the ratio times the depth factor; e.g. a ratio of 4 with depth 3 gives
				// 192, which becomes 192 / 3 + 1 = 65 for fixed sizes.
				Kugelmax_h = (int)( Kv_eff * Kv_eff * Kv_eff * PPMGlobals.Raumfaktor.Z );

				if ( PPMGlobals.KgGrvariabel == 0 )
				{
					Kugelmax_h = Kugelmax_h / 3 + 1;
				}

				// The result is capped at PPMKUGELMAX_ANZ, and Kugelmax is lowered only, never
				// raised, with a warning showing size factor, depth and count.
				if ( Kugelmax_h > PPMGlobals.PPMKUGELMAX_ANZ )
				{
					Kugelmax_h = PPMGlobals.PPMKUGELMAX_ANZ;
				}

				if ( Kugelmax_h < PPMGlobals.Kugelmax )
				{
					PPMGlobals.Kugelmax = Kugelmax_h;
					Daten = new int[] { PPMGlobals.KgGrFaktor, PPMGlobals.Raumfaktor.Z, PPMGlobals.Kugelmax };
					SystemSounds.Exclamation.Play();
					Daten_MessageBox( PPM_TEXTE.MessageBoxTexte3[ BGlobals.User_Language - 1, 4 ], Daten );
				}
			}

            // If this window's settings dialog is open and owned by this window, its fields are
            // refreshed to show the adjusted values.
            TheaterPrj.ALMEZO_THEATER Theater = PPMGlobals.Perpetuum_Mobile.MdiParent as TheaterPrj.ALMEZO_THEATER;

			if ( Theater != null && Theater.TheaterGlobals.PPMobile_Dialog != null &&
				 Theater.TheaterGlobals.PPMobile_Dialog.Owner == PPMGlobals.Perpetuum_Mobile )
			{
				Theater.TheaterGlobals.PPMobile_Dialog.Grafik2_Init( true, false );
				Theater.TheaterGlobals.PPMobile_Dialog.Basis2_Init( true, false );
			}

			// Clears all three change flags, so a later call checks depth and size factor again
			// only after they are flagged anew.
			PPMGlobals.Kugelmax_Neu = PPMGlobals.KgGrFaktor_Neu = PPMGlobals.Raumfaktor_Neu = 0;
		}


        /// <summary>
        /// Loads or saves all settings to a .ppm file chosen in a dialog; PPMDateiFehler is set
        /// when the dialog is cancelled. Load applies the values and calls Groessen; save writes
        /// one key per WritePPString call.
        /// </summary>
        public void PPM_Datei( bool PPM_Laden, ref bool PPMDateiFehler )
        {
            PPMDateiFehler = false;

            // An empty file name is replaced by Konfig1.ppm in the Animationen folder under the
            // project directory, which then sets the dialog's start folder and name.
            if ( PPMGlobals.PPM_Dateiname.Length == 0 )
            {
                PPMGlobals.PPM_Dateiname.Insert( 0, BGlobals.BPrj.DirectoryPath + "\\Animationen\\Konfig1.ppm" );
            }

            if ( PPM_Laden )
            {
                OpenFileDialog DlgOpenDat = new OpenFileDialog();
                DlgOpenDat.FileName = Path.GetFileNameWithoutExtension( PPMGlobals.PPM_Dateiname.ToString() );
                DlgOpenDat.InitialDirectory = Path.GetDirectoryName( PPMGlobals.PPM_Dateiname.ToString() );
                DlgOpenDat.Filter = "Perpetuum mobile (*.ppm)|*.ppm";

                // Cancelling leaves the file name unchanged and returns before the synchronised
                // section, so nothing is read or written.
                if ( DlgOpenDat.ShowDialog() != DialogResult.OK )
                {
                    PPMDateiFehler = true;
                    return;
                }

                PPMGlobals.PPM_Dateiname.Remove( 0, PPMGlobals.PPM_Dateiname.Length );
                PPMGlobals.PPM_Dateiname.Insert( 0, DlgOpenDat.FileName );

                // Shows the newly chosen file name in the status strip.
                StatusBarText_Init();
            }
            else
            {
                SaveFileDialog DlgOpenDat = new SaveFileDialog();
                DlgOpenDat.InitialDirectory = Path.GetDirectoryName( PPMGlobals.PPM_Dateiname.ToString() );
                DlgOpenDat.FileName = Path.GetFileNameWithoutExtension( PPMGlobals.PPM_Dateiname.ToString() );
                // AddExtension with the filter lets the dialog append .ppm when the user types no
                // extension.
                DlgOpenDat.AddExtension = true;
                DlgOpenDat.Filter = "Perpetuum mobile (*.ppm)|*.ppm";

                if ( DlgOpenDat.ShowDialog() != DialogResult.OK )
                {
                    PPMDateiFehler = true;
                    return;
                }

                PPMGlobals.PPM_Dateiname.Remove( 0, PPMGlobals.PPM_Dateiname.Length );
                PPMGlobals.PPM_Dateiname.Insert( 0, DlgOpenDat.FileName );

                // Creates or empties the chosen file, so each WritePPString call below starts from
                // an empty file, adds the section on the first key and appends the rest.
                File.Create( DlgOpenDat.FileName ).Close();
            }

            try
            {
                BPrj.ThreadSynchroStart();

                // Every key is read from and written to the section with this name.
                string
                    ApplicationName = "Perpetuum mobile",
                    KeyName;
                StringBuilder
                    KeyString = new StringBuilder( 10 );
                int
                    Wahrheitswert = 0;


                if ( PPM_Laden )
                {
                    KeyName = "Grafikmodus";
                    // Each value comes from GetPPInt, which returns the given default when the key
                    // is missing or not a number; the checks that follow replace some out-of-range
                    // values.
                    PPMGlobals.Grafikausgabemodus = GetPPInt( ApplicationName, KeyName, 2, PPMGlobals.PPM_Dateiname.ToString() );

                    // Graphics mode must be 0 to 2; anything else becomes 2.
                    if ( PPMGlobals.Grafikausgabemodus < 0 || PPMGlobals.Grafikausgabemodus > 2 )
                    {
                        PPMGlobals.Grafikausgabemodus = 2;
                    }

                    KeyName = "Ball_v";
                    PPMGlobals.Kugel_v = GetPPInt( ApplicationName, KeyName, 3, PPMGlobals.PPM_Dateiname.ToString() );

                    if ( PPMGlobals.Kugel_v < 0 )
                    {
                        PPMGlobals.Kugel_v = 3;
                    }

                    KeyName = "Kv_impulsiv";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );
                    // Flags are stored as integers; any nonzero value reads as true.
                    PPMGlobals.Kv_impulsiv = ( Wahrheitswert == 0 ) ? false : true;

                    KeyName = "Schwerkraft";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                    PPMGlobals.Mit_Schwerkraft = ( Wahrheitswert == 0 ) ? false : true;

                    KeyName = "Kv_dynamisch";
                    PPMGlobals.Kv_dynamisch = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    // When TESTVERSION is set, show mode and room rotation are forced off and not
                    // read from the file.
                    if ( !BGlobals.TESTVERSION )
                    {
                        KeyName = "Showablauf";
                        Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                        PPMGlobals.Showablauf = ( Wahrheitswert == 0 ) ? false : true;
                    }
                    else
                    {
                        PPMGlobals.Showablauf = false;
                    }

                    KeyName = "Posmodus";
                    PPMGlobals.Positionsmodus = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );    // 0-3

                    KeyName = "Schwerkraftfaktor";
                    PPMGlobals.PPMSchwerkraftfaktor = GetPPInt( ApplicationName, KeyName, 9, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballanordnung";
                    PPMGlobals.Ballanordnung = GetPPInt( ApplicationName, KeyName, 2, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballbewegung_X";
                    PPMGlobals.Ballbewegung.X = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballbewegung_Y";
                    PPMGlobals.Ballbewegung.Y = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballbewegung_Z";
                    PPMGlobals.Ballbewegung.Z = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Bbw_zufaellig";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                    PPMGlobals.Bbw_zufaellig = ( Wahrheitswert == 0 ) ? false : true;

                    KeyName = "Ballmax";
                    PPMGlobals.Kugelmax = GetPPInt( ApplicationName, KeyName, 3, PPMGlobals.PPM_Dateiname.ToString() );

                    // Ball count outside 1 to PPMKUGELMAX_ANZ becomes 1; size factor below 1
                    // becomes 1.
                    if ( PPMGlobals.Kugelmax < 1 || PPMGlobals.Kugelmax > PPMGlobals.PPMKUGELMAX_ANZ )
                    {
                        PPMGlobals.Kugelmax = 1;
                    }

                    KeyName = "Faktor";
                    PPMGlobals.KgGrFaktor = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    if ( PPMGlobals.KgGrFaktor < 1 )
                    {
                        PPMGlobals.KgGrFaktor = 1;
                    }

                    KeyName = "KgGrvariabel";
                    PPMGlobals.KgGrvariabel = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumgrafik";
                    PPMGlobals.Raumgrafik = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    // Room-graphics values above 4 become 2; other values are kept.
                    if ( PPMGlobals.Raumgrafik > 4 )
                    {
                        PPMGlobals.Raumgrafik = 2;
                    }

                    KeyName = "Rotation";
                    PPMGlobals.Rotation = GetPPInt( ApplicationName, KeyName, 4, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Rotat_Zufall";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                    PPMGlobals.Rotat_Zufall = ( Wahrheitswert == 0 ) ? false : true;

                    KeyName = "Drehachse-x";
                    PPMGlobals.Drehachse.X = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Drehachse-y";
                    PPMGlobals.Drehachse.Y = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Drehachse-z";
                    PPMGlobals.Drehachse.Z = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Objektart";
                    PPMGlobals.Objekt_Art = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumbreite";
                    PPMGlobals.Raumfaktor.X = GetPPInt( ApplicationName, KeyName, 3, PPMGlobals.PPM_Dateiname.ToString() );

                    // Width and height factors above RAUMFAKTORMAX become 3; depth also becomes 3
                    // when below 1.
                    if ( PPMGlobals.Raumfaktor.X > PPMOBILE_GLOBALS.RAUMFAKTORMAX )
                    {
                        PPMGlobals.Raumfaktor.X = 3;
                    }

                    KeyName = "Raumhoehe";
                    PPMGlobals.Raumfaktor.Y = GetPPInt( ApplicationName, KeyName, 3, PPMGlobals.PPM_Dateiname.ToString() );

                    if ( PPMGlobals.Raumfaktor.Y > PPMOBILE_GLOBALS.RAUMFAKTORMAX )
                    {
                        PPMGlobals.Raumfaktor.Y = 3;
                    }

                    KeyName = "Raumtiefe";
                    PPMGlobals.Raumfaktor.Z = GetPPInt( ApplicationName, KeyName, 3, PPMGlobals.PPM_Dateiname.ToString() );

                    if ( PPMGlobals.Raumfaktor.Z > PPMOBILE_GLOBALS.RAUMFAKTORMAX || PPMGlobals.Raumfaktor.Z < 1 )
                    {
                        PPMGlobals.Raumfaktor.Z = 3;
                    }

                    KeyName = "Formgroesse";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                    PPMGlobals.Formgroesse_aktiv = ( Wahrheitswert == 0 ) ? false : true;

                    if ( !BGlobals.TESTVERSION )
                    {
                        KeyName = "Raumrotation";
                        Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                        PPMGlobals.Raumrotation = ( Wahrheitswert == 0 ) ? false : true;
                    }
                    else
                    {
                        PPMGlobals.Raumrotation = false;
                    }

                    KeyName = "RR_impulsiv";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                    PPMGlobals.Raumrotation_Impulsiv = ( Wahrheitswert == 0 ) ? false : true;

                    KeyName = "Raumumdrehungen";
                    PPMGlobals.Raumumdrehungen = GetPPInt( ApplicationName, KeyName, 4, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumdrehachse-x";
                    PPMGlobals.Raumdrehachse.X = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumdrehachse-y";
                    PPMGlobals.Raumdrehachse.Y = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumdrehachse-z";
                    PPMGlobals.Raumdrehachse.Z = GetPPInt( ApplicationName, KeyName, 1, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Klang3D";
                    Wahrheitswert = GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );
                    PPMGlobals.Klang3D = ( Wahrheitswert == 0 ) ? false : true;

                    // The old theme is kept so the sound theme is reloaded only when the loaded
                    // value differs.
                    int Klangthema_alt = PPMGlobals.Klangthema;

                    KeyName = "Klangthema";
                    PPMGlobals.Klangthema =
                        GetPPInt( ApplicationName, KeyName, 0, PPMGlobals.PPM_Dateiname.ToString() );

                    // Valid themes are 0 to 3 with TESTVERSION and 0 to 14 otherwise; anything
                    // else becomes 1.
                    if ( PPMGlobals.Klangthema < 0 ||
                        ( ( BGlobals.TESTVERSION && PPMGlobals.Klangthema > 3 ) ||
                        ( !BGlobals.TESTVERSION && PPMGlobals.Klangthema > 14 ) ) )
                    {
                        PPMGlobals.Klangthema = 1;
                    }

                    if ( Klangthema_alt != PPMGlobals.Klangthema && PPMGlobals.DSound != null )
                    {
                        // Unlike in Aufbauen, the theme is loaded synchronously here, before the
                        // menus are rebuilt.
                        PPMGlobals.DSound.PPMKlangthema( PPMGlobals.KugelRect, PPMGlobals.Raumtiefe,
                            PPMGlobals.Klangthema, PPMGlobals.Klang3D );
                    }

                    // Menus are rebuilt for the current language, then Groessen applies the loaded
                    // sizes and runs Kugelbegrenzung on them.
                    BPrj.ErzeugeFormMenues( ref BGlobals.BasisHauptMenue, ref BGlobals.BasisKontextMenue,
                        BGlobals.User_Language );

                    Groessen();
                }
                else
                {
                    // Each key follows the same pattern: clear the shared buffer, insert the
                    // number as decimal text, and write it.
                    KeyName = "Grafikmodus";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Grafikausgabemodus );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ball_v";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Kugel_v );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Kv_impulsiv";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Kv_impulsiv ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Schwerkraft";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Mit_Schwerkraft ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Kv_dynamisch";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Kv_dynamisch );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    // Show mode and room rotation are written whatever TESTVERSION is set to.
                    KeyName = "Showablauf";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Showablauf ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Posmodus";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Positionsmodus );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Schwerkraftfaktor";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.PPMSchwerkraftfaktor );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballanordnung";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Ballanordnung );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballbewegung_X";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Ballbewegung.X );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballbewegung_Y";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Ballbewegung.Y );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballbewegung_Z";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Ballbewegung.Z );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Bbw_zufaellig";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Bbw_zufaellig ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Ballmax";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Kugelmax );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Faktor";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.KgGrFaktor );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "KgGrvariabel";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.KgGrvariabel );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumgrafik";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumgrafik );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Rotation";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Rotation );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Rotat_Zufall";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Rotat_Zufall ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Drehachse-x";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Drehachse.X );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Drehachse-y";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Drehachse.Y );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Drehachse-z";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Drehachse.Z );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Objektart";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Objekt_Art );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumbreite";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumfaktor.X );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumhoehe";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumfaktor.Y );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumtiefe";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumfaktor.Z );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Formgroesse";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Formgroesse_aktiv ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumrotation";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Raumrotation ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "RR_impulsiv";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Raumrotation_Impulsiv ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumumdrehungen";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumumdrehungen );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumdrehachse-x";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumdrehachse.X );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumdrehachse-y";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumdrehachse.Y );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Raumdrehachse-z";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Raumdrehachse.Z );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Klang3D";
                    KeyString.Remove( 0, KeyString.Length );
                    Wahrheitswert = ( PPMGlobals.Klang3D ) ? 1 : 0;
                    KeyString.Insert( 0, Wahrheitswert );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );

                    KeyName = "Klangthema";
                    KeyString.Remove( 0, KeyString.Length );
                    KeyString.Insert( 0, PPMGlobals.Klangthema );
                    WritePPString( ApplicationName, KeyName, KeyString, PPMGlobals.PPM_Dateiname.ToString() );
                }
            }
            catch ( Exception Ausnahme )
            {
                BPrj.Ausnahmeprotokollierung( Ausnahme, true );
            }
            finally
            {
                BPrj.ThreadSynchroEnde();
            }
        }


		/// <summary>
		/// Inserts the numbers from Daten in place of the "%u" markers in order, then shows the
		/// text in a warning box titled with the project name.
		/// </summary>
		public DialogResult Daten_MessageBox( string Anzeigetext, int[] Daten )
		{
			int 
				Index = 0;


			//	-----	Integer-Werte in die MessageBox einfügen	-----
			if ( Anzeigetext.Contains( "%u" ) && Daten.Length != 0 )
			{
				// Example: "A %u B %u" with {3, 25} becomes "A %u3 B %u" and then "A %u3 B %u25";
				// removing the markers gives "A 3 B 25".
				for ( int i = 0; i < Daten.Length; i++ )
				{
					// The search starts where the previous number was inserted, so each number
					// fills the next marker.
					Index = Anzeigetext.IndexOf( "%u", Index );

					Index += "%u".Length;
					Anzeigetext = Anzeigetext.Insert( Index, Daten[ i ].ToString() );
				}

				// Markers are removed only after all insertions, so the searches can still find
				// them.
				Anzeigetext = Anzeigetext.Replace( "%u", "" );
			}


			return MessageBox.Show( Anzeigetext, PPM_TEXTE.ProjektTexte[ BGlobals.User_Language - 1, 0 ],
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
		}


        /// <summary>
        /// Reads the value of KeyName in section [ApplicationName] from a key=value text file into
        /// KeyString, up to Buffersize characters, and returns its length. If the key or section is
        /// missing, or on any error, DefString is used.
        /// </summary>
        private int GetPPString(
                string ApplicationName,
                string KeyName,
                string DefString,
                StringBuilder KeyString,
                int Buffersize,
                string Filename )
        {
            string
                Datei_Buffer = string.Empty;
            StreamReader
                inpdatei = null;
            int
                AppCharIndex = 0,
                KeyCharIndex = 0,
                IndexNext = 0;

            try
            {
                // A null file name leaves the buffer empty, which is turned into an exception and
                // so into the default below.
                if ( Filename != null )
                {
                    inpdatei = new StreamReader( Filename );
                    Datei_Buffer = inpdatei.ReadToEnd();
                }

                if ( string.IsNullOrEmpty( Datei_Buffer ) )
                {
                    throw new NotSupportedException( "Datei_Buffer in GetPPString" );
                }

                bool Application_Gefunden = false;
                bool Key_Gefunden = false;

                // The section is found as the exact bracketed name anywhere in the text.
                AppCharIndex = Datei_Buffer.IndexOf( "[" + ApplicationName + "]" );

                if ( AppCharIndex >= 0 )
                {
                    Application_Gefunden = true;
                }

                if ( Application_Gefunden )
                {
                    // The key search is limited to the text before the next "[", so a key in a
                    // later section is not matched.
                    IndexNext = Datei_Buffer.IndexOf( "[", AppCharIndex + 1 );

                    if ( IndexNext > AppCharIndex )
                    {
                        KeyCharIndex = Datei_Buffer.IndexOf( KeyName, AppCharIndex, IndexNext - AppCharIndex );
                    }
                    else
                    {
                        KeyCharIndex = Datei_Buffer.IndexOf( KeyName, AppCharIndex );
                    }

                    // A key must be found past index 0; since the section header is before it, a
                    // match always lies after the start.
                    if ( KeyCharIndex > 0 )
                    {
                        Key_Gefunden = true;
                    }
                }

                KeyString.Clear();

                if ( Application_Gefunden & Key_Gefunden )
                {
                    // Skips the key name and one more character, the "=", so the value starts
                    // right after it; "Ball_v=5" yields "5".
                    KeyCharIndex += KeyName.Length + 1;

                    // Copies up to the end of the line or file, or up to Buffersize characters,
                    // whichever comes first.
                    for ( int i = 0; i < Buffersize && KeyCharIndex < Datei_Buffer.Length &&
                                           Datei_Buffer[ KeyCharIndex ] != '\n' && Datei_Buffer[ KeyCharIndex ] != '\r'; i++, KeyCharIndex++ )
                    {
                        KeyString.Insert( i, Datei_Buffer[ KeyCharIndex ].ToString() );
                    }
                }
                else
                {
                    KeyString.Insert( 0, DefString );
                }

                return KeyString.Length;
            }
            catch ( Exception Ausnahme )
            {
                // Any error yields the default string; the message is kept only in a local.
                string Fehlertext0 = Ausnahme.Message;
                KeyString.Clear();
                KeyString.Insert( 0, DefString );

                return DefString.Length;
            }
            finally
            {
                // The reader is closed on every path, including the error path.
                if ( inpdatei != null )
                {
                    inpdatei.Close();
                    inpdatei = null;
                }
            }
        }


        /// <summary>
        /// Reads an integer setting; returns DefRetVal when the key is missing, empty or not a
        /// valid Int32.
        /// </summary>
        private int GetPPInt(
                string ApplicationName,
                string KeyName,
                int DefRetVal,
                string FileName )
        {
            // Marker default string compared after the read, so a missing key can be told apart
            // from any real value.
            string
                lpDefault = "IntDef:85609tz8hr";
            StringBuilder
                lpRetStr = new StringBuilder( 100 );

            try
            {
                // Reads at most 20 characters of the value.
                GetPPString( ApplicationName, KeyName, lpDefault, lpRetStr, 20, FileName );

                if ( lpRetStr.ToString() == lpDefault )
                {
                    return DefRetVal;
                }

                // Surrounding white space is removed before conversion; a value such as "" or
                // "abc" throws and gives DefRetVal.
                return Convert.ToInt32( lpRetStr.ToString().Trim() );
            }
            catch ( Exception Ausnahme )
            {// Um den Wert 'Ausnahme' verwenden zu können...
                string Fehlertext1 = Ausnahme.Message;
                return DefRetVal;
            }
        }


        /// <summary>
        /// Sets KeyName to KeyString in section [ApplicationName] by reading the whole file,
        /// changing the text in memory and writing it back; returns false only when the write step
        /// fails.
        /// </summary>
        private bool WritePPString(
                string ApplicationName,
                string KeyName,
                StringBuilder KeyString,
                string Filename )
        {
            StreamReader
                inpdatei = null;
            StreamWriter
                outdatei = null;
            int
                    AppCharIndex = 0,
                    KeyCharIndex = 0,
                    IndexNext = 0;
            bool
                    Application_Gefunden = false,
                    Key_Gefunden = false;
            // CombiString is the new line placed before the key when the key does not exist yet,
            // e.g. a line break followed by "Ball_v=3".
            string
                Datei_Buffer = string.Empty,
                SectionName = "[" + ApplicationName + "]",
                CombiString = Environment.NewLine + KeyName + "=" + KeyString;


            try
            {
                // First step: read the file and find where the value goes; the second step below
                // edits and writes it.
                inpdatei = new StreamReader( Filename );
                Datei_Buffer = inpdatei.ReadToEnd();

                if ( Datei_Buffer == null )
                {
                    throw new NotSupportedException( "Datei_Buffer in WritePPString" );
                }

                // The section and key are located as in GetPPString, so both methods agree on
                // which line holds a key.
                AppCharIndex = Datei_Buffer.IndexOf( SectionName ); // The[Perpetuum mobile]-'Application' (to)'Key' belongs...

                if ( AppCharIndex >= 0 )
                {
                    Application_Gefunden = true;
                }

                if ( Application_Gefunden )
                {
                    IndexNext = Datei_Buffer.IndexOf( "[", AppCharIndex + 1 );

                    if ( IndexNext > AppCharIndex )
                    {
                        KeyCharIndex = Datei_Buffer.IndexOf( KeyName, AppCharIndex, IndexNext - AppCharIndex );
                    }
                    else
                    {
                        KeyCharIndex = Datei_Buffer.IndexOf( KeyName, AppCharIndex );
                    }

                    if ( KeyCharIndex > 0 )
                    {
                        Key_Gefunden = true;
                    }
                }


                // An existing key's value starts right after its "=".
                if ( Application_Gefunden & Key_Gefunden )	// Ersetze den gefundenen Key-String
                {
                    KeyCharIndex += KeyName.Length + 1;
                }
                else if ( Application_Gefunden && !Key_Gefunden )
                {
                    // A missing key in a section followed by another section goes one character
                    // before that next "["; in the last section it goes at the end of the file.
                    if ( IndexNext > AppCharIndex )
                    {
                        KeyCharIndex = IndexNext - 1;
                    }
                    else
                    {
                        KeyCharIndex = Datei_Buffer.Length;
                    }
                }
                else
                {
                    // A missing section is added at the end of the file.
                    KeyCharIndex = Datei_Buffer.Length;
                }
            }
            catch ( Exception Ausnahme )
            {// Um den Wert 'Ausnahme' verwenden zu können...
                // If opening or reading fails, the buffer stays empty and the section is not
                // found, so the write below creates a file holding only this section and key.
                string Fehlertext2 = Ausnahme.Message;
            }
            finally
            {// Datei-Zugrifff beenden
                if ( inpdatei != null )
                {
                    inpdatei.Close();
                    inpdatei = null;
                }
            }


            try
            {
                if ( !Application_Gefunden )
                {
                    // New section: a line break, the header, then the key line.
                    Datei_Buffer = Datei_Buffer.Insert( KeyCharIndex, Environment.NewLine + SectionName + CombiString );
                }
                else
                {
                    if ( !Key_Gefunden )
                    {
                        Datei_Buffer = Datei_Buffer.Insert( KeyCharIndex, CombiString );
                    }
                    else
                    {
                        // Counts the old value up to the end of its line, then replaces it with
                        // the new value; the rest of the file is kept.
                        int CharCount = 0;
                        int CharIndex = KeyCharIndex;

                        while ( CharIndex < Datei_Buffer.Length && ( Datei_Buffer[ CharIndex ] != '\r' && Datei_Buffer[ CharIndex ] != '\n' ) )
                        {
                            CharIndex++;
                            CharCount++;
                        }

                        Datei_Buffer = Datei_Buffer.Remove( KeyCharIndex, CharCount ).Insert( KeyCharIndex, KeyString.ToString() );
                    }
                }

                // Rewrites the file with the whole changed buffer; a failure here is logged and
                // reported as false.
                outdatei = new StreamWriter( Filename );
                outdatei.Write( Datei_Buffer );

                return true;
            }
            catch ( Exception Ausnahme )
            {// Um den Wert 'Ausnahme' verwenden zu können...
                string Fehlertext3 = Ausnahme.Message;
                BPrj.Ausnahmeprotokollierung( Ausnahme, true );
                return false;
            }
            finally
            {
                // Datei-Zugriff beenden
                if ( outdatei != null )
                {
                    // The writer is closed in finally, which flushes the buffer to disk on
                    // success.
                    outdatei.Close();
                    outdatei = null;
                }
            }
        }
    }
}
