// Does Word's part of loading the add-in: opens the document in the Word stand-in, hands the
// Application to ThisAddIn, runs its startup and shows the document with the menu bar that the
// add-in built. Usage: WordHost <document.docx> [menu caption]
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using RalriLio.Office.WordAddin;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms expects a single-threaded apartment on the thread that runs
        /// Application.Run.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: WordHost <document.docx> [menu caption]");
                // Exit code 2 marks a missing document path; a normal close of the window returns
                // 0.
                return 2;
            }
            Application.EnableVisualStyles();
            Word.Application word = new Word.Application();
            Word.Document doc = word.Documents.Open(args[0]);
            ThisAddIn addIn = new ThisAddIn(word);
            // Startup runs before the menu is read below, so the menu bar copied into the window
            // holds whatever was added to it during startup.
            addIn.ThisAddIn_Startup(word, EventArgs.Empty);

            Form window = new Form { Text = doc.Name + " - Word", Size = new Size(800, 600) };
            // Word ends each paragraph with a lone carriage return, and replacing it with
            // Environment.NewLine makes the read-only box break lines there.
            TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Text = doc.Content.Text.Replace("\r", Environment.NewLine) };
            MenuStrip menu = new MenuStrip();
            // Only the top level is walked here; MenuItem descends into popups itself.
            foreach (CommandBarControl control in word.CommandBars.ActiveMenuBar.Controls)
                menu.Items.Add(MenuItem(control));
            // Docking is laid out from the last added control backwards. The menu therefore takes
            // the top edge first, the label sits under it and the text box fills what is left, and
            // adding them in another order changes that stacking.
            window.Controls.Add(text);
            window.Controls.Add(new Label { Text = doc.Name, Dock = DockStyle.Top });
            window.Controls.Add(menu);
            window.MainMenuStrip = menu;

            if (args.Length > 1)
                window.Shown += (sender, e) => window.BeginInvoke(new Action(() => Run(word.CommandBars.ActiveMenuBar.Controls, args[1])));
            Application.Run(window);
            return 0;
        }

        /// <summary>
        /// Builds the item recursively: a popup becomes an item whose drop-down mirrors its
        /// children, and a leaf runs the button's own Execute when clicked.
        /// </summary>
        private static ToolStripMenuItem MenuItem(CommandBarControl control)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(control.Caption);
            CommandBarPopup popup = control as CommandBarPopup;
            if (popup != null)
                foreach (CommandBarControl child in popup.Controls)
                    item.DropDownItems.Add(MenuItem(child));
            else
                item.Click += (sender, e) => ((CommandBarButton)control).Execute();
            return item;
        }

        /// <summary>Runs the entry whose caption, without its access key mark, is the one given.</summary>
        private static void Run(CommandBarControls controls, string caption)
        {
            // Popups are searched depth-first and every matching button runs, not just the first.
            // For example, a given caption "PDF erstellen" matches an entry captioned "PDF
            // &erstellen" because both lose their ampersands.
            foreach (CommandBarControl control in controls)
            {
                CommandBarPopup popup = control as CommandBarPopup;
                if (popup != null)
                    Run(popup.Controls, caption);
                else if (control.Caption.Replace("&", "") == caption.Replace("&", ""))
                    ((CommandBarButton)control).Execute();
            }
        }
    }
}
