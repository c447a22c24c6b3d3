/*
 * Handles the settings controls of the dialog and writes each change straight into the shared
 * PPMGlobals state that the animation reads. Every handler follows the same path. It returns early
 * while the Grafik2Init or KlangInit flag marks loading by code, brackets the write with
 * BGlobals.BPrj.ThreadSynchroStart and ThreadSynchroEnde, then sets a nonzero _Neu marker or a
 * Neue_ flag and calls into PPMProcs or DSound so the change takes effect. Text boxes check their
 * value when they lose focus and put the previous value back with a warning beep on bad input,
 * while scroll bars and text boxes mirror each other. Klang_Init fills the sound controls and
 * texts and can be called from other threads, passing itself over to the UI thread.
 */
using System;
using System.Media;
using System.Windows.Forms;

namespace PPM
{
/// <summary>
/// Zusammenfassung für PPMOBILE_Dialog.
/// </summary>
public partial class PPMOBILE_DIALOG : System.Windows.Forms.Form
{
    private delegate void LoadHandlerDelegate(object obj, System.EventArgs ea);

    #region BButton_Klick  ***********************************************************************

    /// <summary>
    /// Shared Click handler for the graphics page check boxes; it finds the sender by reference
    /// comparison and updates the matching setting. The finally block always runs
    /// ThreadSynchroEnde, pairing the ThreadSynchroStart taken at the start.
    /// </summary>
    private void Grafik2Dialogseite_CheckBox_Click(object sender, System.EventArgs e)
    {
        // While Grafik2Init is set, check states are being set by code, and reacting here would
        // write them back into the globals as if the user had clicked.
        if (this.Grafik2Init == true) return;

        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();

            // Button suchen
            CheckBox CB = (CheckBox)sender;

            // Belegung BG variabel
            if (CB == this.BG_variabel_CheckBox)
            {
                // Stores the check state as 1 or 0 in KgGrvariabel, then marks the size factor
                // changed and calls Kugelbegrenzung, whose ref argument lets it write a new value
                // back into Kugel_d_min.
                if (this.BG_variabel_CheckBox.Checked == true)
                    this.PPMGlobals.KgGrvariabel = 1;
                else this.PPMGlobals.KgGrvariabel = 0;

                // Größenfaktor verändert
                this.PPMGlobals.KgGrFaktor_Neu = 255;
                // This path sets PPM_Init to 3, whereas the ball-size text box and scroll bar set
                // it to 2.
                this.PPMGlobals.PPM_Init = 3;

                // Kugelstatus initialisieren, falls Kugelgröße verändert wurde
                this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(this.PPMGlobals.SpfGrmin,
                    this.PPMGlobals.FormGrmin, ref this.PPMGlobals.Kugel_d_min, this.PPMGlobals.Mit_Blocker);
            }

            // Belegung Formgroesse
            else if (CB == this.Formgroesse_checkBox)
            {
                // Checked locks room width and height: the X and Y text boxes and scroll bars are
                // disabled, while the Z controls stay editable in both states.
                if (this.Formgroesse_checkBox.Checked == true)
                {
                    this.PPMGlobals.Formgroesse_aktiv = true;

                    this.Raumgroesse_X_TextBox.Enabled = this.Raumgroesse_Y_TextBox.Enabled = false;
                    this.Raumgroesse_X_ScrollBar.Enabled = this.Raumgroesse_Y_ScrollBar.Enabled = false;
                }
                else
                {
                    this.PPMGlobals.Formgroesse_aktiv = false;
                    this.Raumgroesse_X_TextBox.Enabled = this.Raumgroesse_Y_TextBox.Enabled = true;
                    this.Raumgroesse_X_ScrollBar.Enabled = this.Raumgroesse_Y_ScrollBar.Enabled = true;
                }

                // Invalidate makes both scroll bars repaint in their new enabled state.
                this.Raumgroesse_X_ScrollBar.Invalidate();
                this.Raumgroesse_Y_ScrollBar.Invalidate();

                // In both states the room factor is flagged as changed, and Groessen is called
                // only after Formgroesse_aktiv has been updated, so it sees the new setting.
                this.PPMGlobals.Raumfaktor_Neu = 255; this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
            }

            // Belegung Rotat_Zufall
            else if (CB == this.Rotat_Zufall_CheckBox) 
            {
                // The same check box serves two settings: in room-rotation mode it drives
                // Raumrotation_Impulsiv, otherwise Rotat_Zufall, and only the latter sets
                // Neue_Rotation.
                if (this.PPMGlobals.Raumrotation == true)
                    this.PPMGlobals.Raumrotation_Impulsiv = this.Rotat_Zufall_CheckBox.Checked;
                else
                {
                    this.PPMGlobals.Rotat_Zufall = this.Rotat_Zufall_CheckBox.Checked;
                    this.PPMGlobals.Neue_Rotation = true;
                }
            }

            // Belegung X_Achse
            else if (CB == this.X_Achse_CheckBox)
            {
                // Each axis check box writes 1 or 0 into one component, of Raumdrehachse in
                // room-rotation mode or of Drehachse otherwise; for example, X and Z checked with
                // Y unchecked in normal mode gives Drehachse (1, 0, 1).
                if (this.X_Achse_CheckBox.Checked == true)
                {
                    if (this.PPMGlobals.Raumrotation == true) this.PPMGlobals.Raumdrehachse.X = 1;
                    else this.PPMGlobals.Drehachse.X = 1;
                }
                else
                {
                    if (this.PPMGlobals.Raumrotation == true) this.PPMGlobals.Raumdrehachse.X = 0;
                    else this.PPMGlobals.Drehachse.X = 0;
                }
                // Neue_Drehachse is set in both modes, even when only Raumdrehachse changed.
                this.PPMGlobals.Neue_Drehachse = true;
            }
            
            // Belegung Y_Achse
            else if (CB == this.Y_Achse_CheckBox) 
            {
                if (this.Y_Achse_CheckBox.Checked == true)
                {
                    if (this.PPMGlobals.Raumrotation == true) this.PPMGlobals.Raumdrehachse.Y = 1;
                    else this.PPMGlobals.Drehachse.Y = 1;
                }
                else
                {
                    if (this.PPMGlobals.Raumrotation == true) this.PPMGlobals.Raumdrehachse.Y = 0;
                    else this.PPMGlobals.Drehachse.Y = 0;
                }
                this.PPMGlobals.Neue_Drehachse = true;
            }
            
            // Belegung Z_Achse
            else if (CB == this.Z_Achse_CheckBox)
            {
                if (this.Z_Achse_CheckBox.Checked == true)
                {
                    if (this.PPMGlobals.Raumrotation == true) this.PPMGlobals.Raumdrehachse.Z = 1;
                    else this.PPMGlobals.Drehachse.Z = 1;
                }
                else
                {
                    if (this.PPMGlobals.Raumrotation == true) this.PPMGlobals.Raumdrehachse.Z = 0;
                    else this.PPMGlobals.Drehachse.Z = 0;
                }
                this.PPMGlobals.Neue_Drehachse = true;
            }
            
            // Belegung Raumrotation
            else if (CB == this.Raumrotation_checkBox)
                this.PPMGlobals.Raumrotation = this.Raumrotation_checkBox.Checked;
        }
        catch(Exception ex) 
        {
            // Unlike the text-box handlers, this catch puts nothing back; values written before
            // the failure remain, and the exception is beeped and passed to
            // Ausnahmeprotokollierung.
            SystemSounds.Hand.Play();
			this.BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
        } 
        finally 
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }

