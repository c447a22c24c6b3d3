/*
 * Holds the controls and shared state of the ball-show settings dialog and gets it ready for
 * display. The constructor keeps the two globals objects it is given and creates its own
 * dialog-text object. It then builds the controls through InitializeComponent, and only after that
 * attaches the load, closing and closed handlers. The per-tab bool flags, the two language ints
 * and AufrufFilterAnzAlt are not set here, so they keep their default values until other code
 * assigns them.
 */
using zenraTra;
using System;
using System.Windows.Forms;

namespace PPM {
    [System.CLSCompliant(true)]
    public partial class PPMOBILE_DIALOG : System.Windows.Forms.Form {
        /// <summary>
        /// BGlobals and PPMGlobals are public fields set once in the constructor from its two
        /// arguments. They are not readonly, so other code may replace them later, and the
        /// constructor does no null check on either argument.
        /// </summary>
        public zenraTra.BASIS_GLOBALS BGlobals;
        public PPMOBILE_GLOBALS PPMGlobals;
        /// <summary>
        /// The constructor creates it before InitializeComponent, so it already exists while the
        /// controls are being built.
        /// </summary>
        private readonly PPM_DIALOG_TEXTE PPMDlgTexte;
        int userlang;
        int helplang;
        /// <summary>
        /// There is one flag per tab page: Programm, Basis, Basis2, Grafik, Grafik2 and Klang.
        /// </summary>
        bool ProgrammInit;
        bool BasisInit;
        bool Basis2Init;
        bool GrafikInit;
        bool Grafik2Init;
        bool KlangInit;
        private System.Windows.Forms.ToolTip DialogToolTip;
        private System.Windows.Forms.HelpProvider DialogHilfe;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Abbrechen;
        private System.Windows.Forms.Button Hilfe;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage Programm_TabPage;
        private System.Windows.Forms.TabPage Basis_TabPage;
        private System.Windows.Forms.TabPage Basis2_TabPage;
        private System.Windows.Forms.TabPage Grafik_TabPage;
        private System.Windows.Forms.TabPage Grafik2_TabPage;
        private System.Windows.Forms.TabPage Klang_TabPage;
        private System.Windows.Forms.Button PauseButton;
        private System.Windows.Forms.Button PPM_Speichern_Button;
        private System.Windows.Forms.Button PPM_Laden_Button;
        private System.Windows.Forms.GroupBox AufrufeGroupBox;
        private System.Windows.Forms.VScrollBar Aufrufe_ScrollBar;
        public System.Windows.Forms.Label AufrufeLabel;
        private System.Windows.Forms.CheckBox Reaktionsspiel_CheckBox;
        private System.Windows.Forms.GroupBox AusgabemodusGroupBox;
        private System.Windows.Forms.CheckBox int_Arithmetik_CheckBox;
        private System.Windows.Forms.CheckBox synchron_CheckBox;
        private System.Windows.Forms.RadioButton AM_Bitmap_RadioButton;
        private System.Windows.Forms.RadioButton AM_Bildschirm_RadioButton;
        private System.Windows.Forms.RadioButton AM_DruckerBM_RadioButton;
        private System.Windows.Forms.Button InfoButton;
        private System.Windows.Forms.Timer PPMDlgSekTimer;
        int AufrufFilterAnzAlt;
        #region Designer Variablen
        private System.Windows.Forms.GroupBox Zuhoererposition_GroupBox;
        /// <summary>
        /// WinForms radio buttons exclude each other only within their shared parent container.
        /// Each set of options here, such as listener position, output mode, ball arrangement,
        /// motion curve, room graphics and sound theme, gives a one-of-many choice only while its
        /// buttons keep the same parent.
        /// </summary>
        private System.Windows.Forms.RadioButton Bildschirm_RadioButton;
        private System.Windows.Forms.RadioButton Raummitte_RadioButton;
        private System.Windows.Forms.RadioButton Erster_Ball_RadioButton;
        private System.Windows.Forms.RadioButton Fahrstuhl_RadioButton;
        private System.Windows.Forms.CheckBox Showablauf_CheckBox;
        private System.Windows.Forms.GroupBox BallbewegungGroupBox;
        private System.Windows.Forms.TextBox Ballbewegung_TextBox;
        private System.Windows.Forms.VScrollBar Ballbewegung_ScrollBar;
        private System.Windows.Forms.CheckBox Schwerkraft_CheckBox;
        private System.Windows.Forms.CheckBox dynamisch_CheckBox;
        private System.Windows.Forms.CheckBox impulsiv_CheckBox;
        private System.Windows.Forms.RadioButton linear_RadioButton;
        private System.Windows.Forms.RadioButton exponentiell_RadioButton;
        private System.Windows.Forms.RadioButton tanzend_RadioButton;
        private System.Windows.Forms.RadioButton sinus_RadioButton;
        private System.Windows.Forms.GroupBox Schwerkraftfaktor_GroupBox;
        private System.Windows.Forms.VScrollBar Schwerkraft_ScrollBar;
        private System.Windows.Forms.TextBox Schwerkraft_TextBox;

