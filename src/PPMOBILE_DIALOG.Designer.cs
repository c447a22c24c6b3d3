namespace PPM
{
    public partial class PPMOBILE_DIALOG
    {
        private void InitializeComponent()
        {
            this.OK = new System.Windows.Forms.Button();
            this.Abbrechen = new System.Windows.Forms.Button();
            this.Hilfe = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.Programm_TabPage = new System.Windows.Forms.TabPage();
            this.PPM_Speichern_Button = new System.Windows.Forms.Button();
            this.PPM_Laden_Button = new System.Windows.Forms.Button();
            this.AusgabemodusGroupBox = new System.Windows.Forms.GroupBox();
            this.synchron_CheckBox = new System.Windows.Forms.CheckBox();
            this.int_Arithmetik_CheckBox = new System.Windows.Forms.CheckBox();
            this.AM_Bitmap_RadioButton = new System.Windows.Forms.RadioButton();
            this.AM_Bildschirm_RadioButton = new System.Windows.Forms.RadioButton();
            this.AM_DruckerBM_RadioButton = new System.Windows.Forms.RadioButton();
            this.Reaktionsspiel_CheckBox = new System.Windows.Forms.CheckBox();
            this.AufrufeLabel = new System.Windows.Forms.Label();
            this.PauseButton = new System.Windows.Forms.Button();
            this.InfoButton = new System.Windows.Forms.Button();
            this.AufrufeGroupBox = new System.Windows.Forms.GroupBox();
            this.Aufrufe_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Basis_TabPage = new System.Windows.Forms.TabPage();
            this.BallbewegungGroupBox = new System.Windows.Forms.GroupBox();
            this.dynamisch_CheckBox = new System.Windows.Forms.CheckBox();
            this.exponentiell_RadioButton = new System.Windows.Forms.RadioButton();
            this.sinus_RadioButton = new System.Windows.Forms.RadioButton();
            this.tanzend_RadioButton = new System.Windows.Forms.RadioButton();
            this.linear_RadioButton = new System.Windows.Forms.RadioButton();
            this.Ballbewegung_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Schwerkraft_CheckBox = new System.Windows.Forms.CheckBox();
            this.Ballbewegung_TextBox = new System.Windows.Forms.TextBox();
            this.impulsiv_CheckBox = new System.Windows.Forms.CheckBox();
            this.Zuhoererposition_GroupBox = new System.Windows.Forms.GroupBox();
            this.Showablauf_CheckBox = new System.Windows.Forms.CheckBox();
            this.Bildschirm_RadioButton = new System.Windows.Forms.RadioButton();
            this.Raummitte_RadioButton = new System.Windows.Forms.RadioButton();
            this.Raumecke_RadioButton = new System.Windows.Forms.RadioButton();
            this.Erster_Ball_RadioButton = new System.Windows.Forms.RadioButton();
            this.Fahrstuhl_RadioButton = new System.Windows.Forms.RadioButton();
            this.Basis2_TabPage = new System.Windows.Forms.TabPage();
            this.Ballanordnung_GroupBox = new System.Windows.Forms.GroupBox();
            this.BA_zufaellig_RadioButton = new System.Windows.Forms.RadioButton();
            this.BA_waagerecht_RadioButton = new System.Windows.Forms.RadioButton();
            this.BA_diagonal_RadioButton = new System.Windows.Forms.RadioButton();
            this.BA_senkrecht_RadioButton = new System.Windows.Forms.RadioButton();
            this.Spielstand_GroupBox = new System.Windows.Forms.GroupBox();
            this.Spst_Aktuell_Text_Label = new System.Windows.Forms.Label();
            this.Spst_Hoch_Text_Label = new System.Windows.Forms.Label();
            this.Spst_Hoch_Ausgabe_Label = new System.Windows.Forms.Label();
            this.Spst_Aktuell_Ausgabe_Label = new System.Windows.Forms.Label();
            this.Bewegungsrichtung_GroupBox = new System.Windows.Forms.GroupBox();
            this.BWR_BSSensor_CheckBox = new System.Windows.Forms.CheckBox();
            this.BWR_zufaellig_CheckBox = new System.Windows.Forms.CheckBox();
            this.BWR_Z_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.BWR_Y_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.BWR_Z_Label = new System.Windows.Forms.Label();
            this.BWR_Y_Label = new System.Windows.Forms.Label();
            this.BWR_X_Label = new System.Windows.Forms.Label();
            this.BWR_X_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.BWR_Z_TextBox = new System.Windows.Forms.TextBox();
            this.BWR_Y_TextBox = new System.Windows.Forms.TextBox();
            this.BWR_X_TextBox = new System.Windows.Forms.TextBox();
            this.Schwerkraftfaktor_GroupBox = new System.Windows.Forms.GroupBox();
            this.Schwerkraft_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Schwerkraft_TextBox = new System.Windows.Forms.TextBox();
            this.Grafik_TabPage = new System.Windows.Forms.TabPage();
            this.Umgebungslicht_GroupBox = new System.Windows.Forms.GroupBox();
            this.Umgebungslicht_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Umgebungslicht_TextBox = new System.Windows.Forms.TextBox();
            this.Umgebungslicht_CheckBox = new System.Windows.Forms.CheckBox();
            this.Objekte_GroupBox = new System.Windows.Forms.GroupBox();
            this.Handball_CheckBox = new System.Windows.Forms.CheckBox();
            this.Fussball_CheckBox = new System.Windows.Forms.CheckBox();
            this.Kugel_CheckBox = new System.Windows.Forms.CheckBox();
            this.RaumgrafikGroupBox = new System.Windows.Forms.GroupBox();
            this.RGMuster1RadioButton = new System.Windows.Forms.RadioButton();
            this.RGMuster2RadioButton = new System.Windows.Forms.RadioButton();
            this.RGFarbenRadioButton = new System.Windows.Forms.RadioButton();
            this.RGdurchsichtigRadioButton = new System.Windows.Forms.RadioButton();
            this.RGkeineRadioButton = new System.Windows.Forms.RadioButton();
            this.Grafik2_TabPage = new System.Windows.Forms.TabPage();
            this.Raumgroesse_GroupBox = new System.Windows.Forms.GroupBox();
            this.Raumgroesse_Z_Label = new System.Windows.Forms.Label();
            this.Raumgroesse_Y_Label = new System.Windows.Forms.Label();
            this.Formgroesse_checkBox = new System.Windows.Forms.CheckBox();
            this.Raumgroesse_X_Label = new System.Windows.Forms.Label();
            this.Raumgroesse_Z_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Raumgroesse_Z_TextBox = new System.Windows.Forms.TextBox();
            this.Raumgroesse_Y_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Raumgroesse_Y_TextBox = new System.Windows.Forms.TextBox();
            this.Raumgroesse_X_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Raumgroesse_X_TextBox = new System.Windows.Forms.TextBox();
            this.Ballgroesse_GroupBox = new System.Windows.Forms.GroupBox();
            this.Ballgroesse_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Ballgroesse_TextBox = new System.Windows.Forms.TextBox();
            this.BG_variabel_CheckBox = new System.Windows.Forms.CheckBox();
            this.Rotation_GroupBox = new System.Windows.Forms.GroupBox();
            this.Achsen_GroupBox = new System.Windows.Forms.GroupBox();
            this.Z_Achse_CheckBox = new System.Windows.Forms.CheckBox();
            this.Y_Achse_CheckBox = new System.Windows.Forms.CheckBox();
            this.X_Achse_CheckBox = new System.Windows.Forms.CheckBox();
            this.Umdrehungen_GroupBox = new System.Windows.Forms.GroupBox();
            this.Rotation_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Rotation_TextBox = new System.Windows.Forms.TextBox();
            this.Rotat_Zufall_CheckBox = new System.Windows.Forms.CheckBox();
            this.Raumrotation_checkBox = new System.Windows.Forms.CheckBox();
            this.Ballanzahl_GroupBox = new System.Windows.Forms.GroupBox();
            this.Ballanzahl_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.Ballanzahl_TextBox = new System.Windows.Forms.TextBox();
            this.Klang_TabPage = new System.Windows.Forms.TabPage();
            this.Klang3D_CheckBox = new System.Windows.Forms.CheckBox();
            this.Klangthema_GroupBox = new System.Windows.Forms.GroupBox();
            this.Klang11_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang6_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang1_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang12_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang13_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang7_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang8_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang14_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang2_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang9_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang_aus_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang3_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang10_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang4_RadioButton = new System.Windows.Forms.RadioButton();
            this.Klang5_RadioButton = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.Programm_TabPage.SuspendLayout();
            this.AusgabemodusGroupBox.SuspendLayout();
            this.AufrufeGroupBox.SuspendLayout();
            this.Basis_TabPage.SuspendLayout();
            this.BallbewegungGroupBox.SuspendLayout();
            this.Zuhoererposition_GroupBox.SuspendLayout();
            this.Basis2_TabPage.SuspendLayout();
            this.Ballanordnung_GroupBox.SuspendLayout();
            this.Spielstand_GroupBox.SuspendLayout();
            this.Bewegungsrichtung_GroupBox.SuspendLayout();
            this.Schwerkraftfaktor_GroupBox.SuspendLayout();
            this.Grafik_TabPage.SuspendLayout();
            this.Umgebungslicht_GroupBox.SuspendLayout();
            this.Objekte_GroupBox.SuspendLayout();
            this.RaumgrafikGroupBox.SuspendLayout();
            this.Grafik2_TabPage.SuspendLayout();
            this.Raumgroesse_GroupBox.SuspendLayout();
            this.Ballgroesse_GroupBox.SuspendLayout();
            this.Rotation_GroupBox.SuspendLayout();
            this.Achsen_GroupBox.SuspendLayout();
            this.Umdrehungen_GroupBox.SuspendLayout();
            this.Ballanzahl_GroupBox.SuspendLayout();
            this.Klang_TabPage.SuspendLayout();
            this.Klangthema_GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OK
            // 
            this.OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OK.Location = new System.Drawing.Point(20, 229);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 22);
            this.OK.TabIndex = 20;
            this.OK.Text = "OK";
            this.OK.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // Abbrechen
            // 
            this.Abbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Abbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Abbrechen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Abbrechen.Location = new System.Drawing.Point(112, 229);
            this.Abbrechen.Name = "Abbrechen";
            this.Abbrechen.Size = new System.Drawing.Size(75, 22);
            this.Abbrechen.TabIndex = 21;
            this.Abbrechen.Text = "Abbrechen";
            this.Abbrechen.Click += new System.EventHandler(this.AbbrechenButton_Click);
            // 
            // Hilfe
            // 
            this.Hilfe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Hilfe.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Hilfe.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Hilfe.Location = new System.Drawing.Point(204, 229);
            this.Hilfe.Name = "Hilfe";
            this.Hilfe.Size = new System.Drawing.Size(75, 22);
            this.Hilfe.TabIndex = 22;
            this.Hilfe.Text = "Hilfe";
            this.Hilfe.Click += new System.EventHandler(this.HilfeButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.Programm_TabPage);
            this.tabControl1.Controls.Add(this.Basis_TabPage);
            this.tabControl1.Controls.Add(this.Basis2_TabPage);
            this.tabControl1.Controls.Add(this.Grafik_TabPage);
            this.tabControl1.Controls.Add(this.Grafik2_TabPage);
            this.tabControl1.Controls.Add(this.Klang_TabPage);
            this.tabControl1.ItemSize = new System.Drawing.Size(45, 18);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(347, 220);
            this.tabControl1.TabIndex = 23;
            // 
            // Programm_TabPage
            // 
            this.Programm_TabPage.Controls.Add(this.PPM_Speichern_Button);
            this.Programm_TabPage.Controls.Add(this.PPM_Laden_Button);
            this.Programm_TabPage.Controls.Add(this.AusgabemodusGroupBox);
            this.Programm_TabPage.Controls.Add(this.Reaktionsspiel_CheckBox);
            this.Programm_TabPage.Controls.Add(this.AufrufeLabel);
            this.Programm_TabPage.Controls.Add(this.PauseButton);
            this.Programm_TabPage.Controls.Add(this.InfoButton);
            this.Programm_TabPage.Controls.Add(this.AufrufeGroupBox);
            this.Programm_TabPage.Location = new System.Drawing.Point(4, 22);
            this.Programm_TabPage.Name = "Programm_TabPage";
            this.Programm_TabPage.Size = new System.Drawing.Size(339, 194);
            this.Programm_TabPage.TabIndex = 0;
            this.Programm_TabPage.Text = "Programm";
            // 
            // PPM_Speichern_Button
            // 
            this.PPM_Speichern_Button.Location = new System.Drawing.Point(35, 126);
            this.PPM_Speichern_Button.Name = "PPM_Speichern_Button";
            this.PPM_Speichern_Button.Size = new System.Drawing.Size(100, 24);
            this.PPM_Speichern_Button.TabIndex = 6;
            this.PPM_Speichern_Button.Text = "Speichern...";
            this.PPM_Speichern_Button.UseVisualStyleBackColor = true;
            this.PPM_Speichern_Button.Click += new System.EventHandler(this.ProgrammDialogseite_Taste_Click);
            // 
            // PPM_Laden_Button
            // 
            this.PPM_Laden_Button.Location = new System.Drawing.Point(35, 96);
            this.PPM_Laden_Button.Name = "PPM_Laden_Button";
            this.PPM_Laden_Button.Size = new System.Drawing.Size(100, 24);
            this.PPM_Laden_Button.TabIndex = 5;
            this.PPM_Laden_Button.Text = "Laden...";
            this.PPM_Laden_Button.UseVisualStyleBackColor = true;
            this.PPM_Laden_Button.Click += new System.EventHandler(this.ProgrammDialogseite_Taste_Click);
            // 
            // AusgabemodusGroupBox
            // 
            this.AusgabemodusGroupBox.Controls.Add(this.synchron_CheckBox);
            this.AusgabemodusGroupBox.Controls.Add(this.int_Arithmetik_CheckBox);
            this.AusgabemodusGroupBox.Controls.Add(this.AM_Bitmap_RadioButton);
            this.AusgabemodusGroupBox.Controls.Add(this.AM_Bildschirm_RadioButton);
            this.AusgabemodusGroupBox.Controls.Add(this.AM_DruckerBM_RadioButton);
            this.AusgabemodusGroupBox.Location = new System.Drawing.Point(160, 12);
            this.AusgabemodusGroupBox.Name = "AusgabemodusGroupBox";
            this.AusgabemodusGroupBox.Size = new System.Drawing.Size(134, 144);
            this.AusgabemodusGroupBox.TabIndex = 4;
            this.AusgabemodusGroupBox.TabStop = false;
            this.AusgabemodusGroupBox.Text = "Ausgabemodus";
            // 
            // synchron_CheckBox
            // 
            this.synchron_CheckBox.Location = new System.Drawing.Point(10, 120);
            this.synchron_CheckBox.Name = "synchron_CheckBox";
            this.synchron_CheckBox.Size = new System.Drawing.Size(118, 17);
            this.synchron_CheckBox.TabIndex = 15;
            this.synchron_CheckBox.Text = "synchronisiert";
            this.synchron_CheckBox.UseVisualStyleBackColor = true;
            this.synchron_CheckBox.CheckedChanged += new System.EventHandler(this.ProgrammDialogseite_CheckBox_Click);
            // 
            // int_Arithmetik_CheckBox
            // 
            this.int_Arithmetik_CheckBox.Location = new System.Drawing.Point(10, 95);
            this.int_Arithmetik_CheckBox.Name = "int_Arithmetik_CheckBox";
            this.int_Arithmetik_CheckBox.Size = new System.Drawing.Size(118, 17);
            this.int_Arithmetik_CheckBox.TabIndex = 14;
            this.int_Arithmetik_CheckBox.Text = "int-Arithmetik";
            this.int_Arithmetik_CheckBox.UseVisualStyleBackColor = true;
            this.int_Arithmetik_CheckBox.CheckedChanged += new System.EventHandler(this.ProgrammDialogseite_CheckBox_Click);
            // 
            // AM_Bitmap_RadioButton
            // 
            this.AM_Bitmap_RadioButton.Location = new System.Drawing.Point(10, 15);
            this.AM_Bitmap_RadioButton.Name = "AM_Bitmap_RadioButton";
            this.AM_Bitmap_RadioButton.Size = new System.Drawing.Size(118, 24);
            this.AM_Bitmap_RadioButton.TabIndex = 11;
            this.AM_Bitmap_RadioButton.TabStop = true;
            this.AM_Bitmap_RadioButton.Text = "Bitmap";
            this.AM_Bitmap_RadioButton.CheckedChanged += new System.EventHandler(this.GrafikausgabemodusRadioButton_Click);
            // 
            // AM_Bildschirm_RadioButton
            // 
            this.AM_Bildschirm_RadioButton.Location = new System.Drawing.Point(10, 40);
            this.AM_Bildschirm_RadioButton.Name = "AM_Bildschirm_RadioButton";
            this.AM_Bildschirm_RadioButton.Size = new System.Drawing.Size(118, 24);
            this.AM_Bildschirm_RadioButton.TabIndex = 12;
            this.AM_Bildschirm_RadioButton.TabStop = true;
            this.AM_Bildschirm_RadioButton.Text = "Bildschirm";
            this.AM_Bildschirm_RadioButton.CheckedChanged += new System.EventHandler(this.GrafikausgabemodusRadioButton_Click);
            // 
            // AM_DruckerBM_RadioButton
            // 
            this.AM_DruckerBM_RadioButton.Location = new System.Drawing.Point(10, 65);
            this.AM_DruckerBM_RadioButton.Name = "AM_DruckerBM_RadioButton";
            this.AM_DruckerBM_RadioButton.Size = new System.Drawing.Size(118, 24);
            this.AM_DruckerBM_RadioButton.TabIndex = 13;
            this.AM_DruckerBM_RadioButton.TabStop = true;
            this.AM_DruckerBM_RadioButton.Text = "Druckerbitmap";
            this.AM_DruckerBM_RadioButton.CheckedChanged += new System.EventHandler(this.GrafikausgabemodusRadioButton_Click);
            // 
            // Reaktionsspiel_CheckBox
            // 
            this.Reaktionsspiel_CheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Reaktionsspiel_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Reaktionsspiel_CheckBox.Location = new System.Drawing.Point(35, 164);
            this.Reaktionsspiel_CheckBox.Name = "Reaktionsspiel_CheckBox";
            this.Reaktionsspiel_CheckBox.Size = new System.Drawing.Size(100, 24);
            this.Reaktionsspiel_CheckBox.TabIndex = 7;
            this.Reaktionsspiel_CheckBox.Text = "Reaktionsspiel!";
            this.Reaktionsspiel_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Reaktionsspiel_CheckBox.UseVisualStyleBackColor = true;
            this.Reaktionsspiel_CheckBox.CheckedChanged += new System.EventHandler(this.ProgrammDialogseite_CheckBox_Click);
            // 
            // AufrufeLabel
            // 
            this.AufrufeLabel.Location = new System.Drawing.Point(43, 62);
            this.AufrufeLabel.Name = "AufrufeLabel";
            this.AufrufeLabel.Size = new System.Drawing.Size(64, 20);
            this.AufrufeLabel.TabIndex = 2;
            this.AufrufeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PauseButton
            // 
            this.PauseButton.Location = new System.Drawing.Point(35, 15);
            this.PauseButton.Name = "PauseButton";
            this.PauseButton.Size = new System.Drawing.Size(100, 25);
            this.PauseButton.TabIndex = 0;
            this.PauseButton.Text = "Pause / Start";
            this.PauseButton.Click += new System.EventHandler(this.ProgrammDialogseite_Taste_Click);
            // 
            // InfoButton
            // 
            this.InfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoButton.Location = new System.Drawing.Point(254, 166);
            this.InfoButton.Name = "InfoButton";
            this.InfoButton.Size = new System.Drawing.Size(75, 22);
            this.InfoButton.TabIndex = 10;
            this.InfoButton.Text = "über...";
            this.InfoButton.Click += new System.EventHandler(this.ProgrammDialogseite_Taste_Click);
            // 
            // AufrufeGroupBox
            // 
            this.AufrufeGroupBox.Controls.Add(this.Aufrufe_ScrollBar);
            this.AufrufeGroupBox.Location = new System.Drawing.Point(35, 47);
            this.AufrufeGroupBox.Name = "AufrufeGroupBox";
            this.AufrufeGroupBox.Size = new System.Drawing.Size(100, 40);
            this.AufrufeGroupBox.TabIndex = 1;
            this.AufrufeGroupBox.TabStop = false;
            this.AufrufeGroupBox.Text = "Aufrufe / s";
            // 
            // Aufrufe_ScrollBar
            // 
            this.Aufrufe_ScrollBar.LargeChange = 1;
            this.Aufrufe_ScrollBar.Location = new System.Drawing.Point(79, 13);
            this.Aufrufe_ScrollBar.Maximum = 25;
            this.Aufrufe_ScrollBar.Name = "Aufrufe_ScrollBar";
            this.Aufrufe_ScrollBar.Size = new System.Drawing.Size(18, 24);
            this.Aufrufe_ScrollBar.TabIndex = 24;
            this.Aufrufe_ScrollBar.TabStop = true;
            this.Aufrufe_ScrollBar.Value = 20;
            this.Aufrufe_ScrollBar.ValueChanged += new System.EventHandler(this.Aufrufe_ScrollBar_ValueChanged);
            // 
            // Basis_TabPage
            // 
            this.Basis_TabPage.Controls.Add(this.BallbewegungGroupBox);
            this.Basis_TabPage.Controls.Add(this.Zuhoererposition_GroupBox);
            this.Basis_TabPage.Location = new System.Drawing.Point(4, 22);
            this.Basis_TabPage.Name = "Basis_TabPage";
            this.Basis_TabPage.Size = new System.Drawing.Size(339, 194);
            this.Basis_TabPage.TabIndex = 3;
            this.Basis_TabPage.Text = "Basis";
            // 
            // BallbewegungGroupBox
            // 
            this.BallbewegungGroupBox.Controls.Add(this.dynamisch_CheckBox);
            this.BallbewegungGroupBox.Controls.Add(this.exponentiell_RadioButton);
            this.BallbewegungGroupBox.Controls.Add(this.sinus_RadioButton);
            this.BallbewegungGroupBox.Controls.Add(this.tanzend_RadioButton);
            this.BallbewegungGroupBox.Controls.Add(this.linear_RadioButton);
            this.BallbewegungGroupBox.Controls.Add(this.Ballbewegung_ScrollBar);
            this.BallbewegungGroupBox.Controls.Add(this.Schwerkraft_CheckBox);
            this.BallbewegungGroupBox.Controls.Add(this.Ballbewegung_TextBox);
            this.BallbewegungGroupBox.Controls.Add(this.impulsiv_CheckBox);
            this.BallbewegungGroupBox.Location = new System.Drawing.Point(8, 12);
            this.BallbewegungGroupBox.Name = "BallbewegungGroupBox";
            this.BallbewegungGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BallbewegungGroupBox.Size = new System.Drawing.Size(166, 170);
            this.BallbewegungGroupBox.TabIndex = 1;
            this.BallbewegungGroupBox.TabStop = false;
            this.BallbewegungGroupBox.Text = "Ballbewegung";
            // 
            // dynamisch_CheckBox
            // 
            this.dynamisch_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.dynamisch_CheckBox.Location = new System.Drawing.Point(34, 84);
            this.dynamisch_CheckBox.Name = "dynamisch_CheckBox";
            this.dynamisch_CheckBox.Size = new System.Drawing.Size(84, 24);
            this.dynamisch_CheckBox.TabIndex = 20;
            this.dynamisch_CheckBox.Text = "dynamisch";
            this.dynamisch_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dynamisch_CheckBox.UseVisualStyleBackColor = true;
            this.dynamisch_CheckBox.Click += new System.EventHandler(this.BasisDialogseite_CheckBox_Click);
            // 
            // exponentiell_RadioButton
            // 
            this.exponentiell_RadioButton.Location = new System.Drawing.Point(86, 111);
            this.exponentiell_RadioButton.Name = "exponentiell_RadioButton";
            this.exponentiell_RadioButton.Size = new System.Drawing.Size(76, 24);
            this.exponentiell_RadioButton.TabIndex = 23;
            this.exponentiell_RadioButton.TabStop = true;
            this.exponentiell_RadioButton.Text = "exponent.";
            this.exponentiell_RadioButton.Click += new System.EventHandler(this.Ballbewegung_RadioButton_Click);
            // 
            // sinus_RadioButton
            // 
            this.sinus_RadioButton.Location = new System.Drawing.Point(10, 136);
            this.sinus_RadioButton.Name = "sinus_RadioButton";
            this.sinus_RadioButton.Size = new System.Drawing.Size(70, 24);
            this.sinus_RadioButton.TabIndex = 21;
            this.sinus_RadioButton.TabStop = true;
            this.sinus_RadioButton.Text = "sinus";
            this.sinus_RadioButton.Click += new System.EventHandler(this.Ballbewegung_RadioButton_Click);
            // 
            // tanzend_RadioButton
            // 
            this.tanzend_RadioButton.Location = new System.Drawing.Point(86, 136);
            this.tanzend_RadioButton.Name = "tanzend_RadioButton";
            this.tanzend_RadioButton.Size = new System.Drawing.Size(76, 24);
            this.tanzend_RadioButton.TabIndex = 22;
            this.tanzend_RadioButton.TabStop = true;
            this.tanzend_RadioButton.Text = "tanzend";
            this.tanzend_RadioButton.Click += new System.EventHandler(this.Ballbewegung_RadioButton_Click);
            // 
            // linear_RadioButton
            // 
            this.linear_RadioButton.Location = new System.Drawing.Point(10, 111);
            this.linear_RadioButton.Name = "linear_RadioButton";
            this.linear_RadioButton.Size = new System.Drawing.Size(70, 24);
            this.linear_RadioButton.TabIndex = 21;
            this.linear_RadioButton.TabStop = true;
            this.linear_RadioButton.Text = "linear";
            this.linear_RadioButton.Click += new System.EventHandler(this.Ballbewegung_RadioButton_Click);
            // 
            // Ballbewegung_ScrollBar
            // 
            this.Ballbewegung_ScrollBar.LargeChange = 1;
            this.Ballbewegung_ScrollBar.Location = new System.Drawing.Point(51, 34);
            this.Ballbewegung_ScrollBar.Maximum = 13;
            this.Ballbewegung_ScrollBar.Minimum = -1;
            this.Ballbewegung_ScrollBar.Name = "Ballbewegung_ScrollBar";
            this.Ballbewegung_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Ballbewegung_ScrollBar.TabIndex = 12;
            this.Ballbewegung_ScrollBar.Value = 3;
            this.Ballbewegung_ScrollBar.ValueChanged += new System.EventHandler(this.Ballbewegung_ScrollBar_ValueChanged);
            // 
            // Schwerkraft_CheckBox
            // 
            this.Schwerkraft_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Schwerkraft_CheckBox.Location = new System.Drawing.Point(76, 46);
            this.Schwerkraft_CheckBox.Name = "Schwerkraft_CheckBox";
            this.Schwerkraft_CheckBox.Size = new System.Drawing.Size(84, 24);
            this.Schwerkraft_CheckBox.TabIndex = 14;
            this.Schwerkraft_CheckBox.Text = "Schwerkraft";
            this.Schwerkraft_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Schwerkraft_CheckBox.UseVisualStyleBackColor = true;
            this.Schwerkraft_CheckBox.Click += new System.EventHandler(this.BasisDialogseite_CheckBox_Click);
            // 
            // Ballbewegung_TextBox
            // 
            this.Ballbewegung_TextBox.Location = new System.Drawing.Point(10, 35);
            this.Ballbewegung_TextBox.MaxLength = 2;
            this.Ballbewegung_TextBox.Name = "Ballbewegung_TextBox";
            this.Ballbewegung_TextBox.Size = new System.Drawing.Size(60, 20);
            this.Ballbewegung_TextBox.TabIndex = 11;
            this.Ballbewegung_TextBox.LostFocus += new System.EventHandler(this.Ballbewegung_TextBox_LostFocus);
            // 
            // impulsiv_CheckBox
            // 
            this.impulsiv_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.impulsiv_CheckBox.Location = new System.Drawing.Point(76, 20);
            this.impulsiv_CheckBox.Name = "impulsiv_CheckBox";
            this.impulsiv_CheckBox.Size = new System.Drawing.Size(84, 24);
            this.impulsiv_CheckBox.TabIndex = 13;
            this.impulsiv_CheckBox.Text = "impulsiv";
            this.impulsiv_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.impulsiv_CheckBox.UseVisualStyleBackColor = true;
            this.impulsiv_CheckBox.Click += new System.EventHandler(this.BasisDialogseite_CheckBox_Click);
            // 
            // Zuhoererposition_GroupBox
            // 
            this.Zuhoererposition_GroupBox.Controls.Add(this.Showablauf_CheckBox);
            this.Zuhoererposition_GroupBox.Controls.Add(this.Bildschirm_RadioButton);
            this.Zuhoererposition_GroupBox.Controls.Add(this.Raummitte_RadioButton);
            this.Zuhoererposition_GroupBox.Controls.Add(this.Raumecke_RadioButton);
            this.Zuhoererposition_GroupBox.Controls.Add(this.Erster_Ball_RadioButton);
            this.Zuhoererposition_GroupBox.Controls.Add(this.Fahrstuhl_RadioButton);
            this.Zuhoererposition_GroupBox.Location = new System.Drawing.Point(180, 12);
            this.Zuhoererposition_GroupBox.Name = "Zuhoererposition_GroupBox";
            this.Zuhoererposition_GroupBox.Size = new System.Drawing.Size(138, 170);
            this.Zuhoererposition_GroupBox.TabIndex = 3;
            this.Zuhoererposition_GroupBox.TabStop = false;
            this.Zuhoererposition_GroupBox.Text = "Zuhörerposition";
            // 
            // Showablauf_CheckBox
            // 
            this.Showablauf_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Showablauf_CheckBox.Location = new System.Drawing.Point(10, 138);
            this.Showablauf_CheckBox.Name = "Showablauf_CheckBox";
            this.Showablauf_CheckBox.Size = new System.Drawing.Size(116, 24);
            this.Showablauf_CheckBox.TabIndex = 39;
            this.Showablauf_CheckBox.Text = "Showablauf";
            this.Showablauf_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Showablauf_CheckBox.UseVisualStyleBackColor = true;
            this.Showablauf_CheckBox.Click += new System.EventHandler(this.BasisDialogseite_CheckBox_Click);
            // 
            // Bildschirm_RadioButton
            // 
            this.Bildschirm_RadioButton.Location = new System.Drawing.Point(10, 15);
            this.Bildschirm_RadioButton.Name = "Bildschirm_RadioButton";
            this.Bildschirm_RadioButton.Size = new System.Drawing.Size(125, 24);
            this.Bildschirm_RadioButton.TabIndex = 31;
            this.Bildschirm_RadioButton.TabStop = true;
            this.Bildschirm_RadioButton.Text = "Bildschirm";
            this.Bildschirm_RadioButton.Click += new System.EventHandler(this.Raumposition_RadioButton_Click);
            // 
            // Raummitte_RadioButton
            // 
            this.Raummitte_RadioButton.Location = new System.Drawing.Point(10, 39);
            this.Raummitte_RadioButton.Name = "Raummitte_RadioButton";
            this.Raummitte_RadioButton.Size = new System.Drawing.Size(125, 24);
            this.Raummitte_RadioButton.TabIndex = 32;
            this.Raummitte_RadioButton.TabStop = true;
            this.Raummitte_RadioButton.Text = "Raummitte";
            this.Raummitte_RadioButton.Click += new System.EventHandler(this.Raumposition_RadioButton_Click);
            // 
            // Raumecke_RadioButton
            // 
            this.Raumecke_RadioButton.Location = new System.Drawing.Point(10, 111);
            this.Raumecke_RadioButton.Name = "Raumecke_RadioButton";
            this.Raumecke_RadioButton.Size = new System.Drawing.Size(125, 24);
            this.Raumecke_RadioButton.TabIndex = 35;
            this.Raumecke_RadioButton.TabStop = true;
            this.Raumecke_RadioButton.Text = "Raumecke";
            this.Raumecke_RadioButton.Click += new System.EventHandler(this.Raumposition_RadioButton_Click);
            // 
            // Erster_Ball_RadioButton
            // 
            this.Erster_Ball_RadioButton.Location = new System.Drawing.Point(10, 87);
            this.Erster_Ball_RadioButton.Name = "Erster_Ball_RadioButton";
            this.Erster_Ball_RadioButton.Size = new System.Drawing.Size(125, 24);
            this.Erster_Ball_RadioButton.TabIndex = 34;
            this.Erster_Ball_RadioButton.TabStop = true;
            this.Erster_Ball_RadioButton.Text = "erster Ball";
            this.Erster_Ball_RadioButton.Click += new System.EventHandler(this.Raumposition_RadioButton_Click);
            // 
            // Fahrstuhl_RadioButton
            // 
            this.Fahrstuhl_RadioButton.Location = new System.Drawing.Point(10, 63);
            this.Fahrstuhl_RadioButton.Name = "Fahrstuhl_RadioButton";
            this.Fahrstuhl_RadioButton.Size = new System.Drawing.Size(125, 24);
            this.Fahrstuhl_RadioButton.TabIndex = 33;
            this.Fahrstuhl_RadioButton.TabStop = true;
            this.Fahrstuhl_RadioButton.Text = "Fahrstuhl";
            this.Fahrstuhl_RadioButton.Click += new System.EventHandler(this.Raumposition_RadioButton_Click);
            // 
            // Basis2_TabPage
            // 
            this.Basis2_TabPage.Controls.Add(this.Ballanordnung_GroupBox);
            this.Basis2_TabPage.Controls.Add(this.Spielstand_GroupBox);
            this.Basis2_TabPage.Controls.Add(this.Bewegungsrichtung_GroupBox);
            this.Basis2_TabPage.Controls.Add(this.Schwerkraftfaktor_GroupBox);
            this.Basis2_TabPage.Location = new System.Drawing.Point(4, 22);
            this.Basis2_TabPage.Name = "Basis2_TabPage";
            this.Basis2_TabPage.Size = new System.Drawing.Size(339, 194);
            this.Basis2_TabPage.TabIndex = 4;
            this.Basis2_TabPage.Text = "Basis 2";
            // 
            // Ballanordnung_GroupBox
            // 
            this.Ballanordnung_GroupBox.Controls.Add(this.BA_zufaellig_RadioButton);
            this.Ballanordnung_GroupBox.Controls.Add(this.BA_waagerecht_RadioButton);
            this.Ballanordnung_GroupBox.Controls.Add(this.BA_diagonal_RadioButton);
            this.Ballanordnung_GroupBox.Controls.Add(this.BA_senkrecht_RadioButton);
            this.Ballanordnung_GroupBox.Location = new System.Drawing.Point(8, 64);
            this.Ballanordnung_GroupBox.Name = "Ballanordnung_GroupBox";
            this.Ballanordnung_GroupBox.Size = new System.Drawing.Size(115, 119);
            this.Ballanordnung_GroupBox.TabIndex = 3;
            this.Ballanordnung_GroupBox.TabStop = false;
            this.Ballanordnung_GroupBox.Text = "Ballanordnung";
            // 
            // BA_zufaellig_RadioButton
            // 
            this.BA_zufaellig_RadioButton.Location = new System.Drawing.Point(10, 15);
            this.BA_zufaellig_RadioButton.Name = "BA_zufaellig_RadioButton";
            this.BA_zufaellig_RadioButton.Size = new System.Drawing.Size(100, 24);
            this.BA_zufaellig_RadioButton.TabIndex = 31;
            this.BA_zufaellig_RadioButton.TabStop = true;
            this.BA_zufaellig_RadioButton.Text = "zufällig";
            this.BA_zufaellig_RadioButton.Click += new System.EventHandler(this.Ballanordnung_RadioButton_Click);
            // 
            // BA_waagerecht_RadioButton
            // 
            this.BA_waagerecht_RadioButton.Location = new System.Drawing.Point(10, 40);
            this.BA_waagerecht_RadioButton.Name = "BA_waagerecht_RadioButton";
            this.BA_waagerecht_RadioButton.Size = new System.Drawing.Size(100, 24);
            this.BA_waagerecht_RadioButton.TabIndex = 32;
            this.BA_waagerecht_RadioButton.TabStop = true;
            this.BA_waagerecht_RadioButton.Text = "waagerecht";
            this.BA_waagerecht_RadioButton.Click += new System.EventHandler(this.Ballanordnung_RadioButton_Click);
            // 
            // BA_diagonal_RadioButton
            // 
            this.BA_diagonal_RadioButton.Location = new System.Drawing.Point(10, 90);
            this.BA_diagonal_RadioButton.Name = "BA_diagonal_RadioButton";
            this.BA_diagonal_RadioButton.Size = new System.Drawing.Size(100, 24);
            this.BA_diagonal_RadioButton.TabIndex = 34;
            this.BA_diagonal_RadioButton.TabStop = true;
            this.BA_diagonal_RadioButton.Text = "diagonal";
            this.BA_diagonal_RadioButton.Click += new System.EventHandler(this.Ballanordnung_RadioButton_Click);
            // 
            // BA_senkrecht_RadioButton
            // 
            this.BA_senkrecht_RadioButton.Location = new System.Drawing.Point(10, 65);
            this.BA_senkrecht_RadioButton.Name = "BA_senkrecht_RadioButton";
            this.BA_senkrecht_RadioButton.Size = new System.Drawing.Size(100, 24);
            this.BA_senkrecht_RadioButton.TabIndex = 33;
            this.BA_senkrecht_RadioButton.TabStop = true;
            this.BA_senkrecht_RadioButton.Text = "senkrecht";
            this.BA_senkrecht_RadioButton.Click += new System.EventHandler(this.Ballanordnung_RadioButton_Click);
            // 
            // Spielstand_GroupBox
            // 
            this.Spielstand_GroupBox.Controls.Add(this.Spst_Aktuell_Text_Label);
            this.Spielstand_GroupBox.Controls.Add(this.Spst_Hoch_Text_Label);
            this.Spielstand_GroupBox.Controls.Add(this.Spst_Hoch_Ausgabe_Label);
            this.Spielstand_GroupBox.Controls.Add(this.Spst_Aktuell_Ausgabe_Label);
            this.Spielstand_GroupBox.Location = new System.Drawing.Point(130, 10);
            this.Spielstand_GroupBox.Name = "Spielstand_GroupBox";
            this.Spielstand_GroupBox.Size = new System.Drawing.Size(182, 50);
            this.Spielstand_GroupBox.TabIndex = 2;
            this.Spielstand_GroupBox.TabStop = false;
            this.Spielstand_GroupBox.Text = "Spielstand";
            // 
            // Spst_Aktuell_Text_Label
            // 
            this.Spst_Aktuell_Text_Label.Location = new System.Drawing.Point(92, 20);
            this.Spst_Aktuell_Text_Label.Name = "Spst_Aktuell_Text_Label";
            this.Spst_Aktuell_Text_Label.Size = new System.Drawing.Size(50, 20);
            this.Spst_Aktuell_Text_Label.TabIndex = 4;
            this.Spst_Aktuell_Text_Label.Text = "aktuell";
            this.Spst_Aktuell_Text_Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Spst_Hoch_Text_Label
            // 
            this.Spst_Hoch_Text_Label.Location = new System.Drawing.Point(6, 20);
            this.Spst_Hoch_Text_Label.Name = "Spst_Hoch_Text_Label";
            this.Spst_Hoch_Text_Label.Size = new System.Drawing.Size(50, 20);
            this.Spst_Hoch_Text_Label.TabIndex = 2;
            this.Spst_Hoch_Text_Label.Text = "Hoch";
            this.Spst_Hoch_Text_Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Spst_Hoch_Ausgabe_Label
            // 
            this.Spst_Hoch_Ausgabe_Label.Location = new System.Drawing.Point(60, 20);
            this.Spst_Hoch_Ausgabe_Label.Name = "Spst_Hoch_Ausgabe_Label";
            this.Spst_Hoch_Ausgabe_Label.Size = new System.Drawing.Size(30, 20);
            this.Spst_Hoch_Ausgabe_Label.TabIndex = 1;
            this.Spst_Hoch_Ausgabe_Label.Text = "3";
            this.Spst_Hoch_Ausgabe_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Spst_Aktuell_Ausgabe_Label
            // 
            this.Spst_Aktuell_Ausgabe_Label.Location = new System.Drawing.Point(145, 20);
            this.Spst_Aktuell_Ausgabe_Label.Name = "Spst_Aktuell_Ausgabe_Label";
            this.Spst_Aktuell_Ausgabe_Label.Size = new System.Drawing.Size(30, 20);
            this.Spst_Aktuell_Ausgabe_Label.TabIndex = 3;
            this.Spst_Aktuell_Ausgabe_Label.Text = "1";
            this.Spst_Aktuell_Ausgabe_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Bewegungsrichtung_GroupBox
            // 
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_BSSensor_CheckBox);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_zufaellig_CheckBox);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_Z_ScrollBar);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_Y_ScrollBar);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_Z_Label);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_Y_Label);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_X_Label);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_X_ScrollBar);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_Z_TextBox);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_Y_TextBox);
            this.Bewegungsrichtung_GroupBox.Controls.Add(this.BWR_X_TextBox);
            this.Bewegungsrichtung_GroupBox.Location = new System.Drawing.Point(130, 64);
            this.Bewegungsrichtung_GroupBox.Name = "Bewegungsrichtung_GroupBox";
            this.Bewegungsrichtung_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Bewegungsrichtung_GroupBox.Size = new System.Drawing.Size(182, 119);
            this.Bewegungsrichtung_GroupBox.TabIndex = 4;
            this.Bewegungsrichtung_GroupBox.TabStop = false;
            this.Bewegungsrichtung_GroupBox.Text = "Bewegungsrichtung";
            // 
            // BWR_BSSensor_CheckBox
            // 
            this.BWR_BSSensor_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.BWR_BSSensor_CheckBox.Location = new System.Drawing.Point(10, 80);
            this.BWR_BSSensor_CheckBox.Name = "BWR_BSSensor_CheckBox";
            this.BWR_BSSensor_CheckBox.Size = new System.Drawing.Size(160, 24);
            this.BWR_BSSensor_CheckBox.TabIndex = 48;
            this.BWR_BSSensor_CheckBox.Text = "Beschleunigungssensor";
            this.BWR_BSSensor_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BWR_BSSensor_CheckBox.UseVisualStyleBackColor = true;
            this.BWR_BSSensor_CheckBox.Click += new System.EventHandler(this.Basis2Dialogseite_CheckBox_Click);
            // 
            // BWR_zufaellig_CheckBox
            // 
            this.BWR_zufaellig_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.BWR_zufaellig_CheckBox.Location = new System.Drawing.Point(90, 47);
            this.BWR_zufaellig_CheckBox.Name = "BWR_zufaellig_CheckBox";
            this.BWR_zufaellig_CheckBox.Size = new System.Drawing.Size(80, 24);
            this.BWR_zufaellig_CheckBox.TabIndex = 47;
            this.BWR_zufaellig_CheckBox.Text = "zufällig";
            this.BWR_zufaellig_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BWR_zufaellig_CheckBox.UseVisualStyleBackColor = true;
            this.BWR_zufaellig_CheckBox.Click += new System.EventHandler(this.Basis2Dialogseite_CheckBox_Click);
            // 
            // BWR_Z_ScrollBar
            // 
            this.BWR_Z_ScrollBar.LargeChange = 1;
            this.BWR_Z_ScrollBar.Location = new System.Drawing.Point(131, 19);
            this.BWR_Z_ScrollBar.Maximum = 17;
            this.BWR_Z_ScrollBar.Minimum = -17;
            this.BWR_Z_ScrollBar.Name = "BWR_Z_ScrollBar";
            this.BWR_Z_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.BWR_Z_ScrollBar.TabIndex = 46;
            this.BWR_Z_ScrollBar.ValueChanged += new System.EventHandler(this.Ballbewegungsrichtung_ScrollBar_ValueChanged);
            // 
            // BWR_Y_ScrollBar
            // 
            this.BWR_Y_ScrollBar.LargeChange = 1;
            this.BWR_Y_ScrollBar.Location = new System.Drawing.Point(41, 49);
            this.BWR_Y_ScrollBar.Maximum = 17;
            this.BWR_Y_ScrollBar.Minimum = -17;
            this.BWR_Y_ScrollBar.Name = "BWR_Y_ScrollBar";
            this.BWR_Y_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.BWR_Y_ScrollBar.TabIndex = 44;
            this.BWR_Y_ScrollBar.Value = 17;
            this.BWR_Y_ScrollBar.ValueChanged += new System.EventHandler(this.Ballbewegungsrichtung_ScrollBar_ValueChanged);
            // 
            // BWR_Z_Label
            // 
            this.BWR_Z_Label.Location = new System.Drawing.Point(152, 20);
            this.BWR_Z_Label.Name = "BWR_Z_Label";
            this.BWR_Z_Label.Size = new System.Drawing.Size(20, 20);
            this.BWR_Z_Label.TabIndex = 1;
            this.BWR_Z_Label.Text = "Z";
            this.BWR_Z_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BWR_Y_Label
            // 
            this.BWR_Y_Label.Location = new System.Drawing.Point(64, 49);
            this.BWR_Y_Label.Name = "BWR_Y_Label";
            this.BWR_Y_Label.Size = new System.Drawing.Size(20, 20);
            this.BWR_Y_Label.TabIndex = 1;
            this.BWR_Y_Label.Text = "Y";
            this.BWR_Y_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BWR_X_Label
            // 
            this.BWR_X_Label.Location = new System.Drawing.Point(64, 20);
            this.BWR_X_Label.Name = "BWR_X_Label";
            this.BWR_X_Label.Size = new System.Drawing.Size(20, 20);
            this.BWR_X_Label.TabIndex = 1;
            this.BWR_X_Label.Text = "X";
            this.BWR_X_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BWR_X_ScrollBar
            // 
            this.BWR_X_ScrollBar.LargeChange = 1;
            this.BWR_X_ScrollBar.Location = new System.Drawing.Point(41, 19);
            this.BWR_X_ScrollBar.Maximum = 17;
            this.BWR_X_ScrollBar.Minimum = -17;
            this.BWR_X_ScrollBar.Name = "BWR_X_ScrollBar";
            this.BWR_X_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.BWR_X_ScrollBar.TabIndex = 42;
            this.BWR_X_ScrollBar.Value = 1;
            this.BWR_X_ScrollBar.ValueChanged += new System.EventHandler(this.Ballbewegungsrichtung_ScrollBar_ValueChanged);
            // 
            // BWR_Z_TextBox
            // 
            this.BWR_Z_TextBox.Location = new System.Drawing.Point(100, 20);
            this.BWR_Z_TextBox.MaxLength = 3;
            this.BWR_Z_TextBox.Name = "BWR_Z_TextBox";
            this.BWR_Z_TextBox.Size = new System.Drawing.Size(50, 20);
            this.BWR_Z_TextBox.TabIndex = 45;
            this.BWR_Z_TextBox.LostFocus += new System.EventHandler(this.Ballbewegungsrichtung_TextBox_LostFocus);
            // 
            // BWR_Y_TextBox
            // 
            this.BWR_Y_TextBox.Location = new System.Drawing.Point(10, 50);
            this.BWR_Y_TextBox.MaxLength = 3;
            this.BWR_Y_TextBox.Name = "BWR_Y_TextBox";
            this.BWR_Y_TextBox.Size = new System.Drawing.Size(50, 20);
            this.BWR_Y_TextBox.TabIndex = 43;
            this.BWR_Y_TextBox.LostFocus += new System.EventHandler(this.Ballbewegungsrichtung_TextBox_LostFocus);
            // 
            // BWR_X_TextBox
            // 
            this.BWR_X_TextBox.Location = new System.Drawing.Point(10, 20);
            this.BWR_X_TextBox.MaxLength = 3;
            this.BWR_X_TextBox.Name = "BWR_X_TextBox";
            this.BWR_X_TextBox.Size = new System.Drawing.Size(50, 20);
            this.BWR_X_TextBox.TabIndex = 41;
            this.BWR_X_TextBox.LostFocus += new System.EventHandler(this.Ballbewegungsrichtung_TextBox_LostFocus);
            // 
            // Schwerkraftfaktor_GroupBox
            // 
            this.Schwerkraftfaktor_GroupBox.Controls.Add(this.Schwerkraft_ScrollBar);
            this.Schwerkraftfaktor_GroupBox.Controls.Add(this.Schwerkraft_TextBox);
            this.Schwerkraftfaktor_GroupBox.Location = new System.Drawing.Point(8, 10);
            this.Schwerkraftfaktor_GroupBox.Name = "Schwerkraftfaktor_GroupBox";
            this.Schwerkraftfaktor_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Schwerkraftfaktor_GroupBox.Size = new System.Drawing.Size(115, 50);
            this.Schwerkraftfaktor_GroupBox.TabIndex = 1;
            this.Schwerkraftfaktor_GroupBox.TabStop = false;
            this.Schwerkraftfaktor_GroupBox.Text = "Schwerkraftfaktor";
            // 
            // Schwerkraft_ScrollBar
            // 
            this.Schwerkraft_ScrollBar.LargeChange = 1;
            this.Schwerkraft_ScrollBar.Location = new System.Drawing.Point(51, 18);
            this.Schwerkraft_ScrollBar.Name = "Schwerkraft_ScrollBar";
            this.Schwerkraft_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Schwerkraft_ScrollBar.TabIndex = 11;
            this.Schwerkraft_ScrollBar.Value = 5;
            this.Schwerkraft_ScrollBar.ValueChanged += new System.EventHandler(this.Schwerkraft_ScrollBar_ValueChanged);
            // 
            // Schwerkraft_TextBox
            // 
            this.Schwerkraft_TextBox.Location = new System.Drawing.Point(20, 19);
            this.Schwerkraft_TextBox.MaxLength = 2;
            this.Schwerkraft_TextBox.Name = "Schwerkraft_TextBox";
            this.Schwerkraft_TextBox.Size = new System.Drawing.Size(50, 20);
            this.Schwerkraft_TextBox.TabIndex = 10;
            this.Schwerkraft_TextBox.LostFocus += new System.EventHandler(this.Schwerkraft_TextBox_LostFocus);
            // 
            // Grafik_TabPage
            // 
            this.Grafik_TabPage.Controls.Add(this.Umgebungslicht_GroupBox);
            this.Grafik_TabPage.Controls.Add(this.Objekte_GroupBox);
            this.Grafik_TabPage.Controls.Add(this.RaumgrafikGroupBox);
            this.Grafik_TabPage.Location = new System.Drawing.Point(4, 22);
            this.Grafik_TabPage.Name = "Grafik_TabPage";
            this.Grafik_TabPage.Size = new System.Drawing.Size(339, 194);
            this.Grafik_TabPage.TabIndex = 1;
            this.Grafik_TabPage.Text = "Grafik";
            // 
            // Umgebungslicht_GroupBox
            // 
            this.Umgebungslicht_GroupBox.Controls.Add(this.Umgebungslicht_ScrollBar);
            this.Umgebungslicht_GroupBox.Controls.Add(this.Umgebungslicht_TextBox);
            this.Umgebungslicht_GroupBox.Controls.Add(this.Umgebungslicht_CheckBox);
            this.Umgebungslicht_GroupBox.Location = new System.Drawing.Point(150, 108);
            this.Umgebungslicht_GroupBox.Name = "Umgebungslicht_GroupBox";
            this.Umgebungslicht_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Umgebungslicht_GroupBox.Size = new System.Drawing.Size(171, 50);
            this.Umgebungslicht_GroupBox.TabIndex = 18;
            this.Umgebungslicht_GroupBox.TabStop = false;
            this.Umgebungslicht_GroupBox.Text = "Umgebungslicht";
            // 
            // Umgebungslicht_ScrollBar
            // 
            this.Umgebungslicht_ScrollBar.LargeChange = 1;
            this.Umgebungslicht_ScrollBar.Location = new System.Drawing.Point(52, 18);
            this.Umgebungslicht_ScrollBar.Maximum = 999;
            this.Umgebungslicht_ScrollBar.Name = "Umgebungslicht_ScrollBar";
            this.Umgebungslicht_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Umgebungslicht_ScrollBar.TabIndex = 21;
            this.Umgebungslicht_ScrollBar.Value = 100;
            this.Umgebungslicht_ScrollBar.ValueChanged += new System.EventHandler(this.Umgebungslicht_ScrollBar_ValueChanged);
            // 
            // Umgebungslicht_TextBox
            // 
            this.Umgebungslicht_TextBox.Location = new System.Drawing.Point(10, 19);
            this.Umgebungslicht_TextBox.MaxLength = 5;
            this.Umgebungslicht_TextBox.Name = "Umgebungslicht_TextBox";
            this.Umgebungslicht_TextBox.Size = new System.Drawing.Size(61, 20);
            this.Umgebungslicht_TextBox.TabIndex = 20;
            this.Umgebungslicht_TextBox.LostFocus += new System.EventHandler(this.Umgebungslicht_TextBox_LostFocus);
            // 
            // Umgebungslicht_CheckBox
            // 
            this.Umgebungslicht_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Umgebungslicht_CheckBox.Location = new System.Drawing.Point(82, 16);
            this.Umgebungslicht_CheckBox.Name = "Umgebungslicht_CheckBox";
            this.Umgebungslicht_CheckBox.Size = new System.Drawing.Size(80, 24);
            this.Umgebungslicht_CheckBox.TabIndex = 22;
            this.Umgebungslicht_CheckBox.Text = "Sensor";
            this.Umgebungslicht_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Umgebungslicht_CheckBox.UseVisualStyleBackColor = true;
            this.Umgebungslicht_CheckBox.CheckedChanged += new System.EventHandler(this.GrafikDialogseite_CheckBox_Click);
            // 
            // Objekte_GroupBox
            // 
            this.Objekte_GroupBox.Controls.Add(this.Handball_CheckBox);
            this.Objekte_GroupBox.Controls.Add(this.Fussball_CheckBox);
            this.Objekte_GroupBox.Controls.Add(this.Kugel_CheckBox);
            this.Objekte_GroupBox.Location = new System.Drawing.Point(150, 8);
            this.Objekte_GroupBox.Name = "Objekte_GroupBox";
            this.Objekte_GroupBox.Size = new System.Drawing.Size(171, 92);
            this.Objekte_GroupBox.TabIndex = 17;
            this.Objekte_GroupBox.TabStop = false;
            this.Objekte_GroupBox.Text = "3D-Objekte";
            // 
            // Handball_CheckBox
            // 
            this.Handball_CheckBox.Location = new System.Drawing.Point(10, 44);
            this.Handball_CheckBox.Name = "Handball_CheckBox";
            this.Handball_CheckBox.Size = new System.Drawing.Size(90, 17);
            this.Handball_CheckBox.TabIndex = 13;
            this.Handball_CheckBox.Text = "Handbälle";
            this.Handball_CheckBox.UseVisualStyleBackColor = true;
            this.Handball_CheckBox.CheckedChanged += new System.EventHandler(this.GrafikDialogseite_CheckBox_Click);
            // 
            // Fussball_CheckBox
            // 
            this.Fussball_CheckBox.Location = new System.Drawing.Point(10, 20);
            this.Fussball_CheckBox.Name = "Fussball_CheckBox";
            this.Fussball_CheckBox.Size = new System.Drawing.Size(90, 17);
            this.Fussball_CheckBox.TabIndex = 12;
            this.Fussball_CheckBox.Text = "Fußbälle";
            this.Fussball_CheckBox.UseVisualStyleBackColor = true;
            this.Fussball_CheckBox.CheckedChanged += new System.EventHandler(this.GrafikDialogseite_CheckBox_Click);
            // 
            // Kugel_CheckBox
            // 
            this.Kugel_CheckBox.Location = new System.Drawing.Point(10, 69);
            this.Kugel_CheckBox.Name = "Kugel_CheckBox";
            this.Kugel_CheckBox.Size = new System.Drawing.Size(90, 17);
            this.Kugel_CheckBox.TabIndex = 14;
            this.Kugel_CheckBox.Text = "Kugeln";
            this.Kugel_CheckBox.UseVisualStyleBackColor = true;
            this.Kugel_CheckBox.CheckedChanged += new System.EventHandler(this.GrafikDialogseite_CheckBox_Click);
            // 
            // RaumgrafikGroupBox
            // 
            this.RaumgrafikGroupBox.Controls.Add(this.RGMuster1RadioButton);
            this.RaumgrafikGroupBox.Controls.Add(this.RGMuster2RadioButton);
            this.RaumgrafikGroupBox.Controls.Add(this.RGFarbenRadioButton);
            this.RaumgrafikGroupBox.Controls.Add(this.RGdurchsichtigRadioButton);
            this.RaumgrafikGroupBox.Controls.Add(this.RGkeineRadioButton);
            this.RaumgrafikGroupBox.Location = new System.Drawing.Point(16, 8);
            this.RaumgrafikGroupBox.Name = "RaumgrafikGroupBox";
            this.RaumgrafikGroupBox.Size = new System.Drawing.Size(120, 150);
            this.RaumgrafikGroupBox.TabIndex = 15;
            this.RaumgrafikGroupBox.TabStop = false;
            this.RaumgrafikGroupBox.Text = "Raumgrafik";
            // 
            // RGMuster1RadioButton
            // 
            this.RGMuster1RadioButton.Location = new System.Drawing.Point(10, 20);
            this.RGMuster1RadioButton.Name = "RGMuster1RadioButton";
            this.RGMuster1RadioButton.Size = new System.Drawing.Size(100, 24);
            this.RGMuster1RadioButton.TabIndex = 1;
            this.RGMuster1RadioButton.TabStop = true;
            this.RGMuster1RadioButton.Text = "Pinsel";
            this.RGMuster1RadioButton.Click += new System.EventHandler(this.RGRadioButton_Click);
            // 
            // RGMuster2RadioButton
            // 
            this.RGMuster2RadioButton.Location = new System.Drawing.Point(10, 44);
            this.RGMuster2RadioButton.Name = "RGMuster2RadioButton";
            this.RGMuster2RadioButton.Size = new System.Drawing.Size(100, 24);
            this.RGMuster2RadioButton.TabIndex = 2;
            this.RGMuster2RadioButton.Text = "Muster";
            this.RGMuster2RadioButton.Click += new System.EventHandler(this.RGRadioButton_Click);
            // 
            // RGFarbenRadioButton
            // 
            this.RGFarbenRadioButton.Location = new System.Drawing.Point(10, 68);
            this.RGFarbenRadioButton.Name = "RGFarbenRadioButton";
            this.RGFarbenRadioButton.Size = new System.Drawing.Size(100, 24);
            this.RGFarbenRadioButton.TabIndex = 3;
            this.RGFarbenRadioButton.Text = "Farben";
            this.RGFarbenRadioButton.Click += new System.EventHandler(this.RGRadioButton_Click);
            // 
            // RGdurchsichtigRadioButton
            // 
            this.RGdurchsichtigRadioButton.Location = new System.Drawing.Point(10, 92);
            this.RGdurchsichtigRadioButton.Name = "RGdurchsichtigRadioButton";
            this.RGdurchsichtigRadioButton.Size = new System.Drawing.Size(100, 28);
            this.RGdurchsichtigRadioButton.TabIndex = 4;
            this.RGdurchsichtigRadioButton.Text = "durchsichtig";
            this.RGdurchsichtigRadioButton.Click += new System.EventHandler(this.RGRadioButton_Click);
            // 
            // RGkeineRadioButton
            // 
            this.RGkeineRadioButton.Location = new System.Drawing.Point(10, 116);
            this.RGkeineRadioButton.Name = "RGkeineRadioButton";
            this.RGkeineRadioButton.Size = new System.Drawing.Size(100, 28);
            this.RGkeineRadioButton.TabIndex = 5;
            this.RGkeineRadioButton.Text = "keine";
            this.RGkeineRadioButton.Click += new System.EventHandler(this.RGRadioButton_Click);
            // 
            // Grafik2_TabPage
            // 
            this.Grafik2_TabPage.Controls.Add(this.Raumgroesse_GroupBox);
            this.Grafik2_TabPage.Controls.Add(this.Ballgroesse_GroupBox);
            this.Grafik2_TabPage.Controls.Add(this.Rotation_GroupBox);
            this.Grafik2_TabPage.Controls.Add(this.Ballanzahl_GroupBox);
            this.Grafik2_TabPage.Location = new System.Drawing.Point(4, 22);
            this.Grafik2_TabPage.Name = "Grafik2_TabPage";
            this.Grafik2_TabPage.Size = new System.Drawing.Size(339, 194);
            this.Grafik2_TabPage.TabIndex = 2;
            this.Grafik2_TabPage.Text = "Grafik 2";
            // 
            // Raumgroesse_GroupBox
            // 
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_Z_Label);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_Y_Label);
            this.Raumgroesse_GroupBox.Controls.Add(this.Formgroesse_checkBox);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_X_Label);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_Z_ScrollBar);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_Z_TextBox);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_Y_ScrollBar);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_Y_TextBox);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_X_ScrollBar);
            this.Raumgroesse_GroupBox.Controls.Add(this.Raumgroesse_X_TextBox);
            this.Raumgroesse_GroupBox.Location = new System.Drawing.Point(8, 63);
            this.Raumgroesse_GroupBox.Name = "Raumgroesse_GroupBox";
            this.Raumgroesse_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Raumgroesse_GroupBox.Size = new System.Drawing.Size(110, 129);
            this.Raumgroesse_GroupBox.TabIndex = 3;
            this.Raumgroesse_GroupBox.TabStop = false;
            this.Raumgroesse_GroupBox.Text = "Raumgröße";
            // 
            // Raumgroesse_Z_Label
            // 
            this.Raumgroesse_Z_Label.AutoSize = true;
            this.Raumgroesse_Z_Label.Location = new System.Drawing.Point(77, 75);
            this.Raumgroesse_Z_Label.Name = "Raumgroesse_Z_Label";
            this.Raumgroesse_Z_Label.Size = new System.Drawing.Size(14, 13);
            this.Raumgroesse_Z_Label.TabIndex = 38;
            this.Raumgroesse_Z_Label.Text = "Z";
            // 
            // Raumgroesse_Y_Label
            // 
            this.Raumgroesse_Y_Label.AutoSize = true;
            this.Raumgroesse_Y_Label.Location = new System.Drawing.Point(77, 49);
            this.Raumgroesse_Y_Label.Name = "Raumgroesse_Y_Label";
            this.Raumgroesse_Y_Label.Size = new System.Drawing.Size(14, 13);
            this.Raumgroesse_Y_Label.TabIndex = 35;
            this.Raumgroesse_Y_Label.Text = "Y";
            // 
            // Formgroesse_checkBox
            // 
            this.Formgroesse_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Formgroesse_checkBox.Location = new System.Drawing.Point(8, 98);
            this.Formgroesse_checkBox.Name = "Formgroesse_checkBox";
            this.Formgroesse_checkBox.Size = new System.Drawing.Size(96, 24);
            this.Formgroesse_checkBox.TabIndex = 38;
            this.Formgroesse_checkBox.Text = "Formgröße";
            this.Formgroesse_checkBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Formgroesse_checkBox.UseVisualStyleBackColor = true;
            this.Formgroesse_checkBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // Raumgroesse_X_Label
            // 
            this.Raumgroesse_X_Label.AutoSize = true;
            this.Raumgroesse_X_Label.Location = new System.Drawing.Point(77, 23);
            this.Raumgroesse_X_Label.Name = "Raumgroesse_X_Label";
            this.Raumgroesse_X_Label.Size = new System.Drawing.Size(14, 13);
            this.Raumgroesse_X_Label.TabIndex = 32;
            this.Raumgroesse_X_Label.Text = "X";
            // 
            // Raumgroesse_Z_ScrollBar
            // 
            this.Raumgroesse_Z_ScrollBar.LargeChange = 1;
            this.Raumgroesse_Z_ScrollBar.Location = new System.Drawing.Point(51, 70);
            this.Raumgroesse_Z_ScrollBar.Maximum = 12;
            this.Raumgroesse_Z_ScrollBar.Minimum = 1;
            this.Raumgroesse_Z_ScrollBar.Name = "Raumgroesse_Z_ScrollBar";
            this.Raumgroesse_Z_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Raumgroesse_Z_ScrollBar.TabIndex = 37;
            this.Raumgroesse_Z_ScrollBar.Value = 3;
            this.Raumgroesse_Z_ScrollBar.ValueChanged += new System.EventHandler(this.Raumgroesse_ScrollBar_ValueChanged);
            // 
            // Raumgroesse_Z_TextBox
            // 
            this.Raumgroesse_Z_TextBox.Location = new System.Drawing.Point(20, 71);
            this.Raumgroesse_Z_TextBox.MaxLength = 2;
            this.Raumgroesse_Z_TextBox.Name = "Raumgroesse_Z_TextBox";
            this.Raumgroesse_Z_TextBox.Size = new System.Drawing.Size(50, 20);
            this.Raumgroesse_Z_TextBox.TabIndex = 36;
            this.Raumgroesse_Z_TextBox.LostFocus += new System.EventHandler(this.Raumgroesse_TextBox_LostFocus);
            // 
            // Raumgroesse_Y_ScrollBar
            // 
            this.Raumgroesse_Y_ScrollBar.LargeChange = 1;
            this.Raumgroesse_Y_ScrollBar.Location = new System.Drawing.Point(51, 44);
            this.Raumgroesse_Y_ScrollBar.Maximum = 12;
            this.Raumgroesse_Y_ScrollBar.Minimum = 1;
            this.Raumgroesse_Y_ScrollBar.Name = "Raumgroesse_Y_ScrollBar";
            this.Raumgroesse_Y_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Raumgroesse_Y_ScrollBar.TabIndex = 34;
            this.Raumgroesse_Y_ScrollBar.Value = 3;
            this.Raumgroesse_Y_ScrollBar.ValueChanged += new System.EventHandler(this.Raumgroesse_ScrollBar_ValueChanged);
            // 
            // Raumgroesse_Y_TextBox
            // 
            this.Raumgroesse_Y_TextBox.Location = new System.Drawing.Point(20, 45);
            this.Raumgroesse_Y_TextBox.MaxLength = 2;
            this.Raumgroesse_Y_TextBox.Name = "Raumgroesse_Y_TextBox";
            this.Raumgroesse_Y_TextBox.Size = new System.Drawing.Size(50, 20);
            this.Raumgroesse_Y_TextBox.TabIndex = 33;
            this.Raumgroesse_Y_TextBox.LostFocus += new System.EventHandler(this.Raumgroesse_TextBox_LostFocus);
            // 
            // Raumgroesse_X_ScrollBar
            // 
            this.Raumgroesse_X_ScrollBar.LargeChange = 1;
            this.Raumgroesse_X_ScrollBar.Location = new System.Drawing.Point(51, 18);
            this.Raumgroesse_X_ScrollBar.Maximum = 12;
            this.Raumgroesse_X_ScrollBar.Minimum = 1;
            this.Raumgroesse_X_ScrollBar.Name = "Raumgroesse_X_ScrollBar";
            this.Raumgroesse_X_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Raumgroesse_X_ScrollBar.TabIndex = 31;
            this.Raumgroesse_X_ScrollBar.Value = 3;
            this.Raumgroesse_X_ScrollBar.ValueChanged += new System.EventHandler(this.Raumgroesse_ScrollBar_ValueChanged);
            // 
            // Raumgroesse_X_TextBox
            // 
            this.Raumgroesse_X_TextBox.Location = new System.Drawing.Point(20, 19);
            this.Raumgroesse_X_TextBox.MaxLength = 2;
            this.Raumgroesse_X_TextBox.Name = "Raumgroesse_X_TextBox";
            this.Raumgroesse_X_TextBox.Size = new System.Drawing.Size(50, 20);
            this.Raumgroesse_X_TextBox.TabIndex = 30;
            this.Raumgroesse_X_TextBox.LostFocus += new System.EventHandler(this.Raumgroesse_TextBox_LostFocus);
            // 
            // Ballgroesse_GroupBox
            // 
            this.Ballgroesse_GroupBox.Controls.Add(this.Ballgroesse_ScrollBar);
            this.Ballgroesse_GroupBox.Controls.Add(this.Ballgroesse_TextBox);
            this.Ballgroesse_GroupBox.Controls.Add(this.BG_variabel_CheckBox);
            this.Ballgroesse_GroupBox.Location = new System.Drawing.Point(135, 8);
            this.Ballgroesse_GroupBox.Name = "Ballgroesse_GroupBox";
            this.Ballgroesse_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Ballgroesse_GroupBox.Size = new System.Drawing.Size(171, 50);
            this.Ballgroesse_GroupBox.TabIndex = 2;
            this.Ballgroesse_GroupBox.TabStop = false;
            this.Ballgroesse_GroupBox.Text = "Ballgröße";
            // 
            // Ballgroesse_ScrollBar
            // 
            this.Ballgroesse_ScrollBar.LargeChange = 1;
            this.Ballgroesse_ScrollBar.Location = new System.Drawing.Point(56, 18);
            this.Ballgroesse_ScrollBar.Maximum = 25;
            this.Ballgroesse_ScrollBar.Minimum = 1;
            this.Ballgroesse_ScrollBar.Name = "Ballgroesse_ScrollBar";
            this.Ballgroesse_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Ballgroesse_ScrollBar.TabIndex = 21;
            this.Ballgroesse_ScrollBar.Value = 5;
            this.Ballgroesse_ScrollBar.ValueChanged += new System.EventHandler(this.Ballgroesse_ScrollBar_ValueChanged);
            // 
            // Ballgroesse_TextBox
            // 
            this.Ballgroesse_TextBox.Location = new System.Drawing.Point(15, 19);
            this.Ballgroesse_TextBox.MaxLength = 5;
            this.Ballgroesse_TextBox.Name = "Ballgroesse_TextBox";
            this.Ballgroesse_TextBox.Size = new System.Drawing.Size(61, 20);
            this.Ballgroesse_TextBox.TabIndex = 20;
            this.Ballgroesse_TextBox.LostFocus += new System.EventHandler(this.Ballgroesse_TextBox_LostFocus);
            // 
            // BG_variabel_CheckBox
            // 
            this.BG_variabel_CheckBox.Location = new System.Drawing.Point(86, 22);
            this.BG_variabel_CheckBox.Name = "BG_variabel_CheckBox";
            this.BG_variabel_CheckBox.Size = new System.Drawing.Size(79, 17);
            this.BG_variabel_CheckBox.TabIndex = 22;
            this.BG_variabel_CheckBox.Text = "variabel";
            this.BG_variabel_CheckBox.UseVisualStyleBackColor = true;
            this.BG_variabel_CheckBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // Rotation_GroupBox
            // 
            this.Rotation_GroupBox.Controls.Add(this.Achsen_GroupBox);
            this.Rotation_GroupBox.Controls.Add(this.Umdrehungen_GroupBox);
            this.Rotation_GroupBox.Controls.Add(this.Raumrotation_checkBox);
            this.Rotation_GroupBox.Location = new System.Drawing.Point(135, 63);
            this.Rotation_GroupBox.Name = "Rotation_GroupBox";
            this.Rotation_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Rotation_GroupBox.Size = new System.Drawing.Size(171, 129);
            this.Rotation_GroupBox.TabIndex = 5;
            this.Rotation_GroupBox.TabStop = false;
            this.Rotation_GroupBox.Text = "Rotation";
            // 
            // Achsen_GroupBox
            // 
            this.Achsen_GroupBox.Controls.Add(this.Z_Achse_CheckBox);
            this.Achsen_GroupBox.Controls.Add(this.Y_Achse_CheckBox);
            this.Achsen_GroupBox.Controls.Add(this.X_Achse_CheckBox);
            this.Achsen_GroupBox.Location = new System.Drawing.Point(100, 18);
            this.Achsen_GroupBox.Name = "Achsen_GroupBox";
            this.Achsen_GroupBox.Size = new System.Drawing.Size(62, 76);
            this.Achsen_GroupBox.TabIndex = 3;
            this.Achsen_GroupBox.TabStop = false;
            this.Achsen_GroupBox.Text = "Achsen";
            // 
            // Z_Achse_CheckBox
            // 
            this.Z_Achse_CheckBox.Location = new System.Drawing.Point(10, 55);
            this.Z_Achse_CheckBox.Name = "Z_Achse_CheckBox";
            this.Z_Achse_CheckBox.Size = new System.Drawing.Size(46, 17);
            this.Z_Achse_CheckBox.TabIndex = 17;
            this.Z_Achse_CheckBox.Text = "Z";
            this.Z_Achse_CheckBox.UseVisualStyleBackColor = true;
            this.Z_Achse_CheckBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // Y_Achse_CheckBox
            // 
            this.Y_Achse_CheckBox.Location = new System.Drawing.Point(10, 35);
            this.Y_Achse_CheckBox.Name = "Y_Achse_CheckBox";
            this.Y_Achse_CheckBox.Size = new System.Drawing.Size(46, 17);
            this.Y_Achse_CheckBox.TabIndex = 16;
            this.Y_Achse_CheckBox.Text = "Y";
            this.Y_Achse_CheckBox.UseVisualStyleBackColor = true;
            this.Y_Achse_CheckBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // X_Achse_CheckBox
            // 
            this.X_Achse_CheckBox.Location = new System.Drawing.Point(10, 15);
            this.X_Achse_CheckBox.Name = "X_Achse_CheckBox";
            this.X_Achse_CheckBox.Size = new System.Drawing.Size(46, 17);
            this.X_Achse_CheckBox.TabIndex = 15;
            this.X_Achse_CheckBox.Text = "X";
            this.X_Achse_CheckBox.UseVisualStyleBackColor = true;
            this.X_Achse_CheckBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // Umdrehungen_GroupBox
            // 
            this.Umdrehungen_GroupBox.Controls.Add(this.Rotation_ScrollBar);
            this.Umdrehungen_GroupBox.Controls.Add(this.Rotation_TextBox);
            this.Umdrehungen_GroupBox.Controls.Add(this.Rotat_Zufall_CheckBox);
            this.Umdrehungen_GroupBox.Location = new System.Drawing.Point(9, 18);
            this.Umdrehungen_GroupBox.Name = "Umdrehungen_GroupBox";
            this.Umdrehungen_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Umdrehungen_GroupBox.Size = new System.Drawing.Size(85, 76);
            this.Umdrehungen_GroupBox.TabIndex = 2;
            this.Umdrehungen_GroupBox.TabStop = false;
            this.Umdrehungen_GroupBox.Text = "U / 4s";
            // 
            // Rotation_ScrollBar
            // 
            this.Rotation_ScrollBar.LargeChange = 1;
            this.Rotation_ScrollBar.Location = new System.Drawing.Point(55, 18);
            this.Rotation_ScrollBar.Name = "Rotation_ScrollBar";
            this.Rotation_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Rotation_ScrollBar.TabIndex = 11;
            this.Rotation_ScrollBar.Value = 4;
            this.Rotation_ScrollBar.ValueChanged += new System.EventHandler(this.Rotation_ScrollBar_ValueChanged);
            // 
            // Rotation_TextBox
            // 
            this.Rotation_TextBox.Location = new System.Drawing.Point(6, 19);
            this.Rotation_TextBox.MaxLength = 3;
            this.Rotation_TextBox.Name = "Rotation_TextBox";
            this.Rotation_TextBox.Size = new System.Drawing.Size(68, 20);
            this.Rotation_TextBox.TabIndex = 10;
            this.Rotation_TextBox.LostFocus += new System.EventHandler(this.Rotation_TextBox_LostFocus);
            // 
            // Rotat_Zufall_CheckBox
            // 
            this.Rotat_Zufall_CheckBox.Location = new System.Drawing.Point(6, 53);
            this.Rotat_Zufall_CheckBox.Name = "Rotat_Zufall_CheckBox";
            this.Rotat_Zufall_CheckBox.Size = new System.Drawing.Size(74, 17);
            this.Rotat_Zufall_CheckBox.TabIndex = 12;
            this.Rotat_Zufall_CheckBox.Text = "zufällig";
            this.Rotat_Zufall_CheckBox.UseVisualStyleBackColor = true;
            this.Rotat_Zufall_CheckBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // Raumrotation_checkBox
            // 
            this.Raumrotation_checkBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Raumrotation_checkBox.Location = new System.Drawing.Point(15, 98);
            this.Raumrotation_checkBox.Name = "Raumrotation_checkBox";
            this.Raumrotation_checkBox.Size = new System.Drawing.Size(141, 24);
            this.Raumrotation_checkBox.TabIndex = 13;
            this.Raumrotation_checkBox.Text = "Raumrotation";
            this.Raumrotation_checkBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Raumrotation_checkBox.UseVisualStyleBackColor = true;
            this.Raumrotation_checkBox.CheckedChanged += new System.EventHandler(this.Grafik2Dialogseite_CheckBox_Click);
            // 
            // Ballanzahl_GroupBox
            // 
            this.Ballanzahl_GroupBox.Controls.Add(this.Ballanzahl_ScrollBar);
            this.Ballanzahl_GroupBox.Controls.Add(this.Ballanzahl_TextBox);
            this.Ballanzahl_GroupBox.Location = new System.Drawing.Point(8, 8);
            this.Ballanzahl_GroupBox.Name = "Ballanzahl_GroupBox";
            this.Ballanzahl_GroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Ballanzahl_GroupBox.Size = new System.Drawing.Size(110, 50);
            this.Ballanzahl_GroupBox.TabIndex = 1;
            this.Ballanzahl_GroupBox.TabStop = false;
            this.Ballanzahl_GroupBox.Text = "Ballanzahl";
            // 
            // Ballanzahl_ScrollBar
            // 
            this.Ballanzahl_ScrollBar.LargeChange = 1;
            this.Ballanzahl_ScrollBar.Location = new System.Drawing.Point(71, 18);
            this.Ballanzahl_ScrollBar.Minimum = 1;
            this.Ballanzahl_ScrollBar.Name = "Ballanzahl_ScrollBar";
            this.Ballanzahl_ScrollBar.Size = new System.Drawing.Size(18, 20);
            this.Ballanzahl_ScrollBar.TabIndex = 11;
            this.Ballanzahl_ScrollBar.Value = 5;
            this.Ballanzahl_ScrollBar.ValueChanged += new System.EventHandler(this.Ballanzahl_ScrollBar_ValueChanged);
            // 
            // Ballanzahl_TextBox
            // 
            this.Ballanzahl_TextBox.Location = new System.Drawing.Point(20, 19);
            this.Ballanzahl_TextBox.MaxLength = 3;
            this.Ballanzahl_TextBox.Name = "Ballanzahl_TextBox";
            this.Ballanzahl_TextBox.Size = new System.Drawing.Size(70, 20);
            this.Ballanzahl_TextBox.TabIndex = 10;
            this.Ballanzahl_TextBox.LostFocus += new System.EventHandler(this.Ballanzahl_TextBox_LostFocus);
            // 
            // Klang_TabPage
            // 
            this.Klang_TabPage.Controls.Add(this.Klang3D_CheckBox);
            this.Klang_TabPage.Controls.Add(this.Klangthema_GroupBox);
            this.Klang_TabPage.Location = new System.Drawing.Point(4, 22);
            this.Klang_TabPage.Name = "Klang_TabPage";
            this.Klang_TabPage.Size = new System.Drawing.Size(339, 194);
            this.Klang_TabPage.TabIndex = 5;
            this.Klang_TabPage.Text = "Klang";
            // 
            // Klang3D_CheckBox
            // 
            this.Klang3D_CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.Klang3D_CheckBox.Location = new System.Drawing.Point(18, 160);
            this.Klang3D_CheckBox.Name = "Klang3D_CheckBox";
            this.Klang3D_CheckBox.Size = new System.Drawing.Size(90, 24);
            this.Klang3D_CheckBox.TabIndex = 5;
            this.Klang3D_CheckBox.Text = "3D-Klang";
            this.Klang3D_CheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Klang3D_CheckBox.UseVisualStyleBackColor = true;
            this.Klang3D_CheckBox.CheckedChanged += new System.EventHandler(this.KlangDialogseite_CheckBox_Click);
            // 
            // Klangthema_GroupBox
            // 
            this.Klangthema_GroupBox.Controls.Add(this.Klang11_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang6_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang1_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang12_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang13_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang7_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang8_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang14_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang2_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang9_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang_aus_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang3_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang10_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang4_RadioButton);
            this.Klangthema_GroupBox.Controls.Add(this.Klang5_RadioButton);
            this.Klangthema_GroupBox.Location = new System.Drawing.Point(8, 8);
            this.Klangthema_GroupBox.Name = "Klangthema_GroupBox";
            this.Klangthema_GroupBox.Size = new System.Drawing.Size(310, 148);
            this.Klangthema_GroupBox.TabIndex = 1;
            this.Klangthema_GroupBox.TabStop = false;
            this.Klangthema_GroupBox.Text = "Klangthema";
            // 
            // Klang11_RadioButton
            // 
            this.Klang11_RadioButton.Location = new System.Drawing.Point(210, 18);
            this.Klang11_RadioButton.Name = "Klang11_RadioButton";
            this.Klang11_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang11_RadioButton.TabIndex = 21;
            this.Klang11_RadioButton.TabStop = true;
            this.Klang11_RadioButton.Text = "Bauernhof";
            this.Klang11_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang6_RadioButton
            // 
            this.Klang6_RadioButton.Location = new System.Drawing.Point(110, 18);
            this.Klang6_RadioButton.Name = "Klang6_RadioButton";
            this.Klang6_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang6_RadioButton.TabIndex = 16;
            this.Klang6_RadioButton.TabStop = true;
            this.Klang6_RadioButton.Text = "Psycho";
            this.Klang6_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang1_RadioButton
            // 
            this.Klang1_RadioButton.Location = new System.Drawing.Point(10, 18);
            this.Klang1_RadioButton.Name = "Klang1_RadioButton";
            this.Klang1_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang1_RadioButton.TabIndex = 11;
            this.Klang1_RadioButton.TabStop = true;
            this.Klang1_RadioButton.Text = "Raum";
            this.Klang1_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang12_RadioButton
            // 
            this.Klang12_RadioButton.Location = new System.Drawing.Point(210, 42);
            this.Klang12_RadioButton.Name = "Klang12_RadioButton";
            this.Klang12_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang12_RadioButton.TabIndex = 22;
            this.Klang12_RadioButton.Text = "Glocken";
            this.Klang12_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang13_RadioButton
            // 
            this.Klang13_RadioButton.Location = new System.Drawing.Point(210, 66);
            this.Klang13_RadioButton.Name = "Klang13_RadioButton";
            this.Klang13_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang13_RadioButton.TabIndex = 23;
            this.Klang13_RadioButton.Text = "Natur";
            this.Klang13_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang7_RadioButton
            // 
            this.Klang7_RadioButton.Location = new System.Drawing.Point(110, 42);
            this.Klang7_RadioButton.Name = "Klang7_RadioButton";
            this.Klang7_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang7_RadioButton.TabIndex = 17;
            this.Klang7_RadioButton.Text = "Orchester";
            this.Klang7_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang8_RadioButton
            // 
            this.Klang8_RadioButton.Location = new System.Drawing.Point(110, 66);
            this.Klang8_RadioButton.Name = "Klang8_RadioButton";
            this.Klang8_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang8_RadioButton.TabIndex = 18;
            this.Klang8_RadioButton.Text = "Klavier";
            this.Klang8_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang14_RadioButton
            // 
            this.Klang14_RadioButton.AutoSize = true;
            this.Klang14_RadioButton.Location = new System.Drawing.Point(210, 88);
            this.Klang14_RadioButton.Name = "Klang14_RadioButton";
            this.Klang14_RadioButton.Size = new System.Drawing.Size(95, 17);
            this.Klang14_RadioButton.TabIndex = 24;
            this.Klang14_RadioButton.Text = "Wilder Westen";
            this.Klang14_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang2_RadioButton
            // 
            this.Klang2_RadioButton.Location = new System.Drawing.Point(10, 42);
            this.Klang2_RadioButton.Name = "Klang2_RadioButton";
            this.Klang2_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang2_RadioButton.TabIndex = 12;
            this.Klang2_RadioButton.Text = "Tastatur";
            this.Klang2_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang9_RadioButton
            // 
            this.Klang9_RadioButton.AutoSize = true;
            this.Klang9_RadioButton.Location = new System.Drawing.Point(110, 88);
            this.Klang9_RadioButton.Name = "Klang9_RadioButton";
            this.Klang9_RadioButton.Size = new System.Drawing.Size(89, 17);
            this.Klang9_RadioButton.TabIndex = 19;
            this.Klang9_RadioButton.Text = "Geige/Gitarre";
            this.Klang9_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang_aus_RadioButton
            // 
            this.Klang_aus_RadioButton.Location = new System.Drawing.Point(210, 114);
            this.Klang_aus_RadioButton.Name = "Klang_aus_RadioButton";
            this.Klang_aus_RadioButton.Size = new System.Drawing.Size(97, 25);
            this.Klang_aus_RadioButton.TabIndex = 25;
            this.Klang_aus_RadioButton.Text = "Klang aus";
            this.Klang_aus_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang3_RadioButton
            // 
            this.Klang3_RadioButton.Location = new System.Drawing.Point(10, 66);
            this.Klang3_RadioButton.Name = "Klang3_RadioButton";
            this.Klang3_RadioButton.Size = new System.Drawing.Size(97, 24);
            this.Klang3_RadioButton.TabIndex = 13;
            this.Klang3_RadioButton.Text = "Urwald";
            this.Klang3_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang10_RadioButton
            // 
            this.Klang10_RadioButton.Location = new System.Drawing.Point(110, 114);
            this.Klang10_RadioButton.Name = "Klang10_RadioButton";
            this.Klang10_RadioButton.Size = new System.Drawing.Size(97, 25);
            this.Klang10_RadioButton.TabIndex = 20;
            this.Klang10_RadioButton.Text = "Wald";
            this.Klang10_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang4_RadioButton
            // 
            this.Klang4_RadioButton.AutoSize = true;
            this.Klang4_RadioButton.Location = new System.Drawing.Point(10, 88);
            this.Klang4_RadioButton.Name = "Klang4_RadioButton";
            this.Klang4_RadioButton.Size = new System.Drawing.Size(92, 17);
            this.Klang4_RadioButton.TabIndex = 14;
            this.Klang4_RadioButton.Text = "Meer im Sturm";
            this.Klang4_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // Klang5_RadioButton
            // 
            this.Klang5_RadioButton.Location = new System.Drawing.Point(10, 114);
            this.Klang5_RadioButton.Name = "Klang5_RadioButton";
            this.Klang5_RadioButton.Size = new System.Drawing.Size(97, 25);
            this.Klang5_RadioButton.TabIndex = 15;
            this.Klang5_RadioButton.Text = "Billard";
            this.Klang5_RadioButton.Click += new System.EventHandler(this.Klangthema_RadioButton_Click);
            // 
            // PPMOBILE_DIALOG
            // 
            this.AcceptButton = ((System.Windows.Forms.IButtonControl)(this.OK));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = ((System.Windows.Forms.IButtonControl)(this.Abbrechen));
            this.ClientSize = new System.Drawing.Size(344, 261);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Hilfe);
            this.Controls.Add(this.Abbrechen);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PPMOBILE_DIALOG";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Perpetuum mobile-Einstellungen";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PPM_DIALOG_HelpRequested);
            this.tabControl1.ResumeLayout(false);
            this.Programm_TabPage.ResumeLayout(false);
            this.AusgabemodusGroupBox.ResumeLayout(false);
            this.AufrufeGroupBox.ResumeLayout(false);
            this.Basis_TabPage.ResumeLayout(false);
            this.BallbewegungGroupBox.ResumeLayout(false);
            this.BallbewegungGroupBox.PerformLayout();
            this.Zuhoererposition_GroupBox.ResumeLayout(false);
            this.Basis2_TabPage.ResumeLayout(false);
            this.Ballanordnung_GroupBox.ResumeLayout(false);
            this.Spielstand_GroupBox.ResumeLayout(false);
            this.Bewegungsrichtung_GroupBox.ResumeLayout(false);
            this.Bewegungsrichtung_GroupBox.PerformLayout();
            this.Schwerkraftfaktor_GroupBox.ResumeLayout(false);
            this.Schwerkraftfaktor_GroupBox.PerformLayout();
            this.Grafik_TabPage.ResumeLayout(false);
            this.Umgebungslicht_GroupBox.ResumeLayout(false);
            this.Umgebungslicht_GroupBox.PerformLayout();
            this.Objekte_GroupBox.ResumeLayout(false);
            this.RaumgrafikGroupBox.ResumeLayout(false);
            this.Grafik2_TabPage.ResumeLayout(false);
            this.Raumgroesse_GroupBox.ResumeLayout(false);
            this.Raumgroesse_GroupBox.PerformLayout();
            this.Ballgroesse_GroupBox.ResumeLayout(false);
            this.Ballgroesse_GroupBox.PerformLayout();
            this.Rotation_GroupBox.ResumeLayout(false);
            this.Achsen_GroupBox.ResumeLayout(false);
            this.Umdrehungen_GroupBox.ResumeLayout(false);
            this.Umdrehungen_GroupBox.PerformLayout();
            this.Ballanzahl_GroupBox.ResumeLayout(false);
            this.Ballanzahl_GroupBox.PerformLayout();
            this.Klang_TabPage.ResumeLayout(false);
            this.Klangthema_GroupBox.ResumeLayout(false);
            this.Klangthema_GroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