    #endregion BButton_Klick

    #region BDialog_Fertig_RadioButton_CheckBox_Klick ********************************************

    /// <summary>
    /// Applies the typed ball count when the text box loses focus. The value must lie between 1 and
    /// PPMKUGELMAX_ANZ, otherwise the previous count goes back into both the global and the text
    /// box. Example: with Kugelmax 20 and the text "0", the range check throws, the catch beeps and
    /// the box shows 20 again.
    /// </summary>
    private void Ballanzahl_TextBox_LostFocus(object sender, System.EventArgs e) 
    {
        // alten Wert retten
        int Kugelmax = this.PPMGlobals.Kugelmax;

        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || int.TryParse(this.Ballanzahl_TextBox.Text, out int wert) && this.PPMGlobals.Kugelmax == wert) 
            return;
			
        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();
			
            // Text -> Variable übernehmen
            this.PPMGlobals.Kugelmax = Convert.ToInt32(this.Ballanzahl_TextBox.Text);
            // The NotSupportedException only serves to reach the catch block; Kugelmax has already
            // been overwritten at this point, so the catch must write the saved value back.
            if (this.PPMGlobals.Kugelmax < 1 || this.PPMGlobals.Kugelmax > this.PPMGlobals.PPMKUGELMAX_ANZ) 
                throw new System.NotSupportedException();

            // Kugelstatus initialisieren
            this.PPMGlobals.Kugelmax_Neu = 255; this.PPMGlobals.PPM_AKNeu = true;

