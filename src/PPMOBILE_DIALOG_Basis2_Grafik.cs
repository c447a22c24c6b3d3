/*
 * Handles three pages of the settings dialog: ball motion with the motion sensor, room graphics
 * with ball types and ambient light, and ball count, ball and room size and rotation. The event
 * handlers write user input directly into the shared PPMGlobals fields and raise change flags such
 * as neue_Ballbewegung or neuer_Umgebungslichtwert. Most of them wrap that work in
 * BGlobals.BPrj.ThreadSynchroStart and ThreadSynchroEnde inside a try/finally, so the end call
 * runs even when a step throws. The two Init methods work in the other direction: they fill
 * controls and captions from PPMGlobals and the language text tables, and they re-post themselves
 * to the UI thread when called from another thread. While a page is being filled, its flag
 * (Basis2Init, GrafikInit or Grafik2Init) is set so that handlers ignore the control changes the
 * code makes itself. Unless PPMDialog_Init is set, the loaded values are also copied into the
 * matching _Alt fields.
 */
using System;
using System.Windows.Forms;
using System.Media;

namespace PPM
{
    /// <summary>
    /// GUI/Dialog für PPM
    /// </summary>
    public partial class PPMOBILE_DIALOG : Form
    {
        #region Basis2-Dialogseite

        /// <summary>
        /// Shared ValueChanged handler for the three motion-direction scrollbars; the sender
        /// decides which axis of PPMGlobals.Ballbewegung is written.
        /// </summary>
        private void Ballbewegungsrichtung_ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // While the page is being filled from code, scrollbar changes must not be written back
            // into the globals.
            if (Basis2Init) return;
            // Returns when nothing differs on any axis. This check also stops the handler
            // re-entering itself: writing the scrollbar Value further down raises ValueChanged
            // again, and that nested call finds the values equal and leaves.
            if (PPMGlobals.Ballbewegung.X == BWR_X_ScrollBar.Value && PPMGlobals.Ballbewegung.Y == BWR_Y_ScrollBar.Value && PPMGlobals.Ballbewegung.Z == BWR_Z_ScrollBar.Value) return;

