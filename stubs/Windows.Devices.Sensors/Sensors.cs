// Stellvertreter für die Sensoren von Windows.Devices.Sensors (Beschleunigungs-, Umgebungslicht-
// und Lagesensor), nur mit den Teilen, die das Programm benutzt.
// Ohne Messwertdatei gibt GetDefault() null zurück (kein Sensor). Die Umgebungsvariable
// PPM_SENSORDATEI nennt eine Textdatei mit Messwerten, eine je Zeile (Zahlen mit Punkt):
//   a <x> <y> <z>   Beschleunigung in g         -> Accelerometer
//   l <lux>         Umgebungslicht in Lux       -> LightSensor
//   o <n>           Lage 0..3 (SimpleOrientation) -> SimpleOrientationSensor
// GetDefault() liest die Datei bei jedem Aufruf; einen Sensor gibt es, wenn sie Zeilen seiner Art
// hat. Alle 100 ms gilt der nächste Wert (am Ende wieder von vorn): Accelerometer und LightSensor
// melden ihn über ReadingChanged aus einem Threadpool-Thread, solange ein Handler angemeldet ist,
// der Lagesensor über GetCurrentOrientation().
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Windows.Foundation;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Sensors
{
    public enum SimpleOrientation
    {
        NotRotated,
        Rotated90DegreesCounterclockwise,
        Rotated180DegreesCounterclockwise,
        Rotated270DegreesCounterclockwise
    }

    // Messwerte einer Art aus der Messwertdatei, Schritt für Schritt alle 100 ms
    internal class Messwertreihe
    {
        public const int TAKT_MS = 100;
        private static readonly Stopwatch Uhrzeit = Stopwatch.StartNew();
        private readonly List<double[]> Werte;
        private readonly Action<double[]> Melden;
        private readonly Timer Uhr;

        private Messwertreihe(List<double[]> Werte, Action<double[]> Melden)
        {
            this.Werte = Werte;
            this.Melden = Melden;
            Uhr = new Timer(Takt, null, Timeout.Infinite, TAKT_MS);
        }

        // Reihe der Zeilen mit der Kennung und mindestens Anzahl Zahlen; null ohne Datei oder Zeilen
        public static Messwertreihe Lesen(string Kennung, int Anzahl, Action<double[]> Melden)
        {
            string Datei = Environment.GetEnvironmentVariable("PPM_SENSORDATEI");
            if (string.IsNullOrEmpty(Datei) || !File.Exists(Datei)) return null;
            List<double[]> Werte = new List<double[]>();
            foreach (string Zeile in File.ReadAllLines(Datei))
            {
                string[] Teile = Zeile.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (Teile.Length <= Anzahl || Teile[0] != Kennung) continue;
                double[] Wert = new double[Anzahl];
                for (int i = 0; i < Anzahl; i++) Wert[i] = double.Parse(Teile[i + 1], CultureInfo.InvariantCulture);
                Werte.Add(Wert);
            }
            return Werte.Count > 0 ? new Messwertreihe(Werte, Melden) : null;
        }

        // aktueller Wert
        public double[] Aktuell
        {
            get { return Werte[(int)(Uhrzeit.ElapsedMilliseconds / TAKT_MS % Werte.Count)]; }
        }

        // Meldungen ein (ein Handler ist angemeldet) oder aus
        public void Melden_ein(bool Ein)
        {
            Uhr.Change(Ein ? TAKT_MS : Timeout.Infinite, TAKT_MS);
        }

        private void Takt(object Zustand)
        {
            Melden(Aktuell);
        }
    }

    public class AccelerometerReading
    {
        internal AccelerometerReading(double[] w)
        {
            AccelerationX = w[0]; AccelerationY = w[1]; AccelerationZ = w[2];
        }

        public double AccelerationX { get; private set; }
        public double AccelerationY { get; private set; }
        public double AccelerationZ { get; private set; }
    }

    public class AccelerometerReadingChangedEventArgs
    {
        internal AccelerometerReadingChangedEventArgs(AccelerometerReading Reading)
        {
            this.Reading = Reading;
        }

        public AccelerometerReading Reading { get; private set; }
    }

    public sealed class Accelerometer
    {
        private readonly Messwertreihe Reihe;
        private TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs> Handler;

        public event TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs> ReadingChanged
        {
            add { Handler += value; Reihe.Melden_ein(Handler != null); }
            remove { Handler -= value; Reihe.Melden_ein(Handler != null); }
        }

        private Accelerometer()
        {
            Reihe = Messwertreihe.Lesen("a", 3, Melden);
        }

        public static Accelerometer GetDefault()
        {
            Accelerometer Sensor = new Accelerometer();
            return Sensor.Reihe != null ? Sensor : null;
        }

        private void Melden(double[] w)
        {
            TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs> h = Handler;
            if (h != null) h(this, new AccelerometerReadingChangedEventArgs(new AccelerometerReading(w)));
        }
    }

    public class LightSensorReading
    {
        internal LightSensorReading(double[] w)
        {
            IlluminanceInLux = (float)w[0];
        }

        public float IlluminanceInLux { get; private set; }
    }

    public class LightSensorReadingChangedEventArgs
    {
        internal LightSensorReadingChangedEventArgs(LightSensorReading Reading)
        {
            this.Reading = Reading;
        }

        public LightSensorReading Reading { get; private set; }
    }

    public sealed class LightSensor
    {
        private readonly Messwertreihe Reihe;
        private TypedEventHandler<LightSensor, LightSensorReadingChangedEventArgs> Handler;

        public event TypedEventHandler<LightSensor, LightSensorReadingChangedEventArgs> ReadingChanged
        {
            add { Handler += value; Reihe.Melden_ein(Handler != null); }
            remove { Handler -= value; Reihe.Melden_ein(Handler != null); }
        }

        private LightSensor()
        {
            Reihe = Messwertreihe.Lesen("l", 1, Melden);
        }

        public static LightSensor GetDefault()
        {
            LightSensor Sensor = new LightSensor();
            return Sensor.Reihe != null ? Sensor : null;
        }

        private void Melden(double[] w)
        {
            TypedEventHandler<LightSensor, LightSensorReadingChangedEventArgs> h = Handler;
            if (h != null) h(this, new LightSensorReadingChangedEventArgs(new LightSensorReading(w)));
        }
    }

    public sealed class SimpleOrientationSensor
    {
        private readonly Messwertreihe Reihe;

        private SimpleOrientationSensor()
        {
            Reihe = Messwertreihe.Lesen("o", 1, null);
        }

        public static SimpleOrientationSensor GetDefault()
        {
            SimpleOrientationSensor Sensor = new SimpleOrientationSensor();
            return Sensor.Reihe != null ? Sensor : null;
        }

        public SimpleOrientation GetCurrentOrientation()
        {
            return (SimpleOrientation)(int)Reihe.Aktuell[0];
        }
    }
}
