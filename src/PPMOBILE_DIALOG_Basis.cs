/*
 * Keeps two pages of the settings dialog in step with the shared PPMGlobals values. Basis_Init and
 * Basis2_Init copy those values into the controls and load localized captions, tool tips and help
 * strings, while the event handlers write user changes back into PPMGlobals. While an Init method
 * fills the controls it sets BasisInit or Basis2Init, and the handlers skip their work on that
 * flag, so that programmatic updates are not taken as user input. Text boxes are checked when they
 * lose focus: text that fails to parse or is out of range throws, and the handler beeps and puts
 * the previous value back into both PPMGlobals and the box. Several handlers wrap their changes in
 * BGlobals.BPrj.ThreadSynchroStart and a ThreadSynchroEnde in a finally block.
 */
using System;
using System.Windows.Forms;

using System.Windows;
using static System.Convert;
using static System.Math;

namespace PPM // .cs enthält: PPMOBILE_DIALOG - Basis-Parameter

{ 

        public partial class PPMOBILE_DIALOG : Form
    {
        /// <summary>
        /// Shared Click handler for the reaction game, integer arithmetic and synchron check boxes.
        /// It casts sender to CheckBox and compares it with each field to find out which box was
        /// clicked.
        /// </summary>
        void ProgrammDialogseite_CheckBox_Click(object sender, EventArgs e)
        {
            // While ProgrammInit is set, the boxes are being filled by code and the click is
            // ignored.
            if (ProgrammInit)
                return;
            // ThreadSynchroStart is always paired with the ThreadSynchroEnde in the finally block,
            // also when a later step throws.
            try { BGlobals.BPrj.ThreadSynchroStart();
                var CB = (CheckBox)sender;
                // Turning the reaction game on clears Showablauf and Bbw_BSSensor and sets
                // Formgroesse_aktiv. The user is only told about this, with an information box,
                // when one of the three values was not already in that state.
                if (CB == Reaktionsspiel_CheckBox)
                 { if (Reaktionsspiel_CheckBox.Checked)
                     { if (PPMGlobals.Showablauf || PPMGlobals.Bbw_BSSensor || !PPMGlobals.Formgroesse_aktiv)
                         { MessageBox.Show(PPM_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 2], PPM_TEXTE.ProjektTexte[BGlobals.User_Language-1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information);
                             PPMGlobals.Showablauf = false;
                             PPMGlobals.Bbw_BSSensor = false;
                             PPMGlobals.Formgroesse_aktiv = true; }
                         // Mit_Blocker is set before Groessen and RMausTaste are called, so both
                         // calls run with the new value.
                         PPMGlobals.Mit_Blocker = true; // auch bei erfolglosem Start übergreifend auf Blockergröße wirkend
                         PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
                         PPMGlobals.Perpetuum_Mobile.PPMProcs.RMausTaste(null); }
                     else
                     { PPMGlobals.Mit_Blocker = false;
                       // Switching the game off sets PPM_Init to 2 before RMausTaste(null) is
                       // called. This differs from the on branch, which calls Groessen instead.
                       PPMGlobals.PPM_Init = 2;
                       PPMGlobals.Perpetuum_Mobile.PPMProcs.RMausTaste(null); } }
                 else if (CB == int_Arithmetik_CheckBox)
                     if (int_Arithmetik_CheckBox.Checked)
                         PPMGlobals.int_Arithmetik = true;
                     else
                         PPMGlobals.int_Arithmetik = false;
                // This is a separate if and not an else-if. Because sender can equal only one box,
                // no click is handled twice.
                if (CB == synchron_CheckBox)
                { if (synchron_CheckBox.Checked)
                      PPMGlobals.DDraw.SynchronAblauftest(true, ref PPMGlobals.SynchronSignal, ref PPMGlobals.Perpetuum_Mobile.PPMobile.PPM_Aufruf_Anz);
                  else
                      PPMGlobals.SynchronSignal = false;
                   // SynchronAblauftest receives SynchronSignal by ref, and the box is set to
                   // whatever the call leaves there. If the test leaves it false, the box unchecks
                   // itself again.
                   synchron_CheckBox.Checked = PPMGlobals.SynchronSignal;
                  // Aufrufe_ScrollBar stays disabled for as long as SynchronSignal is true.
                  if (PPMGlobals.SynchronSignal)
                      Aufrufe_ScrollBar.Enabled = false;
                  else
                      Aufrufe_ScrollBar.Enabled = true;
                  // PPM_AKNeu is raised after every change to the synchron box, whichever way it
                  // went.
                  PPMGlobals.PPM_AKNeu = true; } }
            catch (Exception Fehler)
            { System.Media.SystemSounds.Hand.Play();
                // The exception is logged and not rethrown, so the click ends normally after the
                // beep.
                BGlobals.BPrj.Ausnahmeprotokollierung(Fehler, true);}
            finally { BGlobals.BPrj.ThreadSynchroEnde(); }
        } // ============================================================================================ Programmdialogseite_CheckBox_Click


