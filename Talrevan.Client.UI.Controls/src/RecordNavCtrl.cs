/*
 * Draws a small first/previous/label/next/last navigator that moves a PageableSubject either page
 * by page or record by record. Twelve images loaded from embedded resources serve as both button
 * art and state: normal, blue while hovered, and gray while disabled. The handlers compare each
 * PictureBox's current Image by reference to decide what to do. A click calls the subject's
 * matching Get...Page or Get...Record method. When the subject raises PageIndexChanged or
 * PositionChanged, UpdateControls rewrites the label and the Enabled flags, and those flag changes
 * swap the images through OnEnabledChanged.
 */
namespace Talrevan.Client.UI.Controls {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Reflection;

    using Talrevan.Client.Pattern;

    public class RecordNavCtrl : System.Windows.Forms.UserControl ,IObserver {
        /// <summary>
        /// Page uses the Get...Page methods, IsFirstPage/IsLastPage and PageIndexChanged; Record
        /// uses the Get...Record methods, IsFirstRecord/IsLastRecord and PositionChanged.
        /// </summary>
        public enum NavigationTypeEnum {Page, Record};

        #region 控件申明
        /// <summary>
        /// Held as PageableSubject because the navigation methods and change events live there; it
        /// is assigned only through the Subject setter, which casts the ISubject value.
        /// </summary>
        protected Talrevan.Client.Pattern.PageableSubject m_subject;
        private System.Windows.Forms.PictureBox picFirst;
        private System.Windows.Forms.PictureBox picNext;
        private System.Windows.Forms.PictureBox picLast;
        private System.Windows.Forms.PictureBox picPrev;
        private System.Windows.Forms.Label lblRecord;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.ToolTip toolTip3;
        private System.Windows.Forms.ToolTip toolTip4;
		#endregion

        #region 图片列表
        /// <summary>
        /// Normal images. The hover and click handlers test these by reference identity, not by
        /// pixels, so each field must hold a distinct object that is never replaced after
        /// construction.
        /// </summary>
        private System.Drawing.Image imageFirst = null;
        private System.Drawing.Image imagePrev = null;
        private System.Drawing.Image imageNext = null;
        private System.Drawing.Image imageLast = null;

        /// <summary>
        /// Hover variants. A button shows one of these only while the pointer is over it, and
        /// OnImageClicked acts only when it sees one.
        /// </summary>
        private System.Drawing.Image imageFirstBlue = null;
        private System.Drawing.Image imagePrevBlue = null;
        private System.Drawing.Image imageNextBlue = null;
        private System.Drawing.Image imageLastBlue = null;

        /// <summary>
        /// Disabled variants, set by OnEnabledChanged. They match neither handler chain, so a
        /// grayed button neither highlights nor navigates.
        /// </summary>
        private System.Drawing.Image imageFirstGray = null;
        private System.Drawing.Image imagePrevGray = null;
        private System.Drawing.Image imageNextGray = null;
        private System.Drawing.Image imageLastGray = null;
		#endregion

        #region 属性字段
        /// <summary>
        /// Defaults to Page, which matches the page-wording tooltips the designer code assigns, so
        /// SetToolTip need not run at construction.
        /// </summary>
        private NavigationTypeEnum m_navigationType = NavigationTypeEnum.Page;
        #endregion

