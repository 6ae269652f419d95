// Replaces the Magic library's tab control: tabs drawn in a strip above or below a page area; the
// selected page is shown in a host panel; clicking a tab selects it.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI.MagicLibrary.Common;

namespace Talrevan.Client.UI.MagicLibrary.Common
{
    public enum VisualStyle { IDE, Plain }
}

namespace Talrevan.Client.UI.MagicLibrary.Controls
{
    public class TabPage : Panel
    {
        private string title = String.Empty;
        private Control control;
        private TabControl tabControl;

        public string Title
        {
            get { return title; }
            set { title = value; if (tabControl != null) tabControl.Invalidate(); }
        }

        /// <summary>The control shown filling the page.</summary>
        public Control Control
        {
            get { return control; }
            set
            {
                if (control != null) Controls.Remove(control);
                control = value;
                if (control != null) { control.Dock = DockStyle.Fill; Controls.Add(control); }
            }
        }

        public TabControl TabControl
        {
            get { return tabControl; }
            set { tabControl = value; }
        }

        public bool Selected
        {
            get { return tabControl != null && tabControl.SelectedTab == this; }
            set { if (value && tabControl != null) tabControl.SelectedTab = this; }
        }
    }

    public class TabPageCollection : CollectionBase
    {
        private readonly TabControl owner;

        public TabPageCollection(TabControl owner)
        {
            this.owner = owner;
        }

        public TabPage this[int index]
        {
            get { return (TabPage)List[index]; }
        }

        public void Add(TabPage page)
        {
            List.Add(page);
        }

        public void AddRange(TabPage[] pages)
        {
            foreach (TabPage page in pages)
                Add(page);
        }

        public int IndexOf(TabPage page)
        {
            return List.IndexOf(page);
        }

        public bool Contains(TabPage page)
        {
            return List.Contains(page);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            owner.PageAdded((TabPage)value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            owner.PageRemoved((TabPage)value);
        }

        protected override void OnClearComplete()
        {
            owner.PageRemoved(null);
        }
    }

    public class TabControl : Control
    {
        public enum VisualAppearance { MultiDocument, MultiForm, MultiBox, IDE }

        public enum HideTabsModes { ShowAlways, HideAlways, HideUsingLogic, HideWithoutMouse }

        protected enum Position { Top, Bottom, Left, Right, TabHeight }

        protected static int _tabsAreaStartInset = 5;

        protected VisualAppearance _appearance = VisualAppearance.MultiDocument;
        protected VisualStyle _style = VisualStyle.IDE;
        protected bool _positionAtTop = true;
        protected bool _showClose = true;
        protected bool _showArrows = true;
        protected bool _idePixelBorder = true;
        protected bool _idePixelArea = true;
        protected HideTabsModes _hideTabsMode = HideTabsModes.ShowAlways;
        protected int _ctrlBottomOffset = 0;
        protected int _ctrlRightOffset = 0;
        protected bool _recalculate = true;
        protected Rectangle _pageAreaRect;
        protected Rectangle _tabsAreaRect;
        protected Panel _hostPanel = new Panel();
        // Per style: top border, bottom border, left, right, tab height.
        protected int[,] _position = { { 3, 1, 1, 1, 22 }, { 2, 2, 1, 1, 20 } };
        protected int _styleIndex = 0;
        protected TabPageCollection _tabPages;
        private TabPage _selectedTab;
        private readonly ArrayList _tabRects = new ArrayList();

        public event EventHandler SelectionChanged;

        public TabControl()
        {
            _tabPages = new TabPageCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
            Controls.Add(_hostPanel);
        }

        public TabPageCollection TabPages
        {
            get { return _tabPages; }
        }

        /// <summary>
        /// Appearance, like IDEPixelArea, is only stored and changes no drawing, unlike Magic,
        /// where both change how the tabs and page area look.
        /// </summary>
        public virtual VisualAppearance Appearance
        {
            get { return _appearance; }
            set { SetAppearance(value); Recalculate(); Invalidate(); }
        }

        public virtual VisualStyle Style
        {
            get { return _style; }
            set { _style = value; SetStyleIndex(); Recalculate(); Invalidate(); }
        }

        public virtual bool PositionTop
        {
            get { return _positionAtTop; }
            set { _positionAtTop = value; Recalculate(); Invalidate(); }
        }

        public virtual bool ShowClose
        {
            get { return _showClose; }
            // ShowClose and ShowArrows are only stored: no close button or scroll arrows are
            // drawn, unlike Magic, which draws them in the tab strip.
            set { _showClose = value; Invalidate(); }
        }

        public virtual bool ShowArrows
        {
            get { return _showArrows; }
            set { _showArrows = value; Invalidate(); }
        }

        public virtual bool IDEPixelBorder
        {
            get { return _idePixelBorder; }
            set { _idePixelBorder = value; Recalculate(); Invalidate(); }
        }

        public virtual bool IDEPixelArea
        {
            get { return _idePixelArea; }
            set { _idePixelArea = value; Invalidate(); }
        }

