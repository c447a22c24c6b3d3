using System;
using System.Windows.Forms;
using System.Drawing;
using zenraTra;
using TheaterPrj;
namespace PPM
{
	public partial class PPMOBILE_DIALOG : Form
	{
		public void LoadHandler (object obj, EventArgs e)
			{
			// Einige Eigenschaften sind vom aufrufenden Thread
			// aus nur zulässig.
			try
			  {
			  if (InvokeRequired)
				 {
				 BeginInvoke(new LoadHandlerDelegate(LoadHandler), new object[] { obj, e });
				 }
			  else
				 {
				 userlang = BGlobals.User_Language - 1;
				 helplang = BGlobals.Help_Language - 1;
				 // Sprachen werden auf englisch gelegt, solange diese Sprachen noch
				 // nicht genutzt werden können.
				 if (helplang > 5)
					helplang = userlang;
				 if (DialogToolTip == null)
					{
					tabControl1.SelectedIndex = PPMGlobals.PPMDialogSeite;
					// Der Dialog bekommt das Symbol des Programms.
					Icon = Owner.Icon;
					// Für diesen Dialog wird ein neues Tooltip-Objekt erzeugt,
					// da die Zeitintervalle hier anders sein müssen.
				    DialogToolTip = new ToolTip();
				    DialogToolTip.AutoPopDelay = 5000;
				    DialogToolTip.InitialDelay = 500;
				    DialogToolTip.ReshowDelay = 500;
				    DialogToolTip.ShowAlways = true;
					// Für den Dialog wird ein neues HelpProvider-Objekt erzeugt,
					// welches im Dialog die Texte trägt.
					DialogHilfe = new HelpProvider();
					}
				 Text = PPMDlgTexte.Dialogtexte[userlang, 0] + ": " +
						BGlobals.BPrj.Text;
				 // TabPage-Texte
				 Programm_TabPage.Text = PPMDlgTexte.Dialogtexte[userlang, 1];
				 Basis_TabPage.Text = PPMDlgTexte.Dialogtexte[userlang, 2];
				 Basis2_TabPage.Text = PPMDlgTexte.Dialogtexte[userlang, 3];
				 Grafik_TabPage.Text = PPMDlgTexte.Dialogtexte[userlang, 4];
				 Grafik2_TabPage.Text = PPMDlgTexte.Dialogtexte[userlang, 5];
				 Klang_TabPage.Text = PPMDlgTexte.Dialogtexte[userlang, 6];
				 // Button-Texte
				 OK.Text = PPMDlgTexte.Buttontexte[userlang, 0, 0];
				 DialogToolTip.SetToolTip(OK,
										   PPMDlgTexte.Buttontexte[userlang,
																		0,
																		1]);
				 Abbrechen.Text = PPMDlgTexte.Buttontexte[userlang, 1, 0];
				 DialogToolTip.SetToolTip(Abbrechen,
										   PPMDlgTexte.Buttontexte[userlang,
																		1,
																		1]);
				 Hilfe.Text = PPMDlgTexte.Buttontexte[userlang, 2, 0];
				 DialogToolTip.SetToolTip(Hilfe,
										   PPMDlgTexte.Buttontexte[userlang,
																		2,
																		1]);
				 // Seiten initialisieren
				 Programm_Init(true, true);
				 Basis_Init(true, true);
				 Basis2_Init(true, true);
				 Grafik_Init(true, true);
				 Grafik2_Init(true, true);
				 Klang_Init(true, true);
				 PPMGlobals.PPMDialog_Init = true;
				 }
			  }
			catch (Exception exc)
			  {
			  BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
			  }
			}