        /// <summary>
        /// Fills the Basis page. Kontrollen_Init loads values into the controls and Text_Init loads
        /// the texts, so a call such as Basis_Init(false, true) touches only captions, tool tips
        /// and help strings. The method may be called from any thread.
        /// </summary>
        public void Basis_Init( bool Kontrollen_Init, bool Text_Init)
        { try
            { if (InvokeRequired)
                { var SyncApplicationInvoker = new DialogDelegate(Basis_Init);
                  // BeginInvoke queues the call on the dialog's UI thread and returns at once, so
                  // a caller on another thread does not wait for the controls to be updated. The
                  // arguments are packed in parameter order.
                  BeginInvoke(SyncApplicationInvoker, new object[] { Kontrollen_Init, Text_Init });
                  return; }
                // BasisInit stays true until the end of the method. During that time
                // BasisDialogseite_CheckBox_Click and Ballbewegung_ScrollBar_ValueChanged ignore
                // the changes made here.
                BasisInit = true; // als übergreifendes Flag für Prozeduren und Methoden
                if (BGlobals.TESTVERSION)
                    Showablauf_CheckBox.Enabled = false; // Ablaufprotokollierung ist keine Sicherheitslücke
                if (Kontrollen_Init)
                { Ballbewegung_TextBox.Text = PPMGlobals.Kugel_v.ToString();
                    // Only 0 to 12 is shown on the scroll bar. Other values put the bar at 3 while
                    // the text box keeps the raw number: Kugel_v = 20 shows "20" with the bar at
                    // 3.
                    if (PPMGlobals.Kugel_v <= PPMOBILE_GLOBALS.PPMKUGELV_UD_MAX & PPMGlobals.Kugel_v >= 0)
                        Ballbewegung_ScrollBar.Value = PPMGlobals.Kugel_v;
                    else
                        Ballbewegung_ScrollBar.Value = 3;

                    impulsiv_CheckBox.Checked = PPMGlobals.Kv_impulsiv;
                    Schwerkraft_CheckBox.Checked = PPMGlobals.Mit_Schwerkraft;
                    Showablauf_CheckBox.Checked = PPMGlobals.Showablauf;

                    // Positionsmodus is 1-based, with 1 Bildschirm up to 5 Raumecke. Any other
                    // value selects Bildschirm.
                    switch (PPMGlobals.Positionsmodus) // welcher RadioButton ist transparent ausgewählt
                    {
                        case 1:
                            Bildschirm_RadioButton.Checked = true;
                            break;
                        case 2:
                            Raummitte_RadioButton.Checked = true;
                            break;
                        case 3:
                            Fahrstuhl_RadioButton.Checked = true;
                            break;
                        case 4:
                            Erster_Ball_RadioButton.Checked = true;
                            break;
                        case 5:
                            Raumecke_RadioButton.Checked = true;
                            break;
                        default:
                            Bildschirm_RadioButton.Checked = true;
                            break;
                    }
                    // Kv_dynamisch packs two settings: bit 256 is the dynamisch flag, and the low
                    // byte holds the movement mode 1 to 4.
                    dynamisch_CheckBox.Checked = (PPMGlobals.Kv_dynamisch & 256) != 0;
                    // Example: Kv_dynamisch = 258 checks dynamisch_CheckBox (258 & 256 = 256) and
                    // selects exponentiell (258 & 0xFF = 2). A low byte of 0 or above 4 falls back
                    // to linear.
                    switch ((PPMGlobals.Kv_dynamisch & 0xFF))
                    {
                        case 1: // lineare Tiefpaßwirkung
                            linear_RadioButton.Checked = true;
                            break;
                        case 2: // X-Bewegung wie zunehmende Anziehungskraft 
                            exponentiell_RadioButton.Checked = true;
                            break;
                        case 3: // klang nur bei Veränderung der Kraft
                            tanzend_RadioButton.Checked = true;
                            break;
                        case 4: // Sinus-Tiefpaß (nur für Y-Bewegung)
                            sinus_RadioButton.Checked = true;
                            break;
                        default:
                            linear_RadioButton.Checked = true;
                            break;
                    }
                }
                if (Text_Init)
                { BallbewegungGroupBox.Text = PPMDlgTexte.Basis_Texte[userlang, 0, 0];
                    DialogToolTip.SetToolTip(BallbewegungGroupBox, PPMDlgTexte.Basis_Texte[userlang, 0, 1]);
                    DialogHilfe.SetHelpString(Ballbewegung_TextBox, PPMDlgTexte.Basis_Texte[helplang, 0, 2]);
                    impulsiv_CheckBox.Text = PPMDlgTexte.Basis_Texte[userlang, 1, 0];
                    DialogToolTip.SetToolTip(impulsiv_CheckBox, PPMDlgTexte.Basis_Texte[userlang, 1, 1]);
                    DialogHilfe.SetHelpString(impulsiv_CheckBox, PPMDlgTexte.Basis_Texte[helplang, 1, 2]);
                    Schwerkraft_CheckBox.Text = PPMDlgTexte.Basis_Texte[userlang, 2, 0];
                    DialogToolTip.SetToolTip(Schwerkraft_CheckBox, PPMDlgTexte.Basis_Texte[userlang, 2, 1]);
                    DialogHilfe.SetHelpString(Schwerkraft_CheckBox, PPMDlgTexte.Basis_Texte[helplang, 2, 2]);
                    dynamisch_CheckBox.Text = PPMDlgTexte.Basis_Texte[userlang, 3, 0];
                    DialogToolTip.SetToolTip(dynamisch_CheckBox, PPMDlgTexte.Basis_Texte[userlang, 3, 1]);
                    linear_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 4, 0];
                    DialogToolTip.SetToolTip(linear_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 4, 1]);
                    DialogHilfe.SetHelpString(linear_RadioButton, PPMDlgTexte.Basis_Texte[helplang, 4, 2]);
                    tanzend_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 5, 0];
                    DialogToolTip.SetToolTip(tanzend_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 5, 1]);
                    DialogHilfe.SetHelpString(tanzend_RadioButton, PPMDlgTexte.Basis_Texte[helplang, 5, 2]);
                    exponentiell_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 6, 0];
                    DialogToolTip.SetToolTip(exponentiell_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 6, 1]);
                    DialogHilfe.SetHelpString(exponentiell_RadioButton, PPMDlgTexte.Basis_Texte[helplang, 6, 2]);
                    // Rows 14 and 15 belong to sinus and Raumecke, so row numbers do not follow
                    // the order of the controls.
                    sinus_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 14, 0];
                    DialogToolTip.SetToolTip(sinus_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 14, 1]);
                    DialogHilfe.SetHelpString(sinus_RadioButton, PPMDlgTexte.Basis_Texte[helplang, 14, 2]);
                    // The group caption is chosen from Showablauf at the moment of the call: row 7
                    // when it is off, row 8 when it is on. It changes only on a later call with
                    // Text_Init.
                    if (!PPMGlobals.Showablauf)
                    { Zuhoererposition_GroupBox.Text = PPMDlgTexte.Basis_Texte[userlang, 7, 0];
                        DialogToolTip.SetToolTip(Zuhoererposition_GroupBox, PPMDlgTexte.Basis_Texte[userlang, 7, 1]); }
                    else
                    { Zuhoererposition_GroupBox.Text = PPMDlgTexte.Basis_Texte[userlang, 8, 0];
                        DialogToolTip.SetToolTip(Zuhoererposition_GroupBox, PPMDlgTexte.Basis_Texte[userlang, 8, 1]); }

                    Bildschirm_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 9, 0];
                    DialogToolTip.SetToolTip(Bildschirm_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 9, 1]);

                    Raummitte_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 10, 0];
                    DialogToolTip.SetToolTip(Raummitte_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 10, 1]);

                    Fahrstuhl_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 11, 0];
                    DialogToolTip.SetToolTip(Fahrstuhl_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 11, 1]);
                    DialogHilfe.SetHelpString(Fahrstuhl_RadioButton, PPMDlgTexte.Basis_Texte[helplang, 11, 2]);

                    Erster_Ball_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 12, 0];
                    DialogToolTip.SetToolTip(Erster_Ball_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 12, 1]);

                    Raumecke_RadioButton.Text = PPMDlgTexte.Basis_Texte[userlang, 15, 0];
                    DialogToolTip.SetToolTip(Raumecke_RadioButton, PPMDlgTexte.Basis_Texte[userlang, 15, 1]);

                    Showablauf_CheckBox.Text = PPMDlgTexte.Basis_Texte[userlang, 13, 0];
                    DialogToolTip.SetToolTip(Showablauf_CheckBox, PPMDlgTexte.Basis_Texte[userlang, 13, 1]);
                }
                // Each current value is saved in its _Alt field, but only while PPMDialog_Init is
                // false.
                if (!PPMGlobals.PPMDialog_Init )
                { PPMGlobals.Kugel_v_Alt = PPMGlobals.Kugel_v;
                    PPMGlobals.Kv_impulsiv_Alt = PPMGlobals.Kv_impulsiv;
                    PPMGlobals.Mit_Schwerkraft_Alt = PPMGlobals.Mit_Schwerkraft;
                    PPMGlobals.Kv_dynamisch_Alt = PPMGlobals.Kv_dynamisch;
                    PPMGlobals.Showablauf_Alt = PPMGlobals.Showablauf;
                    PPMGlobals.Positionsmodus_Alt = PPMGlobals.Positionsmodus;
                }
                BasisInit = false;
            }
            catch (Exception Fehler)
            { BGlobals.BPrj.Ausnahmeprotokollierung(Fehler, true);
                // The flag is cleared in the catch as well, so that a failure during init does not
                // leave the handlers blocked.
                BasisInit = false; }
        }   // //  =================================================================================================== Basis_Init
        /// <summary>
        /// Takes the speed typed by the user when the box loses focus. No ThreadSynchroStart is
        /// used here.
        /// </summary>
        void Ballbewegung_TextBox_LostFocus(object sender, EventArgs e)
        { int Kugel_v = PPMGlobals.Kugel_v;   // bei Fehler alten Wert restaurieren
            // ToInt32 throws a FormatException on non-numeric or empty text and an
            // OverflowException on numbers beyond int. Both lead to the catch, which restores Kugel_v.
            try { PPMGlobals.Kugel_v = ToInt32(Ballbewegung_TextBox.Text);
                if (PPMGlobals.Kugel_v < 0)    // negative Werte abweisen
                    throw new NotSupportedException();
                // BasisInit keeps Ballbewegung_ScrollBar_ValueChanged from reacting to the bar
                // being moved here.
                BasisInit = true;
                // There is no upper limit on Kugel_v. A value at or above Maximum only puts the
                // bar at Maximum, while the text keeps the typed number.
                if (PPMGlobals.Kugel_v < Ballbewegung_ScrollBar.Maximum)
                    Ballbewegung_ScrollBar.Value = PPMGlobals.Kugel_v;
                else
                    Ballbewegung_ScrollBar.Value = Ballbewegung_ScrollBar.Maximum;
                BasisInit = false; }
            catch (Exception Fehler)
            { var Meldung = Fehler.Message;
                System.Media.SystemSounds.Hand.Play();
                // Restores the value saved before parsing, so PPMGlobals and the box agree again.
                PPMGlobals.Kugel_v = Kugel_v;
                Ballbewegung_TextBox.Text = Kugel_v.ToString(); }   //  ========================================================== BallbewegungV_TextBox_LostFocus
        }
        /// <summary>
        /// Acts only on user changes (BasisInit false) that differ from Kugel_v.
        /// </summary>
        void Ballbewegung_ScrollBar_ValueChanged(object sender, EventArgs e )
        { if ((!BasisInit  &  PPMGlobals.Kugel_v != Ballbewegung_ScrollBar.Value))
            { PPMGlobals.Kugel_v = Ballbewegung_ScrollBar.Value;
                // Values outside 0 to 12 wrap around: -1 becomes 12 and 13 becomes 0.
                if (PPMGlobals.Kugel_v < 0)
                { PPMGlobals.Kugel_v = PPMOBILE_GLOBALS.PPMKUGELV_UD_MAX; }
                else if (PPMGlobals.Kugel_v > PPMOBILE_GLOBALS.PPMKUGELV_UD_MAX)
                { PPMGlobals.Kugel_v = 0; }
                Ballbewegung_TextBox.Text = PPMGlobals.Kugel_v.ToString();
                // Writing the wrapped value back raises ValueChanged again. That nested call finds
                // Kugel_v equal to the bar value and stops.
                Ballbewegung_ScrollBar.Value = PPMGlobals.Kugel_v;
            }
        }
        /// <summary>
        /// Sets the mode in the low byte of Kv_dynamisch. Each pair of operations sets the new mode
        /// bits and then masks with 256 plus the mode, so bit 256 survives and all other mode bits
        /// are cleared.
        /// </summary>
        void Ballbewegung_RadioButton_Click(object sender, EventArgs e)
        { if (linear_RadioButton.Checked)
            { PPMGlobals.Kv_dynamisch |= 1; // linear-Bit an
                // Example: 259 (dynamisch, tanzend) | 1 = 259, then & 257 = 257, which is
                // dynamisch with linear.
                PPMGlobals.Kv_dynamisch &= 257;
                return; }
            if (exponentiell_RadioButton.Checked)
            { PPMGlobals.Kv_dynamisch |= 2;
                PPMGlobals.Kv_dynamisch &= 258;
                return; }
            // Mode 3 is the bits 1 and 2 together. The mask 259 keeps both of them and bit 256.
            if (tanzend_RadioButton.Checked)
            { PPMGlobals.Kv_dynamisch |= 3;
                PPMGlobals.Kv_dynamisch &= 259;
                return; }
            if (sinus_RadioButton.Checked)
            { PPMGlobals.Kv_dynamisch |= 4;
                PPMGlobals.Kv_dynamisch &= 260;
                return; }
        }
        /// <summary>
        /// Turns the selected listener position into an index from 0 to 4. It is 0-based, unlike
        /// Positionsmodus in Basis_Init, so Bildschirm is 0 here and 1 there.
        /// </summary>
        void Raumposition_RadioButton_Click(object sender, EventArgs e)
        { int i;
            if (Bildschirm_RadioButton.Checked)
                i = 0;
            else if (Raummitte_RadioButton.Checked)
                i = 1;
            else if (Fahrstuhl_RadioButton.Checked)
                i = 2;
            else if (Erster_Ball_RadioButton.Checked)
                i = 3;
            else if (Raumecke_RadioButton.Checked)
                i = 4;
            else
                i = 0;
            // PerformClick raises the Click of the matching menu item, so the position is applied
            // by that item's handler and not here.
            PPMGlobals.ZuschauerpositionMenueItems[i].PerformClick(); }

        /// <summary>
        /// Click handler for the impulsiv, Schwerkraft, Showablauf and dynamisch boxes. Each box is
        /// copied into its PPMGlobals field.
        /// </summary>
        void BasisDialogseite_CheckBox_Click(object sender, EventArgs e)
        {
            // Skips clicks while Basis_Init is filling the controls.
            if (BasisInit)
                return;
            try { BGlobals.BPrj.ThreadSynchroStart();
                var CB = (CheckBox)sender;
                // For dynamisch, |= 256 sets the flag and &= 255 clears it while keeping the mode
                // in the low byte. Example: 258 & 255 = 2.
                if (CB == impulsiv_CheckBox)
                    PPMGlobals.Kv_impulsiv = impulsiv_CheckBox.Checked;
                else if (CB == Schwerkraft_CheckBox)
                    PPMGlobals.Mit_Schwerkraft = Schwerkraft_CheckBox.Checked;
                else if (CB == Showablauf_CheckBox)
                    PPMGlobals.Showablauf = Showablauf_CheckBox.Checked;
                else if (CB == dynamisch_CheckBox)
                { if (dynamisch_CheckBox.Checked)
                        PPMGlobals.Kv_dynamisch |= 256;
                    else
                        PPMGlobals.Kv_dynamisch &= 255;
                }
            }
            catch (Exception Fehler)
            { System.Media.SystemSounds.Hand.Play();
                // As on the program page, the error is logged and the handler ends normally.
                BGlobals.BPrj.Ausnahmeprotokollierung(Fehler, true);}
            finally
            { BGlobals.BPrj.ThreadSynchroEnde(); }   // ========================================================================================   Basisdialogseite_CheckBox_Click
        }
        /// <summary>
        /// Fills the Basis2 page in the same way as Basis_Init, using Basis2Init as the guard flag.
        /// </summary>
        public void Basis2_Init(bool Kontrollen_Init, bool Text_Init)     // 2 für 2 Textboxen 2ScrollBars Dialogseiten 2b Bildschirme bei anderem Ausführungsthread nötig
        { try {
                if (InvokeRequired)
                { var SyncApplicationInvoker = new DialogDelegate(Basis2_Init);
                  // Queues the call on the UI thread and returns without waiting.
                  BeginInvoke(SyncApplicationInvoker, new object[] { Kontrollen_Init, Text_Init } );
                  return; }
                // Blocks the gravity and direction handlers while the controls are set by code.
                Basis2Init = true;
                if ((Kontrollen_Init))
                { Schwerkraft_TextBox.Text = PPMGlobals.PPMSchwerkraftfaktor.ToString();
                    // Only 1 to 99 is shown on the bar, so 0 is excluded here, unlike the 0 to 12
                    // speed range. Out-of-range values put the bar at 3 while the text shows the
                    // raw number.
                    if (PPMGlobals.PPMSchwerkraftfaktor <= PPMOBILE_GLOBALS.PPMSKFAKTOR_UD_MAX & PPMGlobals.PPMSchwerkraftfaktor > 0)
                        Schwerkraft_ScrollBar.Value = PPMGlobals.PPMSchwerkraftfaktor;
                    else
                        Schwerkraft_ScrollBar.Value = 3;
                    // Ballanordnung is 1-based, from 1 zufaellig to 4 diagonal. Any other value
                    // selects zufaellig.
                    switch ((PPMGlobals.Ballanordnung))
                    {
                        case 1:
                            BA_zufaellig_RadioButton.Checked = true;
                            break;
                        case 2:
                            BA_waagerecht_RadioButton.Checked = true;
                            break;
                        case 3:
                            BA_senkrecht_RadioButton.Checked = true;
                            break;
                        case 4:
                            BA_diagonal_RadioButton.Checked = true;
                            break;
                        default:
                            BA_zufaellig_RadioButton.Checked = true;
                            break;
                    }
                    BWR_zufaellig_CheckBox.Checked = PPMGlobals.Bbw_zufaellig;
                    BWR_BSSensor_CheckBox.Checked = PPMGlobals.Bbw_BSSensor;
                    // The text boxes show the unclamped components, and only the scroll bars are
                    // limited below.
                    BWR_X_TextBox.Text = PPMGlobals.Ballbewegung.X.ToString();
                    BWR_Y_TextBox.Text = PPMGlobals.Ballbewegung.Y.ToString();
                    BWR_Z_TextBox.Text = PPMGlobals.Ballbewegung.Z.ToString();
                    // Each bar takes its component clamped to -16 to 16 and cut toward zero by the
                    // int cast. Example: X = -20 gives -16, and X = 2.7 gives 2.
                    if (PPMGlobals.Ballbewegung.X >= 0)
                        BWR_X_ScrollBar.Value = (int)Min(PPMGlobals.Ballbewegung.X, PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX);
                    else
                        BWR_X_ScrollBar.Value = (int)Max(PPMGlobals.Ballbewegung.X, -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX);
                    if (PPMGlobals.Ballbewegung.Y >= 0)
                        BWR_Y_ScrollBar.Value = (int)Min(PPMGlobals.Ballbewegung.Y, PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX);
                    else
                        BWR_Y_ScrollBar.Value = (int)Max(PPMGlobals.Ballbewegung.Y, -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX);
                    if (PPMGlobals.Ballbewegung.Z >= 0)
                        BWR_Z_ScrollBar.Value = (int)Min(PPMGlobals.Ballbewegung.Z, PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX);
                    else
                        BWR_Z_ScrollBar.Value = (int)Max(PPMGlobals.Ballbewegung.Z, -PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX);
                }
                if ((Text_Init))
                { Schwerkraftfaktor_GroupBox.Text = PPMDlgTexte.Basis2_Texte[userlang, 0, 0];
                    DialogToolTip.SetToolTip(Schwerkraft_TextBox, PPMDlgTexte.Basis2_Texte[userlang, 0, 1]);
                    DialogHilfe.SetHelpString(Schwerkraft_TextBox, PPMDlgTexte.Basis2_Texte[helplang, 0, 2]);
                    Spielstand_GroupBox.Text = PPMDlgTexte.Basis2_Texte[userlang, 1, 0];
                    DialogToolTip.SetToolTip(Spielstand_GroupBox, PPMDlgTexte.Basis2_Texte[userlang, 1, 1]);
                    // The caption label and its output label share row 2 for the tool tip, and
                    // rows 3 likewise below.
                    Spst_Hoch_Text_Label.Text = PPMDlgTexte.Basis2_Texte[userlang, 2, 0];
                    DialogToolTip.SetToolTip(Spst_Hoch_Text_Label, PPMDlgTexte.Basis2_Texte[userlang, 2, 1]);
                    DialogToolTip.SetToolTip(Spst_Hoch_Ausgabe_Label, PPMDlgTexte.Basis2_Texte[userlang, 2, 1]);
                    Spst_Aktuell_Text_Label.Text = PPMDlgTexte.Basis2_Texte[userlang, 3, 0];
                    DialogToolTip.SetToolTip(Spst_Aktuell_Text_Label, PPMDlgTexte.Basis2_Texte[userlang, 3, 1]);
                    DialogToolTip.SetToolTip(Spst_Aktuell_Ausgabe_Label, PPMDlgTexte.Basis2_Texte[userlang, 3, 1]);
                    Ballanordnung_GroupBox.Text = PPMDlgTexte.Basis2_Texte[userlang, 4, 0];
                    DialogToolTip.SetToolTip(Ballanordnung_GroupBox, PPMDlgTexte.Basis2_Texte[userlang, 4, 1]);
                    BA_zufaellig_RadioButton.Text = PPMDlgTexte.Basis2_Texte[userlang, 5, 0];
                    DialogToolTip.SetToolTip(BA_zufaellig_RadioButton, PPMDlgTexte.Basis2_Texte[userlang, 5, 1]);
                    BA_waagerecht_RadioButton.Text = PPMDlgTexte.Basis2_Texte[userlang, 6, 0];
                    DialogToolTip.SetToolTip(BA_waagerecht_RadioButton, PPMDlgTexte.Basis2_Texte[userlang, 6, 1]);
                    BA_senkrecht_RadioButton.Text = PPMDlgTexte.Basis2_Texte[userlang, 7, 0];
                    DialogToolTip.SetToolTip(BA_senkrecht_RadioButton, PPMDlgTexte.Basis2_Texte[userlang, 7, 1]);
                    BA_diagonal_RadioButton.Text = PPMDlgTexte.Basis2_Texte[userlang, 8, 0];
                    DialogToolTip.SetToolTip(BA_diagonal_RadioButton, PPMDlgTexte.Basis2_Texte[userlang, 8, 1]);
                    Bewegungsrichtung_GroupBox.Text = PPMDlgTexte.Basis2_Texte[userlang, 9, 0];
                    // All three direction boxes use row 9 for their tool tip and help string.
                    DialogToolTip.SetToolTip(BWR_X_TextBox, PPMDlgTexte.Basis2_Texte[userlang, 9, 1]);
                    DialogHilfe.SetHelpString(BWR_X_TextBox, PPMDlgTexte.Basis2_Texte[helplang, 9, 2]);
                    DialogToolTip.SetToolTip(BWR_Y_TextBox, PPMDlgTexte.Basis2_Texte[userlang, 9, 1]);
                    DialogHilfe.SetHelpString(BWR_Y_TextBox, PPMDlgTexte.Basis2_Texte[helplang, 9, 2]);
                    DialogToolTip.SetToolTip(BWR_Z_TextBox, PPMDlgTexte.Basis2_Texte[userlang, 9, 1]);
                    DialogHilfe.SetHelpString(BWR_Z_TextBox, PPMDlgTexte.Basis2_Texte[helplang, 9, 2]);
                    BWR_zufaellig_CheckBox.Text = PPMDlgTexte.Basis2_Texte[userlang, 10, 0];
                    DialogToolTip.SetToolTip(BWR_zufaellig_CheckBox, PPMDlgTexte.Basis2_Texte[userlang, 10, 1]);
                    BWR_BSSensor_CheckBox.Text = PPMDlgTexte.Basis2_Texte[userlang, 11, 0];
                    DialogToolTip.SetToolTip(BWR_BSSensor_CheckBox, PPMDlgTexte.Basis2_Texte[userlang, 11, 1]);
                }
                // Saves the Basis2 values in their _Alt fields, again only while PPMDialog_Init is
                // false.
                if (!PPMGlobals.PPMDialog_Init )
                { PPMGlobals.PPMSchwerkraftfaktor_Alt = PPMGlobals.PPMSchwerkraftfaktor;
                    PPMGlobals.Ballanordnung_Alt = PPMGlobals.Ballanordnung;
                    PPMGlobals.Ballbewegung_Alt = PPMGlobals.Ballbewegung;
                    PPMGlobals.Bbw_zufaellig_Alt = PPMGlobals.Bbw_zufaellig;
                    PPMGlobals.Bbw_BSSensor_Alt = PPMGlobals.Bbw_BSSensor;
                }
                Basis2Init = false;
            }
            catch (Exception Fehler)
            { BGlobals.BPrj.Ausnahmeprotokollierung(Fehler, true);
                // Cleared in the catch too, so a failed init does not block later user input.
                Basis2Init = false; }
        }   // ==================================================================================================   Basis2_Init
        /// <summary>
        /// Applies a typed gravity factor when the box loses focus.
        /// </summary>
        void Schwerkraft_TextBox_LostFocus(object sender, EventArgs e)
        { int Schwerkraftfaktor = PPMGlobals.PPMSchwerkraftfaktor;
            int Eingabe;
            // The handler runs when the text cannot be parsed or parses to a different number.
            // Empty text or "abc" therefore enters and fails in ToInt32, while an unchanged number
            // skips everything, including the ThreadSynchro calls.
            if (!Basis2Init  &&  (!int.TryParse(Schwerkraft_TextBox.Text, out Eingabe) || PPMGlobals.PPMSchwerkraftfaktor != Eingabe))
            try { BGlobals.BPrj.ThreadSynchroStart();
                PPMGlobals.PPMSchwerkraftfaktor = ToInt32(Schwerkraft_TextBox.Text);
                // Only values below 1 are rejected, so 0 or -5 are refused and restored.
                if (PPMGlobals.PPMSchwerkraftfaktor < 1)
                    throw new NotSupportedException();
                // Kugelbegrenzung is called after every accepted change. It receives the minimum
                // sizes and Mit_Blocker, and gets Kugel_d_min by ref.
                PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(PPMGlobals.SpfGrmin, PPMGlobals.FormGrmin, ref PPMGlobals.Kugel_d_min, PPMGlobals.Mit_Blocker);
            }
                    catch (Exception Fehler)
            { var Meldung = Fehler.Message;
                System.Media.SystemSounds.Hand.Play();
                // Restores the factor saved on entry into both the global and the text box.
                PPMGlobals.PPMSchwerkraftfaktor = Schwerkraftfaktor;
                Schwerkraft_TextBox.Text = Schwerkraftfaktor.ToString(); }
        finally { BGlobals.BPrj.ThreadSynchroEnde(); }    // ====================================================== Schwerkraft_TextBox_LostFocus
        }
        /// <summary>
        /// The same gravity update, but driven by the scroll bar and guarded by Basis2Init and a
        /// real change.
        /// </summary>
        void Schwerkraft_ScrollBar_ValueChanged(object sender, EventArgs e)
        { if ((!Basis2Init &  PPMGlobals.PPMSchwerkraftfaktor != Schwerkraft_ScrollBar.Value))
                try { BGlobals.BPrj.ThreadSynchroStart();
                PPMGlobals.PPMSchwerkraftfaktor = Schwerkraft_ScrollBar.Value;
                // Values outside 1 to 99 wrap around: 0 becomes 99 and 100 becomes 1.
                if (PPMGlobals.PPMSchwerkraftfaktor < 1)
                { PPMGlobals.PPMSchwerkraftfaktor = PPMOBILE_GLOBALS.PPMSKFAKTOR_UD_MAX; }
                else if (PPMGlobals.PPMSchwerkraftfaktor > PPMOBILE_GLOBALS.PPMSKFAKTOR_UD_MAX)
                { PPMGlobals.PPMSchwerkraftfaktor = 1; }
                // There is no catch here: an exception from Kugelbegrenzung leaves the handler
                // after the finally has called ThreadSynchroEnde.
                PPMGlobals.Perpetuum_Mobile.PPMProcs.Kugelbegrenzung(PPMGlobals.SpfGrmin, PPMGlobals.FormGrmin, ref PPMGlobals.Kugel_d_min, PPMGlobals.Mit_Blocker); } 
          finally { BGlobals.BPrj.ThreadSynchroEnde(); }
        }
        /// <summary>
        /// Stores the chosen ball arrangement as 1 to 4, with 1 as the fallback when no button is
        /// checked.
        /// </summary>
        void Ballanordnung_RadioButton_Click(object sender, EventArgs e)
        { if (BA_zufaellig_RadioButton.Checked)  // zufällig versetzte Lage, nur bei simplen Bewegungsrichtungen sinnvoll
        { PPMGlobals.Ballanordnung = 1; }
            else if (BA_waagerecht_RadioButton.Checked)  // alle Bälle in einer gemeinsamen Horizontalebene simulieren eine Schublade, eine Schiene oder einen Zug mit einem Spalt für die Bälle
        { PPMGlobals.Ballanordnung = 2; }
            else if (BA_senkrecht_RadioButton.Checked)  // wie vorangehend, aber senkrecht stehend, ein idealer Lift (Paternoster)
        { PPMGlobals.Ballanordnung = 3; }
            else if (BA_diagonal_RadioButton.Checked)  // dieselbe Anordnung wie vorhergehend, nur einseitig in die gegenüberliegende Raumecke verdreht
        { PPMGlobals.Ballanordnung = 4; }
            else
        { PPMGlobals.Ballanordnung = 1; }

            // PPM_Init is set to 5 after every arrangement click, in the same way the reaction
            // game sets 2 when switched off.
            PPMGlobals.PPM_Init = 5; }

        /// <summary>
        /// Shared LostFocus handler for the X, Y and Z direction boxes.
        /// </summary>
        void Ballbewegungsrichtung_TextBox_LostFocus(object sender, EventArgs e)
        { var Ballbewegung = PPMGlobals.Ballbewegung;
            bool geaendert;
            // Compares all three boxes with the stored direction. If any box fails to parse, the
            // comparison throws and geaendert becomes true, so the input is handled and checked.
            try { geaendert = PPMGlobals.Ballbewegung.X != ToInt32(BWR_X_TextBox.Text) ||
                 PPMGlobals.Ballbewegung.Y != ToInt32(BWR_Y_TextBox.Text)  ||
                 PPMGlobals.Ballbewegung.Z != ToInt32(BWR_Z_TextBox.Text); }
            catch (Exception) { geaendert = true; }
            if (!Basis2Init && geaendert)
            try { BGlobals.BPrj.ThreadSynchroStart();
                    var TB = (TextBox)sender;  // Sender nötig wegen Selektion der Textbox zum Löschen des Selektionsbereichs.
                    var TestValue = ToInt32(TB.Text);
                // Each component must lie between -16 and 16. Example: typing 20 into the X box
                // throws, beeps, and rewrites all three boxes from Ballbewegung.
                if (Math.Abs(TestValue) > PPMOBILE_GLOBALS.BBWKOMPONENTE_UD_MAX)
                    throw new NotSupportedException();
                Basis2Init = true; // nur wegen Synchronisation nötig, wegen Abarbeitung per Ereignistrigger wohl nicht wirksam
                    // Only the component of the sending box is changed, and its scroll bar is
                    // moved to match.
                    if (TB == BWR_X_TextBox)
                { PPMGlobals.Ballbewegung.X = TestValue;
                    BWR_X_ScrollBar.Value = (int)PPMGlobals.Ballbewegung.X; }
                    if (TB == BWR_Y_TextBox)
                { PPMGlobals.Ballbewegung.Y = TestValue;
                    BWR_Y_ScrollBar.Value = (int)PPMGlobals.Ballbewegung.Y; }
                    if (TB == BWR_Z_TextBox)
                { PPMGlobals.Ballbewegung.Z = TestValue;
                    BWR_Z_ScrollBar.Value = (int)PPMGlobals.Ballbewegung.Z; }
                    Basis2Init = false;
                // neue_Ballbewegung is raised only after a valid component has been stored.
                PPMGlobals.neue_Ballbewegung = true;
            }
                    catch (Exception Fehler)
            { var Meldung = Fehler.Message;
                System.Media.SystemSounds.Hand.Play();
                // Restores the whole vector and rewrites all three boxes, also those the user did
                // not edit.
                PPMGlobals.Ballbewegung = Ballbewegung;
                BWR_X_TextBox.Text = Ballbewegung.X.ToString();
                BWR_Y_TextBox.Text = Ballbewegung.Y.ToString();
                BWR_Z_TextBox.Text = Ballbewegung.Z.ToString(); }
            finally { BGlobals.BPrj.ThreadSynchroEnde(); }
        }
    }
}
