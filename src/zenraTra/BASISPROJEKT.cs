/*
 * Provides a base form that derived programs extend through virtual methods. It builds the
 * program, help and context menus from the BASIS_TEXTE tables, keeps a bitmap the size of the
 * drawing panel and calls Programm() over and over on a background thread. The UI thread and that
 * thread share BGlobals and the graphics, guarded by one reentrant Monitor lock taken through
 * ThreadSynchroStart and ThreadSynchroEnde. OnLoad reads the init file, picks the language and
 * builds menus and graphics before it starts the thread; OnClosed stops the thread, writes the
 * init file and shuts down the sensors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace zenraTra
{
    // Basisformular: Menüs, Statuszeile, Zeichenfläche mit Grafik, Programm-Thread,
    // Initialisierungsdatei und Ausnahmeprotokoll. Die Sensoren stehen in BASISPROJEKT_Sensoren.cs.
    [CLSCompliant(true)]
    public partial class BASISPROJEKT : Form
    {
        // gemeinsame Daten
        protected BASIS_GLOBALS BGlobals;

        // Initialisierungsdatei des Basisprojekts (das Programm setzt seine eigene ein)
        readonly string Basis_Dateiname = "\\Init_Daten\\Basis_Daten.bin";
        // Basisblock der Initialisierungsdatei: Kennung, Blocklänge, Sprachen (feste Länge)
        const int BASISKENNUNG = 0x5A524231;
        /// <summary>
        /// Programm_Init stores this byte length in BGlobals.FileStreamPos, so a derived program's
        /// data starts right after the identifier, this length and the two language values.
        /// </summary>
        const int BASISBLOCK_LAENGE = 16;

        // wiedereintrittsfähige Sperre zwischen Programm-Thread und Oberfläche
        readonly object Synchro = new object();
        /// <summary>
        /// Runs Programmschleife; it is created in OnLoad and joined by Programm_beenden.
        /// </summary>
        Thread ProgrammThread;
        /// <summary>
        /// Programm_beenden sets this once; it is volatile so the program thread sees the change at
        /// its next loop check without taking the lock.
        /// </summary>
        volatile bool ProgrammEnde;
        // bereits protokollierte Ausnahmemeldungen
        readonly HashSet<string> Meldungen = new HashSet<string>();

        // Konstruktor
        public BASISPROJEKT() : base()
        {
            // BGlobals exists before the virtual InitializeComponent runs, but FormPanel and StBar
            // are created only after that call, so an override of InitializeComponent must not use
            // them.
            BGlobals = new BASIS_GLOBALS();
            BGlobals.BPrj = this;

            // With KeyPreview the form receives key events before the focused control does.
            KeyPreview = true;
            InitializeComponent();

            // Zeichenfläche
            BGlobals.FormPanel = new Panel();
            BGlobals.FormPanel.Dock = DockStyle.Fill;
            // Statuszeile
            BGlobals.StBar = new StatusStrip();
            BGlobals.StBar.ShowItemToolTips = true;
            // This label becomes StBar.Items[0]; the select handlers and MenuCompleteHandler write
            // their texts into it, and Spring lets it take the free width.
            ToolStripStatusLabel Statustext = new ToolStripStatusLabel();
            Statustext.Spring = true;
            Statustext.TextAlign = ContentAlignment.MiddleLeft;
            BGlobals.StBar.Items.Add(Statustext);

            Controls.Add(BGlobals.FormPanel);
            Controls.Add(BGlobals.StBar);
        }

        // Programmverzeichnis ohne abschließendes Trennzeichen
        public string DirectoryPath
        {
            // Directory of the assembly containing BASISPROJEKT, so file names passed to
            // Programm_Init must begin with a separator.
            get { return Path.GetDirectoryName(typeof(BASISPROJEKT).Assembly.Location); }
        }

        #region Virtuelle Methoden für das Programm ============================================

        // Hauptprozedur: wird vom Programm-Thread laufend aufgerufen
        protected virtual void Programm()
        {
        }

        // Komponente initialisieren
        protected virtual void InitializeComponent()
        {
        }

        // Titeltext
        protected virtual void Titeltext()
        {
        }

        // Initialisierungsdatei: Aktion 1 lesen, 2 schreiben; liefert den vollen Dateinamen.
        // Der Basisblock enthält nur Kennung, Länge und Sprachen; beim Lesen ist nichts zu übernehmen,
        // denn die Sprachen bestimmt die Oberflächenkultur bei jedem Start.
        public virtual string Programm_Init(int Aktion, string FileName)
        {
            // Backslashes become the platform separator before the name is appended; where the
            // separator is a slash, Basis_Dateiname becomes DirectoryPath followed by
            // /Init_Daten/Basis_Daten.bin.
            string Dateiname = DirectoryPath + FileName.Replace('\\', Path.DirectorySeparatorChar);

            // Only action 2 touches the file; any other value, 1 included, reads nothing and only
            // sets the stream position and returns the name.
            if (Aktion == 2)
            {
                try
                {
                    // The Init_Daten folder may not exist yet, so it is created before File.Create
                    // opens the file.
                    Directory.CreateDirectory(Path.GetDirectoryName(Dateiname));
                    using (BinaryWriter InitWriter = new BinaryWriter(File.Create(Dateiname)))
                    {
                        // The base block is written in a fixed order: identifier, block length,
                        // user language, help language; File.Create truncates any existing file.
                        InitWriter.Write(BASISKENNUNG);
                        InitWriter.Write(BASISBLOCK_LAENGE);
                        InitWriter.Write(BGlobals.User_Language);
                        InitWriter.Write(BGlobals.Help_Language);
                    }
                }
                catch
                {
                    // A failure while creating or writing is shown as a warning in the user
                    // language and not rethrown, so closing goes on.
                    MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 3],
                        BASIS_TEXTE.BasisTexte[BGlobals.User_Language - 1, 0],
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
            // Programmdaten folgen dem Basisblock
            BGlobals.FileStreamPos = BASISBLOCK_LAENGE;

            return Dateiname;
        }

        // Form-Menüs erzeugen (auch zum Neuaufbau nach dem Laden einer Datei)
        public virtual void ErzeugeFormMenues(ref MenuStrip BasisHauptMenue,
            ref ContextMenuStrip BasisKontextMenue, int User_Language)
        {
            // Row index into the text tables: language numbers start at 1, so 2 (English) gives
            // row 1, and a value of 0 stays at row 0.
            int Index = User_Language;
            if (User_Language >= 1) Index--;

            // alte Menüleiste ersetzen
            if (BasisHauptMenue != null)
                BasisHauptMenue.Dispose();
            // The old strip is disposed and the new one is handed back through the ref parameter,
            // so the caller's field, here BGlobals.BasisHauptMenue, refers to the current menu.
            BasisHauptMenue = new MenuStrip();
            // MenuDeactivate resets the status line when the user leaves the menu bar.
            BasisHauptMenue.MenuDeactivate += new EventHandler(MenuCompleteHandler);

            // Programm-Menü: Pause
            EventHandler onClick = new EventHandler(ProgrammMenueOnClick);
            EventHandler onSelect = new EventHandler(ProgrammMenueOnSelect);
            ToolStripMenuItem[] ProgrammMenueItems =
                new ToolStripMenuItem[BASIS_TEXTE.ProgrammMenueTexte.GetLength(1)];
            for (int Item = 0; Item < ProgrammMenueItems.Length; Item++)
            {
                ProgrammMenueItems[Item] = new ToolStripMenuItem(
                    BASIS_TEXTE.ProgrammMenueTexte[Index, Item, 0], null, onClick);
                ProgrammMenueItems[Item].MouseHover += onSelect;
                // ImageIndex identifies the item: the click and select handlers dispatch on it,
                // and index 0 is the Pause item.
                ProgrammMenueItems[Item].ImageIndex = Item;
            }
            // The check mark mirrors BGlobals.Pause, so a rebuilt menu shows the current state,
            // and the stored array lets Pause_umschalten update it later.
            ProgrammMenueItems[0].Checked = BGlobals.Pause;
            BGlobals.ProgrammMenueItems = ProgrammMenueItems;

            ToolStripMenuItem[] HauptMenueItems = new ToolStripMenuItem[2];
            HauptMenueItems[0] = new ToolStripMenuItem(BASIS_TEXTE.HauptMenueTexte[Index, 0]);
            HauptMenueItems[0].DropDownItems.AddRange(ProgrammMenueItems);
            HauptMenueItems[0].DropDownItems.Add(new ToolStripSeparator());
            // ProgrammMenueOnPopup, which is empty here, is called each time the program menu
            // opens.
            HauptMenueItems[0].DropDownOpening += new EventHandler(ProgrammMenueOnPopup);

            // Hilfe-Menü: 0 das Menü selbst, 1 Inhalt, 2 Suchen, 3 Info
            onClick = new EventHandler(HilfeMenueOnClick);
            ToolStripMenuItem[] HilfeMenueItems =
                new ToolStripMenuItem[BASIS_TEXTE.HilfeMenueTexte.GetLength(1)];
            // Text index 0 is the top-level help item itself; entries from 1 on become its submenu
            // with ImageIndex equal to their text index, so 1 is Contents and 3 is Info, which
            // KontextMenueOnClick relies on.
            HilfeMenueItems[0] = new ToolStripMenuItem(BASIS_TEXTE.HilfeMenueTexte[Index, 0]);
            for (int Item = 1; Item < HilfeMenueItems.Length; Item++)
            {
                HilfeMenueItems[Item] = new ToolStripMenuItem(
                    BASIS_TEXTE.HilfeMenueTexte[Index, Item], null, onClick);
                HilfeMenueItems[Item].ImageIndex = Item;
                HilfeMenueItems[0].DropDownItems.Add(HilfeMenueItems[Item]);
            }
            BGlobals.HilfeMenueItems = HilfeMenueItems;
            HauptMenueItems[1] = HilfeMenueItems[0];
            BGlobals.HauptMenueItems = HauptMenueItems;

            BasisHauptMenue.Items.AddRange(HauptMenueItems);
            // Visibility follows BGlobals.BasisHauptMenueAnzeige, so the bar can exist while
            // hidden.
            BasisHauptMenue.Visible = BGlobals.BasisHauptMenueAnzeige;
            Controls.Add(BasisHauptMenue);

            // Kontextmenü
            ErzeugeKontextMenue(ref BasisKontextMenue, User_Language);
        }

        // Kontextmenü erzeugen
        public virtual void ErzeugeKontextMenue(ref ContextMenuStrip BasisKontextMenue, int User_Language)
        {
            // Same row mapping as in ErzeugeFormMenues.
            int Index = User_Language;
            if (User_Language >= 1) Index--;

            // As with the main menu, the previous context menu is disposed and replaced through
            // the ref parameter.
            if (BasisKontextMenue != null)
                BasisKontextMenue.Dispose();
            BasisKontextMenue = new ContextMenuStrip();

            // 0 Pause, 1 Info, 2 Hilfe, 3 Beenden
            EventHandler onClick = new EventHandler(KontextMenueOnClick);
            EventHandler onSelect = new EventHandler(KontextMenueOnSelect);
            ToolStripMenuItem[] KontextMenueItems =
                new ToolStripMenuItem[BASIS_TEXTE.KontextMenueTexte.GetLength(1)];
            for (int Item = 0; Item < KontextMenueItems.Length; Item++)
            {
                KontextMenueItems[Item] = new ToolStripMenuItem(
                    BASIS_TEXTE.KontextMenueTexte[Index, Item, 0], null, onClick);
                KontextMenueItems[Item].MouseHover += onSelect;
                KontextMenueItems[Item].ImageIndex = Item;
            }
            KontextMenueItems[0].Checked = BGlobals.Pause;
            BGlobals.KontextMenueItems = KontextMenueItems;
            BasisKontextMenue.Items.AddRange(KontextMenueItems);
            // Opening and Closed are routed through private handlers to the virtual
            // KontextMenueOnPopup and to MenuCompleteHandler, which resets the status line.
            BasisKontextMenue.Opening += new CancelEventHandler(KontextMenueOeffnen);
            BasisKontextMenue.Closed += new ToolStripDropDownClosedEventHandler(KontextMenueGeschlossen);

            // Attached to FormPanel, the strip opens on a right click in the drawing area.
            BGlobals.FormPanel.ContextMenuStrip = BasisKontextMenue;
        }

        // Eventhandler: Größenänderung der Zeichenfläche, Grafik neu anlegen
        protected virtual void PanelOnResize(object panel, EventArgs e)
        {
            // The panel's client area sets the bitmap size, matching what PanelOnPaint draws at
            // offset 0,0.
            Size Groesse = BGlobals.FormPanel.ClientSize;
            // minimiert: alte Grafik behalten
            if (Groesse.Width <= 0 || Groesse.Height <= 0)
                return;

            // The lock keeps the program thread from drawing into BitmapGrafik or GDIPlus while
            // they are disposed and replaced; finally releases it even if creating the bitmap
            // throws.
            ThreadSynchroStart();
            try
            {
                Grafik_freigeben();
                BGlobals.BasisBitmap = new Bitmap(Groesse.Width, Groesse.Height);
                BGlobals.BitmapGrafik = Graphics.FromImage(BGlobals.BasisBitmap);
                BGlobals.BitmapGrafik.Clear(BackColor);
                BGlobals.GDIPlus = BGlobals.FormPanel.CreateGraphics();
                // Records the size the current graphics were created for.
                BGlobals.GDIPlusClientSize = Groesse;
            }
            finally
            {
                ThreadSynchroEnde();
            }
        }

        // Eventhandler: Fenster verschoben
        protected virtual void FormOnMove(object form, EventArgs e)
        {
        }

        // Eventhandler: Maustaste auf der Zeichenfläche
        protected virtual void PanelOnMouseDown(object panel, MouseEventArgs e)
        {
        }

        // Eventhandler: Mausbewegung auf der Zeichenfläche
        protected virtual void PanelOnMouseMove(object panel, MouseEventArgs e)
        {
        }

        // Eventhandler: Menü geschlossen, Statuszeile zurücksetzen
        public virtual void MenuCompleteHandler(object menue, EventArgs e)
        {
            // Needs User_Language between 1 and 6, since it indexes row User_Language - 1
            // directly; OnLoad calls it only after Sprache_waehlen.
            BGlobals.StBar.Items[0].Text = BASIS_TEXTE.BasisTexte[BGlobals.User_Language - 1, 3];
        }

        // Eventhandling von ProgrammMenue Click
        public virtual void ProgrammMenueOnClick(object menue, EventArgs e)
        {
            // Only the Pause item, ImageIndex 0, is handled here; the other items do nothing in
            // the base class.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            // Pause umschalten
            if (ToolMenue.ImageIndex == 0)
                Pause_umschalten();
        }

        // Eventhandling von ProgrammMenue Popup
        protected virtual void ProgrammMenueOnPopup(object menue, EventArgs e)
        {
        }

        // Eventhandling von ProgrammMenue Select
        protected virtual void ProgrammMenueOnSelect(object menue, EventArgs e)
        {
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            // Items whose ImageIndex lies past the program text table get no status text; for the
            // others, column 1 of their row is shown on hover.
            if (ToolMenue.ImageIndex < BASIS_TEXTE.ProgrammMenueTexte.GetLength(1))
                BGlobals.StBar.Items[0].Text =
                    BASIS_TEXTE.ProgrammMenueTexte[BGlobals.User_Language - 1, ToolMenue.ImageIndex, 1];
        }

        // Eventhandling von KontextMenue Click
        protected virtual void KontextMenueOnClick(object menue, EventArgs e)
        {
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            switch (ToolMenue.ImageIndex)
            {
                // Pause
                case 0:
                    Pause_umschalten();
                    break;
                // Info
                case 1:
                    // Info and Help are forwarded to help menu items 3 and 1 by PerformClick, so
                    // HilfeMenueOnClick is the one place that handles them.
                    BGlobals.HilfeMenueItems[3].PerformClick();
                    break;
                // Hilfe
                case 2:
                    BGlobals.HilfeMenueItems[1].PerformClick();
                    break;
                // Beenden
                case 3:
                    // Close leads to OnClosed, which stops the program thread and saves the init
                    // file.
                    Close();
                    break;
            }
        }

        // Eventhandling von KontextMenue Popup
        protected virtual void KontextMenueOnPopup(object menue, EventArgs e)
        {
        }

        // Eventhandling von KontextMenue Select
        protected virtual void KontextMenueOnSelect(object menue, EventArgs e)
        {
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            // Same range check as in ProgrammMenueOnSelect, against the context menu text table.
            if (ToolMenue.ImageIndex < BASIS_TEXTE.KontextMenueTexte.GetLength(1))
                BGlobals.StBar.Items[0].Text =
                    BASIS_TEXTE.KontextMenueTexte[BGlobals.User_Language - 1, ToolMenue.ImageIndex, 1];
        }

        // Eventhandling von HilfeMenue Click
        protected virtual void HilfeMenueOnClick(object menue, EventArgs e)
        {
        }

        #endregion Virtuelle Methoden für das Programm ==========================================

        #region Dienste ========================================================================

        // Ausnahme protokollieren und bei Bedarf anzeigen; jede Meldung nur einmal
        public void Ausnahmeprotokollierung(Exception e, bool anzeigen)
        {
            // Every error, including one raised while logging or displaying, is swallowed, so this
            // method never throws back into Programmschleife.
            try
            {
                // Duplicates are recognised by exception type name plus message, so an error
                // raised on every loop pass is logged and shown only once per process; the stack
                // trace is not part of the key.
                string Meldung = e.GetType().Name + ": " + e.Message;
                // The set is locked because the program thread and other threads may call this
                // method.
                lock (Meldungen)
                {
                    if (!Meldungen.Add(Meldung))
                        return;
                }
                // The line holds an invariant-culture timestamp and e.ToString(), which includes
                // the stack trace, and goes to standard error.
                Console.Error.WriteLine(DateTime.Now.ToString("G", CultureInfo.InvariantCulture) + " " + e);

                // BeginInvoke queues the message box on the UI thread and returns at once, so the
                // program thread does not wait for the user; without a live window handle the box
                // is shown on the calling thread.
                if (anzeigen)
                {
                    // nicht blockierend im Oberflächen-Thread anzeigen
                    if (IsHandleCreated && !IsDisposed)
                        BeginInvoke(new Action<string>(Meldung_anzeigen), Meldung);
                    else
                        Meldung_anzeigen(Meldung);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the message between texts 0 and 1 of MessageBoxTexte in the user language, with
        /// BasisTexte text 1 as title; failures are ignored.
        /// </summary>
        private void Meldung_anzeigen(string Meldung)
        {
            try
            {
                int Sprache = BGlobals.User_Language - 1;
                MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[Sprache, 0] + "\n" + Meldung + "\n\n" +
                    BASIS_TEXTE.MessageBoxTexte[Sprache, 1], BASIS_TEXTE.BasisTexte[Sprache, 1],
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch
            {
            }
        }

        // Sperre für den Zugriff auf gemeinsame Daten und Grafik (wiedereintrittsfähig)
        public void ThreadSynchroStart()
        {
            // Monitor is reentrant, so a thread that already holds Synchro may call this again;
            // each call needs a matching ThreadSynchroEnde on the same thread.
            Monitor.Enter(Synchro);
        }

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold
        /// Synchro.
        /// </summary>
        public void ThreadSynchroEnde()
        {
            Monitor.Exit(Synchro);
        }

        // aufrufenden Thread für Mikrosekunden anhalten: schlafen, Rest aktiv warten
        public void AT_Mikrosek_pausieren(long Mikrosekunden)
        {
            // End time in Stopwatch ticks: with a Frequency of 10,000,000, a wait of 2500 µs ends
            // 25000 ticks from now.
            long Ende = Stopwatch.GetTimestamp() + Mikrosekunden * Stopwatch.Frequency / 1000000;
            // Sleeps one millisecond less than the whole milliseconds asked for, because
            // Thread.Sleep may overshoot, and spins the rest against Ende; 2500 µs sleeps 1 ms,
            // and anything below 2000 µs only spins.
            long Millisekunden = Mikrosekunden / 1000 - 1;

            if (Millisekunden > 0)
                Thread.Sleep((int)Millisekunden);
            while (Stopwatch.GetTimestamp() < Ende)
                Thread.SpinWait(100);
        }

        #endregion Dienste ======================================================================

        #region Events =========================================================================

        // Eventhandler: wird nach dem Laden aufgerufen (bei Start)
        protected override void OnLoad(EventArgs e)
        {
            // Einstellungen lesen, Sprache wählen, Menüs und Titel
            Programm_Init(1, Basis_Dateiname);
            // Runs after Programm_Init(1) and overrides any stored language; it must come before
            // menu creation and MenuCompleteHandler, which index the text tables by User_Language.
            Sprache_waehlen();
            ErzeugeFormMenues(ref BGlobals.BasisHauptMenue, ref BGlobals.BasisKontextMenue, BGlobals.User_Language);
            Titeltext();

            // Zeichenfläche und Fenster
            BGlobals.FormPanel.Resize += new EventHandler(PanelOnResize);
            BGlobals.FormPanel.MouseDown += new MouseEventHandler(PanelOnMouseDown);
            BGlobals.FormPanel.MouseMove += new MouseEventHandler(PanelOnMouseMove);
            BGlobals.FormPanel.Paint += new PaintEventHandler(PanelOnPaint);
            Move += new EventHandler(Fenster_verschoben);
            // Called directly so the bitmap and graphics exist before the program thread starts.
            PanelOnResize(BGlobals.FormPanel, EventArgs.Empty);

            // base.OnLoad raises the Load event for subscribers after the setup above.
            base.OnLoad(e);

            // erster Statustext
            MenuCompleteHandler(this, EventArgs.Empty);

            // Programm-Thread starten
            ProgrammThread = new Thread(new ThreadStart(Programmschleife));
            // As a background thread it does not keep the process alive once the message loop
            // ends.
            ProgrammThread.IsBackground = true;
            ProgrammThread.Start();
        }

        // Eventhandler: wird beim Schliessen ausgelöst
        protected override void OnClosed(EventArgs e)
        {
            // The program thread is stopped first, so Programm() no longer runs while the init
            // file is saved and the sensors are shut down.
            Programm_beenden();
            Programm_Init(2, Basis_Dateiname);
            BSSensor_Exit();
            Lichtsensor_Exit();

            base.OnClosed(e);
        }

        // Eventhandler: wird beim Entladen ausgelöst
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // After OnClosed the thread has already ended, and Join on an ended thread returns
                // at once.
                Programm_beenden();
                // The graphics are released after the stop request and, unless this thread holds
                // Synchro, after the program thread has ended.
                Grafik_freigeben();
            }
            base.Dispose(disposing);
        }

        // Eventhandler: Zeichenfläche neu zeichnen
        private void PanelOnPaint(object panel, PaintEventArgs e)
        {
            // TryEnter waits at most 40 ms, so painting cannot hang behind a long Programm() call;
            // without the lock nothing is drawn this time.
            if (Monitor.TryEnter(Synchro, 40))
            {
                try
                {
                    if (BGlobals.BasisBitmap != null)
                        e.Graphics.DrawImageUnscaled(BGlobals.BasisBitmap, 0, 0);
                }
                finally
                {
                    Monitor.Exit(Synchro);
                }
            }
            // Programm einmal durchlaufen lassen
            BGlobals.Pause_Aussetzen = true;
        }

        // Fenster verschoben: FormOnMove erst danach aufrufen, denn unter Mono liefert
        // RectangleToScreen beim Move-Ereignis noch die alte Lage
        private void Fenster_verschoben(object form, EventArgs e)
        {
            BeginInvoke(new EventHandler(FormOnMove), form, e);
        }

        // Kontextmenü-Ereignisse an die virtuellen Methoden weitergeben
        private void KontextMenueOeffnen(object menue, CancelEventArgs e)
        {
            KontextMenueOnPopup(menue, e);
        }

        private void KontextMenueGeschlossen(object menue, ToolStripDropDownClosedEventArgs e)
        {
            MenuCompleteHandler(menue, e);
        }

        #endregion Events =======================================================================

        // Zeichenflächen-Grafik und Bitmap freigeben
        private void Grafik_freigeben()
        {
            // Both Graphics objects are disposed before the bitmap; the fields are then set to
            // null, so a second call does nothing and PanelOnPaint skips drawing.
            if (BGlobals.GDIPlus != null)
                BGlobals.GDIPlus.Dispose();
            if (BGlobals.BitmapGrafik != null)
                BGlobals.BitmapGrafik.Dispose();
            if (BGlobals.BasisBitmap != null)
                BGlobals.BasisBitmap.Dispose();
            BGlobals.GDIPlus = BGlobals.BitmapGrafik = null;
            BGlobals.BasisBitmap = null;
        }

        // Pause umschalten und in beiden Menüs anzeigen
        private void Pause_umschalten()
        {
            // Needs both menus to be built, since the Pause items of both are updated to the new
            // state.
            BGlobals.Pause = !BGlobals.Pause;
            BGlobals.ProgrammMenueItems[0].Checked = BGlobals.Pause;
            BGlobals.KontextMenueItems[0].Checked = BGlobals.Pause;
        }

        // Sprache nach der Oberflächenkultur: 1 de, 2 en, 3 es, 4 pt, 5 it, 6 fr, sonst englisch
        private void Sprache_waehlen()
        {
            // IndexOf gives -1 for any other language, which becomes 0 and then English (2); fr,
            // for example, sits at position 5 and gives 6.
            int Sprache = Array.IndexOf(new string[] { "de", "en", "es", "pt", "it", "fr" },
                CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) + 1;

            if (Sprache == 0)
                Sprache = 2;
            BGlobals.User_Language = BGlobals.Help_Language = Sprache;
        }

        // Programm-Thread: ruft Programm() unter der Sperre auf, solange das Fenster offen ist
        private void Programmschleife()
        {
            // Times the one-second windows for the calls-per-second figure.
            Stopwatch Sekunde = Stopwatch.StartNew();
            int Aufrufe = 0;

            while (!ProgrammEnde)
            {
                // Programm() runs unless the multimedia display is active; while paused it runs
                // only when Pause_Aussetzen asks for a pass, as PanelOnPaint does after each
                // repaint.
                if (!BGlobals.Multimedia_Anzeige && (!BGlobals.Pause || BGlobals.Pause_Aussetzen))
                {
                    // The flag is cleared before the pass, so a repaint during Programm() sets it
                    // again and causes one more pass.
                    BGlobals.Pause_Aussetzen = false;
                    ThreadSynchroStart();
                    try
                    {
                        // ProgrammEnde is checked again after taking the lock, because
                        // Programm_beenden may have been called while this thread waited.
                        if (!ProgrammEnde)
                            Programm();
                    }
                    catch (Exception e)
                    {
                        // An exception from Programm() is logged and shown once, and the loop goes
                        // on with the next pass.
                        Ausnahmeprotokollierung(e, true);
                    }
                    finally
                    {
                        ThreadSynchroEnde();
                    }
                    Aufrufe++;
                    // wartenden Oberflächen-Thread an die Sperre lassen
                    Thread.Sleep(1);
                }
                else
                {
                    // Idle wait while paused or during the multimedia display; the flags are
                    // checked about every 15 ms.
                    Thread.Sleep(15);
                }

                // gefilterte Aufrufe je Sekunde
                if (Sekunde.ElapsedMilliseconds >= 1000)
                {
                    // Running average of passes per second that halves the old value each second:
                    // an old value of 60 and 40 new passes give (60 + 40) / 2 = 50, with integer
                    // division.
                    BGlobals.AufrufFilterAnz = (BGlobals.AufrufFilterAnz + Aufrufe) / 2;
                    Aufrufe = 0;
                    Sekunde.Restart();
                }
            }
        }

        // Programm-Thread beenden und abwarten; hält dieser Thread die Sperre,
        // ruft der Programm-Thread Programm() ohnehin nicht mehr auf
        private void Programm_beenden()
        {
            ProgrammEnde = true;
            // Joining while this thread holds Synchro could wait forever on a program thread
            // blocked in ThreadSynchroStart, so the method then returns without waiting, and the
            // recheck of ProgrammEnde in Programmschleife keeps Programm() from running.
            if (ProgrammThread != null && !Monitor.IsEntered(Synchro))
                ProgrammThread.Join();
        }
    }
}
