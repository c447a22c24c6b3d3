using System;
using System.Diagnostics;
using System.Windows.Forms;
using Anzeige;

namespace zenraTra
{
    // Synchronisation mit dem Bildaufbau über den Vertikalrücklauf der Anzeige
    [CLSCompliant(true)]
    public class DIRECTDRAW
    {
        // Bildwiederholrate der Anzeige
        private const int BILDFREQUENZ = VERTIKALRUECKLAUF.BILDFREQUENZ;
        // Rückläufe je Ablauftest
        private const int TESTRUECKLAEUFE = 30;

        public DIRECTDRAW(BASIS_GLOBALS BGlobals, Form owner)
        {
        }

        // bis zum nächsten Vertikalrücklauf warten
        public void WfVertRetrace()
        {
            VERTIKALRUECKLAUF.Warten();
        }

        // misst über einige Rückläufe, ob der Ablauf die Bildwiederholrate hält;
        // SynchronSignal = Rate gehalten, Aufruf_Anz = gemessene Aufrufe pro Sekunde (mindestens 1)
        public void SynchronAblauftest(bool Benutzertest, ref bool SynchronSignal, ref int Aufruf_Anz)
        {
            WfVertRetrace();
            long Start = Stopwatch.GetTimestamp();
            for (int i = 0; i < TESTRUECKLAEUFE; i++) WfVertRetrace();
            double Sekunden = (double)(Stopwatch.GetTimestamp() - Start) / Stopwatch.Frequency;

            int Rate = (int)Math.Round(TESTRUECKLAEUFE / Sekunden);
            SynchronSignal = Math.Abs(Rate - BILDFREQUENZ) <= BILDFREQUENZ / 10;
            Aufruf_Anz = Math.Max(1, Rate);
        }
    }
}
