/*
 * A two-column table, 40 and 60 percent wide, docked to the top and growing with its rows.
 * AddTextAnnotations rebuilds the whole table on each call. It disposes the old labels, clears the
 * cells and row styles, re-reads the theme colours, and adds one label and value row per comment.
 */
namespace BradaNo
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using ValvobexThemes;

    /// <summary>
    /// UserControl that lists the text comments of an image, one row of label and value each.
    /// </summary>
    public class TextAnnotationsControl : UserControl
    {
        private readonly TableLayoutPanel _tableLayoutPanel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };

        public TextAnnotationsControl()
        {
            AutoSize = true;
            _tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            _tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            Controls.Add(_tableLayoutPanel);
        }

        /// <summary>Shows these comments in place of the earlier ones.</summary>
        public void AddTextAnnotations(List<FileInformation.TextComment> textComments)
        {
            // Layout is suspended so that adding many labels triggers a single layout when
            // ResumeLayout runs.
            _tableLayoutPanel.SuspendLayout();
            // Controls.Clear only removes controls, so the old labels are disposed first.
            AnalysisControl.DisposeControls(_tableLayoutPanel);
            _tableLayoutPanel.Controls.Clear();
            // The row styles are rebuilt to match the new row count. For example, three comments
            // give three default auto-size RowStyle entries.
            _tableLayoutPanel.RowStyles.Clear();
            Color color = ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
            _tableLayoutPanel.BackColor = color;
            // As with the background, the colour passed by ref comes back as the text colour used
            // for both columns.
            Font font = ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "RightPanel", "Label", ref color);
            // An empty list leaves the table with no rows.
            _tableLayoutPanel.RowCount = textComments.Count;
            for (int row = 0; row < textComments.Count; row++)
            {
                _tableLayoutPanel.RowStyles.Add(new RowStyle());
                _tableLayoutPanel.Controls.Add(new LabelX { Text = textComments[row].label, Font = font, ForeColor = color, AutoSize = true }, 0, row);
                _tableLayoutPanel.Controls.Add(new LabelX { Text = textComments[row].value, Font = font, ForeColor = color, AutoSize = true }, 1, row);
            }
            _tableLayoutPanel.ResumeLayout();
        }
    }
}
