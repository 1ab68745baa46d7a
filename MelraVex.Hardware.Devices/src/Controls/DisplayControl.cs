/*
 * A WinForms test panel for a display module that keeps a 24-bit off-screen bitmap the size of the
 * display. It draws colour fills, pictures or screen captures into a rectangle the user selects,
 * then sends only that rectangle to the module through DrawImage. moduleSet creates the bitmap,
 * sizes the rectangle selector and syncs the brightness and contrast sliders either from or to the
 * device; moduleClear releases the bitmap and the module. The inherited isUser flag stops slider
 * scroll handlers from writing to the device while code moves the sliders. Device errors are
 * caught as DeviceErrorException and shown through Helper.DeviceSyncError_Show, so a failed call
 * leaves the panel usable.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Test panel for a module exposing IDisplay. A module must be set through moduleSet before any
	/// handler runs, because the handlers use moduleInterface and bm.
	/// </summary>
	public class DisplayControl : ModuleBaseControl
	{
		/// <summary>
		/// Brushes.Green is only half intensity (0, 128, 0), so full-intensity green needs its own
		/// brush.
		/// </summary>
		static Brush greenSolidBrush = new SolidBrush(Color.FromArgb(0, 255, 0));
		/// <summary>
		/// Set by moduleSet and reset to null by moduleClear; every handler dereferences it without
		/// a check.
		/// </summary>
		IDisplay moduleInterface;
		Bitmap bm;

		/// <summary>
		/// The panel's own record of the power state, never read back from the device; it starts
		/// false, matching the designer text "Switch ON".
		/// </summary>
		bool displayIsOn;

		Button button_DrawTestPicture;
		Button button_DrawPicture;
		Label label_Display_Paint;
		Label label_Clip;
		Button button_ClearClip;

		Button button_Fill_White;
		Button button_Fill_Blue;
		Button button_Fill_Green;
		Button button_Fill_Red;
		Button button_Fill_Black;
		TrackBar trackBar_Display_Brightness;
		Label label18;
		TrackBar trackBar_Display_Contrast;
		Label label14;
		RectangleSelectControl rectangleSelectControl;
		Label label_Prop;
		Button button_StoreBrightnessAndContrast;
		Button button_Border1;
		Button button_Border2;
		Button button_SwitchOnOff;
		Label label1;
		Button button_Border3;
		Button button_Border4;
        CheckBox checkBox_DisableOffDisplayBacklight;

		private System.ComponentModel.IContainer components = null;

		public DisplayControl()
		{
			// The selector starts with an empty rectangle and a 150×150 display size until
			// moduleSet replaces both with the module's real size.
			InitializeComponent();
		}

		protected override void moduleSet(IModule module, bool moduleState)
		{
            base.moduleSet(module, moduleState);
            // An explicit cast, so a module that does not implement IDisplay throws
            // InvalidCastException here, before any state is changed.
            moduleInterface = (IDisplay)module;

			// Off-screen copy of the whole display. Each drawing action changes only the selected
			// rectangle and sends that rectangle, so pixels outside it keep their last drawn
			// content.
			bm = new Bitmap(moduleInterface.CapSizeInPixels.X, moduleInterface.CapSizeInPixels.Y, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			// The selector starts out covering the whole display, so a first fill or draw acts on
			// every pixel.
			rectangleSelectControl.DisplaySize = moduleInterface.CapSizeInPixels;
			rectangleSelectControl.Rectangle = new Rectangle(new Point(0, 0), moduleInterface.CapSizeInPixels);
			refresh_Rectangle_Description();

			// The level mappings divide by count − 1, so a slider is only used when there are at
			// least two levels.
			if (moduleInterface.CapBrightnessLevelsCount > 1)
			{
				trackBar_Display_Brightness.Minimum = 0;
				// Positions run from 0 to count − 1, so a slider position equals a device level
				// index: 16 levels give positions 0 to 15.
				trackBar_Display_Brightness.Maximum = moduleInterface.CapBrightnessLevelsCount - 1;
				// When the module already holds state, the sliders take the device's levels;
				// otherwise the device takes the slider positions. Level = fraction × (count − 1),
				// truncated: with 16 levels, 0.5 gives 7, which maps back to 7/15 ≈ 0.467.
				if (moduleState)
				    trackBar_Display_Brightness.Value = (int)(moduleInterface.Brightness * (moduleInterface.CapBrightnessLevelsCount - 1));
				else
					moduleInterface.Brightness = ((float)trackBar_Display_Brightness.Value) / (moduleInterface.CapBrightnessLevelsCount - 1);
				trackBar_Display_Brightness.Enabled = true;
			}
			else
				trackBar_Display_Brightness.Enabled = false;

			// Contrast follows the same scheme as brightness: it needs at least two levels,
			// truncates when it reads the device and divides when it writes to it.
			if (moduleInterface.CapContrastLevelsCount > 1)
			{
				trackBar_Display_Contrast.Minimum = 0;
				trackBar_Display_Contrast.Maximum = moduleInterface.CapContrastLevelsCount - 1;
				if (moduleState)
				    trackBar_Display_Contrast.Value = (int)(moduleInterface.Contrast * (moduleInterface.CapContrastLevelsCount - 1));
				else
					moduleInterface.Contrast = ((float)trackBar_Display_Contrast.Value) / (moduleInterface.CapContrastLevelsCount - 1);
				trackBar_Display_Contrast.Enabled = true;
			}
			else
				trackBar_Display_Contrast.Enabled = false;

            // For example, a 128×64 monochrome module reporting 2 colours reads "Capabilities:
            // 128x64(pix) Coloration: 2 (monochrome)".
            label_Prop.Text = string.Format("Capabilities: {0}x{1}(pix) Coloration: {2} ({3})",
                moduleInterface.CapSizeInPixels.X, 
                moduleInterface.CapSizeInPixels.Y, 
                moduleInterface.CapColorsCount,
                moduleInterface.CapIsMonochrome ? "monochrome" : "coloured");
        }

		protected override void moduleClear()
		{
			// Resets the on/off button only when the display is on. Nothing is sent to the device
			// here.
			if (displayIsOn)
				displayDefault();
            // Set to null before the bitmap is released; the handlers must not run again until the
            // next moduleSet.
            moduleInterface = null;
			// The bitmap belongs to the current module and is recreated on the next moduleSet.
			bm.Dispose();
			bm = null;
            // The base class is cleared last, after this panel's own state is reset.
            base.moduleClear();
        }

		/// <summary>
		/// Only resets the panel's flag and the button's look; it sends no command to the device.
		/// </summary>
		void displayDefault()
		{
			displayIsOn = false;
			button_SwitchOnOff.Text = "Switch ON";
			button_SwitchOnOff.BackColor = Control.DefaultBackColor;
		}

		private void button_SwitchOnOff_Click(object sender, EventArgs e)
		{
			// The branch is chosen by displayIsOn, not by asking the device, so the panel can
			// drift from the real state if the device changes on its own.
			if (displayIsOn)
			{
                try
                {
                    // The checkbox state is passed straight to SwitchOff as its only argument.
                    moduleInterface.SwitchOff(checkBox_DisableOffDisplayBacklight.Checked);
                }
                catch (DeviceErrorException ex)
                {
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
                }
				// Runs even if SwitchOff failed, so the panel always shows the display as off
				// after this branch.
				displayDefault();
			}
			else
			{
                try
                {
                    moduleInterface.SwitchOn();
                }
                catch (DeviceErrorException ex)
				{
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
					// A failed switch-on leaves the panel in its off state and leaves the sliders
					// untouched.
					return;
				}
				// Set only after SwitchOn returned without an exception.
				displayIsOn = true;
				// The scroll handlers write to the device only while isUser is true, so it is
				// cleared while the sliders are synced from the device.
				isUser = false;
				// A disabled slider means the device has fewer than two levels, so it is skipped.
				// The same truncating fraction-to-position conversion as in moduleSet is used.
				if (trackBar_Display_Brightness.Enabled)
					trackBar_Display_Brightness.Value = (int)(moduleInterface.Brightness * (moduleInterface.CapBrightnessLevelsCount - 1));
				if (trackBar_Display_Contrast.Enabled)
					trackBar_Display_Contrast.Value = (int)(moduleInterface.Contrast * (moduleInterface.CapContrastLevelsCount - 1));
				isUser = true;
				button_SwitchOnOff.Text = "Switch OFF";
				button_SwitchOnOff.BackColor = Color.Lime;
			}
		}

		/// <summary>
		/// Fills the selected area in the bitmap, then sends only that area. A device error is
		/// shown to the user, and the bitmap keeps the fill.
		/// </summary>
		void fill(Brush brush)
		{
			// The Graphics object is disposed before the device call, so the bitmap is complete
			// when DrawImage reads it.
			Graphics g = Graphics.FromImage(bm);
			g.FillRectangle(brush, rectangleSelectControl.Rectangle);
			g.Dispose();

            try
            {
				// Source and destination rectangles are the same, so bitmap pixels map one to one
				// onto display pixels.
				moduleInterface.DrawImage(bm, rectangleSelectControl.Rectangle, GraphicsUnit.Pixel, rectangleSelectControl.Rectangle);
            }
            catch (DeviceErrorException ex)
			{
                Helper.DeviceSyncError_Show(ex, this, "Sync error");
			}
		}


		private void button_Fill_Black_Click(object sender, EventArgs e)
		{
			fill(Brushes.Black);
		}

		private void button_Fill_Red_Click(object sender, EventArgs e)
		{
			fill(Brushes.Red);
		}

		private void button_Fill_Green_Click(object sender, EventArgs e)
		{
			fill(greenSolidBrush);
		}

		private void button_Fill_Blue_Click(object sender, EventArgs e)
		{
			fill(Brushes.Blue);
		}

		private void button_Fill_White_Click(object sender, EventArgs e)
		{
			fill(Brushes.White);
		}

		private void label_Display_Paint_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The rectangle is read once, so the capture and the send use the same area even
				// if the selection changes.
				Rectangle r = rectangleSelectControl.Rectangle;
				Graphics g = Graphics.FromImage(bm);
				// Copies a screen area the size of the selection, starting at the cursor's screen
				// position, into the selection. This only happens while the left button is held
				// during the move.
				g.CopyFromScreen(((Control)sender).PointToScreen(e.Location), r.Location, r.Size);
				g.Dispose();

                try
                {
                    moduleInterface.DrawImage(bm, r, GraphicsUnit.Pixel, r);
                }
                catch (DeviceErrorException ex)
                {
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
                }
			}
		}

		/// <summary>
		/// Cancelling the file dialog does not abort; it falls back to the built-in test image. A
		/// file that fails to load shows a message and returns before the bitmap is touched.
		/// </summary>
		private void button_DrawImage_Click(object sender, EventArgs e)
		{
			Image testImage;
			OpenFileDialog fd = new OpenFileDialog();
			if (fd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Image.FromFile throws for a missing file or an unsupported format, and the
					// catch below handles both.
					testImage = Image.FromFile(fd.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Format("Error loading image. {0}", ex.Message));
					return;
				}
			}
			else
				testImage = Resource1.TestDisplayImage;

			Rectangle r = rectangleSelectControl.Rectangle;
			Graphics g = Graphics.FromImage(bm);
			// The whole image is scaled to fill the selected rectangle, whatever its aspect ratio.
			g.DrawImage(testImage, r, new Rectangle(new Point(), testImage.Size), GraphicsUnit.Pixel);
			g.Dispose();
			rectangleSelectControl.Refresh();
			// The image is released only after it has been drawn into bm; from here on the device
			// is sent pixels from bm.
			testImage.Dispose();

            try
            {
                moduleInterface.DrawImage(bm, r, GraphicsUnit.Pixel, r);
            }
            catch (DeviceErrorException ex)
            {
                Helper.DeviceSyncError_Show(ex, this, "Sync error");
            }
		}

		/// <summary>
		/// The same steps as the custom-picture path, but always with the built-in image and
		/// without repainting the selector.
		/// </summary>
		private void button_DrawTestPicture_Click(object sender, EventArgs e)
		{
			Rectangle r = rectangleSelectControl.Rectangle;
			Image testImage = Resource1.TestDisplayImage;
			Graphics g = Graphics.FromImage(bm);
			g.DrawImage(testImage, r, new Rectangle(new Point(), testImage.Size), GraphicsUnit.Pixel);
			g.Dispose();

            try
            {
			moduleInterface.DrawImage(bm, r, GraphicsUnit.Pixel, r);
            }
            catch (DeviceErrorException ex)
            {
                Helper.DeviceSyncError_Show(ex, this, "Sync error");
            }
		}

		/// <summary>
		/// Position p becomes the fraction p / (count − 1): with 16 levels, position 15 gives 1.0
		/// and position 0 gives 0.0. The slider is enabled only when count &gt; 1, so the divisor
		/// is never zero for a user scroll.
		/// </summary>
		private void trackBar_Display_Brightness_Scroll(object sender, EventArgs e)
		{
			if (isUser)
			{
                try
                {
                    //set brightness lvl
                    moduleInterface.Brightness = ((float)trackBar_Display_Brightness.Value) / (moduleInterface.CapBrightnessLevelsCount - 1);
                }
                catch (DeviceErrorException ex)
                {
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
                }
			}
		}

		/// <summary>
		/// Same mapping as brightness: with 8 contrast levels, position 3 sends 3/7 ≈ 0.429.
		/// </summary>
		private void trackBar_Display_Contrast_Scroll(object sender, EventArgs e)
		{
			if (isUser)
			{
                try
                {
                    //set contrast lvl
                    moduleInterface.Contrast = ((float)trackBar_Display_Contrast.Value) / (moduleInterface.CapContrastLevelsCount - 1);
                }
                catch (DeviceErrorException ex)
                {
                    Helper.DeviceSyncError_Show(ex, this, "Sync error");
                }
			}
		}
		
		/// <summary>
		/// The call takes no values from the panel; what gets stored is decided by the module from
		/// its current settings.
		/// </summary>
		private void button_StoreBrightnessAndContrast_Click(object sender, EventArgs e)
		{
            try
            {
                //store trackBars positions as default
                moduleInterface.StoreBrightnessAndContrast();
            }
            catch (DeviceErrorException ex)
            {
                Helper.DeviceSyncError_Show(ex, this, "Sync error");
            }
		}

		/// <summary>
		/// Keeps the area description current while the selection is still being changed.
		/// </summary>
		private void rectangleSelectControl_RectangleChanging(object sender, CancelEventArgs e)
		{
			refresh_Rectangle_Description();
		}

		private void button_ClearClip_Click(object sender, EventArgs e)
		{
			// isUser is cleared while code sets the rectangle, the same as during the slider sync
			// in the switch-on handler.
			isUser = false;
			rectangleSelectControl.Rectangle = new Rectangle(0, 0, moduleInterface.CapSizeInPixels.X, moduleInterface.CapSizeInPixels.Y);
			isUser = true;
		}

		/// <summary>
		/// Wired to button_Border1 only, so n is fixed at 1 here; the other three inset buttons
		/// have their own handlers.
		/// </summary>
		private void button_Border_Click(object sender, EventArgs e)
		{
			isUser = false;
			// Each border button insets the area by n pixels on every side, so width and height
			// shrink by 2n. On a 128×64 display, n = 1 gives (1, 1, 126, 62).
			rectangleSelectControl.Rectangle = new Rectangle(1, 1, moduleInterface.CapSizeInPixels.X - 2, moduleInterface.CapSizeInPixels.Y - 2);
			isUser = true;
		}

		private void button_Border2_Click(object sender, EventArgs e)
		{
			isUser = false;
			// n = 2: on a 128×64 display this gives (2, 2, 124, 60).
			rectangleSelectControl.Rectangle = new Rectangle(2, 2, moduleInterface.CapSizeInPixels.X - 4, moduleInterface.CapSizeInPixels.Y - 4);
			isUser = true;
		}

		private void button_Border3_Click(object sender, EventArgs e)
		{
			isUser = false;
			// n = 3: on a 128×64 display this gives (3, 3, 122, 58).
			rectangleSelectControl.Rectangle = new Rectangle(3, 3, moduleInterface.CapSizeInPixels.X - 6, moduleInterface.CapSizeInPixels.Y - 6);
			isUser = true;
		}

		private void button_Border4_Click(object sender, EventArgs e)
		{
			isUser = false;
			// n = 4: on a 128×64 display this gives (4, 4, 120, 56).
			rectangleSelectControl.Rectangle = new Rectangle(4, 4, moduleInterface.CapSizeInPixels.X - 8, moduleInterface.CapSizeInPixels.Y - 8);
			isUser = true;
		}

		/// <summary>
		/// Called from moduleSet and from the selector's RectangleChanging event, so the label
		/// follows both code and mouse changes.
		/// </summary>
		void refresh_Rectangle_Description()
		{
			Rectangle r = rectangleSelectControl.Rectangle;
			// Right and Bottom are exclusive (X + Width). A full 128×64 area reads "128 x  64 / (
			// 0:  0) - (128: 64)".
			label_Clip.Text = string.Format("{0,3} x {1,3} / ({2,3}:{3,3}) - ({4,3}:{5,3})", r.Width, r.Height, r.Left, r.Top, r.Right, r.Bottom);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here; bm is released in moduleClear.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackBar_Display_Brightness = new System.Windows.Forms.TrackBar();
			this.label18 = new System.Windows.Forms.Label();
			this.trackBar_Display_Contrast = new System.Windows.Forms.TrackBar();
			this.label14 = new System.Windows.Forms.Label();
			this.rectangleSelectControl = new MelraVex.Hardware.Devices.Controls.RectangleSelectControl();
			this.label_Prop = new System.Windows.Forms.Label();
			this.button_DrawTestPicture = new System.Windows.Forms.Button();
			this.button_DrawPicture = new System.Windows.Forms.Button();
			this.label_Display_Paint = new System.Windows.Forms.Label();
			this.label_Clip = new System.Windows.Forms.Label();
			this.button_ClearClip = new System.Windows.Forms.Button();
			this.button_Fill_White = new System.Windows.Forms.Button();
			this.button_Fill_Blue = new System.Windows.Forms.Button();
			this.button_Fill_Green = new System.Windows.Forms.Button();
			this.button_Fill_Red = new System.Windows.Forms.Button();
			this.button_Fill_Black = new System.Windows.Forms.Button();
			this.button_StoreBrightnessAndContrast = new System.Windows.Forms.Button();
			this.button_Border1 = new System.Windows.Forms.Button();
			this.button_Border2 = new System.Windows.Forms.Button();
			this.button_SwitchOnOff = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.button_Border3 = new System.Windows.Forms.Button();
			this.button_Border4 = new System.Windows.Forms.Button();
			this.checkBox_DisableOffDisplayBacklight = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Display_Brightness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Display_Contrast)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar_Display_Brightness
			// 
			this.trackBar_Display_Brightness.BackColor = System.Drawing.SystemColors.Control;
			this.trackBar_Display_Brightness.Location = new System.Drawing.Point(6, 123);
			this.trackBar_Display_Brightness.Name = "trackBar_Display_Brightness";
			this.trackBar_Display_Brightness.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Display_Brightness.Size = new System.Drawing.Size(45, 358);
			this.trackBar_Display_Brightness.TabIndex = 11;
			this.trackBar_Display_Brightness.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBar_Display_Brightness.Scroll += new System.EventHandler(this.trackBar_Display_Brightness_Scroll);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(57, 107);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(46, 13);
			this.label18.TabIndex = 21;
			this.label18.Text = "Contrast";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// trackBar_Display_Contrast
			// 
			this.trackBar_Display_Contrast.BackColor = System.Drawing.SystemColors.Control;
			this.trackBar_Display_Contrast.Location = new System.Drawing.Point(57, 123);
			this.trackBar_Display_Contrast.Name = "trackBar_Display_Contrast";
			this.trackBar_Display_Contrast.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Display_Contrast.Size = new System.Drawing.Size(45, 358);
			this.trackBar_Display_Contrast.TabIndex = 12;
			this.trackBar_Display_Contrast.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBar_Display_Contrast.Scroll += new System.EventHandler(this.trackBar_Display_Contrast_Scroll);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(3, 107);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(56, 13);
			this.label14.TabIndex = 20;
			this.label14.Text = "Brightness";
			// 
			// rectangleSelectControl
			// 
			this.rectangleSelectControl.BackColor = System.Drawing.Color.Black;
			this.rectangleSelectControl.DisplaySize = new System.Drawing.Size(150, 150);
			this.rectangleSelectControl.Location = new System.Drawing.Point(106, 157);
			this.rectangleSelectControl.Name = "rectangleSelectControl";
			this.rectangleSelectControl.Rectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.rectangleSelectControl.Size = new System.Drawing.Size(150, 150);
			this.rectangleSelectControl.TabIndex = 18;
			this.rectangleSelectControl.RectangleChanging += new System.ComponentModel.CancelEventHandler(this.rectangleSelectControl_RectangleChanging);
			// 
			// label_Prop
			// 
			this.label_Prop.AutoSize = true;
			this.label_Prop.Location = new System.Drawing.Point(3, 29);
			this.label_Prop.Name = "label_Prop";
			this.label_Prop.Size = new System.Drawing.Size(63, 13);
			this.label_Prop.TabIndex = 23;
			this.label_Prop.Text = "Capabilities:";
			// 
			// button_DrawTestPicture
			// 
			this.button_DrawTestPicture.Location = new System.Drawing.Point(429, 45);
			this.button_DrawTestPicture.Name = "button_DrawTestPicture";
			this.button_DrawTestPicture.Size = new System.Drawing.Size(125, 23);
			this.button_DrawTestPicture.TabIndex = 7;
			this.button_DrawTestPicture.Text = "Draw test picture";
			this.button_DrawTestPicture.UseVisualStyleBackColor = true;
			this.button_DrawTestPicture.Click += new System.EventHandler(this.button_DrawTestPicture_Click);
			// 
			// button_DrawPicture
			// 
			this.button_DrawPicture.Location = new System.Drawing.Point(303, 45);
			this.button_DrawPicture.Name = "button_DrawPicture";
			this.button_DrawPicture.Size = new System.Drawing.Size(120, 23);
			this.button_DrawPicture.TabIndex = 6;
			this.button_DrawPicture.Text = "Draw custom picture ...";
			this.button_DrawPicture.UseVisualStyleBackColor = true;
			this.button_DrawPicture.Click += new System.EventHandler(this.button_DrawImage_Click);
			// 
			// label_Display_Paint
			// 
			this.label_Display_Paint.BackColor = System.Drawing.Color.LightGray;
			this.label_Display_Paint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_Display_Paint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label_Display_Paint.Location = new System.Drawing.Point(303, 74);
			this.label_Display_Paint.Margin = new System.Windows.Forms.Padding(3);
			this.label_Display_Paint.Name = "label_Display_Paint";
			this.label_Display_Paint.Size = new System.Drawing.Size(251, 23);
			this.label_Display_Paint.TabIndex = 9;
			this.label_Display_Paint.Text = "Redrawing of the display area (click and drag)";
			this.label_Display_Paint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label_Display_Paint.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_Display_Paint_MouseMove);
			// 
			// label_Clip
			// 
			this.label_Clip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_Clip.Location = new System.Drawing.Point(186, 102);
			this.label_Clip.Name = "label_Clip";
			this.label_Clip.Size = new System.Drawing.Size(368, 23);
			this.label_Clip.TabIndex = 10;
			this.label_Clip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button_ClearClip
			// 
			this.button_ClearClip.Location = new System.Drawing.Point(106, 128);
			this.button_ClearClip.Name = "button_ClearClip";
			this.button_ClearClip.Size = new System.Drawing.Size(85, 23);
			this.button_ClearClip.TabIndex = 13;
			this.button_ClearClip.Text = "Full screen";
			this.button_ClearClip.UseVisualStyleBackColor = true;
			this.button_ClearClip.Click += new System.EventHandler(this.button_ClearClip_Click);
			// 
			// button_Fill_White
			// 
			this.button_Fill_White.BackColor = System.Drawing.Color.White;
			this.button_Fill_White.Location = new System.Drawing.Point(3, 45);
			this.button_Fill_White.Name = "button_Fill_White";
			this.button_Fill_White.Size = new System.Drawing.Size(54, 23);
			this.button_Fill_White.TabIndex = 1;
			this.button_Fill_White.Text = "Fill";
			this.button_Fill_White.UseVisualStyleBackColor = false;
			this.button_Fill_White.Click += new System.EventHandler(this.button_Fill_White_Click);
			// 
			// button_Fill_Blue
			// 
			this.button_Fill_Blue.BackColor = System.Drawing.Color.Blue;
			this.button_Fill_Blue.ForeColor = System.Drawing.Color.White;
			this.button_Fill_Blue.Location = new System.Drawing.Point(243, 45);
			this.button_Fill_Blue.Name = "button_Fill_Blue";
			this.button_Fill_Blue.Size = new System.Drawing.Size(54, 23);
			this.button_Fill_Blue.TabIndex = 5;
			this.button_Fill_Blue.Text = "Fill";
			this.button_Fill_Blue.UseVisualStyleBackColor = false;
			this.button_Fill_Blue.Click += new System.EventHandler(this.button_Fill_Blue_Click);
			// 
			// button_Fill_Green
			// 
			this.button_Fill_Green.BackColor = System.Drawing.Color.Green;
			this.button_Fill_Green.ForeColor = System.Drawing.Color.White;
			this.button_Fill_Green.Location = new System.Drawing.Point(183, 45);
			this.button_Fill_Green.Name = "button_Fill_Green";
			this.button_Fill_Green.Size = new System.Drawing.Size(54, 23);
			this.button_Fill_Green.TabIndex = 4;
			this.button_Fill_Green.Text = "Fill";
			this.button_Fill_Green.UseVisualStyleBackColor = false;
			this.button_Fill_Green.Click += new System.EventHandler(this.button_Fill_Green_Click);
			// 
			// button_Fill_Red
			// 
			this.button_Fill_Red.BackColor = System.Drawing.Color.Red;
			this.button_Fill_Red.ForeColor = System.Drawing.Color.White;
			this.button_Fill_Red.Location = new System.Drawing.Point(123, 45);
			this.button_Fill_Red.Name = "button_Fill_Red";
			this.button_Fill_Red.Size = new System.Drawing.Size(54, 23);
			this.button_Fill_Red.TabIndex = 3;
			this.button_Fill_Red.Text = "Fill";
			this.button_Fill_Red.UseVisualStyleBackColor = false;
			this.button_Fill_Red.Click += new System.EventHandler(this.button_Fill_Red_Click);
			// 
			// button_Fill_Black
			// 
			this.button_Fill_Black.BackColor = System.Drawing.Color.Black;
			this.button_Fill_Black.ForeColor = System.Drawing.Color.White;
			this.button_Fill_Black.Location = new System.Drawing.Point(63, 45);
			this.button_Fill_Black.Name = "button_Fill_Black";
			this.button_Fill_Black.Size = new System.Drawing.Size(54, 23);
			this.button_Fill_Black.TabIndex = 2;
			this.button_Fill_Black.Text = "Fill";
			this.button_Fill_Black.UseVisualStyleBackColor = false;
			this.button_Fill_Black.Click += new System.EventHandler(this.button_Fill_Black_Click);
			// 
			// button_StoreBrightnessAndContrast
			// 
			this.button_StoreBrightnessAndContrast.Location = new System.Drawing.Point(3, 74);
			this.button_StoreBrightnessAndContrast.Name = "button_StoreBrightnessAndContrast";
			this.button_StoreBrightnessAndContrast.Size = new System.Drawing.Size(294, 23);
			this.button_StoreBrightnessAndContrast.TabIndex = 8;
			this.button_StoreBrightnessAndContrast.Text = "Store brightness and contrast in the device";
			this.button_StoreBrightnessAndContrast.UseVisualStyleBackColor = true;
			this.button_StoreBrightnessAndContrast.Click += new System.EventHandler(this.button_StoreBrightnessAndContrast_Click);
			// 
			// button_Border1
			// 
			this.button_Border1.Location = new System.Drawing.Point(197, 128);
			this.button_Border1.Name = "button_Border1";
			this.button_Border1.Size = new System.Drawing.Size(85, 23);
			this.button_Border1.TabIndex = 14;
			this.button_Border1.Text = "Full screen - 1";
			this.button_Border1.UseVisualStyleBackColor = true;
			this.button_Border1.Click += new System.EventHandler(this.button_Border_Click);
			// 
			// button_Border2
			// 
			this.button_Border2.Location = new System.Drawing.Point(288, 128);
			this.button_Border2.Name = "button_Border2";
			this.button_Border2.Size = new System.Drawing.Size(85, 23);
			this.button_Border2.TabIndex = 15;
			this.button_Border2.Text = "Full screen - 2";
			this.button_Border2.UseVisualStyleBackColor = true;
			this.button_Border2.Click += new System.EventHandler(this.button_Border2_Click);
			// 
			// button_SwitchOnOff
			// 
			this.button_SwitchOnOff.Location = new System.Drawing.Point(3, 3);
			this.button_SwitchOnOff.Name = "button_SwitchOnOff";
			this.button_SwitchOnOff.Size = new System.Drawing.Size(551, 23);
			this.button_SwitchOnOff.TabIndex = 0;
			this.button_SwitchOnOff.Text = "Switch ON";
			this.button_SwitchOnOff.UseVisualStyleBackColor = true;
			this.button_SwitchOnOff.Click += new System.EventHandler(this.button_SwitchOnOff_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(107, 107);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 32;
			this.label1.Text = "Drawing area:";
			// 
			// button_Border3
			// 
			this.button_Border3.Location = new System.Drawing.Point(379, 128);
			this.button_Border3.Name = "button_Border3";
			this.button_Border3.Size = new System.Drawing.Size(85, 23);
			this.button_Border3.TabIndex = 16;
			this.button_Border3.Text = "Full screen - 3";
			this.button_Border3.UseVisualStyleBackColor = true;
			this.button_Border3.Click += new System.EventHandler(this.button_Border3_Click);
			// 
			// button_Border4
			// 
			this.button_Border4.Location = new System.Drawing.Point(470, 128);
			this.button_Border4.Name = "button_Border4";
			this.button_Border4.Size = new System.Drawing.Size(85, 23);
			this.button_Border4.TabIndex = 17;
			this.button_Border4.Text = "Full screen - 4";
			this.button_Border4.UseVisualStyleBackColor = true;
			this.button_Border4.Click += new System.EventHandler(this.button_Border4_Click);
			// 
			// checkBox_DisableOffDisplayBacklight
			// 
			this.checkBox_DisableOffDisplayBacklight.AutoSize = true;
			this.checkBox_DisableOffDisplayBacklight.Location = new System.Drawing.Point(303, 28);
			this.checkBox_DisableOffDisplayBacklight.Name = "checkBox_DisableOffDisplayBacklight";
			this.checkBox_DisableOffDisplayBacklight.Size = new System.Drawing.Size(208, 17);
			this.checkBox_DisableOffDisplayBacklight.TabIndex = 33;
			this.checkBox_DisableOffDisplayBacklight.Text = "Disable to turn off the display backlight";
			this.checkBox_DisableOffDisplayBacklight.UseVisualStyleBackColor = true;
			// 
			// DisplayControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.checkBox_DisableOffDisplayBacklight);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_SwitchOnOff);
			this.Controls.Add(this.label_Prop);
			this.Controls.Add(this.button_StoreBrightnessAndContrast);
			this.Controls.Add(this.trackBar_Display_Brightness);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.button_Fill_Green);
			this.Controls.Add(this.button_DrawTestPicture);
			this.Controls.Add(this.button_Fill_Red);
			this.Controls.Add(this.trackBar_Display_Contrast);
			this.Controls.Add(this.button_Fill_Blue);
			this.Controls.Add(this.rectangleSelectControl);
			this.Controls.Add(this.button_Fill_Black);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.button_Fill_White);
			this.Controls.Add(this.button_DrawPicture);
			this.Controls.Add(this.label_Display_Paint);
			this.Controls.Add(this.button_ClearClip);
			this.Controls.Add(this.label_Clip);
			this.Controls.Add(this.button_Border1);
			this.Controls.Add(this.button_Border4);
			this.Controls.Add(this.button_Border3);
			this.Controls.Add(this.button_Border2);
			this.Name = "DisplayControl";
			this.Size = new System.Drawing.Size(558, 484);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Display_Brightness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Display_Contrast)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		#endregion
	}
}
