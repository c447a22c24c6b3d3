/*
 * Loads one sound theme at a time from a folder of WAV files and plays its sounds. When the
 * constructor manages to open the device, each file becomes a buffer with several cloned voices
 * that can play at once with 3D position and velocity. If it fails, each file gets its own
 * SoundPlayer instead. PPMKlangthema frees the old theme, loads the new one and sets up its 3D
 * data, and only then turns on DS_Ausg or Sound_Ausg, which gate Sound_Play. Every method that
 * touches the buffers, the listener or the volumes takes the single lock Sperre. Volume levels are
 * kept per file, so a level set before a load still applies after it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using DirectSound;
using PPM;

namespace zenraTra
{
    // Klangausgabe: lädt die Klangthemen und spielt die Klänge über DirectSound (mit Raumklang)
    // oder, wenn DirectSound nicht bereit ist, über je einen SoundPlayer pro Klangdatei.
    // Klangdateien: <Programmordner>/Klaenge/<Nr>_<Thema>/<Nr>_<Klang>.wav
    [CLSCompliant(true)]
    public class DIRECTSOUND
    {
        // Ordner der Klangthemen 1..14
        private static readonly string[] Themenordner =
        {
            "1_Raum", "2_Tastatur", "3_Urwald", "4_Meer_im_Sturm", "5_Billard", "6_Bauernhof", "7_Glocken",
            "8_Natur", "9_Wilder_Westen", "10_Psycho", "11_Orchester", "12_Klavier", "13_Geige_Gitarre", "14_Wald"
        };
        // Klangdateien eines Themas: Klang 1..9
        private static readonly string[] Klangnamen =
        {
            "1_Kugel", "2_HohlHint", "3_HohlUnt", "4_HohlLi", "5_HohlRe", "6_Decke", "7_Hintergrund", "8_HohlVorn", "9_Start"
        };
        // kleinster Abstand zweier Play-Aufrufe auf einem SoundPlayer (Mono verträgt keine schnelle Folge)
        private static readonly long Mindestabstand = Stopwatch.Frequency * 30 / 1000;

        private readonly BASIS_GLOBALS BGlobals;
        private readonly PPMOBILE_GLOBALS PPMGlobals;
        private readonly int Klangthemen;
        /// <summary>
        /// Gives the number of voices per sound file, indexed by file; Datei_laden reads one entry
        /// for each file it loads.
        /// </summary>
        private readonly int[] Backbufferanzahl;
        // eine Sperre für alle Zugriffe (Laden, Abspielen, Raumdaten)
        private readonly object Sperre = new object();

        /// <summary>
        /// Both stay null when the constructor's setup throws; Set3DListener and Direct3D_Listener
        /// check Hoerer for null and then do nothing.
        /// </summary>
        private readonly Device Geraet;
        private readonly Listener3D Hoerer;
        // Raumklang eingeschaltet
        private bool Raumklang;
        // Aufrufe pro Sekunde für die Umrechnung der Geschwindigkeiten
        private int Aufrufe_pro_Sekunde = 60;
        // Lautstärke je Klangdatei (1/100 dB)
        private readonly int[] Lautstaerke;
        // frühester nächster Start je SoundPlayer
        private readonly long[] MMNaechsterStart;

        // Klangdateien pro Thema
        public readonly int Klangdateien;
        // je Klangdatei ein geladener Puffer
        public readonly SecondaryBuffer[] Klaenge;
        // je Klangdatei die Stimmen (Backbuffer) und ihre 3D-Daten
        public readonly SecondaryBuffer[][] Backbuffer_Datei;
        public readonly Buffer3D[] RefDS3DBuffer;
        public readonly Buffer3D[][] RefDS3DBackbuffer;
        // je Klangdatei ein SoundPlayer für die Ausgabe ohne DirectSound
        public readonly SoundPlayer[] MMSoundPlayer;

        /// <summary>
        /// Set only after the device, the cooperative level and the listener have all been created;
        /// it decides between the DirectSound path and the SoundPlayer path for every later load.
        /// </summary>
        public bool DirectSoundOK { get; private set; }
        // Ausgabe über DirectSound aktiv
        public bool DS_Ausg { get; private set; }
        // Ausgabe über SoundPlayer aktiv
        public bool Sound_Ausg { get; set; }

        // Konstruktor: bereitet das Gerät vor, lädt noch kein Thema
        public DIRECTSOUND(BASIS_GLOBALS BGlobals, PPMOBILE_GLOBALS PPMGlobals, IntPtr Handle, int Klangthemen, int Klangdateien, int[] Backbufferanzahl)
        {
            this.BGlobals = BGlobals;
            this.PPMGlobals = PPMGlobals;
            this.Klangthemen = Klangthemen;
            this.Klangdateien = Klangdateien;
            this.Backbufferanzahl = Backbufferanzahl;

            // Klaenge always has at least one slot, even when Klangdateien is 0; every loop here
            // stops at Klangdateien, so that extra slot stays null.
            Klaenge = new SecondaryBuffer[Math.Max(1, Klangdateien)];
            Backbuffer_Datei = new SecondaryBuffer[Klangdateien][];
            RefDS3DBuffer = new Buffer3D[Klangdateien];
            RefDS3DBackbuffer = new Buffer3D[Klangdateien][];
            MMSoundPlayer = new SoundPlayer[Klangdateien];
            Lautstaerke = new int[Klangdateien];
            MMNaechsterStart = new long[Klangdateien];

            // A failure here is only logged, so the object is still created and falls back to
            // SoundPlayer output.
            try
            {
                Geraet = new Device();
                Geraet.SetCooperativeLevel(Handle, CooperativeLevel.Priority);
                Hoerer = new Listener3D(Geraet);
                DirectSoundOK = true;
            }
            catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, false); }
        }

        // Klangthema wechseln (0 = aus, 1..Klangthemen)
        public void PPMKlangthema(Rectangle Spielfeld, Point Raumtiefe, int Thema, bool Klang3D)
        {
            lock (Sperre)
            {
                try
                {
                    // Both outputs are switched off first. A theme of 0 or out of range, or an
                    // exception during loading, therefore leaves Sound_Play silent.
                    DS_Ausg = Sound_Ausg = false;
                    Klaenge_freigeben();
                    if (Thema >= 1 && Thema <= Klangthemen) Thema_laden(Spielfeld, Raumtiefe, Thema, Klang3D);
                    // Statuszeile: nach dem Laden "bereit" statt "initialisiert"
                    PPMGlobals.Perpetuum_Mobile.PPMProcs.StatusBarText_Init();
                }
                catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, false); }
            }
        }

        // die Klangdateien eines Themas laden, dann die Ausgabe einschalten
        private void Thema_laden(Rectangle Spielfeld, Point Raumtiefe, int Thema, bool Klang3D)
        {
            string Ordner = Path.Combine(BGlobals.BPrj.DirectoryPath, "Klaenge", Themenordner[Thema - 1]);
            for (int k = 0; k < Klangdateien; k++)
            {
                string Datei = Path.Combine(Ordner, Klangnamen[k] + ".wav");
                try
                {
                    // Each file has its own try, so a missing or bad file leaves only its own slot
                    // null while the other files still load.
                    if (DirectSoundOK) Datei_laden(k, Datei);
                    else
                    {
                        // nur geladene SoundPlayer werden abgespielt
                        SoundPlayer Spieler = new SoundPlayer(Datei);
                        // Load reads the file right away, so a bad file throws here and its slot
                        // is never filled.
                        Spieler.Load();
                        MMSoundPlayer[k] = Spieler;
                    }
                }
                catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, false); }
            }

            if (DirectSoundOK)
            {
                // Output is switched on even if some files failed; Sound_Play skips those files by
                // checking their slots for null.
                Set3DBuffer(Klang3D, Spielfeld, Raumtiefe, RefDS3DBuffer, Backbuffer_Datei, RefDS3DBackbuffer);
                DS_Ausg = true;
            }
            else Sound_Ausg = true;
        }

        // eine Klangdatei als Puffer laden und ihre Stimmen anlegen
        private void Datei_laden(int k, string Datei)
        {
            // The stored level is applied at once, so a volume set with Klangstaerke before this
            // load still holds.
            SecondaryBuffer Puffer = new SecondaryBuffer(Datei, Geraet);
            Puffer.Volume = Lautstaerke[k];
            SecondaryBuffer[] Stimmen = new SecondaryBuffer[Backbufferanzahl[k]];
            Buffer3D[] Raumdaten = new Buffer3D[Stimmen.Length];
            for (int s = 0; s < Stimmen.Length; s++)
            {
                // Each voice is a separate buffer that plays on its own, so up to
                // Backbufferanzahl[k] copies of this sound can overlap.
                Stimmen[s] = Puffer.Clone(Geraet);
                Stimmen[s].Volume = Lautstaerke[k];
                Raumdaten[s] = new Buffer3D(Stimmen[s]);
            }
            // The slots are filled only after all voices exist, so Sound_Play never sees a partly
            // built set.
            Klaenge[k] = Puffer;
            RefDS3DBuffer[k] = new Buffer3D(Puffer);
            Backbuffer_Datei[k] = Stimmen;
            RefDS3DBackbuffer[k] = Raumdaten;
        }

        // alle Puffer, Stimmen und SoundPlayer freigeben
        private void Klaenge_freigeben()
        {
            // Disposing and then nulling every slot makes Sound_Play, Klangstaerke and Set3DBuffer
            // skip this file until the next load.
            for (int k = 0; k < Klangdateien; k++)
            {
                if (Klaenge[k] != null) Klaenge[k].Dispose();
                if (Backbuffer_Datei[k] != null)
                    foreach (SecondaryBuffer Stimme in Backbuffer_Datei[k]) Stimme.Dispose();
                if (MMSoundPlayer[k] != null)
                {
                    MMSoundPlayer[k].Stop();
                    MMSoundPlayer[k].Dispose();
                }
                Klaenge[k] = null;
                Backbuffer_Datei[k] = null;
                RefDS3DBuffer[k] = null;
                RefDS3DBackbuffer[k] = null;
                MMSoundPlayer[k] = null;
            }
        }

        // Klang 1..Klangdateien abspielen; Einfach: ohne Raumlage, sonst an Pos mit Geschw (pro Aufruf)
        public void Sound_Play(int Klang, bool b1, bool b2, bool Einfach, BASIS_GLOBALS.Point3D Pos, BASIS_GLOBALS.Point3D Geschw)
        {
            // Klang counts from 1; values outside 1..Klangdateien return before the lock is taken.
            int k = Klang - 1;
            if (k < 0 || k >= Klangdateien) return;
            lock (Sperre)
            {
                try
                {
                    if (Sound_Ausg)
                    {
                        SoundPlayer Spieler = MMSoundPlayer[k];
                        long Jetzt = Stopwatch.GetTimestamp();
                        // Mindestabstand equals 30 ms in Stopwatch ticks (300,000 ticks at a
                        // frequency of 10,000,000), so a second call within 30 ms on the same file
                        // is dropped.
                        if (Spieler != null && Jetzt >= MMNaechsterStart[k])
                        {
                            MMNaechsterStart[k] = Jetzt + Mindestabstand;
                            Spieler.Play();
                        }
                    }
                    else if (DS_Ausg && Backbuffer_Datei[k] != null)
                    {
                        // freie Stimme suchen; alle belegt: Klang entfällt
                        SecondaryBuffer[] Stimmen = Backbuffer_Datei[k];
                        for (int s = 0; s < Stimmen.Length; s++)
                        {
                            // Voices are tried in order and the first one not playing is used; the
                            // base buffer in Klaenge is never played itself.
                            if (Stimmen[s].Playing) continue;
                            Buffer3D Raumdaten = RefDS3DBackbuffer[k][s];
                            // Position and velocity are set even when 3D is off, so they are
                            // already in place if Raumklang is switched on later.
                            Raumdaten.Mode = (Einfach || !Raumklang) ? Mode3D.Disable : Mode3D.Normal;
                            Raumdaten.Position = new Vector3(Pos.X, Pos.Y, Pos.Z);
                            // Speeds are given per call and converted to per second, for example 2
                            // per call at 60 calls per second gives 120.
                            Raumdaten.Velocity = new Vector3(Geschw.X * Aufrufe_pro_Sekunde, Geschw.Y * Aufrufe_pro_Sekunde, Geschw.Z * Aufrufe_pro_Sekunde);
                            Stimmen[s].Play();
                            break;
                        }
                    }
                }
                catch (Exception e) { BGlobals.BPrj.Ausnahmeprotokollierung(e, false); }
            }
        }

        // Zuhörerposition: 1 Bildschirm (vor dem Raum), 2 Raummitte; 3..5 setzt Direct3D_Listener laufend
        public void Set3DListener(Rectangle KugelRect, int Positionsmodus, Point Raumtiefe)
        {
            lock (Sperre)
            {
                if (Hoerer == null) return;
                // In mode 2 the listener sits halfway through the depth, for example Raumtiefe
                // (100, 400) gives z = 100 + 200 = 300; in every other mode z is 0. In x and y it
                // is centred on KugelRect.
                float z = (Positionsmodus == 2) ? Raumtiefe.X + Raumtiefe.Y / 2f : 0;
                Hoerer.Position = new Vector3(KugelRect.Left + KugelRect.Width / 2f, KugelRect.Top + KugelRect.Height / 2f, z);
                Hoerer.Velocity = new Vector3(0, 0, 0);
                // Blick in den Raum, oben ist die Bildschirmoberkante
                Hoerer.Front = new Vector3(0, 0, 1);
                // Up is negative y because screen y grows downward.
                Hoerer.Top = new Vector3(0, -1, 0);
            }
        }

        // alle Puffer und Stimmen auf Raumklang oder einfache Ausgabe stellen, Abstände nach der Raumgröße
        public void Set3DBuffer(bool Klang3D, Rectangle KugelRect, Point Raumtiefe, Buffer3D[] RefDS3DBuffer, SecondaryBuffer[][] Backbuffer_Datei, Buffer3D[][] RefDS3DBackbuffer)
        {
            lock (Sperre)
            {
                // Raumklang is set before the loop because Raum_einstellen reads it.
                Raumklang = Klang3D;
                // Squares are computed in double so large sizes cannot overflow int. For example
                // width 300, height 400 and depth 0 give 500, so MinDistance is 62.5 and
                // MaxDistance is 1000.
                float Diagonale = (float)Math.Sqrt((double)KugelRect.Width * KugelRect.Width + (double)KugelRect.Height * KugelRect.Height + (double)Raumtiefe.Y * Raumtiefe.Y);
                for (int k = 0; k < RefDS3DBuffer.Length; k++)
                {
                    Raum_einstellen(RefDS3DBuffer[k], Diagonale);
                    if (RefDS3DBackbuffer[k] != null)
                        foreach (Buffer3D Raumdaten in RefDS3DBackbuffer[k]) Raum_einstellen(Raumdaten, Diagonale);
                }
            }
        }

        private void Raum_einstellen(Buffer3D Raumdaten, float Diagonale)
        {
            if (Raumdaten == null) return;
            Raumdaten.Mode = Raumklang ? Mode3D.Normal : Mode3D.Disable;
            // bis zu einem Achtel der Raumdiagonale volle Lautstärke, ab der doppelten keine Abnahme mehr
            Raumdaten.MinDistance = Math.Max(1, Diagonale / 8);
            Raumdaten.MaxDistance = Math.Max(1, Diagonale * 2);
        }

        // Zuhörer bewegen (Positionsmodus 3..5): Lage, Geschwindigkeit pro Aufruf, Blick- und Obenrichtung
        public void Direct3D_Listener(int n, Point Raumtiefe_dynamisch, int Aufruf_Anz, BASIS_GLOBALS.Point3D Pos, BASIS_GLOBALS.Point3D Geschw, BASIS_GLOBALS.PointF3D Vorn, BASIS_GLOBALS.PointF3D Oben)
        {
            lock (Sperre)
            {
                // The call rate is stored even when there is no listener, because Sound_Play also
                // uses it for the voice velocities.
                Aufrufe_pro_Sekunde = Math.Max(1, Aufruf_Anz);
                if (Hoerer == null) return;
                Hoerer.Position = new Vector3(Pos.X, Pos.Y, Pos.Z);
                Hoerer.Velocity = new Vector3(Geschw.X * Aufrufe_pro_Sekunde, Geschw.Y * Aufrufe_pro_Sekunde, Geschw.Z * Aufrufe_pro_Sekunde);
                Hoerer.Front = new Vector3(Vorn.X, Vorn.Y, Vorn.Z);
                Hoerer.Top = new Vector3(Oben.X, Oben.Y, Oben.Z);
            }
        }

        // Lautstärkestufe 0..9 (9 = voll) für die Klänge Erster..Letzter
        public void Klangstaerke(int Stufe, int Erster, int Letzter)
        {
            lock (Sperre)
            {
                // Each step below 9 lowers the volume by 10 dB: 9 gives 0, 5 gives -4000, 0 gives
                // -9000. The result is clamped to -10000..0, so steps above 9 stay at 0.
                int Volume = Math.Max(-10000, Math.Min(0, (Stufe - 9) * 1000));
                // Erster and Letzter count from 1 and are both included; for example 2..4 sets k =
                // 1..3. The range is cut to the files that exist.
                for (int k = Math.Max(0, Erster - 1); k < Math.Min(Klangdateien, Letzter); k++)
                {
                    // The level is stored even for files not loaded yet, so Datei_laden applies it
                    // when the file is next loaded.
                    Lautstaerke[k] = Volume;
                    if (Klaenge[k] != null) Klaenge[k].Volume = Volume;
                    if (Backbuffer_Datei[k] != null)
                        foreach (SecondaryBuffer Stimme in Backbuffer_Datei[k]) Stimme.Volume = Volume;
                }
            }
        }
    }
}
