/*
 * Checks, via the shared program run, that the main window shows inside the MDI container with a
 * ten-entry first menu carrying localized texts.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PPM.Tests.Programmlauf;

namespace PPM.Tests
{
    public class StartTests
    {
        [Fact]
        public void Programmfenster_steht_mit_Menues_im_Theater()
        {
            PERPETUUM_MOBILE pm = PM;
            Assert.True(Ui(() => Theater.IsMdiContainer && pm.Visible && pm.MdiParent == Theater));
            // Subtracting one maps language 1 to row 0 of the menu-text table.
            int Sprache = BGlobals.User_Language - 1;
            string[] Programmmenue = Ui(() => pm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First()
                .DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            // Pause | --- | 4 Programmpunkte | --- | Theater-Dialog | --- | Beenden
            Assert.Equal(10, Programmmenue.Length);
            // Counting separators, index 7 is the Theater-Dialog entry and index 9, the last, is
            // Beenden.
            Assert.Equal(PPM_MENUE_TEXTE.PPMMenueTexte[Sprache, 4, 0], Programmmenue[7]);
            Assert.Equal(PPM_MENUE_TEXTE.PPMMenueTexte[Sprache, 5, 0], Programmmenue[9]);
        }
    }
}