            // Kugelstatus initialisieren, falls Kugelgröße verändert wurde
            this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(this.PPMGlobals.SpfGrmin,
                this.PPMGlobals.FormGrmin, ref this.PPMGlobals.Kugel_d_min, this.PPMGlobals.Mit_Blocker);
        }

        catch(Exception ex) 
        {
            string exmsg = ex.Message;
            SystemSounds.Hand.Play();

            // alte Werte restaurieren
            this.PPMGlobals.Kugelmax = Kugelmax;
            // Rewriting the text puts the box back in step with Kugelmax, so the next focus loss
            // compares equal and returns early.
            this.Ballanzahl_TextBox.Text = Kugelmax.ToString();
        }
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }
		
    /// <summary>
    /// Applies the ball count from the scroll bar without a range check, since the scroll bar's
    /// Minimum and Maximum already bound its Value; the text box is not updated here. The handler
    /// returns while Kugelmax_Neu is still nonzero from an earlier change, so the scroll bar only
    /// takes effect once that marker is back at 0. There is no catch, so an exception reaches the
    /// caller after the finally block has run.
    /// </summary>
    private void Ballanzahl_ScrollBar_ValueChanged(object sender, System.EventArgs e) 
    {
        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || this.PPMGlobals.Kugelmax == this.Ballanzahl_ScrollBar.Value || this.PPMGlobals.Kugelmax_Neu != 0) 
            return;

        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();

            // Kugeln initialisieren
            this.PPMGlobals.Kugelmax = this.Ballanzahl_ScrollBar.Value;
            // Unlike the text-box path, this path leaves PPM_AKNeu untouched.
            this.PPMGlobals.Kugelmax_Neu = 255;

            // Kugelstatus initialisieren, falls Kugelgröße verändert wurde
            this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(this.PPMGlobals.SpfGrmin,
                this.PPMGlobals.FormGrmin, ref this.PPMGlobals.Kugel_d_min, this.PPMGlobals.Mit_Blocker);
        }
			
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }
		
    /// <summary>
    /// Applies the ball size factor on focus loss. Any value of 1 or more is accepted, with no
    /// upper bound as there is for the ball count. Example: the text "0" or "-3" fails the check,
    /// and the saved KgGrFaktor goes back into both the global and the box.
    /// </summary>
    private void Ballgroesse_TextBox_LostFocus(object sender, System.EventArgs e) 
    {
        // alten Wert retten
        int KgGrFaktor = this.PPMGlobals.KgGrFaktor;

        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || int.TryParse(this.Ballgroesse_TextBox.Text, out int wert) && this.PPMGlobals.KgGrFaktor == wert) 
            return;
			
        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();
			
            // Text -> Variable übernehmen
            this.PPMGlobals.KgGrFaktor = Convert.ToInt32(this.Ballgroesse_TextBox.Text);
            if (this.PPMGlobals.KgGrFaktor < 1)
                throw new System.NotSupportedException();

            // Größenfaktor verändert
            this.PPMGlobals.KgGrFaktor_Neu = 255;
            // Sets PPM_Init to 2, the same value the size scroll bar uses.
            this.PPMGlobals.PPM_Init = 2;

            // Kugelstatus initialisieren, falls Kugelgröße verändert wurde
            this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(this.PPMGlobals.SpfGrmin,
                this.PPMGlobals.FormGrmin, ref this.PPMGlobals.Kugel_d_min, this.PPMGlobals.Mit_Blocker);
        }

        catch(Exception ex) 
        {
            string exmsg = ex.Message;
            SystemSounds.Hand.Play();

            // alte Werte restaurieren
            this.PPMGlobals.KgGrFaktor = KgGrFaktor; this.Ballgroesse_TextBox.Text = KgGrFaktor.ToString();
        }
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }
		
    /// <summary>
    /// Scroll-bar counterpart of the size text box. It is ignored while KgGrFaktor_Neu is still
    /// nonzero and does not update the text box.
    /// </summary>
    private void Ballgroesse_ScrollBar_ValueChanged(object sender, System.EventArgs e) 
    {
        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || this.PPMGlobals.KgGrFaktor == this.Ballgroesse_ScrollBar.Value || 
            this.PPMGlobals.KgGrFaktor_Neu != 0) return;

        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart(); 

            // Größenfaktor verändert
            this.PPMGlobals.KgGrFaktor = this.Ballgroesse_ScrollBar.Value;
            this.PPMGlobals.KgGrFaktor_Neu = 255;
            this.PPMGlobals.PPM_Init = 2;

            // Kugelstatus initialisieren, falls Kugelgröße verändert wurde
            this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(this.PPMGlobals.SpfGrmin,
                this.PPMGlobals.FormGrmin, ref this.PPMGlobals.Kugel_d_min, this.PPMGlobals.Mit_Blocker);
        }
			
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }

    /// <summary>
    /// Applies one room dimension when any of the three room text boxes loses focus; the sender
    /// decides which component of Raumfaktor changes. The early return fires only when all three
    /// boxes already match Raumfaktor, so leaving one box converts and compares all three.
    /// </summary>
    private void Raumgroesse_TextBox_LostFocus(object sender, System.EventArgs e) 
    {
        // alten Wert retten
        zenraTra.BASIS_GLOBALS.Point3D Raumfaktor = this.PPMGlobals.Raumfaktor;

        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || int.TryParse(this.Raumgroesse_X_TextBox.Text, out int wx) && this.PPMGlobals.Raumfaktor.X == wx &&
			int.TryParse(this.Raumgroesse_Y_TextBox.Text, out int wy) && this.PPMGlobals.Raumfaktor.Y == wy && int.TryParse(this.Raumgroesse_Z_TextBox.Text, out int wz) && this.PPMGlobals.Raumfaktor.Z == wz) 
            return;
			
        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();
									
            // Text -> Variable übernehmen
            TextBox TB = (TextBox)sender; int TB_Int = Convert.ToInt32(TB.Text);
            // Values from 1 to 25 are accepted for every axis. Example: "30" throws here before
            // any component is written, and the catch rewrites all three boxes from the saved
            // Raumfaktor.
            if (TB_Int < 1 || TB_Int > PPMOBILE_GLOBALS.RAUMFAKTORMAX) throw new System.NotSupportedException();
								
            if (TB == this.Raumgroesse_X_TextBox)
            {
                this.PPMGlobals.Raumfaktor.X = Convert.ToInt32(this.Raumgroesse_X_TextBox.Text);
                // A value above the scroll bar's Maximum stays in Raumfaktor, but the bar is
                // pinned at Maximum, since assigning a Value beyond it would throw. Setting Value
                // raises ValueChanged, whose equality guard normally returns at once because
                // Raumfaktor already holds the new number.
                if (this.PPMGlobals.Raumfaktor.X <= this.Raumgroesse_X_ScrollBar.Maximum)
                    this.Raumgroesse_X_ScrollBar.Value = this.PPMGlobals.Raumfaktor.X;
                else this.Raumgroesse_X_ScrollBar.Value = this.Raumgroesse_X_ScrollBar.Maximum;
            }
            else if (TB == this.Raumgroesse_Y_TextBox)
            {
                this.PPMGlobals.Raumfaktor.Y = Convert.ToInt32(this.Raumgroesse_Y_TextBox.Text);
                if (this.PPMGlobals.Raumfaktor.Y <= this.Raumgroesse_Y_ScrollBar.Maximum)
                    this.Raumgroesse_Y_ScrollBar.Value = this.PPMGlobals.Raumfaktor.Y;
                else this.Raumgroesse_Y_ScrollBar.Value = this.Raumgroesse_Y_ScrollBar.Maximum;
            }
            else if (TB == this.Raumgroesse_Z_TextBox)
            {
                this.PPMGlobals.Raumfaktor.Z = Convert.ToInt32(this.Raumgroesse_Z_TextBox.Text);
                if (this.PPMGlobals.Raumfaktor.Z <= this.Raumgroesse_Z_ScrollBar.Maximum)
                    this.Raumgroesse_Z_ScrollBar.Value = this.PPMGlobals.Raumfaktor.Z;
                else this.Raumgroesse_Z_ScrollBar.Value = this.Raumgroesse_Z_ScrollBar.Maximum;
            }

            // Raumgröße verändert
            this.PPMGlobals.Raumfaktor_Neu = 255; this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
        }

        catch(Exception ex) 
        {
            string exmsg = ex.Message;
            SystemSounds.Hand.Play();
			
            // alte Werte restaurieren
            this.PPMGlobals.Raumfaktor = Raumfaktor;
            // All three boxes are rewritten, not only the sender, because Raumfaktor as a whole
            // was put back.
            this.Raumgroesse_X_TextBox.Text = Raumfaktor.X.ToString();
            this.Raumgroesse_Y_TextBox.Text = Raumfaktor.Y.ToString();
            this.Raumgroesse_Z_TextBox.Text = Raumfaktor.Z.ToString();
        }
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }
		
    /// <summary>
    /// Scroll-bar path for the room dimensions: it copies the moved bar's value into the matching
    /// Raumfaktor component and its text box. It returns while Raumfaktor_Neu is nonzero, so the
    /// room size is only applied again once that marker is back at 0.
    /// </summary>
    private void Raumgroesse_ScrollBar_ValueChanged(object sender, System.EventArgs e) 
    {
        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || (this.PPMGlobals.Raumfaktor.X == this.Raumgroesse_X_ScrollBar.Value &&
			this.PPMGlobals.Raumfaktor.Y == this.Raumgroesse_Y_ScrollBar.Value && this.PPMGlobals.Raumfaktor.Z == this.Raumgroesse_Z_ScrollBar.Value) ||
			this.PPMGlobals.Raumfaktor_Neu != 0) return;
			
        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart(); 

            // Raumgröße verändert
            ScrollBar SB = (ScrollBar)sender; int SB_Int = SB.Value;
            if (SB == this.Raumgroesse_X_ScrollBar) 
            {
                this.PPMGlobals.Raumfaktor.X = SB_Int;
                // Setting Text does not raise LostFocus, so the value is not checked a second time
                // by the text-box handler.
                this.Raumgroesse_X_TextBox.Text = SB_Int.ToString();
            }
            else if (SB == this.Raumgroesse_Y_ScrollBar) 
            {
                this.PPMGlobals.Raumfaktor.Y = SB_Int;
                this.Raumgroesse_Y_TextBox.Text = SB_Int.ToString();
            }
            else if (SB == this.Raumgroesse_Z_ScrollBar) 
            {
                this.PPMGlobals.Raumfaktor.Z = SB_Int;
                this.Raumgroesse_Z_TextBox.Text = SB_Int.ToString();
            }
            // Same flag-then-Groessen sequence as the text-box and Formgroesse paths.
            this.PPMGlobals.Raumfaktor_Neu = 255; this.PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
        }
			
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }
		
    /// <summary>
    /// Applies the value typed into the shared rotation box: in room-rotation mode it goes to
    /// Raumumdrehungen, otherwise to Rotation. The early return compares the text with whichever of
    /// the two is active.
    /// </summary>
    private void Rotation_TextBox_LostFocus(object sender, System.EventArgs e) 
    {
        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || (this.PPMGlobals.Raumrotation == false && int.TryParse(this.Rotation_TextBox.Text, out int wr) && this.PPMGlobals.Rotation == 
			wr) || (this.PPMGlobals.Raumrotation == true && int.TryParse(this.Rotation_TextBox.Text, out int wu) && 
			this.PPMGlobals.Raumumdrehungen == wu)) return;
				
        // alten Wert retten
        int Rotation = this.PPMGlobals.Rotation, Raumumdrehungen = this.PPMGlobals.Raumumdrehungen;
            
        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();
									
            // Text -> Variable übernehmen
            if (this.PPMGlobals.Raumrotation == true)
            {
                // Only negative values are rejected; the stored value has no upper limit.
                this.PPMGlobals.Raumumdrehungen = Convert.ToInt32(this.Rotation_TextBox.Text);
                if (this.PPMGlobals.Raumumdrehungen < 0) throw new System.NotSupportedException();

                // Grafik2Init is set around the scroll-bar update so
                // Rotation_ScrollBar_ValueChanged returns at once instead of writing the value
                // back.
                this.Grafik2Init = true;
                // Numbers at or above Maximum pin the scroll bar at Maximum while the global keeps
                // the typed value; for example, with Maximum 100, typing 150 stores 150 and shows
                // the bar at 100.
                if (this.PPMGlobals.Raumumdrehungen < this.Rotation_ScrollBar.Maximum)
                    this.Rotation_ScrollBar.Value = this.PPMGlobals.Raumumdrehungen;
                else this.Rotation_ScrollBar.Value = this.Rotation_ScrollBar.Maximum;
                this.Grafik2Init = false;
            }
            else
            {
                this.PPMGlobals.Rotation = Convert.ToInt32(this.Rotation_TextBox.Text);
                if (this.PPMGlobals.Rotation < 0) throw new System.NotSupportedException();
                // Only the non-room branch sets Neue_Rotation; Raumumdrehungen is stored without a
                // flag.
                this.PPMGlobals.Neue_Rotation = true;

                this.Grafik2Init = true;
                if (this.PPMGlobals.Rotation < this.Rotation_ScrollBar.Maximum)
                    this.Rotation_ScrollBar.Value = this.PPMGlobals.Rotation;
                else this.Rotation_ScrollBar.Value = this.Rotation_ScrollBar.Maximum;
                this.Grafik2Init = false;
            }
        }

        catch(Exception ex) 
        {
            string exmsg = ex.Message;
            SystemSounds.Hand.Play();

            // alte Werte restaurieren
            if (this.PPMGlobals.Raumrotation == true) 
            {
                // The mode is read again here, and since Raumrotation is not changed inside the
                // try block, the restore targets the same global the try block wrote.
                this.PPMGlobals.Raumumdrehungen = Raumumdrehungen;
                this.Rotation_TextBox.Text = Raumumdrehungen.ToString();
            }
            else 
            {
                this.PPMGlobals.Rotation = Rotation;
                this.Rotation_TextBox.Text = Rotation.ToString();
            }
        }
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }
		
    /// <summary>
    /// Scroll-bar counterpart of the rotation text box; it writes into Raumumdrehungen or Rotation
    /// by the same mode switch and mirrors the value into the text box. There is no catch, so an
    /// exception reaches the caller after the finally block has run.
    /// </summary>
    private void Rotation_ScrollBar_ValueChanged(object sender, System.EventArgs e) 
    {
        // ist gerade Laden im Gange?
        if (this.Grafik2Init == true || (this.PPMGlobals.Raumrotation == false && this.PPMGlobals.Rotation == 
			this.Rotation_ScrollBar.Value) || (this.PPMGlobals.Raumrotation == true && 
			this.PPMGlobals.Raumumdrehungen == this.Rotation_ScrollBar.Value)) return;
			
        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart(); 

            if (this.PPMGlobals.Raumrotation == true) 
            {
                this.PPMGlobals.Raumumdrehungen = this.Rotation_ScrollBar.Value;
                this.Rotation_TextBox.Text = this.PPMGlobals.Raumumdrehungen.ToString();
            }
            else 
            {
                this.PPMGlobals.Rotation = this.Rotation_ScrollBar.Value;
                // Neue_Rotation is set only in this branch, matching the text-box handler.
                this.PPMGlobals.Neue_Rotation = true;
                this.Rotation_TextBox.Text = this.PPMGlobals.Rotation.ToString();
            }
        }
			
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }

    /// <summary>
    /// Brings the sound page up to date. With Kontrollen_Init it sets the radio buttons and the 3D
    /// check box from the globals, and with Text_Init it loads the labels and tooltips for
    /// userlang. KlangInit stays true throughout so the click handlers ignore the Checked changes
    /// this causes, and the catch resets it as well.
    /// </summary>
    public void Klang_Init(bool Kontrollen_Init, bool Text_Init)
    {
        try
        {
            // Wenn wir von außerhalb aufgerufen werden, dann asynchron und sofort zurück (unbedingt!)
            if (base.InvokeRequired)
            {
                // Off the UI thread the call is posted again with BeginInvoke and returns at once,
                // so the caller does not wait for the dialog; the body then runs later on the UI
                // thread with the same two flags.
                DialogDelegate d; d = new DialogDelegate(this.Klang_Init);
                this.BeginInvoke(d, new object[] { Kontrollen_Init, Text_Init }); return;
            }

            // Klangindex initialisieren
            this.KlangInit = true;

            // Testversion?
            if (this.BGlobals.TESTVERSION)
            {
                // In a test version, themes above 3 fall back to 1 and buttons 4 to 14 are
                // disabled, leaving off and themes 1 to 3 selectable.
                if (this.PPMGlobals.Klangthema > 3) this.PPMGlobals.Klangthema = 1;
                this.Klang4_RadioButton.Enabled = false; this.Klang5_RadioButton.Enabled = false;
                this.Klang6_RadioButton.Enabled = false; this.Klang7_RadioButton.Enabled = false;
                this.Klang8_RadioButton.Enabled = false; this.Klang9_RadioButton.Enabled = false;
                this.Klang10_RadioButton.Enabled = false; this.Klang11_RadioButton.Enabled = false;
                this.Klang12_RadioButton.Enabled = false; this.Klang13_RadioButton.Enabled = false;
                this.Klang14_RadioButton.Enabled = false;
            }

            // Kontrollenwerte initialisieren
            if (Kontrollen_Init == true)
            {
                // Button numbers and theme numbers differ: buttons 6 to 10 stand for themes 10 to
                // 14 and buttons 11 to 14 for themes 6 to 9, so Klangthema 12 checks
                // Klang8_RadioButton. Klangthema_RadioButton_Click repeats the same mapping, and
                // the two must be kept in step.
                this.Klang_aus_RadioButton.Checked = this.PPMGlobals.Klangthema == 0;
                this.Klang1_RadioButton.Checked = this.PPMGlobals.Klangthema == 1;
                this.Klang2_RadioButton.Checked = this.PPMGlobals.Klangthema == 2;
                this.Klang3_RadioButton.Checked = this.PPMGlobals.Klangthema == 3;
                this.Klang4_RadioButton.Checked = this.PPMGlobals.Klangthema == 4;
                this.Klang5_RadioButton.Checked = this.PPMGlobals.Klangthema == 5;
                this.Klang6_RadioButton.Checked = this.PPMGlobals.Klangthema == 10;
                this.Klang7_RadioButton.Checked = this.PPMGlobals.Klangthema == 11;
                this.Klang8_RadioButton.Checked = this.PPMGlobals.Klangthema == 12;
                this.Klang9_RadioButton.Checked = this.PPMGlobals.Klangthema == 13;
                this.Klang10_RadioButton.Checked = this.PPMGlobals.Klangthema == 14;
                this.Klang11_RadioButton.Checked = this.PPMGlobals.Klangthema == 6;
                this.Klang12_RadioButton.Checked = this.PPMGlobals.Klangthema == 7;
                this.Klang13_RadioButton.Checked = this.PPMGlobals.Klangthema == 8;
                this.Klang14_RadioButton.Checked = this.PPMGlobals.Klangthema == 9;

                // When DSound exists but DirectSound is not usable, 3D sound is switched off and
                // its check box disabled; with DSound null the check box just shows Klang3D.
                if (this.PPMGlobals.DSound != null && this.PPMGlobals.DSound.DirectSoundOK == false)
                {
                    this.Klang3D_CheckBox.Enabled = false; this.PPMGlobals.Klang3D = false;
                }
                this.Klang3D_CheckBox.Checked = this.PPMGlobals.Klang3D;
            }

            // Textwerte initialisieren
            if (Text_Init == true)
            {
                // Klang_Texte is indexed by language, row and column, with column 0 the label and
                // column 1 the tooltip. Rows follow the button numbers, not the theme numbers: row
                // 0 is the group box, 15 is off and 16 is 3D.
                this.Klangthema_GroupBox.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 0, 0];
                this.DialogToolTip.SetToolTip(this.Klangthema_GroupBox, this.PPMDlgTexte.Klang_Texte[this.userlang, 0, 1]);
                this.Klang1_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 1, 0];
                this.DialogToolTip.SetToolTip(this.Klang1_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 1, 1]);
                this.Klang2_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 2, 0];
                this.DialogToolTip.SetToolTip(this.Klang2_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 2, 1]);
                this.Klang3_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 3, 0];
                this.DialogToolTip.SetToolTip(this.Klang3_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 3, 1]);
                this.Klang4_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 4, 0];
                this.DialogToolTip.SetToolTip(this.Klang4_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 4, 1]);
                this.Klang5_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 5, 0];
                this.DialogToolTip.SetToolTip(this.Klang5_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 5, 1]);
                this.Klang6_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 6, 0];
                this.DialogToolTip.SetToolTip(this.Klang6_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 6, 1]);
                this.Klang7_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 7, 0];
                this.DialogToolTip.SetToolTip(this.Klang7_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 7, 1]);
                this.Klang8_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 8, 0];
                this.DialogToolTip.SetToolTip(this.Klang8_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 8, 1]);
                this.Klang9_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 9, 0];
                this.DialogToolTip.SetToolTip(this.Klang9_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 9, 1]);
                this.Klang10_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 10, 0];
                this.DialogToolTip.SetToolTip(this.Klang10_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 10, 1]);
                this.Klang11_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 11, 0];
                this.DialogToolTip.SetToolTip(this.Klang11_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 11, 1]);
                this.Klang12_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 12, 0];
                this.DialogToolTip.SetToolTip(this.Klang12_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 12, 1]);
                this.Klang13_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 13, 0];
                this.DialogToolTip.SetToolTip(this.Klang13_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 13, 1]);
                this.Klang14_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 14, 0];
                this.DialogToolTip.SetToolTip(this.Klang14_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 14, 1]);
                this.Klang_aus_RadioButton.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 15, 0];
                this.DialogToolTip.SetToolTip(this.Klang_aus_RadioButton, this.PPMDlgTexte.Klang_Texte[this.userlang, 15, 1]);
                this.Klang3D_CheckBox.Text = this.PPMDlgTexte.Klang_Texte[this.userlang, 16, 0];
                this.DialogToolTip.SetToolTip(this.Klang3D_CheckBox, this.PPMDlgTexte.Klang_Texte[this.userlang, 16, 1]);
            }

            // While PPMDialog_Init is false, the current theme and 3D flag are copied to
            // Klangthema_Alt and Klang3D_Alt.
            if (this.PPMGlobals.PPMDialog_Init == false)
            {
                this.PPMGlobals.Klangthema_Alt = this.PPMGlobals.Klangthema;
                this.PPMGlobals.Klang3D_Alt = this.PPMGlobals.Klang3D;
            }

            // Klangindex initialisiert
            this.KlangInit = false;
        }
        catch (Exception ex)
        {
            // KlangInit is cleared here too; otherwise every later sound click would be ignored.
            this.BGlobals.BPrj.Ausnahmeprotokollierung(ex, true); this.KlangInit = false;
        }
    }

    /// <summary>
    /// Reads the selected sound theme from the radio buttons after a click. When it differs from
    /// the previous one, DSound switches to it with the current KugelRect, Raumtiefe and 3D
    /// setting. The buttons are tested in sequence and each checked one overwrites Klangthema, so
    /// with no button checked the old theme stays.
    /// </summary>
    private void Klangthema_RadioButton_Click(object sender, System.EventArgs e)
    {
        // alten Index retten
        int Klangthema = this.PPMGlobals.Klangthema;

        // ist gerade Laden im Gange?
        if (this.KlangInit == true) return;
        this.BGlobals.BPrj.ThreadSynchroStart();

        // gewähltes Klangthema übernehmen
        if (this.Klang_aus_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 0;
        if (this.Klang1_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 1;
        if (this.Klang2_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 2;
        if (this.Klang3_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 3;
        if (this.Klang4_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 4;
        if (this.Klang5_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 5;
        if (this.Klang6_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 10;
        if (this.Klang7_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 11;
        if (this.Klang8_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 12;
        if (this.Klang9_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 13;
        if (this.Klang10_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 14;
        if (this.Klang11_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 6;
        if (this.Klang12_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 7;
        if (this.Klang13_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 8;
        if (this.Klang14_RadioButton.Checked == true) this.PPMGlobals.Klangthema = 9;

        // Comparing with the saved index keeps the sound from being set up again when the already
        // active button is clicked.
        if (Klangthema != this.PPMGlobals.Klangthema && this.PPMGlobals.DSound!=null)
            this.PPMGlobals.DSound.PPMKlangthema(this.PPMGlobals.KugelRect, this.PPMGlobals.Raumtiefe, this.PPMGlobals.Klangthema, this.PPMGlobals.Klang3D);
        this.BGlobals.BPrj.ThreadSynchroEnde();
    }

    /// <summary>
    /// Toggles 3D sound: Klang3D follows the check box, and when DirectSound works, the 3D buffers
    /// and the listener are set again for the current KugelRect and Raumtiefe so the change applies
    /// at once.
    /// </summary>
    private void KlangDialogseite_CheckBox_Click(object sender, System.EventArgs e)
    {
        if (this.KlangInit == true) return;

        try
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroStart();

            if ((CheckBox)sender == this.Klang3D_CheckBox)
            {
                if (this.Klang3D_CheckBox.Checked == true) this.PPMGlobals.Klang3D = true;
                else this.PPMGlobals.Klang3D = false;

                // With DirectSound not usable only the flag changes; Klang_Init disables the check
                // box in that case.
                if (this.PPMGlobals.DSound != null && this.PPMGlobals.DSound.DirectSoundOK == true)
                {
                    // aktuelle Ballklangquellen auf neu setzen
                    this.PPMGlobals.DSound.Set3DBuffer(this.PPMGlobals.Klang3D, this.PPMGlobals.KugelRect, this.PPMGlobals.Raumtiefe, 
                        this.PPMGlobals.DSound.RefDS3DBuffer, this.PPMGlobals.DSound.Backbuffer_Datei, this.PPMGlobals.DSound.RefDS3DBackbuffer);
                    this.PPMGlobals.DSound.Set3DListener(this.PPMGlobals.KugelRect, this.PPMGlobals.Positionsmodus, this.PPMGlobals.Raumtiefe);
                }
            }
        }
        catch(Exception ex) 
        {
            SystemSounds.Hand.Play();
            this.BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
        } 
        finally
        {
            // Threadsynchronisation
            this.BGlobals.BPrj.ThreadSynchroEnde();
        }
    }

    #endregion BDialog_Fertig_RadioButton_CheckBox_Klick
}
}
