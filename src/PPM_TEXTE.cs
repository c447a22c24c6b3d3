/*
 * Fills four static string tables in which the first index picks a language and the second picks
 * one message, so a caller reads Table[language, message]. The rows are 0 German, 1 English, 2
 * Spanish, 3 Portuguese, 4 Italian and 5 French. The instance constructor is the only code here
 * that writes them, and it assigns every cell in turn. Because the tables are static, any code
 * that reads them after one PPM_TEXTE has been built sees all six languages at once. A cell read
 * before any construction is null, and each further construction writes the same strings again.
 * The limit messages contain %u markers that the reading code must replace.
 */
namespace PPM
{
    [System.CLSCompliant(true)]
    public class PPM_TEXTE : PPM_MENUE_TEXTE
    {
        public PPM_TEXTE()
        {
            // Column 0 is the title, and it is identical in all six rows, so a change of language
            // never changes it.
            ProjektTexte[0, 0] = "Perpetuum mobile";
            // Column 1 joins its parts with Environment.NewLine, which is "\r\n" on Windows, and
            // two of them leave one blank line between the description and the shop hint. The
            // message box texts further down break lines with a bare "\n" instead.
            ProjektTexte[0, 1] = "" +
            "Grafikanimation mit bewegten Bällen " +
            "und einem rotierenden Showraum!" + System.Environment.NewLine +
            System.Environment.NewLine +
            "Bitte besuchen Sie unseren Download-Shop und unsere Seite " +
            "für Entwickler auf www.shop.example";
            // Columns 2, 3 and 4 hold the ready, trial-version and initialized status lines. Every
            // row keeps this order, so a column number means the same message whatever the
            // language.
            ProjektTexte[0, 2] = "Perpetuum mobile bereit...";
            ProjektTexte[0, 3] = "Perpetuum mobile (Testversion)";
            ProjektTexte[0, 4] = "Perpetuum mobile initialisiert...";
            // Row 1 repeats the layout of row 0 in English, and rows 2 to 5 follow the same
            // pattern. A new column has to be filled in all six rows, or that cell stays null for
            // the languages that were skipped.
            ProjektTexte[1, 0] = "Perpetuum mobile";
            ProjektTexte[1, 1] = "" +
            "Graphics animation with moving balls " +
            "and a rotating showroom!" + System.Environment.NewLine +
            System.Environment.NewLine +
            "Please visit our Download-Shop and our side for developers " +
            "on www.shop.example";
            ProjektTexte[1, 2] = "Perpetuum mobile ready...";
            ProjektTexte[1, 3] = "Perpetuum mobile (Trial version)";
            ProjektTexte[1, 4] = "Perpetuum mobile initialized...";
            ProjektTexte[2, 0] = "Perpetuum mobile";
            ProjektTexte[2, 1] = "" +
            "La animación de los gráficos con las pelotas mudanza " +
            "y un showroom rotativo!" + System.Environment.NewLine +
            System.Environment.NewLine +
            "Por favor visite nuestro Descargar-tienda y nuestro lado para diseñadores " +
            "en www.shop.example";
            ProjektTexte[2, 2] = "Perpetuum mobile dispuesto...";
            ProjektTexte[2, 3] = "Perpetuum mobile (Versión de prueba)";
            ProjektTexte[2, 4] = "Perpetuum mobile inicializado...";
            ProjektTexte[3, 0] = "Perpetuum mobile";
            ProjektTexte[3, 1] = "" +
            "Animação de gráficos com bolas comoventes " +
            "e um showroom rotativo!" + System.Environment.NewLine +
            System.Environment.NewLine +
            "Por favor visita nosso Baixar-loja e nosso lado para fomentador " +
            "em www.shop.example";
            ProjektTexte[3, 2] = "Perpetuum mobile disposto...";
            ProjektTexte[3, 3] = "Perpetuum mobile (Versão de teste)";
            ProjektTexte[3, 4] = "Perpetuum mobile inicializado...";
            ProjektTexte[4, 0] = "Perpetuum mobile";
            ProjektTexte[4, 1] = "" +
            "L'animazione grafica con palle commoventi " +
            "e uno showroom rotante!" + System.Environment.NewLine +
            System.Environment.NewLine +
            "Per favore visiti nostro Scarica-negozio e nostro lato " +
            "per sviluppatore su www.shop.example";
            ProjektTexte[4, 2] = "Perpetuum mobile disposto...";
            ProjektTexte[4, 3] = "Perpetuum mobile (Versione di prova)";
            ProjektTexte[4, 4] = "Perpetuum mobile inizializzato...";
            ProjektTexte[5, 0] = "Perpetuum mobile";
            ProjektTexte[5, 1] = "" +
            "Animation graphique avec les balles en mouvement et " +
            "une salle d'exposition tournante!" + System.Environment.NewLine +
            System.Environment.NewLine +
            "S'il vous plaît visite notre Téléchargez le magasin et " +
            "notre côté pour développeurs sur www.shop.example";
            ProjektTexte[5, 2] = "Perpetuum mobile prêt...";
            ProjektTexte[5, 3] = "Perpetuum mobile (Version d'essai)";
            ProjektTexte[5, 4] = "Perpetuum mobile initialisé...";

            // MessageBoxTexte column 0 asks the user to open a help page under HTMLHelp. Only the
            // language folder in the path differs between rows.
            MessageBoxTexte[0, 0] =
            "Bitte öffnen Sie mit dem Internet Explorer die\n" +
            "HTML-Datei 'HTMLHelp/Deutsch/ppmo06lj.htm'.";

            MessageBoxTexte[0, 1] = "frei";

            // Column 2 announces that the show sequence and the acceleration sensor are stopped
            // for the reaction game; the "\n" splits the text into two lines of similar length.
            MessageBoxTexte[0, 2] =
            "Der Showablauf und der Beschleunigungssensor\nwerden " +
            "für das Reaktionsspiel beendet.";

            // Columns 3 and 4 report a missing ambient light sensor and a missing acceleration
            // sensor. The second message adds that only a simulator can be used.
            MessageBoxTexte[0, 3] = "Es steht leider kein Umgebungslichtsensor zur Verfügung.";

            MessageBoxTexte[0, 4] =
            "Es steht kein Beschleunigungssensor zur Verfügung.\n" +
            "Es kann nur ein Simulator verwendet werden. ";

            // Column 5 reports that the background bitmap could not be created, names lack of
            // memory as the likely cause and asks the user to close other applications.
            MessageBoxTexte[0, 5] =
            "die Hintergrundbitmap konnte nicht erzeugt werden !\n" +
            "Wahrscheinlicher Grund: Speichermangel.\n" +
            "Bitte schließen Sie einige Anwendungen !";

            MessageBoxTexte[1, 0] =
            "Please open with the Internet Explorer the\n" +
            "HTML file 'HTMLHelp/English/ppmo06lj.htm'.";

            MessageBoxTexte[1, 1] = "free";

            MessageBoxTexte[1, 2] =
            "the show-course and the acceleration sensor\nare finished " +
            "for the reaction-game.";

            MessageBoxTexte[1, 3] = "There is unfortunately no ambient light sensor.";

            MessageBoxTexte[1, 4] =
            "There is no acceleration sensor.\n" +
            "It can only be used a simulator.";

            MessageBoxTexte[1, 5] =
            "The background-bitmap could not be generated !\n" +
            "Likely reason: memory-lack.\n" +
            "Please close some applications !";

            MessageBoxTexte[2, 0] =
            "Por favor abra con la Internet Explorer el\n" +
            "archivo de HTML 'HTMLHelp/Spanish/ppmo06lj.htm'.";

            MessageBoxTexte[2, 1] = "free";

            MessageBoxTexte[2, 2] =
            "El Espetáculo-curso y el sensor de aceleración\nestán acabados " +
            "para el juego de la reacción.";

            MessageBoxTexte[2, 3] = "Desafortunadamente no hay sensor de luz ambiental.";

            MessageBoxTexte[2, 4] =
            "No hay ninguna sensor de aceleración.\n" +
            "Sólo se puede utilizar un simulador.";

            MessageBoxTexte[2, 5] =
            "¡El fondo-bitmap no podría generarse!\n" +
            "La razón Probable: memoria-falte.\n" +
            "¡Agrade algunas aplicaciones cerca!";

            MessageBoxTexte[3, 0] =
            "Por favor abra com a Internet Explorer o arquivo\n" +
            "de HTML 'HTMLHelp/Portuguese/ppmo06lj.htm'.";

            MessageBoxTexte[3, 1] = "free";

            MessageBoxTexte[3, 2] =
            "O espetáculo-curso e o sensor de aceleração\nestá acabado " +
            "para o jogo de reação.";

            MessageBoxTexte[3, 3] = "Infelizmente não há sensor de luz ambiente.";

            MessageBoxTexte[3, 4] =
            "Não há nenhum sensor de aceleração.\n" +
            "Ele só pode ser usado um simulador.";

            MessageBoxTexte[3, 5] = "O fundo-bitmap não pôde ser gerado!\nRazão Provável: " +
            "memória-falta.\nPor favor íntimo algumas aplicações !";

            MessageBoxTexte[4, 0] =
            "Per favore apra con l'Internet Explorer\n" +
            "l'archivio di HTML 'HTMLHelp/Italian/ppmo06lj.htm'.";

            MessageBoxTexte[4, 1] = "free";

            MessageBoxTexte[4, 2] =
            "Il show-corso e il sensore di accelerazione\nsono finiti " +
            "per il gioco di reazione.";

            MessageBoxTexte[4, 3] =
            "Sfortunatamente non c'è " +
            "sensore di luce ambientale.";

            MessageBoxTexte[4, 4] =
            "Non esiste un sensore di accelerazione.\n" +
            "Può essere utilizzato solo un simulatore.";

            MessageBoxTexte[4, 5] =
            "Lo sfondo-bitmap non poteva essere generato !\nRagione Probabile: " +
            "la memoria-mancanza.\nAccomodi vicino delle programmi !";
            
            MessageBoxTexte[5, 0] =
            "S'il vous plaît ouvrez avec l'Internet Explorer\n" +
            "le HTML fichier 'HTMLHelp/French/ppmo06lj.htm'.";

            MessageBoxTexte[5, 1] = "free";

            MessageBoxTexte[5, 2] =
            "Le spectacle cours et le capteur d'accélération\nsont finis " +
            "pour le jeu de la réaction.";

            MessageBoxTexte[5, 3] = 
            "Il n'y a malheureusement pas " +
            "de capteur de lumière ambiante.";

            MessageBoxTexte[5, 4] =
            "Il n'existe pas de capteur d'accélération.\n" +
            "Il peut uniquement être utilisé un simulateur.";

            MessageBoxTexte[5, 5] =
            "L'arrière-plan-bitmap ne pourraient pas être produits !" + "\nRaison Possible: " +
            "mémoire manque.\nS'il vous plaît proche quelques programmes !";
            
            // MessageBoxTexte2 column 0 is the memory message for a ball object that could not be
            // created. It has the same three-line shape as MessageBoxTexte column 5.
            MessageBoxTexte2[0, 0] =
            "Fehler bei dem Erzeugen eines Ballobjektes !\n" +
            "Wahrscheinlicher Grund: Speichermangel.\n" +
            "Bitte schließen Sie einige Anwendungen !";

            // Column 1 is a noun phrase for the most recently loaded animation file rather than a
            // whole sentence, so on its own it reads as a label or as part of a longer text.
            MessageBoxTexte2[0, 1] = "die letzte geladene Animationsdatei";

            MessageBoxTexte2[0, 2] = "frei neu";

            MessageBoxTexte2[0, 3] = "frei";

            MessageBoxTexte2[0, 4] = "frei";

            // Column 5 states that sound files cannot be played back at the same time; its line
            // break falls inside the phrase, so the text wraps over two lines.
            MessageBoxTexte2[0, 5] =
            "es ist keine gleichzeitige Ausgabe der\n" +
            "Klangdateien (Direct Sound) möglich";



            // The English row keeps the same column order as the German one, so a caller that
            // switches only the first index gets the matching message.
            MessageBoxTexte2[1, 0] =
            "Error when generating a ball-object !\n" +
            "Likely reason: memory-lack.\n" +
            "Please close some applications !";

            MessageBoxTexte2[1, 1] = "the last loaded animation file";

            MessageBoxTexte2[1, 2] = "frei";

            MessageBoxTexte2[1, 3] = "frei";

            MessageBoxTexte2[1, 4] = "frei";

            MessageBoxTexte2[1, 5] = "a simultaneous output of the sound-\nfiles (Direct Sound) is not possible.";



            MessageBoxTexte2[2, 0] =
            "¡Error al generar un pelota-objeto!\nLa razón Probable: " +
            "memoria-falte.\n¡Agrade algunas aplicaciones cerca!";

            MessageBoxTexte2[2, 1] = "el último archivo de animación cargado";

            MessageBoxTexte2[2, 2] = "frei";

            MessageBoxTexte2[2, 3] = "frei";

            MessageBoxTexte2[2, 4] = "frei";

            MessageBoxTexte2[2, 5] = "un rendimiento simultáneo de los sonido-\narchivos (Direct Sound) no es posible.";



            MessageBoxTexte2[3, 0] =
            "Erro ao gerar um bola-objeto\nRazão Provável: " +
            "memória-falta.\nPor favor íntimo algumas aplicações !";

            MessageBoxTexte2[3, 1] = "o último arquivo de animação carregado";

            MessageBoxTexte2[3, 2] = "frei";

            MessageBoxTexte2[3, 3] = "frei";

            MessageBoxTexte2[3, 4] = "frei";

            MessageBoxTexte2[3, 5] = "uma produção simultânea dos som-\narquivos (Direct Sound) não é possível.";



            MessageBoxTexte2[4, 0] =
            "Errore quando generando una palla-oggetto !\n" +
            "Ragione Probabile: " +
            "la memoria-mancanza.\nAccomodi vicino delle programmi !";

            MessageBoxTexte2[4, 1] = "l'ultimo file di animazione caricato";

            MessageBoxTexte2[4, 2] = "frei";

            MessageBoxTexte2[4, 3] = "frei";

            MessageBoxTexte2[4, 4] = "frei";

            MessageBoxTexte2[4, 5] = "una produzione simultanea delle suono-\narchivio (Direct Sound) non è possibile.";
            

            
            MessageBoxTexte2[5, 0] =
            "L'erreur quand produire un balle objet\n" +
            "Raison Possible: " +
            "mémoire manque.\nS'il vous plaît proche quelques programmes !";

            MessageBoxTexte2[5, 1] = "le dernier fichier d'animation chargé";

            MessageBoxTexte2[5, 2] = "frei";

            MessageBoxTexte2[5, 3] = "frei";

            MessageBoxTexte2[5, 4] = "frei";

            MessageBoxTexte2[5, 5] = "une dépense simultanée des fichiers de\nson (Direct Sound) n'est pas possible.";
            


            // MessageBoxTexte3 holds the limit messages. %u is not a .NET composite format item,
            // so string.Format leaves it unchanged, and the reading code must replace each marker
            // itself, from left to right, with its number. For example, putting 5 into the single
            // marker here yields a message saying that room depth and gravity are limited to 5 for
            // the reaction game.
            MessageBoxTexte3[0, 0] =
            "Die Raumtiefe und die Schwerkraft sind\n" +
            "für das Reaktionsspiel auf %u begrenzt.";

            // Column 1 has two markers: first the depth that cannot be exceeded, then the value
            // the depth is limited to. With 8 and 8 both sentences name the same number.
            MessageBoxTexte3[0, 1] =
            "Die Raumtiefe kann nicht über %u erhöht werden\nweil sonst " +
            "die Bälle zu groß werden und\nist auf %u begrenzt.";

            // Columns 2 and 3 each take one number, the ball size required for the reaction game
            // and the largest ball size allowed.
            MessageBoxTexte3[0, 2] =
            "Die Ballgröße muss für das Reaktionsspiel\n" +
            "auf %u verringert werden.";
            
            MessageBoxTexte3[0, 3] = "Die Ballgröße kann nicht über %u erhöht werden.";

            // Column 4 takes three markers in the order ball size, room depth, ball count.
            // Replacing them from left to right with 3, 10 and 20 gives a message that, with ball
            // size 3 and room depth 10, only 20 balls can move in this room.
            MessageBoxTexte3[0, 4] =
            "In diesem Raum können sich bei einer Ballgröße von\n" +
            "%u und einer Raumtiefe von %u nur %u Bälle bewegen.";

            MessageBoxTexte3[0, 5] = "frei";


            MessageBoxTexte3[1, 0] =
            "The room-depth and the gravity are\n" +
            "restricted for the reaction-game on %u.";

            MessageBoxTexte3[1, 1] =
            "The room-depth cannot be increased\nover %u " +
            "since the balls become too big\notherwise and is restricted onto %u.";

            MessageBoxTexte3[1, 2] =
            "The ball-size must be reduced\n" +
            "for the reaction-game onto %u.";

            MessageBoxTexte3[1, 3] = "The ball-size cannot be increased over %u";

            MessageBoxTexte3[1, 4] =
            "In this room can move with a ball-size of\n" +
            "%u and a room-depth of %u only %u balls.";

            MessageBoxTexte3[1, 5] = "frei";

            
            MessageBoxTexte3[2, 0] =
            "El espacio-profundidad y la gravedad se\n" +
            "restringen para el reacción-juego en %u.";

            MessageBoxTexte3[2, 1] =
            "El espacio-profundidad no puede aumentarse encima\nde %u " +
            "desde que las pelotas se puestas demasiado\ngrande por otra parte " +
            "y se restringe hacia %u.";

            MessageBoxTexte3[2, 2] =
            "El pelota-tamaño debe reducirse\npara el reacción-juego " +
            "hacia %u.";
            
            MessageBoxTexte3[2, 3] = "El pelota-tamaño no puede aumentarse encima de %u";

            // The Spanish wording puts the ball count at the end of the sentence, but the three
            // markers still come in the order size, depth, count, so the same left-to-right
            // replacement fits every row.
            MessageBoxTexte3[2, 4] =
            "En este espacio puede mover con un\n" +
            "pelota-tamaño de %u y un espacio-\nprofundidad de " +
            "%u sólo pelotas de %u.";

            MessageBoxTexte3[2, 5] = "frei";


            MessageBoxTexte3[3, 0] =
            "O quarto-profundidade e a gravidade são\nrestringidas para " +
            "o reação-jogo em %u.";

            MessageBoxTexte3[3, 1] =
            "O quarto-profundidade não pode ser aumentado em\ncima " +
            "de %u desde que as bolas ficam muito grandes\ncaso contrário e são " +
            "restringido sobre %u.";

            MessageBoxTexte3[3, 2] =
            "O bola-tamanho deve ser reduzido\npara o reação-jogo " +
            "sobre %u.";
            
            MessageBoxTexte3[3, 3] = "O bola-tamanho não pode ser aumentado em cima de %u";

            MessageBoxTexte3[3, 4] =
            "Neste quarto pode mover com um\n" +
            "bola-tamanho de %u e um quarto-\nprofundidade de " +
            "%u só bolas de %u.";

            MessageBoxTexte3[3, 5] = "frei";


            MessageBoxTexte3[4, 0] =
            "La stanza-profondità e la gravità sono\n" +
            "restrette per la reazione-gioco %u.";

            MessageBoxTexte3[4, 1] =
            "La stanza-profondità non può essere aumentata" +
            "\nsu %u da quando le palle divenute altrimenti" +
            "\ntroppo grande e è restretto sopra %u.";

            MessageBoxTexte3[4, 2] =
            "La palla-taglia deve essere ridotta" +
            "\nper la reazione-gioco sopra %u.";

            MessageBoxTexte3[4, 3] = "La palla-taglia non può essere aumentata su %u";

            MessageBoxTexte3[4, 4] =
            "In questa stanza può muoversi con\n" +
            "una palla-taglia di %u ed una stanza-" +
            "\nprofondità di %u solamente palle di %u.";

            MessageBoxTexte3[4, 5] = "frei";



            MessageBoxTexte3[5, 0] =
            "La profondeur de pièce et la gravité sont\n" +
            "restreintes pour le réaction jeu sur %u.";

            MessageBoxTexte3[5, 1] =
            "La profondeur de pièce ne peut pas être augmentée" +
            "\nsur %u depuis que les balles deviennent trop" +
            "\ngrandes autrement et est restreint sur %u.";

            MessageBoxTexte3[5, 2] =
            "La balle dimension doit être réduite\n" +
            "pour le réaction jeu sur %u.";

            MessageBoxTexte3[5, 3] = "La balle dimension ne peut pas être augmentée sur %u";

            MessageBoxTexte3[5, 4] =
            "Dans cette pièce peut déplacer avec une\nballe dimension " +
            "de %u et une profondeur\nde pièce de %u seulement balles %u.";

            MessageBoxTexte3[5, 5] = "frei";

        }

        /// <summary>
        /// ProjektTexte is 6 by 5, giving six languages with five project texts each. Columns 0 to
        /// 4 are assigned in every row, so no cell stays null once the constructor has run.
        /// </summary>
        public static string[,] ProjektTexte = new string[6, 5];
        /// <summary>
        /// MessageBoxTexte and the two tables below are 6 by 6, and the constructor assigns all 36
        /// cells of each.
        /// </summary>
        public static string[,] MessageBoxTexte = new string[6, 6];
        public static string[,] MessageBoxTexte2 = new string[6, 6];
        public static string[,] MessageBoxTexte3 = new string[6, 6];
        /// <summary>
        /// Names the columns of MessageBoxTexte that the dialog reads: 3 reports a missing ambient
        /// light sensor, 4 a missing acceleration sensor.
        /// </summary>
        public enum MessageBoxTexte1 { Lichtsensor_K_Init = 3, BS_Sensor_K_Init = 4 }
    }
}
