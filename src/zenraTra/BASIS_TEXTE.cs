using System;

namespace zenraTra
{
    // Texte des Basisprojekts; Zeile = Sprache - 1 (deutsch, englisch, spanisch, portugiesisch,
    // italienisch, französisch). Die Zeilen 2 bis 5 übernehmen die englischen Texte.
    [CLSCompliant(true)]
    public static class BASIS_TEXTE
    {
        // Meldungen: 0 Programmfehler, 1 Hinweis zur Wiederholung,
        // 2 Einstellungsdatei nicht lesbar, 3 Einstellungsdatei nicht schreibbar
        public static string[,] MessageBoxTexte = Sprachzeilen(new string[,]
        {
            {
                "Im Programm ist ein Fehler aufgetreten:",
                "Weitere Meldungen dieser Art werden nicht mehr angezeigt.",
                "Die Einstellungsdatei konnte nicht gelesen werden.",
                "Die Einstellungsdatei konnte nicht geschrieben werden."
            },
            {
                "An error occurred in the program:",
                "Further messages of this kind will not be shown again.",
                "The settings file could not be read.",
                "The settings file could not be written."
            }
        });

        // Basistexte: 0 Titel der Dateimeldungen, 1 Titel der Fehlermeldung,
        // 2 Statushinweis beim Laden der Klänge, 3 Statushinweis bereit
        public static string[,] BasisTexte = Sprachzeilen(new string[,]
        {
            { "Einstellungsdatei", "Programmfehler", "Klänge werden geladen...", "Bereit" },
            { "Settings file", "Program error", "Loading sounds...", "Ready" }
        });

        // Hauptmenü: 0 Programm-Menü (das Hilfe-Menü steht in HilfeMenueTexte)
        public static string[,] HauptMenueTexte = Sprachzeilen(new string[,]
        {
            { "&Programm" },
            { "&Program" }
        });

        // Programm-Menü: Text, Statuszeilen-Hilfe
        public static string[,,] ProgrammMenueTexte = Sprachzeilen(new string[,,]
        {
            { { "&Pause", "Animation anhalten oder fortsetzen" } },
            { { "&Pause", "Stop or continue the animation" } }
        });

        // Kontextmenü: Text, Statuszeilen-Hilfe
        public static string[,,] KontextMenueTexte = Sprachzeilen(new string[,,]
        {
            {
                { "Pause", "Animation anhalten oder fortsetzen" },
                { "Info...", "Programminformationen anzeigen" },
                { "Hilfe", "Hilfe anzeigen" },
                { "Beenden", "Programmfenster schließen" }
            },
            {
                { "Pause", "Stop or continue the animation" },
                { "About...", "Show the program information" },
                { "Help", "Show the help" },
                { "Exit", "Close the program window" }
            }
        });

        // Hilfe-Menü: 0 Menü selbst, 1 Inhalt, 2 Suchen, 3 Info
        public static string[,] HilfeMenueTexte = Sprachzeilen(new string[,]
        {
            { "&?", "&Hilfe", "&Suchen", "&Info..." },
            { "&?", "&Help", "&Search", "&About..." }
        });

        // deutsche und englische Zeile auf alle sechs Sprachen erweitern
        private static string[,] Sprachzeilen(string[,] Texte)
        {
            string[,] Tabelle = new string[6, Texte.GetLength(1)];
            for (int Sprache = 0; Sprache < 6; Sprache++)
                for (int i = 0; i < Texte.GetLength(1); i++)
                    Tabelle[Sprache, i] = Texte[Math.Min(Sprache, 1), i];
            return Tabelle;
        }

        private static string[,,] Sprachzeilen(string[,,] Texte)
        {
            string[,,] Tabelle = new string[6, Texte.GetLength(1), Texte.GetLength(2)];
            for (int Sprache = 0; Sprache < 6; Sprache++)
                for (int i = 0; i < Texte.GetLength(1); i++)
                    for (int k = 0; k < Texte.GetLength(2); k++)
                        Tabelle[Sprache, i, k] = Texte[Math.Min(Sprache, 1), i, k];
            return Tabelle;
        }
    }
}
