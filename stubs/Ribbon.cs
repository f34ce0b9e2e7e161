// Stand-in for the ribbon control library (not served by any registry here).
// Only the members that TorlaTro's MainForm calls, built from plain Windows Forms controls:
// the ribbon is a TabControl, each tab a page of group boxes (panels), each item a Button or ComboBox.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonOrbStyle { Office_2007, Office_2010, Office_2013 }
    public enum RibbonElementSizeMode { None, DropDown, Overflow, Compact, Medium, Large }
    public enum RibbonButtonStyle { Normal, DropDown, SplitDropDown, DropDownListItem }

    /// <summary>A list that tells its owner of each item added.</summary>
    public class RibbonItemCollection<T> : Collection<T>
    {
        /// <summary>
        /// Only InsertItem and ClearItems reach the controls; Remove or a set by index leaves the
        /// old control on screen, unlike the library's collections, which update the ribbon.
        /// </summary>
        readonly Action<T> added;
        readonly Action cleared;

        internal RibbonItemCollection(Action<T> added, Action cleared = null)
        {
            this.added = added;
            this.cleared = cleared;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added(item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            cleared?.Invoke();
        }
    }

    public class RibbonOrbDropDown
    {
        public int BorderRoundness { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public Size Size { get; set; }
        public int TabIndex { get; set; }
    }

    public class Ribbon : Control
    {
        readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };

        public Ribbon()
        {
            Dock = DockStyle.Top;
            Controls.Add(tabControl);
            // No clear action is passed, so Tabs.Clear empties the list but leaves the tab pages
            // shown, whereas the library's ribbon drops them.
            Tabs = new RibbonItemCollection<RibbonTab>(tab => tabControl.TabPages.Add(tab.Page));
        }

        /// <summary>
        /// These and the orb settings are only stored in this stub; no caption bar, orb or
        /// minimized state is drawn, unlike the library's ribbon.
        /// </summary>
        public bool CaptionBarVisible { get; set; }
        public bool Minimized { get; set; }
        public RibbonOrbDropDown OrbDropDown { get; } = new RibbonOrbDropDown();
        public RibbonOrbStyle OrbStyle { get; set; }
        public string OrbText { get; set; }
        public bool OrbVisible { get; set; }
        public Font RibbonTabFont { get => tabControl.Font; set => tabControl.Font = value; }
        public RibbonItemCollection<RibbonTab> Tabs { get; }
        public int TabSpacing { get; set; }
    }

    public class RibbonTab
    {
        internal readonly TabPage Page = new TabPage();
        readonly FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };

        public RibbonTab()
        {
            Page.Controls.Add(flow);
            Panels = new RibbonItemCollection<RibbonPanel>(panel => flow.Controls.Add(panel.Box));
        }

        public string Name { get => Page.Name; set => Page.Name = value; }
        public string Text { get => Page.Text; set => Page.Text = value; }
        public RibbonItemCollection<RibbonPanel> Panels { get; }
    }

    public class RibbonPanel
    {
        internal readonly GroupBox Box = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, MinimumSize = new Size(60, 0) };
        readonly FlowLayoutPanel flow = new FlowLayoutPanel { Location = new Point(3, 16), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };

        public RibbonPanel()
        {
            Box.Controls.Add(flow);
            Items = new RibbonItemCollection<RibbonItem>(item => flow.Controls.Add(item.Control));
        }

        public string Name { get => Box.Name; set => Box.Name = value; }
        public string Text { get => Box.Text; set => Box.Text = value; }
        public bool ButtonMoreEnabled { get; set; }
        public bool ButtonMoreVisible { get; set; }
        public RibbonItemCollection<RibbonItem> Items { get; }
    }

    public abstract class RibbonItem
    {
        public enum RibbonItemTextAlignment { Left, Center, Right }

        internal readonly Control Control;

        protected RibbonItem(Control control)
        {
            Control = control;
        }

        public string Name { get => Control.Name; set => Control.Name = value; }
        public virtual string Text { get => Control.Text; set => Control.Text = value; }
        public bool Enabled { get => Control.Enabled; set => Control.Enabled = value; }
        public Size MinimumSize { get => Control.MinimumSize; set => Control.MinimumSize = value; }
    }

    public class RibbonButton : RibbonItem
    {
        readonly Button button;

        /// <summary>The ribbon's buttons take no focus when clicked, as the program's Enter/Leave logic expects.</summary>
        class UnfocusedButton : Button
        {
            public UnfocusedButton()
            {
                SetStyle(ControlStyles.Selectable, false);
            }
        }

        public RibbonButton() : base(new UnfocusedButton { AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText })
        {
            button = (Button)Control;
            button.Click += (sender, e) => Click?.Invoke(this, e);
        }

        public event EventHandler Click;
        public Image Image { get => button.Image; set => button.Image = value; }
        /// <summary>
        /// Only Image is shown on the button; the size images, size modes, alignment and Style are
        /// stored without effect, so a DropDown style opens no menu here, unlike the library's
        /// button.
        /// </summary>
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public RibbonItemTextAlignment TextAlignment { get; set; }
        public RibbonElementSizeMode MaxSizeMode { get; set; }
        public RibbonElementSizeMode MinSizeMode { get; set; }
        public RibbonButtonStyle Style { get; set; }
    }

    public class RibbonItemEventArgs : EventArgs
    {
        public RibbonItemEventArgs(RibbonItem item)
        {
            Item = item;
        }

        public RibbonItem Item { get; }
    }

    public class RibbonComboBox : RibbonItem
    {
        public delegate void RibbonItemEventHandler(object sender, RibbonItemEventArgs e);

        readonly ComboBox comboBox;

        public RibbonComboBox() : base(new ComboBox { Width = 160 })
        {
            comboBox = (ComboBox)Control;
            DropDownItems = new RibbonItemCollection<RibbonItem>(item => comboBox.Items.Add(item.Text), comboBox.Items.Clear);
            comboBox.SelectionChangeCommitted += (sender, e) =>
                DropDownItemClicked?.Invoke(this, new RibbonItemEventArgs(DropDownItems[comboBox.SelectedIndex]));
        }

        public event RibbonItemEventHandler DropDownItemClicked;
        public RibbonItemCollection<RibbonItem> DropDownItems { get; }
        public bool AllowTextEdit
        {
            get => comboBox.DropDownStyle != ComboBoxStyle.DropDownList;
            set => comboBox.DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }
        public int SelectedIndex { get => comboBox.SelectedIndex; set => comboBox.SelectedIndex = value; }
        public string TextBoxText { get => comboBox.Text; set => comboBox.Text = value; }
    }
}
