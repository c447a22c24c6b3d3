// Stellvertreter für den Vertikalrücklauf der Anzeige (Gerät): ein Stopwatch-Takt von 60 Hz.
using System.Diagnostics;
using System.Threading;

namespace Anzeige
{
    public static class VERTIKALRUECKLAUF
    {
        // Bildwiederholrate der nachgebildeten Anzeige
        public const int BILDFREQUENZ = 60;
        // Abstand zweier Rückläufe in Stopwatch-Ticks
        private static readonly long Periode = Stopwatch.Frequency / BILDFREQUENZ;

        // bis zum nächsten Rücklauf warten: schlafen bis etwa 1 ms davor, den Rest aktiv warten
        public static void Warten()
        {
            long Jetzt = Stopwatch.GetTimestamp();
            long Naechster = (Jetzt / Periode + 1) * Periode;
            long Schlafen_ms = (Naechster - Jetzt) * 1000 / Stopwatch.Frequency - 1;
            if (Schlafen_ms > 0) Thread.Sleep((int)Schlafen_ms);
            while (Stopwatch.GetTimestamp() < Naechster) Thread.SpinWait(10);
        }
    }
}
