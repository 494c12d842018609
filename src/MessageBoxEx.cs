/*
 * Builds a modal Form that stands in for a message box. The MessageBoxButtons value is mapped to
 * an ordered array of DialogResults, and each entry gets its own button, labelled from buttonTexts
 * at the same position. The method returns whatever ShowDialog returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MessageBoxExHelper
{
    /// <summary>
    /// 按钮文字可自定义的消息框
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, string[] buttonTexts)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new DialogResult[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel }; break;
                // Any other value, which includes OK, gets a single OK button.
                default: results = new DialogResult[] { DialogResult.OK }; break;
            }
            using (Form box = new Form())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                box.ShowInTaskbar = false;
                // The width is 130 per button plus a 20-pixel margin, so three buttons give 410.
                // The height is fixed at 140 whatever the text length.
                box.ClientSize = new Size(130 * results.Length + 20, 140);
                PictureBox iconBox = new PictureBox();
                iconBox.Location = new Point(15, 20);
                iconBox.Size = new Size(32, 32);
                iconBox.Image = GetIcon(icon);
                Label label = new Label();
                label.Text = text;
                label.Location = new Point(60, 15);
                // The label starts at x = 60 and leaves a 10-pixel right margin.
                label.Size = new Size(box.ClientSize.Width - 70, 80);
                box.Controls.Add(iconBox);
                box.Controls.Add(label);
                for (int i = 0; i < results.Length; i++)
                {
                    Button button = new Button();
                    // If buttonTexts is null or too short, the button shows the enum name, such as
                    // "Retry".
                    button.Text = (buttonTexts != null && i < buttonTexts.Length) ? buttonTexts[i] : results[i].ToString();
                    button.DialogResult = results[i];
                    // Each button is 120 wide in a 130 slot, which leaves a 10-pixel gap.
                    button.Location = new Point(15 + 130 * i, 100);
                    button.Size = new Size(120, 28);
                    box.Controls.Add(button);
                    // MessageBoxDefaultButton values are 0, 256 and 512, so dividing by 256 gives
                    // index 0, 1 or 2; for example, Button2 selects the second button. An index
                    // past the last button sets no AcceptButton.
                    if (i == (int)defaultButton / 256)
                    {
                        box.AcceptButton = button;
                    }
                    if (results[i] == DialogResult.Cancel)
                    {
                        // Esc clicks this button. Closing the window with the close box also
                        // returns Cancel, even when there is no Cancel button.
                        box.CancelButton = button;
                    }
                }
                return box.ShowDialog();
            }
        }

        private static Image GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                // Hand and Stop share Error's value, Exclamation shares Warning's, and Asterisk
                // shares Information's, so they map to the same icons. None gives no image.
                default: return null;
            }
        }
    }
}