        #region 控件的构造和析构
        public RecordNavCtrl() {
            //该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();

            //从嵌入资源中获取图片
            imageFirst     = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_First.gif"));
            // Each lookup must match the embedded resource name exactly; GetManifestResourceStream
            // returns null for a name that is not embedded.
            imagePrev      = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_Prev.gif"));
            imageNext      = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_Next.gif"));
            imageLast      = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_Last.gif"));
            imageFirstBlue = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_FirstBlue.gif"));
            imagePrevBlue  = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_PrevBlue.gif"));
            imageNextBlue  = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_NextBlue.gif"));
            imageLastBlue  = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_LastBlue.gif"));
            imageFirstGray = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_FirstGray.gif"));
            imagePrevGray  = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_PrevGray.gif"));
            imageNextGray  = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_NextGray.gif"));
            imageLastGray  = System.Drawing.Image.FromStream(Assembly.GetAssembly(typeof(RecordNavCtrl)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.RecNav_LastGray.gif"));

            // Start with the normal images. Until a Subject is assigned nothing sets Enabled, so
            // all four buttons keep their normal look.
            picFirst.Image = imageFirst;
            picPrev.Image  = imagePrev;
            picNext.Image  = imageNext;
            picLast.Image  = imageLast;
        }

        protected override void Dispose( bool disposing ) {
            if (disposing) {
                if(components != null) {
                    // The container owns the four ToolTips created in InitializeComponent.
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.picFirst = new System.Windows.Forms.PictureBox();
            this.picNext = new System.Windows.Forms.PictureBox();
            this.picLast = new System.Windows.Forms.PictureBox();
            this.picPrev = new System.Windows.Forms.PictureBox();
            this.lblRecord = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip4 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // picFirst
            // 
            this.picFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picFirst.Location = new System.Drawing.Point(21, 8);
            this.picFirst.Name = "picFirst";
            this.picFirst.Size = new System.Drawing.Size(9, 9);
            this.picFirst.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picFirst.TabIndex = 0;
            this.picFirst.TabStop = false;
            this.toolTip1.SetToolTip(this.picFirst, "首页");
            this.picFirst.Click += new System.EventHandler(this.OnImageClicked);
            this.picFirst.EnabledChanged += new System.EventHandler(this.OnEnabledChanged);
            this.picFirst.MouseEnter += new System.EventHandler(this.OnMouseEnterImage);
            this.picFirst.MouseLeave += new System.EventHandler(this.OnMouseLeaveImage);
            // 
            // picNext
            // 
            this.picNext.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picNext.Location = new System.Drawing.Point(180, 8);
            this.picNext.Name = "picNext";
            this.picNext.Size = new System.Drawing.Size(9, 9);
            this.picNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picNext.TabIndex = 1;
            this.picNext.TabStop = false;
            this.toolTip3.SetToolTip(this.picNext, "后页");
            this.picNext.Click += new System.EventHandler(this.OnImageClicked);
            this.picNext.EnabledChanged += new System.EventHandler(this.OnEnabledChanged);
            this.picNext.MouseEnter += new System.EventHandler(this.OnMouseEnterImage);
            this.picNext.MouseLeave += new System.EventHandler(this.OnMouseLeaveImage);
            // 
            // picLast
            // 
            this.picLast.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picLast.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLast.Location = new System.Drawing.Point(194, 8);
            this.picLast.Name = "picLast";
            this.picLast.Size = new System.Drawing.Size(9, 9);
            this.picLast.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLast.TabIndex = 2;
            this.picLast.TabStop = false;
            this.toolTip4.SetToolTip(this.picLast, "末页");
            this.picLast.Click += new System.EventHandler(this.OnImageClicked);
            this.picLast.EnabledChanged += new System.EventHandler(this.OnEnabledChanged);
            this.picLast.MouseEnter += new System.EventHandler(this.OnMouseEnterImage);
            this.picLast.MouseLeave += new System.EventHandler(this.OnMouseLeaveImage);
            // 
            // picPrev
            // 
            this.picPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPrev.Location = new System.Drawing.Point(35, 8);
            this.picPrev.Name = "picPrev";
            this.picPrev.Size = new System.Drawing.Size(9, 9);
            this.picPrev.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picPrev.TabIndex = 3;
            this.picPrev.TabStop = false;
            this.toolTip2.SetToolTip(this.picPrev, "前页");
            this.picPrev.Click += new System.EventHandler(this.OnImageClicked);
            this.picPrev.EnabledChanged += new System.EventHandler(this.OnEnabledChanged);
            this.picPrev.MouseEnter += new System.EventHandler(this.OnMouseEnterImage);
            this.picPrev.MouseLeave += new System.EventHandler(this.OnMouseLeaveImage);
            // 
            // lblRecord
            // 
            this.lblRecord.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblRecord.Location = new System.Drawing.Point(46, 1);
            this.lblRecord.Name = "lblRecord";
            this.lblRecord.Size = new System.Drawing.Size(133, 24);
            this.lblRecord.TabIndex = 4;
            this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 50;
            this.toolTip1.AutoPopDelay = 500000000;
            this.toolTip1.InitialDelay = 50;
            this.toolTip1.ReshowDelay = 10;
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 50;
            this.toolTip2.AutoPopDelay = 500000000;
            this.toolTip2.InitialDelay = 50;
            this.toolTip2.ReshowDelay = 10;
            // 
            // toolTip3
            // 
            this.toolTip3.AutomaticDelay = 50;
            this.toolTip3.AutoPopDelay = 500000000;
            this.toolTip3.InitialDelay = 50;
            this.toolTip3.ReshowDelay = 10;
            // 
            // toolTip4
            // 
            this.toolTip4.AutomaticDelay = 50;
            this.toolTip4.AutoPopDelay = 500000000;
            this.toolTip4.InitialDelay = 50;
            this.toolTip4.ReshowDelay = 10;
            // 
            // RecordNavCtrl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
            this.Controls.Add(this.lblRecord);
            this.Controls.Add(this.picPrev);
            this.Controls.Add(this.picLast);
            this.Controls.Add(this.picNext);
            this.Controls.Add(this.picFirst);
            this.Name = "RecordNavCtrl";
            this.Size = new System.Drawing.Size(224, 24);
            this.ResumeLayout(false);

        }
		#endregion
        
        #region 状态表维护
        /// <summary>
        /// Requires a non-null m_subject; it is reached only from the Subject setter after its null
        /// check and from the subject's change events. Writing Enabled raises EnabledChanged on
        /// each PictureBox whose flag actually changes, and that event swaps the gray and normal
        /// images.
        /// </summary>
        private void UpdateControls() {
            if( m_navigationType == NavigationTypeEnum.Page ) {
                int curPageIndex = 0;
                // The subject's index is zero-based, so with PageCounter 3 and CurrentPageIndex 1
                // the label reads 第2页/共3页. With no pages the index stays 0, giving 第0页/共0页 rather
                // than index plus one against a zero total.
                if( m_subject.PageCounter > 0 )
                    curPageIndex = m_subject.CurrentPageIndex + 1;

                lblRecord.Text = "第" + curPageIndex.ToString() + "页/共" + m_subject.PageCounter.ToString() + "页";

                // First and Prev share one condition, as do Last and Next, so at a boundary both
                // buttons on that side gray out together.
                this.picFirst.Enabled = !m_subject.IsFirstPage;
                this.picPrev.Enabled  = !m_subject.IsFirstPage;
                this.picLast.Enabled  = !m_subject.IsLastPage;
                this.picNext.Enabled  = !m_subject.IsLastPage;
            }
            else {
                // Same scheme by record: CurrentRecordIndex 4 of RecordCounter 10 shows 第5条/共10条,
                // and an empty set shows 0 of 0.
                int curRecIndex = 0;
                if( m_subject.RecordCounter > 0 )
                    curRecIndex = m_subject.CurrentRecordIndex + 1;
                
                lblRecord.Text = "第" + curRecIndex.ToString() + "条/共" + m_subject.RecordCounter.ToString() + "条";

                this.picFirst.Enabled = !m_subject.IsFirstRecord;
                this.picPrev.Enabled  = !m_subject.IsFirstRecord;
                this.picLast.Enabled  = !m_subject.IsLastRecord;
                this.picNext.Enabled  = !m_subject.IsLastRecord;
            }
        }
		#endregion

        #region 控件事件处理
        /// <summary>
        /// Swaps to the blue variant only when the normal image is showing; a gray image matches no
        /// branch and is left alone.
        /// </summary>
        private void OnMouseEnterImage(object sender, System.EventArgs e) {
            if ( ((System.Windows.Forms.PictureBox)sender).Image == imageFirst )
                ((System.Windows.Forms.PictureBox)sender).Image = imageFirstBlue;
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imagePrev )
                ((System.Windows.Forms.PictureBox)sender).Image = imagePrevBlue;
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imageNext )
                ((System.Windows.Forms.PictureBox)sender).Image = imageNextBlue;
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imageLast )
                ((System.Windows.Forms.PictureBox)sender).Image = imageLastBlue;
        }

        /// <summary>
        /// Reverses OnMouseEnterImage by identity, restoring the normal image only if a blue one is
        /// showing, so gray images stay when the pointer leaves.
        /// </summary>
        private void OnMouseLeaveImage(object sender, System.EventArgs e) {
            if ( ((System.Windows.Forms.PictureBox)sender).Image == imageFirstBlue )
                ((System.Windows.Forms.PictureBox)sender).Image = imageFirst;
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imagePrevBlue )
                ((System.Windows.Forms.PictureBox)sender).Image = imagePrev;
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imageNextBlue )
                ((System.Windows.Forms.PictureBox)sender).Image = imageNext;
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imageLastBlue )
                ((System.Windows.Forms.PictureBox)sender).Image = imageLast;
        }

        /// <summary>
        /// Identifies the button by reference and shows its normal or gray image; a blue hover
        /// image is replaced in either case.
        /// </summary>
        private void OnEnabledChanged(object sender, System.EventArgs e) {
            if ( (System.Windows.Forms.PictureBox)sender == this.picFirst ) {
                ((System.Windows.Forms.PictureBox)sender).Image = ( ((System.Windows.Forms.PictureBox)sender).Enabled ) ? imageFirst : imageFirstGray;
            }
            else if ( (System.Windows.Forms.PictureBox)sender == this.picPrev ) {
                ((System.Windows.Forms.PictureBox)sender).Image = ( ((System.Windows.Forms.PictureBox)sender).Enabled ) ? imagePrev : imagePrevGray;
            }
            else if ( (System.Windows.Forms.PictureBox)sender == this.picNext ) {
                ((System.Windows.Forms.PictureBox)sender).Image = ( ((System.Windows.Forms.PictureBox)sender).Enabled ) ? imageNext : imageNextGray;
            }
            else if ( (System.Windows.Forms.PictureBox)sender == this.picLast ) {
                ((System.Windows.Forms.PictureBox)sender).Image = ( ((System.Windows.Forms.PictureBox)sender).Enabled ) ? imageLast : imageLastGray;
            }
        }

        /// <summary>
        /// Dispatches on which blue image is showing rather than on sender, so a click navigates
        /// only after the hover swap has happened; with the normal or gray image nothing is called.
        /// The display is not refreshed here but when the subject raises the subscribed event.
        /// </summary>
        private void OnImageClicked(object sender, System.EventArgs e) {
            if ( ((System.Windows.Forms.PictureBox)sender).Image == imageFirstBlue ) {
                if( m_navigationType == NavigationTypeEnum.Page )
                    m_subject.GetFirstPage();
                else
                    m_subject.GetFirstRecord();
            }
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imagePrevBlue ) {
                if( m_navigationType == NavigationTypeEnum.Page )
                    m_subject.GetPrevPage();
                else
                    m_subject.GetPrevRecord();
            }
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imageNextBlue ) {
                if( m_navigationType == NavigationTypeEnum.Page )
                    m_subject.GetNextPage();
                else
                    m_subject.GetNextRecord();
            }
            else if ( ((System.Windows.Forms.PictureBox)sender).Image == imageLastBlue ) {
                if( m_navigationType == NavigationTypeEnum.Page )
                    m_subject.GetLastPage();
                else
                    m_subject.GetLastRecord();
            }
        }

        #endregion

        #region 属性声明
        /// <summary>
        /// Only a real change rewrites the tooltips. The label and Enabled flags keep their old
        /// wording and values until the next subscribed event or Subject assignment.
        /// </summary>
        public NavigationTypeEnum NavigationType {
            get { return m_navigationType; }
            set { 
                if( m_navigationType != value) {
                    m_navigationType = value; 
                    SetToolTip();
                }
            }
        }

        /// <summary>
        /// The value must be a PageableSubject, or the cast throws InvalidCastException. Assigning
        /// null detaches the control from its subject and leaves the label and buttons as they are.
        /// </summary>
        public Talrevan.Client.Pattern.ISubject Subject {
            get { return this.m_subject; }
            set {
                // Reassigning the same subject does nothing, which keeps the same handler from
                // being subscribed twice.
                if( (object)value != (object)this.m_subject) {
                    if( this.m_subject != null ) {
                        // Both handlers are removed because either one may have been added,
                        // depending on the mode in force when this subject was attached.
                        this.m_subject.PageIndexChanged -= new EventHandler(m_subject_PageIndexChanged);
                        this.m_subject.PositionChanged  -= new EventHandler(m_subject_PositionChanged);
                    }
                    this.m_subject = (Talrevan.Client.Pattern.PageableSubject)value;
                    if( this.m_subject == null )
                        return;
                    
                    // Only the event matching the current NavigationType is subscribed. Changing
                    // NavigationType later does not move the subscription, so set NavigationType
                    // before Subject. The replaced subject's handlers are removed above.
                    this.UpdateControls();
                    if( m_navigationType == NavigationTypeEnum.Page )
                        this.m_subject.PageIndexChanged += new EventHandler(m_subject_PageIndexChanged);
                    else
                        this.m_subject.PositionChanged  += new EventHandler(m_subject_PositionChanged);
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Called only from the NavigationType setter. Each ToolTip instance serves one button, so
        /// the same four instances simply get new text.
        /// </summary>
        private void SetToolTip() {
            if( m_navigationType == NavigationTypeEnum.Page ) {
                toolTip1.SetToolTip(picFirst, "首页");
                toolTip2.SetToolTip(picPrev,  "前页");
                toolTip3.SetToolTip(picNext,  "后页");
                toolTip4.SetToolTip(picLast,  "末页");
            }
            else {
                toolTip1.SetToolTip(picFirst, "第一条");
                toolTip2.SetToolTip(picPrev,  "前一条");
                toolTip3.SetToolTip(picNext,  "后一条");
                toolTip4.SetToolTip(picLast,  "第末条");
            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Recomputes the whole display from the subject's current state rather than from anything
        /// in the event arguments.
        /// </summary>
        private void m_subject_PageIndexChanged(object sender, System.EventArgs e) {
            UpdateControls();
        }

        /// <summary>
        /// Subscribed instead of PageIndexChanged when the mode is Record; it does the same full
        /// refresh.
        /// </summary>
        private void m_subject_PositionChanged(object sender, System.EventArgs e) {
            UpdateControls();
        }
        #endregion

    }
}
