using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Miscellaneous
{
	[DefaultProperty("GradientHeight"), ToolboxBitmap(typeof(ProgressBar))]
	public class PictureBoxGradient : UserControl, ISupportInitialize
	{
		// Gradient.

		RectangleF mainRect_;
		float pos_;
		float stepSize_;
		Color color1_;
		Color color2_;
		System.Timers.Timer timer_ = new System.Timers.Timer();
		// half the size of the gradient.
		float gradientSize_;

		float gradientSizeProcent_;
		// graphics instance used to paint the actual gradient
		Graphics graphics_;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;

		public PictureBoxGradient()
		{
			InitializeComponent();

			color1_ = Color.White;
			color2_ = Color.Orange;
			SetStyle(ControlStyles.DoubleBuffer, true);
		}
		
		#region ISupportInitialize Members

		// defer initialization until all properties are set.
		public void BeginInit()
		{
		}

		/// <summary>
		/// All setup happens here, after the designer has set the properties. Start and Reset need
		/// it to have run, because PaintGradient draws on graphics_.
		/// </summary>
		public void EndInit()
		{
			EnumGradient();
			timer_.Elapsed += new System.Timers.ElapsedEventHandler(OnTick);
			// Created once and clipped to the strip as it is now; later changes to GradientHeight
			// or size do not move the clip.
			graphics_ = CreateGraphics();
			graphics_.SetClip(mainRect_);
			AttachParentPaint(true);

		}

		#endregion

		#region Public Functions
		// start the timer.
		public void Start()
		{
			// While the timer runs, ticks do the painting and the Paint handler is removed. Stop
			// restores it so a repaint redraws the strip.
			AttachParentPaint(false);
			timer_.Start();
		}

		// stop the timer.
		public void Stop()
		{
			timer_.Stop();
			AttachParentPaint(true);
		}

		// properties
		[Browsable(true), Category("Gradient")]
		public Color Color1
		{
			get
			{
				return color1_;
			}
			set
			{
				color1_ = value;
			}
		}

		[Browsable(true), Category("Gradient")]
		public Color Color2
		{
			get
			{
				return color2_;
			}
			set
			{
				color2_ = value;
			}
		}

		[Browsable(true), DefaultValue(5), Category("Gradient")]
		public float Step
		{
			get 
			{ 
				return stepSize_;
			}
			set
			{
				stepSize_ = value;
			}
		}

		[Browsable(false), Category("Gradient")]
		public float Position
		{
			get
			{ 
				return pos_;
			}
			set
			{
				pos_ = value;
			}
		} // position of the center of the gradient

		[Browsable(true), DefaultValue(20), Category("Gradient")]
		public double Speed
		{
			get { return timer_.Interval; }
			set
			{
				if (timer_.Enabled)
				{
					timer_.Stop();
					timer_.Interval = value;
					timer_.Start();
				}
				else
					timer_.Interval = value;

			}
		}

		// reset the Gradient to its starting position.
		public void Reset()
		{
			pos_ = mainRect_.Width / 2;
			PaintGradient();
		}

		[Browsable(true), DefaultValue(30), Category("Gradient")] 
		public float GradientSizeInProcent
		{
			get
			{
				return gradientSizeProcent_;
			}
			set
			{
				gradientSizeProcent_ = value;
			}
		}

		[Browsable(true), DefaultValue(5), Category("Gradient")]
		public float GradientHeight
		{
			get
			{ 
				return mainRect_.Height;
			}
			set
			{
				mainRect_.Height = value;
				// The strip sits at the bottom edge, so Height 64 and GradientHeight 5 put it at Y
				// 59. EnumGradient sets it again after resizing.
				mainRect_.Location = new PointF(0, Height - GradientHeight);
			}
		}

		[Browsable(true), Category("PictureBox")]
		public System.Drawing.Image Image
		{
			get
			{
				return pictureBox1.Image;	
			}
			set
			{
				pictureBox1.Image = value;
			}
		}
		#endregion

		#region Protected & Private Functions

		/// <summary>
		/// Each call with true adds another handler, so calls must alternate: EndInit attaches,
		/// Start detaches, Stop attaches again.
		/// </summary>
		private void AttachParentPaint(bool attach)
		{
			if (attach)
				Paint += new PaintEventHandler(Parent_Paint);
			else
				Paint -= new PaintEventHandler(Parent_Paint);
		}

		// handle repainting the gradient when our parent is repainted ( expose event )
		private void Parent_Paint(object sender, PaintEventArgs e)
		{
			PaintGradient();
		}

		// paint the gradient.
		protected virtual void PaintGradient()
		{
			// show gradient on both left and right sides of the control.
			bool leftEnabled = false;
			bool rightEnabled = false;

			// setup the points for the gradient
			RectangleF point1 = mainRect_;
			RectangleF point2 = mainRect_;
			RectangleF point3 = mainRect_;
			RectangleF left = mainRect_;
			RectangleF right = mainRect_;
			RectangleF clearPoint = mainRect_;
			// The gradient is two halves of gradientSize_ meeting at pos_. point1 fades Color1 to
			// Color2 and point2 fades back, while left and point3 fill the rest with solid Color1.
			point1.Width = gradientSize_;
			point1.X = pos_ - point1.Width;
			point2.X = mainRect_.X + pos_;
			point2.Width = gradientSize_;
			left.Width = pos_- gradientSize_;
			point3.X = pos_ + gradientSize_;
			point3.Width = mainRect_.Width - (pos_+gradientSize_);

			// if gradient goes past the right boundary of the stage.
			if (pos_ + gradientSize_ > mainRect_.Width)
			{
				// The right half wraps to the left edge. With width 328, size 98 and pos_ 300,
				// clearPoint starts at -28 and shows up to 70, and left shrinks to span 70 to 202.
				clearPoint.X = -(mainRect_.Width -pos_);
				clearPoint.Width = gradientSize_;
				leftEnabled = true;
				left.X = clearPoint.X + gradientSize_;
				left.Width  -=  (clearPoint.X + gradientSize_); 
			} 

			// if the gradient goes past the left boundary of the stage.
			if (pos_ <= gradientSize_)
			{
				// The left half wraps to the right edge. With pos_ 50, right.X is 328 - 98 + 50 =
				// 280, and point3 is cut to end there.
				rightEnabled = true;
				right.X = mainRect_.Width - gradientSize_ + pos_;
				right.Width = gradientSize_;
				point3.X = point2.X + gradientSize_;
				point3.Width = right.X - point3.X;
			}

			// create the two gradients.
			Brush brush1 = new LinearGradientBrush(point1, Color1, Color2, 0.0f, true);
			Brush brush2 = new LinearGradientBrush(point2, Color2, Color1, 0.0f, true);
			Brush brush3 = new LinearGradientBrush(right, Color1, Color2, 0.0f, true);
			Brush brush4 = new LinearGradientBrush(clearPoint, Color2, Color1, 0.0f, true);

			// paint them.
			using (Brush solid = new SolidBrush(Color1)) graphics_.FillRectangle(solid, left);
			graphics_.FillRectangle(brush1, point1);
			graphics_.FillRectangle(brush2, point2);
			using (Brush solid = new SolidBrush(Color1)) graphics_.FillRectangle(solid, point3);

			if (leftEnabled)
				graphics_.FillRectangle(brush4, clearPoint);
			if (rightEnabled)
				graphics_.FillRectangle(brush3, right);		

			// always remember to clean up.
			brush1.Dispose();
			brush2.Dispose();
			brush3.Dispose();
			brush4.Dispose();

		}

		// advance according to how much time passed.
		protected virtual void OnTick(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Each tick moves the centre by Step pixels and wraps to 0 past the width. Speed is
			// the tick interval in milliseconds.
			pos_ += stepSize_;
			// if pos is greater than the stage, have it start over at the left.
			if (pos_ > mainRect_.Width)
				pos_ = 0;
			PaintGradient();
		}

		
		
		#endregion

		private void EnumGradient()
		{
			// Set size of parent
			Width = pictureBox1.Width;
			// The control becomes the picture plus the strip below it, e.g. 56 + 5 = 61 pixels
			// high.
			Height = (int)GradientHeight + pictureBox1.Height;
			// gradientSize_ is GradientSizeInProcent percent of this width, rounded: 328 wide at
			// 30 percent gives 98.4, so 98.
			mainRect_.Width = Width;
			mainRect_.Location = new PointF(0, Height - GradientHeight);
			// Set starting position
			pos_ = mainRect_.Width / 2;
			//
			// Gradient Size from property GradientSizeInProcent and Width of gradientProgressBarParent
			decimal gradientSize = (decimal)mainRect_.Width / (decimal)100; 

			// procent * valuten = gradientSize
			gradientSize_ = (float)Math.Round((decimal)GradientSizeInProcent * gradientSize);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				timer_.Stop();
				if( graphics_ != null )
					graphics_.Dispose();
				if( components != null )
					components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(328, 56);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// PictureBoxGradient
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureBox1});
			this.Name = "PictureBoxGradient";
			this.Size = new System.Drawing.Size(352, 64);
			this.ResumeLayout(false);

		}
		#endregion

	}


}
