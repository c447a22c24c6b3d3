/*
 * Runs a ball-simulation window on top of BASISPROJEKT, with all shared state kept in PPMGlobals
 * and BGlobals. The constructor builds the helper objects in dependency order, Programm creates
 * and runs the simulation object once the globals are ready, and Programm_Init loads or saves a
 * fixed-order binary block of settings padded to byte 1800. The two menu builders create localized
 * items whose ImageIndex tells the click and select handlers whether an item is their own or a
 * base item, and which status-bar text to show. Input, resize, sensor and menu events mostly
 * change fields on PPMGlobals and pass on to PPMProcs, mirroring changes into a settings dialog
 * when this form owns it; OnClosed frees the brushes, pens and sound objects held in PPMGlobals.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Diagnostics;
using Windows.Devices.Sensors;
using zenraTra;
using TheaterPrj;

namespace PPM
{
    /// <summary>
    /// Form class for the simulation; every handler below reads and writes the shared PPMGlobals
    /// instance created in the constructor rather than its own fields.
    /// </summary>
    [CLSCompliant(true)]
    public class PERPETUUM_MOBILE : BASISPROJEKT
    {
        /// <summary>
        /// Default settings file path. Programm_Init compares only the file-name part against this,
        /// so a caller's path is accepted only when it ends in the same file name.
        /// </summary>
        readonly string Init_Dateiname = "\\Init_Daten\\PPMobile_Daten.bin";
        /// <summary>
        /// Disposed in Dispose when disposing is true; the null check there covers the case where
        /// it was never assigned.
        /// </summary>
        private readonly Container components;
        // Klassenvariablen
        public PPMOBILE_GLOBALS PPMGlobals;
        /// <summary>
        /// Simulation object; stays null until Programm finds the globals initialized, and Programm
        /// only runs it when it is non-null.
        /// </summary>
        public PPMOBILE PPMobile;
        public PPMOBILE_PROCS PPMProcs;
        public PPMOBILE_SHOWRAUM PPMShowraum;
        public PPMDRAWOBJECT_MT PPMDrawObj_MT;
        /// <summary>
        /// Settings dialog opened from the menus when no theater parent already holds one; reused
        /// and activated on later clicks instead of being recreated.
        /// </summary>
        public PPMOBILE_DIALOG PPMobile_Dialog;

        // Konstruktor
        public PERPETUUM_MOBILE() : base()
        {
            // Erzeugung der Klassen
            PPMGlobals      = new PPMOBILE_GLOBALS     (this, BGlobals);
            // PPMGlobals must exist before this line because every helper below receives it;
            // PPMProcs is in turn created before PPMDrawObj_MT, which takes it as an argument.
            PPMProcs        = new PPMOBILE_PROCS       (BGlobals, PPMGlobals);
            PPMShowraum     = new PPMOBILE_SHOWRAUM    (BGlobals, PPMGlobals);
            PPMDrawObj_MT   = new PPMDRAWOBJECT_MT     (BGlobals, PPMGlobals, PPMProcs);
            // Reading Handle forces the window handle to be created now, so the sound object is
            // bound to this form's window before the form is shown.
            PPMGlobals.DSound = new DIRECTSOUND        (BGlobals, PPMGlobals, Handle, PPMOBILE_GLOBALS.PPMKLANGTHEMEN, PPMOBILE_GLOBALS.PPMKLANGDATEIEN, PPMOBILE_GLOBALS.PPMBACKBUFFERANZ);
            PPMGlobals.DDraw = new DIRECTDRAW          (BGlobals, this);
        }

        // Hauptprozedur
        protected override void Programm()
        {
            try
            {
                // A new PPMOBILE is built on every call while both conditions hold. BlackPen is
                // set to null in OnClosed, so once the form has closed no further instance is
                // created here.
                if (PPMGlobals.PPM_Init != 0 && PPMGlobals.BlackPen != null)
                {
                    PPMobile = new PPMOBILE(BGlobals, PPMGlobals, PPMProcs, PPMDrawObj_MT);
                }
                // When the conditions above fail, any instance from an earlier call still runs;
                // when none was ever created, nothing happens.
                if (PPMobile != null)
                {
                    // Perpetuum_mobile
                    PPMobile.PPMobile();
                }
            }
            catch (Exception e) { Ausnahmeprotokollierung(e, true); }
        }

        // Initialisierungsprozedur für Datei
        public override string Programm_Init(int Aktion, string FileName)
        {
            // Settings are read or written as one binary block after the base data; Aktion 1
            // reads, Aktion 2 writes, and any other value only resolves and returns the file name.
            string Dateiname;
            FileStream Initdatei = null;
            BinaryReader InitReader = null;
            BinaryWriter InitWriter = null;

            // Dateiname
            if (Path.GetFileName(FileName) != Path.GetFileName(Init_Dateiname))
                Dateiname = base.Programm_Init(Aktion, this.Init_Dateiname);
            else
                Dateiname = base.Programm_Init(Aktion, FileName);
            // Stored before any file access, so the resolved path is recorded even when opening
            // fails and the method returns early.
            PPMGlobals.PPM_Daten_FileNamePath = Dateiname;

            // Opening failures (missing file, no access) return quietly with the resolved name; no
            // message box is shown for them, unlike read and write failures below.
            try
            {
                // öffnen bzw. erzeugen 
                if (Aktion == 1)
                {
                    Initdatei = new FileStream(Dateiname, FileMode.Open, FileAccess.Read);
                    // Skips past the block the base class reads, so this class's fields start
                    // right where the base data ends.
                    Initdatei.Position = BGlobals.FileStreamPos; // Position nach Basisdaten
                }
                else if (Aktion == 2)
                {
                    // Append places the stream at the current end of file, so this block follows
                    // whatever the file already holds.
                    Initdatei = new FileStream(Dateiname, FileMode.Append, FileAccess.Write);
                }
            }
            catch { return Dateiname; }

            // Field order here must match the write branch below one for one; adding a field means
            // inserting it at the same spot in both branches and keeping the total below byte
            // 1800.
            try
            {
                // funktionale Daten lesen oder schreiben
                if (Aktion == 1)
                {
                    InitReader = new BinaryReader(Initdatei);
                    PPMGlobals.Raumgrafik = InitReader.ReadInt32();
                    PPMGlobals.Raumfaktor.Z = InitReader.ReadInt32();
                    // Values above RAUMFAKTORMAX are capped when loaded, so an edited or older
                    // file cannot make the room factor larger than the wheel handler allows.
                    if (PPMGlobals.Raumfaktor.Z > PPMOBILE_GLOBALS.RAUMFAKTORMAX) PPMGlobals.Raumfaktor.Z = PPMOBILE_GLOBALS.RAUMFAKTORMAX;
                    PPMGlobals.HatchStyle = InitReader.ReadInt32();
                    PPMGlobals.Kugel_v = InitReader.ReadInt32();
                    // A negative stored value falls back to 3.
                    if (PPMGlobals.Kugel_v < 0) PPMGlobals.Kugel_v = 3;
                    PPMGlobals.Kv_impulsiv = InitReader.ReadBoolean();
                    PPMGlobals.Mit_Schwerkraft = InitReader.ReadBoolean();
                    PPMGlobals.Kv_dynamisch = InitReader.ReadInt32();
                    PPMGlobals.Showablauf = InitReader.ReadBoolean();
                    PPMGlobals.Positionsmodus = InitReader.ReadInt32();
                    // Positionsmodus is 1-based (1 to 5); the menu builders index with
                    // Positionsmodus - 1, so out-of-range values are reset to 1 here before any
                    // menu is built.
                    if ((PPMGlobals.Positionsmodus < 1) || (PPMGlobals.Positionsmodus > 5)) PPMGlobals.Positionsmodus = 1;
                    PPMGlobals.PPMSchwerkraftfaktor = InitReader.ReadInt32();
                    PPMGlobals.Ballanordnung = InitReader.ReadInt32();
                    PPMGlobals.Ballbewegung.X = InitReader.ReadSingle();
                    PPMGlobals.Ballbewegung.Y = InitReader.ReadSingle();
                    PPMGlobals.Ballbewegung.Z = InitReader.ReadSingle();
                    PPMGlobals.Bbw_zufaellig = InitReader.ReadBoolean();
                    PPMGlobals.Kugelmax = InitReader.ReadInt32();
                    // Kept between 1 and PPMKUGELMAX_ANZ; with PPMKUGELMAX_ANZ = 3, a stored 0
                    // becomes 1 and a stored 7 becomes 3.
                    if (PPMGlobals.Kugelmax < 1) PPMGlobals.Kugelmax = 1;
                    else if (PPMGlobals.Kugelmax > PPMGlobals.PPMKUGELMAX_ANZ) PPMGlobals.Kugelmax = PPMGlobals.PPMKUGELMAX_ANZ;
                    PPMGlobals.KgGrFaktor = InitReader.ReadInt32();
                    PPMGlobals.Rotation = InitReader.ReadInt32();
                    PPMGlobals.Rotat_Zufall = InitReader.ReadBoolean();
                    PPMGlobals.Drehachse.X = InitReader.ReadInt32();
                    PPMGlobals.Drehachse.Y = InitReader.ReadInt32();
                    PPMGlobals.Drehachse.Z = InitReader.ReadInt32();
                    PPMGlobals.Objekt_Art = InitReader.ReadInt32();
                    PPMGlobals.KgGrvariabel = InitReader.ReadInt32();
                    PPMGlobals.SynchronSignal = InitReader.ReadBoolean();
                    PPMGlobals.int_Arithmetik = InitReader.ReadBoolean();
                    PPMGlobals.Grafikausgabemodus = InitReader.ReadInt32();
                    PPMGlobals.Klangthema = InitReader.ReadInt32();
                    PPMGlobals.Klang3D = InitReader.ReadBoolean();
                    PPMGlobals.Raumfaktor.X = InitReader.ReadInt32();
                    if (PPMGlobals.Raumfaktor.X > PPMOBILE_GLOBALS.RAUMFAKTORMAX) PPMGlobals.Raumfaktor.X = PPMOBILE_GLOBALS.RAUMFAKTORMAX;
                    PPMGlobals.Raumfaktor.Y = InitReader.ReadInt32();
                    if (PPMGlobals.Raumfaktor.Y > PPMOBILE_GLOBALS.RAUMFAKTORMAX) PPMGlobals.Raumfaktor.Y = PPMOBILE_GLOBALS.RAUMFAKTORMAX;
                    PPMGlobals.Formgroesse_aktiv = InitReader.ReadBoolean();
                    PPMGlobals.Raumrotation = InitReader.ReadBoolean();
                    PPMGlobals.Raumrotation_Impulsiv = InitReader.ReadBoolean();
                    PPMGlobals.Raumumdrehungen = InitReader.ReadInt32();
                    PPMGlobals.Soll_Wartezeit = InitReader.ReadInt32();
                    PPMGlobals.Raumdrehachse.X = InitReader.ReadInt32();
                    PPMGlobals.Raumdrehachse.Y = InitReader.ReadInt32();
                    PPMGlobals.Raumdrehachse.Z = InitReader.ReadInt32();
                    // Platzhalter bis Position 1800
                    while (Initdatei.Position < 1800)
                        InitReader.ReadBoolean();
                }
                else if (Aktion == 2)
                {
                    // Writes the fields in the same order the read branch expects; the writer's
                    // Close in finally also closes the file stream.
                    InitWriter = new BinaryWriter(Initdatei);
                    InitWriter.Write(PPMGlobals.Raumgrafik);
                    InitWriter.Write(PPMGlobals.Raumfaktor.Z);
                    InitWriter.Write(PPMGlobals.HatchStyle);
                    InitWriter.Write(PPMGlobals.Kugel_v);
                    InitWriter.Write(PPMGlobals.Kv_impulsiv);
                    InitWriter.Write(PPMGlobals.Mit_Schwerkraft);
                    InitWriter.Write(PPMGlobals.Kv_dynamisch);
                    InitWriter.Write(PPMGlobals.Showablauf);
                    InitWriter.Write(PPMGlobals.Positionsmodus);
                    InitWriter.Write(PPMGlobals.PPMSchwerkraftfaktor);
                    InitWriter.Write(PPMGlobals.Ballanordnung);
                    InitWriter.Write(PPMGlobals.Ballbewegung.X);
                    InitWriter.Write(PPMGlobals.Ballbewegung.Y);
                    InitWriter.Write(PPMGlobals.Ballbewegung.Z);
                    InitWriter.Write(PPMGlobals.Bbw_zufaellig);
                    InitWriter.Write(PPMGlobals.Kugelmax);
                    InitWriter.Write(PPMGlobals.KgGrFaktor);
                    InitWriter.Write(PPMGlobals.Rotation);
                    InitWriter.Write(PPMGlobals.Rotat_Zufall);
                    InitWriter.Write(PPMGlobals.Drehachse.X);
                    InitWriter.Write(PPMGlobals.Drehachse.Y);
                    InitWriter.Write(PPMGlobals.Drehachse.Z);
                    InitWriter.Write(PPMGlobals.Objekt_Art);
                    InitWriter.Write(PPMGlobals.KgGrvariabel);
                    InitWriter.Write(PPMGlobals.SynchronSignal);
                    InitWriter.Write(PPMGlobals.int_Arithmetik);
                    InitWriter.Write(PPMGlobals.Grafikausgabemodus);
                    InitWriter.Write(PPMGlobals.Klangthema);
                    InitWriter.Write(PPMGlobals.Klang3D);
                    InitWriter.Write(PPMGlobals.Raumfaktor.X);
                    InitWriter.Write(PPMGlobals.Raumfaktor.Y);
                    InitWriter.Write(PPMGlobals.Formgroesse_aktiv);
                    InitWriter.Write(PPMGlobals.Raumrotation);
                    InitWriter.Write(PPMGlobals.Raumrotation_Impulsiv);
                    InitWriter.Write(PPMGlobals.Raumumdrehungen);
                    InitWriter.Write(PPMGlobals.Soll_Wartezeit);
                    InitWriter.Write(PPMGlobals.Raumdrehachse.X);
                    InitWriter.Write(PPMGlobals.Raumdrehachse.Y);
                    InitWriter.Write(PPMGlobals.Raumdrehachse.Z);
                    // Platzhalter bis Position 1800
                    while (Initdatei.Position < 1800)
                        InitWriter.Write(false);
                }
            }
            catch
            {
                // Message rows are chosen by User_Language - 1, so User_Language is expected to be
                // 1 or higher here; column 2 is the read-failure text and column 3 the
                // write-failure text.
                if (Aktion == 1)
                    MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 2],
                        BASIS_TEXTE.BasisTexte[BGlobals.User_Language - 1, 0],
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                else if (Aktion == 2)
                    MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 3] ,
                        BASIS_TEXTE.BasisTexte[BGlobals.User_Language - 1, 0],
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // schließen
                if (Aktion == 1 && InitReader != null)
                    InitReader.Close();
                else if (Aktion == 2 && InitWriter != null)
                    InitWriter.Close();
            }

            // Returns the resolved path whether the read or write worked or failed; callers learn
            // of failures only through the message box.
            return Dateiname;
        }


        // Titeltext
        protected override void Titeltext()
        {
            // Title is taken from the project text table by language; column 3 in the test
            // version, column 0 otherwise.
            string s_titel;

            if (BGlobals.TESTVERSION)
                s_titel = PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 3];
            else
                s_titel = PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0];
            // Prefixes the program number, e.g. ProgrammNr 4 and title "X" give "4. X".
            s_titel = BGlobals.ProgrammNr + ". " + s_titel;

            // Windows-Formtitel
            this.Text = s_titel;
        }

        // Komponente initialisieren
        protected override void InitializeComponent()
        {
            this.SuspendLayout();

            // Form
            AutoScaleBaseSize = new Size(5, 13);
            MinimumSize = new System.Drawing.Size(PPMOBILE_GLOBALS.PPMTRACKMINX, PPMOBILE_GLOBALS.PPMTRACKMINY);
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(490, 520);
            BackColor = Color.Bisque;
            Name = "PERPETUUM MOBILE";
            Text = "Perpetuum mobile";

            this.ResumeLayout(false);
        }


        // Form-Menüs erzeugen
        public override void ErzeugeFormMenues(ref MenuStrip BasisHauptMenue,
            ref ContextMenuStrip BasisKontextMenue, int User_Language)
        {
            // Builds the localized main menu: base items first, then this project's items with
            // Raumgrafik and viewer-position submenus, then the dialog is refreshed if this form
            // owns it.
            try
            {
                // wenn nicht im Owner-Thread
                if (InvokeRequired)
                {
                    // Off the UI thread the call is queued with BeginInvoke and this call returns
                    // at once; the menus are built later on the owner thread.
                    ErzeugeFormMenuesDelegate ProcDelegate = new ErzeugeFormMenuesDelegate(ErzeugeFormMenues);
                    this.BeginInvoke(ProcDelegate, new object[] { BasisHauptMenue, BasisKontextMenue, User_Language });
                }
                else
                {
                    // Row index into the localized text tables.
                    int Index;

                    // Basismenues
                    base.ErzeugeFormMenues(ref BasisHauptMenue, ref BasisKontextMenue, User_Language);

                    // Sprachmenue
                    Index = User_Language;
                    // Turns the 1-based language into a 0-based row: 1 gives 0 and 2 gives 1,
                    // while 0 stays 0 instead of becoming -1.
                    if (User_Language >= 1) Index--;

                    // Hauptmenü
                    BGlobals.HauptMenueItems[0].Text = "&" + PPM_TEXTE.ProjektTexte[Index, 0];
                    // ProgrammMenue
                    EventHandler onClick = new EventHandler(ProgrammMenueOnClick);
                    // Hover, not click, shows the item's help line in the status bar.
                    EventHandler onSelect = new EventHandler(ProgrammMenueOnSelect);
                    // One item per column of the text table, so the number of project menu items
                    // follows the table, not a constant.
                    ToolStripMenuItem[] ProgrammMenueItems =
                        new ToolStripMenuItem[PPM_MENUE_TEXTE.PPMMenueTexte.GetLength(1)];
                    for (int Item = 0; Item < PPM_MENUE_TEXTE.PPMMenueTexte.GetLength(1); Item++)
                    {
                        // Separator rows still get a hidden item, so array positions keep matching
                        // the text table columns and the fixed indexes used below (0, 1, 2, 3, 4).
                        if (PPM_MENUE_TEXTE.PPMMenueTexte[Index, Item, 0] == "-")
                        {
                            // Placeholder text only; the item is hidden right away.
                            ProgrammMenueItems[Item] = new ToolStripMenuItem("------------");
                            ProgrammMenueItems[Item].Visible = false;
                        }
                        else
                            ProgrammMenueItems[Item] = new ToolStripMenuItem(
                                PPM_MENUE_TEXTE.PPMMenueTexte[Index, Item, 0], null, onClick);
                        // Statuszeilen-Meldung erzeugen
                        ProgrammMenueItems[Item].MouseHover += onSelect;
                        // ImageIndex ist Menue-Nr in Hilfe
                        ProgrammMenueItems[Item].ImageIndex = BGlobals.ProgrammMenueItems.Length + Item;
                    }
                    // Kanonischer Ablauf
                    ProgrammMenueItems[0].Checked = PPMGlobals.Showablauf;
                    // Alternierende Rotation
                    ProgrammMenueItems[1].Checked = PPMGlobals.Raumrotation;
                    // Theater-Dialog
                    ProgrammMenueItems[4].ShortcutKeys = Keys.Control | Keys.D;
                    // Stored so the popup handler can enable or disable items 0 and 1 later.
                    PPMGlobals.ProgrammMenueItems = ProgrammMenueItems;
                    // Appended after the base items already in the first main-menu entry.
                    BGlobals.HauptMenueItems[0].DropDownItems.AddRange(ProgrammMenueItems);
                    // Separator positions count the whole drop-down after AddRange, base items
                    // included; the second insert at 8 is counted after the first one has shifted
                    // later items by one.
                    BGlobals.HauptMenueItems[0].DropDownItems.Insert(6, new ToolStripSeparator());
                    BGlobals.HauptMenueItems[0].DropDownItems.Insert(8, new ToolStripSeparator());

                    // Raumgrafik Menü
                    onClick = new EventHandler(RaumgrafikMenueOnClick);
                    // Each submenu item's ImageIndex equals its position, and the click handler
                    // stores that value as the Raumgrafik mode.
                    onSelect = new EventHandler(RaumgrafikMenueOnSelect);
                    // One item per column of the Raumgrafik text table; the item's position is
                    // both its mode number and its help-topic number.
                    ToolStripMenuItem[] RaumgrafikMenueItems =
                        new ToolStripMenuItem[PPM_MENUE_TEXTE.RaumgrafikMenueTexte.GetLength(1)];
                    // Every item starts unchecked; only the current mode is marked below.
                    for (int Item = 0; Item < PPM_MENUE_TEXTE.RaumgrafikMenueTexte.GetLength(1); Item++)
                    {
                        RaumgrafikMenueItems[Item] = new ToolStripMenuItem(
                            PPM_MENUE_TEXTE.RaumgrafikMenueTexte[Index, Item, 0], null, onClick);
                        // Statuszeilen-Meldung erzeugen
                        RaumgrafikMenueItems[Item].MouseHover += onSelect;
                        // HäckchenStatus von RaumgrafikRadioButtons übernehmen
                        RaumgrafikMenueItems[Item].CheckState = CheckState.Unchecked;
                        // ImageIndex ist Menue-Nr in Hilfe
                        RaumgrafikMenueItems[Item].ImageIndex = Item;
                    }
                    // Default-Button markieren
                    RaumgrafikMenueItems[PPMGlobals.Raumgrafik].CheckState = CheckState.Indeterminate;
                    // Kept apart from the context-menu copy so the popup handler can change both
                    // menus.
                    PPMGlobals.RaumgrafikMenueItems = RaumgrafikMenueItems;
                    // Item 2 of the project menu holds the Raumgrafik submenu; the popup handler
                    // runs each time it opens.
                    ProgrammMenueItems[2].DropDownItems.AddRange(RaumgrafikMenueItems);
                    ProgrammMenueItems[2].DropDownOpening += new EventHandler(this.RaumgrafikMenueOnPopup);

                    // Zuschauerpositions-Menü
                    onClick = new EventHandler(RaumpositionMenueOnClick);
                    // Item positions are 0-based while Positionsmodus is 1-based; the click
                    // handler adds 1.
                    onSelect = new EventHandler(RaumpositionMenueOnSelect);
                    // One item per column of the viewer-position text table.
                    ToolStripMenuItem[] RaumpositionMenueItems =
                        new ToolStripMenuItem[PPM_MENUE_TEXTE.RaumpositionMenueTexte.GetLength(1)];
                    // Every item starts unchecked; the current position is marked after the loop.
                    for (int Item = 0; Item < PPM_MENUE_TEXTE.RaumpositionMenueTexte.GetLength(1); Item++)
                    {
                        RaumpositionMenueItems[Item] = new ToolStripMenuItem(
                            PPM_MENUE_TEXTE.RaumpositionMenueTexte[Index, Item, 0], null, onClick);
                        // Statuszeilen-Meldung erzeugen
                        RaumpositionMenueItems[Item].MouseHover += onSelect;
                        // HäckchenStatus von RaumpositionRadioButtons übernehmen
                        RaumpositionMenueItems[Item].CheckState = CheckState.Unchecked;
                        // ImageIndex ist Menue-Nr in Hilfe
                        RaumpositionMenueItems[Item].ImageIndex = Item;
                    }
                    // Default-Button markieren
                    RaumpositionMenueItems[PPMGlobals.Positionsmodus - 1].CheckState = CheckState.Indeterminate;
                    // Stored in its own field, apart from the context-menu array.
                    PPMGlobals.ZuschauerpositionMenueItems = RaumpositionMenueItems;
                    // Item 3 of the project menu holds the viewer-position submenu.
                    ProgrammMenueItems[3].DropDownItems.AddRange(RaumpositionMenueItems);
                    // Hauptmenü sichtbar
                    if (BGlobals.BasisHauptMenueAnzeige)
                    {
                        // Clears the form's main strip before attaching the rebuilt one, and only
                        // when the base settings say the main menu is shown.
                        MainMenuStrip = null;
                        MainMenuStrip = BasisHauptMenue;
                    }
                    // Dialog evtl. nachziehen
                    ALMEZO_THEATER theater = MdiParent as ALMEZO_THEATER;
                    // When the theater parent holds a settings dialog owned by this form, its Load
                    // handler is called again so its controls match the rebuilt menus.
                    if (theater != null && theater.TheaterGlobals.PPMobile_Dialog != null)
                        if (theater.TheaterGlobals.PPMobile_Dialog.Owner == this)
                            theater.TheaterGlobals.PPMobile_Dialog.LoadHandler(null, EventArgs.Empty);
                }
            }
            catch (Exception e) { Ausnahmeprotokollierung(e, true); }
        }
        /// <summary>
        /// Same signature as ErzeugeFormMenues so the method can queue itself through BeginInvoke.
        /// </summary>
        private delegate void ErzeugeFormMenuesDelegate(ref MenuStrip BasisHauptMenue,
            ref ContextMenuStrip BasisKontextMenue, int User_Language);


        // KontextMenue erzeugen
        public override void ErzeugeKontextMenue(ref ContextMenuStrip BasisKontextMenue, int User_Language)
        {
            // Same pattern as the main menu, but the items go into the context menu and there is
            // no thread check here, so the caller must be on the UI thread.
            try
            {
                // Row index into the localized text tables.
                int Index;

                // Basismenue
                base.ErzeugeKontextMenue(ref BasisKontextMenue, User_Language);
                // Sprachmenue
                Index = User_Language;
                // Same 1-based to 0-based mapping as in ErzeugeFormMenues.
                if (User_Language >= 1) Index--;

                // ProgrammMenue
                EventHandler onClick = new EventHandler(KontextMenueOnClick);
                // Hover shows the item's help line in the status bar.
                EventHandler onSelect = new EventHandler(KontextMenueOnSelect);
                // One item per column of the context-menu text table; each ImageIndex is offset by
                // the base context-item count.
                ToolStripMenuItem[] KontextMenueItems =
                    new ToolStripMenuItem[PPM_MENUE_TEXTE.KontextMenueTexte.GetLength(1)];
                // Items here have no separator placeholders, unlike the main project menu.
                for (int Item = 0; Item < PPM_MENUE_TEXTE.KontextMenueTexte.GetLength(1); Item++)
                {
                    KontextMenueItems[Item] = new ToolStripMenuItem(PPM_MENUE_TEXTE.KontextMenueTexte[Index, Item, 0], null, onClick);
                    // Statuszeilen-Meldung erzeugen
                    KontextMenueItems[Item].MouseHover += onSelect;
                    // ImageIndex ist Menue-Nr in Hilfe
                    KontextMenueItems[Item].ImageIndex = BGlobals.KontextMenueItems.Length + Item;
                }
                // Kanonischer Ablauf
                KontextMenueItems[0].Checked = PPMGlobals.Showablauf;
                // Alternierende Rotation
                KontextMenueItems[1].Checked = PPMGlobals.Raumrotation;
                // Kept so the context popup handler can disable items 0 and 1 in the test version.
                PPMGlobals.KontextMenueItems = KontextMenueItems;
                // Added through BGlobals, while the separators below go into the parameter; both
                // are assumed to refer to the same strip here.
                BGlobals.BasisKontextMenue.Items.AddRange(KontextMenueItems);
                // Inserts run in order and each shifts later items, so 5, 10 and 12 are positions
                // after the earlier separators are already in place.
                BasisKontextMenue.Items.Insert(1, new ToolStripSeparator());
                BasisKontextMenue.Items.Insert(5, new ToolStripSeparator());
                BasisKontextMenue.Items.Insert(10, new ToolStripSeparator());
                BasisKontextMenue.Items.Insert(12, new ToolStripSeparator());

                // Raumgrafik Menü
                onClick = new EventHandler(RaumgrafikMenueOnClick);
                // Same Raumgrafik items as the main menu, but a separate set, since one
                // ToolStripItem can only sit in one menu.
                onSelect = new EventHandler(RaumgrafikMenueOnSelect);
                // One item per column of the Raumgrafik text table, as in the main menu.
                ToolStripMenuItem[] RaumgrafikMenueItems =
                    new ToolStripMenuItem[PPM_MENUE_TEXTE.RaumgrafikMenueTexte.GetLength(1)];
                // Every item starts unchecked; the current mode is marked after the loop.
                for (int Item = 0; Item < PPM_MENUE_TEXTE.RaumgrafikMenueTexte.GetLength(1); Item++)
                {
                    RaumgrafikMenueItems[Item] = new ToolStripMenuItem(
                        PPM_MENUE_TEXTE.RaumgrafikMenueTexte[Index, Item, 0], null, onClick);
                    // Statuszeilen-Meldung erzeugen
                    RaumgrafikMenueItems[Item].MouseHover += onSelect;
                    // HäckchenStatus von RaumgrafikRadioButtons übernehmen
                    RaumgrafikMenueItems[Item].CheckState = CheckState.Unchecked;
                    // ImageIndex ist Menue-Nr in Hilfe
                    RaumgrafikMenueItems[Item].ImageIndex = Item;
                }
                // Default-Button markieren
                RaumgrafikMenueItems[PPMGlobals.Raumgrafik].CheckState = CheckState.Indeterminate;
                // Stored apart from the main-menu array; RaumgrafikMenueOnPopup changes both, so
                // both must be built before that submenu opens.
                PPMGlobals.RaumgrafikKontextMenueItems = RaumgrafikMenueItems;
                // Context item 2 holds the Raumgrafik submenu.
                KontextMenueItems[2].DropDownItems.AddRange(RaumgrafikMenueItems);
                // The same popup handler as the main-menu submenu, so both copies are adjusted
                // whichever one opens.
                KontextMenueItems[2].DropDownOpening += new EventHandler(this.RaumgrafikMenueOnPopup);

                // Zuschauerpositions-Menü
                onClick = new EventHandler(RaumpositionMenueOnClick);
                // Item positions are 0-based while Positionsmodus is 1-based; the click handler
                // adds 1.
                onSelect = new EventHandler(RaumpositionMenueOnSelect);
                // One item per column of the viewer-position text table.
                ToolStripMenuItem[] RaumpositionMenueItems =
                    new ToolStripMenuItem[PPM_MENUE_TEXTE.RaumpositionMenueTexte.GetLength(1)];
                // Every item starts unchecked; the current position is marked after the loop.
                for (int Item = 0; Item < PPM_MENUE_TEXTE.RaumpositionMenueTexte.GetLength(1); Item++)
                {
                    RaumpositionMenueItems[Item] = new ToolStripMenuItem(
                        PPM_MENUE_TEXTE.RaumpositionMenueTexte[Index, Item, 0], null, onClick);
                    // Statuszeilen-Meldung erzeugen
                    RaumpositionMenueItems[Item].MouseHover += onSelect;
                    // HäckchenStatus von RaumpositionRadioButtons übernehmen
                    RaumpositionMenueItems[Item].CheckState = CheckState.Unchecked;
                    // ImageIndex ist Menue-Nr in Hilfe
                    RaumpositionMenueItems[Item].ImageIndex = Item;
                }
                // Default-Button markieren
                RaumpositionMenueItems[PPMGlobals.Positionsmodus - 1].CheckState = CheckState.Indeterminate;
                // Stored apart from the main-menu viewer-position array.
                PPMGlobals.ZuschauerpositionKontextMenueItems = RaumpositionMenueItems;
                // Context item 3 holds the viewer-position submenu.
                KontextMenueItems[3].DropDownItems.AddRange(RaumpositionMenueItems);
            }
            catch (Exception e) { Ausnahmeprotokollierung(e, true); }
        }
        
        #region Events ======================================================================================
        
        // Eventhandler: wird nach dem Laden aufgerufen (bei Start)
        protected override void OnLoad(EventArgs e)
        {
            // Runs once at start: base load, a layout pass when neither status bar nor main menu
            // is shown, then scene setup and the window icon.
            try
            {
                // Base load runs first, since the checks below read status-bar and menu settings.
                base.OnLoad(e);

                // Anzeige der Statuszeile
                if (!BGlobals.StBar.Visible && !BGlobals.BasisHauptMenueAnzeige)
                    PanelOnResize(BGlobals.FormPanel, EventArgs.Empty);

                // Scene setup runs after the base load and the optional layout pass, so it sees
                // the final panel size.
                PPMProcs.Aufbauen();

                // Icon Logo
                var resources = new ComponentResourceManager(typeof(PERPETUUM_MOBILE));
                // The icon comes from this class's resources; if no such resource exists, the cast
                // gives null.
                Icon = resources.GetObject("PPMobile_1") as Icon;
            }
            catch (Exception err) { Ausnahmeprotokollierung(err, true); }
        }
        
        // Eventhandler: wird nach Größenveränderung aufgerufen
        protected override void PanelOnResize(object panel, EventArgs e)
        {
            // Sizes are worked out again after each panel resize, but not while multimedia content
            // is shown.
            try
            {
                // Base resizing runs first so that Groessen sees the updated panel size.
                base.PanelOnResize(panel, e);

                // Groessen is skipped while multimedia is shown and is not run later by this
                // handler.
                if (!BGlobals.Multimedia_Anzeige)
                    PPMProcs.Groessen();
            }
            catch (Exception err) { Ausnahmeprotokollierung(err, true); }
        }

        // Eventhandler: wird bei Fenster-Positionsänderung aufgerufen
        protected override void FormOnMove(object form, EventArgs e)
        {
            // Passes the ball area and, by reference, the cursor and screen-client rectangles, so
            // Verschieben can update the last two after the window moves.
            try
            {
                // PPMOBILE_PROCS: Verschieben auslösen
                PPMProcs.Verschieben(PPMGlobals.BlGr,
                    PPMGlobals.KugelRect, ref PPMGlobals.CursorRect, ref PPMGlobals.ScrClRect);
            }
            catch (Exception err) { Ausnahmeprotokollierung(err, true); }
        }

        // Eventhandler: wird bei Mausrad-Drehung aufgerufen
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // While multimedia is shown the wheel goes to the base class only.
            if (BGlobals.Multimedia_Anzeige)
            {
                // No simulation state changes while multimedia is shown.
                base.OnMouseWheel(e);
            }
            else if (!BGlobals.Pause && PPMGlobals.Showablauf && PPMGlobals.Positionsmodus == 3)
            {
                // In viewer-position mode 3 during the canonical show, the wheel moves a cursor
                // offset instead of zooming. Example: one notch of 120 adds 30, and the offset
                // stays between -200 and 600.
                PPMGlobals.CursorPos_Diff += e.Delta/4;
                // Lower bound of the cursor offset.
                if (PPMGlobals.CursorPos_Diff < -200)
                    PPMGlobals.CursorPos_Diff = -200;
                // Upper bound of the cursor offset.
                if (PPMGlobals.CursorPos_Diff > 600)
                    PPMGlobals.CursorPos_Diff = 600;
            }
            else if (!PPMGlobals.Formgroesse_aktiv)
            {
                // Outside that mode, and only when window-size control is off, each event zooms
                // the room by one step, whatever the size of Delta.
                if (e.Delta > 0)
                {
                    // X and Y grow together so the room keeps its aspect.
                    PPMGlobals.Raumfaktor.X++;
                    PPMGlobals.Raumfaktor.Y++;
                    // Capped at the same maximum that Programm_Init applies to loaded values.
                    if (PPMGlobals.Raumfaktor.X > PPMOBILE_GLOBALS.RAUMFAKTORMAX)
                        PPMGlobals.Raumfaktor.X = PPMOBILE_GLOBALS.RAUMFAKTORMAX;
                    if (PPMGlobals.Raumfaktor.Y > PPMOBILE_GLOBALS.RAUMFAKTORMAX)
                        PPMGlobals.Raumfaktor.Y = PPMOBILE_GLOBALS.RAUMFAKTORMAX;
                    // 255 marks that the room factor has just changed, before Groessen
                    // recalculates sizes.
                    PPMGlobals.Raumfaktor_Neu = 255;
                    // Sizes are recomputed at once through the helper reached via PPMGlobals.
                    PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
                }
                else
                {
                    // X and Y shrink together by one step.
                    PPMGlobals.Raumfaktor.X--;
                    PPMGlobals.Raumfaktor.Y--;
                    // The room factor never drops below 1.
                    if (PPMGlobals.Raumfaktor.X < 1)
                        PPMGlobals.Raumfaktor.X = 1;
                    if (PPMGlobals.Raumfaktor.Y < 1)
                        PPMGlobals.Raumfaktor.Y = 1;
                    // Same change marker as when zooming in.
                    PPMGlobals.Raumfaktor_Neu = 255;
                    // Sizes are recomputed after shrinking too.
                    PPMGlobals.Perpetuum_Mobile.PPMProcs.Groessen();
                }
            }
        }

        // Eventhandler: wird bei Maustaste aufgerufen
        protected override void PanelOnMouseDown(object panel, MouseEventArgs e)
        {
            // Base handling runs first, then the left or right button goes to PPMProcs; other
            // buttons get only the base handling.
            base.PanelOnMouseDown(panel, e);
            // Left and right buttons have their own handlers in PPMProcs.
            if (e.Button == MouseButtons.Left)
                PPMProcs.LMausTaste(e);
            else if (e.Button == MouseButtons.Right)
                PPMProcs.RMausTaste(e);
        }

        // Eventhandler: wird bei Mausbewegung aufgerufen
        protected override void PanelOnMouseMove(object panel, MouseEventArgs e)
        {
            // PPMOBILE_PROCS: Mausbewegung auslösen
            PPMProcs.Mausbewegung(e);
        }

        // Eventhandler: wird bei Tasteneingabe in View aufgerufen
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // While multimedia is shown keys go to the base class; otherwise they go only to the
            // simulation's keyboard handler, not to the base.
            if (BGlobals.Multimedia_Anzeige)
            {
                // Base key handling applies only while multimedia is shown.
                base.OnKeyDown(e);
            }
            else
            {
                // The simulation gets all keys while no multimedia is shown.
                PPMProcs.Tastatur(e);
            }
        }

        #region Closed/Dispose/Unload
        
        // Eventhandler: wird beim Schliessen ausgelöst
        protected override void OnClosed(EventArgs e)
        {
            // After the base close, each drawing object is disposed and set to null so nothing
            // uses a disposed object; BlackPen being null also stops Programm from creating a new
            // simulation.
            base.OnClosed(e);

            // Each brush and pen is disposed only if present, and then set to null.
            if (PPMGlobals.HatchBrush != null)
            {
                // The hatch brush is freed first.
                PPMGlobals.HatchBrush.Dispose();
                PPMGlobals.HatchBrush = null;
            }
            // Solid white brush.
            if (PPMGlobals.SolidWhiteBrush != null)
            {
                PPMGlobals.SolidWhiteBrush.Dispose();
                PPMGlobals.SolidWhiteBrush = null;
            }
            // Solid black brush.
            if (PPMGlobals.SolidBlackBrush != null)
            {
                PPMGlobals.SolidBlackBrush.Dispose();
                PPMGlobals.SolidBlackBrush = null;
            }
            // BlackPen becoming null is also the signal checked in Programm.
            if (PPMGlobals.BlackPen != null)
            {
                PPMGlobals.BlackPen.Dispose();
                PPMGlobals.BlackPen = null;
            }
            // White pen.
            if (PPMGlobals.WhitePen != null)
            {
                PPMGlobals.WhitePen.Dispose();
                PPMGlobals.WhitePen = null;
            }
            // Sound cleanup: first every sound object up to Klangdateien is disposed and cleared,
            // then every media player is stopped and disposed.
            if (PPMGlobals.DSound != null)
            {
                // Index for the sound-object loop.
                int i = 0;
                // The do-while runs its body before the first test, so index 0 is always checked.
                do
                {
                    // Only existing sound objects are disposed.
                    if (PPMGlobals.DSound.Klaenge[i] != null)
                    {
                        // Disposed and set to null, as with the drawing objects above.
                        PPMGlobals.DSound.Klaenge[i].Dispose();
                        PPMGlobals.DSound.Klaenge[i] = null;
                    }
                    i++;
                } while (i < PPMGlobals.DSound.Klangdateien);

                // Players are stopped before they are disposed.
                for (int i2 = 0; i2 < PPMGlobals.DSound.Klangdateien; i2++)
                {
                    // Only existing players are stopped and disposed.
                    if (PPMGlobals.DSound.MMSoundPlayer[i2] != null)
                    {
                        // Stop comes before Dispose for each player.
                        PPMGlobals.DSound.MMSoundPlayer[i2].Stop();
                        PPMGlobals.DSound.MMSoundPlayer[i2].Dispose();
                    }
                }
            }
        }

        // Eventhandler: wird beim Entladen ausgelöst
        protected override void Dispose(bool disposing)
        {
            // The container is only released on an explicit dispose, not on finalization.
            if (disposing)
            {
                // Null check before disposing the container.
                if (components != null)
                    components.Dispose();
            }
            // Base disposal always runs, whether or not disposing is true.
            base.Dispose(disposing);
        }
        
        #endregion Closed/Dispose/Unload

        #region Eventhandler ------------------------------------------------------------------------------

        // Eventhandling von Basismenue
        public override void MenuCompleteHandler(object menue, EventArgs e)
        {
            // When a menu closes the status bar goes back to the simulation's own text, unless
            // multimedia is shown.
            if (BGlobals.Multimedia_Anzeige)
                base.MenuCompleteHandler(menue, e);
            else
                PPMProcs.StatusBarText_Init();
        }

        // Eventhandling von ProgrammMenu Click
        public override void ProgrammMenueOnClick(object menue, EventArgs e)
        {
            // Handles clicks on the project's main-menu items: test-version limits first, then own
            // items by ImageIndex, while base items go to the base class followed by
            // RMausTaste(null).
            try
            {
                // Runtime-Error-Abfang
                if (InvokeRequired)
                {
                    // The handler queues itself for the UI thread.
                    EventHandler ProcDelegate = new EventHandler(ProgrammMenueOnClick);
                    // BeginInvoke followed by EndInvoke blocks the calling thread until the UI
                    // thread has run the handler, so off-thread callers see the result before they
                    // go on.
                    IAsyncResult syncronizer = this.BeginInvoke(ProcDelegate, new object[] { menue, e });
                    this.EndInvoke(syncronizer);
                }
                else
                {
                    // In the test version each click first caps balls at 3 and turns off the
                    // canonical show, the blocker and the alternating rotation.
                    if (BGlobals.TESTVERSION)
                    {
                        // Both the maximum and the starting ball count are fixed at 3.
                        PPMGlobals.PPMKUGELMAX_ANZ = PPMGlobals.PPMKUGELANF_ANZ = 3;
                        // A ball count above the new maximum is cut back to it.
                        if (PPMGlobals.Kugelmax > PPMGlobals.PPMKUGELMAX_ANZ)
                            PPMGlobals.Kugelmax = PPMGlobals.PPMKUGELMAX_ANZ;
                        // These flags are turned off before the switch, so a toggle below flips
                        // them from false.
                        PPMGlobals.Showablauf = false;
                        PPMGlobals.Mit_Blocker = false;
                        PPMGlobals.Raumrotation = false;
                    }

                    // Own items carry an ImageIndex at or above the base item count, as set in
                    // ErzeugeFormMenues.
                    ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
                    // Number of base program-menu items.
                    int BasisLaenge = (BGlobals.ProgrammMenueItems).Length;
                    // eigene Menüelemente
                    if (ToolMenue.ImageIndex >= BasisLaenge)
                    {
                        // The action is chosen by the item's ImageIndex.
                        switch (ToolMenue.ImageIndex)
                        {
                            // Kanonischer Ablauf
                            case 1:
                                // Toggles the canonical show.
                                PPMGlobals.Showablauf = !PPMGlobals.Showablauf;
                                break;
                            // Alternierende Rotation
                            case 2:
                                // Toggles the alternating room rotation.
                                PPMGlobals.Raumrotation = !PPMGlobals.Raumrotation;
                                break;
                            // Theater-Dialog
                            case 5:
                                // A dialog held by the theater parent is reused first; otherwise
                                // this form's own dialog is created once and then only brought to
                                // the front.
                                ALMEZO_THEATER theater = MdiParent as ALMEZO_THEATER;
                                if (theater != null && theater.TheaterGlobals.PPMobile_Dialog != null)
                                {
                                    // The theater's dialog is brought to the front.
                                    theater.TheaterGlobals.PPMobile_Dialog.Activate();
                                }
                                else
                                if (PPMobile_Dialog == null)
                                {
                                    // The new dialog shares PPMGlobals, so its changes go straight
                                    // into the running simulation's state.
                                    PPMobile_Dialog = new PPMOBILE_DIALOG(this.PPMGlobals, this.BGlobals);
                                    // Owner is what later refresh calls compare against before
                                    // updating the dialog.
                                    PPMobile_Dialog.Owner = this;
                                    // Registers the dialog with the theater so other code there
                                    // can find it.
                                    if (theater != null)
                                        theater.TheaterGlobals.PPMobile_Dialog = PPMobile_Dialog;
                                    // Shown without blocking, so the simulation keeps running.
                                    PPMobile_Dialog.Show();
                                }
                                else PPMobile_Dialog.Activate();
                                // End of the dialog case.
                                break;
                            // Beenden
                            case 6:
                                // Closing runs OnClosed, which frees the drawing and sound
                                // resources.
                                Close();
                                break;
                        }
                    }
                    // unter Basismenüs
                    else
                    {
                        // Base items are handled by the base class, and RMausTaste(null) then
                        // follows, as after a right click.
                        base.ProgrammMenueOnClick(menue, e);
                        PPMProcs.RMausTaste(null);
                    }
                }
            }
            catch (Exception err) { Ausnahmeprotokollierung(err, true); }
        }
        
        // Eventhandling von ProgrammMenue Popup
        protected override void ProgrammMenueOnPopup(object menue, EventArgs e)
        {
            // Testversion
            if (BGlobals.TESTVERSION)
            {
                // Test version: the first two project items (canonical show and alternating
                // rotation) stay disabled once the menu has opened.
                PPMGlobals.ProgrammMenueItems[0].Enabled = false;
                PPMGlobals.ProgrammMenueItems[1].Enabled = false;
            }
        }

        // Eventhandling von ProgrammMenue Select
        protected override void ProgrammMenueOnSelect(object menue, EventArgs e)
        {
            // Own items map to a column of the project text table at ImageIndex - base count.
            // Example: 5 base items and ImageIndex 7 select column 2.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            int BasisLaenge = (BGlobals.ProgrammMenueItems).Length;
            // eigene Menüelemente
            if (ToolMenue.ImageIndex >= BasisLaenge)
                BGlobals.StBar.Items[0].Text = PPM_MENUE_TEXTE.PPMMenueTexte[BGlobals.User_Language - 1, ToolMenue.ImageIndex - BasisLaenge, 1];
            // unter Basismenüs
            else
                base.ProgrammMenueOnSelect(menue, e);
        }

        // Eventhandling von KontextMenue Click
        protected override void KontextMenueOnClick(object menue, EventArgs e)
        {
            // Same test-version limits as the main-menu click, applied before every context
            // action.
            if (BGlobals.TESTVERSION)
            {
                // Both the maximum and the starting ball count are fixed at 3.
                PPMGlobals.PPMKUGELMAX_ANZ = PPMGlobals.PPMKUGELANF_ANZ = 3;
                // A ball count above the new maximum is cut back to it.
                if (PPMGlobals.Kugelmax > PPMGlobals.PPMKUGELMAX_ANZ)
                    PPMGlobals.Kugelmax = PPMGlobals.PPMKUGELMAX_ANZ;
                // These flags are turned off before the switch.
                PPMGlobals.Showablauf = false;
                PPMGlobals.Mit_Blocker = false;
                PPMGlobals.Raumrotation = false;
            }

            // Own items are found by comparing ImageIndex with the base context-item count.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            // Number of base context-menu items.
            int BasisLaenge = (BGlobals.KontextMenueItems).Length;
            // eigene Menüelemente
            if (ToolMenue.ImageIndex >= BasisLaenge)
            {
                // The action is chosen by the item's ImageIndex.
                switch (ToolMenue.ImageIndex)
                {
                    // Kanonischer Ablauf
                    case 4:
                        // Toggles the canonical show.
                        PPMGlobals.Showablauf = !PPMGlobals.Showablauf;
                        break;
                    // Alternierende Rotation
                    case 5:
                        // Toggles the alternating room rotation.
                        PPMGlobals.Raumrotation = !PPMGlobals.Raumrotation;
                        break;

                    // Theater-Dialog
                    case 8:
                        // Same reuse-or-create order as in the main-menu click: theater dialog
                        // first, then this form's own dialog.
                        ALMEZO_THEATER theater = MdiParent as ALMEZO_THEATER;
                        if (theater != null && theater.TheaterGlobals.PPMobile_Dialog != null)
                        {
                            // The theater's dialog is brought to the front.
                            theater.TheaterGlobals.PPMobile_Dialog.Activate();
                        }
                        else
                            if (PPMobile_Dialog == null)
                        {
                            // Shares PPMGlobals, as in the main-menu click.
                            PPMobile_Dialog = new PPMOBILE_DIALOG(this.PPMGlobals, this.BGlobals);
                            // Owner is what later refresh calls compare against.
                            PPMobile_Dialog.Owner = this;
                            // Registers the dialog with the theater.
                            if (theater != null)
                                theater.TheaterGlobals.PPMobile_Dialog = PPMobile_Dialog;
                            // Shown without blocking.
                            PPMobile_Dialog.Show();
                        }
                        else PPMobile_Dialog.Activate();
                        // End of the dialog case.
                        break;
                    // Cases 6 and 7 are handled as no-ops here.
                    case 6: // Startseite
                    // The close case takes no action in this switch.
                    case 7: // Beenden
                        // Falls out of the switch with no action.
                        break;
                }
            }
            // unter Basismenüs
            else
            {
                // Base context items are handled by the base class, and RMausTaste(null) follows.
                base.KontextMenueOnClick(menue, e);
                PPMProcs.RMausTaste(null);
            }
        }
        
        // Eventhandling von KontextMenue Popup
        protected override void KontextMenueOnPopup(object menue, EventArgs e)
        {
            // Hanglinks-Block bei PPMobile
            BGlobals.KontextMenueItems[2].Visible = false;
            // Base context items 2 and 3 are hidden each time the menu opens, before the
            // test-version check.
            BGlobals.KontextMenueItems[3].Visible = false;
            // Testversion
            if (BGlobals.TESTVERSION)
            {
                // Test version: the first two project context items are disabled each time the
                // menu opens.
                PPMGlobals.KontextMenueItems[0].Enabled = false;
                PPMGlobals.KontextMenueItems[1].Enabled = false;
            }
        }
        
        // Eventhandling von KontextMenue Select
        protected override void KontextMenueOnSelect(object menue, EventArgs e)
        {
            // Own items map to a column of the context text table at ImageIndex - base
            // context-item count.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            // Number of base context-menu items.
            int BasisLaenge = (BGlobals.KontextMenueItems).Length;
            // eigene Menüelemente
            if (ToolMenue.ImageIndex >= BasisLaenge)
                BGlobals.StBar.Items[0].Text = PPM_MENUE_TEXTE.KontextMenueTexte[BGlobals.User_Language - 1,
                    ToolMenue.ImageIndex - BasisLaenge, 1];
            // unter Basismenüs
            else
                base.KontextMenueOnSelect(menue, e);
        }

        // Eventhandling von RaumgrafikMenue Click
        public void RaumgrafikMenueOnClick(object menue, EventArgs ea)
        {
            // Runtime-Error-Abfang
            if (InvokeRequired)
            {
                // Off the UI thread the click is queued with BeginInvoke and not waited for,
                // unlike ProgrammMenueOnClick.
                EventHandler ProcDelegate = new EventHandler(RaumgrafikMenueOnClick);
                // The call returns at once; the change happens later on the UI thread.
                BeginInvoke(ProcDelegate, new object[] { menue, ea });
            }
            else
            {
                // Submenu ImageIndex equals item position, so the position becomes the new
                // Raumgrafik mode.
                ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
                // The mode change and the redraw request happen inside the thread lock; finally
                // releases it even if Showraum throws.
                ThreadSynchroStart();
                try
                {
                    // Stores the chosen mode.
                    PPMGlobals.Raumgrafik = ToolMenue.ImageIndex;
                    // defaultmäßig neue Bitmap-Ableitung mit Showraum
                    if (PPMGlobals.Raumgrafik == 3 && BGlobals.Multimedia_Anzeige == false)
                    {
                        // Mode 3 outside multimedia sets bit 1 of Gr_Init, keeping other bits, and
                        // rebuilds the show room at once.
                        PPMGlobals.Gr_Init |= 1;
                        // Rebuilds the show room right away for mode 3.
                        PPMShowraum.Showraum(true, false);
                    }
                    else
                    {
                        // Showraum-Nachzeichnung anstoßen
                        PPMGlobals.Showraum_zeichnen = 2;
                        // Other modes only request a redraw (value 2) and set the pause flag,
                        // leaving the work to the running simulation.
                        BGlobals.Pause_Aussetzen = true;
                    }
                }
                finally { ThreadSynchroEnde(); }

                // The owned dialog's graphics page is refreshed after the lock is released.
                ALMEZO_THEATER theater = MdiParent as ALMEZO_THEATER;
                // Refreshes only a dialog held by the theater parent and owned by this form.
                if ((theater != null) && (theater.TheaterGlobals.PPMobile_Dialog != null))
                    if ((theater.TheaterGlobals.PPMobile_Dialog.Owner == this))
                        theater.TheaterGlobals.PPMobile_Dialog.Grafik_Init(true, false);
            }
        }

        // Eventhandling von neuem Raumgrafik-Menu-Element per Popup
        private void RaumgrafikMenueOnPopup(System.Object obj, System.EventArgs ea)
        {
            // Testversion
            if (BGlobals.TESTVERSION)
            {
                // Test version: the first Raumgrafik mode is disabled in both menus, so both item
                // arrays must already exist.
                PPMGlobals.RaumgrafikMenueItems[0].Enabled = false;
                PPMGlobals.RaumgrafikKontextMenueItems[0].Enabled = false;
            }
        }

        // Eventhandling von Raumgrafik-Menue Select
        private void RaumgrafikMenueOnSelect(object obj, EventArgs ea)
        {
            // Submenu ImageIndex is the column of the Raumgrafik text table; row is User_Language
            // - 1.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)obj;
            // Column 1 holds the status-bar help line.
            BGlobals.StBar.Items[0].Text = PPM_MENUE_TEXTE.RaumgrafikMenueTexte[BGlobals.User_Language - 1, ToolMenue.ImageIndex, 1];
        }

        // Eventhandling von RaumpositionMenu Click
        public void RaumpositionMenueOnClick(System.Object obj, System.EventArgs ea)
        {
            // Submenu position plus one gives the 1-based viewer position, e.g. the third item
            // sets mode 3.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)obj;
            // Stores the new 1-based viewer position.
            PPMGlobals.Positionsmodus = ToolMenue.ImageIndex + 1;
            // The 3D sound listener is moved to match the new viewer position only when
            // DirectSound started correctly.
            if (PPMGlobals.DSound.DirectSoundOK)
                PPMGlobals.DSound.Set3DListener(PPMGlobals.KugelRect, PPMGlobals.Positionsmodus, PPMGlobals.Raumtiefe);

            // Showraum-Nachzeichnung anstoßen
            PPMGlobals.Showraum_zeichnen = 1;
            // Unlike the Raumgrafik click, the redraw request here is value 1, together with the
            // same pause flag.
            BGlobals.Pause_Aussetzen = true;
            // Looks for a dialog held by the theater parent.
            ALMEZO_THEATER theater = MdiParent as ALMEZO_THEATER;
            // Only a dialog owned by this form has its basic page reloaded.
            if ((theater != null) && (theater.TheaterGlobals.PPMobile_Dialog != null))
                if ((theater.TheaterGlobals.PPMobile_Dialog.Owner == this))
                    theater.TheaterGlobals.PPMobile_Dialog.Basis_Init(true, false);
        }

        // Eventhandling von Raumposition-Menue Select
        private void RaumpositionMenueOnSelect(object obj, EventArgs ea)
        {
            // Submenu ImageIndex is the column of the viewer-position text table.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)obj;
            // Column 1 holds the status-bar help line.
            BGlobals.StBar.Items[0].Text = PPM_MENUE_TEXTE.RaumpositionMenueTexte[BGlobals.User_Language - 1, ToolMenue.ImageIndex, 1];
        }

        // Eventhandling von HilfeMenü Click
        protected override void HilfeMenueOnClick(object menue, EventArgs e)
        {
            // Case 1 opens the table of contents, case 2 a fixed topic page, case 3 the info box;
            // Help_Language 1 to 7 picks the help file, and other values open nothing.
            ToolStripMenuItem ToolMenue = (ToolStripMenuItem)menue;
            // The help action is chosen by the item's ImageIndex.
            switch (ToolMenue.ImageIndex)
            {
                // ?/Hilfe
                case 1:
                    // Each language value maps to its own compiled help file.
                    switch (BGlobals.Help_Language)
                    {
                        // German help file.
                        case 1:
                            // Opens the contents page.
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Deutsch.chm", HelpNavigator.TableOfContents);
                            break;
                        // English help file.
                        case 2:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_English.chm", HelpNavigator.TableOfContents);
                            break;
                        // Spanish help file.
                        case 3:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Spanish.chm", HelpNavigator.TableOfContents);
                            break;
                        // Portuguese help file.
                        case 4:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Portuguese.chm", HelpNavigator.TableOfContents);
                            break;
                        // Italian help file.
                        case 5:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Italian.chm", HelpNavigator.TableOfContents);
                            break;
                        // French help file.
                        case 6:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_French.chm", HelpNavigator.TableOfContents);
                            break;
                        // Value 7 uses the file for other languages.
                        case 7:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_other.chm", HelpNavigator.TableOfContents);
                            break;
                    }
                    // End of the contents case.
                    break;
                // ?/Suchen
                case 2:
                    // Same language-to-file mapping, but each call opens the same topic page
                    // inside the file.
                    switch (BGlobals.Help_Language)
                    {
                        // German help file.
                        case 1:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Deutsch.chm", @"html/ppmo8wol.htm");
                            break;
                        // English help file.
                        case 2:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_English.chm", @"html/ppmo8wol.htm");
                            break;
                        // Spanish help file.
                        case 3:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Spanish.chm", @"html/ppmo8wol.htm");
                            break;
                        // Portuguese help file.
                        case 4:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Portuguese.chm", @"html/ppmo8wol.htm");
                            break;
                        // Italian help file.
                        case 5:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_Italian.chm", @"html/ppmo8wol.htm");
                            break;
                        // French help file.
                        case 6:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_French.chm", @"html/ppmo8wol.htm");
                            break;
                        // File for other languages.
                        case 7:
                            Help.ShowHelp(this, "Perpetuum_mobile_7_0_other.chm", @"html/ppmo8wol.htm");
                            break;
                    }
                    // End of the topic case.
                    break;
                // ?/Info
                case 3:
                    // The info box takes the form title as its caption and product name.
                    ABOUTBOX infoBox = new ABOUTBOX();
                    infoBox.Text = infoBox.labelProductName.Text = this.Text;
                    // The logo comes from this class's resources.
                    ComponentResourceManager resources = new ComponentResourceManager(typeof(PERPETUUM_MOBILE));
                    infoBox.logoPictureBox.Image = resources.GetObject("Palette-Text-Logo") as Image;
                    // The description text is cleared; a link label docked inside it shows the
                    // localized text instead.
                    infoBox.textBoxDescription.Text = "";
                    // A single link label carries every link range.
                    LinkLabel webLinkLabel = new LinkLabel();
                    // Docked to fill the description box.
                    webLinkLabel.Parent = infoBox.textBoxDescription;
                    // Fills the description box.
                    webLinkLabel.Dock = DockStyle.Fill;
                    // Project text column 1 in the user's language holds the text that the link
                    // ranges are searched in.
                    webLinkLabel.Text = PPM_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 1];
                    // Text is centered in the box.
                    webLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
                    // All ranges share one click handler, which opens the target stored with the
                    // clicked range.
                    webLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(WebLinkLabel_LinkClicked);
                    // The web-address text is searched for in the label text, and its position and
                    // length form the first link range.
                    string gsWebAdresse = "www.shop.example";
                    // IndexOf gives the start of the range within the label text.
                    int gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                    // The range covers as many characters as the searched text has.
                    webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example");
                    // Languages 1 to 6 add two more ranges found by searching localized words in
                    // the label text; language 7 gets only the first link.
                    switch (BGlobals.User_Language)
                    {
                        // German words for the shop and developer links.
                        case 1:
                            // Shop word.
                            gsWebAdresse = "Download-Shop";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/PC-Spiele-NetV7");
                            // Developer word.
                            gsWebAdresse = "Entwickler";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/Entwicklung");
                            break;
                        // English words.
                        case 2:
                            // Shop word.
                            gsWebAdresse = "Download-Shop";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/PC-Games-NetV7");
                            // Developer word.
                            gsWebAdresse = "developers";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/Development");
                            break;
                        // Spanish words.
                        case 3:
                            // Shop word.
                            gsWebAdresse = "Descargar-tienda";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/PC-Games-NetV7");
                            // Developer word.
                            gsWebAdresse = "diseñadores";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/Development");
                            break;
                        // Portuguese words.
                        case 4:
                            // Shop word.
                            gsWebAdresse = "Baixar-loja";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/PC-Games-NetV7");
                            // Developer word.
                            gsWebAdresse = "fomentador";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/Development");
                            break;
                        // Italian words.
                        case 5:
                            // Shop word.
                            gsWebAdresse = "Scarica-negozio";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/PC-Games-NetV7");
                            // Developer word.
                            gsWebAdresse = "sviluppatore";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/Development");
                            break;
                        // French words.
                        case 6:
                            // Shop word.
                            gsWebAdresse = "Téléchargez le magasin";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/PC-Games-NetV7");
                            // Developer word.
                            gsWebAdresse = "développeurs";
                            gdWebStart = webLinkLabel.Text.IndexOf(gsWebAdresse);
                            webLinkLabel.Links.Add(gdWebStart, gsWebAdresse.Length, "https://www.spielwerkstatt.example/Development");
                            break;
                    }

                    // One 12-pixel bold font serves both the label and the box; the using block
                    // disposes it after the modal dialog has closed.
                    using (Font myfont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel))
                    {
                        // Label font.
                        webLinkLabel.Font = myfont;
                        // Description box font.
                        infoBox.textBoxDescription.Font = myfont;
                        // Owned by this form while shown.
                        infoBox.Owner = this;
                        // Modal: blocks until the info box is closed.
                        infoBox.ShowDialog();
                        // The dialog is disposed explicitly after ShowDialog returns.
                        infoBox.Dispose();
                    }
                    break;
            }
        }

        // Internetseiten aufrufen
        private void WebLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ea)
        {
            // The link data holds the target set in HilfeMenueOnClick, which is handed to
            // Process.Start.
            Process.Start(ea.Link.LinkData as string);
        }

        // Beschleunigungssensor
        public override void BSSensor_Handler(object sender, AccelerometerReadingChangedEventArgs e)
        {
            // Runs under the base project's thread lock so the ball motion vector is never half
            // updated while the simulation reads it; finally always releases the lock.
            try
            {
                // Takes the base project's thread lock.
                BGlobals.BPrj.ThreadSynchroStart();

                // Base handling runs first, then Ball_Bewegung is worked out inside the same
                // locked section.
                base.BSSensor_Handler(sender, e);

                // Replaces the whole vector at once.
                PPMGlobals.Ballbewegung = Ball_Bewegung();
            }
            catch (Exception err) { BGlobals.BPrj.Ausnahmeprotokollierung(err, true); }
            finally { BGlobals.BPrj.ThreadSynchroEnde(); }
        }

        // Ballbewegungsvektor ermitteln
        public BASIS_GLOBALS.PointF3D Ball_Bewegung()
        {
            // Scales acceleration into motion: X by a quarter of the ball area width, Y by a
            // quarter of its height, Z by a quarter of the dynamic room depth. Example: upright
            // display, X acceleration 0.5 and width 400 give X = 50.
            BASIS_GLOBALS.PointF3D Tempvektor;
            // Axis swapping by display orientation applies only when an orientation sensor exists;
            // without one the upright mapping is used.
            if (EOrtSensor != null)
            {
                // Z is mapped the same in every orientation; only X and Y swap axes and signs.
                switch (Displayausrichtung)
                {
                    // Upright: X as read, Y negated.
                    case SimpleOrientation.NotRotated:
                        // Upright X.
                        Tempvektor.X = Beschleunigung.X * PPMGlobals.KugelRect.Width / 4;
                        // Negated Y.
                        Tempvektor.Y = -Beschleunigung.Y * PPMGlobals.KugelRect.Height / 4;
                        // Depth always uses the negated Z reading.
                        Tempvektor.Z = -Beschleunigung.Z * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / 4;
                        break;
                    // Turned 90 degrees: the screen X axis comes from the negated Y reading and
                    // screen Y from the negated X reading.
                    case SimpleOrientation.Rotated90DegreesCounterclockwise:
                        // X from the negated Y reading.
                        Tempvektor.X = -Beschleunigung.Y * PPMGlobals.KugelRect.Width / 4;
                        // Y from the negated X reading.
                        Tempvektor.Y = -Beschleunigung.X * PPMGlobals.KugelRect.Height / 4;
                        // Same depth mapping.
                        Tempvektor.Z = -Beschleunigung.Z * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / 4;
                        break;
                    // Turned 180 degrees: both screen axes change sign compared with upright.
                    case SimpleOrientation.Rotated180DegreesCounterclockwise:
                        // Negated X.
                        Tempvektor.X = -Beschleunigung.X * PPMGlobals.KugelRect.Width / 4;
                        // Y as read.
                        Tempvektor.Y = Beschleunigung.Y * PPMGlobals.KugelRect.Height / 4;
                        // Same depth mapping.
                        Tempvektor.Z = -Beschleunigung.Z * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / 4;
                        break;
                    // Turned 270 degrees: axes swapped as for 90 degrees but with opposite signs.
                    case SimpleOrientation.Rotated270DegreesCounterclockwise:
                        // X from the Y reading.
                        Tempvektor.X = Beschleunigung.Y * PPMGlobals.KugelRect.Width / 4;
                        // Y from the X reading.
                        Tempvektor.Y = Beschleunigung.X * PPMGlobals.KugelRect.Height / 4;
                        // Same depth mapping.
                        Tempvektor.Z = -Beschleunigung.Z * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / 4;
                        break;
                    // Any other orientation (such as face up or face down) uses the upright
                    // mapping.
                    default:
                        // Upright X.
                        Tempvektor.X = Beschleunigung.X * PPMGlobals.KugelRect.Width / 4;
                        // Negated Y.
                        Tempvektor.Y = -Beschleunigung.Y * PPMGlobals.KugelRect.Height / 4;
                        // Same depth mapping.
                        Tempvektor.Z = -Beschleunigung.Z * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / 4;
                        break;
                }
            }
            else
            {
                // No orientation sensor: upright mapping.
                Tempvektor.X = Beschleunigung.X * PPMGlobals.KugelRect.Width / 4;
                // Negated Y.
                Tempvektor.Y = -Beschleunigung.Y * PPMGlobals.KugelRect.Height / 4;
                // Same depth mapping.
                Tempvektor.Z = -Beschleunigung.Z * PPMGlobals.SrD.Raumtiefe_dynamisch.Y / 4;
            }

            // Every path above assigns all three parts before this return.
            return Tempvektor;
        }

        // Lichtsensor
        public override void Lichtsensor_Handler(object sender, LightSensorReadingChangedEventArgs e)
        {
            // Only changes of at least 10 units in light strength update the stored value and the
            // dialog; this keeps small flicker from causing constant refreshes.
            try
            {
                // Off the UI thread the handler queues itself and returns without waiting.
                if (InvokeRequired)
                {
                    // Queued through the matching delegate type.
                    LichtsensorDelegate ProcDelegate = new LichtsensorDelegate(Lichtsensor_Handler);
                    // The call returns at once; the update happens later on the UI thread.
                    BeginInvoke(ProcDelegate, new object[] { sender, e });
                }
                else
                {
                    // Base handling runs first; the light value compared below is read after it.
                    base.Lichtsensor_Handler(sender, e);

                    // Example: stored 100, reading 105 is ignored, while 112 becomes the new
                    // stored value and sets the change flag.
                    if (Math.Abs(PPMGlobals.Umgebungslichtwert - (int)Lichtstaerke) >= 10)
                    {
                        // The light value is truncated to int when stored.
                        PPMGlobals.Umgebungslichtwert = (int)Lichtstaerke;
                        // Flags the new light value for the code that uses it.
                        PPMGlobals.neuer_Umgebungslichtwert = true;
                        // Looks for a dialog held by the theater parent.
                        ALMEZO_THEATER theater = MdiParent as ALMEZO_THEATER;
                        // The graphics page is refreshed only in a dialog owned by this form.
                        if ((theater != null) && (theater.TheaterGlobals.PPMobile_Dialog != null))
                            if ((theater.TheaterGlobals.PPMobile_Dialog.Owner == this))
                                theater.TheaterGlobals.PPMobile_Dialog.Grafik_Init(true, false);
                    }
                }
            }
            catch (Exception err) { BGlobals.BPrj.Ausnahmeprotokollierung(err, true); }
        }
        /// <summary>
        /// Same signature as Lichtsensor_Handler so the handler can queue itself through
        /// BeginInvoke.
        /// </summary>
        private delegate void LichtsensorDelegate(object sender, LightSensorReadingChangedEventArgs ea);
        #endregion Eventhandler ---------------------------------------------------------------------------
        #endregion Events ===================================================================================

        private delegate void PPM_delegate();
    }

}
