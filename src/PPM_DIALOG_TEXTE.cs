/*
 * Texte des Einstellungsdialogs: Tabelle[Sprache, Eintrag, Spalte] mit den Sprachzeilen
 * 0 Deutsch, 1 Englisch, 2 Spanisch, 3 Portugiesisch, 4 Italienisch und 5 Französisch. Spalte 0
 * ist die Beschriftung, Spalte 1 der Tooltip, Spalte 2 der F1-Hilfetext (mit der Hilfesprache
 * gelesen). Der Konstruktor füllt alle Zellen; wo kein eigener Hilfetext steht, gilt der Tooltip,
 * und die Zeilen 2 bis 5 übernehmen vorerst die englische Zeile.
 */
namespace PPM
{
    /// <summary> Zeilen von Grafik_Texte </summary>
    public enum Grafik_Texte_eins
    {
        /// <summary>
        /// Builds, in one constructor call, every string of the settings dialog as public
        /// multidimensional arrays indexed by language, entry and column. The two row enums name
        /// the rows of the two graphics tables; their members count up from 0 in the same order the
        /// constructor fills those rows. The two column enums give every label the value 0 and
        /// every tooltip the value 1, so they name column indices but add no new ones. The
        /// constructor first writes the German and English rows directly, then builds the axis and
        /// sound-theme tooltips in loops, then copies the English dialog texts into rows 2 to 5.
        /// Finally it passes each three-dimensional table to PPM_MENUE_TEXTE.Sprachen_ergaenzen; no
        /// member here writes to the arrays after that.
        /// </summary>
        Raumgrafik_Text, Objekte_Text, Fussball_Text, Kugel_Text, Handball_Text, Umgebungslicht_Text,
        Umgebungslichtsensor_Text
    }

    /// <summary> Spalten von Grafik_Texte: 0 Gruppen-/Kontrolltext, 1 Tooltip </summary>
    public enum Grafik_Texte_text_nr
    {
        /// <summary>
        /// Duplicate values are legal in a C# enum. Every name ending in _Grupptext equals 0 and
        /// every name ending in _Tooltiptext equals 1, so ToString on a cast column number returns
        /// just one of the names that share that value. Only the numeric value matters when
        /// indexing the third dimension.
        /// </summary>
        Raumgrafik_Grupptext = 0, Raumgrafik_Tooltiptext = 1,
        Objekte_Grupptext = 0, Objekte_Tooltiptext = 1,
        Fussball_Grupptext = 0, Fussball_Tooltiptext = 1,
        Kugel_Grupptext = 0, Kugel_Tooltiptext = 1,
        Handball_Grupptext = 0, Handball_Tooltiptext = 1,
        Umgebungslicht_Grupptext = 0, Umgebungslicht_Tooltiptext = 1,
        Umgebungslichtsensor_Grupptext = 0, Umgebungslichtsensor_Tooltiptext = 1
    }

    /// <summary> Zeilen von Grafik2_Texte (_Ri: Texte im Raumrotationsmodus) </summary>
    public enum Grafik2_Texte_eins
    {
        /// <summary>
        /// Each member's position is its row in Grafik2_Texte: Ballanzahl_Text is 0,
        /// Rotation_Ri_Text 5, Rotation_Text 12 and Raumrotation_Text 19, the last of the 20 rows.
        /// Inserting or reordering a member shifts every later row, and the constructor and the
        /// array size would have to follow.
        /// </summary>
        Ballanzahl_Text, Ballgroesse_Text, Ballgroesse_variabel_Text, Raumgroesse_Text, Formgroesse_Text,
        Rotation_Ri_Text, Umdrehungen_Ri_Text, Rotation_Ri_zufaellig_Text, Achsen_Ri_Text, X_Achse_Ri_Text,
        Y_Achse_Ri_Text, Z_Achse_Ri_Text, Rotation_Text, Umdrehungen_Text, Rotation_zufaellig_Text,
        Achsen_Text, X_Achse_Text, Y_Achse_Text, Z_Achse_Text, Raumrotation_Text
    }

