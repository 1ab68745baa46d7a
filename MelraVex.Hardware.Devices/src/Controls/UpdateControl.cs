/*
 * Lists update items as checked rows and, for the checked rows, either reads each item's state or
 * flashes it inside a modal operation, colouring the row and recording the result in
 * isNotNeedUpdate. SetContent must run before the Get state and Flash buttons are used, because
 * their handlers read content and isNotNeedUpdate by row index. The selection buttons change only
 * the check marks, and Select need update turns the stored results back into checks.
 * UpdateModuleControl is the entry point: its Open button builds a fresh UpdateControl from the
 * module's item list and shows it in a modal window.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices;
using MelraVex.Hardware.Tools.Visual;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Lists updatable modules with check boxes, reads their state and flashes the checked ones.
	/// List rows, content and isNotNeedUpdate share the same index.
	/// </summary>
	public class UpdateControl : UserControl
	{
		/// <summary>
		/// Null until SetContent is called. The Get state and Flash handlers use it without a null
		/// check, which works only because null content disables their panel.
		/// </summary>
		private IList<IUpdateModule> content;
		/// <summary>
		/// False until a state read or a flash shows the module current, so unread, unreadable and
		/// failed modules all count as needing update.
		/// </summary>
		private bool[] isNotNeedUpdate;
		/// <summary>
		/// Column 2 (Current state) is the only subitem that Get state and Flash rewrite after
		/// SetContent.
		/// </summary>
		private ListView listView1;
		private ColumnHeader columnHeader_Dscr;
		private ColumnHeader columnHeader_VerActual;
		private ColumnHeader columnHeader_CurrentState;
		private Button button_GetState;
		private Button button_Update;
		private Button button_SelectAll;
		private Button button_UnselectAll;
		private Button button_SelectNeedUpdate;
		private Panel panel1;
		private FlowLayoutPanel flowLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanel2;
		private Button button_InvertSelection;

		public UpdateControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Each new list drops the old rows and earlier results. For example, three modules give
		/// three checked rows showing "Unknown" and isNotNeedUpdate {false, false, false}.
		/// </summary>
		public void SetContent(IList<IUpdateModule> content)
		{
			// Passing the same list again keeps the current checks and states.
			if (content != null && content == this.content)
				return;

			this.content = content;
			listView1.Items.Clear();

			// Null content disables the Get state and Flash buttons.
			flowLayoutPanel2.Enabled=content != null;
			if (content == null)
				return;

			// The rows are built in an array and added with one AddRange call, so row i always
			// matches content[i].
			ListViewItem[] items = new ListViewItem[content.Count];
			isNotNeedUpdate = new bool[content.Count];
			for (int i = 0; i < content.Count; i++)
			{
				IUpdateModule mod = content[i];
				items[i] = new ListViewItem(new string[] { mod.Description, mod.ActualVersion, "Unknown" , "Unknown" });
				// Every row starts checked.
				items[i].Checked = true;
			}

			listView1.Items.AddRange(items);
		}

		/// <summary>
		/// Collects the indexes of the checked rows and then reads the state of each one in turn
		/// inside a modal operation.
		/// </summary>
		private void button_GetState_Click(object sender, EventArgs e)
		{
			// The cancel callback given to the modal form only sets this token, and the loop polls
			// it. The token is disposed once ModalOperationRun returns.
			var cancelation = new CancellationTokenSource();

			// Check states are read here, before the operation starts. Inside the operation body
			// the list is touched only through Invoke.
			List<int> indexes = new List<int>();
			// Items and content have the same length, because SetContent builds one row per
			// element.
			for (int i = 0; i < content.Count; i++)
				if (listView1.Items[i].Checked)
					indexes.Add(i);

			if (indexes.Count == 0)
			{
				MessageBox.Show("Please select the necessary rows");
				return;
			}


			// The arguments are the title, the bar style, the cancel callback, and the body, which
			// receives the report and progress delegates.
			ModalOperationForm.ModalOperationRun("Get state", ProgressBarStyle.Continuous, () => { cancelation.Cancel(); },
				(report, progressHandler) =>
				{
					progressHandler(0);

					int cur = 0;
					foreach (int i in indexes)
					{
						// Cancellation is checked only between modules, so cancel never interrupts
						// the module in progress.
						if (cancelation.IsCancellationRequested)
						{
							report("Operation aborted!!!");
							break;
						}

						var mod = content[i];
						report("Get state for " + mod.Description);
						try
						{
							var state = mod.GetCurrentState();

							report("The operation completed successfully");
							// A null state counts as needing update.
							isNotNeedUpdate[i] = state != null && !state.IsNeedUpdate;

							// i is the foreach variable, so each lambda sees its own row index.
							Invoke((Action)(() =>
							{
								var ind = listView1.Items[i];
								if (state == null)
								{
									ind.SubItems[2].Text = "It is impossible to determine";
									ind.BackColor = Color.Orange;
								}
								else
								{
									// The text becomes "Need update" or "Actual", followed by
									// CurrentVersion in parentheses. The row is yellow or lime to
									// match.
									ind.SubItems[2].Text = (state.IsNeedUpdate ? "Need update" : "Actual") + " (" + state.CurrentVersion + ")";
									ind.BackColor = state.IsNeedUpdate ? Color.Yellow : Color.Lime;
								}
							}));
						}
						catch (DeviceErrorException ex)
						{
							// Only DeviceErrorException turns into a red row; any other exception
							// ends the loop.
							report(Helper.ExceptionCreateMessageText(ex));
							isNotNeedUpdate[i] = false;
							Invoke((Action)(() =>
							{
								var ind = listView1.Items[i];
								ind.SubItems[2].Text = "Malfunction during getting state";
								ind.BackColor = Color.Red;
							}));
						}
						// A blank report line separates the messages for each module.
						report("");

						cur++;
						// Integer percent of selected modules done: with 3 selected it reports 33,
						// 66, 100.
						progressHandler(100 * cur / indexes.Count);
					}
				});

			cancelation.Dispose();
		}
		/// <summary>
		/// Uses the same selection and cancellation as Get state, but it has no overall percentage,
		/// because each Flash drives the bar itself.
		/// </summary>
		private void button_Update_Click(object sender, EventArgs e)
		{
			var cancelation = new CancellationTokenSource();

			List<int> indexes = new List<int>();
			for (int i = 0; i < content.Count; i++)
				if (listView1.Items[i].Checked)
					indexes.Add(i);

			if (indexes.Count == 0)
			{
				MessageBox.Show("Please select the necessary rows");
				return;
			}

			ModalOperationForm.ModalOperationRun("Update", ProgressBarStyle.Continuous, () => { cancelation.Cancel(); },
				(report, progressHandler) =>
				{
					foreach (int i in indexes)
					{
						if (cancelation.IsCancellationRequested)
						{
							report("Operation aborted!!!");
							break;
						}

						var mod = content[i];
						report("Update for " + mod.Description);
						try
						{
							// Flash reports its own progress through progressHandler, so the bar
							// restarts from 0 for each module.
							progressHandler(0);
							// The row is marked only if Flash returns. A DeviceErrorException
							// turns the row red instead.
							mod.Flash(progressHandler, report);

							report("The operation completed successfully");
							Invoke((Action)(() =>
							{
								var ind = listView1.Items[i];
								ind.SubItems[2].Text = "Updated";
								ind.BackColor = Color.Lime;
							}));
							// Marked current without reading the state back.
							isNotNeedUpdate[i] = true;
						}
						catch (DeviceErrorException ex)
						{
							report(Helper.ExceptionCreateMessageText(ex));
							isNotNeedUpdate[i] = false;
							Invoke((Action)(() =>
							{
								var ind = listView1.Items[i];
								ind.SubItems[2].Text = "Malfunction during updating";
								ind.BackColor = Color.Red;
							}));
						}
						report("");
					}

				});

			cancelation.Dispose();
		}

		private void button_SelectAll_Click(object sender, EventArgs e)
		{
			// The layout is suspended around the bulk check changes. The same pattern is used in
			// the next two handlers.
			listView1.SuspendLayout();
			foreach (ListViewItem i in listView1.Items)
				i.Checked = true;
			listView1.ResumeLayout();
		}
		private void button_UnselectAll_Click(object sender, EventArgs e)
		{
			listView1.SuspendLayout();
			foreach (ListViewItem i in listView1.Items)
				i.Checked = false;
			listView1.ResumeLayout();
		}
		private void button_InvertSelection_Click(object sender, EventArgs e)
		{
			listView1.SuspendLayout();
			foreach (ListViewItem i in listView1.Items)
				i.Checked = !i.Checked;
			listView1.ResumeLayout();
		}

		/// <summary>
		/// Example: after a Get state where row 0 is Actual, row 1 is Need update and row 2 was
		/// never read, rows 1 and 2 end up checked and row 0 ends up unchecked.
		/// </summary>
		private void button_SelectNeedUpdate_Click(object sender, EventArgs e)
		{
			// Checks exactly the rows whose module is not known to be current, and unchecks the
			// rest.
			for (int i = 0; i < listView1.Items.Count; i++)
				listView1.Items[i].Checked = !isNotNeedUpdate[i];
		}




		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader_Dscr = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_VerActual = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_CurrentState = new System.Windows.Forms.ColumnHeader();
			this.button_GetState = new System.Windows.Forms.Button();
			this.button_Update = new System.Windows.Forms.Button();
			this.button_SelectAll = new System.Windows.Forms.Button();
			this.button_UnselectAll = new System.Windows.Forms.Button();
			this.button_SelectNeedUpdate = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.button_InvertSelection = new System.Windows.Forms.Button();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Dscr,
            this.columnHeader_VerActual,
            this.columnHeader_CurrentState});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(622, 371);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader_Dscr
			// 
			this.columnHeader_Dscr.Text = "Description";
			this.columnHeader_Dscr.Width = 330;
			// 
			// columnHeader_VerActual
			// 
			this.columnHeader_VerActual.Text = "Actual version";
			this.columnHeader_VerActual.Width = 89;
			// 
			// columnHeader_CurrentState
			// 
			this.columnHeader_CurrentState.Text = "Current state (ver.)";
			this.columnHeader_CurrentState.Width = 178;
			// 
			// button_GetState
			// 
			this.button_GetState.Location = new System.Drawing.Point(3, 3);
			this.button_GetState.Name = "button_GetState";
			this.button_GetState.Size = new System.Drawing.Size(75, 23);
			this.button_GetState.TabIndex = 1;
			this.button_GetState.Text = "Get state";
			this.button_GetState.UseVisualStyleBackColor = true;
			this.button_GetState.Click += new System.EventHandler(this.button_GetState_Click);
			// 
			// button_Update
			// 
			this.button_Update.Location = new System.Drawing.Point(84, 3);
			this.button_Update.Name = "button_Update";
			this.button_Update.Size = new System.Drawing.Size(75, 23);
			this.button_Update.TabIndex = 2;
			this.button_Update.Text = "Flash";
			this.button_Update.UseVisualStyleBackColor = true;
			this.button_Update.Click += new System.EventHandler(this.button_Update_Click);
			// 
			// button_SelectAll
			// 
			this.button_SelectAll.Location = new System.Drawing.Point(3, 3);
			this.button_SelectAll.Name = "button_SelectAll";
			this.button_SelectAll.Size = new System.Drawing.Size(75, 23);
			this.button_SelectAll.TabIndex = 3;
			this.button_SelectAll.Text = "Select all";
			this.button_SelectAll.UseVisualStyleBackColor = true;
			this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
			// 
			// button_UnselectAll
			// 
			this.button_UnselectAll.Location = new System.Drawing.Point(189, 3);
			this.button_UnselectAll.Name = "button_UnselectAll";
			this.button_UnselectAll.Size = new System.Drawing.Size(75, 23);
			this.button_UnselectAll.TabIndex = 4;
			this.button_UnselectAll.Text = "Unselect all";
			this.button_UnselectAll.UseVisualStyleBackColor = true;
			this.button_UnselectAll.Click += new System.EventHandler(this.button_UnselectAll_Click);
			// 
			// button_SelectNeedUpdate
			// 
			this.button_SelectNeedUpdate.Location = new System.Drawing.Point(270, 3);
			this.button_SelectNeedUpdate.Name = "button_SelectNeedUpdate";
			this.button_SelectNeedUpdate.Size = new System.Drawing.Size(129, 23);
			this.button_SelectNeedUpdate.TabIndex = 4;
			this.button_SelectNeedUpdate.Text = "Select need update";
			this.button_SelectNeedUpdate.UseVisualStyleBackColor = true;
			this.button_SelectNeedUpdate.Click += new System.EventHandler(this.button_SelectNeedUpdate_Click);
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.flowLayoutPanel1);
			this.panel1.Controls.Add(this.flowLayoutPanel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 371);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(622, 29);
			this.panel1.TabIndex = 5;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this.button_SelectAll);
			this.flowLayoutPanel1.Controls.Add(this.button_InvertSelection);
			this.flowLayoutPanel1.Controls.Add(this.button_UnselectAll);
			this.flowLayoutPanel1.Controls.Add(this.button_SelectNeedUpdate);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(460, 29);
			this.flowLayoutPanel1.TabIndex = 6;
			this.flowLayoutPanel1.WrapContents = false;
			// 
			// button_InvertSelection
			// 
			this.button_InvertSelection.Location = new System.Drawing.Point(84, 3);
			this.button_InvertSelection.Name = "button_InvertSelection";
			this.button_InvertSelection.Size = new System.Drawing.Size(99, 23);
			this.button_InvertSelection.TabIndex = 5;
			this.button_InvertSelection.Text = "Invert selection";
			this.button_InvertSelection.UseVisualStyleBackColor = true;
			this.button_InvertSelection.Click += new System.EventHandler(this.button_InvertSelection_Click);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AutoSize = true;
			this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel2.Controls.Add(this.button_GetState);
			this.flowLayoutPanel2.Controls.Add(this.button_Update);
			this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(460, 0);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(162, 29);
			this.flowLayoutPanel2.TabIndex = 0;
			this.flowLayoutPanel2.WrapContents = false;
			// 
			// UpdateControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.panel1);
			this.Name = "UpdateControl";
			this.Size = new System.Drawing.Size(622, 400);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion
	}

	/// <summary>
	/// Panel with one button that opens the update list for an IUpdateModules module in a modal
	/// window.
	/// </summary>
	class UpdateModuleControl : ModuleBaseControl
	{
		/// <summary>
		/// Set by moduleSet and reset to null by moduleClear. Only the Open button reads it.
		/// </summary>
		IUpdateModules moduleInterface;
		private Button button_Open;


		public UpdateModuleControl()
		{
			InitializeComponent();
		}
		public override bool IsGroupOther
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// moduleState is only passed to the base class, because this panel has no settings to copy
		/// in either direction.
		/// </summary>
		protected override void moduleSet(IModule module, bool moduleState)
		{
			base.moduleSet(module, moduleState);

			moduleInterface = (IUpdateModules)module;

		}
		protected override void moduleClear()
		{
			moduleInterface = null;
			base.moduleClear();
		}

		private void button_Open_Click(object sender, EventArgs e)
		{
			// A new UpdateControl is made on every click, so check marks and states from an
			// earlier window are not kept.
			UpdateControl uc = new UpdateControl();
			// A null list from GetItems leaves Get state and Flash disabled.
			uc.SetContent(moduleInterface.GetItems());
			uc.Dock = DockStyle.Fill;


			Form f = new Form();
			f.Text = "Update";
			f.Size = new System.Drawing.Size(640, 480);
			f.StartPosition = FormStartPosition.CenterScreen;
			// Setting Parent adds the control to the form, and Dock Fill makes it fill the 640 by
			// 480 window.
			uc.Parent = f;

			// Blocks until the window is closed.
			f.ShowDialog();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button_Open = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button_Open
			// 
			this.button_Open.Location = new System.Drawing.Point(3, 3);
			this.button_Open.Name = "button_Open";
			this.button_Open.Size = new System.Drawing.Size(75, 23);
			this.button_Open.TabIndex = 0;
			this.button_Open.Text = "Open";
			this.button_Open.UseVisualStyleBackColor = true;
			this.button_Open.Click += new System.EventHandler(this.button_Open_Click);
			// 
			// UpdateModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.button_Open);
			this.Name = "UpdateModuleControl";
			this.Size = new System.Drawing.Size(81, 29);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