            try
            {
                // Everything from here on is paired with ThreadSynchroEnde in the finally block,
                // so the early returns above are the only exits that skip the pair.
                BGlobals.BPrj.ThreadSynchroStart();

                // The cast assumes the handler is wired only to ScrollBar controls; any other
                // sender throws InvalidCastException before any global is touched.
                ScrollBar s = (ScrollBar)sender;

                int        n = s.Value;

                            
                if (s == this.BWR_X_ScrollBar)
                {
                    // Values outside -16..16 wrap around to the opposite end instead of being
                    // clamped. For example, n = 17 becomes -16 and n = -17 becomes 16; a value
                    // inside the range is kept as it is.
                    PPMGlobals.Ballbewegung.X = n;
                    if (PPMGlobals.Ballbewegung.X < -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                        PPMGlobals.Ballbewegung.X = PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX;
                    else
                        if (PPMGlobals.Ballbewegung.X > PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                            PPMGlobals.Ballbewegung.X = -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX;
                    // The text box shows the value after wrapping, so it always agrees with the
                    // global.
                    BWR_X_TextBox.Text = Convert.ToString(PPMGlobals.Ballbewegung.X);

                    // Feeds the wrapped value back to the scrollbar. The cast to int is needed
                    // because Ballbewegung's component type is not int here. The nested
                    // ValueChanged this raises exits at the equality check as long as the other
                    // two axes already match.
                    BWR_X_ScrollBar.Value = (int)PPMGlobals.Ballbewegung.X;
                }

                if (s == this.BWR_Y_ScrollBar)
                {
                    // Same wrap-around rule as the X axis, applied to Y.
                    PPMGlobals.Ballbewegung.Y = n;
                    if (PPMGlobals.Ballbewegung.Y < -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                        PPMGlobals.Ballbewegung.Y = PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX;
                    else
                        if (PPMGlobals.Ballbewegung.Y > PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                            PPMGlobals.Ballbewegung.Y = -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX;
                    BWR_Y_TextBox.Text = Convert.ToString(PPMGlobals.Ballbewegung.Y);

                    BWR_Y_ScrollBar.Value = (int)PPMGlobals.Ballbewegung.Y;
                }
                            
                if (s == this.BWR_Z_ScrollBar)
                {
                    // Same wrap-around rule as the X axis, applied to Z.
                    PPMGlobals.Ballbewegung.Z = n;
                    if (PPMGlobals.Ballbewegung.Z < -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                        PPMGlobals.Ballbewegung.Z = PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX;
                    else
                        if (PPMGlobals.Ballbewegung.Z > PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                            PPMGlobals.Ballbewegung.Z = -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX;
                    BWR_Z_TextBox.Text = Convert.ToString(PPMGlobals.Ballbewegung.Z);

                    BWR_Z_ScrollBar.Value = (int)PPMGlobals.Ballbewegung.Z;
                }

                // Set after the component has been stored and wrapped, so anything reading the
                // flag sees the final value. It is set for every sender, even one that matched
                // none of the three scrollbars.
                PPMGlobals.neue_Ballbewegung = true;
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        } // private void Ballbewegungsrichtung_ScrollBar_ValueChanged


        /// <summary>
        /// Click handler shared by the random-motion and motion-sensor check boxes on the motion
        /// page. Setting Checked from code does not raise Click, so the Checked writes below do not
        /// call this handler again.
        /// </summary>
        private void Basis2Dialogseite_CheckBox_Click(object sender, EventArgs e)
        {
            if (Basis2Init) return;

            try
            {
		        BGlobals.BPrj.ThreadSynchroStart();
            
                CheckBox c = (CheckBox)sender;

                // Random motion only copies the check state; no sensor call is made for this box.
                if (c == this.BWR_zufaellig_CheckBox)
                    PPMGlobals.Bbw_zufaellig = this.BWR_zufaellig_CheckBox.Checked;
                else
        	        if (c == this.BWR_BSSensor_CheckBox)
                    {
                        // When Mit_Blocker is set, the sensor cannot be turned on: the box is
                        // forced back to unchecked and the global follows it. Because Bbw_BSSensor
                        // ends up false, the code then takes the else branch below and calls
                        // BSSensor_Exit.
                        if (PPMGlobals.Mit_Blocker)
                        {
    		                SystemSounds.Question.Play();
                            PPMGlobals.Bbw_BSSensor = this.BWR_BSSensor_CheckBox.Checked = false;
                        }
                        else
                            PPMGlobals.Bbw_BSSensor = this.BWR_BSSensor_CheckBox.Checked;

                        if (PPMGlobals.Bbw_BSSensor)
                        {
                            // Sensor start-up is tried only when the sensor was just enabled. On
                            // failure Bbw_BSSimulator is switched on, and Bbw_BSSensor is left
                            // true.
                            if (!BGlobals.BPrj.BSSensor_Init())
                            {
                                PPMGlobals.Bbw_BSSimulator = true;
        		                SystemSounds.Question.Play();
                                // Message and title rows are indexed with User_Language - 1, so
                                // language numbers are 1-based: language 1 uses row 0. A value of
                                // 0 or one above the table size throws IndexOutOfRangeException,
                                // which the catch below logs.
                                System.Windows.Forms.MessageBox.Show(PPM_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, (int) PPM_TEXTE.MessageBoxTexte1.BS_Sensor_K_Init], PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            }
                            
                            // Sensor mode and random motion exclude each other. Turning the sensor
                            // on clears random motion in both the global and the check box,
                            // whether or not start-up succeeded.
                            PPMGlobals.Bbw_zufaellig = false;
                            this.BWR_zufaellig_CheckBox.Checked = false;
                        }
                        else
                        {
                            // Turning the sensor off also resets the simulator flag before the
                            // sensor is shut down, so neither mode stays active.
                            PPMGlobals.Bbw_BSSimulator = false;
                            BGlobals.BPrj.BSSensor_Exit();
                        }
                    }
            }
            catch (Exception ex)
            {
		        // Any failure in the branch above is signalled with a sound and logged rather than
		        // passed on to WinForms. The finally block still runs ThreadSynchroEnde.
		        SystemSounds.Hand.Play();
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        } // private void Basis2Dialogseite_CheckBox_Click
        #endregion


        #region Grafik-Dialogseite

        /// <summary>
        /// Signature matches Grafik_Init and Grafik2_Init, so either method can be packed into this
        /// delegate and posted to the UI thread.
        /// </summary>
        private delegate void DialogDelegate(bool Kontrollen_Init, bool Text_Init); // Delegate-Typdefinition
		public  void Grafik_Init(bool Kontrollen_Init, bool Text_Init)
		{
            try
            {
                // When called from a worker thread, the method queues a copy of itself with the
                // same arguments on the dialog's thread and returns at once. BeginInvoke does not
                // wait, so the caller cannot assume the controls are updated when this returns.
                if (InvokeRequired)
                {
                    // Aufruf im Kontext des Hauptthreads
                    DialogDelegate method = new DialogDelegate(Grafik_Init);
                    this.BeginInvoke(method, new Object[] { Kontrollen_Init, Text_Init });
                    return;
                }
                
                // Raised for the whole update so that the check box, text box and scrollbar
                // handlers of this page ignore the changes made below.
                GrafikInit = true;

                // The test version locks the first room pattern and the whole ambient-light group.
                // This runs on every call, regardless of the two arguments.
                if (BGlobals.TESTVERSION)
			    {
        			this.RGMuster1RadioButton.Enabled = false;
                    this.Umgebungslicht_GroupBox.Enabled = false;
                }
				
				////Normal start initialization
				if (Kontrollen_Init)
                {
                    // Codes 0 to 4 select the radio button in the same order RGRadioButton_Click
                    // uses. Any other code leaves the radio buttons as they are.
                    switch (PPMGlobals.Raumgrafik)
                    {
                        case 0: this.RGMuster1RadioButton.Checked = true;       break;
                        case 1: this.RGMuster2RadioButton.Checked = true;       break;
                        case 2: this.RGFarbenRadioButton.Checked = true;        break;
                        case 3: this.RGdurchsichtigRadioButton.Checked = true;  break;
                        case 4: this.RGkeineRadioButton.Checked = true;         break;
                    }
                    // Objekt_Art is a bit set; each check box shows whether its own flag bit is
                    // set. For example, with the football and handball bits set, the Kugel box
                    // ends up unchecked.
                    this.Fussball_CheckBox.Checked = 0 != (PPMGlobals.Objekt_Art & (int)PPMOBILE_GLOBALS.Objektart_Flags.Objektfussball);
                    this.Kugel_CheckBox.Checked    = 0 != (PPMGlobals.Objekt_Art & (int)PPMOBILE_GLOBALS.Objektart_Flags.Objektkugel);
                    this.Handball_CheckBox.Checked = 0 != (PPMGlobals.Objekt_Art & (int)PPMOBILE_GLOBALS.Objektart_Flags.Objekthandball);
					this.Umgebungslicht_CheckBox.Checked = PPMGlobals.Lichtsensor_aktiv;
					// The text box gets the stored value unclamped, while the scrollbar below is
					// capped at its Maximum. With a Maximum of 100, a stored 150 shows as 150 in
					// the text box while the bar sits at 100. A value below the bar's Minimum
					// makes the Value setter throw, which lands in the catch at the end.
					this.Umgebungslicht_TextBox.Text = Convert.ToString(PPMGlobals.Umgebungslichtwert);
					if (PPMGlobals.Umgebungslichtwert <= this.Umgebungslicht_ScrollBar.Maximum)
						this.Umgebungslicht_ScrollBar.Value = PPMGlobals.Umgebungslichtwert;
					else
						this.Umgebungslicht_ScrollBar.Value = this.Umgebungslicht_ScrollBar.Maximum;
                } // if (Kontrollen_Init)


				
	            ////Texte
	            if (Text_Init)
                {
                    // Caption tables are indexed by language, item and text kind (group caption or
                    // tooltip). userlang selects the language row directly, without the -1 used
                    // for the message box tables.
                    RaumgrafikGroupBox.Text = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Raumgrafik_Text, (int)Grafik_Texte_text_nr.Raumgrafik_Grupptext];
                    DialogToolTip.SetToolTip(RaumgrafikGroupBox, PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Raumgrafik_Text, (int)Grafik_Texte_text_nr.Raumgrafik_Tooltiptext]); 

                    // The five radio captions come from the room-graphics menu text table. Rows 0
                    // to 4 follow the same order as the Raumgrafik codes, so the dialog and the
                    // menu show matching names.
                    RGMuster1RadioButton.Text = PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 0, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Name_Text];
                    DialogToolTip.SetToolTip(RGMuster1RadioButton, PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 0, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Tooltip_Text]); 
                    RGMuster2RadioButton.Text = PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 1, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Name_Text];
                    DialogToolTip.SetToolTip(RGMuster2RadioButton, PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 1, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Tooltip_Text]); 
                    RGFarbenRadioButton.Text = PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 2, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Name_Text];
                    DialogToolTip.SetToolTip(RGFarbenRadioButton, PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 2, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Tooltip_Text]); 
                    RGdurchsichtigRadioButton.Text = PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 3, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Name_Text];
                    DialogToolTip.SetToolTip(RGdurchsichtigRadioButton, PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 3, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Tooltip_Text]); 
                    RGkeineRadioButton.Text = PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 4, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Name_Text];
                    DialogToolTip.SetToolTip(RGkeineRadioButton, PPM_MENUE_TEXTE.RaumgrafikMenueTexte[userlang, 4, (int)PPM_MENUE_TEXTE.RaumgrafikMenueTexte_text_nr.Tooltip_Text]); 