    /// <summary> Spalten von Grafik2_Texte: 0 Gruppen-/Kontrolltext, 1 Tooltip </summary>
    public enum Grafik2_Texte_text_nr
    {
        /// <summary>
        /// As in Grafik_Texte_text_nr only 0 and 1 occur, because Grafik2_Texte has just two
        /// columns and no help column to name.
        /// </summary>
        Ballanzahl_Grupptext = 0, Ballanzahl_Tooltiptext = 1,
        Ballgroesse_Grupptext = 0, Ballgroesse_Tooltiptext = 1,
        Ballgroesse_variabel_Grupptext = 0, Ballgroesse_variabel_Tooltiptext = 1,
        Raumgroesse_Grupptext = 0, Raumgroesse_Tooltiptext = 1,
        Formgroesse_Grupptext = 0, Formgroesse_Tooltiptext = 1,
        Rotation_Ri_Grupptext = 0, Rotation_Ri_Tooltiptext = 1,
        Umdrehungen_Ri_Grupptext = 0, Umdrehungen_Ri_Tooltiptext = 1,
        Rotation_Ri_zufaellig_Grupptext = 0, Rotation_Ri_zufaellig_Tooltiptext = 1,
        Achsen_Ri_Grupptext = 0, Achsen_Ri_Tooltiptext = 1,
        X_Achse_Ri_Grupptext = 0, X_Achse_Ri_Tooltiptext = 1,
        Y_Achse_Ri_Grupptext = 0, Y_Achse_Ri_Tooltiptext = 1,
        Z_Achse_Ri_Grupptext = 0, Z_Achse_Ri_Tooltiptext = 1,
        Rotation_Grupptext = 0, Rotation_Tooltiptext = 1,
        Umdrehungen_Grupptext = 0, Umdrehungen_Tooltiptext = 1,
        Rotation_zufaellig_Grupptext = 0, Rotation_zufaellig_Tooltiptext = 1,
        Achsen_Grupptext = 0, Achsen_Tooltiptext = 1,
        X_Achse_Grupptext = 0, X_Achse_Tooltiptext = 1,
        Y_Achse_Grupptext = 0, Y_Achse_Tooltiptext = 1,
        Z_Achse_Grupptext = 0, Z_Achse_Tooltiptext = 1,
        Raumrotation_Grupptext = 0, Raumrotation_Tooltiptext = 1
    }

    /// <summary>
    /// Texte des Dialogs PPMOBILE_DIALOG; jede Dialoginstanz erzeugt sich ein eigenes Objekt.
    /// </summary>
    [System.CLSCompliant(true)]
    public class PPM_DIALOG_TEXTE
    {
        /// <summary> 0 Titel, 1 bis 6 Registerkarten, 7 Meldung "keine Hilfe" </summary>
        public string[,] Dialogtexte = new string[6, 8];
        /// <summary> OK, Abbrechen, Hilfe </summary>
        public string[,,] Buttontexte = new string[6, 3, 2];
        /// <summary>
        /// The third dimension of 3 adds column 2 for an F1 help text; this constructor writes one
        /// only for rows 1 and 6.
        /// </summary>
        public string[,,] Programm_Texte = new string[6, 12, 3];
        /// <summary>
        /// Sixteen rows; the constructor writes a help text in column 2 only for row 0.
        /// </summary>
        public string[,,] Basis_Texte = new string[6, 16, 3];
        /// <summary>
        /// Declared with a help column, but the constructor writes only columns 0 and 1 for this
        /// page.
        /// </summary>
        public string[,,] Basis2_Texte = new string[6, 12, 3];
        /// <summary>
        /// The 7 rows match the seven members of Grafik_Texte_eins. There are only two columns, so
        /// indexing with column 2 would throw IndexOutOfRangeException.
        /// </summary>
        public string[,,] Grafik_Texte = new string[6, 7, 2];
        /// <summary>
        /// The 20 rows match Grafik2_Texte_eins. Rows 5 to 11 and 12 to 18 form two parallel blocks
        /// of seven, each ending in an X, a Y and a Z axis row.
        /// </summary>
        public string[,,] Grafik2_Texte = new string[6, 20, 2];
        /// <summary> Zeile = Nummer der Klangschaltfläche (0 Gruppe, 15 Klang aus, 16 3D-Klang) </summary>
        public string[,,] Klang_Texte = new string[6, 17, 2];

