/*
 * A tab control built on the MagicLibrary TabControl with a fixed look: MultiForm appearance, IDE
 * style, tabs at the bottom, and no close button, arrows or pixel border. Setters reject any other
 * value with an ArgumentException and only act when the value changes. Some setters recalculate
 * the layout at once; others set _recalculate so that OnPaint recalculates before drawing. OnPaint
 * fills the page and tab areas and draws soft gradient shadows, either along the tab strip or,
 * when tabs are hidden, along the bottom and right of the page; it then draws each tab. The
 * DrawIDETabBorder override draws each tab's fill, border lines and shadows according to whether
 * it is selected, first or last. The four gradient brush fields are recreated and disposed within
 * each drawing call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Talrevan.Client.UI.MagicLibrary.Common;
using Talrevan.Client.UI.MagicLibrary.Controls;
using TabControl = Talrevan.Client.UI.MagicLibrary.Controls.TabControl;

namespace Talrevan.Client.UI.Controls.Tab
{
    public sealed class ShadowTabControl : TabControl
    {
        #region Instance Fields

        /// <summary>
        /// Start colour of most shadow gradients: black at alpha 48.
        /// </summary>
        private Color darkColor;

        /// <summary>
        /// End colour of every shadow gradient. Alpha 0 makes each shadow fade to fully
        /// transparent.
        /// </summary>
        private Color lightColor;

        /// <summary>
        /// Darker start colour (alpha 64) used only for the bottom-right corner shadows.
        /// </summary>
        private Color extraColor;

        /// <summary>
        /// Fill colour for the tabs, for the band at the top of the tab strip, and for the light
        /// edge lines.
        /// </summary>
        private Color tabPageBackColor;

        /// <summary>
        /// Colour of tab border lines: the top and left edges of unselected tabs and the left edge
        /// of a selected tab that is not first.
        /// </summary>
        private Color tabBorderColor;

        /// <summary>
        /// The gradient brushes are rebuilt on every paint because their end points come from the
        /// current tab and page rectangles, and disposed once that paint has used them.
        /// </summary>
        private LinearGradientBrush bottomShadow;

        private LinearGradientBrush bottomRightShadow;

        private LinearGradientBrush rightShadow;

        /// <summary>
        /// Used only for the selected tab; its gradient starts one pixel lower than bottomShadow's.
        /// </summary>
        private LinearGradientBrush selectedBottomShadow;

        /// <summary>
        /// 阴影的宽度或高度（根据位置而定）
        /// </summary>
        private int _shadowGap = 4;

        //是否绘制左下角的图标
        private bool _isShowBottomLeftImage = false;

		#endregion
		
		#region Construction

		public ShadowTabControl()
        {
            // Backs ControlRightOffset, which OnPaint subtracts from the tab strip widths; only
            // the constructor sets it here.
            _ctrlRightOffset = 5;

            // Assigned through the type name, so this is a static member; setting it changes the
            // tabs-area inset for every TabControl instance, not just this one.
            Client.UI.MagicLibrary.Controls.TabControl._tabsAreaStartInset = 10;

            //选项卡的渐变色
            this.darkColor = Color.FromArgb(48, 0, 0, 0);
            this.lightColor = Color.FromArgb(0, 0, 0, 0);
            this.extraColor = Color.FromArgb(64, 0, 0, 0);
            this.tabPageBackColor = Color.FromArgb(240, 240, 240);
            this.tabBorderColor = Color.FromArgb(159, 159, 159);
        }

		#endregion

        #region Public Properties
        /// <summary>
        /// 设置为MultiForm的样式
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(TabControl.VisualAppearance), "MultiForm")]
        public override TabControl.VisualAppearance Appearance
        {
            get { return _appearance; }

            set
            {
                // Only MultiForm is accepted; any other value throws before any state changes.
                if (value != VisualAppearance.MultiForm)
                {
                    throw new ArgumentException("只能选择MultiForm类型");
                }

                // Recalculate and repaint only on an actual change, after SetAppearance has
                // applied the value.
                if (_appearance != value)
                {
                    SetAppearance(value);

                    Recalculate();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 设置为IDE的样式
        /// </summary>
        [DefaultValue(typeof(VisualStyle), "IDE")]
        [Category("Appearance")]
        public override VisualStyle Style
        {
            get { return _style; }

            set
            {
                // Only IDE is accepted; any other value throws before any state changes.
                if (value != VisualStyle.IDE)
                {
                    throw new ArgumentException("只能选择IDE类型");
                }

                if (_style != value)
                {
                    // The field is assigned before SetStyleIndex, Recalculate and Invalidate run.
                    _style = value;

                    SetStyleIndex();

                    Recalculate();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置是否绘制左下角的图标
        /// </summary>
        [Category("Appearance")]
        public bool IsShowBottomLeftImage
        {
            get { return this._isShowBottomLeftImage; }
            set { this._isShowBottomLeftImage = value; }
        }

        /// <summary>
        /// 显示在底部
        /// </summary>
        [Category("Appearance")]
        public override bool PositionTop
        {
            get { return _positionAtTop; }

            set
            {
                // Only false is accepted. On a change, the setter sets _recalculate instead of
                // calling Recalculate, so the layout is redone at the start of the next OnPaint.
                if (value)
                {
                    throw new ArgumentException("只能选择False");
                }

                if (_positionAtTop != value)
                {
                    _positionAtTop = value;

                    _recalculate = true;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 禁用关闭X按钮
        /// </summary>
        [Category("Appearance")]
        public override bool ShowClose
        {
            get { return _showClose; }

            set
            {
                // Same pattern as PositionTop: true throws, and a change is applied lazily through
                // _recalculate.
                if (value)
                {
                    throw new ArgumentException("只能选择False");
                }

                if (_showClose != value)
                {
                    _showClose = value;

                    _recalculate = true;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 禁用上下小箭头
        /// </summary>
        [Category("Appearance")]
        public override bool ShowArrows
        {
            get { return _showArrows; }

            set
            {
                // Same pattern as PositionTop: true throws, and a change is applied lazily through
                // _recalculate.
                if (value)
                {
                    throw new ArgumentException("只能选择False");
                }

                if (_showArrows != value)
                {
                    _showArrows = value;

                    _recalculate = true;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 禁用边框
        /// </summary>
        [Category("Appearance")]
        public override bool IDEPixelBorder
        {
            get { return _idePixelBorder; }

            set
            {
                // True throws. Unlike the three setters above, a change here recalculates the
                // layout immediately.
                if (value)
                {
                    throw new ArgumentException("只能选择False");
                }

                if (_idePixelBorder != value)
                {
                    _idePixelBorder = value;

                    Recalculate();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 不管选项卡有没有存在，始终显示选项卡
        /// </summary>
        [DefaultValue(typeof(HideTabsModes), "ShowAlways")]
        [Category("Appearance")]
        public override HideTabsModes HideTabsMode
        {
            get { return _hideTabsMode; }

            set
            {
                // ShowAlways and HideAlways share one case; every other mode throws an
                // ArgumentException.
                switch (value)
                {
                    case HideTabsModes.ShowAlways:
                    case HideTabsModes.HideAlways:
                        // The base bottom offset is set to 5 on every HideAlways assignment, even
                        // when the mode is already HideAlways, and before the change check.
                        if (HideTabsModes.HideAlways == value)
                        {
                            base.ControlBottomOffset = 5;
                        }

                        if (_hideTabsMode != value)
                        {
                            _hideTabsMode = value;

                            Recalculate();
                            Invalidate();
                        }
                        break;
                    default:
                        throw new ArgumentException("只能选择ShowAlways或HideAlways");
                }
            }
        }

        /// <summary>
        /// 底部距离容器边距的偏移
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(5)]
        public override int ControlBottomOffset
        {
            // Read-only here: the getter returns the backing field, and the only write in this
            // class goes through the base setter in HideTabsMode.
            get { return _ctrlBottomOffset; }
        }

        /// <summary>
        /// 右侧距离容器边距的偏移
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(5)]
        public override int ControlRightOffset
        {
            // Read-only; it returns the value fixed to 5 in the constructor.
            get { return _ctrlRightOffset; }
        }

        #endregion

        #region Paint Helpers

        protected override void OnPaint(PaintEventArgs e)
        {
            // Apply any layout change flagged by a setter before the rectangles below are read.
            if (_recalculate)
            {
                Recalculate();
            }

            using (SolidBrush backColorBrush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(backColorBrush, _pageAreaRect);

                // ShowAlways draws shadows along the top of the tab strip; HideAlways has no strip
                // and draws them along the page's bottom and right edges instead.
                if (HideTabsModes.ShowAlways == HideTabsMode)
                {
                    using (SolidBrush tabsAreaBrush = new SolidBrush(this.BackColor))
                    {
                        e.Graphics.FillRectangle(tabsAreaBrush, _tabsAreaRect);
                    }

                    // Calculate important position coordinates
                    int hostRight = _hostPanel.Right;
                    int hostBottom = _hostPanel.Bottom;
                    int hostTop = _hostPanel.Top;

                    // Style- and position-dependent value from the base layout table, used as the
                    // height of the tabPageBackColor band at the top of the tabs area.
                    int top = _position[_styleIndex, (int)Position.Top];

                    using (SolidBrush tabPageBackBrush = new SolidBrush(this.tabPageBackColor))
                    {
                        // The band stops ControlRightOffset short of the right edge: a 300-pixel
                        // strip gives a 295-pixel band.
                        e.Graphics.FillRectangle(tabPageBackBrush, 0, _tabsAreaRect.Top, _tabsAreaRect.Width - ControlRightOffset, top);
                    }

                    // 绘制一个底部阴影
                    bottomShadow = new LinearGradientBrush(new Point(9999, _tabsAreaRect.Top + 3), new Point(9999, _tabsAreaRect.Top + 7), darkColor, lightColor);
                    // Both gradient end points share the same x, so the colour changes only
                    // vertically, fading from darkColor at Top+3 to transparent at Top+7 across
                    // the _shadowGap-high fill.
                    e.Graphics.FillRectangle(bottomShadow, _tabsAreaRect.Left, _tabsAreaRect.Top + 3, _tabsAreaRect.Width - ControlRightOffset + 1, _shadowGap);

                    // 绘制一个右阴影
                    rightShadow = new LinearGradientBrush(new Point(_pageAreaRect.Right - _shadowGap, 9999), new Point(_pageAreaRect.Right, 9999), darkColor, lightColor);
                    // A horizontal fade across the page's rightmost _shadowGap pixels. Height + 3
                    // extends it three pixels below the page area.
                    e.Graphics.FillRectangle(rightShadow, _pageAreaRect.Right - _shadowGap, _pageAreaRect.Top, _shadowGap, _pageAreaRect.Height + 3);

                    // 绘制一个右边下方阴影
                    bottomRightShadow = new LinearGradientBrush(new Point(_tabsAreaRect.Right - _shadowGap - 2, _tabsAreaRect.Top - 3), new Point(_tabsAreaRect.Right, _tabsAreaRect.Top + 7), extraColor, lightColor);
                    // A _shadowGap square at the strip's right end, with a diagonal fade from the
                    // darker extraColor.
                    e.Graphics.FillRectangle(bottomRightShadow, _tabsAreaRect.Right - _shadowGap, _tabsAreaRect.Top + 3, _shadowGap, _shadowGap);
                    // The brushes are disposed right after use. DrawIDETabBorder builds its own
                    // brushes in the same fields.
                    bottomShadow.Dispose(); rightShadow.Dispose(); bottomRightShadow.Dispose();
                }
                else if (HideTabsModes.HideAlways == HideTabsMode)
                {
                    // 绘制一个底部阴影
                    bottomShadow = new LinearGradientBrush(new Point(9999, _pageAreaRect.Bottom - 4), new Point(9999, _pageAreaRect.Bottom), darkColor, lightColor);
                    // Starts 14 pixels in from the left. For a 300-pixel page the width is 300 -
                    // 14 - 5 + 1 = 282.
                    e.Graphics.FillRectangle(bottomShadow, _pageAreaRect.Left + 14, _pageAreaRect.Bottom - _shadowGap, _pageAreaRect.Width - 14 - ControlRightOffset + 1, _shadowGap);

                    // 绘制一个右阴影
                    rightShadow = new LinearGradientBrush(new Point(_pageAreaRect.Right - _shadowGap, 9999), new Point(_pageAreaRect.Right, 9999), darkColor, lightColor);
                    // Shortened by _shadowGap so the right shadow stops where the corner square
                    // begins; a 200-pixel page gives 196.
                    e.Graphics.FillRectangle(rightShadow, _pageAreaRect.Right - _shadowGap, _pageAreaRect.Top, _shadowGap, _pageAreaRect.Height - _shadowGap);

                    // 绘制一个右边下方阴影
                    bottomRightShadow = new LinearGradientBrush(new Point(_pageAreaRect.Right - _shadowGap, _pageAreaRect.Bottom - 10), new Point(_pageAreaRect.Right, _pageAreaRect.Bottom), extraColor, lightColor);
                    // The corner brush starts 10 pixels above the bottom, above the 4 by 4 square
                    // it fills, so the square shows only the lighter part of the fade.
                    e.Graphics.FillRectangle(bottomRightShadow, _pageAreaRect.Right - _shadowGap, _pageAreaRect.Bottom - _shadowGap, _shadowGap, _shadowGap);
                    bottomShadow.Dispose(); rightShadow.Dispose(); bottomRightShadow.Dispose();
                }
            }

            // Tabs are drawn after all fills and shadows, in collection order, so they sit on top
            // of them.
            ClipDrawingTabs(e.Graphics);

            foreach (Client.UI.MagicLibrary.Controls.TabPage tabPage in _tabPages)
            {
                DrawTab(tabPage, e.Graphics, false);
            }
        }

        /// <summary>
        /// 选项卡边框的绘制
        /// </summary>
        protected override void DrawIDETabBorder(Client.UI.MagicLibrary.Controls.TabPage page, Graphics g, Rectangle rectPage)
        {
            // 找到这个选项卡在集合中的索引
            int index = _tabPages.IndexOf(page);

            // index decides the first-tab (0) and last-tab (Count - 1) cases. A single tab is
            // both, so it gets the first-tab shadow inset and the last-tab right shadows.
            using (Pen penBorderColor = new Pen(this.tabBorderColor))
            {
                using (Pen penLight = new Pen(tabPageBackColor))
                {
                    using (SolidBrush backColorBrush = new SolidBrush(this.BackColor))
                    {
                        g.FillRectangle(backColorBrush, rectPage);
                    }

                    //Init the brushes and shadows
                    bottomShadow = new LinearGradientBrush(new Point(9999, rectPage.Bottom + 1),
                   new Point(9999, rectPage.Bottom + _shadowGap + 1), darkColor, lightColor);

                    // One pixel lower than bottomShadow, to match the selected tab's lower bottom
                    // line.
                    selectedBottomShadow = new LinearGradientBrush(new Point(9999, rectPage.Bottom + 2),
                        new Point(9999, rectPage.Bottom + _shadowGap + 2), darkColor, lightColor);

                    // A horizontal fade starting just right of the tab, _shadowGap pixels wide.
                    rightShadow = new LinearGradientBrush(new Point(rectPage.Right + 1, 9999),
                        new Point(rectPage.Right + _shadowGap + 1, 9999), darkColor, lightColor);

                    // A diagonal gradient running from just inside the tab's bottom-right corner
                    // to _shadowGap + 1 pixels past it.
                    bottomRightShadow = new LinearGradientBrush(new Point(rectPage.Left + rectPage.Width - 1, rectPage.Bottom - _shadowGap - 1),
                        new Point(rectPage.Left + rectPage.Width + _shadowGap + 1, rectPage.Bottom + _shadowGap + 1), extraColor, lightColor);

                    //填充选项卡
                    using (SolidBrush pageBackBrush = new SolidBrush(this.tabPageBackColor))
                    {
                        g.FillRectangle(pageBackBrush, rectPage);
                    }

                    if (page.Selected)
                    {
                        // A selected tab that is not first gets a border-colour left edge reaching
                        // one pixel below Bottom. The first tab gets a light edge ending one pixel
                        // above Bottom.
                        if (index != 0) //if this is not the first tab
                        {
                            g.DrawLine(penBorderColor, rectPage.Left, rectPage.Top, rectPage.Left, rectPage.Bottom + 1);
                        }
                        else//if this IS the first tab
                        {
                            g.DrawLine(penLight, rectPage.Left, rectPage.Top, rectPage.Left, rectPage.Bottom - 1);
                        }

                        //Draw Bottom shadow
                        if (index == 0)
                        {
                            // For Left 10, Width 80, Bottom 30 and _shadowGap 4, this fills x 14,
                            // y 32, width 77, height 4. The 4-pixel inset keeps the shadow off the
                            // first tab's left corner.
                            g.FillRectangle(selectedBottomShadow, rectPage.Left + _shadowGap, rectPage.Bottom + _shadowGap * 2 / 3, rectPage.Width - _shadowGap * 3 / 4, _shadowGap);
                        }
                        else
                        {
                            // Tabs that are not first start the shadow at Left, one pixel wider
                            // than the tab.
                            g.FillRectangle(selectedBottomShadow, rectPage.Left, rectPage.Bottom + _shadowGap*2/3, rectPage.Width + 1, _shadowGap);
                        }

                        //draw the bottom line
							g.DrawLine(penLight, rectPage.Left + 1, rectPage.Bottom, rectPage.Right, rectPage.Bottom);

                        // Only the last tab gets the right and corner shadows outside its right
                        // edge; other tabs get a light line on their right edge instead.
                        if (index == _tabPages.Count - 1) //if this is the last tab
                        {
                            //Draw last right shadow
                            g.FillRectangle(rightShadow, rectPage.Left + rectPage.Width + 1, rectPage.Top + 1, _shadowGap, rectPage.Height);

                            //Draw last right bottom corner shadow
                            g.FillRectangle(bottomRightShadow, rectPage.Left + rectPage.Width + 1, rectPage.Bottom + 1, _shadowGap, _shadowGap);
                        }
                        else
                        {
                            g.DrawLine(penLight, rectPage.Right, rectPage.Top, rectPage.Right, rectPage.Bottom - 1);
                        }

                        // A light line one pixel above the top, from Left+1 to Right.
                        g.DrawLine(penLight, rectPage.Left + 1, rectPage.Top - 1, rectPage.Right, rectPage.Top - 1);
                    }
                    else // not the selected tab
                    {
                        // Unselected tabs that are not first get a border-colour left edge ending
                        // exactly at Bottom.
                        if (index != 0)//if this is not the first tab
                        {
                            g.DrawLine(penBorderColor, rectPage.Left, rectPage.Top, rectPage.Left, rectPage.Bottom);
                        }

                        //if this is the last tab
                        if (index == _tabPages.Count - 1)
                        {
                            // On the last tab the top border stops one pixel short of Right (Left
                            // + Width - 1), leaving the corner to the right shadow.
                            g.DrawLine(penBorderColor, rectPage.Left, rectPage.Top, rectPage.Left + rectPage.Width - 1, rectPage.Top);
                        }
                        else
                        {
                            g.DrawLine(penBorderColor, rectPage.Left, rectPage.Top, rectPage.Left + rectPage.Width, rectPage.Top);
                        }

                        //Draw Bottom shadow
                        if (index == 0)
                        {
                            // Unselected bottom shadows sit directly below the tab at Bottom+1,
                            // without the 2/3 offset used for the selected tab.
                            g.FillRectangle(bottomShadow, rectPage.Left + _shadowGap, rectPage.Bottom + 1, rectPage.Width - _shadowGap * 3 / 4, _shadowGap);
                        }
                        else
                        {
                            g.FillRectangle(bottomShadow, rectPage.Left, rectPage.Bottom + 1, rectPage.Width + 1, _shadowGap);
                        }

                        // Same last-tab right and corner shadows as in the selected branch.
                        if (index == _tabPages.Count - 1) //if this is the last tab
                        {
                            //Draw last right shadow
                            g.FillRectangle(rightShadow, rectPage.Left + rectPage.Width + 1, rectPage.Top + 1, _shadowGap, rectPage.Height);

                            //Draw last right bottom corner shadow
                            g.FillRectangle(bottomRightShadow, rectPage.Left + rectPage.Width + 1, rectPage.Bottom + 1, _shadowGap, _shadowGap);
                        }
                        else
                        {
                            // The light right edge runs from Top+1 to Bottom-1, one pixel shorter
                            // at each end than in the selected branch.
                            g.DrawLine(penLight, rectPage.Right, rectPage.Top + 1, rectPage.Right, rectPage.Bottom - 1);
                        }
                    }
                    // All four brushes are created fresh on each call and disposed here, once the
                    // tab is drawn.
                    bottomShadow.Dispose(); selectedBottomShadow.Dispose(); rightShadow.Dispose(); bottomRightShadow.Dispose();
                }
            }
        }
		#endregion
    }
}
