/*
 * Drives the program's settings dialog and its menus the way a user would, and checks that each
 * action reaches the shared settings objects. Text boxes are filled and then sent a lost-focus
 * call, scroll bars get a new Value, and buttons are clicked. Protected handlers such as
 * OnMouseHover, OnHelpRequested and ProcessCmdKey are invoked by reflection through Rufe. Each
 * fact opens the dialog with Dialog_oeffnen, optionally on a given tab index. It then changes
 * values and asserts the matching fields of PPMOBILE_GLOBALS or BASIS_GLOBALS. A finally block
 * calls Dialog_abbrechen. The main window, the globals and the open dialog come from the
 * statically imported Programmlauf members, so all facts act on one running program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using zenraTra;
using Xunit;
using static PPM.Tests.Programmlauf;

namespace PPM.Tests
{
    // Menütexte und Einstellungsdialog (PPMOBILE_DIALOG), bedient wie vom Benutzer
    public class DialogTests
    {
        // Eingabe in ein Textfeld, dann den Fokus verlassen (LostFocus ist im Designer verdrahtet)
        static void Eingeben(PPMOBILE_DIALOG d, string Name, string Text)
        {
            // Setting Text alone does not commit anything: the dialog takes a typed value only
            // when the box loses focus.
            Ui(() =>
            {
                TextBox t = Feld<TextBox>(d, Name);
                t.Text = Text;
                // Raising OnLostFocus by reflection runs the commit without moving real keyboard
                // focus. Every assert after Eingeben relies on the value being taken at this
                // point.
                Rufe(t, "OnLostFocus", EventArgs.Empty);
            });
        }

        /// <summary>
        /// Reads the Text of any control by its field name, so it serves text boxes and labels
        /// alike. The tests use it to check that a value pushed from a scroll bar shows up in the
        /// paired text box.
        /// </summary>
        static string Text(PPMOBILE_DIALOG d, string Name)
        {
            return Ui(() => Feld<Control>(d, Name).Text);
        }

        /// <summary>
        /// Assigns Value directly instead of simulating mouse drags. The callers assert the changed
        /// global right afterwards, so the dialog must react to the value change itself.
        /// </summary>
        static void Schieben(PPMOBILE_DIALOG d, string Name, int Wert)
        {
            Ui(() => Feld<ScrollBar>(d, Name).Value = Wert);
        }

        // Kontrollen ohne Tooltip, Kontrollen mit F1-Hilfe (nach den Init-Methoden des Dialogs)
        static readonly string[] OhneTooltip = { "Fussball_CheckBox", "Kugel_CheckBox", "Handball_CheckBox",
            "Ballbewegung_TextBox", "Raumgroesse_X_TextBox", "Raumgroesse_Y_TextBox", "Raumgroesse_Z_TextBox",
            "AufrufeGroupBox", "Schwerkraftfaktor_GroupBox", "Bewegungsrichtung_GroupBox", "Umgebungslicht_GroupBox",
            "Ballanzahl_GroupBox", "Ballgroesse_GroupBox", "Umdrehungen_GroupBox" };
        /// <summary>
        /// Names whose HelpProvider string must not be empty in any language. These are the
        /// controls that answer F1. Together with OhneTooltip, it is read only by the control loop
        /// of the language fact.
        /// </summary>
        static readonly string[] MitHilfe = { "AufrufeLabel", "AM_DruckerBM_RadioButton", "Ballbewegung_TextBox",
            "impulsiv_CheckBox", "Schwerkraft_CheckBox", "linear_RadioButton", "tanzend_RadioButton",
            "exponentiell_RadioButton", "sinus_RadioButton", "Fahrstuhl_RadioButton", "Schwerkraft_TextBox",
            "BWR_X_TextBox", "BWR_Y_TextBox", "BWR_Z_TextBox" };

        /// <summary>
        /// Walks the control tree depth-first and yields a parent before its children. Controls
        /// nested in tab pages and group boxes are therefore reached as well.
        /// </summary>
        static IEnumerable<Control> Kontrollen(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control u in Kontrollen(k))
                    yield return u;
            }
        }

        /// <summary>
        /// Same depth-first walk for menus. Only ToolStripMenuItem entries have DropDownItems to
        /// descend into; separators and other items are yielded but not expanded.
        /// </summary>
        static IEnumerable<ToolStripItem> Menuepunkte(ToolStripItemCollection Punkte)
        {
            foreach (ToolStripItem p in Punkte)
            {
                yield return p;
                if (p is ToolStripMenuItem m)
                    foreach (ToolStripItem u in Menuepunkte(m.DropDownItems))
                        yield return u;
            }
        }

        /// <summary>
        /// Clears the Form's private main_menu_strip field by reflection, bypassing the
        /// MainMenuStrip setter. The menus can then be rebuilt as on a fresh start.
        /// </summary>
        static void Hauptmenue_loesen(Form f)
        {
            typeof(Form).GetField("main_menu_strip", Alle).SetValue(f, null);
        }

        // Issue 5: Menüs und Dialog in jeder Sprache ohne fehlenden Text
        [Fact]
        public void Menues_und_Dialog_zeigen_in_allen_Sprachen_ihre_Texte()
        {
            // The language settings are read before anything changes, so the finally block can put
            // the program back in its starting language.
            PERPETUUM_MOBILE pm = PM;
            BASIS_GLOBALS bg = BGlobals;
            int Sprache = bg.User_Language, Hilfesprache = bg.Help_Language;
            // Opened without a tab index; the fact only needs a live dialog whose texts are
            // refreshed on each menu rebuild.
            PPMOBILE_DIALOG d = Dialog_oeffnen();
            try
            {
                // Languages are numbered 1 to 6. Every text table is indexed with l - 1 in its
                // first dimension, so language 3 reads row 2.
                for (int L = 1; L <= 6; L++)
                {
                    // Gives the lambda its own copy of the language number instead of the shared
                    // for-loop variable.
                    int l = L;
                    // All gaps for one language are collected into a list. A single assert then
                    // reports them together instead of stopping at the first one.
                    List<string> Fehlend = Ui(() =>
                    {
                        List<string> f = new List<string>();
                        // User and help language are set together, because the tooltips and F1
                        // texts follow the help language.
                        bg.User_Language = bg.Help_Language = l;
                        // Hauptmenü wie beim Start noch ohne MainMenuStrip: Monos Setter wirft bei
                        // "MainMenuStrip = null" über einem vorhandenen Menü (PERPETUUM_MOBILE.cs:350)
                        Hauptmenue_loesen(pm);
                        // baut Menüs und Kontextmenü neu und zieht den offenen Dialog nach (LoadHandler)
                        pm.ErzeugeFormMenues(ref bg.BasisHauptMenue, ref bg.BasisKontextMenue, l);
                        // Fetched after the rebuild, because ErzeugeFormMenues replaces the menu
                        // item arrays that the next loop reads.
                        PPMOBILE_GLOBALS g = pm.PPMGlobals;
                        // Only real menu items need text, so separators are skipped. ImageIndex
                        // names a failing item in the report, since its Text is the very thing
                        // that is empty.
                        foreach (ToolStripItem p in Menuepunkte(bg.BasisHauptMenue.Items).Concat(Menuepunkte(bg.BasisKontextMenue.Items)))
                            if (p is ToolStripMenuItem && string.IsNullOrEmpty(p.Text))
                                f.Add("Menüpunkt " + p.ImageIndex);
                        // Statuszeile beim Verweilen der Maus: der Hilfetext des Menüpunkts; Menü zu: Bereit-Text
                        foreach (var (Punkte, Texte) in new[] { (bg.ProgrammMenueItems, BASIS_TEXTE.ProgrammMenueTexte),
                            (bg.KontextMenueItems, BASIS_TEXTE.KontextMenueTexte), (g.ProgrammMenueItems, PPM_MENUE_TEXTE.PPMMenueTexte),
                            (g.KontextMenueItems, PPM_MENUE_TEXTE.KontextMenueTexte), (g.RaumgrafikMenueItems, PPM_MENUE_TEXTE.RaumgrafikMenueTexte),
                            (g.RaumgrafikKontextMenueItems, PPM_MENUE_TEXTE.RaumgrafikMenueTexte),
                            (g.ZuschauerpositionMenueItems, PPM_MENUE_TEXTE.RaumpositionMenueTexte),
                            (g.ZuschauerpositionKontextMenueItems, PPM_MENUE_TEXTE.RaumpositionMenueTexte) })
                            for (int i = 0; i < Punkte.Length; i++)
                            {
                                // Hovering must put the item's help text into the first status bar
                                // item. For item i that text is column 1 of row i, so in language
                                // 2 item 0 expects Texte[1, 0, 1].
                                Rufe(Punkte[i], "OnMouseHover", EventArgs.Empty);
                                if (bg.StBar.Items[0].Text != Texte[l - 1, i, 1])
                                    f.Add("Statuszeile " + Punkte[i].Text);
                            }
                        // Closing the menu must restore the ready text, which is column 2 of the
                        // project texts for the language.
                        Rufe(bg.BasisHauptMenue, "OnMenuDeactivate", EventArgs.Empty);
                        if (bg.StBar.Items[0].Text != PPM_TEXTE.ProjektTexte[l - 1, 2])
                            f.Add("Statuszeile nach dem Menü");
                        // Dialog: Seiten, Gruppen, Schaltflächen mit Text, Tooltip und F1-Hilfe
                        if (!d.Text.StartsWith(new PPM_DIALOG_TEXTE().Dialogtexte[l - 1, 0] + ": "))
                            f.Add("Titel " + d.Text);
                        // The tooltip and help provider are dialog fields, so they are fetched by
                        // name instead of through the control tree.
                        ToolTip Tipp = Feld<ToolTip>(d, "DialogToolTip");
                        HelpProvider Hilfe = Feld<HelpProvider>(d, "DialogHilfe");
                        // Every control of the dialog is checked, including those on tab pages
                        // that are not selected.
                        foreach (Control c in Kontrollen(d))
                        {
                            // ButtonBase covers buttons, check boxes and radio buttons. These,
                            // group boxes and tab pages must show a caption.
                            if ((c is ButtonBase || c is GroupBox || c is TabPage) && string.IsNullOrEmpty(c.Text))
                                f.Add("Text " + c.Name);
                            // Text boxes need a tooltip but no caption. Tab pages need a caption
                            // but no tooltip. Names in OhneTooltip are exempt from the tooltip
                            // check.
                            if ((c is ButtonBase || c is GroupBox || c is TextBox) && !OhneTooltip.Contains(c.Name)
                                && string.IsNullOrEmpty(Tipp.GetToolTip(c)))
                                f.Add("Tooltip " + c.Name);
                            // F1 help is checked only for the names listed in MitHilfe.
                            if (MitHilfe.Contains(c.Name) && string.IsNullOrEmpty(Hilfe.GetHelpString(c)))
                                f.Add("Hilfe " + c.Name);
                        }
                        // An empty list means this language passed.
                        return f;
                    });
                    // The message names the language and every missing text, so one run shows all
                    // gaps for that language.
                    Assert.True(Fehlend.Count == 0, "Sprache " + L + ": " + string.Join(", ", Fehlend));
                }
                // auch die Zellen, die nur im Raumrotations- oder Showablaufmodus gelesen werden
                PPM_DIALOG_TEXTE Texte = new PPM_DIALOG_TEXTE();
                // Covers cells the loop above never displays. It takes the public fields of a
                // PPM_DIALOG_TEXTE instance and the static fields declared on PPM_MENUE_TEXTE.
                // Each field must be a string array, or the Array cast or Cast<string> throws.
                // Cast<string> enumerates every element of a multidimensional array.
                foreach (Array Tabelle in typeof(PPM_DIALOG_TEXTE).GetFields().Select(f => f.GetValue(Texte))
                    .Concat(typeof(PPM_MENUE_TEXTE).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .Select(f => f.GetValue(null))))
                    Assert.DoesNotContain(Tabelle.Cast<string>(), z => string.IsNullOrEmpty(z));
            }
            finally
            {
                // Restores both languages and rebuilds the menus in the starting language. This
                // holds even if an assert above failed midway through the loop.
                Ui(() =>
                {
                    bg.User_Language = Sprache;
                    bg.Help_Language = Hilfesprache;
                    // The strip reference is cleared again before the rebuild, for the same reason
                    // as inside the loop.
                    Hauptmenue_loesen(pm);
                    pm.ErzeugeFormMenues(ref bg.BasisHauptMenue, ref bg.BasisKontextMenue, Sprache);
                });
                // Closes the dialog opened at the start of this fact.
                Dialog_abbrechen();
            }
        }

        // Öffnen aus dem Menü und mit Strg+D, wieder nach dem Schließen; OK behält und schließt
        [Fact]
        public void Dialog_oeffnet_aus_Menue_und_mit_StrgD_OK_behaelt_die_Werte()
        {
            // The main window and its settings are shared with the other facts, so the fact
            // restores what it changes.
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Neu is 7, or 5 when the tempo is already 7. The input therefore always differs from
            // the current value, and the later assert proves that OK kept it.
            int Seite = g.PPMDialogSeite, v = g.Kugel_v, Neu = v == 7 ? 5 : 7;
            // Opening on tab index 1 lets the fact check that OK records this tab for the next
            // opening.
            PPMOBILE_DIALOG d = Dialog_oeffnen(1);
            try
            {
                // The dialog must be owned by the main window, which keeps it above that window.
                Assert.Same(pm, Ui(() => d.Owner));
                Eingeben(d, "Ballbewegung_TextBox", Neu.ToString());
                // PerformClick goes through the button's normal click path, just like a mouse
                // click.
                Ui(() => Feld<Button>(d, "OK").PerformClick());
                // Closing is awaited until the shared Dialog reference is cleared and the form is
                // disposed. A second Ctrl+D must then create a new dialog rather than reuse this
                // one.
                Assert.True(Warten(() => Dialog == null && d.IsDisposed));
                // OK keeps the typed tempo, remembers the tab and clears the init flag, which is
                // set only while a dialog is being shown.
                Assert.Equal(Neu, g.Kugel_v);
                Assert.Equal(1, g.PPMDialogSeite);
                Assert.False(g.PPMDialog_Init);

                // Strg+D über die Tastenverarbeitung des Programmfensters (Kürzel des Menüpunkts)
                Func<bool> StrgD = () => Ui(() => (bool)Rufe(pm, "ProcessCmdKey",
                    Message.Create(pm.Handle, 0x100, (IntPtr)Keys.D, IntPtr.Zero), Keys.Control | Keys.D));
                // ProcessCmdKey returns true when the key combination was consumed as a shortcut.
                Assert.True(StrgD());
                // The dialog is created anew, so the fact waits until it is visible and
                // initialised.
                Assert.True(Warten(() => Dialog != null && Dialog.Visible && g.PPMDialog_Init));
                // Later steps must work on the new form, because the old one is disposed.
                d = Dialog;
                // öffnet auf der zuletzt mit OK verlassenen Seite, mit dem behaltenen Wert
                Assert.Equal(1, Ui(() => Feld<TabControl>(d, "tabControl1").SelectedIndex));
                // The new dialog shows the value kept by OK, not the value held before this fact
                // began.
                Assert.Equal(Neu.ToString(), Text(d, "Ballbewegung_TextBox"));
                // ein zweites Strg+D holt denselben Dialog nach vorn
                Assert.True(StrgD());
                // A second Ctrl+D while the dialog is open must not create a second instance.
                Assert.Same(d, Dialog);
                // Typing the original tempo back undoes the change made by this fact.
                Eingeben(d, "Ballbewegung_TextBox", v.ToString());
                Assert.Equal(v, g.Kugel_v);
            }
            finally
            {
                // Closes any dialog still open. The saved tab index is then written back so later
                // facts open where they expect.
                Dialog_abbrechen();
                g.PPMDialogSeite = Seite;
            }
        }

        [Fact]
        public void Seite_Programm_Aufrufrate_Ausgabemodus_Arithmetik_synchron_Pause()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            BASIS_GLOBALS bg = BGlobals;
            // Opened on tab index 0, the page with call rate, output mode, arithmetic, synchronous
            // mode and pause.
            PPMOBILE_DIALOG d = Dialog_oeffnen(0);
            try
            {
                // Picks 5, or 6 when the wait time is already 5, so the assert proves the scroll
                // bar moved the setting.
                int w = g.Soll_Wartezeit == 5 ? 6 : 5;
                Schieben(d, "Aufrufe_ScrollBar", w);
                Assert.Equal(w, g.Soll_Wartezeit);
                // Ausgabemodus: die laufende Animation beginnt ihre Aufrufmessung neu
                foreach (var (Knopf, Modus) in new[] { ("AM_Bildschirm_RadioButton", 1), ("AM_DruckerBM_RadioButton", 2), ("AM_Bitmap_RadioButton", 0) })
                {
                    // Each radio button maps to one output mode number: screen 1, printer bitmap
                    // 2, bitmap 0.
                    Klicken(d, Knopf);
                    Assert.Equal(Modus, g.Grafikausgabemodus);
                    // The restart of the call measurement runs in the animation after the click,
                    // so the flag is awaited rather than read once.
                    Assert.True(Warten(() => !g.PPM_AKNeu));
                }
                // The check box toggles the setting, so after one click the value is the negation
                // of the saved one.
                bool i = g.int_Arithmetik;
                Klicken(d, "int_Arithmetik_CheckBox");
                Assert.Equal(!i, g.int_Arithmetik);
                // synchron: Bildrücklauf-Test an, sein Ergebnis (etwa 60 Aufrufe) in der Animation,
                // Aufrufregler gesperrt; aus: wieder frei
                Klicken(d, "synchron_CheckBox");
                // Turning synchronous mode on runs the vertical retrace test right away.
                Assert.True(g.SynchronSignal);
                // 54 to 66 allows 10 percent either side of the expected result of about 60 calls.
                Assert.InRange(pm.PPMobile.PPM_Aufruf_Anz, 54, 66);
                // While synchronous mode is on, the call rate scroll bar must be disabled and the
                // check box must stay checked.
                Assert.False(Ui(() => Feld<ScrollBar>(d, "Aufrufe_ScrollBar").Enabled || !Feld<CheckBox>(d, "synchron_CheckBox").Checked));
                // Switching synchronous mode off again must re-enable the call rate scroll bar.
                Klicken(d, "synchron_CheckBox");
                Assert.False(g.SynchronSignal);
                Assert.True(Ui(() => Feld<ScrollBar>(d, "Aufrufe_ScrollBar").Enabled));
                // The pause button toggles, so two clicks leave the pause state as it was found.
                bool p = bg.Pause;
                Ui(() => Feld<Button>(d, "PauseButton").PerformClick());
                Assert.Equal(!p, bg.Pause);
                Ui(() => Feld<Button>(d, "PauseButton").PerformClick());
                Assert.Equal(p, bg.Pause);
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        [Fact]
        public void Seite_Basis_Tempo_impulsiv_Schwerkraft_Kennlinie_Zuschauerposition()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Opened on tab index 1, the page with tempo, impulse, gravity, speed curve and viewer
            // position.
            PPMOBILE_DIALOG d = Dialog_oeffnen(1);
            try
            {
                // A typed tempo must reach both the global and the scroll bar, which shows that
                // box and bar are kept in step.
                Eingeben(d, "Ballbewegung_TextBox", "9");
                Assert.Equal(9, g.Kugel_v);
                Assert.Equal(9, Ui(() => Feld<ScrollBar>(d, "Ballbewegung_ScrollBar").Value));
                // der Regler läuft über die Enden um: 13 -> 0, -1 -> 12
                Schieben(d, "Ballbewegung_ScrollBar", 13);
                Assert.Equal(0, g.Kugel_v);
                Assert.Equal("0", Text(d, "Ballbewegung_TextBox"));
                Schieben(d, "Ballbewegung_ScrollBar", -1);
                Assert.Equal(12, g.Kugel_v);
                // Both check boxes toggle, so each setting must end up as the negation of its
                // saved value.
                bool imp = g.Kv_impulsiv, sk = g.Mit_Schwerkraft;
                Klicken(d, "impulsiv_CheckBox");
                Klicken(d, "Schwerkraft_CheckBox");
                Assert.Equal(!imp, g.Kv_impulsiv);
                Assert.Equal(!sk, g.Mit_Schwerkraft);
                // Kennlinie: Bit 256 dynamisch, Low-Byte 1 linear, 2 exponentiell, 3 tanzend, 4 sinus
                int dyn = g.Kv_dynamisch & 256;
                // Clicking flips only the dynamic bit. 256 - dyn turns 0 into 256 and 256 into 0.
                Klicken(d, "dynamisch_CheckBox");
                Assert.Equal(256 - dyn, g.Kv_dynamisch & 256);
                foreach (var (Knopf, Art) in new[] { ("exponentiell_RadioButton", 2), ("tanzend_RadioButton", 3),
                    ("sinus_RadioButton", 4), ("linear_RadioButton", 1) })
                {
                    // The whole value must equal the flipped bit plus the curve kind, so the low
                    // byte holds only the chosen kind. With the bit off before, exponential gives
                    // 256 + 2 = 258.
                    Klicken(d, Knopf);
                    Assert.Equal(256 - dyn + Art, g.Kv_dynamisch);
                }
                // Zuschauerposition über die Menüpunkte: Positionsmodus 1..5
                foreach (var (Knopf, Modus) in new[] { ("Raumecke_RadioButton", 5), ("Erster_Ball_RadioButton", 4),
                    ("Fahrstuhl_RadioButton", 3), ("Raummitte_RadioButton", 2), ("Bildschirm_RadioButton", 1) })
                {
                    // Each radio button must set its own position mode, from corner 5 down to
                    // screen 1.
                    Klicken(d, Knopf);
                    Assert.Equal(Modus, g.Positionsmodus);
                }
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        [Fact]
        public void Seite_Basis2_Schwerkraftfaktor_Anordnung_Richtung_Zufall_Neigungssensor()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Opened on tab index 2, the page with gravity factor, ball arrangement, movement
            // direction, random movement and tilt sensor.
            PPMOBILE_DIALOG d = Dialog_oeffnen(2);
            try
            {
                Eingeben(d, "Schwerkraft_TextBox", "40");
                Assert.Equal(40, g.PPMSchwerkraftfaktor);
                // A scroll bar value of 0 must give the gravity factor 99.
                Schieben(d, "Schwerkraft_ScrollBar", 0);
                Assert.Equal(99, g.PPMSchwerkraftfaktor);
                foreach (var (Knopf, Art) in new[] { ("BA_diagonal_RadioButton", 4), ("BA_senkrecht_RadioButton", 3),
                    ("BA_waagerecht_RadioButton", 2), ("BA_zufaellig_RadioButton", 1) })
                {
                    // Each arrangement radio button sets its number, from diagonal 4 down to
                    // random 1.
                    Klicken(d, Knopf);
                    Assert.Equal(Art, g.Ballanordnung);
                }
                // Direction components are taken per text box. Entering X and Z must leave Y
                // untouched until the scroll bar sets it below.
                Eingeben(d, "BWR_X_TextBox", "5");
                Eingeben(d, "BWR_Z_TextBox", "-3");
                Assert.Equal(5f, g.Ballbewegung.X);
                Assert.Equal(-3f, g.Ballbewegung.Z);
                // -17 lies past the lower end, so the Y component wraps round to 16, like the
                // tempo bar.
                Schieben(d, "BWR_Y_ScrollBar", -17);
                Assert.Equal(16f, g.Ballbewegung.Y);
                Assert.Equal("16", Text(d, "BWR_Y_TextBox"));
                // Neigungssensor ohne Sensor: Hinweis, der Simulator übernimmt; aus: Simulator aus
                d.BeginInvoke(new Action(() => Rufe(Feld<Control>(d, "BWR_BSSensor_CheckBox"), "OnClick", EventArgs.Empty)));
                // Without a sensor, ticking the check box must show the message box at index 4 of
                // the message texts for the user language. Meldung_schliessen returns that text.
                Assert.Equal(PPM_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 4], Meldung_schliessen());
                // After the message the simulator takes over. The sensor flag stays set and random
                // movement is turned off.
                Assert.True(Warten(() => g.Bbw_BSSimulator && g.Bbw_BSSensor && !g.Bbw_zufaellig));
                // Unticking switches the sensor and its simulator off together.
                Klicken(d, "BWR_BSSensor_CheckBox");
                Assert.False(g.Bbw_BSSimulator || g.Bbw_BSSensor);
                // With the sensor off, random movement can be switched on again.
                Klicken(d, "BWR_zufaellig_CheckBox");
                Assert.True(g.Bbw_zufaellig);
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        [Fact]
        public void Seite_Grafik_Raumgrafik_und_Objektarten()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Opened on tab index 3, the page with room graphics and object kinds.
            PPMOBILE_DIALOG d = Dialog_oeffnen(3);
            try
            {
                foreach (var (Knopf, Grafik) in new[] { ("RGMuster2RadioButton", 1), ("RGdurchsichtigRadioButton", 3),
                    ("RGkeineRadioButton", 4), ("RGFarbenRadioButton", 2) })
                {
                    // Here the click is wrapped in Ui and the new graphics mode is awaited,
                    // because the setting is not read right after the click.
                    Ui(() => Klicken(d, Knopf));
                    Assert.True(Warten(() => g.Raumgrafik == Grafik));
                }
                // Objektarten als Bits: Kugel 1, Fußball 2, Handball 4
                int Art = g.Objekt_Art;
                // Kinds are bit flags, so each click must XOR exactly its own bit. With Art 3 a
                // Fußball click gives 1 and a second click gives 3 again.
                foreach (var (Knopf, Bit) in new[] { ("Kugel_CheckBox", 1), ("Fussball_CheckBox", 2), ("Handball_CheckBox", 4) })
                {
                    Klicken(d, Knopf);
                    Assert.Equal(Art ^ Bit, g.Objekt_Art);
                    Klicken(d, Knopf);
                    Assert.Equal(Art, g.Objekt_Art);
                }
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        [Fact]
        public void Seite_Grafik2_Ballzahl_Groessen_Raum_Rotation_Achsen()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Opened on tab index 4, the page with ball count, ball size, room size, rotation and
            // axes.
            PPMOBILE_DIALOG d = Dialog_oeffnen(4);
            try
            {
                // die laufende Animation bekommt die neue Ballzahl (weniger, mehr, weniger)
                foreach (int n in new[] { 1, 3, 2 })
                {
                    // The count goes down, up and down again. The animation's ball count and the
                    // ball list of the window must both reach n, which is awaited because the
                    // animation takes the change over later.
                    Eingeben(d, "Ballanzahl_TextBox", n.ToString());
                    Assert.Equal(n, g.Kugelmax);
                    Assert.True(Warten(() => pm.PPMobile.PPMKgVw.Kugel_Anz == n && Kugeln(pm).Count == n));
                }
                // Picks 2 when the size factor is 1 and 1 otherwise, so the assert proves the new
                // value was taken.
                int gr = g.KgGrFaktor == 1 ? 2 : 1;
                Eingeben(d, "Ballgroesse_TextBox", gr.ToString());
                Assert.Equal(gr, g.KgGrFaktor);
                // Only zero versus non-zero is compared, because a restart of the animation
                // advances a variable size between 1 and 4.
                int v = g.KgGrvariabel;
                Klicken(d, "BG_variabel_CheckBox");
                // variabel: 1..4 (der Neustart der Animation zählt weiter), aus: 0
                Assert.Equal(v == 0, g.KgGrvariabel != 0);
                // Form size must be off for the room width and height boxes to accept input.
                if (g.Formgroesse_aktiv)
                    Klicken(d, "Formgroesse_checkBox");
                Assert.True(Ui(() => Feld<TextBox>(d, "Raumgroesse_X_TextBox").Enabled));
                Eingeben(d, "Raumgroesse_X_TextBox", "3");
                Eingeben(d, "Raumgroesse_Y_TextBox", "4");
                Eingeben(d, "Raumgroesse_Z_TextBox", "5");
                // Each of the three room boxes sets its own component of Raumfaktor.
                Assert.Equal(new BASIS_GLOBALS.Point3D(3, 4, 5), g.Raumfaktor);
                // Formgröße: Breite und Höhe folgen dem Fenster, X und Y gesperrt
                Klicken(d, "Formgroesse_checkBox");
                // With form size on, the X box and the Y scroll bar must be disabled.
                Assert.True(g.Formgroesse_aktiv);
                Assert.False(Ui(() => Feld<TextBox>(d, "Raumgroesse_X_TextBox").Enabled || Feld<ScrollBar>(d, "Raumgroesse_Y_ScrollBar").Enabled));
                // Form size is switched off again so later facts find the room size editable.
                Klicken(d, "Formgroesse_checkBox");
                Assert.False(g.Formgroesse_aktiv);
                // Rotation can be set from the text box or the scroll bar. The scroll bar value
                // must also appear in the text box.
                Eingeben(d, "Rotation_TextBox", "10");
                Assert.Equal(10, g.Rotation);
                Schieben(d, "Rotation_ScrollBar", 20);
                Assert.Equal(20, g.Rotation);
                Assert.Equal("20", Text(d, "Rotation_TextBox"));
                // The X and Z check boxes each flip their component between 0 and 1, while Y must
                // stay as it was.
                BASIS_GLOBALS.Point3D Achse = g.Drehachse;
                Klicken(d, "X_Achse_CheckBox");
                Klicken(d, "Z_Achse_CheckBox");
                Assert.Equal(new BASIS_GLOBALS.Point3D(Achse.X == 0 ? 1 : 0, Achse.Y, Achse.Z == 0 ? 1 : 0), g.Drehachse);
                // The random rotation check box toggles, so one click negates the saved value.
                bool z = g.Rotat_Zufall;
                Klicken(d, "Rotat_Zufall_CheckBox");
                Assert.Equal(!z, g.Rotat_Zufall);
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        // leere, nicht numerische und zu große/kleine Eingaben: Piepton, der alte Wert kommt zurück
        [Fact]
        public void Falsche_Eingaben_stellen_den_alten_Wert_wieder_her()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            PPMOBILE_DIALOG d = Dialog_oeffnen();
            try
            {
                // Each case names a text box, a getter for the setting it edits, and inputs the
                // dialog must reject. The cases include empty input, text and values beyond a
                // limit, such as 4 balls or a room depth of 26. Getters return float so one table
                // can hold int and float settings.
                var Faelle = new (string Feld, Func<float> Wert, string[] Falsch)[]
                {
                    ("Ballbewegung_TextBox", () => g.Kugel_v, new[] { "", "schnell", "-1" }),
                    ("Schwerkraft_TextBox", () => g.PPMSchwerkraftfaktor, new[] { "", "x", "0" }),
                    ("BWR_X_TextBox", () => g.Ballbewegung.X, new[] { "", "x", "17", "-17" }),
                    ("Ballanzahl_TextBox", () => g.Kugelmax, new[] { "", "drei", "0", "4" }),
                    ("Ballgroesse_TextBox", () => g.KgGrFaktor, new[] { "", "x", "0" }),
                    ("Raumgroesse_Z_TextBox", () => g.Raumfaktor.Z, new[] { "", "x", "0", "26" }),
                    ("Rotation_TextBox", () => g.Rotation, new[] { "", "x", "-1" }),
                };
                // The old value is read once per field. None of the wrong inputs may change it in
                // between.
                foreach (var (Feld, Wert, Falsch) in Faelle)
                {
                    float Alt = Wert();
                    foreach (string f in Falsch)
                    {
                        // The old value must come back both in the setting and in the text box.
                        // The box must show the float formatted by ToString, so a tempo of 9 reads
                        // "9".
                        Eingeben(d, Feld, f);
                        Assert.True(Alt == Wert(), Feld + " '" + f + "'");
                        Assert.Equal(Alt.ToString(), Text(d, Feld));
                    }
                }
                // A wrong input must not raise any message box; Meldung_schliessen must find none
                // to close.
                Assert.Null(Meldung_schliessen(300));
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        // Abbrechen stellt die Werte vom Öffnen des Dialogs wieder her und schließt ihn
        [Fact]
        public void Abbrechen_stellt_die_Werte_vom_Oeffnen_wieder_her()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            // Opened without a tab index; the fact changes settings on all pages before
            // cancelling.
            PPMOBILE_DIALOG d = Dialog_oeffnen();
            // Joins thirteen settings from all pages into one string. Any change to any of them
            // makes two snapshots differ.
            Func<string> Stand = () => Ui(() => string.Join(" ", g.Soll_Wartezeit, g.Grafikausgabemodus, g.Kugel_v,
                g.Kv_impulsiv, g.Positionsmodus, g.PPMSchwerkraftfaktor, g.Ballanordnung, g.Raumgrafik, g.Objekt_Art,
                g.Kugelmax, g.Raumfaktor.Z, g.Rotation, g.Drehachse.Y));
            // The snapshot at opening is what Cancel must bring back.
            string Vorher = Stand();
            try
            {
                // Each input picks a value different from the current one. Every change in the
                // snapshot is therefore real.
                Schieben(d, "Aufrufe_ScrollBar", g.Soll_Wartezeit == 3 ? 4 : 3);
                Klicken(d, "AM_Bildschirm_RadioButton");
                Eingeben(d, "Ballbewegung_TextBox", g.Kugel_v == 8 ? "9" : "8");
                foreach (string Knopf in new[] { "impulsiv_CheckBox", "Kugel_CheckBox", "Y_Achse_CheckBox",
                    g.Positionsmodus == 2 ? "Raumecke_RadioButton" : "Raummitte_RadioButton",
                    g.Ballanordnung == 4 ? "BA_senkrecht_RadioButton" : "BA_diagonal_RadioButton",
                    g.Raumgrafik == 4 ? "RGMuster2RadioButton" : "RGkeineRadioButton" })
                    Klicken(d, Knopf);
                Eingeben(d, "Schwerkraft_TextBox", g.PPMSchwerkraftfaktor == 50 ? "51" : "50");
                Eingeben(d, "Ballanzahl_TextBox", g.Kugelmax == 1 ? "2" : "1");
                Eingeben(d, "Raumgroesse_Z_TextBox", g.Raumfaktor.Z == 6 ? "7" : "6");
                Eingeben(d, "Rotation_TextBox", g.Rotation == 30 ? "31" : "30");
                // Guards the fact: if nothing had changed, the restore check below would prove
                // nothing.
                Assert.NotEqual(Vorher, Stand());
                Ui(() => Feld<Button>(d, "Abbrechen").PerformClick());
                // Closing is awaited as for OK. Only then is the state compared with the snapshot.
                Assert.True(Warten(() => Dialog == null && d.IsDisposed));
                Assert.Equal(Vorher, Stand());
                // Cancel clears the init flag, just as OK does.
                Assert.False(g.PPMDialog_Init);
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        // Testversion: Laden, Speichern, Reaktionsspiel, Kanonischer Ablauf, Raumrotation, mehr als
        // 3 Bälle, Klangthemen über 3, das erste Raummuster und das Umgebungslicht sind gesperrt
        [Fact]
        public void Testversion_zeigt_die_gesperrten_Einstellungen_gesperrt()
        {
            PERPETUUM_MOBILE pm = PM;
            PPMOBILE_GLOBALS g = pm.PPMGlobals;
            BASIS_GLOBALS bg = BGlobals;
            // These expectations hold only in the test version, so the fact fails at once if that
            // flag is off.
            Assert.True(bg.TESTVERSION);
            PPMOBILE_DIALOG d = Dialog_oeffnen();
            try
            {
                // Enumerable.Range(4, 11) yields 4 to 14, so sound themes Klang4 to Klang14 must
                // be disabled.
                string[] Gesperrt = new[] { "PPM_Laden_Button", "PPM_Speichern_Button", "Reaktionsspiel_CheckBox",
                    "Showablauf_CheckBox", "Raumrotation_checkBox", "RGMuster1RadioButton", "Umgebungslicht_GroupBox" }
                    .Concat(Enumerable.Range(4, 11).Select(i => "Klang" + i + "_RadioButton")).ToArray();
                // Each name in the list must belong to a disabled control.
                Assert.DoesNotContain(Gesperrt, n => Ui(() => Feld<Control>(d, n).Enabled));
                // Theme 3 and the off button stay enabled, which marks where the limit lies.
                Assert.True(Ui(() => Feld<Control>(d, "Klang3_RadioButton").Enabled && Feld<Control>(d, "Klang_aus_RadioButton").Enabled));
                // The ball count scroll bar and the global limit must both stop at 3.
                Assert.Equal(3, Ui(() => Feld<ScrollBar>(d, "Ballanzahl_ScrollBar").Maximum));
                Assert.Equal(3, g.PPMKUGELMAX_ANZ);
                // Settings locked in the test version must also be off, not just greyed out.
                Assert.False(g.Showablauf || g.Raumrotation || g.Mit_Blocker);
                // die Menüs sperren beim Aufklappen Kanonischer Ablauf, Rotation und das erste Muster
                Ui(() =>
                {
                    // Opening the drop-downs runs their opening handlers, which disable the locked
                    // items. Menus and submenus are closed again so no menu stays open.
                    bg.HauptMenueItems[0].ShowDropDown();
                    g.ProgrammMenueItems[2].ShowDropDown();
                    g.ProgrammMenueItems[2].HideDropDown();
                    bg.HauptMenueItems[0].HideDropDown();
                    bg.BasisKontextMenue.Show(pm, 10, 10);
                    g.KontextMenueItems[2].ShowDropDown();
                    g.KontextMenueItems[2].HideDropDown();
                    bg.BasisKontextMenue.Close();
                });
                // Both the program menu and the context menu must show the locked items as
                // disabled.
                Assert.False(Ui(() => g.ProgrammMenueItems[0].Enabled || g.ProgrammMenueItems[1].Enabled
                    || g.KontextMenueItems[0].Enabled || g.KontextMenueItems[1].Enabled
                    || g.RaumgrafikMenueItems[0].Enabled || g.RaumgrafikKontextMenueItems[0].Enabled));
                // jeder Klick ins Programmmenü klemmt die Ballzahl auf 3, auch in der laufenden Animation
                Ui_gesperrt(() => { g.Kugelmax = 5; g.ProgrammMenueItems[3].PerformClick(); });
                // Five balls are set before the click, so the clamp to 3 must come from the menu
                // click. The animation must follow with 3 balls.
                Assert.Equal(3, g.Kugelmax);
                Assert.True(Warten(() => pm.PPMobile.PPMKgVw.Kugel_Anz == 3));
            }
            finally
            {
                Dialog_abbrechen();
            }
        }

        // Hilfe öffnet die Seite der aktuellen Registerkarte, F1 zeigt die Hilfe der Kontrolle
        [Fact]
        public void Hilfe_und_F1_erreichen_die_Hilfe()
        {
            BASIS_GLOBALS bg = BGlobals;
            // The help calls are checked through the log file whose path Mit_Hilfeprotokoll passes
            // to the lambda.
            Mit_Hilfeprotokoll(Protokoll =>
            {
                PPMOBILE_DIALOG d = Dialog_oeffnen();
                try
                {
                    // One help page per tab, in tab order from index 0 to 5.
                    string[] Seiten = { "ppmprogramm", "ppmo44mu", "ppmbasis2", "ppmo7kks", "ppmo4r6z", "ppmo8ppd" };
                    for (int s = 0; s < 6; s++)
                    {
                        Ui(() => Feld<TabControl>(d, "tabControl1").SelectedIndex = s);
                        Ui(() => Feld<Button>(d, "Hilfe").PerformClick());
                        // The log line must name the help file, the html folder and the page of
                        // the selected tab.
                        string Zeile = "Hilfe: " + Hilfedatei + "::/html/" + Seiten[s] + ".htm";
                        Assert.True(Warten(() => File.ReadAllLines(Protokoll).Contains(Zeile), 5000, false), Zeile);
                    }
                    // F1 auf dem Tempofeld: der HelpProvider zeigt dessen Hilfetext
                    string Text = new PPM_DIALOG_TEXTE().Basis_Texte[bg.Help_Language - 1, 0, 2];
                    // Tab 1 is selected and the tempo box made active, so F1 targets a control
                    // listed in MitHilfe.
                    Ui(() =>
                    {
                        Feld<TabControl>(d, "tabControl1").SelectedIndex = 1;
                        d.ActiveControl = Feld<TextBox>(d, "Ballbewegung_TextBox");
                        // OnHelpRequested on the control makes the HelpProvider show the control's
                        // help string.
                        Rufe(d.ActiveControl, "OnHelpRequested", new HelpEventArgs(Control.MousePosition));
                    });
                    // The shown text is read from the HelpProvider's private tooltip field. It
                    // must be the first tempo help text for the help language.
                    Assert.Equal(Text, Ui(() => Feld<Control>(Feld<HelpProvider>(d, "DialogHilfe"), "tooltip").Text));
                    // F1 am Dialog selbst: die Meldung mit der Hilfe der aktiven Kontrolle
                    d.BeginInvoke(new Action(() => Rufe(d, "OnHelpRequested", new HelpEventArgs(Control.MousePosition))));
                    // F1 on the dialog form itself opens a message box. It must contain the help
                    // text of the active tempo box.
                    Assert.Contains(Text, Meldung_schliessen());
                    // F1 auf einer Kontrolle ohne Hilfetext: der allgemeine Hinweis des Dialogs
                    Ui(() => d.ActiveControl = Feld<ScrollBar>(d, "Ballbewegung_ScrollBar"));
                    d.BeginInvoke(new Action(() => Rufe(d, "OnHelpRequested", new HelpEventArgs(Control.MousePosition))));
                    // The general hint is entry 7 of the dialog texts for the help language.
                    Assert.Equal(new PPM_DIALOG_TEXTE().Dialogtexte[bg.Help_Language - 1, 7], Meldung_schliessen());
                }
                finally
                {
                    // Closes the dialog inside the log scope, so Mit_Hilfeprotokoll can finish
                    // after it.
                    Dialog_abbrechen();
                }
            });
        }
    }
}
