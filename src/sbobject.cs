namespace PPM
{
    // Objektdaten einer Kugel (werden nicht belegt, Draw_Objekt erhaelt null)
    public class sbobject { }
}
