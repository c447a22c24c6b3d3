/*
 * Builds an info dialog of fixed size without maximize or minimize boxes: a logo on the left, a
 * product name label and a read-only multiline description on the right, and an OK button below.
 * The three public controls are created empty, and the caller sets the image and the texts before
 * showing the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace zenraTra
{
    // Infofenster: Logo, Produktname und Beschreibung; das Programm füllt die Felder
    [CLSCompliant(true)]
    public class ABOUTBOX : Form
    {
        public Label labelProductName;
        public PictureBox logoPictureBox;
        public TextBox textBoxDescription;
        private readonly Button okButton;

        public ABOUTBOX()
        {
            logoPictureBox = new PictureBox();
            labelProductName = new Label();
            textBoxDescription = new TextBox();
            okButton = new Button();
            SuspendLayout();

            // Logo
            logoPictureBox.Location = new Point(12, 12);
            logoPictureBox.Size = new Size(130, 180);
            // Zoom scales the logo to fit the 130 by 180 box while keeping its aspect ratio.
            logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            // Produktname
            labelProductName.Location = new Point(154, 12);
            labelProductName.Size = new Size(310, 20);
            labelProductName.TextAlign = ContentAlignment.MiddleLeft;
            // Beschreibung
            textBoxDescription.Location = new Point(154, 40);
            textBoxDescription.Size = new Size(310, 152);
            textBoxDescription.Multiline = true;
            textBoxDescription.ReadOnly = true;
            // The description is read-only and left out of the tab order, so it can be read but
            // not edited or tabbed into.
            textBoxDescription.TabStop = false;
            // OK
            okButton.Location = new Point(389, 202);
            okButton.Size = new Size(75, 23);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;

            // Form
            AcceptButton = okButton;
            // OK serves as both accept and cancel button, so Enter and Escape both close the
            // dialog with DialogResult.OK.
            CancelButton = okButton;
            ClientSize = new Size(476, 237);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { logoPictureBox, labelProductName, textBoxDescription, okButton });

            ResumeLayout(false);
        }
    }
}
