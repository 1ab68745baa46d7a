/*
 * Lets the user place one rectangle inside the control's client area by dragging, filled with
 * RectangleColor over a black background. When no button is held, moving the pointer classifies it
 * against the rectangle's edges and corners and sets the cursor to match. A left-button press then
 * snapshots the rectangle and the pointer. Each later move rebuilds the rectangle from that
 * snapshot plus the pointer delta, clamped to the client area. Drags and the Rectangle setter both
 * store the new value, raise a cancelable RectangleChanging, and then raise RectangleChanged
 * unless a handler cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls {
	[DefaultEvent("RectangleChanged")]
	public class RectangleSelectControl: UserControl {
		/// <summary>
		/// Half-width in pixels of the band around each edge that counts as grabbing that edge;
		/// corners are where a horizontal and a vertical band overlap.
		/// </summary>
		const int select_width = 5;


		/// <summary>
		/// Which part of the rectangle a drag acts on. InOut covers both the interior and
		/// everything outside the edge bands, and dragging from it moves the whole rectangle.
		/// </summary>
		private enum HitZone {
			InOut,
			T,
			B,
			L,
			R,
			TL,
			TR,
			BL,
			BR
		}
		/// <summary>
		/// Recomputed only on moves without the left button, so it stays fixed for the whole drag.
		/// </summary>
		private HitZone hit_zone;
		Point position_in_rectangle;
		Rectangle rectangle_value;
		/// <summary>
		/// Snapshot from mouse down; drags compute from it rather than from the current rectangle,
		/// so pointer deltas never accumulate across moves.
		/// </summary>
		Rectangle mouse_down_rectangle;
		Point mouse_down_cur_position;


		public event System.ComponentModel.CancelEventHandler RectangleChanging;
		public event EventHandler RectangleChanged;
		
		protected virtual void OnRectangleChanging(System.ComponentModel.CancelEventArgs e) {
			if(RectangleChanging != null) RectangleChanging(this, e);
		}
		protected virtual void OnRectangleChanged() {
			if(RectangleChanged != null) RectangleChanged(this, EventArgs.Empty);
		}

		Color selected_rectangle_color = Color.White;

		System.ComponentModel.IContainer components = null;


		public RectangleSelectControl() {
			// Starts as the full control size.
			rectangle_value = new Rectangle(new Point(0, 0), Size);
			InitializeComponent();
		}


		/// <summary>
		/// Setting this resizes the client area, which runs OnClientSizeChanged and may shrink the
		/// rectangle.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Size DisplaySize {
			get {
				return ClientSize;
			}
			set {
				ClientSize = value;
			}
		}
		/// <summary>
		/// Pulls the right and bottom edges inside the new client area and keeps at least 1 pixel
		/// of width and height where the client area allows. Example: with left 40 and right 50, shrinking the width to 30 gives
		/// left 29 and right 30.
		/// </summary>
		protected override void OnClientSizeChanged(EventArgs e) {
			base.OnClientSizeChanged(e);
			Int32 l = rectangle_value.Left;
			Int32 r = rectangle_value.Right;
			Int32 t = rectangle_value.Top;
			Int32 b = rectangle_value.Bottom;
			if(r > ClientRectangle.Width) {
				r = ClientRectangle.Width;
				if(!(l < r)) l = Math.Max(r - 1, 0);
			}
			if(b > ClientRectangle.Height) {
				b = ClientRectangle.Height;
				if(!(t < b)) t = Math.Max(b - 1, 0);
			}
			// Assigning through Rectangle applies its bounds check and raises the change events.
			Rectangle = new Rectangle(l, t, r - l, b - t);
		}


		[System.ComponentModel.DefaultValue(typeof(Color), "White")]
		public Color RectangleColor {
			get { return selected_rectangle_color; }
			set {
				if(selected_rectangle_color != value) {
					selected_rectangle_color = value;
					// Only the rectangle is drawn in this color, so only its area is invalidated.
					Invalidate(rectangle_value);
				}
			}
		}


		[System.ComponentModel.Browsable(false)]
		public Rectangle Rectangle {
			get { return rectangle_value; }
			set {
				if(rectangle_value != value) {

					// Any value reaching outside 0..ClientRectangle width or height throws,
					// including from OnClientSizeChanged; an equal value returns early with no
					// events.
					if(value.Left < 0 || value.Right > ClientRectangle.Width || value.Top < 0 || value.Bottom > ClientRectangle.Height)
						throw new Exception();
					Rectangle old_value = rectangle_value;
					// The new value is stored before RectangleChanging fires, so handlers reading
					// Rectangle see the proposed rectangle; cancelling restores the old one
					// without repainting.
					rectangle_value = value;
					System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs();
					OnRectangleChanging(cea);
					if(cea.Cancel) {
						rectangle_value = old_value;
					} else {
						Invalidate();
						OnRectangleChanged();
					}
				}
			}
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.FillRectangle(new SolidBrush(selected_rectangle_color), rectangle_value);
		}


		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			position_in_rectangle = e.Location;
			position_in_rectangle.Offset(-rectangle_value.X, -rectangle_value.Y);
			mouse_down_cur_position = e.Location;
			mouse_down_rectangle = rectangle_value;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(e.Button == MouseButtons.Left) {
				int l = mouse_down_rectangle.Left;
				int r = mouse_down_rectangle.Right;
				int t = mouse_down_rectangle.Top;
				int b = mouse_down_rectangle.Bottom;
				// Pointer movement since mouse down, applied to the snapshot edges.
				int mc_dx = e.Location.X - mouse_down_cur_position.X;
				int mc_dy = e.Location.Y - mouse_down_cur_position.Y;
				// Moving keeps width and height by shifting both edges back when one crosses the
				// client edge. Example: l=10, r=30, dx=-15 gives l=-5, r=15, then r=20, l=0.
				if(hit_zone == HitZone.InOut) {
					l += mc_dx;
					r += mc_dx;
					if(l < 0) {
						r -= l;
						l = 0;
					} else {
						int d = r - ClientRectangle.Width;
						if(d > 0) {
							r -= d;
							l -= d;
						}
					}
					t += mc_dy;
					b += mc_dy;
					if(t < 0) {
						b -= t;
						t = 0;
					} else {
						int d = b - ClientRectangle.Height;
						if(d > 0) {
							b -= d;
							t -= d;
						}
					}
				} else {
					// Corner zones match both a horizontal and a vertical branch, so they move two
					// edges. Each moved edge is clamped to the client area and kept at least 1
					// pixel from its opposite edge.
					if(hit_zone == HitZone.L || hit_zone == HitZone.TL || hit_zone == HitZone.BL) {
						l += mc_dx;
						if(l < 0) l = 0;
						else if(!(l < r)) l = r - 1;
					} else if(hit_zone == HitZone.R || hit_zone == HitZone.TR || hit_zone == HitZone.BR) {
						r += mc_dx;
						if(r > ClientRectangle.Width) r = ClientRectangle.Width;
						else if(!(r > l)) r = l + 1;
					}
					if(hit_zone == HitZone.T || hit_zone == HitZone.TL || hit_zone == HitZone.TR) {
						t += mc_dy;
						if(t < 0) t = 0;
						else if(!(t < b)) t = b - 1;
					} else if(hit_zone == HitZone.B || hit_zone == HitZone.BL || hit_zone == HitZone.BR) {
						b += mc_dy;
						if(b > ClientRectangle.Height) b = ClientRectangle.Height;
						else if(!(b > t)) b = t + 1;
					}
				}
				// Repaints and raises events only when an edge actually moved.
				if(l != rectangle_value.Left || r != rectangle_value.Right || t != rectangle_value.Top || b != rectangle_value.Bottom) {


					Rectangle old_value = rectangle_value;
					rectangle_value = new Rectangle(l, t, r - l, b - t);
					// Refresh paints at once, so the proposed rectangle is on screen while
					// handlers decide; a cancel restores and repaints again.
					this.Refresh();
					System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs();
					OnRectangleChanging(cea);
					if(cea.Cancel) {
						rectangle_value = old_value;
						this.Refresh();
					} else OnRectangleChanged();
				}
			} else {
				int left_outer = rectangle_value.Left - select_width;
				int left_inner = rectangle_value.Left + select_width;
				int right_inner = rectangle_value.Right - select_width;
				int right_outer = rectangle_value.Right + select_width;
				// On a rectangle narrower than two bands the inner bounds would cross, so both
				// collapse to their midpoint and the width splits between the left and right
				// zones. Example: Left 10, Right 14 gives inner 15 and 9, both become 12.
				if(left_inner > right_inner) left_inner = right_inner = (left_inner + right_inner) / 2;
				int top_outer = rectangle_value.Top - select_width;
				int top_inner = rectangle_value.Top + select_width;
				int bottom_inner = rectangle_value.Bottom - select_width;
				int bottom_outer = rectangle_value.Bottom + select_width;
				if(top_inner > bottom_inner) top_inner = bottom_inner = (top_inner + bottom_inner) / 2;
				// Picks a column left to right, then a row top to bottom; the middle cell is the
				// interior, which maps to InOut like the outside.
				if(e.X < left_outer) hit_zone = HitZone.InOut;
				else if(e.X < left_inner) {
					if(e.Y < top_outer) hit_zone = HitZone.InOut;
					else if(e.Y < top_inner) hit_zone = HitZone.TL;
					else if(e.Y < bottom_inner) hit_zone = HitZone.L;
					else if(e.Y < bottom_outer) hit_zone = HitZone.BL;
					else hit_zone = HitZone.InOut;
				} else if(e.X < right_inner) {
					if(e.Y < top_outer) hit_zone = HitZone.InOut;
					else if(e.Y < top_inner) hit_zone = HitZone.T;
					else if(e.Y < bottom_inner) hit_zone = HitZone.InOut;
					else if(e.Y < bottom_outer) hit_zone = HitZone.B;
					else hit_zone = HitZone.InOut;
				} else if(e.X < right_outer) {
					if(e.Y < top_outer) hit_zone = HitZone.InOut;
					else if(e.Y < top_inner) hit_zone = HitZone.TR;
					else if(e.Y < bottom_inner) hit_zone = HitZone.R;
					else if(e.Y < bottom_outer) hit_zone = HitZone.BR;
					else hit_zone = HitZone.InOut;
				} else hit_zone = HitZone.InOut;
				// The cursor shows what a drag from this zone would do; InOut gets the move
				// cursor.
				switch(hit_zone) {
					case HitZone.InOut:
						Cursor = System.Windows.Forms.Cursors.SizeAll;
						break;
					case HitZone.L:
					case HitZone.R:
						Cursor = System.Windows.Forms.Cursors.SizeWE;
						break;
					case HitZone.T:
					case HitZone.B:
						Cursor = System.Windows.Forms.Cursors.SizeNS;
						break;
					case HitZone.TL:
					case HitZone.BR:
						Cursor = System.Windows.Forms.Cursors.SizeNWSE;
						break;
					case HitZone.TR:
					case HitZone.BL:
						Cursor = System.Windows.Forms.Cursors.SizeNESW;
						break;
				}
			}
		}


		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The background paints black and double buffering is on, so only the filled rectangle
		/// shows color while dragging repaints.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// RectangleSelectControl
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.DoubleBuffered = true;
			this.Name = "RectangleSelectControl";
			this.ResumeLayout(false);

		}
	}
}
