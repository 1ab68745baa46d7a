/*
 * Modal dialog that lists the machine's non-loopback network interfaces that support IPv4 and
 * returns one IPv4 address from the chosen interface. The list view rows and
 * netInterfacesDisplayed are filled in the same order, so a selected row index maps directly to
 * its interface. Ok or a double-click fills the public fields and sets DialogResult to OK; Cancel
 * closes with Cancel and leaves them unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;

namespace MelraVex.Hardware.Devices.Controls {
	public class SelectNetInterfaceForm: Form {
		/// <summary>
		/// Set only by a successful selection; stays null otherwise.
		/// </summary>
		public IPAddress SelectedInterfaceIpAddress;
		public string SelectedInterfaceDescription;
		NetworkInterface[] netInterfacesAll;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_Ok;
		private System.Windows.Forms.ListView listView_Interfaces;
		private System.Windows.Forms.ColumnHeader columnHeader_Name;
		private System.Windows.Forms.ColumnHeader columnHeader_Description;
		private System.Windows.Forms.ColumnHeader columnHeader_Type;
		private System.Windows.Forms.ColumnHeader columnHeader_State;
		private System.Windows.Forms.ColumnHeader columnHeader_Speed;
		private System.Windows.Forms.ColumnHeader columnHeader_ID;
		private System.Windows.Forms.Button button_Refresh;
		/// <summary>
		/// Parallel to listView_Interfaces.Items; refresh clears and refills both together.
		/// </summary>
		List<NetworkInterface> netInterfacesDisplayed = new List<NetworkInterface>();
		System.ComponentModel.IContainer components = null;
		public SelectNetInterfaceForm() {
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			refresh();
		}
		void refresh() {
			// Only warns; the list is still rebuilt.
			if(!NetworkInterface.GetIsNetworkAvailable()) MessageBox.Show("Network connectivity is not available!");
			netInterfacesAll = NetworkInterface.GetAllNetworkInterfaces();
			netInterfacesDisplayed.Clear();
			listView_Interfaces.Items.Clear();
			foreach(NetworkInterface ni in netInterfacesAll) if(ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.Supports(NetworkInterfaceComponent.IPv4)) {
					listView_Interfaces.Items.Add(new ListViewItem(new string[] { ni.Name, ni.Description, ni.NetworkInterfaceType.ToString(), ni.OperationalStatus.ToString(), ni.Speed.ToString(), ni.Id }));
					netInterfacesDisplayed.Add(ni);
				}
		}

		private void button_Refresh_Click(object sender, EventArgs e) {
			refresh();
		}
		void selectIfc() {
			ListView.SelectedIndexCollection sci = listView_Interfaces.SelectedIndices;
			if(sci.Count == 0) {
				MessageBox.Show("You must select a network connection in the list!");
				return;
			}
			// MultiSelect is off, so the first selected index is the only one.
			NetworkInterface ni = netInterfacesDisplayed[sci[0]];
			IPInterfaceProperties niproper = ni.GetIPProperties();
			UnicastIPAddressInformationCollection ipa = niproper.UnicastAddresses;
			// Takes the first IPv4 address and skips others; if there is none, the dialog stays
			// open with a message.
			foreach(UnicastIPAddressInformation ipau in ipa) {
				IPAddress ipas = ipau.Address;
				if(ipas.AddressFamily == AddressFamily.InterNetwork) {
					SelectedInterfaceIpAddress = ipas;
					SelectedInterfaceDescription = String.Format("{0} :: {1} :: {2}", ipas, ni.Name, ni.Description);
					// Setting DialogResult closes a form shown with ShowDialog.
					DialogResult = System.Windows.Forms.DialogResult.OK;
					return;
				}
			}
			MessageBox.Show("Unable to get the appropriate IP-address!");
		}

		private void button_Ok_Click(object sender, EventArgs e) {
			selectIfc();
		}

		private void listView_Interfaces_MouseDoubleClick(object sender, MouseEventArgs e) {
			selectIfc();
		}

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_Ok = new System.Windows.Forms.Button();
			this.listView_Interfaces = new System.Windows.Forms.ListView();
			this.columnHeader_Name = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Description = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Type = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_State = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Speed = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_ID = new System.Windows.Forms.ColumnHeader();
			this.button_Refresh = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// button_Cancel
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(697, 357);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 0;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// button_Ok
			this.button_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Ok.Location = new System.Drawing.Point(616, 357);
			this.button_Ok.Name = "button_Ok";
			this.button_Ok.Size = new System.Drawing.Size(75, 23);
			this.button_Ok.TabIndex = 0;
			this.button_Ok.Text = "Ok";
			this.button_Ok.UseVisualStyleBackColor = true;
			this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
			// listView_Interfaces
			this.listView_Interfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.listView_Interfaces.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader_Name,
				this.columnHeader_Description,
				this.columnHeader_Type,
				this.columnHeader_State,
				this.columnHeader_Speed,
				this.columnHeader_ID});
			this.listView_Interfaces.FullRowSelect = true;
			this.listView_Interfaces.GridLines = true;
			this.listView_Interfaces.Location = new System.Drawing.Point(12, 12);
			this.listView_Interfaces.MultiSelect = false;
			this.listView_Interfaces.Name = "listView_Interfaces";
			this.listView_Interfaces.Size = new System.Drawing.Size(760, 339);
			this.listView_Interfaces.TabIndex = 1;
			this.listView_Interfaces.UseCompatibleStateImageBehavior = false;
			this.listView_Interfaces.View = System.Windows.Forms.View.Details;
			this.listView_Interfaces.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_Interfaces_MouseDoubleClick);
			// columnHeader_Name
			this.columnHeader_Name.Text = "Name";
			this.columnHeader_Name.Width = 209;
			// columnHeader_Description
			this.columnHeader_Description.Text = "Description";
			this.columnHeader_Description.Width = 247;
			// columnHeader_Type
			this.columnHeader_Type.Text = "Type";
			// columnHeader_State
			this.columnHeader_State.Text = "State";
			this.columnHeader_State.Width = 67;
			// columnHeader_Speed
			this.columnHeader_Speed.Text = "Speed";
			this.columnHeader_Speed.Width = 73;
			// columnHeader_ID
			this.columnHeader_ID.Text = "ID";
			this.columnHeader_ID.Width = 258;
			// button_Refresh
			this.button_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_Refresh.Location = new System.Drawing.Point(12, 357);
			this.button_Refresh.Name = "button_Refresh";
			this.button_Refresh.Size = new System.Drawing.Size(75, 23);
			this.button_Refresh.TabIndex = 0;
			this.button_Refresh.Text = "Refresh";
			this.button_Refresh.UseVisualStyleBackColor = true;
			this.button_Refresh.Click += new System.EventHandler(this.button_Refresh_Click);
			// SelectNetInterfaceForm
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(784, 392);
			this.Controls.Add(this.listView_Interfaces);
			this.Controls.Add(this.button_Refresh);
			this.Controls.Add(this.button_Ok);
			this.Controls.Add(this.button_Cancel);
			this.Name = "SelectNetInterfaceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Selecting the network interface";
			this.ResumeLayout(false);

		}
	}
}
