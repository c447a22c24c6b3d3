using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using TheaterPrj;
using zenraTra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PPM.Tests
{
    // Startet das Programm einmal so, wie Main es tut (eigener Oberflächen-Thread mit
    // Application.Run), und reicht die Aufrufe der Tests in dessen Oberflächen-Thread.
    public static class Programmlauf
    {
        static ALMEZO_THEATER theater;
        static readonly object Start = new object();

        public static ALMEZO_THEATER Theater
        {
            get
            {
                lock (Start)
                {
                    if (theater == null)
                    {
                        Thread Oberflaeche = new Thread(Programmstart.Main);
                        Oberflaeche.IsBackground = true;
                        Oberflaeche.SetApartmentState(ApartmentState.STA);
                        Oberflaeche.Start();
                        Assert.True(Warten(() => (theater = Application.OpenForms.OfType<ALMEZO_THEATER>().FirstOrDefault()) != null
                            && theater.IsHandleCreated, 20000, false));
                        Assert.True(Warten(() => Programmfenster.PPMobile != null && Programmfenster.PPMobile.PPMKgVw.Kugel_Anz > 0, 20000));
                    }
                }
                return theater;
            }
        }

        // das Programmfenster im Theater (im Oberflächen-Thread)
        static PERPETUUM_MOBILE Programmfenster
        {
            get { return theater.MdiChildren.OfType<PERPETUUM_MOBILE>().FirstOrDefault(); }
        }

        public static PERPETUUM_MOBILE PM
        {
            get { return Ui(() => Programmfenster); }
        }

        public const BindingFlags Alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // die gemeinsamen Daten eines Programmfensters (im Basisprojekt geschützt)
        public static BASIS_GLOBALS Basis(PERPETUUM_MOBILE f)
        {
            return (BASIS_GLOBALS)typeof(BASISPROJEKT).GetField("BGlobals", Alle).GetValue(f);
        }

        public static BASIS_GLOBALS BGlobals
        {
            get { return Basis(PM); }
        }

        // privates Feld (Kontrolle des Dialogs, Feld eines Mono-Fensters)
        public static T Feld<T>(object o, string Name)
        {
            return (T)o.GetType().GetField(Name, Alle).GetValue(o);
        }

        // geschützte Methode aufrufen, wie Windows Forms selbst (OnClick, OnKeyDown, WndProc, ...)
        public static object Rufe(object Ziel, string Methode, params object[] Werte)
        {
            return Ziel.GetType().GetMethod(Methode, Alle).Invoke(Ziel, Werte);
        }

        // wartet auf eine laufende Animation mit allen Kugeln
        public static PERPETUUM_MOBILE Bereit()
        {
            PERPETUUM_MOBILE pm = PM;
            BASIS_GLOBALS bg = BGlobals;
            Assert.True(Warten(() => !bg.Pause && pm.PPMGlobals.PPM_Init == 0 && pm.PPMobile != null
                && pm.PPMobile.PPMKgVw.Kugel_Anz == pm.PPMGlobals.Kugelmax));
            return pm;
        }

        public static List<PPMKUGEL> Kugeln(PERPETUUM_MOBILE pm)
        {
            List<PPMKUGEL> Liste = new List<PPMKUGEL>();
            for (PPMKUGEL k = pm.PPMobile.PPMKgVw.First; k != null; k = k.Next)
                Liste.Add(k);
            return Liste;
        }

        // ### Einstellungsdialog ###

        // der offene Dialog (null = keiner)
        public static PPMOBILE_DIALOG Dialog
        {
            get { return Ui(() => theater.TheaterGlobals.PPMobile_Dialog); }
        }

        // Theater-Dialog... aus dem Programmmenü; wartet, bis LoadHandler fertig ist
        public static PPMOBILE_DIALOG Dialog_oeffnen(int Seite = -1)
        {
            PERPETUUM_MOBILE pm = PM;
            Assert.Null(Dialog);
            Ui(() => pm.PPMGlobals.ProgrammMenueItems[4].PerformClick());
            Assert.True(Warten(() => Dialog != null && Dialog.Visible && pm.PPMGlobals.PPMDialog_Init));
            PPMOBILE_DIALOG d = Dialog;
            if (Seite >= 0)
                Ui(() => Feld<TabControl>(d, "tabControl1").SelectedIndex = Seite);
            return d;
        }

        // Abbrechen, falls der Dialog noch offen ist
        public static void Dialog_abbrechen()
        {
            PPMOBILE_DIALOG d = Dialog;
            if (d != null)
                Ui(() => Feld<Button>(d, "Abbrechen").PerformClick());
            Assert.True(Warten(() => Dialog == null));
        }

        // Mausklick des Benutzers auf eine Kontrolle des Dialogs (eine gesperrte nimmt keinen an)
        public static void Klicken(PPMOBILE_DIALOG d, string Name)
        {
            Ui(() =>
            {
                Control c = Feld<Control>(d, Name);
                if (c.Enabled)
                    Rufe(c, "OnClick", EventArgs.Empty);
            });
        }

        // ### Hilfe und Info ###

        // die Hilfedatei der Hilfesprache
        public static string Hilfedatei
        {
            get { return "Perpetuum_mobile_7_0_" + new[] { "Deutsch", "English", "Spanish", "Portuguese", "Italian", "French", "other" }[BGlobals.Help_Language - 1] + ".chm"; }
        }

        // Hilfeanzeige (stubs/Hilfeanzeige.sh) mit Protokolldatei für die Dauer der Aktion
        public static void Mit_Hilfeprotokoll(Action<string> Aktion)
        {
            string Protokoll = Path.GetTempFileName();
            string[] Alt = { Environment.GetEnvironmentVariable("MONO_HELP_VIEWER"), Environment.GetEnvironmentVariable("PPM_DESKTOP_LOG") };
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.GetFullPath(Path.Combine(Testordner(), "..", "..", "stubs", "Hilfeanzeige.sh")));
            Environment.SetEnvironmentVariable("PPM_DESKTOP_LOG", Protokoll);
            try
            {
                Aktion(Protokoll);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Alt[0]);
                Environment.SetEnvironmentVariable("PPM_DESKTOP_LOG", Alt[1]);
                File.Delete(Protokoll);
            }
        }

        static string Testordner([CallerFilePath] string Datei = "")
        {
            return Path.GetDirectoryName(Datei);
        }

        // Info... aus dem Hilfemenü (das Infofenster ist modal: ohne zu warten)
        public static ABOUTBOX Infofenster_oeffnen()
        {
            ABOUTBOX Info = null;
            BASIS_GLOBALS bg = BGlobals;
            Theater.BeginInvoke(new Action(() => bg.HilfeMenueItems[3].PerformClick()));
            Assert.True(Warten(() => (Info = Application.OpenForms.OfType<ABOUTBOX>().FirstOrDefault()) != null && Info.Visible, 5000, false));
            return Info;
        }

        public static T Ui<T>(Func<T> Aufruf)
        {
            return (T)Theater.Invoke(Aufruf);
        }

        public static void Ui(Action Aufruf)
        {
            Theater.Invoke(Aufruf);
        }

        // im Oberflächen-Thread unter der Sperre des Programms (der Programm-Thread wartet so lange)
        public static void Ui_gesperrt(Action Aufruf)
        {
            PERPETUUM_MOBILE pm = PM;
            Ui(() =>
            {
                pm.ThreadSynchroStart();
                try { Aufruf(); }
                finally { pm.ThreadSynchroEnde(); }
            });
        }

        // wartet, bis die Bedingung (im Oberflächen-Thread geprüft) erfüllt ist
        public static bool Warten(Func<bool> Bedingung, int ms = 10000, bool imUiThread = true)
        {
            for (int t = 0; t < ms; t += 50)
            {
                try
                {
                    if (imUiThread ? Ui(Bedingung) : Bedingung())
                        return true;
                }
                catch (Exception) { }
                Thread.Sleep(50);
            }
            return false;
        }

        // Text eines offenen Meldungsfensters, das danach geschlossen wird (null = keins erschienen);
        // Mono zeichnet den Text selbst (Feld msgbox_text, in keiner Kontrolle)
        public static string Meldung_schliessen(int ms = 5000)
        {
            return Meldung_schliessen(out _, ms);
        }

        public static string Meldung_schliessen(out string Titel, int ms = 5000)
        {
            Form Meldung = null;
            Titel = null;
            Warten(() => (Meldung = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"))) != null, ms, false);
            if (Meldung == null)
                return null;
            string[] Texte = (string[])Meldung.Invoke(new Func<string[]>(() => new[] { Feld<string>(Meldung, "msgbox_text"), Meldung.Text }));
            Meldung.Invoke(new Action(Meldung.Close));
            Titel = Texte[1];
            return Texte[0];
        }
    }
}
