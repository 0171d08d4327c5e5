using System.Drawing;
using System.Windows.Forms;
using App.Menu;

namespace Views
{
    /// <summary>
    /// A pane's title tile, placed on the panel that it names.
    /// </summary>
    public class MenuButton : MenuEntry
    {
        public MenuButton(int x, int y, Panel parent, string caption) : base(caption)
        {
            Location = new Point(x, y);
            parent.Controls.Add(this);
        }
    }
}