        /// <summary>
        /// Fills the tables in a fixed order: explicit German and English cells first, then the
        /// loops that derive cells from them, then the copies for the remaining languages. Later
        /// steps read cells written earlier, so the explicit assignments must stay ahead of the
        /// loops that use them.
        /// </summary>
        public PPM_DIALOG_TEXTE()
        {
            // Titel und Registerkarten
            Dialogtexte[0, 0] = "Einstellungen";
            // Indices 1 to 6 run in the same order as the page sections filled below: Programm,
            // Basis, Basis 2, Grafik, Grafik 2, Klang.
            Dialogtexte[0, 1] = "Programm";
            Dialogtexte[0, 2] = "Basis";
            Dialogtexte[0, 3] = "Basis 2";
            Dialogtexte[0, 4] = "Grafik";
            Dialogtexte[0, 5] = "Grafik 2";
            Dialogtexte[0, 6] = "Klang";
            // Index 7 is a message, not a tab; the escaped quotes put the button name in literal
            // double quotes.
            Dialogtexte[0, 7] = "Für dieses Element ist keine Hilfe vorhanden. Bitte die Schaltfläche \"Hilfe\" benutzen.";

            // English row; near the end of the constructor, rows 2 to 5 receive these same string
            // objects.
            Dialogtexte[1, 0] = "Settings";
            Dialogtexte[1, 1] = "Program";
            Dialogtexte[1, 2] = "Basics";
            Dialogtexte[1, 3] = "Basics 2";
            Dialogtexte[1, 4] = "Graphics";
            Dialogtexte[1, 5] = "Graphics 2";
            Dialogtexte[1, 6] = "Sound";
            Dialogtexte[1, 7] = "No help is available for this element. Please use the \"Help\" button.";

            // Schaltflächen
            Buttontexte[0, 0, 0] = "OK";
            // Column 0 is the button caption and column 1 its tooltip; Buttontexte has no help
            // column.
            Buttontexte[0, 0, 1] = "Einstellungen übernehmen und schließen";
            Buttontexte[0, 1, 0] = "Abbrechen";
            Buttontexte[0, 1, 1] = "Änderungen verwerfen und schließen";
            Buttontexte[0, 2, 0] = "Hilfe";
            Buttontexte[0, 2, 1] = "Hilfe zur aktuellen Seite";

            Buttontexte[1, 0, 0] = "OK";
            Buttontexte[1, 0, 1] = "Apply settings and close";
            Buttontexte[1, 1, 0] = "Cancel";
            Buttontexte[1, 1, 1] = "Discard changes and close";
            Buttontexte[1, 2, 0] = "Help";
            Buttontexte[1, 2, 1] = "Help for the current page";

            // Seite Programm
            Programm_Texte[0, 0, 0] = "Pause / Start";
            Programm_Texte[0, 0, 1] = "Animation anhalten/fortsetzen";
            Programm_Texte[0, 1, 0] = "Aufrufe / s";
            Programm_Texte[0, 1, 1] = "Animationsaufrufe pro Sekunde";
            // Joining two string literals with + is a constant expression in C#, so splitting the
            // text across lines costs nothing at run time. Row 1 is one of only two rows on this
            // page with a help text.
            Programm_Texte[0, 1, 2] = "Zeigt die gemessenen Aufrufe pro Sekunde. Der Schieberegler stellt die " +
            "Wartezeit je Aufruf (0-25 ms) ein; bei \"synchronisiert\" ist er gesperrt.";
            Programm_Texte[0, 2, 0] = "über...";
            Programm_Texte[0, 2, 1] = "Informationen über das Programm";
            Programm_Texte[0, 3, 0] = "Ausgabemodus";
            Programm_Texte[0, 3, 1] = "Art der Grafikausgabe";
            Programm_Texte[0, 4, 0] = "Bitmap";
            Programm_Texte[0, 4, 1] = "Ausgabe über eine Zwischenbitmap";
            Programm_Texte[0, 5, 0] = "Bildschirm";
            Programm_Texte[0, 5, 1] = "Direkte Ausgabe auf den Bildschirm";
            Programm_Texte[0, 6, 0] = "Druckerbitmap";
            Programm_Texte[0, 6, 1] = "Ausgabe über die Basisbitmap";
            // The second and last help text of this page; the other rows leave column 2 null here.
            Programm_Texte[0, 6, 2] = "Jedes Bild wird vollständig in der Basisbitmap aufgebaut; " +
            "bei Raumrotation wird dieser Modus automatisch gewählt.";
            Programm_Texte[0, 7, 0] = "int-Arithmetik";
            Programm_Texte[0, 7, 1] = "Ganzzahlige Berechnung der 3D-Objekte (schneller)";
            Programm_Texte[0, 8, 0] = "synchronisiert";
            Programm_Texte[0, 8, 1] = "Ausgabe mit dem Bildrücklauf synchronisieren";
            Programm_Texte[0, 9, 0] = "Reaktionsspiel!";
            Programm_Texte[0, 9, 1] = "Bälle mit dem Blocker (Maus) abwehren";
            Programm_Texte[0, 10, 0] = "Laden...";
            Programm_Texte[0, 10, 1] = "Einstellungen aus *.ppm-Datei laden";
            Programm_Texte[0, 11, 0] = "Speichern...";
            Programm_Texte[0, 11, 1] = "Einstellungen in *.ppm-Datei speichern";

            // English row 1 mirrors row 0 cell by cell, including both help cells, so the two
            // languages have the same filled positions.
            Programm_Texte[1, 0, 0] = "Pause / Start";
            Programm_Texte[1, 0, 1] = "Pause or resume the animation";
            Programm_Texte[1, 1, 0] = "Calls / s";
            Programm_Texte[1, 1, 1] = "Animation calls per second";
            Programm_Texte[1, 1, 2] = "Shows the measured calls per second. The scroll bar sets the wait " +
            "time per call (0-25 ms); it is locked while \"synchronized\" is on.";
            Programm_Texte[1, 2, 0] = "About...";
            Programm_Texte[1, 2, 1] = "Information about the program";
            Programm_Texte[1, 3, 0] = "Output mode";
            Programm_Texte[1, 3, 1] = "How graphics are output";
            Programm_Texte[1, 4, 0] = "Bitmap";
            Programm_Texte[1, 4, 1] = "Output via an off-screen bitmap";
            Programm_Texte[1, 5, 0] = "Screen";
            Programm_Texte[1, 5, 1] = "Direct output to the screen";
            Programm_Texte[1, 6, 0] = "Printer bitmap";
            Programm_Texte[1, 6, 1] = "Output via the base bitmap";
            Programm_Texte[1, 6, 2] = "Each frame is built completely in the base bitmap; " +
            "room rotation selects this mode automatically.";
            Programm_Texte[1, 7, 0] = "int arithmetic";
            Programm_Texte[1, 7, 1] = "Integer maths for the 3D objects (faster)";
            Programm_Texte[1, 8, 0] = "synchronized";
            Programm_Texte[1, 8, 1] = "Synchronize output with the vertical retrace";
            Programm_Texte[1, 9, 0] = "Reaction game!";
            Programm_Texte[1, 9, 1] = "Fend off the balls with the mouse-driven blocker";
            Programm_Texte[1, 10, 0] = "Load...";
            Programm_Texte[1, 10, 1] = "Load settings from a *.ppm file";
            Programm_Texte[1, 11, 0] = "Save...";
            Programm_Texte[1, 11, 1] = "Save settings to a *.ppm file";

            // Seite Basis (Zeilen nicht in der Reihenfolge der Kontrollen)
            Basis_Texte[0, 0, 0] = "Ballbewegung";
            // The range 0-12 is only text in the tooltip; nothing in this class checks it.
            Basis_Texte[0, 0, 1] = "Geschwindigkeit der Bälle (0-12)";
            // The only help text on the Basis page.
            Basis_Texte[0, 0, 2] = "0 = Stillstand, 12 = am schnellsten";
            Basis_Texte[0, 1, 0] = "impulsiv";
            Basis_Texte[0, 1, 1] = "Zusammenstöße geben den Bällen neuen Schwung";
            Basis_Texte[0, 2, 0] = "Schwerkraft";
            Basis_Texte[0, 2, 1] = "Bälle fallen nach unten";
            Basis_Texte[0, 3, 0] = "dynamisch";
            Basis_Texte[0, 3, 1] = "Bewegungskennlinie dynamisch anwenden";
            Basis_Texte[0, 4, 0] = "linear";
            Basis_Texte[0, 4, 1] = "lineare Tiefpasswirkung";
            Basis_Texte[0, 5, 0] = "tanzend";
            Basis_Texte[0, 5, 1] = "Klang nur bei Kraftänderung";
            Basis_Texte[0, 6, 0] = "exponent.";
            Basis_Texte[0, 6, 1] = "wie zunehmende Anziehungskraft";
            Basis_Texte[0, 7, 0] = "Zuhörerposition";
            Basis_Texte[0, 7, 1] = "Position des Zuhörers für den 3D-Klang";
            Basis_Texte[0, 8, 0] = "Zuschauerposition";
            Basis_Texte[0, 8, 1] = "Position von Zuschauer und Zuhörer";
            Basis_Texte[0, 9, 0] = "Bildschirm";
            Basis_Texte[0, 9, 1] = "vor dem Bildschirm";
            Basis_Texte[0, 10, 0] = "Raummitte";
            Basis_Texte[0, 10, 1] = "in der Raummitte";
            Basis_Texte[0, 11, 0] = "Fahrstuhl";
            Basis_Texte[0, 11, 1] = "fährt auf und ab (Maus/Mausrad)";
            Basis_Texte[0, 12, 0] = "erster Ball";
            Basis_Texte[0, 12, 1] = "fliegt mit dem ersten Ball";
            Basis_Texte[0, 13, 0] = "Showablauf";
            Basis_Texte[0, 13, 1] = "Raum aus der Zuschauerposition zeigen";
            // Row 14 is a low-pass option like row 4, and row 15 a position like rows 9 and 10,
            // yet both come last. A control must therefore find its text by row number, not by
            // position in the list.
            Basis_Texte[0, 14, 0] = "sinus";
            Basis_Texte[0, 14, 1] = "Sinus-Tiefpass (nur Y-Bewegung)";
            Basis_Texte[0, 15, 0] = "Raumecke";
            Basis_Texte[0, 15, 1] = "in einer Raumecke";

            // English row of the Basis page, with the same single help cell in row 0.
            Basis_Texte[1, 0, 0] = "Ball movement";
            Basis_Texte[1, 0, 1] = "Speed of the balls (0-12)";
            Basis_Texte[1, 0, 2] = "0 = standstill, 12 = fastest";
            Basis_Texte[1, 1, 0] = "impulsive";
            Basis_Texte[1, 1, 1] = "Collisions give the balls new momentum";
            Basis_Texte[1, 2, 0] = "Gravity";
            Basis_Texte[1, 2, 1] = "Balls fall downwards";
            Basis_Texte[1, 3, 0] = "dynamic";
            Basis_Texte[1, 3, 1] = "Apply the motion curve dynamically";
            Basis_Texte[1, 4, 0] = "linear";
            Basis_Texte[1, 4, 1] = "Linear low-pass effect";
            Basis_Texte[1, 5, 0] = "dancing";
            Basis_Texte[1, 5, 1] = "Sound only when the force changes";
            Basis_Texte[1, 6, 0] = "exponent.";
            Basis_Texte[1, 6, 1] = "Like an increasing attraction";
            Basis_Texte[1, 7, 0] = "Listener position";
            Basis_Texte[1, 7, 1] = "Listener position for 3D sound";
            Basis_Texte[1, 8, 0] = "Spectator position";
            Basis_Texte[1, 8, 1] = "Spectator and listener position";
            Basis_Texte[1, 9, 0] = "Screen";
            Basis_Texte[1, 9, 1] = "In front of the screen";
            Basis_Texte[1, 10, 0] = "Room centre";
            Basis_Texte[1, 10, 1] = "In the centre of the room";
            Basis_Texte[1, 11, 0] = "Elevator";
            Basis_Texte[1, 11, 1] = "Moves up and down (mouse/wheel)";
            Basis_Texte[1, 12, 0] = "First ball";
            Basis_Texte[1, 12, 1] = "Rides with the first ball";
            Basis_Texte[1, 13, 0] = "Show sequence";
            Basis_Texte[1, 13, 1] = "Show the room from the spectator position";
            Basis_Texte[1, 14, 0] = "sine";
            Basis_Texte[1, 14, 1] = "Sine low-pass (Y movement only)";
            Basis_Texte[1, 15, 0] = "Room corner";
            Basis_Texte[1, 15, 1] = "In a room corner";

            // Seite Basis 2
            Basis2_Texte[0, 0, 0] = "Schwerkraftfaktor";
            Basis2_Texte[0, 0, 1] = "Stärke der Schwerkraft (1-99)";
            Basis2_Texte[0, 1, 0] = "Spielstand";
            Basis2_Texte[0, 1, 1] = "Stand im Reaktionsspiel";
            // Rows 2 and 3 label the high and current ball counts that sit beside the score in row
            // 1.
            Basis2_Texte[0, 2, 0] = "Hoch";
            Basis2_Texte[0, 2, 1] = "Höchste erreichte Ballanzahl";
            Basis2_Texte[0, 3, 0] = "aktuell";
            Basis2_Texte[0, 3, 1] = "Aktuelle Ballanzahl";
            Basis2_Texte[0, 4, 0] = "Ballanordnung";
            Basis2_Texte[0, 4, 1] = "Startaufstellung der Bälle";
            Basis2_Texte[0, 5, 0] = "zufällig";
            Basis2_Texte[0, 5, 1] = "zufällig versetzt";
            Basis2_Texte[0, 6, 0] = "waagerecht";
            Basis2_Texte[0, 6, 1] = "in einer Horizontalebene";
            Basis2_Texte[0, 7, 0] = "senkrecht";
            Basis2_Texte[0, 7, 1] = "senkrecht stehend (Paternoster)";
            Basis2_Texte[0, 8, 0] = "diagonal";
            Basis2_Texte[0, 8, 1] = "zur Raumecke verdreht";
            Basis2_Texte[0, 9, 0] = "Bewegungsrichtung";
            Basis2_Texte[0, 9, 1] = "Richtungsvektor X/Y/Z (-16..16)";
            // The label "zufällig" occurs twice, in row 5 for the arrangement group and in row 10
            // for the direction group; each row has its own tooltip.
            Basis2_Texte[0, 10, 0] = "zufällig";
            Basis2_Texte[0, 10, 1] = "zufällige Startrichtung";
            Basis2_Texte[0, 11, 0] = "Beschleunigungssensor";
            Basis2_Texte[0, 11, 1] = "Richtung über den Beschleunigungssensor";

            // English row; the ranges 1-99 and -16..16 are only described in the tooltips and are
            // not enforced here.
            Basis2_Texte[1, 0, 0] = "Gravity factor";
            Basis2_Texte[1, 0, 1] = "Strength of gravity (1-99)";
            Basis2_Texte[1, 1, 0] = "Score";
            Basis2_Texte[1, 1, 1] = "Reaction game score";
            Basis2_Texte[1, 2, 0] = "High";
            Basis2_Texte[1, 2, 1] = "Highest number of balls reached";
            Basis2_Texte[1, 3, 0] = "current";
            Basis2_Texte[1, 3, 1] = "Current number of balls";
            Basis2_Texte[1, 4, 0] = "Ball arrangement";
            Basis2_Texte[1, 4, 1] = "Starting arrangement of the balls";
            Basis2_Texte[1, 5, 0] = "random";
            Basis2_Texte[1, 5, 1] = "Randomly scattered";
            Basis2_Texte[1, 6, 0] = "horizontal";
            Basis2_Texte[1, 6, 1] = "In one horizontal plane";
            Basis2_Texte[1, 7, 0] = "vertical";
            Basis2_Texte[1, 7, 1] = "Standing upright (paternoster)";
            Basis2_Texte[1, 8, 0] = "diagonal";
            Basis2_Texte[1, 8, 1] = "Turned towards the room corner";
            Basis2_Texte[1, 9, 0] = "Direction of motion";
            Basis2_Texte[1, 9, 1] = "Direction vector X/Y/Z (-16..16)";
            Basis2_Texte[1, 10, 0] = "random";
            Basis2_Texte[1, 10, 1] = "Random start direction";
            Basis2_Texte[1, 11, 0] = "Acceleration sensor";
            Basis2_Texte[1, 11, 1] = "Direction from the acceleration sensor";

            // Seite Grafik (die Raumgrafik-Schaltflächen lesen RaumgrafikMenueTexte)
            Grafik_Texte[0, 0, 0] = "Raumgrafik";
            Grafik_Texte[0, 0, 1] = "Gestaltung der Showraumwände";
            Grafik_Texte[0, 1, 0] = "3D-Objekte";
            Grafik_Texte[0, 1, 1] = "Welche Ballarten erscheinen";
            // A chained assignment evaluates from right to left and stores one string in both
            // cells, so each ball-type checkbox repeats its label as its tooltip.
            Grafik_Texte[0, 2, 0] = Grafik_Texte[0, 2, 1] = "Fußbälle";
            Grafik_Texte[0, 3, 0] = Grafik_Texte[0, 3, 1] = "Kugeln";
            Grafik_Texte[0, 4, 0] = Grafik_Texte[0, 4, 1] = "Handbälle";
            Grafik_Texte[0, 5, 0] = "Umgebungslicht";
            Grafik_Texte[0, 5, 1] = "Umgebungshelligkeit (100 = normal)";
            Grafik_Texte[0, 6, 0] = "Sensor";
            Grafik_Texte[0, 6, 1] = "Umgebungslichtsensor verwenden";

            // English counterpart; rows 2 to 4 again share one string between label and tooltip.
            Grafik_Texte[1, 0, 0] = "Room graphics";
            Grafik_Texte[1, 0, 1] = "Style of the showroom walls";
            Grafik_Texte[1, 1, 0] = "3D objects";
            Grafik_Texte[1, 1, 1] = "Which kinds of ball appear";
            Grafik_Texte[1, 2, 0] = Grafik_Texte[1, 2, 1] = "Footballs";
            Grafik_Texte[1, 3, 0] = Grafik_Texte[1, 3, 1] = "Spheres";
            Grafik_Texte[1, 4, 0] = Grafik_Texte[1, 4, 1] = "Handballs";
            Grafik_Texte[1, 5, 0] = "Ambient light";
            Grafik_Texte[1, 5, 1] = "Ambient brightness (100 = normal)";
            Grafik_Texte[1, 6, 0] = "Sensor";
            Grafik_Texte[1, 6, 1] = "Use the ambient light sensor";

            // Seite Grafik 2 (Zeilen 5 bis 11 im Raumrotationsmodus, 12 bis 18 sonst)
            Grafik2_Texte[0, 0, 0] = "Ballanzahl";
            Grafik2_Texte[0, 0, 1] = "Anzahl der Bälle";
            Grafik2_Texte[0, 1, 0] = "Ballgröße";
            Grafik2_Texte[0, 1, 1] = "Größenfaktor der Bälle";
            Grafik2_Texte[0, 2, 0] = "variabel";
            Grafik2_Texte[0, 2, 1] = "unterschiedlich große Bälle";
            Grafik2_Texte[0, 3, 0] = "Raumgröße";
            Grafik2_Texte[0, 3, 1] = "Breite X, Höhe Y, Tiefe Z (1-25)";
            Grafik2_Texte[0, 4, 0] = "Formgröße";
            Grafik2_Texte[0, 4, 1] = "Breite/Höhe folgen dem Fenster";
            Grafik2_Texte[0, 5, 0] = "Raumrotation";
            Grafik2_Texte[0, 5, 1] = "Drehung des Showraums";
            Grafik2_Texte[0, 6, 0] = "U / 8s";
            Grafik2_Texte[0, 6, 1] = "Raumumdrehungen je 8 Sekunden";
            Grafik2_Texte[0, 7, 0] = "impulsiv";
            Grafik2_Texte[0, 7, 1] = "Wände geben den Bällen Schwung";
            Grafik2_Texte[0, 8, 0] = "Raumachsen";
            Grafik2_Texte[0, 8, 1] = "Achsen der Raumdrehung";
            // The jump from row 8 to row 12 is deliberate: rows 9 to 11 are the room axes, which
            // the loop writes.
            Grafik2_Texte[0, 12, 0] = "Rotation";
            Grafik2_Texte[0, 12, 1] = "Eigenrotation der Bälle";
            Grafik2_Texte[0, 13, 0] = "U / 4s";
            Grafik2_Texte[0, 13, 1] = "Ballumdrehungen je 4 Sekunden";
            Grafik2_Texte[0, 14, 0] = "zufällig";
            Grafik2_Texte[0, 14, 1] = "zufällige Drehgeschwindigkeit";
            Grafik2_Texte[0, 15, 0] = "Achsen";
            Grafik2_Texte[0, 15, 1] = "Drehachsen der Bälle";
            // Row 19 is the separate Raumrotation_Text entry, distinct from row 5
            // (Rotation_Ri_Text), although both carry the same label.
            Grafik2_Texte[0, 19, 0] = "Raumrotation";
            Grafik2_Texte[0, 19, 1] = "Alternierende Rotation des Showraums (schaltet Showablauf ein)";

            // English row; label and tooltip of row 0 happen to be the same text.
            Grafik2_Texte[1, 0, 0] = "Number of balls";
            Grafik2_Texte[1, 0, 1] = "Number of balls";
            Grafik2_Texte[1, 1, 0] = "Ball size";
            Grafik2_Texte[1, 1, 1] = "Size factor of the balls";
            Grafik2_Texte[1, 2, 0] = "variable";
            Grafik2_Texte[1, 2, 1] = "Balls of different sizes";
            Grafik2_Texte[1, 3, 0] = "Room size";
            Grafik2_Texte[1, 3, 1] = "Width X, height Y, depth Z (1-25)";
            Grafik2_Texte[1, 4, 0] = "Window size";
            Grafik2_Texte[1, 4, 1] = "Width/height follow the window";
            Grafik2_Texte[1, 5, 0] = "Room rotation";
            Grafik2_Texte[1, 5, 1] = "Rotation of the showroom";
            Grafik2_Texte[1, 6, 0] = "Rev / 8s";
            Grafik2_Texte[1, 6, 1] = "Room revolutions per 8 seconds";
            Grafik2_Texte[1, 7, 0] = "impulsive";
            Grafik2_Texte[1, 7, 1] = "Walls push the balls";
            Grafik2_Texte[1, 8, 0] = "Room axes";
            Grafik2_Texte[1, 8, 1] = "Axes of the room rotation";
            Grafik2_Texte[1, 12, 0] = "Rotation";
            Grafik2_Texte[1, 12, 1] = "Spin of the balls";
            Grafik2_Texte[1, 13, 0] = "Rev / 4s";
            Grafik2_Texte[1, 13, 1] = "Ball revolutions per 4 seconds";
            Grafik2_Texte[1, 14, 0] = "random";
            Grafik2_Texte[1, 14, 1] = "Random spin speed";
            Grafik2_Texte[1, 15, 0] = "Axes";
            Grafik2_Texte[1, 15, 1] = "Spin axes of the balls";
            Grafik2_Texte[1, 19, 0] = "Room rotation";
            Grafik2_Texte[1, 19, 1] = "Alternating showroom rotation (turns the show sequence on)";

            // Achsen X, Y, Z: Zeilen 9 bis 11 (Raum) und 16 bis 18 (Bälle)
            for (int Achse = 0; Achse < 3; Achse++)
            {
                // Substring(Achse, 1) takes one character, so Achse 0, 1 and 2 give "X", "Y" and
                // "Z". A loop bound above 3 would exceed the string length and make Substring
                // throw ArgumentOutOfRangeException.
                string Name = "XYZ".Substring(Achse, 1);
                // Axis letters are the same in both languages, so the chained assignment stores
                // one string object in both language rows.
                Grafik2_Texte[0, 9 + Achse, 0] = Grafik2_Texte[1, 9 + Achse, 0] = Name;
                // For Achse = 1 this writes row 10 as "Raum dreht um die Y-Achse"; the lines after
                // it give row 17 the label "Y" and the tooltip "Drehung um die Y-Achse".
                Grafik2_Texte[0, 9 + Achse, 1] = "Raum dreht um die " + Name + "-Achse";
                Grafik2_Texte[1, 9 + Achse, 1] = "Room turns about the " + Name + " axis";
                Grafik2_Texte[0, 16 + Achse, 0] = Grafik2_Texte[1, 16 + Achse, 0] = Name;
                Grafik2_Texte[0, 16 + Achse, 1] = "Drehung um die " + Name + "-Achse";
                Grafik2_Texte[1, 16 + Achse, 1] = "Spin about the " + Name + " axis";
            }

            // Seite Klang (Zeile = Nummer der Schaltfläche)
            Klang_Texte[0, 0, 0] = "Klangthema";
            // Rows 0 and 16 get explicit tooltips. Rows 1 to 15 receive only their labels here;
            // their tooltips come from the loop below.
            Klang_Texte[0, 0, 1] = "Geräuschkulisse der Bälle";
            Klang_Texte[0, 1, 0] = "Raum";
            Klang_Texte[0, 2, 0] = "Tastatur";
            Klang_Texte[0, 3, 0] = "Urwald";
            Klang_Texte[0, 4, 0] = "Meer im Sturm";
            Klang_Texte[0, 5, 0] = "Billard";
            Klang_Texte[0, 6, 0] = "Psycho";
            Klang_Texte[0, 7, 0] = "Orchester";
            Klang_Texte[0, 8, 0] = "Klavier";
            Klang_Texte[0, 9, 0] = "Geige/Gitarre";
            Klang_Texte[0, 10, 0] = "Wald";
            Klang_Texte[0, 11, 0] = "Bauernhof";
            Klang_Texte[0, 12, 0] = "Glocken";
            Klang_Texte[0, 13, 0] = "Natur";
            Klang_Texte[0, 14, 0] = "Wilder Westen";
            Klang_Texte[0, 15, 0] = "Klang aus";
            Klang_Texte[0, 16, 0] = "3D-Klang";
            Klang_Texte[0, 16, 1] = "räumlicher Klang";

            // English labels for the same button numbers; the loop below prefixes them with "Sound
            // theme ".
            Klang_Texte[1, 0, 0] = "Sound theme";
            Klang_Texte[1, 0, 1] = "Sounds of the balls";
            Klang_Texte[1, 1, 0] = "Room";
            Klang_Texte[1, 2, 0] = "Keyboard";
            Klang_Texte[1, 3, 0] = "Jungle";
            Klang_Texte[1, 4, 0] = "Stormy sea";
            Klang_Texte[1, 5, 0] = "Billiards";
            Klang_Texte[1, 6, 0] = "Psycho";
            Klang_Texte[1, 7, 0] = "Orchestra";
            Klang_Texte[1, 8, 0] = "Piano";
            Klang_Texte[1, 9, 0] = "Violin/Guitar";
            Klang_Texte[1, 10, 0] = "Forest";
            Klang_Texte[1, 11, 0] = "Farm";
            Klang_Texte[1, 12, 0] = "Bells";
            Klang_Texte[1, 13, 0] = "Nature";
            Klang_Texte[1, 14, 0] = "Wild West";
            Klang_Texte[1, 15, 0] = "Sound off";
            Klang_Texte[1, 16, 0] = "3D sound";
            Klang_Texte[1, 16, 1] = "Spatial sound";

            // Tooltip der Klangschaltflächen: "Klangthema <Name>"
            for (int Knopf = 1; Knopf <= 15; Knopf++)
            {
                // Reads the labels set above, so this loop must follow the label blocks. Row 3
                // becomes "Klangthema Urwald" and row 15 "Klangthema Klang aus". If a label were
                // still null, C# concatenation would treat it as empty and leave just "Klangthema
                // ".
                Klang_Texte[0, Knopf, 1] = "Klangthema " + Klang_Texte[0, Knopf, 0];
                Klang_Texte[1, Knopf, 1] = "Sound theme " + Klang_Texte[1, Knopf, 0];
            }

            // Hilfetexte aus den Tooltips, Zeilen 2 bis 5 aus der englischen Zeile
            for (int Sprache = 2; Sprache < 6; Sprache++)
                for (int Nr = 0; Nr < Dialogtexte.GetLength(1); Nr++)
                    Dialogtexte[Sprache, Nr] = Dialogtexte[1, Nr];
            // The loop above copies only Dialogtexte, whose GetLength(1) is 8, so each of the 8
            // cells in rows 2 to 5 refers to the English string. The seven three-dimensional
            // tables are passed here only once their German and English rows, including the
            // derived tooltips, are complete. Arrays are reference types, so anything the method
            // writes into them shows through this object's fields.
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Buttontexte);
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Programm_Texte);
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Basis_Texte);
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Basis2_Texte);
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Grafik_Texte);
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Grafik2_Texte);
            // Klang_Texte is passed last, after its tooltip loop has filled rows 1 to 15.
            PPM_MENUE_TEXTE.Sprachen_ergaenzen(Klang_Texte);
        }
    }
}
