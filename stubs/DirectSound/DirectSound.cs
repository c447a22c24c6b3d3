// Stellvertreter für das DirectSound-Gerät (Managed DirectX: Device, SecondaryBuffer, Buffer3D,
// Listener3D), nur mit den Teilen, die zenraTra.DIRECTSOUND benutzt. Ein Puffer spielt seine
// geladene WAV-Datei über System.Media.SoundPlayer; Lage, Geschwindigkeit, 3D-Modus und Lautstärke
// werden angenommen und aufbewahrt, aber nicht hörbar angewandt. Das Gerät meldet sich immer bereit.
// Unter Mono: jede Datei wird einmal geladen, nie PlaySync, und ein Puffer spielt erst wieder,
// wenn seine Spieldauer (mindestens 30 ms) um ist; schnell wiederholtes Play auf einem
// SoundPlayer bringt die Laufzeit in libasound zum Absturz.
using System;
using System.Diagnostics;
using System.IO;
using System.Media;

namespace DirectSound
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x; Y = y; Z = z;
        }
    }

    public enum CooperativeLevel { Priority }

    public enum Mode3D { Normal, Disable }

    // Ausgabegerät
    public class Device
    {
        public void SetCooperativeLevel(IntPtr Fenster, CooperativeLevel Stufe)
        {
        }
    }

    // Klangpuffer mit einer geladenen WAV-Datei
    public class SecondaryBuffer : IDisposable
    {
        // kleinster Abstand zweier Play-Aufrufe auf einem SoundPlayer
        private static readonly long Mindestabstand = Stopwatch.Frequency * 30 / 1000;

        private readonly byte[] Daten;
        // Spieldauer in Stopwatch-Ticks
        private readonly long Dauer;
        private SoundPlayer Spieler;
        // Zeitpunkt, bis zu dem der Puffer spielt
        private long Ende;

        public SecondaryBuffer(string Datei, Device Geraet) : this(File.ReadAllBytes(Datei))
        {
        }

        private SecondaryBuffer(byte[] Daten)
        {
            this.Daten = Daten;
            // Bytes pro Sekunde an Stelle 28 des WAV-Kopfes, Daten nach 44 Bytes Kopf
            int BytesProSekunde = Daten.Length >= 44 ? BitConverter.ToInt32(Daten, 28) : 0;
            Dauer = BytesProSekunde > 0 ? (Daten.Length - 44) * Stopwatch.Frequency / BytesProSekunde : 0;
            Dauer = Math.Max(Dauer, Mindestabstand);
            Spieler = new SoundPlayer(new MemoryStream(Daten));
            Spieler.Load();
        }

        // Lautstärke in 1/100 dB (0 = voll, -10000 = still)
        public int Volume { get; set; }

        public bool Playing
        {
            get { return Stopwatch.GetTimestamp() < Ende; }
        }

        // weiterer Puffer mit denselben Daten (eine weitere Stimme)
        public SecondaryBuffer Clone(Device Geraet)
        {
            return new SecondaryBuffer(Daten);
        }

        public void Play()
        {
            SoundPlayer s = Spieler;
            if (s == null || Playing) return;
            Ende = Stopwatch.GetTimestamp() + Dauer;
            s.Play();
        }

        public void Dispose()
        {
            SoundPlayer s = Spieler;
            Spieler = null;
            if (s != null)
            {
                s.Stop();
                s.Dispose();
            }
        }
    }

    // 3D-Daten eines Puffers
    public class Buffer3D
    {
        public Buffer3D(SecondaryBuffer Puffer)
        {
        }

        public Mode3D Mode { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Velocity { get; set; }
        public float MinDistance { get; set; }
        public float MaxDistance { get; set; }
    }

    // Zuhörer
    public class Listener3D
    {
        public Listener3D(Device Geraet)
        {
        }

        public Vector3 Position { get; set; }
        public Vector3 Velocity { get; set; }
        public Vector3 Front { get; set; }
        public Vector3 Top { get; set; }
    }
}
