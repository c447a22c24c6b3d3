using System;
using zenraTra;

namespace PPM
{
    [CLSCompliant(true)]
    public class PPMOBILE
    {
        private readonly BASIS_GLOBALS BGlobals;
        private readonly PPMOBILE_GLOBALS PPMGlobals;

        // ### Weitere Klassendateien ###
        public PPMKUGELVERW PPMKgVw;
        public PPMDRAWOBJECT_MT PPMDrawObj_MT;

        public int PPM_Aufruf_Anz;      // Aufrufe pro Sekunde, nie unter PPMAUFRUFMIN
        public int PPM_Sekunden;        // volle Sekunden seit dem Neustart der Messung
        public int Kugel_Hoch;          // Hoechstzahl der Kugeln im Reaktionsspiel
        public bool Pause_Merker;
        public float Kugelweg;          // Weg pro Aufruf und Geschwindigkeitsstufe
        public float Schwerkraftbasis;  // Schwerkraftanteil pro Aufruf

        private int Aufrufe, Messbeginn, Dyn_Beginn, Dyn_Stufe;
        private float Dyn_Faktor = 1f, Dyn_Ziel = 1f;

        // #########################################################################
        //                            --- Konstructor ---
        // #########################################################################
        public PPMOBILE(BASIS_GLOBALS BGlobals, PPMOBILE_GLOBALS PPMGlobals, PPMOBILE_PROCS PPMProcs, PPMDRAWOBJECT_MT PPMDrawObj_MT)
        {
            this.BGlobals = BGlobals;
            this.PPMGlobals = PPMGlobals;
            this.PPMDrawObj_MT = PPMDrawObj_MT;

            PPMGlobals.PPM_Init = 0;    // Auftrag angenommen
            PPMGlobals.Showraum_zeichnen = 1;   // erster Schritt zeichnet den Raum neu (loescht die Bilder der alten Kugeln)
            PPM_Aufruf_Anz = PPMOBILE_GLOBALS.PPMAUFRUFMIN;
            PPM_Sekunden = Kugel_Hoch = Aufrufe = 0;
            Messbeginn = Dyn_Beginn = Environment.TickCount;

            PPMKgVw = new PPMKUGELVERW(BGlobals, PPMGlobals, this);
        }

        // ### Ein Animationsschritt pro Aufruf ###
        public void PPMobile()
        {
            try
            {
                int Jetzt = Environment.TickCount;

                // ### Aufrufmessung neu beginnen (Groessen, Pause, Synchron, Ausgabemodus) ###
                if (PPMGlobals.PPM_AKNeu)
                {
                    PPMGlobals.PPM_AKNeu = false;
                    Aufrufe = PPM_Sekunden = 0;
                    Messbeginn = Jetzt;
                }

                // ### Aufrufe pro Sekunde ###
                if (!BGlobals.Pause)
                {
                    Aufrufe++;
                    int Dauer = Jetzt - Messbeginn;
                    if (Dauer >= 1000)
                    {
                        PPM_Sekunden++;
                        if (PPM_Sekunden >= PPMOBILE_GLOBALS.PPMSEKUNDEN_TIMER && Dauer < 2000)   // laengere Luecken (Pause) nicht werten
                            PPM_Aufruf_Anz = Math.Max(PPMOBILE_GLOBALS.PPMAUFRUFMIN, (PPM_Aufruf_Anz + Aufrufe * 1000 / Dauer) / 2);
                        Aufrufe = 0;
                        Messbeginn = Jetzt;
                    }
                }

                // ### Weg pro Aufruf: SpfGrmin/6 Pixel pro Sekunde und Geschwindigkeitsstufe ###
                Kugelweg = PPMGlobals.SpfGrmin / 6f / PPM_Aufruf_Anz;
                if ((PPMGlobals.Kv_dynamisch & 256) != 0)
                    Kugelweg *= Dynamik(Jetzt);
                else
                    Dyn_Faktor = 1f;

                // ### Schwerkraft wird pro Aufruf addiert ###
                Schwerkraftbasis = PPMGlobals.PPMSchwerkraftfaktor / (100f * PPM_Aufruf_Anz);

                if (!PPMKgVw.Fehler)
                {
                    int Showraum_neu = PPMGlobals.Showraum_zeichnen;
                    PPMGlobals.Showraum_zeichnen = 0;
                    PPMKgVw.Ausgabe(!BGlobals.Pause, Showraum_neu);
                }

                if (PPMGlobals.Mit_Blocker)
                    Kugel_Hoch = Math.Max(Kugel_Hoch, PPMKgVw.Kugel_Anz);
            }
            catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, true); }
        }

        // ### Zeitfaktor der dynamischen Geschwindigkeit, Periode PPMOBILE_FREQUENZ ###
        private float Dynamik(int Jetzt)
        {
            int Zeit = Jetzt - Dyn_Beginn;
            if (Zeit >= PPMOBILE_GLOBALS.PPMOBILE_FREQUENZ || Zeit < 0)
            {
                Dyn_Beginn = Jetzt;
                Zeit = 0;
            }
            float p = (float)Zeit / PPMOBILE_GLOBALS.PPMOBILE_FREQUENZ;    // Phase 0..1
            float Soll;

            switch (PPMGlobals.Kv_dynamisch & 0xFF)
            {
                case 2:     // exponentiell: wie zunehmende Anziehungskraft
                    Soll = 0.4f * (float)Math.Pow(5d, p);
                    break;
                case 3:     // tanzend: Kraft springt viermal pro Periode
                    if ((int)(p * 4f) != Dyn_Stufe)
                    {
                        Dyn_Stufe = (int)(p * 4f);
                        Dyn_Ziel = 0.4f + (float)BGlobals.rand.NextDouble() * 1.2f;
                    }
                    Soll = Dyn_Ziel;
                    break;
                case 4:     // sinus
                    Soll = 1f + 0.6f * (float)Math.Sin(2d * Math.PI * p);
                    break;
                default:    // linear: Dreieck 0.4..1.6
                    Soll = 0.4f + 2.4f * (p < 0.5f ? p : 1f - p);
                    break;
            }

            // Tiefpass mit etwa 0.25 s Zeitkonstante
            Dyn_Faktor += (Soll - Dyn_Faktor) * 4f / PPM_Aufruf_Anz;
            return Dyn_Faktor;
        }
    }
}
