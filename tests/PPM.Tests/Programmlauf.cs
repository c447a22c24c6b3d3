using System;
using System.Linq;
using System.Reflection;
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

        // die gemeinsamen Daten des Programmfensters (im Basisprojekt geschützt)
        public static BASIS_GLOBALS BGlobals
        {
            get { return (BASIS_GLOBALS)typeof(BASISPROJEKT).GetField("BGlobals", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PM); }
        }

        public static T Ui<T>(Func<T> Aufruf)
        {
            return (T)Theater.Invoke(Aufruf);
        }

        public static void Ui(Action Aufruf)
        {
            Theater.Invoke(Aufruf);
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

        // Text eines offenen Meldungsfensters, das danach geschlossen wird (null = keins erschienen)
        public static string Meldung_schliessen(int ms = 5000)
        {
            Form Meldung = null;
            Warten(() => (Meldung = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"))) != null, ms, false);
            if (Meldung == null)
                return null;
            string Text = (string)Meldung.Invoke(new Func<string>(() =>
                string.Join("\n", Meldung.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { Meldung.Text }))));
            Meldung.Invoke(new Action(Meldung.Close));
            return Text;
        }
    }
}
