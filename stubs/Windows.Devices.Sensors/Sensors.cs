// Stellvertreter für die Sensoren von Windows.Devices.Sensors (Beschleunigungs-, Umgebungslicht-
// und Lagesensor), nur mit den Teilen, die das Programm benutzt.
// Ohne Messwertdatei gibt GetDefault() null zurück (kein Sensor). Die Umgebungsvariable
// PPM_SENSORDATEI nennt eine Textdatei mit Messwerten, eine je Zeile (Zahlen mit Punkt):
//   a <x> <y> <z>   Beschleunigung in g         -> Accelerometer
//   l <lux>         Umgebungslicht in Lux       -> LightSensor
//   o <n>           Lage 0..3 (SimpleOrientation) -> SimpleOrientationSensor
// Einen Sensor gibt es, wenn die Datei Zeilen seiner Art hat. Alle 100 ms meldet er den nächsten
// Wert (am Ende wieder von vorn): Accelerometer und LightSensor über ReadingChanged aus einem
// Threadpool-Thread, der Lagesensor über GetCurrentOrientation().
using System;
using System.Collections.Generic;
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
        private readonly List<double[]> Werte;
        private readonly Action<double[]> Melden;
        private readonly Timer Uhr;
        private int Index;

        private Messwertreihe(List<double[]> Werte, Action<double[]> Melden)
        {
            this.Werte = Werte;
            this.Melden = Melden;
            Uhr = new Timer(Takt, null, TAKT_MS, Timeout.Infinite);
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
            get { return Werte[Index]; }
        }

        private void Takt(object Zustand)
        {
            if (Melden != null) Melden(Werte[Index]);
            Index = (Index + 1) % Werte.Count;
            Uhr.Change(TAKT_MS, Timeout.Infinite);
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
        private static readonly Lazy<Accelerometer> Standard = new Lazy<Accelerometer>(() =>
        {
            Accelerometer Sensor = new Accelerometer();
            return Sensor.Reihe != null ? Sensor : null;
        });
        private readonly Messwertreihe Reihe;

        public event TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs> ReadingChanged;

        private Accelerometer()
        {
            Reihe = Messwertreihe.Lesen("a", 3, Melden);
        }

        public static Accelerometer GetDefault()
        {
            return Standard.Value;
        }

        private void Melden(double[] w)
        {
            TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs> h = ReadingChanged;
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
        private static readonly Lazy<LightSensor> Standard = new Lazy<LightSensor>(() =>
        {
            LightSensor Sensor = new LightSensor();
            return Sensor.Reihe != null ? Sensor : null;
        });
        private readonly Messwertreihe Reihe;

        public event TypedEventHandler<LightSensor, LightSensorReadingChangedEventArgs> ReadingChanged;

        private LightSensor()
        {
            Reihe = Messwertreihe.Lesen("l", 1, Melden);
        }

        public static LightSensor GetDefault()
        {
            return Standard.Value;
        }

        private void Melden(double[] w)
        {
            TypedEventHandler<LightSensor, LightSensorReadingChangedEventArgs> h = ReadingChanged;
            if (h != null) h(this, new LightSensorReadingChangedEventArgs(new LightSensorReading(w)));
        }
    }

    public sealed class SimpleOrientationSensor
    {
        private static readonly Lazy<SimpleOrientationSensor> Standard = new Lazy<SimpleOrientationSensor>(() =>
        {
            SimpleOrientationSensor Sensor = new SimpleOrientationSensor();
            return Sensor.Reihe != null ? Sensor : null;
        });
        private readonly Messwertreihe Reihe;

        private SimpleOrientationSensor()
        {
            Reihe = Messwertreihe.Lesen("o", 1, null);
        }

        public static SimpleOrientationSensor GetDefault()
        {
            return Standard.Value;
        }

        public SimpleOrientation GetCurrentOrientation()
        {
            return (SimpleOrientation)(int)Reihe.Aktuell[0];
        }
    }
}