		private void PPM_DIALOG_HelpRequested (object sender,
											   HelpEventArgs hea)
			{
			// --------------------------------------------------------------
			// Resource für  Hilfen    verwenden
			// --------------------------------------------------------------
			// Control für welches die Hilfe angezeigt werden soll. (Mit F1 aufgerufen)
			Control contrHelpasked = null;
			// Control-Objekt für kompliziertere Kontrollen wie GroupBoxen
			Control contrHelp;
			// Hilfstext, der aus der Helfe entnommen wird.
			string strHelp;
			// Sprachmodi
			int userl = BGlobals.User_Language - 1;
			int helpl = BGlobals.Help_Language - 1;
			if (helpl > 5) helpl = userl;
			// -----------------------------------------------------------
			// An welcher Stelle auf der Oberfläche wird gerade gearbeitet
			// -----------------------------------------------------------
			TabPage AktuelleSeite = tabControl1.SelectedTab;
			Point Mpos = AktuelleSeite.PointToClient(Control.MousePosition);
			if (Control.MouseButtons == MouseButtons.None)
			   {
			   // K E I N E  Maustaste gerade gedrueckt
			   contrHelpasked = ActiveControl;
			   }
			else
			   {
			   // Aber wo ist die Mausposition denn nun bloss?
			   // Falls der Mauszeiger ueber der Dialogseite ist:
			   if (AktuelleSeite.ClientRectangle.Contains(Mpos))
				  {
				  // kommt nun eine erste, zweite etc.. Untersuchung --------
				  // den Rahmen der Kontrolle finden
				  try
					 {
					 contrHelpasked = AktuelleSeite.GetChildAtPoint(Mpos);
					 // Relative Position innerhalb der gefundenen Kontrolle bestimmen.
					 Mpos = contrHelpasked.PointToClient(Control.MousePosition);
					 // Eventuellen Unter-Kontrollen, die evtl. in verkomplizierten
					 // Kontrollen,  wie eine GroupBox liegen , den Rahmen finden
					 contrHelp = contrHelpasked.GetChildAtPoint(Mpos);
					 strHelp = DialogHilfe.GetHelpString(contrHelp);
					 if (strHelp.Length > 0)
						contrHelpasked = contrHelp;

					 }
				  catch
					 {
					 // Es gibt Dialogkontrollen, die auf airen anderen
					 // Dialogkontrollen sitzen, ohne Untergeordnete
					 // Kontrollen  zu haben, aber in dem Fall wird auf
					 // jeden Fall contrHelpAsked ermittelt und deren
					 // Hilfetext abgefragt.
					 }
				  }
			   else
				  {
				  Mpos = PointToClient(hea.MousePos);
				  contrHelpasked = GetChildAtPoint(Mpos);
				  }
			   }
			try
			   {
			   strHelp = DialogHilfe.GetHelpString(contrHelpasked);
			   if (!String.IsNullOrEmpty(strHelp))
				  MessageBox.Show(strHelp,
								  PPM_TEXTE.ProjektTexte[helpl, 0],
								  MessageBoxButtons.OK,
								  MessageBoxIcon.Asterisk);
			   else
				  MessageBox.Show(PPMDlgTexte.Dialogtexte[helpl, 7],
								  PPM_TEXTE.ProjektTexte[helpl, 0],
								  MessageBoxButtons.OK,
								  MessageBoxIcon.Asterisk);
			   }
			catch
			   {
			   if (contrHelpasked != null)
				  DialogHilfe.SetHelpString(AktuelleSeite,
											PPMDlgTexte.Dialogtexte[helpl, 7]);
			   }
			hea.Handled = true;
			}

