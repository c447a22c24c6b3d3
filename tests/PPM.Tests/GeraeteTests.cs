/*
 * Tests the running program's sound output, acceleration-sensor input, help search and about-box
 * link, mostly through the theater dialog that Dialog_oeffnen opens. Mit_Dialog wraps each dialog
 * test and restores the sound theme afterwards. Markieren and Gespielt work as a pair: Markieren
 * moves every 3D voice buffer of a sound to a marker position, and Gespielt later returns the
 * buffers whose position has changed since then, which is how the tests see which voices played
 * and where. Mit_Ballrichtungen and Mit_Sensorkasten save ball motion and sensor settings before a
 * test changes them and put them back afterwards. The sensor tests pass a temporary data file to
 * the program through the PPM_SENSORDATEI environment variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DirectSound;
using Xunit;
using zenraTra;
using static PPM.Tests.Programmlauf;

namespace PPM.Tests
{
    // Klang, Sensoren, Hilfe und Links der Infobox
    public class GeraeteTests
    {
        /// <summary>
        /// Reads PM.PPMGlobals on every access, so it always reflects the globals of whatever
        /// program instance PM currently returns.
        /// </summary>
        static PPMOBILE_GLOBALS G
        {
            get { return PM.PPMGlobals; }
        }

        static void Thema_waehlen(PPMOBILE_DIALOG d, int Thema)
        {
            // Theme 0 maps to the "off" radio button; any other number becomes part of the button
            // name, e.g. 2 gives "Klang2_RadioButton".
            Klicken(d, Thema == 0 ? "Klang_aus_RadioButton" : "Klang" + Thema + "_RadioButton");
        }

        // Theater-Dialog über das Programmmenü öffnen; Klang: Thema 1, falls der Klang aus ist.
        // Danach das Thema zurück (Abbrechen stellt nur den Wert zurück) und Abbrechen.
        static void Mit_Dialog(Action<PPMOBILE_DIALOG> Aktion, bool Klang = false)
        {
            PPMOBILE_DIALOG d = Dialog_oeffnen();
            // The theme is read before any click, and the finally block restores this value even
            // if the test switched to another theme.
            int Thema = G.Klangthema;
            try
            {
                if (Klang && Thema == 0)
                    Thema_waehlen(d, 1);
                // When sound is requested, this waits until DS_Ausg reports active output; without
                // sound the condition is true at once.
                Assert.True(Warten(() => G.DSound.DS_Ausg || !Klang));
                Aktion(d);
            }
            finally
            {
                // This sits in finally, so a failed assertion inside Aktion still leaves the
                // original theme selected before the dialog is cancelled.
                Thema_waehlen(d, Thema);
                Dialog_abbrechen();
            }
        }

        /// <summary>
        /// Marker position that Markieren writes and Gespielt filters out; a voice that keeps it
        /// has not been positioned by a play call since marking.
        /// </summary>
        static readonly Vector3 Marke = new Vector3(-1, -1, -1);

        // alle Stimmen eines Klangs (1..9) als noch nicht gespielt markieren
        static void Markieren(int Klang)
        {
            // Sound numbers are 1-based, so index Klang - 1 selects that sound's array of 3D back
            // buffers, one per voice.
            foreach (Buffer3D b in G.DSound.RefDS3DBackbuffer[Klang - 1])
                b.Position = Marke;
        }

        // Raumdaten der Stimmen eines Klangs, die seit dem Markieren gespielt haben
        static Buffer3D[] Gespielt(int Klang)
        {
            // A voice counts as played once its Position differs from the marker, because the play
            // call has given it a real position.
            return G.DSound.RefDS3DBackbuffer[Klang - 1].Where(b => !b.Position.Equals(Marke)).ToArray();
        }

        static BASIS_GLOBALS.Point3D Punkt(int x)
        {
            BASIS_GLOBALS.Point3D p;
            // The chained assignment gives all three coordinates the same value, e.g. Punkt(3) is
            // (3,3,3), so Position.X of a played voice shows which call played it.
            p.X = p.Y = p.Z = x;
            return p;
        }

        static string Sensordatei(string Inhalt)
        {
            // GetTempFileName creates an empty file with a unique name; the caller must delete it
            // after use.
            string Datei = Path.GetTempFileName();
            File.WriteAllText(Datei, Inhalt);
            return Datei;
        }

        [Fact]
        public void Klangthema_waehlen_laedt_seine_Klaenge_und_aus_schaltet_ab()
        {
            Mit_Dialog(d =>
            {
                // im Test nur Themen 1..3 und aus
                Assert.False(Ui(() => Feld<RadioButton>(d, "Klang4_RadioButton").Enabled));
                // Picks a theme that differs from the current one so the click really reloads: 2,
                // or 3 if 2 is already active.
                int Thema = G.Klangthema == 2 ? 3 : 2;
                Thema_waehlen(d, Thema);
                DIRECTSOUND ds = G.DSound;
                Assert.Equal(Thema, G.Klangthema);
                Assert.True(ds.DS_Ausg);
                for (int k = 0; k < 9; k++)
                {
                    Assert.NotNull(ds.Klaenge[k]);
                    // Each of the nine sounds must get exactly as many back-buffer files as
                    // PPMBACKBUFFERANZ lists for its index.
                    Assert.Equal(PPMOBILE_GLOBALS.PPMBACKBUFFERANZ[k], ds.Backbuffer_Datei[k].Length);
                }
                // The first status bar item must show project text 2 in the user's language row;
                // User_Language is 1-based, hence the - 1.
                Assert.Equal(PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 2], Ui(() => BGlobals.StBar.Items[0].Text));

                Thema_waehlen(d, 0);
                Assert.Equal(0, G.Klangthema);
                // Selecting off must clear both output flags and release every sound slot.
                Assert.False(ds.DS_Ausg || ds.Sound_Ausg);
                Assert.All(ds.Klaenge, Puffer => Assert.Null(Puffer));
            });
        }

        [Fact]
        public void Aufprall_an_Wand_Boden_Decke_und_Ball_spielt_den_passenden_Klang()
        {
            Mit_Dialog(d => Mit_Ballrichtungen(() =>
            {
                // schnellste Ballbewegung (12) schräg durch den Raum, damit bald jede Wand getroffen wird
                ScrollBar[] Regler = new[] { "Ballbewegung_ScrollBar", "BWR_X_ScrollBar", "BWR_Y_ScrollBar", "BWR_Z_ScrollBar" }
                    .Select(n => Feld<ScrollBar>(d, n)).ToArray();
                // The current scroll bar values are saved so that finally can write them back in
                // the same order.
                int[] vorher = Ui(() => Regler.Select(r => r.Value).ToArray());
                // The values follow the order of Regler: ball speed 12, then the X, Y and Z
                // direction settings.
                int[] schnell = { 12, 3, 2, 5 };
                Ui(() => { for (int i = 0; i < 4; i++) Regler[i].Value = schnell[i]; });
                try
                {
                    // Klang -> Wand (PPMKUGEL.Wand_Test): 4 links, 5 rechts, 2 oben, 7 unten, 6 hinten, 3 vorn, 1 Ball
                    for (int k = 1; k <= 7; k++)
                        Markieren(k);
                    // Waits up to 20 seconds until each of sounds 1 to 7 has played at least once,
                    // so none of the wall checks below runs on an empty set.
                    Assert.True(Warten(() => Enumerable.Range(1, 7).All(k => Gespielt(k).Length > 0), 20000));

                    System.Drawing.Rectangle r = G.KugelRect;
                    // For the right, bottom and front walls the sound lies one ball diameter away
                    // from the wall, so those distances are checked against the diameters of all
                    // balls.
                    int[] Dm = Kugeln(PM).Select(k => k.Kugel_d_Decke).ToArray();
                    // An(k, Wand) is true when every voice of sound k played since marking lies on
                    // the given wall.
                    Func<int, Func<Vector3, bool>, bool> An = (k, Wand) => Gespielt(k).All(b => Wand(b.Position));
                    Assert.True(An(4, p => p.X == r.Left));
                    Assert.True(An(5, p => Dm.Contains(r.Right - (int)p.X)));
                    Assert.True(An(2, p => p.Y == r.Top));
                    Assert.True(An(7, p => Dm.Contains(r.Bottom - (int)p.Y)));
                    // The back wall lies at depth Raumtiefe.Y.
                    Assert.True(An(6, p => p.Z == G.Raumtiefe.Y));
                    Assert.True(An(3, p => Dm.Contains((int)p.Z)));
                }
                finally
                {
                    // Runs even after a timeout or failed assertion, so the dialog's speed and
                    // direction settings always return to their saved values.
                    Ui(() => { for (int i = 0; i < 4; i++) Regler[i].Value = vorher[i]; });
                }
            }), true);
        }

        [Fact]
        public void Kasten_3D_schaltet_den_Raumklang()
        {
            Mit_Dialog(d =>
            {
                bool Klang3D = G.Klang3D;
                try
                {
                    // The checkbox is toggled twice, first to the opposite state and then back, so
                    // both modes are checked and the setting ends where it began.
                    foreach (bool Ein in new[] { !Klang3D, Klang3D })
                    {
                        Klicken(d, "Klang3D_CheckBox");
                        Assert.Equal(Ein, G.Klang3D);
                        // Expected 3D mode: Normal while room sound is on, Disable while it is
                        // off.
                        Mode3D Modus = Ein ? Mode3D.Normal : Mode3D.Disable;
                        Assert.All(G.DSound.RefDS3DBuffer, b => Assert.Equal(Modus, b.Mode));
                        // Wandklänge, die die laufende Animation danach spielt
                        int[] Waende = { 3, 4, 5, 6, 7 };
                        foreach (int k in Waende)
                            Markieren(k);
                        // Any one of the wall sounds playing within 20 seconds is enough to
                        // continue.
                        Assert.True(Warten(() => Waende.Any(k => Gespielt(k).Length > 0), 20000));
                        // Voices played after the toggle must carry the new mode as well, not only
                        // the buffers that existed when the box was clicked.
                        Assert.All(Waende.SelectMany(Gespielt), b => Assert.Equal(Modus, b.Mode));
                    }
                }
                finally
                {
                    // Clicks again only when an assertion stopped the loop between its two
                    // toggles.
                    if (G.Klang3D != Klang3D)
                        Klicken(d, "Klang3D_CheckBox");
                }
            }, true);
        }

        // Ballbewegung und Richtungen der Bälle nach der Aktion zurück
        static void Mit_Ballrichtungen(Action Aktion)
        {
            PERPETUUM_MOBILE pm = PM;
            BASIS_GLOBALS.PointF3D Ballbewegung = G.Ballbewegung;
            // The dictionary is keyed by ball object, so each ball gets back its own velocity
            // vector in finally.
            Dictionary<PPMKUGEL, BASIS_GLOBALS.PointF3D> Richtungen = Ui(() => Kugeln(pm).ToDictionary(k => k, k => k.Bb_v));
            try
            {
                Aktion();
            }
            finally
            {
                // Waits for neue_Ballbewegung to clear before writing the saved motion back, so
                // the restore is not mixed with a pending change.
                Warten(() => !G.neue_Ballbewegung);
                Ui(() =>
                {
                    G.Ballbewegung = Ballbewegung;
                    foreach (KeyValuePair<PPMKUGEL, BASIS_GLOBALS.PointF3D> r in Richtungen)
                        r.Key.Bb_v = r.Value;
                });
            }
        }

        // Beschleunigungssensor-Kasten des Dialogs: Ein() schaltet ihn ein; danach wieder aus und
        // die Zufallsbewegung (löscht das Einschalten) zurück
        static void Mit_Sensorkasten(PPMOBILE_DIALOG d, Action Ein)
        {
            // Random motion is saved before Ein, because switching the sensor on clears it and the
            // finally block has to switch it on again.
            bool zufaellig = G.Bbw_zufaellig;
            Mit_Ballrichtungen(() =>
            {
                try
                {
                    Ein();
                }
                finally
                {
                    // Clicks the sensor box only while it is still on, so the click turns it off
                    // rather than on.
                    if (G.Bbw_BSSensor)
                        Klicken(d, "BWR_BSSensor_CheckBox");
                    if (zufaellig && !G.Bbw_zufaellig)
                        Klicken(d, "BWR_zufaellig_CheckBox");
                }
            });
            // After cleanup neither sensor nor simulator may be active, and the program's sensor
            // object must be gone.
            Assert.False(G.Bbw_BSSensor || G.Bbw_BSSimulator);
            Assert.Null(PM.BSSensor);
        }

        [Fact]
        public void Neigen_mit_Messwertdatei_bewegt_die_Baelle()
        {
            // The file holds an orientation line and an acceleration line; with orientation 0 the
            // x value 0.5 is expected to reach the ball motion along X.
            string Datei = Sensordatei("o 0\na 0.5 0 0\n");
            // The variable is set before the checkbox click, so the sensor start that the click
            // triggers reads this file.
            Environment.SetEnvironmentVariable("PPM_SENSORDATEI", Datei);
            try
            {
                Mit_Dialog(d => Mit_Sensorkasten(d, () =>
                {
                    Klicken(d, "BWR_BSSensor_CheckBox");
                    // A null result from Meldung_schliessen within 300 ms is taken to mean that
                    // starting the sensor showed no message.
                    Assert.Null(Meldung_schliessen(300));
                    Assert.True(G.Bbw_BSSensor && !G.Bbw_BSSimulator && !G.Bbw_zufaellig);
                    Assert.NotNull(PM.BSSensor);
                    // 0,5 g nach rechts (im Dialog angezeigt): alle Bälle sammeln sich an der rechten Wand
                    Assert.True(Warten(() => G.Ballbewegung.X == 0.5f * G.KugelRect.Width / 4 && G.Ballbewegung.Y == 0
                        && Feld<TextBox>(d, "BWR_X_TextBox").Text == G.Ballbewegung.X.ToString()));
                    // Waits up to 10 seconds until every ball's right edge, Pos.X plus its
                    // diameter, is within one diameter of the right wall.
                    Assert.True(Warten(() => Kugeln(PM).All(k => k.Pos.X + k.Kugel_d_Decke >= G.KugelRect.Right - k.Kugel_d_Decke), 10000));
                }));
            }
            finally
            {
                // The variable is cleared before the file is deleted so that later tests do not
                // read a missing file.
                Environment.SetEnvironmentVariable("PPM_SENSORDATEI", null);
                File.Delete(Datei);
            }
        }

        [Fact]
        public void Suchen_erreicht_die_Hilfeanzeige_mit_Datei_und_Thema()
        {
            Mit_Hilfeprotokoll(Protokoll =>
            {
                // The third help menu item (index 2) is the search entry.
                Ui(() => BGlobals.HilfeMenueItems[2].PerformClick());
                // Polls the help log for up to 5 seconds for an entry that names the help file
                // together with the search topic page.
                Assert.True(Warten(() => File.ReadAllText(Protokoll).Contains("Hilfe: " + Hilfedatei + "::/html/ppmo8wol.htm"), 5000, false));
            });
        }

        [Fact]
        public void Link_der_Infobox_uebergibt_seine_Adresse()
        {
            // Mono 6.8 startet für Process.Start(Adresse) nie xdg-open; es sucht nur ein Programm,
            // das wie die Adresse heißt, im PATH. Dort steht für den Test ein Stellvertreter.
            string Ordner = Path.Combine(Path.GetTempPath(), "tdev_" + Guid.NewGuid().ToString("N"));
            // Log file that the script placed on PATH appends to each time it runs.
            string Protokoll = Path.Combine(Ordner, "Protokoll");
            string Pfad = Environment.GetEnvironmentVariable("PATH");
            ABOUTBOX Info = Infofenster_oeffnen();
            try
            {
                // The description box must contain exactly one LinkLabel; Single throws otherwise.
                LinkLabel Links = Ui(() => Info.textBoxDescription.Controls.OfType<LinkLabel>().Single());
                // The last link of that label is the one checked.
                LinkLabel.Link Link = Ui(() => Links.Links[Links.Links.Count - 1]);
                string Adresse = (string)Link.LinkData;
                Assert.StartsWith("https://www.spielwerkstatt.example/", Adresse);
                // The script path is the folder plus the whole address, so the slashes in the
                // address become subdirectories, which CreateDirectory builds.
                string Oeffner = Ordner + "/" + Adresse;
                Directory.CreateDirectory(Path.GetDirectoryName(Oeffner));
                // The script appends its own invocation path $0 to the log, so the log records
                // under which name it was started.
                File.WriteAllText(Oeffner, "#!/bin/sh\necho \"$0\" >> " + Protokoll + "\n");
                // Makes the script executable; UseShellExecute false starts chmod directly, and
                // WaitForExit ensures the mode is set before the link is clicked.
                Process.Start(new ProcessStartInfo("chmod", "+x \"" + Oeffner + "\"") { UseShellExecute = false }).WaitForExit();
                // The folder is put in front of PATH with ':' as separator, so it is searched
                // before every other entry.
                Environment.SetEnvironmentVariable("PATH", Ordner + ":" + Pfad);

                // Calls the label's OnLinkClicked with this link on the UI thread, as a real click
                // would.
                Ui(() => Rufe(Links, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(Link)));
                // The log must contain "/" followed by the address, proving the program started
                // the script for exactly this address.
                Assert.True(Warten(() => File.Exists(Protokoll) && File.ReadAllText(Protokoll).Contains("/" + Adresse), 5000, false));
            }
            finally
            {
                // PATH is restored before the window is closed and the folder is deleted
                // recursively, including the script and its log.
                Environment.SetEnvironmentVariable("PATH", Pfad);
                Ui(() => Info.Close());
                Directory.Delete(Ordner, true);
            }
        }

        [Fact]
        public void Sound_Play_nimmt_nur_freie_Stimmen_und_startet_Klang_9_nicht_neu()
        {
            Mit_Dialog(d =>
            {
                DIRECTSOUND ds = G.DSound;
                // Klang 8 hat 3 Stimmen, Klang 9 eine; die Animation spielt beide im Test nicht
                for (int Versuch = 0; ; Versuch++)
                {
                    // Each attempt starts with a short pause and fresh marks. The loop keeps an
                    // attempt only if all six play calls finished in under 20 ms, so no voice
                    // could end and become free in between; after the fourth attempt the last
                    // result is used anyway.
                    Thread.Sleep(50);
                    Markieren(8);
                    Markieren(9);
                    Stopwatch Zeit = Stopwatch.StartNew();
                    for (int i = 1; i <= 4; i++)
                        ds.Sound_Play(8, false, false, false, Punkt(i), Punkt(0));
                    // Two quick requests for sound 9, whose single voice must not be restarted by
                    // the second one.
                    ds.Sound_Play(9, false, false, true, Punkt(1), Punkt(0));
                    ds.Sound_Play(9, false, false, true, Punkt(2), Punkt(0));
                    if (Zeit.ElapsedMilliseconds < 20 || Versuch == 3)
                        break;
                }
                // Only positions 1, 2 and 3 may have played; the order of voices in the array is
                // not fixed, so the values are sorted.
                Assert.Equal(new float[] { 1, 2, 3 }, Gespielt(8).Select(b => b.Position.X).OrderBy(x => x));
                // Sound 9 keeps the position of its first request (X 1); the second request left
                // it alone.
                Assert.Equal(new float[] { 1 }, Gespielt(9).Select(b => b.Position.X));
                // nach seinem Ende spielt Klang 9 wieder
                Thread.Sleep(50);
                // After the pause sound 9 has ended, so this request plays again.
                ds.Sound_Play(9, false, false, true, Punkt(3), Punkt(0));
                // The single voice of sound 9 now sits at X 3.
                Assert.Equal(3, Gespielt(9).Single().Position.X);
            }, true);
        }

        [Fact]
        public void Fehlende_Klangdatei_bleibt_stumm()
        {
            // One sound file of theme 3 is moved away, and later back, so that loading meets a
            // missing file.
            string Datei = Path.Combine(BGlobals.BPrj.DirectoryPath, "Klaenge", "3_Urwald", "6_Decke.wav");
            DIRECTSOUND ds = G.DSound;
            File.Move(Datei, Datei + ".weg");
            try
            {
                // Reloads theme 3 directly while the file is missing.
                ds.PPMKlangthema(G.KugelRect, G.Raumtiefe, 3, G.Klang3D);
                Assert.True(ds.DS_Ausg);
                // Index 5 is sound 6 (1-based), the slot of the missing file; all other slots must
                // still load.
                Assert.Null(ds.Klaenge[5]);
                Assert.Null(ds.Backbuffer_Datei[5]);
                Assert.All(new[] { 0, 1, 2, 3, 4, 6, 7, 8 }, k => Assert.NotNull(ds.Backbuffer_Datei[k]));
                // auch Deckenklänge der laufenden Animation werfen nicht
                ds.Sound_Play(6, false, false, false, Punkt(1), Punkt(0));
                Thread.Sleep(1000);
                // After a second the ball manager's error flag must still be false.
                Assert.False(PM.PPMobile.PPMKgVw.Fehler);
            }
            finally
            {
                // The file is moved back first, then the current theme is reloaded so later tests
                // have all sounds again.
                File.Move(Datei + ".weg", Datei);
                ds.PPMKlangthema(G.KugelRect, G.Raumtiefe, G.Klangthema, G.Klang3D);
            }
        }

        [Fact]
        public void Sensorwerte_erreichen_die_Ballbewegung_nach_der_Displaylage()
        {
            // Anzeige 90° gedreht: x <- -y, y <- -x
            string Datei = Sensordatei("o 1\na 0.5 0.25 -1\n");
            PERPETUUM_MOBILE pm = PM;
            BASIS_GLOBALS.PointF3D Ballbewegung = G.Ballbewegung;
            Environment.SetEnvironmentVariable("PPM_SENSORDATEI", Datei);
            try
            {
                // Starts the sensor directly on the UI thread, without the dialog; a true result
                // means the start succeeded.
                Assert.True(Ui(() => pm.BSSensor_Init()));
                System.Drawing.Rectangle r = G.KugelRect;
                float Tiefe = G.SrD.Raumtiefe_dynamisch.Y;
                // Worked example: with x 0.5 and y 0.25 rotated, X becomes -0.25 * width / 4 and Y
                // becomes -0.5 * height / 4, and z -1 is expected to give +Tiefe / 4.
                Assert.True(Warten(() => G.Ballbewegung.X == -0.25f * r.Width / 4 && G.Ballbewegung.Y == -0.5f * r.Height / 4
                    && G.Ballbewegung.Z == Tiefe / 4));
            }
            finally
            {
                // Stops the sensor before clearing the variable and deleting the file, then
                // restores the saved ball motion on the UI thread.
                Ui(() => pm.BSSensor_Exit());
                Environment.SetEnvironmentVariable("PPM_SENSORDATEI", null);
                File.Delete(Datei);
                Ui(() => G.Ballbewegung = Ballbewegung);
            }
        }
    }
}
