/*
 * Tests on the window frame around the program: menus, pause, window geometry, the lock, error
 * messages, the info window and the settings file. Almost all of them drive the one shared program
 * instance from Programmlauf, marshal every UI access through Ui and poll for results with Warten.
 * Each test saves the settings it changes and restores them in finally, because tests run one
 * after another on the same window. The settings-file tests instead build their own theater and
 * window, back up the settings file first and put it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using TheaterPrj;
using Xunit;
using zenraTra;
using static PPM.Tests.Programmlauf;

namespace PPM.Tests
{
    // Rahmen (zenraTra-Basis, Theater, Start): Menüs, Pause, Fenster, Sperre, Meldungen, Einstellungsdatei, Info
    public class RahmenTests
    {
        // ### Hilfen ###

        // Maustaste (MK_LBUTTON 1, MK_RBUTTON 2) auf der Zeichenfläche drücken und loslassen, wie
        // Windows es meldet: WM_xBUTTONDOWN, WM_xBUTTONUP am Punkt 40, 40
        static void Maus(Panel Flaeche, int Taste)
        {
            // Button 1 gives WM_LBUTTONDOWN (0x201) and any other value gives WM_RBUTTONDOWN
            // (0x204). The matching up message is always the next number (0x202, 0x205), and it
            // carries no key state because the button is released.
            int Nachricht = Taste == 1 ? 0x201 : 0x204;
            // lParam holds x in the low word and y in the high word: 40 | 40 << 16 = 2621480.
            // WndProc is protected, so it is invoked through reflection, and callers must run this
            // on the UI thread.
            Rufe(Flaeche, "WndProc", Message.Create(Flaeche.Handle, Nachricht, (IntPtr)Taste, (IntPtr)(40 | 40 << 16)));
            Rufe(Flaeche, "WndProc", Message.Create(Flaeche.Handle, Nachricht + 1, IntPtr.Zero, (IntPtr)(40 | 40 << 16)));
        }

        // die erste Kugel mit Lage und Drehwinkel: ändert sich mit jedem Aufruf von Programm(); auch
        // eine neu aufgebaute Animation zählt (jeder Klick ins Programmmenü baut sie neu auf)
        static string Bild(PERPETUUM_MOBILE pm)
        {
            // There is no null check, so callers need a running animation (see Bereit) before they
            // call this.
            PPMKUGEL k = pm.PPMobile.PPMKgVw.First;
            // RuntimeHelpers.GetHashCode is the identity hash, so a rebuilt ball list gives a
            // different string even at identical coordinates.
            return RuntimeHelpers.GetHashCode(k) + ": " + k.Pos.X + " " + k.Pos.Y + " " + k.Pos.Z + " " + k.Rotat_Winkel.X + " " + k.Rotat_Winkel.Y + " " + k.Rotat_Winkel.Z;
        }

        // steht die Animation? (ein schon begonnener Aufruf darf noch enden)
        static bool Steht(PERPETUUM_MOBILE pm)
        {
            // The first pause lets a frame already under way finish, so it does not count as
            // movement in the 300 ms window.
            Thread.Sleep(100);
            string a = Bild(pm);
            Thread.Sleep(300);
            return a == Bild(pm);
        }

        // Pause aus, wie der Benutzer sie über das Menü aufhebt
        static void Weiter(BASIS_GLOBALS bg)
        {
            // Pause is checked inside the UI thread because menu item 0 toggles; a second call
            // must not switch the pause back on.
            Ui(() => { if (bg.Pause) bg.ProgrammMenueItems[0].PerformClick(); });
        }

        /// <summary>
        /// Text of the first status bar field; it must be read on the UI thread.
        /// </summary>
        static string Status(BASIS_GLOBALS bg)
        {
            return bg.StBar.Items[0].Text;
        }

        // ein weiteres Programm in einem eigenen Theater (in Eigene), wie Main es zusammensetzt;
        // Meldung = Titel und Text einer Meldung beim Laden
        static PERPETUUM_MOBILE Programm_starten(List<ALMEZO_THEATER> Eigene, out string Meldung)
        {
            ALMEZO_THEATER th = null;
            PERPETUUM_MOBILE w = null;
            // Both forms are created on the UI thread so that its message loop owns their handles,
            // and MdiParent is set before they are shown.
            Ui(() => { th = new ALMEZO_THEATER(); w = new PERPETUUM_MOBILE(); w.MdiParent = th; });
            // The theater is registered before it is shown, so Aufraeumen closes it even if a
            // later assertion fails.
            Eigene.Add(th);
            // BeginInvoke is used because a message box during loading would block Show, and
            // Invoke would then never return.
            Theater.BeginInvoke(new Action(() => { w.Show(); th.Show(); }));
            // The check runs off the UI thread (false) because a modal message box may be holding
            // that thread.
            Assert.True(Warten(() => w.PPMobile != null
                || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name.Contains("MessageBox")), 10000, false));
            // Only 300 ms: if PPMobile already exists, no box is expected and this returns null
            // quickly.
            string Text = Meldung_schliessen(out string Titel, 300);
            // Title and text are joined with a newline in the format that the settings-file test
            // compares against.
            Meldung = Text == null ? null : Titel + "\n" + Text;
            // PPM_Init == 0 marks a finished initialization, as in Bereit.
            Assert.True(Warten(() => w.PPMobile != null && w.PPMGlobals.PPM_Init == 0));
            return w;
        }

        // Beenden im Programm-Menü: das Fenster schließt und schreibt die Einstellungsdatei
        static void Beenden(PERPETUUM_MOBILE w)
        {
            // Deleting the file first means that File.Exists below proves this exit wrote a new
            // file.
            string Datei = w.PPMGlobals.PPM_Daten_FileNamePath;
            File.Delete(Datei);
            Ui(() => w.PPMGlobals.ProgrammMenueItems[5].PerformClick());
            Assert.True(Warten(() => w.IsDisposed && File.Exists(Datei)));
        }

        // die eigenen Theater schließen und die Einstellungsdatei zurücklegen
        static void Aufraeumen(List<ALMEZO_THEATER> Eigene, string Datei, byte[] Sicherung)
        {
            // Closing a theater also closes its MDI child windows.
            Ui(() => Eigene.ForEach(th => th.Close()));
            // A null backup means no file existed before the test, so the file the test wrote is
            // deleted.
            if (Sicherung != null)
                File.WriteAllBytes(Datei, Sicherung);
            else
                File.Delete(Datei);
        }

        // ### Programm-Menü ###

        [Fact]
        public void Programmmenue_Untermenues_und_Pause()
        {
            PERPETUUM_MOBILE pm = Bereit();
            BASIS_GLOBALS bg = BGlobals;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            int Grafik = g.Raumgrafik, Position = g.Positionsmodus;
            // A value of 1 becomes 2 and any other value becomes 1, so each click really changes
            // the setting.
            int NeuGrafik = Grafik == 1 ? 2 : 1, NeuPosition = Position == 1 ? 2 : 1;
            try
            {
                Ui(() =>
                {
                    // The graphics items are indexed by the value itself, the position items by
                    // value - 1.
                    g.RaumgrafikMenueItems[NeuGrafik].PerformClick();
                    g.ZuschauerpositionMenueItems[NeuPosition - 1].PerformClick();
                });
                Assert.Equal(NeuGrafik, g.Raumgrafik);
                Assert.Equal(NeuPosition, g.Positionsmodus);
                // The position is checked in the context menu, so a main-menu choice must also set
                // the check there.
                Assert.True(Ui(() => g.RaumgrafikMenueItems[NeuGrafik].Checked && g.ZuschauerpositionKontextMenueItems[NeuPosition - 1].Checked));

                // Pause: hält an und hakt in beiden Menüs an; noch einmal: weiter
                Ui(() => bg.ProgrammMenueItems[0].PerformClick());
                // Pause is a plain field that is read directly; the check marks are read on the UI
                // thread.
                Assert.True(bg.Pause && Ui(() => bg.ProgrammMenueItems[0].Checked && bg.KontextMenueItems[0].Checked));
                Assert.True(Steht(pm));
                Ui(() => bg.ProgrammMenueItems[0].PerformClick());
                Assert.False(bg.Pause || Ui(() => bg.ProgrammMenueItems[0].Checked));
                // After the second click the animation has to move again.
                Assert.False(Steht(pm));
            }
            finally
            {
                // Pause is lifted first, then the original graphics and position are clicked back
                // for later tests.
                Weiter(bg);
                Ui(() =>
                {
                    g.RaumgrafikMenueItems[Grafik].PerformClick();
                    g.ZuschauerpositionMenueItems[Position - 1].PerformClick();
                });
            }
        }

        // ### Kontextmenü ###

        [Fact]
        public void Kontextmenue_der_rechten_Maustaste()
        {
            PERPETUUM_MOBILE pm = Bereit();
            BASIS_GLOBALS bg = BGlobals;
            // User_Language counts from 1, while the text tables count from 0.
            int l = bg.User_Language - 1;
            try
            {
                string[] Punkte = Ui(() =>
                {
                    // The right button opens the context menu; everything stays in one Ui call so
                    // the menu is still open while it is read.
                    Maus(bg.FormPanel, 2);
                    ContextMenuStrip k = bg.BasisKontextMenue;
                    Assert.True(k.Visible);
                    // The encoding is: separator "-", hidden item "", disabled item "(text)",
                    // otherwise the text.
                    string[] p = k.Items.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "-" : i.Available ? i.Enabled ? i.Text : "(" + i.Text + ")" : "").ToArray();
                    // The first item is Pause; the menu is closed afterwards so it does not stay
                    // open for other tests.
                    bg.KontextMenueItems[0].PerformClick();
                    k.Close();
                    return p;
                });
                string[] t = Enumerable.Range(0, 5).Select(i => PPM_MENUE_TEXTE.KontextMenueTexte[l, i, 0]).ToArray();
                // Pause | --- | Info (Hilfe, Beenden verborgen) | --- | 4 Programmpunkte (2 gesperrt) | --- | Theater-Dialog | ---
                Assert.Equal(new[] { BASIS_TEXTE.KontextMenueTexte[l, 0, 0], "-", BASIS_TEXTE.KontextMenueTexte[l, 1, 0], "", "", "-",
                    "(" + t[0] + ")", "(" + t[1] + ")", t[2], t[3], "-", t[4], "-" }, Punkte);
                // Pause chosen from the context menu also sets the check mark in the program menu.
                Assert.True(bg.Pause && Ui(() => bg.ProgrammMenueItems[0].Checked && bg.KontextMenueItems[0].Checked));
                Assert.True(Steht(pm));
                // While paused, the status field shows project text 2 of the user language.
                Assert.Equal(PPM_TEXTE.ProjektTexte[l, 2], Ui(() => Status(bg)));
            }
            finally
            {
                Weiter(bg);
            }
        }

        // ### Pause: Tasten und Maus ###

        [Fact]
        public void Pausetaste_Leertaste_und_linke_Maustaste_halten_an()
        {
            PERPETUUM_MOBILE pm = Bereit();
            BASIS_GLOBALS bg = BGlobals;
            try
            {
                // Pause-Taste hält an, auch ein zweites Mal
                Ui(() => Rufe(pm, "OnKeyDown", new KeyEventArgs(Keys.Pause)));
                Assert.True(bg.Pause && Ui(() => bg.ProgrammMenueItems[0].Checked));
                // A second Pause key does not toggle; the program stays paused.
                Ui(() => Rufe(pm, "OnKeyDown", new KeyEventArgs(Keys.Pause)));
                Assert.True(bg.Pause);
                Assert.True(Steht(pm));

                // Leertaste: genau ein Bild, dann wieder Pause
                string a = Bild(pm);
                // Space advances exactly one frame: the image must change within 2 s and then
                // stand still again.
                Ui(() => Rufe(pm, "OnKeyDown", new KeyEventArgs(Keys.Space)));
                Assert.True(Warten(() => Bild(pm) != a, 2000, false));
                Assert.True(bg.Pause && Steht(pm));

                // linke Maustaste auf der Zeichenfläche hält an
                Weiter(bg);
                // The animation must run again first, so the mouse click below can show that it
                // stops it.
                Assert.False(Steht(pm));
                Ui(() => Maus(bg.FormPanel, 1));
                Assert.True(bg.Pause && Steht(pm));
            }
            finally
            {
                // Reset directly instead of through the menu, so the state is correct whichever
                // step failed.
                bg.Pause = false;
                Ui(() => bg.ProgrammMenueItems[0].Checked = bg.KontextMenueItems[0].Checked = false);
            }
        }

        // ### Fenster: Größe, Lage, Mausrad ###

        [Fact]
        public void Raum_folgt_Fenstergroesse_Lage_und_Mausrad()
        {
            PERPETUUM_MOBILE pm = Bereit();
            BASIS_GLOBALS bg = BGlobals;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            Size Groesse = Ui(() => pm.Size);
            Point Lage = Ui(() => pm.Location);
            bool Formgroesse = g.Formgroesse_aktiv;
            int Faktor = g.Raumfaktor.X;
            // Raum mittig im Fenster, Grafik so groß wie die Zeichenfläche, Mausbereich am Bildschirm
            Func<bool> Folgt = () =>
            {
                // The space must be centred. Example: client width 500 and factor 2 give a width
                // of 384 and X = (500 - 384) / 2 = 58, with integer division.
                Size c = bg.FormPanel.ClientSize;
                Rectangle k = g.KugelRect, s = pm.RectangleToScreen(pm.ClientRectangle);
                return bg.GDIPlusClientSize == c && bg.BasisBitmap.Size == c && k.Width == g.Raumfaktor.X * 192
                    && k.X == (c.Width - k.Width) / 2 && k.Y == (c.Height - k.Height) / 2
                    && g.ScrClRect == s && g.CursorRect.X == s.Left + k.Left && g.CursorRect.Y == s.Top + k.Top;
            };
            try
            {
                // Turned off for the duration of the test and restored in finally.
                g.Formgroesse_aktiv = false;
                // The window grows by 90 × 50, so the panel must end up wider than the old window.
                Ui(() => pm.Size = new Size(Groesse.Width + 90, Groesse.Height + 50));
                Assert.True(Ui(() => bg.FormPanel.ClientSize.Width > Groesse.Width && Folgt()));
                // Moving the window only has to update the screen rectangles.
                Ui(() => pm.Location = new Point(Lage.X + 40, Lage.Y + 25));
                Assert.True(Ui(() => Folgt()));

                // Mausrad: Raum größer, kleiner
                Ui(() => Rufe(pm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 60, 60, 120)));
                Assert.True(g.Raumfaktor.X == Faktor + 1 && g.Raumfaktor.Y == g.Raumfaktor.X && Ui(() => Folgt()));
                Ui(() => Rufe(pm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 60, 60, -120)));
                Assert.True(g.Raumfaktor.X == Faktor && Ui(() => Folgt()));

                // Zeichenfläche 0 hoch (minimiert): Grafik und Raum bleiben
                Size Vorher = bg.GDIPlusClientSize;
                Rectangle Raum = g.KugelRect;
                // Dock is cleared first, since Fill would otherwise override the zero height.
                Ui(() => { bg.FormPanel.Dock = DockStyle.None; bg.FormPanel.Height = 0; });
                // At height 0 the graphics size, bitmap and space keep their old values.
                Assert.True(Ui(() => bg.GDIPlusClientSize == Vorher && bg.BasisBitmap.Size == Vorher && g.KugelRect == Raum));
            }
            finally
            {
                Ui(() =>
                {
                    // Fill is restored first, so the panel follows the window size again.
                    bg.FormPanel.Dock = DockStyle.Fill;
                    pm.Size = Groesse;
                    pm.Location = Lage;
                });
                g.Formgroesse_aktiv = Formgroesse;
            }
            // This waits until the animation runs again with all balls, so the next test starts
            // from a steady state.
            Bereit();
        }

        // ### Sperre und Ausnahmen ###

        [Fact]
        public void Sperre_ist_wiedereintrittsfaehig_und_haelt_den_Programmablauf_an()
        {
            PERPETUUM_MOBILE pm = Bereit();
            bool Stand = false;
            // A thread other than the UI thread takes the lock twice. If it were not reentrant,
            // the second call would block and Join(5000) would fail.
            Thread t = new Thread(() =>
            {
                pm.ThreadSynchroStart();
                pm.ThreadSynchroStart();
                // Inside the lock the animation stands, because the program thread waits for it.
                try { Stand = Steht(pm); }
                finally
                {
                    // The lock is released as often as it was taken; only then may the animation
                    // run again.
                    pm.ThreadSynchroEnde();
                    pm.ThreadSynchroEnde();
                }
            });
            t.Start();
            Assert.True(t.Join(5000));
            Assert.True(Stand);
            Assert.False(Steht(pm));
        }

        [Fact]
        public void Ausnahme_wird_einmal_gemeldet()
        {
            PERPETUUM_MOBILE pm = PM;
            // The Guid makes the text unique, so a message from another source cannot match.
            string Text = "Rahmentest " + Guid.NewGuid();
            pm.Ausnahmeprotokollierung(new InvalidOperationException(Text), true);
            pm.Ausnahmeprotokollierung(new InvalidOperationException(Text), true);
            Assert.Contains(Text, Meldung_schliessen());
            // Within 1 s no second box may appear for the repeated exception.
            Assert.Null(Meldung_schliessen(1000));
        }

        // ### Infofenster ###

        [Fact]
        public void Infofenster_mit_Logo_und_Links()
        {
            PERPETUUM_MOBILE pm = PM;
            // The info window is modal, so Infofenster_oeffnen opens it with BeginInvoke and polls
            // off the UI thread.
            ABOUTBOX Info = Infofenster_oeffnen();
            try
            {
                string Titel = Ui(() => pm.Text);
                Assert.True(Ui(() => Info.Text == Titel && Info.labelProductName.Text == Titel && Info.logoPictureBox.Image != null));
                // Single requires exactly one LinkLabel in the description.
                LinkLabel Links = Ui(() => Info.textBoxDescription.Controls.OfType<LinkLabel>().Single());
                string[] Ziele = Ui(() => Links.Links.Cast<LinkLabel.Link>().Select(k => (string)k.LinkData).ToArray());
                int Start = Ui(() => Links.Links[0].Start);
                Assert.Equal(3, Ziele.Length);
                Assert.Equal("https://www.spielwerkstatt.example", Ziele[0]);
                // The first link's clickable range starts at the shop text, and Start > 0 also
                // rules out -1 for text that is not there.
                Assert.Equal(Ui(() => Links.Text).IndexOf("www.shop.example"), Start);
                Assert.True(Start > 0);
                // The accept button closes the modal window, so IsDisposed must follow.
                Ui(() => Info.AcceptButton.PerformClick());
                Assert.True(Warten(() => Info.IsDisposed, 5000, false));
            }
            finally
            {
                // Closed if still open, so later tests do not find an old info window.
                Ui(() => { if (!Info.IsDisposed) Info.Close(); });
            }
        }

        // ### Beenden und Einstellungsdatei ###

        [Fact]
        public void Einstellung_uebersteht_Beenden_und_Neustart()
        {
            // The own windows write to the same file as the shared program, so its contents are
            // backed up.
            string Datei = PM.PPMGlobals.PPM_Daten_FileNamePath;
            byte[] Sicherung = File.Exists(Datei) ? File.ReadAllBytes(Datei) : null;
            List<ALMEZO_THEATER> Eigene = new List<ALMEZO_THEATER>();
            try
            {
                PERPETUUM_MOBILE w = Programm_starten(Eigene, out string Meldung);
                Assert.Null(Meldung);
                // Pick the other position mode, so the saved value differs from the one loaded.
                int Modus = w.PPMGlobals.Positionsmodus == 1 ? 2 : 1;
                Ui(() => w.PPMGlobals.ZuschauerpositionMenueItems[Modus - 1].PerformClick());
                int Grafik = w.PPMGlobals.Raumgrafik;
                // The offset of the program data is read before Beenden, because the window is
                // disposed afterwards.
                long Pos = Basis(w).FileStreamPos;
                Beenden(w);

                // Basisblock, ab FileStreamPos die Programmdaten (Raumgrafik ..., Positionsmodus an +23) bis 1800
                byte[] Daten = File.ReadAllBytes(Datei);
                // The file is always written at its full length of 1800 bytes.
                Assert.Equal(1800, Daten.Length);
                // Raumgrafik is a 4-byte integer at the offset, and Positionsmodus is one at
                // offset + 23.
                Assert.Equal(Grafik, BitConverter.ToInt32(Daten, (int)Pos));
                Assert.Equal(Modus, BitConverter.ToInt32(Daten, (int)Pos + 23));

                // The second start reads the file the first one wrote, so the mode must survive.
                w = Programm_starten(Eigene, out Meldung);
                Assert.Null(Meldung);
                Assert.Equal(Modus, w.PPMGlobals.Positionsmodus);
                Assert.True(Ui(() => w.PPMGlobals.ZuschauerpositionMenueItems[Modus - 1].Checked));
                Beenden(w);
            }
            finally
            {
                Aufraeumen(Eigene, Datei, Sicherung);
            }
        }

        [Fact]
        public void Kurze_Einstellungsdatei_meldet_sich_fehlende_nicht()
        {
            string Datei = PM.PPMGlobals.PPM_Daten_FileNamePath;
            byte[] Sicherung = File.Exists(Datei) ? File.ReadAllBytes(Datei) : null;
            int l = BGlobals.User_Language - 1;
            List<ALMEZO_THEATER> Eigene = new List<ALMEZO_THEATER>();
            try
            {
                // Without a file, the first start uses defaults and must show no message.
                File.Delete(Datei);
                PERPETUUM_MOBILE w = Programm_starten(Eigene, out string Meldung);
                Assert.Null(Meldung);
                Beenden(w);

                // Only the first 40 bytes are kept; the next start must report the short file with
                // base text 0 as title and message text 2.
                File.WriteAllBytes(Datei, File.ReadAllBytes(Datei).Take(40).ToArray());
                w = Programm_starten(Eigene, out Meldung);
                Assert.Equal(BASIS_TEXTE.BasisTexte[l, 0] + "\n" + BASIS_TEXTE.MessageBoxTexte[l, 2], Meldung);
                // Beenden writes a complete file again.
                Beenden(w);
            }
            finally
            {
                Aufraeumen(Eigene, Datei, Sicherung);
            }
        }
    }
}