		protected void PPM_DIALOG_FormClosing(Object obj,
												 FormClosingEventArgs e)
			{
			try
			  {
			  int AnzPPMWin = 0;
			  PERPETUUM_MOBILE next_ppm = null, ppm = null;
			  PERPETUUM_MOBILE parent_ppm = Owner as PERPETUUM_MOBILE;
			  // Hier ist  zu beachten, dass der CloseReason auch den
			  // Wert windowsshutdown haben kann.
			  if (e.CloseReason == CloseReason.FormOwnerClosing)
				 {
			     // Findet sich hier noch ein 2. Perpetuum mobile Fenster
				  // so wird nur dieses 2. Fenster geschlossen und auf seine
				  // "Rechte" verzichtet.
				  foreach (Form frm in Owner.MdiParent.MdiChildren)
					 {
					 ppm = frm as PERPETUUM_MOBILE;
					 if (ppm != null)
						{
						AnzPPMWin ++;
						// Aktuelles Dialogfenster im ppm-Objekt registrieren
						ppm.PPMobile_Dialog = this;
						if (ppm != Owner)
						   next_ppm = ppm;
						}
					 }
				  if (AnzPPMWin > 1)
					 {
					 e.Cancel = true;
					 Owner = next_ppm;
					 Owner.Activate();
					 parent_ppm.Close();
					 }
				  else
					 {
					 // Dem Programmobjekt mitteilen, dass der Dialog für dieses
					 // einzige Owner-Fenster geschlossen ist.
					 ALMEZO_THEATER theater = Owner.MdiParent as ALMEZO_THEATER;
					 if (theater != null)
						{
						theater.TheaterGlobals.PPMobile_Dialog = null;
						}
					 }
				  }
			  else
				 {
				 // ------------------------------------------------------------
				 // Das Programmäußere fährt herunter
				 // ------------------------------------------------------------
				 ALMEZO_THEATER theater = Owner.MdiParent as ALMEZO_THEATER;
				 // Wenn der Theater gerade am eigenen herunterfahren ist, kann
				 // MdiPeoperties nicht abgefragt werden.
				 if (theater != null)
					{
					// In diesem Fall, wo sowieso alles weggeht, MUSS Variable
					// an die Programmobjekte weitergegeben werden!. Ist ja wichtig
					theater.TheaterGlobals.PPMobile_Dialog = null;
					}
				 // Alle Programmobjekte deregistrieren
				 foreach (Form frm in Owner.MdiParent.MdiChildren)
					{
					ppm = frm as PERPETUUM_MOBILE;
					if (ppm != null)
					   ppm.PPMobile_Dialog = null;
					}
				 }
			  }
			catch (Exception exc)
			  {
			  BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
			  }
			} // Ende Closing

		protected void PPM_DIALOG_FormClosed(Object obj,
												FormClosedEventArgs e)
			{
			try
			  {
			  if (PPMDlgSekTimer != null)
				 {
				 PPMDlgSekTimer.Stop();
				 PPMDlgSekTimer.Tick -= AufrufeSekTimer;
				 PPMDlgSekTimer.Dispose();
				 PPMDlgSekTimer = null;
				 }
			  DialogToolTip.Dispose();
			  DialogHilfe.Dispose();
			  Dispose();
			  }
			catch (Exception exp)
			  {
			  BGlobals.BPrj.Ausnahmeprotokollierung(exp, true);
			  }
			} // Ende Closed

		private void OKButton_Click (Object sender, EventArgs e)
			{
			try
			  {
			  // So lange der Programmteil ganz frisch angefangen hat,
			  // Parameter auszuwerten und gegebenenfalls zu aendern,
			  // ist es mit Closing noch nicht zu Ende.
			  // Muss aber jetzt zu Ende sein. Deshalb:
			  foreach (Form frm in Owner.MdiParent.MdiChildren)
				 {
				 PERPETUUM_MOBILE ppm = frm as PERPETUUM_MOBILE;
				 if (ppm != null)
					{
					ppm.PPMGlobals.PPMDialogSeite = tabControl1.SelectedIndex;
					ppm.PPMGlobals.PPMDialog_Init = false;
					}
				 }
			// Dialog wird geschlossen.
			Close();
			  }
			catch (Exception exc)
			   {
			   BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
			   }
			}  // Ende OKButton_Click

