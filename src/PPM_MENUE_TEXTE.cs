/*
 * Menütexte: vier statische Tabellen Tabelle[Sprache, Menüpunkt, Spalte]. Die Sprachzeilen sind
 * 0 Deutsch, 1 Englisch, 2 Spanisch, 3 Portugiesisch, 4 Italienisch und 5 Französisch; Spalte 0
 * ist die Beschriftung, Spalte 1 der Statuszeilentext (bei der Raumgrafik zugleich der Tooltip im
 * Dialog). Der statische Konstruktor füllt alle Zellen, bevor ein Menü sie liest; die Zeilen 2
 * bis 5 übernehmen vorerst die englische Zeile.
 */
namespace PPM
{
    /// <summary>
    /// Basisklasse von PPM_TEXTE mit den Texten des Programm-, Kontext-, Raumgrafik- und
    /// Zuschauerpositionsmenüs.
    /// </summary>
    [System.CLSCompliant(true)]
    public class PPM_MENUE_TEXTE
    {
        /// <summary> Spalten von RaumgrafikMenueTexte </summary>
        public enum RaumgrafikMenueTexte_text_nr { Name_Text = 0, Tooltip_Text = 1 }

        /// <summary> Programmmenü, ImageIndex = 1 + Menüpunkt </summary>
        public static string[,,] PPMMenueTexte = new string[6, 6, 2];
        /// <summary> Kontextmenü, ImageIndex = 4 + Menüpunkt </summary>
        public static string[,,] KontextMenueTexte = new string[6, 5, 2];
        /// <summary> Raumgrafik 0..4 in der Reihenfolge der RG-Schaltflächen </summary>
        public static string[,,] RaumgrafikMenueTexte = new string[6, 5, 2];
        /// <summary> Zuschauerposition, Index = Positionsmodus - 1 </summary>
        public static string[,,] RaumpositionMenueTexte = new string[6, 5, 2];

