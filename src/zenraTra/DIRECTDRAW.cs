using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace zenraTra
{
    // Synchronisation mit dem Bildaufbau: der Vertikalrücklauf der Anzeige wird durch einen
    // Stopwatch-Takt von 60 Hz nachgebildet.
    [CLSCompliant(true)]
    public class DIRECTDRAW
    {
        // Bildwiederholrate der nachgebildeten Anzeige
        private const int BILDFREQUENZ = 60;
        // Rückläufe je Ablauftest
        private const int TESTRUECKLAEUFE = 30;
        // Abstand zweier Rückläufe in Stopwatch-Ticks
        private static readonly long Periode = Stopwatch.Frequency / BILDFREQUENZ;

        public DIRECTDRAW(BASIS_GLOBALS BGlobals, Form owner)
        {
        }

        // bis zum nächsten Vertikalrücklauf warten: schlafen bis etwa 1 ms davor, den Rest aktiv warten
        public void WfVertRetrace()
        {
            long Jetzt = Stopwatch.GetTimestamp();
            long Naechster = (Jetzt / Periode + 1) * Periode;
            long Schlafen_ms = (Naechster - Jetzt) * 1000 / Stopwatch.Frequency - 1;
            if (Schlafen_ms > 0) Thread.Sleep((int)Schlafen_ms);
            while (Stopwatch.GetTimestamp() < Naechster) Thread.SpinWait(10);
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