		private void AbbrechenButton_Click (Object sender, EventArgs e)
			{
			try
			  {
			  BGlobals.BPrj.ThreadSynchroStart();
			  foreach (Form frm in Owner.MdiParent.MdiChildren)
				 {
				 PERPETUUM_MOBILE ppm = frm as PERPETUUM_MOBILE;
				 if (ppm != null && ppm.PPMGlobals.PPMDialog_Init)
					{
					// Parameter der Kontrollen für alle
					ppm.PPMGlobals.Soll_Wartezeit = ppm.
														   PPMGlobals.Soll_Wartezeit_Alt;
					ppm.PPMGlobals.Grafikausgabemodus = ppm.
															   PPMGlobals.Grafikausgabemodus_Alt;
					ppm.PPMGlobals.int_Arithmetik = ppm.
														   PPMGlobals.int_Arithmetik_Alt;
					ppm.PPMGlobals.SynchronSignal = ppm.
														   PPMGlobals.SynchronSignal_Alt;
					ppm.PPMGlobals.Mit_Blocker = ppm.
														PPMGlobals.Mit_Blocker_Alt;
					ppm.PPMGlobals.Kugel_v = ppm.
													PPMGlobals.Kugel_v_Alt;
					ppm.PPMGlobals.Kv_impulsiv = ppm.
													   PPMGlobals.Kv_impulsiv_Alt;
					ppm.PPMGlobals.Mit_Schwerkraft = ppm.
															PPMGlobals.Mit_Schwerkraft_Alt;
					ppm.PPMGlobals.Kv_dynamisch = ppm.
														 PPMGlobals.Kv_dynamisch_Alt;
					ppm.PPMGlobals.Showablauf = ppm.
													   PPMGlobals.Showablauf_Alt;
					ppm.PPMGlobals.Positionsmodus = ppm.
														   PPMGlobals.Positionsmodus_Alt;
					ppm.PPMGlobals.PPMSchwerkraftfaktor = ppm.
																 PPMGlobals.PPMSchwerkraftfaktor_Alt;
					ppm.PPMGlobals.Ballanordnung = ppm.
														  PPMGlobals.Ballanordnung_Alt;
					ppm.PPMGlobals.Bbw_zufaellig = ppm.
														  PPMGlobals.Bbw_zufaellig_Alt;
					ppm.PPMGlobals.Bbw_BSSensor = ppm.
														 PPMGlobals.Bbw_BSSensor_Alt;
					ppm.PPMGlobals.Ballbewegung = ppm.
														 PPMGlobals.Ballbewegung_Alt;
					// Es sind mehrere Menuepunkte ebenfalls im Ansprechen der
					// PPM-Einstellungen betroffen
					ppm.PPMGlobals.RaumgrafikMenueItems[ppm.
															   PPMGlobals.Raumgrafik_Alt].PerformClick();
					ppm.PPMGlobals.Objekt_Art = ppm.
													   PPMGlobals.Objekt_Art_Alt;
					ppm.PPMGlobals.Umgebungslichtwert = ppm.
															   PPMGlobals.Umgebungslichtwert_Alt;
					ppm.PPMGlobals.Lichtsensor_aktiv = ppm.
															  PPMGlobals.Lichtsensor_aktiv_Alt;

					ppm.PPMGlobals.Kugelmax = ppm.
													 PPMGlobals.Kugelmax_Alt;
					ppm.PPMGlobals.KgGrFaktor = ppm.
													   PPMGlobals.KgGrFaktor_Alt;
					ppm.PPMGlobals.KgGrvariabel = ppm.
														 PPMGlobals.KgGrvariabel_Alt;
					ppm.PPMGlobals.Raumfaktor = ppm.
													   PPMGlobals.Raumfaktor_Alt;
					ppm.PPMGlobals.Formgroesse_aktiv = ppm.
															  PPMGlobals.Formgroesse_aktiv_Alt;
					ppm.PPMGlobals.Rotation = ppm.
													 PPMGlobals.Rotation_Alt;
					ppm.PPMGlobals.Rotat_Zufall = ppm.
														 PPMGlobals.Rotat_Zufall_Alt;
					ppm.PPMGlobals.Drehachse = ppm.
													  PPMGlobals.Drehachse_Alt;
					ppm.PPMGlobals.Raumrotation = ppm.
														 PPMGlobals.Raumrotation_Alt;
					ppm.PPMGlobals.Raumrotation_Impulsiv = ppm.
																  PPMGlobals.Raumrotation_Impulsiv_Alt;
					ppm.PPMGlobals.Raumumdrehungen = ppm.
															PPMGlobals.Raumumdrehungen_Alt;
					ppm.PPMGlobals.Raumdrehachse = ppm.
														  PPMGlobals.Raumdrehachse_Alt;
					ppm.PPMGlobals.Klangthema = ppm.
													   PPMGlobals.Klangthema_Alt;
					ppm.PPMGlobals.Klang3D = ppm.
													PPMGlobals.Klang3D_Alt;

					ppm.PPMGlobals.PPMDialog_Init = false;
					// Ausgabemodi evtl neu bestimmen
					ppm.PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
					}
				 }
			  }
			catch (Exception exc)
			  {
			  BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
			  }
			finally
			  {
			  // So, oder in jedem Fall
			  Close();
			  BGlobals.BPrj.ThreadSynchroEnde();
			  }
			}