        private System.Windows.Forms.GroupBox Spielstand_GroupBox;
        private System.Windows.Forms.Label Spst_Aktuell_Text_Label;
        private System.Windows.Forms.Label Spst_Hoch_Text_Label;
        public System.Windows.Forms.Label Spst_Hoch_Ausgabe_Label;
        public System.Windows.Forms.Label Spst_Aktuell_Ausgabe_Label;
        private System.Windows.Forms.GroupBox Ballanordnung_GroupBox;
        private System.Windows.Forms.RadioButton BA_zufaellig_RadioButton;
        private System.Windows.Forms.RadioButton BA_waagerecht_RadioButton;
        private System.Windows.Forms.RadioButton BA_senkrecht_RadioButton;
        private System.Windows.Forms.RadioButton BA_diagonal_RadioButton;

        private System.Windows.Forms.GroupBox Bewegungsrichtung_GroupBox;
        private System.Windows.Forms.VScrollBar BWR_Z_ScrollBar;
        private System.Windows.Forms.VScrollBar BWR_Y_ScrollBar;
        private System.Windows.Forms.VScrollBar BWR_X_ScrollBar;
        private System.Windows.Forms.TextBox BWR_Z_TextBox;
        private System.Windows.Forms.TextBox BWR_Y_TextBox;
        private System.Windows.Forms.TextBox BWR_X_TextBox;
        public System.Windows.Forms.Label BWR_Z_Label;
        public System.Windows.Forms.Label BWR_Y_Label;
        public System.Windows.Forms.Label BWR_X_Label;
        private System.Windows.Forms.CheckBox BWR_zufaellig_CheckBox;
        private System.Windows.Forms.CheckBox BWR_BSSensor_CheckBox;
        private System.Windows.Forms.GroupBox RaumgrafikGroupBox;
        private System.Windows.Forms.RadioButton RGMuster1RadioButton;
        private System.Windows.Forms.RadioButton RGMuster2RadioButton;
        private System.Windows.Forms.RadioButton RGFarbenRadioButton;
        private System.Windows.Forms.RadioButton RGdurchsichtigRadioButton;
        private System.Windows.Forms.RadioButton RGkeineRadioButton;

        private System.Windows.Forms.GroupBox Objekte_GroupBox;
        private System.Windows.Forms.CheckBox Fussball_CheckBox;
        private System.Windows.Forms.CheckBox Kugel_CheckBox;
        private System.Windows.Forms.CheckBox Handball_CheckBox;
        private System.Windows.Forms.GroupBox Umgebungslicht_GroupBox;
        private System.Windows.Forms.VScrollBar Umgebungslicht_ScrollBar;
        private System.Windows.Forms.TextBox Umgebungslicht_TextBox;
        private System.Windows.Forms.CheckBox Umgebungslicht_CheckBox;