        static PPM_MENUE_TEXTE()
        {
            // Programmmenü
            PPMMenueTexte[0, 0, 0] = "Kanonischer Ablauf";
            PPMMenueTexte[0, 0, 1] = "Showablauf ein/aus: Raum wird aus der Zuschauerposition gezeigt";
            PPMMenueTexte[0, 1, 0] = "Alternierende Rotation";
            PPMMenueTexte[0, 1, 1] = "Showraum dreht sich mit wechselnder Drehrichtung (ein/aus)";
            PPMMenueTexte[0, 2, 0] = "Raumgrafik";
            PPMMenueTexte[0, 2, 1] = "Gestaltung der Showraumwände wählen";
            PPMMenueTexte[0, 3, 0] = "Zuschauerposition";
            PPMMenueTexte[0, 3, 1] = "Position von Zuschauer und Zuhörer wählen";
            PPMMenueTexte[0, 4, 0] = "Theater-Dialog...";
            PPMMenueTexte[0, 4, 1] = "Einstellungsdialog öffnen (Strg+D)";
            PPMMenueTexte[0, 5, 0] = "Beenden";
            PPMMenueTexte[0, 5, 1] = "Perpetuum mobile schließen";

            PPMMenueTexte[1, 0, 0] = "Canonical sequence";
            PPMMenueTexte[1, 0, 1] = "Show sequence on/off: room seen from the spectator position";
            PPMMenueTexte[1, 1, 0] = "Alternating rotation";
            PPMMenueTexte[1, 1, 1] = "Showroom rotates with alternating direction (on/off)";
            PPMMenueTexte[1, 2, 0] = "Room graphics";
            PPMMenueTexte[1, 2, 1] = "Choose the style of the showroom walls";
            PPMMenueTexte[1, 3, 0] = "Spectator position";
            PPMMenueTexte[1, 3, 1] = "Choose the spectator/listener position";
            PPMMenueTexte[1, 4, 0] = "Theater dialog...";
            PPMMenueTexte[1, 4, 1] = "Open the settings dialog (Ctrl+D)";
            PPMMenueTexte[1, 5, 0] = "Exit";
            PPMMenueTexte[1, 5, 1] = "Close Perpetuum mobile";

            // Kontextmenü: die Punkte 0 bis 4 des Programmmenüs, ohne Beenden und ohne Strg+D
            for (int Sprache = 0; Sprache < 2; Sprache++)
                for (int Item = 0; Item < 4; Item++)
                    for (int Spalte = 0; Spalte < 2; Spalte++)
                        KontextMenueTexte[Sprache, Item, Spalte] = PPMMenueTexte[Sprache, Item, Spalte];
            KontextMenueTexte[0, 4, 0] = "Theater-Dialog...";
            KontextMenueTexte[0, 4, 1] = "Einstellungsdialog öffnen";
            KontextMenueTexte[1, 4, 0] = "Theater dialog...";
            KontextMenueTexte[1, 4, 1] = "Open the settings dialog";

            // Raumgrafik (PPMGlobals.Raumgrafik)
            RaumgrafikMenueTexte[0, 0, 0] = "Pinsel";
            RaumgrafikMenueTexte[0, 0, 1] = "Wände mit Farbverlaufspinsel";
            RaumgrafikMenueTexte[0, 1, 0] = "Muster";
            RaumgrafikMenueTexte[0, 1, 1] = "Wände mit Schraffurmuster";
            RaumgrafikMenueTexte[0, 2, 0] = "Farben";
            RaumgrafikMenueTexte[0, 2, 1] = "Wände mit linearem Farbverlauf";
            RaumgrafikMenueTexte[0, 3, 0] = "durchsichtig";
            RaumgrafikMenueTexte[0, 3, 1] = "Bildschirmhintergrund als Wandbild";
            RaumgrafikMenueTexte[0, 4, 0] = "keine";
            RaumgrafikMenueTexte[0, 4, 1] = "Keine Wandgrafik, nur Linien";

            RaumgrafikMenueTexte[1, 0, 0] = "Brush";
            RaumgrafikMenueTexte[1, 0, 1] = "Walls painted with a gradient brush";
            RaumgrafikMenueTexte[1, 1, 0] = "Pattern";
            RaumgrafikMenueTexte[1, 1, 1] = "Walls with a hatch pattern";
            RaumgrafikMenueTexte[1, 2, 0] = "Colours";
            RaumgrafikMenueTexte[1, 2, 1] = "Walls with a linear colour gradient";
            RaumgrafikMenueTexte[1, 3, 0] = "Transparent";
            RaumgrafikMenueTexte[1, 3, 1] = "Screen background used as wall picture";
            RaumgrafikMenueTexte[1, 4, 0] = "None";
            RaumgrafikMenueTexte[1, 4, 1] = "No wall graphics, lines only";

            // Zuschauerposition (Positionsmodus - 1)
            RaumpositionMenueTexte[0, 0, 0] = "Bildschirm";
            RaumpositionMenueTexte[0, 0, 1] = "Zuschauer vor dem Bildschirm";
            RaumpositionMenueTexte[0, 1, 0] = "Raummitte";
            RaumpositionMenueTexte[0, 1, 1] = "Zuschauer in der Raummitte";
            RaumpositionMenueTexte[0, 2, 0] = "Fahrstuhl";
            RaumpositionMenueTexte[0, 2, 1] = "Zuschauer fährt auf und ab (Maus/Mausrad)";
            RaumpositionMenueTexte[0, 3, 0] = "erster Ball";
            RaumpositionMenueTexte[0, 3, 1] = "Zuschauer fliegt mit dem ersten Ball";
            RaumpositionMenueTexte[0, 4, 0] = "Raumecke";
            RaumpositionMenueTexte[0, 4, 1] = "Zuschauer in einer Raumecke";

            RaumpositionMenueTexte[1, 0, 0] = "Screen";
            RaumpositionMenueTexte[1, 0, 1] = "Spectator in front of the screen";
            RaumpositionMenueTexte[1, 1, 0] = "Room centre";
            RaumpositionMenueTexte[1, 1, 1] = "Spectator in the centre of the room";
            RaumpositionMenueTexte[1, 2, 0] = "Elevator";
            RaumpositionMenueTexte[1, 2, 1] = "Spectator moves up and down (mouse/wheel)";
            RaumpositionMenueTexte[1, 3, 0] = "First ball";
            RaumpositionMenueTexte[1, 3, 1] = "Spectator rides with the first ball";
            RaumpositionMenueTexte[1, 4, 0] = "Room corner";
            RaumpositionMenueTexte[1, 4, 1] = "Spectator in a room corner";

            Sprachen_ergaenzen(PPMMenueTexte);
            Sprachen_ergaenzen(KontextMenueTexte);
            Sprachen_ergaenzen(RaumgrafikMenueTexte);
            Sprachen_ergaenzen(RaumpositionMenueTexte);
        }

        /// <summary>
        /// Ergänzt eine Tabelle [Sprache, Eintrag, Spalte]: eine leere Spalte 2 (F1-Hilfe) der
        /// Zeilen 0 und 1 übernimmt den Tooltip aus Spalte 1, danach übernehmen die Zeilen 2 bis 5
        /// (es, pt, it, fr) die englische Zeile, solange diese Sprachen noch nicht übersetzt sind.
        /// </summary>
        internal static void Sprachen_ergaenzen(string[,,] Tabelle)
        {
            for (int Eintrag = 0; Eintrag < Tabelle.GetLength(1); Eintrag++)
            {
                if (Tabelle.GetLength(2) > 2)
                    for (int Sprache = 0; Sprache < 2; Sprache++)
                        if (Tabelle[Sprache, Eintrag, 2] == null)
                            Tabelle[Sprache, Eintrag, 2] = Tabelle[Sprache, Eintrag, 1];
                for (int Sprache = 2; Sprache < 6; Sprache++)
                    for (int Spalte = 0; Spalte < Tabelle.GetLength(2); Spalte++)
                        Tabelle[Sprache, Eintrag, Spalte] = Tabelle[1, Eintrag, Spalte];
            }
        }
    }
}