		private void HilfeButton_Click (Object sender, EventArgs e)
			{
			TabPage Tablatt = tabControl1.SelectedTab;
			// Programmseite
			if (Tablatt == Programm_TabPage)
			   {
			   switch (BGlobals.Help_Language)
				  {
				  case 1 :
					 // Deutsche Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Deutsch.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  case 2 :
					 // Englische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_English.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  case 3 :
					 // Spanische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Spanish.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  case 4 :
					 // Portugiesische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Portuguese.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  case 5 :
					 // Italienische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Italian.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  case 6 :
					 // Französische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_French.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  case 7 :
					 // Sonstige Hilfe (Englisch)
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_other.chm",
								   @"html/ppmprogramm.htm");
					 break;
				  default :
					 // auf gar keinen Fall dürfen hier Dialoge geöffnet werden,
					 // die nicht modal sind. Die Autosynchronisation erledigt den
					 // Rest schon fast alleine und man kann sich wundern, wenn
					 // kein anderer Dialog zum Vorschein kommt, weil das hier
					 // Programmteil wartend steht.
					 break;
				  }
			   }
			// Basisseite
			if (Tablatt == Basis_TabPage)
			   {
			   switch (BGlobals.Help_Language)
				  {
				  case 1 :
					 // Deutsche Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Deutsch.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  case 2 :
					 // Englische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_English.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  case 3 :
					 // Spanische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Spanish.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  case 4 :
					 // Portugiesische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Portuguese.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  case 5 :
					 // Italienische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Italian.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  case 6 :
					 // Französische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_French.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  case 7 :
					 // Sonstige Hilfe (Englisch)
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_other.chm",
								   @"html/ppmo44mu.htm");
					 break;
				  default :
					 // auf gar keinen Fall dürfen hier Dialoge geöffnet werden,
					 // die nicht modal sind. Die Autosynchronisation erledigt den
					 // Rest schon fast alleine und man kann sich wundern, wenn
					 // kein anderer Dialog zum Vorschein kommt, weil das hier
					 // Programmteil wartend steht.
					 break;
				  }
			   }
			// Basisseite2
			if (Tablatt == Basis2_TabPage)
			   {
			   switch (BGlobals.Help_Language)
				  {
				  case 1 :
					 // Deutsche Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Deutsch.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  case 2 :
					 // Englische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_English.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  case 3 :
					 // Spanische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Spanish.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  case 4 :
					 // Portugiesische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Portuguese.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  case 5 :
					 // Italienische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Italian.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  case 6 :
					 // Französische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_French.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  case 7 :
					 // Sonstige Hilfe (Englisch)
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_other.chm",
								   @"html/ppmbasis2.htm");
					 break;
				  default :
					 // auf gar keinen Fall dürfen hier Dialoge geöffnet werden,
					 // die nicht modal sind. Die Autosynchronisation erledigt den
					 // Rest schon fast alleine und man kann sich wundern, wenn
					 // kein anderer Dialog zum Vorschein kommt, weil das hier
					 // Programmteil wartend steht.
					 break;
				  }
			   }
			// Grafikseite
			if (Tablatt == Grafik_TabPage)
			   {
			   switch (BGlobals.Help_Language)
				  {
				  case 1 :
					 // Deutsche Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Deutsch.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  case 2 :
					 // Englische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_English.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  case 3 :
					 // Spanische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Spanish.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  case 4 :
					 // Portugiesische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Portuguese.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  case 5 :
					 // Italienische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Italian.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  case 6 :
					 // Französische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_French.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  case 7 :
					 // Sonstige Hilfe (Englisch)
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_other.chm",
								   @"html/ppmo7kks.htm");
					 break;
				  default :
					 // auf gar keinen Fall dürfen hier Dialoge geöffnet werden,
					 // die nicht modal sind. Die Autosynchronisation erledigt den
					 // Rest schon fast alleine und man kann sich wundern, wenn
					 // kein anderer Dialog zum Vorschein kommt, weil das hier
					 // Programmteil wartend steht.
					 break;
				  }
			   }
			// Grafikseite2
			if (Tablatt == Grafik2_TabPage)
			   {
			   switch (BGlobals.Help_Language)
				  {
				  case 1 :
					 // Deutsche Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Deutsch.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  case 2 :
					 // Englische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_English.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  case 3 :
					 // Spanische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Spanish.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  case 4 :
					 // Portugiesische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Portuguese.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  case 5 :
					 // Italienische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Italian.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  case 6 :
					 // Französische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_French.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  case 7 :
					 // Sonstige Hilfe (Englisch)
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_other.chm",
								   @"html/ppmo4r6z.htm");
					 break;
				  default :
					 // auf gar keinen Fall dürfen hier Dialoge geöffnet werden,
					 // die nicht modal sind. Die Autosynchronisation erledigt den
					 // Rest schon fast alleine und man kann sich wundern, wenn
					 // kein anderer Dialog zum Vorschein kommt, weil das hier
					 // Programmteil wartend steht.
					 break;
				  }
			   }
			// Klangseite
			if (Tablatt == Klang_TabPage)
			   {
			   switch (BGlobals.Help_Language)
				  {
				  case 1 :
					 // Deutsche Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Deutsch.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  case 2 :
					 // Englische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_English.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  case 3 :
					 // Spanische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Spanish.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  case 4 :
					 // Portugiesische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Portuguese.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  case 5 :
					 // Italienische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_Italian.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  case 6 :
					 // Französische Hilfe
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_French.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  case 7 :
					 // Sonstige Hilfe (Englisch)
					 Help.ShowHelp(this,
								   "Perpetuum_mobile_7_0_other.chm",
								   @"html/ppmo8ppd.htm");
					 break;
				  default :
					 // auf gar keinen Fall dürfen hier Dialoge geöffnet werden,
					 // die nicht modal sind. Die Autosynchronisation erledigt den
					 // Rest schon fast alleine und man kann sich wundern, wenn
					 // kein anderer Dialog zum Vorschein kommt, weil das hier
					 // Programmteil wartend steht.
					 break;
				  }
			   }
			}  // Ende HilfeButton_Click

		// ===================================================================
		// Funktionen der Programm-Seite
		public void Programm_Init (bool Kontrollen_Init, bool Text_Init)
			{
			try
			   {
			   if (InvokeRequired)
				  {
				  BeginInvoke(new DialogDelegate(Programm_Init), new object[] { Kontrollen_Init, Text_Init } );
				  }
			   else
				  {
				  ProgrammInit = true;
				  if (PPMDlgSekTimer == null)
					 {
					 PPMDlgSekTimer = new System.Windows.Forms.Timer();
					 PPMDlgSekTimer.Interval = 100;
					 PPMDlgSekTimer.Tick += new EventHandler(AufrufeSekTimer);
					 PPMDlgSekTimer.Start();
					 }
				  if (BGlobals.TESTVERSION)
					 {
					 PPM_Laden_Button.Enabled = false;
					 PPM_Speichern_Button.Enabled = false;
					 Reaktionsspiel_CheckBox.Enabled = false;
					 // In der Testversion kann der Kugelblockaturmechanismus nicht aktiviert werden.
					 // Dies würde die Kugelanzahl auf Null ziehen. Deshalb muss der Blocker aus sein.
					 // Dieser Parameter beim Schließen des Dialogfensters auch nicht der geändert werden.
					 PPMGlobals.Mit_Blocker = false;
					 }
				  if (Kontrollen_Init)
					 {
					 Aufrufe_ScrollBar.Value = PPMGlobals.Soll_Wartezeit;
					 if (PPMGlobals.SynchronSignal)
						Aufrufe_ScrollBar.Enabled = false;
					 else
						Aufrufe_ScrollBar.Enabled = true;
					 switch (PPMGlobals.Grafikausgabemodus)
						{
						case 0 :
						AM_Bitmap_RadioButton.Checked = true;
						break;
						case 1 :
						AM_Bildschirm_RadioButton.Checked = true;
						break;
						case 2 :
						AM_DruckerBM_RadioButton.Checked = true;
						break;
						default :
						AM_Bitmap_RadioButton.Checked = true;
						break;
						}
					 int_Arithmetik_CheckBox.Checked = PPMGlobals.int_Arithmetik;
					 Reaktionsspiel_CheckBox.Checked =
													  PPMGlobals.Mit_Blocker;
					 synchron_CheckBox.Checked = PPMGlobals.SynchronSignal;
					 }
				  if (Text_Init)
					 {
					 // Es muessen erst alle Texte eingelesen werden
					 PauseButton.Text = PPMDlgTexte.Programm_Texte[userlang,
																	0,
																	0];
					 DialogToolTip.SetToolTip(PauseButton,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   0,
																		   1]);
					 AufrufeGroupBox.Text = PPMDlgTexte.Programm_Texte[
																	   userlang,
																	   1,
																	   0];
					 DialogToolTip.SetToolTip(AufrufeLabel,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   1,
																		   1]);
					 DialogHilfe.SetHelpString(AufrufeLabel,
											   PPMDlgTexte.Programm_Texte[
																		  helplang,
																		  1,
																		  2]);
					 InfoButton.Text = PPMDlgTexte.Programm_Texte[userlang,
																   2,
																   0];
					 DialogToolTip.SetToolTip(InfoButton,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   2,
																		   1]);

					 Reaktionsspiel_CheckBox.Text = PPMDlgTexte.Programm_Texte[
																			   userlang,
																			   9,
																			   0];
					 DialogToolTip.SetToolTip(Reaktionsspiel_CheckBox,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   9,
																		   1]);
					 PPM_Laden_Button.Text = PPMDlgTexte.Programm_Texte[
																		userlang,
																		10,
																		0];
					 DialogToolTip.SetToolTip(PPM_Laden_Button,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   10,
																		   1]);
					 PPM_Speichern_Button.Text = PPMDlgTexte.Programm_Texte[
																			userlang,
																			11,
																			0];
					 DialogToolTip.SetToolTip(PPM_Speichern_Button,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   11,
																		   1]);

					 AusgabemodusGroupBox.Text = PPMDlgTexte.Programm_Texte[
																			userlang,
																			3,
																			0];
					 DialogToolTip.SetToolTip(AusgabemodusGroupBox,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   3,
																		   1]);

					 AM_Bitmap_RadioButton.Text = PPMDlgTexte.Programm_Texte[
																			 userlang,
																			 4,
																			 0];
					 DialogToolTip.SetToolTip(AM_Bitmap_RadioButton,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   4,
																		   1]);
					 AM_Bildschirm_RadioButton.Text =
													 PPMDlgTexte.Programm_Texte[
																				userlang,
																				5,
																				0];
					 DialogToolTip.SetToolTip(AM_Bildschirm_RadioButton,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   5,
																		   1]);
					 AM_DruckerBM_RadioButton.Text =
													PPMDlgTexte.Programm_Texte[
																			   userlang,
																			   6,
																			   0];
					 DialogToolTip.SetToolTip(AM_DruckerBM_RadioButton,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   6,
																		   1]);
					 DialogHilfe.SetHelpString(AM_DruckerBM_RadioButton,
											   PPMDlgTexte.Programm_Texte[
																		  helplang,
																		  6,
																		  2]);

					 int_Arithmetik_CheckBox.Text = PPMDlgTexte.Programm_Texte[
																			   userlang,
																			   7,
																			   0];
					 DialogToolTip.SetToolTip(int_Arithmetik_CheckBox,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   7,
																		   1]);
					 synchron_CheckBox.Text = PPMDlgTexte.Programm_Texte[
																		 userlang,
																		 8,
																		 0];
					 DialogToolTip.SetToolTip(synchron_CheckBox,
											   PPMDlgTexte.Programm_Texte[
																		   userlang,
																		   8,
																		   1]);
					 }
				  if (!PPMGlobals.PPMDialog_Init)
					 {
					 // Wird zur Rueckstellungs benutzt
					 PPMGlobals.Soll_Wartezeit_Alt = PPMGlobals.
													 Soll_Wartezeit;
					 PPMGlobals.Grafikausgabemodus_Alt = PPMGlobals.
														 Grafikausgabemodus;
					 PPMGlobals.int_Arithmetik_Alt = PPMGlobals.int_Arithmetik;
					 PPMGlobals.SynchronSignal_Alt = PPMGlobals.SynchronSignal;
					 PPMGlobals.Mit_Blocker_Alt = PPMGlobals.Mit_Blocker;
					 }
				  ProgrammInit = false;
				  }
			   }
			catch (Exception exc)
			   {
			   BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
			   ProgrammInit = false;
			   }
			}

		private void AufrufeSekTimer (Object obj, EventArgs ea)
			{
			try
			  {
			  if (AufrufFilterAnzAlt != BGlobals.AufrufFilterAnz)
				 {
				 AufrufeLabel.Text = BGlobals.AufrufFilterAnz.ToString();
				 AufrufFilterAnzAlt = BGlobals.AufrufFilterAnz;
				 }
			  // In diesem Sekundentimer t auch die Abfrage auf Bewegung eines
			  // Bildschirmwackelsensors mit einem angeschlossenen BWBSG
			  // gelegt.
			  if (PPMGlobals.Mit_Blocker && PPMGlobals.Perpetuum_Mobile.PPMobile != null)
				 {
				 Spst_Hoch_Ausgabe_Label.Text =
				 PPMGlobals.Perpetuum_Mobile.PPMobile.Kugel_Hoch.ToString();
				 Spst_Aktuell_Ausgabe_Label.Text =
				 PPMGlobals.Perpetuum_Mobile.PPMobile.PPMKgVw.
				 Kugel_Anz.ToString();
				 }
			  if (PPMGlobals.Bbw_BSSensor && BGlobals.BPrj.BSSensor != null)
				 {
				 BWR_X_TextBox.Text = PPMGlobals.Ballbewegung.X.ToString();
				 BWR_Y_TextBox.Text = PPMGlobals.Ballbewegung.Y.ToString();
				 BWR_Z_TextBox.Text = PPMGlobals.Ballbewegung.Z.ToString();
				 }
			  }
			catch (Exception exp)
			  {
			  BGlobals.BPrj.Ausnahmeprotokollierung(exp, true);
			  }
			}  // Ende Timer

		private void Aufrufe_ScrollBar_ValueChanged (object sender,
													 EventArgs e)
			{
			if (ProgrammInit)
				 {
				 return;
				 }
			PPMGlobals.Soll_Wartezeit = Aufrufe_ScrollBar.Value;
			}

		private void ProgrammDialogseite_Taste_Click (Object sender,
													  EventArgs e)
			{
			bool Bool_PPMFehler = true;
			Button sndr = (Button) sender;
			// Schaltelemente der Bildschirmausgabe
			if (sndr == PauseButton)
				{
				BGlobals.ProgrammMenueItems[0].PerformClick();
				}
			else
			// Laden der Theaterdatei
			if (sndr == PPM_Laden_Button)
				{
				PPMGlobals.Perpetuum_Mobile.PPMProcs.
												 PPM_Datei(true, ref
														   Bool_PPMFehler);
				}
			else
			// Speichern der Datei
			if (sndr == PPM_Speichern_Button)
				{
				PPMGlobals.Perpetuum_Mobile.PPMProcs.
												 PPM_Datei(false, ref
														   Bool_PPMFehler);
				}
			else
			// Farbinformation
			if (sndr == InfoButton)
				{
				BGlobals.HilfeMenueItems[3].PerformClick();
				}
			}

		private void GrafikausgabemodusRadioButton_Click (Object sender,
														  EventArgs e)
			{
			if (ProgrammInit)
				 {
				 return;
				 }
			BGlobals.BPrj.ThreadSynchroStart();
			if (AM_Bitmap_RadioButton.Checked)
				PPMGlobals.Grafikausgabemodus = 0;
			else
			if (AM_Bildschirm_RadioButton.Checked)
				 PPMGlobals.Grafikausgabemodus = 1;
			else
			if (AM_DruckerBM_RadioButton.Checked)
				 PPMGlobals.Grafikausgabemodus = 2;
			PPMGlobals.PPM_AKNeu = true;
			BGlobals.BPrj.ThreadSynchroEnde();
			PPMGlobals.Showraum_zeichnen = 1;
			}
		} // Ende public class PPMOBILE_DIALOG : Form
	} // Ende namespace PPM