        private System.Windows.Forms.GroupBox Ballanzahl_GroupBox;
        private System.Windows.Forms.VScrollBar Ballanzahl_ScrollBar;
        private System.Windows.Forms.TextBox Ballanzahl_TextBox;
        private System.Windows.Forms.GroupBox Ballgroesse_GroupBox;
        private System.Windows.Forms.VScrollBar Ballgroesse_ScrollBar;
        private System.Windows.Forms.TextBox Ballgroesse_TextBox;
        private System.Windows.Forms.CheckBox BG_variabel_CheckBox;
        private System.Windows.Forms.GroupBox Raumgroesse_GroupBox;
        private System.Windows.Forms.TextBox Raumgroesse_X_TextBox;
        private System.Windows.Forms.VScrollBar Raumgroesse_X_ScrollBar;
        private System.Windows.Forms.Label Raumgroesse_X_Label;
        private System.Windows.Forms.TextBox Raumgroesse_Y_TextBox;
        private System.Windows.Forms.VScrollBar Raumgroesse_Y_ScrollBar;
        private System.Windows.Forms.Label Raumgroesse_Y_Label;
        private System.Windows.Forms.TextBox Raumgroesse_Z_TextBox;
        private System.Windows.Forms.VScrollBar Raumgroesse_Z_ScrollBar;
        private System.Windows.Forms.Label Raumgroesse_Z_Label;
        private System.Windows.Forms.CheckBox Formgroesse_checkBox;
        private System.Windows.Forms.GroupBox Rotation_GroupBox;
        private System.Windows.Forms.GroupBox Umdrehungen_GroupBox;
        private System.Windows.Forms.VScrollBar Rotation_ScrollBar;
        private System.Windows.Forms.TextBox Rotation_TextBox;
        private System.Windows.Forms.CheckBox Rotat_Zufall_CheckBox;
        private System.Windows.Forms.GroupBox Achsen_GroupBox;
        /// <summary>
        /// The three axis checkboxes can be checked in any combination, including all or none. Code
        /// that reads them cannot assume exactly one axis is selected.
        /// </summary>
        private System.Windows.Forms.CheckBox X_Achse_CheckBox;
        private System.Windows.Forms.CheckBox Y_Achse_CheckBox;
        private System.Windows.Forms.CheckBox Z_Achse_CheckBox;
        private System.Windows.Forms.CheckBox Raumrotation_checkBox;
        private System.Windows.Forms.GroupBox Klangthema_GroupBox;
        private System.Windows.Forms.RadioButton Klang1_RadioButton;
        private System.Windows.Forms.RadioButton Klang2_RadioButton;
        private System.Windows.Forms.RadioButton Klang3_RadioButton;
        private System.Windows.Forms.RadioButton Klang4_RadioButton;
        private System.Windows.Forms.RadioButton Klang5_RadioButton;
        private System.Windows.Forms.RadioButton Klang6_RadioButton;
        private System.Windows.Forms.RadioButton Klang7_RadioButton;
        private System.Windows.Forms.RadioButton Klang8_RadioButton;
        private System.Windows.Forms.RadioButton Klang9_RadioButton;
        private System.Windows.Forms.RadioButton Klang10_RadioButton;
        private System.Windows.Forms.RadioButton Klang11_RadioButton;
        private System.Windows.Forms.RadioButton Klang12_RadioButton;
        private System.Windows.Forms.RadioButton Klang13_RadioButton;
        private System.Windows.Forms.RadioButton Klang14_RadioButton;
        /// <summary>
        /// Klang_aus sits beside the fourteen numbered theme buttons. If it shares their parent,
        /// checking it clears whichever numbered theme was checked.
        /// </summary>
        private System.Windows.Forms.RadioButton Klang_aus_RadioButton;
        private System.Windows.Forms.RadioButton Raumecke_RadioButton;
        private System.Windows.Forms.CheckBox Klang3D_CheckBox;
        #endregion
        /// <summary>
        /// The order of steps matters. The texts object is created first, then the controls are
        /// built, then the handlers are attached. Load is raised only when the form is first shown,
        /// after this constructor has returned, so every field set here is in place by the time
        /// LoadHandler runs.
        /// </summary>
        public PPMOBILE_DIALOG(PPMOBILE_GLOBALS PPMobileGlobals, zenraTra.BASIS_GLOBALS BasisGlobals) {
            PPMGlobals = PPMobileGlobals;
            BGlobals = BasisGlobals;
            PPMDlgTexte = new PPM_DIALOG_TEXTE();
            InitializeComponent();
            this.Load += new System.EventHandler(this.LoadHandler);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PPM_DIALOG_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PPM_DIALOG_FormClosing);
        }
    }
}
