/*
 * Builds a fixed licence dialog in code: a read-only text box above two buttons whose DialogResult
 * values decide the answer, placed at absolute positions inside a 400 by 296 client area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Wave.SecurityCenter
{
    /// <summary>
    /// The licence agreement. I Accept closes it with DialogResult.Yes, Decline with DialogResult.No;
    /// closing the window declines too.
    /// </summary>
    public class eula : System.Windows.Forms.Form
    {
        public eula()
        {
            TextBox agreement = new TextBox();
            agreement.Multiline = true;
            agreement.ReadOnly = true;
            agreement.Location = new Point(8, 8);
            agreement.Size = new Size(384, 248);
            agreement.Text = "License agreement (placeholder text).\r\n\r\n" +
                "Choose I Accept to accept the agreement and go on, or Decline to end the program.";

            Button accept = new Button();
            accept.Text = "I &Accept";
            // Clicking a button that has DialogResult set closes a modal form, and ShowDialog
            // returns that value.
            accept.DialogResult = DialogResult.Yes;
            accept.Location = new Point(232, 264);

            Button decline = new Button();
            decline.Text = "&Decline";
            decline.DialogResult = DialogResult.No;
            decline.Location = new Point(316, 264);

            this.Controls.Add(agreement);
            this.Controls.Add(accept);
            this.Controls.Add(decline);
            // Escape presses Decline, so it gives DialogResult.No as well.
            this.CancelButton = decline;
            this.ClientSize = new Size(400, 296);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no maximise or minimise and a fixed border, the absolute layout can't be
            // resized out of place.
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EMBASSY Security Center - License Agreement";
        }
    }
}