                    Objekte_GroupBox.Text = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Objekte_Text, (int)Grafik_Texte_text_nr.Objekte_Grupptext];
                    DialogToolTip.SetToolTip(Objekte_GroupBox, PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Objekte_Text, (int)Grafik_Texte_text_nr.Objekte_Tooltiptext]); 
                    this.Fussball_CheckBox.Text = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Fussball_Text, (int)Grafik_Texte_text_nr.Fussball_Grupptext];
                    this.Kugel_CheckBox.Text    = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Kugel_Text   , (int)Grafik_Texte_text_nr.Kugel_Grupptext]; 
                    this.Handball_CheckBox.Text = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Handball_Text, (int)Grafik_Texte_text_nr.Handball_Grupptext];

                    Umgebungslicht_GroupBox.Text = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Umgebungslicht_Text, (int)Grafik_Texte_text_nr.Umgebungslicht_Grupptext];
                    // The tooltip is attached to the text box, not to the group box, unlike the
                    // other groups on this page.
                    DialogToolTip.SetToolTip(Umgebungslicht_TextBox, PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Umgebungslicht_Text, (int)Grafik_Texte_text_nr.Umgebungslicht_Tooltiptext]);
                    Umgebungslicht_CheckBox.Text = PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Umgebungslichtsensor_Text, (int)Grafik_Texte_text_nr.Umgebungslichtsensor_Grupptext];
                    DialogToolTip.SetToolTip(Umgebungslicht_CheckBox, PPMDlgTexte.Grafik_Texte[userlang, (int)Grafik_Texte_eins.Umgebungslichtsensor_Text, (int)Grafik_Texte_text_nr.Umgebungslichtsensor_Tooltiptext]); 
				}


                // Records the current values as the _Alt copies. When PPMDialog_Init is already
                // set, the copies are left untouched, so later calls do not overwrite them.
                if (!PPMGlobals.PPMDialog_Init)
                {
                    PPMGlobals.Raumgrafik_Alt                  = PPMGlobals.Raumgrafik;
                    PPMGlobals.Objekt_Art_Alt                  = PPMGlobals.Objekt_Art;
                    PPMGlobals.Umgebungslichtwert_Alt          = PPMGlobals.Umgebungslichtwert;
                    PPMGlobals.Lichtsensor_aktiv_Alt           = PPMGlobals.Lichtsensor_aktiv;
                }
            
                // Cleared only after all control writes, so that no handler reacts to a
                // half-filled page.
                GrafikInit = false;
            }
            catch (Exception ex)
            {
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
                // Also cleared on failure; otherwise the page's handlers would keep ignoring user
                // input.
                GrafikInit = false;
            }
        } // public void Grafik_Init

    
	    /// <summary>
	    /// Works out the room-graphics code from the checked radio button, defaulting to 2 when
	    /// none is checked. It then runs the matching menu item's Click, so a choice in the dialog
	    /// and a choice in the menu go through the same code. This handler does not check
	    /// GrafikInit and does not call ThreadSynchroStart itself.
	    /// </summary>
	    private void RGRadioButton_Click(object sender, EventArgs e)
        {
            int n = 2; //define Farben als n=2 (Timerabteil. ERSTWARE)

            if (RGMuster1RadioButton.Checked)
                n=0; //define Muster1 als n=0 (Timerabteil. ERSTWARE)
            else
                if (RGMuster2RadioButton.Checked)
                    n=1; //define Muster2 als n=1 (Timerabteil. ERSTWARE)
                else
                    if (RGFarbenRadioButton.Checked)
                        n=2; //define Farben als n=2 (Timerabteil. ERSTWARE)
                    else
                        if (RGdurchsichtigRadioButton.Checked)
                            n=3; //define Durchsichtig als n=3 (Timerabteil. ERSTWARE)
                        else
                            if (RGkeineRadioButton.Checked)
                                n=4; //define Keine als n=4 (Timerabteil. ERSTWARE)

            // RaumgrafikMenueItems must hold at least five items, in the order 0 to 4 above; a
            // shorter list throws IndexOutOfRangeException here.
            PPMGlobals.RaumgrafikMenueItems[n].PerformClick(); // ruft Timer-Thread auf bei Raumgrafik-Veränderung!
        } // private void RGRadioButton_Click


		/// <summary>
		/// Click handler for the three ball-type check boxes and the ambient-light-sensor box. It
		/// keeps Objekt_Art and Lichtsensor_aktiv in step with the boxes.
		/// </summary>
		private void GrafikDialogseite_CheckBox_Click(object sender, EventArgs e)
        {
            if (GrafikInit) return;

            try
            {
		        BGlobals.BPrj.ThreadSynchroStart();

                CheckBox c = (CheckBox)sender;

                // Each ball type sets PPM_Init to 2 before toggling its bit. The light-sensor box
                // does not touch PPM_Init.
                if (c == Fussball_CheckBox)
			    {	
                    PPMGlobals.PPM_Init = 2; // PPMG_ButtonJa_Click!!
                    // OR sets only this type's bit, and AND with the complement clears only it.
                    // For example, unchecking Kugel when football and Kugel are set leaves just
                    // the football bit. Nothing here prevents all three bits from being cleared,
                    // which leaves Objekt_Art at 0.
                    if (Fussball_CheckBox.Checked)
                        PPMGlobals.Objekt_Art |= (int)PPMOBILE_GLOBALS.Objektart_Flags.Objektfussball;
                    else
                        PPMGlobals.Objekt_Art &= (int)~PPMOBILE_GLOBALS.Objektart_Flags.Objektfussball;
                }
                else
                    if (c == Kugel_CheckBox)
                    {
					    PPMGlobals.PPM_Init = 2; // PPMG_ButtonJa_Click!!
					    if (Kugel_CheckBox.Checked)
                            PPMGlobals.Objekt_Art |= (int)PPMOBILE_GLOBALS.Objektart_Flags.Objektkugel;
                        else
                            PPMGlobals.Objekt_Art &= (int)~PPMOBILE_GLOBALS.Objektart_Flags.Objektkugel;
                    }
                    else
                        if (c == Handball_CheckBox)
                        {
					        PPMGlobals.PPM_Init = 2; // PPMG_ButtonJa_Click!!
					        if (Handball_CheckBox.Checked)
                                PPMGlobals.Objekt_Art |= (int)PPMOBILE_GLOBALS.Objektart_Flags.Objekthandball;
                            else
                                PPMGlobals.Objekt_Art &= (int)~PPMOBILE_GLOBALS.Objektart_Flags.Objekthandball;
                        }
                        else
                            if (c == this.Umgebungslicht_CheckBox)
                            {
                                // The global follows the box first, and the sensor is then started
                                // or stopped to match.
                                PPMGlobals.Lichtsensor_aktiv = this.Umgebungslicht_CheckBox.Checked;
                    
					            if (PPMGlobals.Lichtsensor_aktiv)
                                {
                                    // If the sensor cannot be started, the box and the global are
                                    // both reset to off before the message appears. The setting is
                                    // therefore never left on without a working sensor.
                                    if (!BGlobals.BPrj.Lichtsensor_Init())
                                    {
					                    this.Umgebungslicht_CheckBox.Checked = false;
                                        PPMGlobals.Lichtsensor_aktiv = false;
        		                        SystemSounds.Question.Play();
                                        System.Windows.Forms.MessageBox.Show(PPM_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, (int) PPM_TEXTE.MessageBoxTexte1.Lichtsensor_K_Init], PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                    } // if (!BGlobals.BPrj.Lichtsensor_Init())
                                }
                                else
								    BGlobals.BPrj.Lichtsensor_Exit();
                            }
            }
            catch (Exception ex)
            {
		        SystemSounds.Hand.Play();
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        }// private void GrafikDialogseite_CheckBox_Click


        /// <summary>
        /// Accepts a typed ambient-light value when the text box loses focus. Non-numeric,
        /// overflowing or negative input is rejected, and both the global and the text are restored
        /// to the previous value.
        /// </summary>
        private void Umgebungslicht_TextBox_LostFocus(object sender, EventArgs e)
        {
            // The previous value is captured before any guard, so the catch block can always
            // restore it.
            int Umgebungslichtwert = PPMGlobals.Umgebungslichtwert;
            int wert;

            if (GrafikInit) return;
            // Skips the update when the text parses to the value already stored. Text that does
            // not parse falls through on purpose, so the conversion below throws and the old value
            // is restored.
            if (int.TryParse(Umgebungslicht_TextBox.Text, out wert) && PPMGlobals.Umgebungslichtwert == wert) return;

            try
            {
                BGlobals.BPrj.ThreadSynchroStart();

                PPMGlobals.Umgebungslichtwert = Convert.ToInt32(Umgebungslicht_TextBox.Text);
                // Negative values are accepted by the conversion, so they are rejected here
                // explicitly. For example, "-5" is stored for a moment, then this throws and the
                // catch puts back the previous value.
                if (PPMGlobals.Umgebungslichtwert < 0)
					throw new System.NotSupportedException();

                BGlobals.Pause_Aussetzen = PPMGlobals.neuer_Umgebungslichtwert = true;
                // Suppresses Umgebungslicht_ScrollBar_ValueChanged while the bar is moved from
                // code. Without this, that handler would run a second pass with the
                // synchronisation calls and write the value again.
                GrafikInit = true;
                // Values at or above the bar's Maximum put the bar at Maximum, while the text box
                // keeps the typed number. A value equal to Maximum gives the same result in either
                // branch.
                if (PPMGlobals.Umgebungslichtwert < Umgebungslicht_ScrollBar.Maximum)
                    Umgebungslicht_ScrollBar.Value = PPMGlobals.Umgebungslichtwert;
                else
                    Umgebungslicht_ScrollBar.Value = Umgebungslicht_ScrollBar.Maximum;
                GrafikInit = false;
            }
            catch (Exception)
            {
		        SystemSounds.Hand.Play();
				// Restores both the global and the text, so the box never keeps showing a value
				// that was rejected.
				PPMGlobals.Umgebungslichtwert = Umgebungslichtwert; // zurück
				Umgebungslicht_TextBox.Text = Convert.ToString(Umgebungslichtwert);
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        }// Umgebungslicht_TextBox_LostFocus

        /// <summary>
        /// Copies a scrollbar move into the ambient-light global and mirrors it in the text box.
        /// The scrollbar range alone limits the value, so no parsing or sign check is needed.
        /// </summary>
        private void Umgebungslicht_ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (GrafikInit) return;
            // Stops the handler when the bar already shows the stored value, for example after the
            // text-box handler has set both.
            if (PPMGlobals.Umgebungslichtwert == Umgebungslicht_ScrollBar.Value) return;

            try
            {
                BGlobals.BPrj.ThreadSynchroStart();
			
                PPMGlobals.Umgebungslichtwert = Umgebungslicht_ScrollBar.Value;
                BGlobals.Pause_Aussetzen = PPMGlobals.neuer_Umgebungslichtwert = true;
				// Setting Text does not move focus, so the LostFocus handler above is not
				// triggered by this write.
				Umgebungslicht_TextBox.Text = Convert.ToString(PPMGlobals.Umgebungslichtwert);
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        } // private void Umgebungslicht_ScrollBar_ValueChanged

        #endregion


        #region Grafik2-Dialogseite

        /// <summary>
        /// Fills the ball-count, ball-size, room-size and rotation page. It uses the same thread
        /// marshalling and suppression-flag pattern as Grafik_Init, here with Grafik2Init.
        /// </summary>
        public  void Grafik2_Init(bool Kontrollen_Init, bool Text_Init)
		{
            try
            {
                if (InvokeRequired)
                {
                    // Aufruf im Kontext des Hauptthreads
                    DialogDelegate method = new DialogDelegate(Grafik2_Init);
                    // Reuses DialogDelegate because this method has the same two-bool signature as
                    // Grafik_Init.
                    this.BeginInvoke(method, new Object[] { Kontrollen_Init, Text_Init });
                    return;
                }
                
                Grafik2Init = true;

                // The test version caps the ball-count bar at 3 and locks room rotation. The full
                // version raises the bar to 100 and sets PPMKUGELMAX_ANZ to 500. PPMKUGELMAX_ANZ
                // is written only in the full version, and the caps are applied on every call,
                // before any Value is set.
                if (BGlobals.TESTVERSION)
			    {
				    this.Ballanzahl_ScrollBar.Maximum = 3;
                   this.Raumrotation_checkBox.Enabled = false;
                }
			    else
			    {
                    PPMGlobals.PPMKUGELMAX_ANZ = 500;
				    this.Ballanzahl_ScrollBar.Maximum = 100;
                }
				
				if (Kontrollen_Init)
                {
				    // The count text shows Kugelmax unclamped, while the bar is capped. In the
				    // test version, a stored 10 shows as "10" next to a bar at 3.
				    Ballanzahl_TextBox.Text = Convert.ToString(PPMGlobals.Kugelmax);
				    if (PPMGlobals.Kugelmax <= this.Ballanzahl_ScrollBar.Maximum)
				        this.Ballanzahl_ScrollBar.Value = PPMGlobals.Kugelmax;
				    else
					    this.Ballanzahl_ScrollBar.Value = this.Ballanzahl_ScrollBar.Maximum;
                	
				    // Ball size, and room size on each axis below, follow the same pattern: exact
				    // value in the text box, bar capped at its Maximum. A value below a bar's
				    // Minimum throws and is logged by the catch at the end.
				    Ballgroesse_TextBox.Text = Convert.ToString(PPMGlobals.KgGrFaktor);
				    if (PPMGlobals.KgGrFaktor <= Ballgroesse_ScrollBar.Maximum)
					    Ballgroesse_ScrollBar.Value = PPMGlobals.KgGrFaktor;
				    else
					    Ballgroesse_ScrollBar.Value = Ballgroesse_ScrollBar.Maximum;
                	
				    Raumgroesse_X_TextBox.Text = Convert.ToString(PPMGlobals.Raumfaktor.X);
				    if (PPMGlobals.Raumfaktor.X <= this.Raumgroesse_X_ScrollBar.Maximum)
					    Raumgroesse_X_ScrollBar.Value = PPMGlobals.Raumfaktor.X;
				    else
					    Raumgroesse_X_ScrollBar.Value = Raumgroesse_X_ScrollBar.Maximum;
                
				    Raumgroesse_Y_TextBox.Text = Convert.ToString(PPMGlobals.Raumfaktor.Y);
				    if (PPMGlobals.Raumfaktor.Y <= this.Raumgroesse_Y_ScrollBar.Maximum)
					    Raumgroesse_Y_ScrollBar.Value = PPMGlobals.Raumfaktor.Y;
				    else
					    Raumgroesse_Y_ScrollBar.Value = this.Raumgroesse_Y_ScrollBar.Maximum;
                
				    Raumgroesse_Z_TextBox.Text = Convert.ToString(PPMGlobals.Raumfaktor.Z);
				    if (PPMGlobals.Raumfaktor.Z <= this.Raumgroesse_Z_ScrollBar.Maximum)
					    Raumgroesse_Z_ScrollBar.Value = PPMGlobals.Raumfaktor.Z;
				    else
					    Raumgroesse_Z_ScrollBar.Value = Raumgroesse_Z_ScrollBar.Maximum;
                                    
                    // KgGrvariabel is held as a number; any nonzero value counts as checked.
                    BG_variabel_CheckBox.Checked = PPMGlobals.KgGrvariabel != 0;
                    Formgroesse_checkBox.Checked = PPMGlobals.Formgroesse_aktiv;

                    // With Formgroesse active, only the X and Y room-size inputs are locked; Z
                    // stays editable. The enabled state is refreshed only when Kontrollen_Init is
                    // true.
                    if (Formgroesse_checkBox.Checked)
                    {
                        Raumgroesse_X_TextBox.Enabled = Raumgroesse_Y_TextBox.Enabled = false;
                        Raumgroesse_X_ScrollBar.Enabled = Raumgroesse_Y_ScrollBar.Enabled = false;
                    }
                    else
                    {
                        Raumgroesse_X_TextBox.Enabled = Raumgroesse_Y_TextBox.Enabled = true;
                        Raumgroesse_X_ScrollBar.Enabled = Raumgroesse_Y_ScrollBar.Enabled = true;
                    }

                    Raumrotation_checkBox.Checked = PPMGlobals.Raumrotation;
                    // The same rotation controls serve two settings. With room rotation on, they
                    // show Raumumdrehungen, Raumrotation_Impulsiv and Raumdrehachse; otherwise
                    // they show Rotation, Rotat_Zufall and Drehachse. The other set keeps its
                    // values and is not shown.
                    if (PPMGlobals.Raumrotation)
                    {
                        Rotation_TextBox.Text = Convert.ToString(PPMGlobals.Raumumdrehungen);
				        if (PPMGlobals.Raumumdrehungen <= this.Rotation_ScrollBar.Maximum)
					        Rotation_ScrollBar.Value = PPMGlobals.Raumumdrehungen;
				        else
    					    Rotation_ScrollBar.Value = Rotation_ScrollBar.Maximum;
                                        
                        Rotat_Zufall_CheckBox.Checked = PPMGlobals.Raumrotation_Impulsiv;

                        // An axis box is checked when that component of the axis vector is
                        // nonzero. For example, an axis of (0, 1, 0) checks only the Y box.
                        X_Achse_CheckBox.Checked = PPMGlobals.Raumdrehachse.X != 0;
                        Y_Achse_CheckBox.Checked = PPMGlobals.Raumdrehachse.Y != 0;
                        Z_Achse_CheckBox.Checked = PPMGlobals.Raumdrehachse.Z != 0;
                    }
                    else
                    {
                        Rotation_TextBox.Text = Convert.ToString(PPMGlobals.Rotation);
				        if (PPMGlobals.Rotation <= this.Rotation_ScrollBar.Maximum)
					        Rotation_ScrollBar.Value = PPMGlobals.Rotation;
				        else
    					    Rotation_ScrollBar.Value = Rotation_ScrollBar.Maximum;
                                        
                        Rotat_Zufall_CheckBox.Checked = PPMGlobals.Rotat_Zufall;

                        X_Achse_CheckBox.Checked = PPMGlobals.Drehachse.X != 0;
                        Y_Achse_CheckBox.Checked = PPMGlobals.Drehachse.Y != 0;
                        Z_Achse_CheckBox.Checked = PPMGlobals.Drehachse.Z != 0;
                    }

                }
				
				
				////Texte
				if (Text_Init)
                {
                    Ballanzahl_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Ballanzahl_Text, (int)Grafik2_Texte_text_nr.Ballanzahl_Grupptext];
                    DialogToolTip.SetToolTip(Ballanzahl_TextBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Ballanzahl_Text, (int)Grafik2_Texte_text_nr.Ballanzahl_Tooltiptext]);

                    Ballgroesse_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Ballgroesse_Text, (int)Grafik2_Texte_text_nr.Ballgroesse_Grupptext];
                    DialogToolTip.SetToolTip(Ballgroesse_TextBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Ballgroesse_Text, (int)Grafik2_Texte_text_nr.Ballgroesse_Tooltiptext]);
                    BG_variabel_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Ballgroesse_variabel_Text, (int)Grafik2_Texte_text_nr.Ballgroesse_variabel_Grupptext];
                    DialogToolTip.SetToolTip(BG_variabel_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Ballgroesse_variabel_Text, (int)Grafik2_Texte_text_nr.Ballgroesse_variabel_Tooltiptext]);

                    Raumgroesse_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Raumgroesse_Text, (int)Grafik2_Texte_text_nr.Raumgroesse_Grupptext];
                    DialogToolTip.SetToolTip(Raumgroesse_GroupBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Raumgroesse_Text, (int)Grafik2_Texte_text_nr.Raumgroesse_Tooltiptext]);
                    Formgroesse_checkBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Formgroesse_Text, (int)Grafik2_Texte_text_nr.Formgroesse_Grupptext];
                    DialogToolTip.SetToolTip(Formgroesse_checkBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Formgroesse_Text, (int)Grafik2_Texte_text_nr.Formgroesse_Tooltiptext]);

                    // The captions switch on the same Raumrotation flag as the values above. After
                    // that flag changes, this method needs both arguments true so that the labels
                    // and the values describe the same setting.
                    if (PPMGlobals.Raumrotation)
                    {
                        Rotation_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_Ri_Text, (int)Grafik2_Texte_text_nr.Rotation_Ri_Grupptext];
                        DialogToolTip.SetToolTip(Rotation_GroupBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_Ri_Text, (int)Grafik2_Texte_text_nr.Rotation_Ri_Tooltiptext]);
                	    Umdrehungen_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Umdrehungen_Ri_Text, (int)Grafik2_Texte_text_nr.Umdrehungen_Ri_Grupptext];
					    DialogToolTip.SetToolTip(Rotation_TextBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Umdrehungen_Ri_Text, (int)Grafik2_Texte_text_nr.Umdrehungen_Ri_Tooltiptext]); 
                        Rotat_Zufall_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_Ri_zufaellig_Text, (int)Grafik2_Texte_text_nr.Rotation_Ri_zufaellig_Grupptext];
                        DialogToolTip.SetToolTip(Rotat_Zufall_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_Ri_zufaellig_Text, (int)Grafik2_Texte_text_nr.Rotation_Ri_zufaellig_Tooltiptext]);

                        Achsen_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Achsen_Ri_Text, (int)Grafik2_Texte_text_nr.Achsen_Ri_Grupptext];
                        DialogToolTip.SetToolTip(Achsen_GroupBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Achsen_Ri_Text, (int)Grafik2_Texte_text_nr.Achsen_Ri_Tooltiptext]);
                        X_Achse_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.X_Achse_Ri_Text, (int)Grafik2_Texte_text_nr.X_Achse_Ri_Grupptext];
                        DialogToolTip.SetToolTip(X_Achse_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.X_Achse_Ri_Text, (int)Grafik2_Texte_text_nr.X_Achse_Ri_Tooltiptext]);
                        Y_Achse_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Y_Achse_Ri_Text, (int)Grafik2_Texte_text_nr.Y_Achse_Ri_Grupptext];
                        DialogToolTip.SetToolTip(Y_Achse_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Y_Achse_Ri_Text, (int)Grafik2_Texte_text_nr.Y_Achse_Ri_Tooltiptext]);
                        Z_Achse_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Z_Achse_Ri_Text, (int)Grafik2_Texte_text_nr.Z_Achse_Ri_Grupptext];
                        DialogToolTip.SetToolTip(Z_Achse_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Z_Achse_Ri_Text, (int)Grafik2_Texte_text_nr.Z_Achse_Ri_Tooltiptext]);
                    }
                    else
                    {
                        Rotation_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_Text, (int)Grafik2_Texte_text_nr.Rotation_Grupptext];
                        DialogToolTip.SetToolTip(Rotation_GroupBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_Text, (int)Grafik2_Texte_text_nr.Rotation_Tooltiptext]);
                	    Umdrehungen_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Umdrehungen_Text, (int)Grafik2_Texte_text_nr.Umdrehungen_Grupptext];
					    DialogToolTip.SetToolTip(Rotation_TextBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Umdrehungen_Text, (int)Grafik2_Texte_text_nr.Umdrehungen_Tooltiptext]); 
                        Rotat_Zufall_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_zufaellig_Text, (int)Grafik2_Texte_text_nr.Rotation_zufaellig_Grupptext];
                        DialogToolTip.SetToolTip(Rotat_Zufall_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Rotation_zufaellig_Text, (int)Grafik2_Texte_text_nr.Rotation_zufaellig_Tooltiptext]);

                        Achsen_GroupBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Achsen_Text, (int)Grafik2_Texte_text_nr.Achsen_Grupptext];
                        DialogToolTip.SetToolTip(Achsen_GroupBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Achsen_Text, (int)Grafik2_Texte_text_nr.Achsen_Tooltiptext]);
                        X_Achse_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.X_Achse_Text, (int)Grafik2_Texte_text_nr.X_Achse_Grupptext];
                        DialogToolTip.SetToolTip(X_Achse_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.X_Achse_Text, (int)Grafik2_Texte_text_nr.X_Achse_Tooltiptext]);
                        Y_Achse_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Y_Achse_Text, (int)Grafik2_Texte_text_nr.Y_Achse_Grupptext];
                        DialogToolTip.SetToolTip(Y_Achse_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Y_Achse_Text, (int)Grafik2_Texte_text_nr.Y_Achse_Tooltiptext]);
                        Z_Achse_CheckBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Z_Achse_Text, (int)Grafik2_Texte_text_nr.Z_Achse_Grupptext];
                        DialogToolTip.SetToolTip(Z_Achse_CheckBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Z_Achse_Text, (int)Grafik2_Texte_text_nr.Z_Achse_Tooltiptext]);
                    }
                    // The room-rotation check box caption is set in both modes, outside the
                    // branch.
                    Raumrotation_checkBox.Text = PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Raumrotation_Text, (int)Grafik2_Texte_text_nr.Raumrotation_Grupptext];
                    DialogToolTip.SetToolTip(Raumrotation_checkBox, PPMDlgTexte.Grafik2_Texte[userlang, (int)Grafik2_Texte_eins.Raumrotation_Text, (int)Grafik2_Texte_text_nr.Raumrotation_Tooltiptext]);
                }
                

				
				// Snapshot of this page's values into the _Alt fields. As on the other page, it is
				// skipped once PPMDialog_Init is set. Both rotation sets are recorded, whichever
				// one is currently shown.
				if (!PPMGlobals.PPMDialog_Init)
                {
		            PPMGlobals.Kugelmax_Alt                    = PPMGlobals.Kugelmax;
                    PPMGlobals.KgGrFaktor_Alt                  = PPMGlobals.KgGrFaktor;
                    PPMGlobals.KgGrvariabel_Alt                = PPMGlobals.KgGrvariabel;
                    PPMGlobals.Raumfaktor_Alt                  = PPMGlobals.Raumfaktor;
                    PPMGlobals.Formgroesse_aktiv_Alt           = PPMGlobals.Formgroesse_aktiv;
                    PPMGlobals.Rotation_Alt                    = PPMGlobals.Rotation;
                    PPMGlobals.Rotat_Zufall_Alt                = PPMGlobals.Rotat_Zufall;
                    PPMGlobals.Drehachse_Alt                   = PPMGlobals.Drehachse;
                    PPMGlobals.Raumrotation_Alt                = PPMGlobals.Raumrotation;
                    PPMGlobals.Raumrotation_Impulsiv_Alt       = PPMGlobals.Raumrotation_Impulsiv;
                    PPMGlobals.Raumumdrehungen_Alt             = PPMGlobals.Raumumdrehungen;
                    PPMGlobals.Raumdrehachse_Alt               = PPMGlobals.Raumdrehachse;
                } // if (!PPMGlobals.PPMDialog_Init)
            
                // Cleared only after every control on the page has been written.
                Grafik2Init = false;
            }
            catch (Exception ex)
            {
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
                // Also cleared on failure, so the flag is never left raised after an exception.
                Grafik2Init = false;
            }
        } // public void Grafik2_Init

        #endregion

    } // public partial class PPMOBILE_DIALOG
} // namespace PPM
