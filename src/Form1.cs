using System.Collections.Generic;
using System.Windows.Forms;

namespace Daldelix
{
    // Lists the formatted Analytics rows as Main printed them.
    public class Form1 : Form
    {
        public Form1(List<string> lines)
        {
            ListBox rows = new ListBox { Dock = DockStyle.Fill };
            rows.Items.AddRange(lines.ToArray());
            Controls.Add(rows);
        }
    }
}
