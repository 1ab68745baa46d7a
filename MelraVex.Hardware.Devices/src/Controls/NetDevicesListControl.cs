/*
 * Keeps a ListView of network devices reported through Update, one row per device identity, sorted
 * by type id, serial number, device address and interface address. Device types must be registered
 * first; reports for unregistered types are dropped. netDeviceTypeList is kept sorted by
 * DeviceTypeId for binary search. Update searches under listsChangeLockObj, then applies the
 * change through syncContext.Send, using two change counters to detect whether the lists moved in
 * between and to redo the search. Repeat reports with unchanged Detail only bump a counter, which
 * timer1 copies into the first column while the control is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelraVex.Hardware.Common;
using System.Net;
using System.Threading;

namespace MelraVex.Hardware.Devices.Controls
{
	internal class NetDevicesListControl : UserControl
	{
		/// <summary>
		/// Captured from the constructing thread; Update's Send delegate runs on that context and
		/// touches the ListView there.
		/// </summary>
		private readonly SynchronizationContext syncContext;

		/// <summary>
		/// Bumped on each unregistration, so Update can tell whether the type index it saved may
		/// now be stale.
		/// </summary>
		private volatile int anyOfDeviceTypesRemoveNumber;
		/// <summary>
		/// Bumped on every insert, removal or Clear in netDevicesList; in-place replacements keep
		/// indices and do not bump it.
		/// </summary>
		private volatile int devicesListStateNumber;

		private ListView listView_NetDevices;
		/// <summary>
		/// Index i here is always ListView row i; timer1_Tick, ItemActivate and all removals rely
		/// on this.
		/// </summary>
		private readonly List<NetDeviceEnumerationDescription> netDevicesList = new List<NetDeviceEnumerationDescription>();
		private readonly object listsChangeLockObj = new object();
		private readonly List<INetSylaRixType> netDeviceTypeList = new List<INetSylaRixType>();

		private System.Windows.Forms.Timer timer1;

		public NetDevicesListControl()
		{
			InitializeComponent();

			syncContext = SynchronizationContext.Current;
		}

		/// <summary>
		/// Returns the index of deviceTypeId, or the bitwise complement of its insertion point. For
		/// ids [3,8,12] and a search for 10: m=1 gives l=2, m=2 gives r=2, and the result is ~2 =
		/// -3.
		/// </summary>
		private int binarySearchDeviceTypeIndex(ushort deviceTypeId)
		{
			int l, r;

			l = 0;
			r = netDeviceTypeList.Count;

			while (l != r)
			{
				int m = (l + r) >> 1;

				int comparisonResult = deviceTypeId - netDeviceTypeList[m].DeviceTypeId;
				if (comparisonResult == 0)
					return m;

				if (comparisonResult < 0)
					r = m;
				else
					l = m + 1;
			}

			return ~l;
		}

		public void RegisterDeviceType(INetSylaRixType deviceType)
		{
			if (deviceType == null) throw new ArgumentNullException();

			// The same instance registered twice is ignored; a different instance with an already
			// used id throws.
			int i = binarySearchDeviceTypeIndex(deviceType.DeviceTypeId);
			if (i < 0)
				lock (listsChangeLockObj)
				{
					netDeviceTypeList.Insert(~i, deviceType);
				}
			else if (netDeviceTypeList[i] != deviceType)
				throw new Exception();
		}

		public void UnregisterDeviceType(INetSylaRixType deviceType)
		{
			if (deviceType == null) throw new ArgumentNullException();

			int i = binarySearchDeviceTypeIndex(deviceType.DeviceTypeId);
			if (i < 0)
				return;

			if (netDeviceTypeList[i] != deviceType)
				throw new Exception();

			lock (listsChangeLockObj)
			{
				netDeviceTypeList.RemoveAt(i);

				anyOfDeviceTypesRemoveNumber++;

				//Remove existing ListView items with unregistered device type

				int j = netDevicesList.Count - 1;
				// Entries are sorted by DeviceTypeId first, so all devices of one type are
				// contiguous; this scan finds the last of them.
				for (; j >= 0; j--)
					if (netDevicesList[j].DeviceTypeId == deviceType.DeviceTypeId)
						break;
				if (j < 0)
					return;

				int count = j;

				j--;
				for (; j >= 0; j--)
					if (netDevicesList[j].DeviceTypeId != deviceType.DeviceTypeId)
						break;

				// For types [2,5,5,5,9] and removal of 5: count=3 and j stops at 0, so
				// RemoveRange(1,3) drops indices 1 to 3.
				netDevicesList.RemoveRange(j + 1, count - j);

				listView_NetDevices.BeginUpdate();
				// Rows are removed from the highest index down, so the lower indices still to be
				// removed stay valid.
				for (; count > j; count--)
					listView_NetDevices.Items.RemoveAt(count);
				listView_NetDevices.EndUpdate();

				devicesListStateNumber++;
			}
		}

		public void Clear()
		{
			lock (listsChangeLockObj)
			{
				netDevicesList.Clear();
				listView_NetDevices.Items.Clear();

				devicesListStateNumber++;
			}
		}

		public void Update(object sender, NetDeviceEnumerationHandlerArgs args)
		{
			// Only type ids 1 to 32767 are accepted.
			if (args.DeviceTypeId < 1 || args.DeviceTypeId > 32767)
				throw new ArgumentOutOfRangeException();

			if (args.DeviceSerialNumber == null)
				throw new ArgumentNullException();
			if (args.DeviceSerialNumber.Length == 0)
				throw new ArgumentException();

			if (args.DeviceIPEndPoint == null)
				throw new ArgumentNullException();
			if (args.LocalAddress == null)
				throw new ArgumentNullException();

			int anyOfDeviceTypesRemoveNumberAtSearching;
			int deviceTypeIndex;
			INetSylaRixType deviceType;
			int devicesListStateNumberAtSearching;
			int deviceIndex;
			NetDeviceEnumerationDescription item;

			lock (listsChangeLockObj)
			{
				deviceTypeIndex = binarySearchDeviceTypeIndex(args.DeviceTypeId);
				if (deviceTypeIndex < 0)
					return;
				deviceType = netDeviceTypeList[deviceTypeIndex];

				item = new NetDeviceEnumerationDescription(args, deviceType);
				deviceIndex = netDevicesList.BinarySearch(item);
				if (args.DeviceIsRemoved)
				{
					if (deviceIndex < 0)
						return;
				}
				else if (deviceIndex >= 0 && netDevicesList[deviceIndex].Detail.ArrayEquals(args.Detail))
				{
					// Same identity with identical Detail bytes changes only the counter: no Send
					// and no row change.
					netDevicesList[deviceIndex].Counter++;
					return;
				}

				// Snapshots are taken before the lock is released, so the delegate can detect
				// changes made in between.
				anyOfDeviceTypesRemoveNumberAtSearching = anyOfDeviceTypesRemoveNumber;
				devicesListStateNumberAtSearching = devicesListStateNumber;
			}

			syncContext.Send(delegate(object state)
				{
					// The report is dropped only if a type was removed meanwhile, the saved index
					// no longer holds the same instance, and a fresh search also fails.
					if (anyOfDeviceTypesRemoveNumberAtSearching != anyOfDeviceTypesRemoveNumber &&
						(deviceTypeIndex >= netDeviceTypeList.Count || deviceType != netDeviceTypeList[deviceTypeIndex])
						&& binarySearchDeviceTypeIndex(args.DeviceTypeId) < 0)
						return;

					// If the list changed and the saved index no longer points at an equal
					// identity, the search and its early exits are repeated.
					if (devicesListStateNumberAtSearching != devicesListStateNumber
						&& (deviceIndex < 0 || deviceIndex >= netDevicesList.Count || !NetDeviceEnumerationDescription.IsEquals(item, netDevicesList[deviceIndex])))
					{
						deviceIndex = netDevicesList.BinarySearch(item);

						if (args.DeviceIsRemoved)
						{
							if (deviceIndex < 0)
								return;
						}
						else if (deviceIndex >= 0 && netDevicesList[deviceIndex].Detail.ArrayEquals(args.Detail))
						{
							netDevicesList[deviceIndex].Counter++;
							return;
						}
					}


					lock (listsChangeLockObj)
					{
						if (args.DeviceIsRemoved)
						{
							// deviceIndex is non-negative here, because removals of unknown
							// devices returned earlier.
							netDevicesList.RemoveAt(deviceIndex);

							listView_NetDevices.Items.RemoveAt(deviceIndex);
							devicesListStateNumber++;
						}
						else
						{
							if (deviceIndex < 0)
							{
								item.Counter = 1;

								// The complement of a negative BinarySearch result is the
								// insertion point, e.g. -3 becomes 2.
								deviceIndex = ~deviceIndex;
								netDevicesList.Insert(deviceIndex, item);
								listView_NetDevices.Items.Insert(deviceIndex,
									new ListViewItem(new string[]{
										"1",
										deviceType.DeviceTypeName,
										item.DeviceSerialNumber,
										item.DeviceIpAddress.ToString(),
										item.InterfaceIpAddress.ToString(),
										deviceType.DebugParseEnumDetail(args.Detail)}));
								devicesListStateNumber++;
							}
							else
							{
								// The row stays in place and the counter carries over; only
								// SubItems[5], the Detail column in the column order, is
								// rewritten.
								item.Counter = netDevicesList[deviceIndex].Counter + 1;

								netDevicesList[deviceIndex] = item;
								listView_NetDevices.Items[deviceIndex].SubItems[5].Text = deviceType.DebugParseEnumDetail(args.Detail);
							}
						}

					}

				}, null);
		}


		public event Action<NetDeviceEnumerationDescription> ItemActivate;

		private void listView_NetDevices_ItemActivate(object sender, EventArgs e)
		{
			if (ItemActivate == null)
				return;

			if (listView_NetDevices.SelectedIndices.Count <= 0)
				return;

			// MultiSelect is false, so at most one index is selected.
			int nsListViewItemIndex = listView_NetDevices.SelectedIndices[0];
			if (nsListViewItemIndex < 0)
				return;

			NetDeviceEnumerationDescription enumerationDescription = netDevicesList[nsListViewItemIndex];

			ItemActivate(enumerationDescription);
		}

		/// <summary>
		/// Copies each description's Counter into column 0; rows and list entries share indices.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			int i = netDevicesList.Count;
			if (i > 0)
			{
				listView_NetDevices.BeginUpdate();
				i--;
				for (; i >= 0; i--)
					listView_NetDevices.Items[i].SubItems[0].Text = netDevicesList[i].Counter.ToString();
				listView_NetDevices.EndUpdate();
			}
		}


		/// <summary>
		/// The timer refreshes counts only while the control is visible.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (this.Visible)
			{
				timer1.Enabled = true;
			}
			else
			{
				timer1.Enabled = false;
			}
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView_NetDevices = new System.Windows.Forms.ListView();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			System.Windows.Forms.ColumnHeader columnHeader_DeviceTypeName;
			System.Windows.Forms.ColumnHeader columnHeader_SerialNumber;
			System.Windows.Forms.ColumnHeader columnHeader_DeviceIpAddress;
			System.Windows.Forms.ColumnHeader columnHeader_Detail;
			System.Windows.Forms.ColumnHeader columnHeader_InterfaceIpAddress;
			System.Windows.Forms.ColumnHeader columnHeader_Count;
			columnHeader_DeviceTypeName = new System.Windows.Forms.ColumnHeader();
			columnHeader_SerialNumber = new System.Windows.Forms.ColumnHeader();
			columnHeader_DeviceIpAddress = new System.Windows.Forms.ColumnHeader();
			columnHeader_Detail = new System.Windows.Forms.ColumnHeader();
			columnHeader_InterfaceIpAddress = new System.Windows.Forms.ColumnHeader();
			columnHeader_Count = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// columnHeader_DeviceTypeName
			// 
			columnHeader_DeviceTypeName.Text = "Device type name";
			columnHeader_DeviceTypeName.Width = 165;
			// 
			// columnHeader_SerialNumber
			// 
			columnHeader_SerialNumber.Text = "Serial number";
			columnHeader_SerialNumber.Width = 99;
			// 
			// columnHeader_DeviceIpAddress
			// 
			columnHeader_DeviceIpAddress.Text = "Device IP-address";
			columnHeader_DeviceIpAddress.Width = 107;
			// 
			// columnHeader_Detail
			// 
			columnHeader_Detail.Text = "Detail";
			columnHeader_Detail.Width = 866;
			// 
			// columnHeader_InterfaceIpAddress
			// 
			columnHeader_InterfaceIpAddress.Text = "Interface IP-address";
			columnHeader_InterfaceIpAddress.Width = 107;
			// 
			// columnHeader_Count
			// 
			columnHeader_Count.Text = "#";
			// 
			// listView_NetDevices
			// 
			this.listView_NetDevices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listView_NetDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader_Count,
            columnHeader_DeviceTypeName,
            columnHeader_SerialNumber,
            columnHeader_DeviceIpAddress,
            columnHeader_InterfaceIpAddress,
            columnHeader_Detail});
			this.listView_NetDevices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView_NetDevices.FullRowSelect = true;
			this.listView_NetDevices.GridLines = true;
			this.listView_NetDevices.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_NetDevices.HideSelection = false;
			this.listView_NetDevices.Location = new System.Drawing.Point(0, 0);
			this.listView_NetDevices.MultiSelect = false;
			this.listView_NetDevices.Name = "listView_NetDevices";
			this.listView_NetDevices.Size = new System.Drawing.Size(684, 377);
			this.listView_NetDevices.TabIndex = 7;
			this.listView_NetDevices.UseCompatibleStateImageBehavior = false;
			this.listView_NetDevices.View = System.Windows.Forms.View.Details;
			this.listView_NetDevices.ItemActivate += new System.EventHandler(this.listView_NetDevices_ItemActivate);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// NetDevicesListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView_NetDevices);
			this.Name = "NetDevicesListControl";
			this.Size = new System.Drawing.Size(684, 377);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Identity is the type id, serial number, device address and interface address; Detail and
		/// Counter do not take part in ordering or equality.
		/// </summary>
		public class NetDeviceEnumerationDescription : IComparable<NetDeviceEnumerationDescription>
		{
			public readonly ushort DeviceTypeId;
			public readonly string DeviceSerialNumber;
			public readonly IPAddress DeviceIpAddress;
			public readonly IPAddress InterfaceIpAddress;
			public readonly ArraySegment<byte> Detail;
			public readonly ISylaRixType DeviceType;
			public volatile int Counter;

			public NetDeviceEnumerationDescription(NetDeviceEnumerationHandlerArgs args, INetSylaRixType deviceType)
			{
				DeviceTypeId = args.DeviceTypeId;
				DeviceSerialNumber = args.DeviceSerialNumber;
				DeviceIpAddress = args.DeviceIPEndPoint.Address;
				InterfaceIpAddress = args.LocalAddress;
				Detail = args.Detail;
				DeviceType = deviceType;
			}


			/// <summary>
			/// Orders by type id, then serial number by ordinal comparison, then device address
			/// bytes, then interface address bytes, the last two compared through ArrayCompare.
			/// </summary>
			int IComparable<NetDeviceEnumerationDescription>.CompareTo(NetDeviceEnumerationDescription other)
			{
				int comparisonResult = DeviceTypeId - other.DeviceTypeId;
				if (comparisonResult != 0) 
					return comparisonResult;

				comparisonResult = string.CompareOrdinal(DeviceSerialNumber, other.DeviceSerialNumber);
				if (comparisonResult != 0)
					return comparisonResult;

				comparisonResult = DeviceIpAddress.GetAddressBytes().ArrayCompare(other.DeviceIpAddress.GetAddressBytes());

				if (comparisonResult != 0)
					return comparisonResult;

				return comparisonResult = InterfaceIpAddress.GetAddressBytes().ArrayCompare(other.InterfaceIpAddress.GetAddressBytes());
			}

			/// <summary>
			/// Checks the same four fields as CompareTo, using IPAddress.Equals for the addresses.
			/// </summary>
			public static bool IsEquals(NetDeviceEnumerationDescription a, NetDeviceEnumerationDescription b)
			{
				if (a.DeviceTypeId != b.DeviceTypeId)
					return false;
				if (string.CompareOrdinal(a.DeviceSerialNumber, b.DeviceSerialNumber) != 0)
					return false;
				if (!a.DeviceIpAddress.Equals(b.DeviceIpAddress))
					return false;
				if (!a.InterfaceIpAddress.Equals(b.InterfaceIpAddress))
					return false;

				return true;
			}
		}

	}
}