        public virtual HideTabsModes HideTabsMode
        {
            get { return _hideTabsMode; }
            set { _hideTabsMode = value; Recalculate(); Invalidate(); }
        }

        public virtual int ControlBottomOffset
        {
            get { return _ctrlBottomOffset; }
            set { _ctrlBottomOffset = value; Recalculate(); Invalidate(); }
        }

        public virtual int ControlRightOffset
        {
            get { return _ctrlRightOffset; }
            set { _ctrlRightOffset = value; Recalculate(); Invalidate(); }
        }

        public TabPage SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value == _selectedTab || (value != null && !_tabPages.Contains(value)))
                    return;
                _selectedTab = value;
                foreach (TabPage page in _tabPages)
                    page.Visible = page == value;
                Invalidate();
                if (SelectionChanged != null)
                    SelectionChanged(this, EventArgs.Empty);
            }
        }

        public int SelectedIndex
        {
            get { return _selectedTab == null ? -1 : _tabPages.IndexOf(_selectedTab); }
            set { if (value >= 0 && value < _tabPages.Count) SelectedTab = _tabPages[value]; }
        }

        internal void PageAdded(TabPage page)
        {
            page.TabControl = this;
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            _hostPanel.Controls.Add(page);
            if (_selectedTab == null)
                SelectedTab = page;
            Recalculate();
            Invalidate();
        }

        internal void PageRemoved(TabPage page)
        {
            if (page != null)
                _hostPanel.Controls.Remove(page);
            else
                _hostPanel.Controls.Clear();
            if (page == null || page == _selectedTab)
            {
                _selectedTab = null;
                SelectedIndex = 0;
            }
            Recalculate();
            Invalidate();
        }

        protected void SetAppearance(VisualAppearance appearance)
        {
            _appearance = appearance;
        }

        protected void SetStyleIndex()
        {
            _styleIndex = _style == VisualStyle.IDE ? 0 : 1;
        }

        /// <summary>Lays out the tab strip, the page area and the tab rectangles.</summary>
        protected void Recalculate()
        {
            _recalculate = false;
            Rectangle client = ClientRectangle;
            // Only HideAlways hides the strip; HideUsingLogic and HideWithoutMouse show it always,
            // unlike Magic, which can hide it in those modes.
            int tabHeight = _hideTabsMode == HideTabsModes.HideAlways ? 0 : _position[_styleIndex, (int)Position.TabHeight];
            int width = Math.Max(0, client.Width - _ctrlRightOffset);
            int pageHeight = Math.Max(0, client.Height - tabHeight - _ctrlBottomOffset);
            if (_positionAtTop)
            {
                _tabsAreaRect = new Rectangle(0, 0, client.Width, tabHeight);
                _pageAreaRect = new Rectangle(0, tabHeight, width, pageHeight);
            }
            else
            {
                _pageAreaRect = new Rectangle(0, 0, width, pageHeight);
                _tabsAreaRect = new Rectangle(0, pageHeight, client.Width, tabHeight);
            }
            _hostPanel.Bounds = _pageAreaRect;
            _tabRects.Clear();
            int x = _tabsAreaRect.Left + _tabsAreaStartInset;
            foreach (TabPage page in _tabPages)
            {
                int w = TextRenderer.MeasureText(page.Title ?? String.Empty, Font).Width + 12;
                _tabRects.Add(new Rectangle(x, _tabsAreaRect.Top + (_positionAtTop ? 2 : 0), w, Math.Max(0, tabHeight - 3)));
                x += w;
            }
        }

        protected void ClipDrawingTabs(Graphics g)
        {
            g.SetClip(_tabsAreaRect);
        }

        protected void DrawTab(TabPage page, Graphics g, bool highlightText)
        {
            int index = _tabPages.IndexOf(page);
            if (_hideTabsMode == HideTabsModes.HideAlways || index < 0 || index >= _tabRects.Count)
                return;
            Rectangle rect = (Rectangle)_tabRects[index];
            if (_style == VisualStyle.IDE)
                DrawIDETabBorder(page, g, rect);
            else
                ControlPaint.DrawBorder(g, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            TextRenderer.DrawText(g, page.Title, Font, rect, highlightText ? SystemColors.HighlightText : page.Selected ? SystemColors.ControlText : ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected virtual void DrawIDETabBorder(TabPage page, Graphics g, Rectangle rectPage)
        {
            using (SolidBrush brush = new SolidBrush(page.Selected ? page.BackColor : BackColor))
                g.FillRectangle(brush, rectPage);
            g.DrawRectangle(SystemPens.ControlDark, rectPage);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_recalculate)
                Recalculate();
            using (SolidBrush brush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            foreach (TabPage page in _tabPages)
                DrawTab(page, e.Graphics, false);
        }

        protected override void OnResize(EventArgs e)
        {
            Recalculate();
            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            for (int i = 0; i < _tabRects.Count; i++)
                if (((Rectangle)_tabRects[i]).Contains(e.X, e.Y))
                    SelectedIndex = i;
            base.OnMouseDown(e);
        }
    }
}
