using System;
using Windows.Devices.Sensors;

namespace zenraTra
{
    // Sensoren des Basisformulars: Beschleunigungssensor mit Lagesensor und Umgebungslichtsensor
    public partial class BASISPROJEKT
    {
        // Beschleunigungssensor (null = aus)
        public Accelerometer BSSensor;
        // Lagesensor (null = keiner)
        protected SimpleOrientationSensor EOrtSensor;
        // Ausrichtung der Anzeige beim letzten Messwert
        protected SimpleOrientation Displayausrichtung;
        // letzte Beschleunigung in g
        protected BASIS_GLOBALS.PointF3D Beschleunigung;
        // letzte Umgebungshelligkeit in Lux
        protected float Lichtstaerke;
        // Umgebungslichtsensor (null = aus)
        private LightSensor LSensor;

        // Beschleunigungssensor starten; false, wenn es keinen gibt
        public bool BSSensor_Init()
        {
            if (BSSensor == null)
            {
                BSSensor = Accelerometer.GetDefault();
                if (BSSensor == null) return false;
                EOrtSensor = SimpleOrientationSensor.GetDefault();
                BSSensor.ReadingChanged += BSSensor_Handler;
            }
            return true;
        }

        // Beschleunigungssensor beenden (auch wenn er nicht läuft)
        public void BSSensor_Exit()
        {
            if (BSSensor != null) BSSensor.ReadingChanged -= BSSensor_Handler;
            BSSensor = null;
            EOrtSensor = null;
        }

        // Umgebungslichtsensor starten; false, wenn es keinen gibt
        public bool Lichtsensor_Init()
        {
            if (LSensor == null)
            {
                LSensor = LightSensor.GetDefault();
                if (LSensor == null) return false;
                LSensor.ReadingChanged += Lichtsensor_Handler;
            }
            return true;
        }

        // Umgebungslichtsensor beenden (auch wenn er nicht läuft)
        public void Lichtsensor_Exit()
        {
            if (LSensor != null) LSensor.ReadingChanged -= Lichtsensor_Handler;
            LSensor = null;
        }

        // neuer Beschleunigungswert (Sensor-Thread): Beschleunigung und Displayausrichtung übernehmen
        public virtual void BSSensor_Handler(object sender, AccelerometerReadingChangedEventArgs e)
        {
            Beschleunigung.X = (float)e.Reading.AccelerationX;
            Beschleunigung.Y = (float)e.Reading.AccelerationY;
            Beschleunigung.Z = (float)e.Reading.AccelerationZ;
            SimpleOrientationSensor Lagesensor = EOrtSensor;
            if (Lagesensor != null) Displayausrichtung = Lagesensor.GetCurrentOrientation();
        }

        // neuer Helligkeitswert
        public virtual void Lichtsensor_Handler(object sender, LightSensorReadingChangedEventArgs e)
        {
            Lichtstaerke = e.Reading.IlluminanceInLux;
        }
    }
}
