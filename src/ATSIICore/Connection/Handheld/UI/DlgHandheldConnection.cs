/*
 * Acts as a passive view for setting up a handheld connection. It builds its controls from
 * resources, then turns each button click or port-list selection into a parameterless callback for
 * listeners registered through the Add…Handler methods. State flows the other way through
 * properties and methods that enable, select or fill the controls, so the listener decides which
 * choices are offered. A click with no registered listener does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlraLio.UI;
using AlraLio.UI.Scalable;
using AlraLio.UI.Scalable.Control;
using AlraLio.UI.Scalable.Form;
using AlraLio.UI.Enums;
using AlraLio.UI.IOComponents.Events;
using AlraLio.Utility;
using AlraLio.Help;
using AlraLio.Help.UI;

using ATSIICore.Help;

namespace ATSIICore.Connection.Handheld.UI
{
	/// <summary>
	/// Summary description for DlgHandheldConnection.
	/// </summary>
	public class DlgHandheldConnection : DlgTemplate, IHandheldConnectionView
	{
		#region Variables
		private BtnRadio m_btnConnectionInstrument;
		private BtnRadio m_btnConnectionSerial;
		private CtrlScalableListBox m_lstbxPorts;
		private BtnKeyDoubleWidthGray m_btnConnect;
		private BtnKeyDoubleWidthGray m_btnCalibrate;
		private ScalableLabel m_lblConnectThroughInstrument;
		private ScalableLabel m_lblConnectThroughSerial;
		private BtnKeyDoubleWidthGray m_btnDisconnect;
		private BtnEditBox m_btnInstrumentName;
		private ScalableLabel m_lblInstrumentName;
		#endregion

		#region Public Functions
		public DlgHandheldConnection() : base()
		{
			// This must run first, because the two title assignments below dereference controls it
			// creates. They also replace the literal English titles it sets with resource-bundle
			// lookups.
			this.InitializeComponent();

			// changes the title text
			this.TitleText = ResourceBundleATSIICore.GetResourceBundle().GetString("HANDHELD CONNECTION");
			// changes the title text in the listbox
			this.m_lstbxPorts.ListBoxTitle = ResourceBundleATSIICore.GetResourceBundle().GetString("Available Serial Ports");

			base.AdjustFormToUsersResolution();

			// ADD HELP EVENT HANDLING
			HelpEvent HelpEvnt = HelpHelper.CreateHelpEventWithOutApplicationName( this.GetType(), this, "PressTool\\PT_Overview_BottomBar04.htm" );
			// Wires the base form's help event to open the help page named above. It is added once
			// per dialog instance.
			base.eOnHelpEvent += new OnHelpEvent( HelpEvnt.DisplayHelpDialog );
		}

		#region Event Handler Funcitons
		/// <summary>
		/// Each method subscribes with +=, so registering the same handler twice makes it run twice
		/// per click. The class offers no way to unsubscribe.
		/// </summary>
		public void AddConnectHandler(GenericEventHandler ev) { this.eConnect += ev; }
		public void AddThroughInstrumentHandler(GenericEventHandler ev) { this.eThroughInstrument += ev; }
		public void AddThroughSerialPortHandler(GenericEventHandler ev) { this.eThroughSerialPort += ev; }
		public void AddCloseHandler(GenericEventHandler ev) { this.eCloseView += ev; }
		public void AddCalibrateHandler(GenericEventHandler ev) {this.eCalibrate += ev; }
		public void AddComPortChangedHandler(GenericEventHandler ev) { this.eComPortChanged += ev; }
		public void AddDisconnectHandler(GenericEventHandler ev) { this.eDisconnect += ev; }
		/// <summary>
		/// These events are private, so only this class can raise them. Outside code reaches them
		/// solely through the Add methods above.
		/// </summary>
		private event GenericEventHandler eConnect;
		private event GenericEventHandler eThroughInstrument;
		private event GenericEventHandler eThroughSerialPort;
		private event GenericEventHandler eCloseView;
		private event GenericEventHandler eComPortChanged;
		private event GenericEventHandler eCalibrate;
		private event GenericEventHandler eDisconnect;
		#endregion

		#region Properties

		public bool EnabledInstrumentNameLabel
		{
			get
			{
				return this.m_lblInstrumentName.Enabled;
			}
			set
			{
				this.m_lblInstrumentName.Enabled = value;
			}
		}

		public bool EnabledInstrumentNameEdit
		{
			get
			{
				return this.m_btnInstrumentName.Enabled;
			}
			set
			{
				this.m_btnInstrumentName.Enabled = value;
			}
		}

		public bool EnabledSerialPortListBox
		{
			get
			{
				return this.m_lstbxPorts.Enabled;
			}
			set
			{
				this.m_lstbxPorts.Enabled = value;
			}
		}

		public bool EnabledConnectBtn
		{
			set { this.m_btnConnect.Enabled = value; }
		}

		public bool EnabledCalibrateBtn
		{
			get { return this.m_btnCalibrate.Enabled; }
			set { this.m_btnCalibrate.Enabled = value; }
		}

		public bool EnabledDisconnectBtn
		{
			get { return this.m_btnDisconnect.Enabled; }
			set { this.m_btnDisconnect.Enabled = value; }
		}

		public bool SelectedThroughInstrumentBtn
		{
			get { return this.m_btnConnectionInstrument.Selected; }
			// Writes only when the value differs, so setting the current state again leaves the
			// radio button untouched.
			set { if ( value != this.m_btnConnectionInstrument.Selected) { this.m_btnConnectionInstrument.Selected = value; } }
		}

		/// <summary>
		/// One flag enables or disables the radio button and its label together, so they never
		/// disagree.
		/// </summary>
		public bool SelectedThroughInstrumentEnabled
		{
			set
			{
				this.m_btnConnectionInstrument.Enabled = value;
				this.m_lblConnectThroughInstrument.Enabled = value;
			}
		}

		public bool SelectedThroughSerialEnabled
		{
			set
			{
				this.m_btnConnectionSerial.Enabled = value;
				this.m_lblConnectThroughSerial.Enabled = value;
			}
		}

		public bool SelectedConnectButton
		{
			set { this.m_btnConnect.Selected = value; }
		}

		public bool SelectedDisconnectButton
		{
			set { this.m_btnDisconnect.Selected = value; }
		}

		public bool SelectedCalibrateButton
		{
			set { this.m_btnCalibrate.Selected = value; }
		}

		public bool SelectedThroughSerialPortBtn
		{
			get { return this.m_btnConnectionSerial.Selected; }
			set { if ( value != this.m_btnConnectionSerial.Selected) { this.m_btnConnectionSerial.Selected = value; } }
		}
		public string InstrumentName
		{
			get { return this.m_btnInstrumentName.Text; }
			set { this.m_btnInstrumentName.Text = value; }
		}



		/// <summary>
		/// Clears the list before adding, so each call replaces the ports rather than appending.
		/// Passing {"COM1","COM2"} and then {"COM3"} leaves only COM3.
		/// </summary>
		public void SetAvailableComPorts( string[] strComPorts )
		{
			this.m_lstbxPorts.RemoveAllItems();
			this.m_lstbxPorts.AddItems( strComPorts, EListBoxItemType.eTitle );
		}

		public void SetSelectedComPortIndex( int iIndex )
		{
			this.m_lstbxPorts.SelectListBoxIndex( iIndex );
		}

		public int GetSelectedComPortIndex()
		{
			return this.m_lstbxPorts.GetSelectedIndex();
		}
		#endregion
		#endregion

		#region Private Functions
		#region Event Handlers For Buttons
		/// <summary>
		/// Reads layout, text and visibility from the resource manager, keyed by each control's
		/// name. It wires every button click to an On… handler and the port list's selection to
		/// FireComPortChanged. The inherited close button is routed to OnCloseCalled. Each
		/// SetChildIndex(…, 0) call moves that control to the front, so later calls end up on top.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DlgHandheldConnection));
			this.m_btnConnectionInstrument = new AlraLio.UI.Scalable.Control.BtnRadio();
			this.m_btnConnectionSerial = new AlraLio.UI.Scalable.Control.BtnRadio();
			this.m_lstbxPorts = new AlraLio.UI.Scalable.Control.CtrlScalableListBox();
			this.m_btnConnect = new AlraLio.UI.Scalable.Control.BtnKeyDoubleWidthGray();
			this.m_lblConnectThroughInstrument = new AlraLio.UI.Scalable.Control.ScalableLabel();
			this.m_lblConnectThroughSerial = new AlraLio.UI.Scalable.Control.ScalableLabel();
			this.m_btnInstrumentName = new AlraLio.UI.Scalable.Control.BtnEditBox();
			this.m_lblInstrumentName = new AlraLio.UI.Scalable.Control.ScalableLabel();
			this.m_btnCalibrate = new AlraLio.UI.Scalable.Control.BtnKeyDoubleWidthGray();
			this.m_btnDisconnect = new AlraLio.UI.Scalable.Control.BtnKeyDoubleWidthGray();
			this.SuspendLayout();
			// 
			// m_lblClose
			// 
			this.m_lblClose.Location = ((System.Drawing.Point)(resources.GetObject("m_lblClose.Location")));
			this.m_lblClose.Name = "m_lblClose";
			// 
			// m_btnClose
			// 
			this.m_btnClose.Location = ((System.Drawing.Point)(resources.GetObject("m_btnClose.Location")));
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Click += new System.EventHandler(this.OnCloseCalled);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_btnCancel.Location")));
			this.m_btnCancel.Name = "m_btnCancel";
			// 
			// m_lblCancel
			// 
			this.m_lblCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_lblCancel.Location")));
			this.m_lblCancel.Name = "m_lblCancel";
			// 
			// m_btnConnectionInstrument
			// 
			this.m_btnConnectionInstrument.AccessibleDescription = resources.GetString("m_btnConnectionInstrument.AccessibleDescription");
			this.m_btnConnectionInstrument.AccessibleName = resources.GetString("m_btnConnectionInstrument.AccessibleName");
			this.m_btnConnectionInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnConnectionInstrument.Anchor")));
			this.m_btnConnectionInstrument.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_btnConnectionInstrument.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnConnectionInstrument.BackgroundImage")));
			this.m_btnConnectionInstrument.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnConnectionInstrument.Dock")));
			this.m_btnConnectionInstrument.Enabled = ((bool)(resources.GetObject("m_btnConnectionInstrument.Enabled")));
			this.m_btnConnectionInstrument.Font = ((System.Drawing.Font)(resources.GetObject("m_btnConnectionInstrument.Font")));
			this.m_btnConnectionInstrument.Icon = null;
			this.m_btnConnectionInstrument.IconLocation = new System.Drawing.Point(0, 0);
			this.m_btnConnectionInstrument.IconSize = new System.Drawing.Size(0, 0);
			this.m_btnConnectionInstrument.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnConnectionInstrument.ImeMode")));
			this.m_btnConnectionInstrument.InActive = false;
			this.m_btnConnectionInstrument.Location = ((System.Drawing.Point)(resources.GetObject("m_btnConnectionInstrument.Location")));
			this.m_btnConnectionInstrument.Name = "m_btnConnectionInstrument";
			this.m_btnConnectionInstrument.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnConnectionInstrument.RightToLeft")));
			this.m_btnConnectionInstrument.Selected = false;
			this.m_btnConnectionInstrument.Size = ((System.Drawing.Size)(resources.GetObject("m_btnConnectionInstrument.Size")));
			this.m_btnConnectionInstrument.TabIndex = ((int)(resources.GetObject("m_btnConnectionInstrument.TabIndex")));
			this.m_btnConnectionInstrument.Text = resources.GetString("m_btnConnectionInstrument.Text");
			this.m_btnConnectionInstrument.TextCentered = ((bool)(resources.GetObject("m_btnConnectionInstrument.TextCentered")));
			this.m_btnConnectionInstrument.TextXOffset = ((int)(resources.GetObject("m_btnConnectionInstrument.TextXOffset")));
			this.m_btnConnectionInstrument.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_btnConnectionInstrument.Visible = ((bool)(resources.GetObject("m_btnConnectionInstrument.Visible")));
			this.m_btnConnectionInstrument.AlraLioFontSize = AlraLio.UI.EFontSize.eMedium;
			this.m_btnConnectionInstrument.AlraLioFontStyle = AlraLio.UI.EFontStyle.eRegular;
			this.m_btnConnectionInstrument.AlraLioFontType = AlraLio.UI.EFontType.eBank;
			this.m_btnConnectionInstrument.Click += new System.EventHandler(this.OnConnectInstrument);
			// 
			// m_btnConnectionSerial
			// 
			this.m_btnConnectionSerial.AccessibleDescription = resources.GetString("m_btnConnectionSerial.AccessibleDescription");
			this.m_btnConnectionSerial.AccessibleName = resources.GetString("m_btnConnectionSerial.AccessibleName");
			this.m_btnConnectionSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnConnectionSerial.Anchor")));
			this.m_btnConnectionSerial.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_btnConnectionSerial.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnConnectionSerial.BackgroundImage")));
			this.m_btnConnectionSerial.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnConnectionSerial.Dock")));
			this.m_btnConnectionSerial.Enabled = ((bool)(resources.GetObject("m_btnConnectionSerial.Enabled")));
			this.m_btnConnectionSerial.Font = ((System.Drawing.Font)(resources.GetObject("m_btnConnectionSerial.Font")));
			this.m_btnConnectionSerial.Icon = null;
			this.m_btnConnectionSerial.IconLocation = new System.Drawing.Point(0, 0);
			this.m_btnConnectionSerial.IconSize = new System.Drawing.Size(0, 0);
			this.m_btnConnectionSerial.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnConnectionSerial.ImeMode")));
			this.m_btnConnectionSerial.InActive = false;
			this.m_btnConnectionSerial.Location = ((System.Drawing.Point)(resources.GetObject("m_btnConnectionSerial.Location")));
			this.m_btnConnectionSerial.Name = "m_btnConnectionSerial";
			this.m_btnConnectionSerial.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnConnectionSerial.RightToLeft")));
			this.m_btnConnectionSerial.Selected = false;
			this.m_btnConnectionSerial.Size = ((System.Drawing.Size)(resources.GetObject("m_btnConnectionSerial.Size")));
			this.m_btnConnectionSerial.TabIndex = ((int)(resources.GetObject("m_btnConnectionSerial.TabIndex")));
			this.m_btnConnectionSerial.Text = resources.GetString("m_btnConnectionSerial.Text");
			this.m_btnConnectionSerial.TextCentered = ((bool)(resources.GetObject("m_btnConnectionSerial.TextCentered")));
			this.m_btnConnectionSerial.TextXOffset = ((int)(resources.GetObject("m_btnConnectionSerial.TextXOffset")));
			this.m_btnConnectionSerial.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_btnConnectionSerial.Visible = ((bool)(resources.GetObject("m_btnConnectionSerial.Visible")));
			this.m_btnConnectionSerial.AlraLioFontSize = AlraLio.UI.EFontSize.eMedium;
			this.m_btnConnectionSerial.AlraLioFontStyle = AlraLio.UI.EFontStyle.eRegular;
			this.m_btnConnectionSerial.AlraLioFontType = AlraLio.UI.EFontType.eBank;
			this.m_btnConnectionSerial.Click += new System.EventHandler(this.OnConnectSerialPort);
			// 
			// m_lstbxPorts
			// 
			this.m_lstbxPorts.AccessibleDescription = resources.GetString("m_lstbxPorts.AccessibleDescription");
			this.m_lstbxPorts.AccessibleName = resources.GetString("m_lstbxPorts.AccessibleName");
			this.m_lstbxPorts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lstbxPorts.Anchor")));
			this.m_lstbxPorts.AutoScroll = ((bool)(resources.GetObject("m_lstbxPorts.AutoScroll")));
			this.m_lstbxPorts.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_lstbxPorts.AutoScrollMargin")));
			this.m_lstbxPorts.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_lstbxPorts.AutoScrollMinSize")));
			this.m_lstbxPorts.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_lstbxPorts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lstbxPorts.BackgroundImage")));
			this.m_lstbxPorts.BackGroundImageSelected = null;
			this.m_lstbxPorts.BackGroundImageUnSelected = null;
			this.m_lstbxPorts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lstbxPorts.Dock")));
			this.m_lstbxPorts.Enabled = ((bool)(resources.GetObject("m_lstbxPorts.Enabled")));
			this.m_lstbxPorts.FindComponentsLocation = new System.Drawing.Point(352, 34);
			this.m_lstbxPorts.Font = ((System.Drawing.Font)(resources.GetObject("m_lstbxPorts.Font")));
			this.m_lstbxPorts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lstbxPorts.ImeMode")));
			this.m_lstbxPorts.ListBoxTitle = "Available Serial Ports";
			this.m_lstbxPorts.Location = ((System.Drawing.Point)(resources.GetObject("m_lstbxPorts.Location")));
			this.m_lstbxPorts.Name = "m_lstbxPorts";
			this.m_lstbxPorts.PageComponentsLocation = new System.Drawing.Point(352, 60);
			this.m_lstbxPorts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lstbxPorts.RightToLeft")));
			this.m_lstbxPorts.Selected = false;
			this.m_lstbxPorts.Size = ((System.Drawing.Size)(resources.GetObject("m_lstbxPorts.Size")));
			this.m_lstbxPorts.TabIndex = ((int)(resources.GetObject("m_lstbxPorts.TabIndex")));
			this.m_lstbxPorts.UseFindButton = false;
			this.m_lstbxPorts.Visible = ((bool)(resources.GetObject("m_lstbxPorts.Visible")));
			this.m_lstbxPorts.VisibleItems = 3;
			this.m_lstbxPorts.ListBoxItemSelected += new CtrlScalableListBox.ListBoxItemSelectedDelegate(this.FireComPortChanged);
			// 
			// m_btnConnect
			// 
			this.m_btnConnect.AccessibleDescription = resources.GetString("m_btnConnect.AccessibleDescription");
			this.m_btnConnect.AccessibleName = resources.GetString("m_btnConnect.AccessibleName");
			this.m_btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnConnect.Anchor")));
			this.m_btnConnect.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_btnConnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnConnect.BackgroundImage")));
			this.m_btnConnect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnConnect.Dock")));
			this.m_btnConnect.Enabled = ((bool)(resources.GetObject("m_btnConnect.Enabled")));
			this.m_btnConnect.Font = ((System.Drawing.Font)(resources.GetObject("m_btnConnect.Font")));
			this.m_btnConnect.Icon = null;
			this.m_btnConnect.IconLocation = new System.Drawing.Point(0, 0);
			this.m_btnConnect.IconSize = new System.Drawing.Size(0, 0);
			this.m_btnConnect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnConnect.ImeMode")));
			this.m_btnConnect.InActive = false;
			this.m_btnConnect.Location = ((System.Drawing.Point)(resources.GetObject("m_btnConnect.Location")));
			this.m_btnConnect.Name = "m_btnConnect";
			this.m_btnConnect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnConnect.RightToLeft")));
			this.m_btnConnect.Selected = false;
			this.m_btnConnect.Size = ((System.Drawing.Size)(resources.GetObject("m_btnConnect.Size")));
			this.m_btnConnect.TabIndex = ((int)(resources.GetObject("m_btnConnect.TabIndex")));
			this.m_btnConnect.Text = resources.GetString("m_btnConnect.Text");
			this.m_btnConnect.TextCentered = ((bool)(resources.GetObject("m_btnConnect.TextCentered")));
			this.m_btnConnect.TextXOffset = ((int)(resources.GetObject("m_btnConnect.TextXOffset")));
			this.m_btnConnect.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_btnConnect.Visible = ((bool)(resources.GetObject("m_btnConnect.Visible")));
			this.m_btnConnect.AlraLioFontSize = AlraLio.UI.EFontSize.eLarge;
			this.m_btnConnect.AlraLioFontStyle = AlraLio.UI.EFontStyle.eRegular;
			this.m_btnConnect.AlraLioFontType = AlraLio.UI.EFontType.eEuro;
			this.m_btnConnect.Click += new System.EventHandler(this.OnConnect);
			// 
			// m_lblConnectThroughInstrument
			// 
			this.m_lblConnectThroughInstrument.AccessibleDescription = resources.GetString("m_lblConnectThroughInstrument.AccessibleDescription");
			this.m_lblConnectThroughInstrument.AccessibleName = resources.GetString("m_lblConnectThroughInstrument.AccessibleName");
			this.m_lblConnectThroughInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblConnectThroughInstrument.Anchor")));
			this.m_lblConnectThroughInstrument.AutoSize = ((bool)(resources.GetObject("m_lblConnectThroughInstrument.AutoSize")));
			this.m_lblConnectThroughInstrument.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_lblConnectThroughInstrument.BorderColor = System.Drawing.Color.Red;
			this.m_lblConnectThroughInstrument.CausesValidation = false;
			this.m_lblConnectThroughInstrument.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblConnectThroughInstrument.Dock")));
			this.m_lblConnectThroughInstrument.Enabled = ((bool)(resources.GetObject("m_lblConnectThroughInstrument.Enabled")));
			this.m_lblConnectThroughInstrument.Font = ((System.Drawing.Font)(resources.GetObject("m_lblConnectThroughInstrument.Font")));
			this.m_lblConnectThroughInstrument.ForeColor = System.Drawing.Color.Black;
			this.m_lblConnectThroughInstrument.Image = ((System.Drawing.Image)(resources.GetObject("m_lblConnectThroughInstrument.Image")));
			this.m_lblConnectThroughInstrument.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblConnectThroughInstrument.ImageAlign")));
			this.m_lblConnectThroughInstrument.ImageIndex = ((int)(resources.GetObject("m_lblConnectThroughInstrument.ImageIndex")));
			this.m_lblConnectThroughInstrument.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblConnectThroughInstrument.ImeMode")));
			this.m_lblConnectThroughInstrument.Location = ((System.Drawing.Point)(resources.GetObject("m_lblConnectThroughInstrument.Location")));
			this.m_lblConnectThroughInstrument.Name = "m_lblConnectThroughInstrument";
			this.m_lblConnectThroughInstrument.PaintBorder = false;
			this.m_lblConnectThroughInstrument.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblConnectThroughInstrument.RightToLeft")));
			this.m_lblConnectThroughInstrument.Size = ((System.Drawing.Size)(resources.GetObject("m_lblConnectThroughInstrument.Size")));
			this.m_lblConnectThroughInstrument.TabIndex = ((int)(resources.GetObject("m_lblConnectThroughInstrument.TabIndex")));
			this.m_lblConnectThroughInstrument.Text = resources.GetString("m_lblConnectThroughInstrument.Text");
			this.m_lblConnectThroughInstrument.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblConnectThroughInstrument.TextAlign")));
			this.m_lblConnectThroughInstrument.Visible = ((bool)(resources.GetObject("m_lblConnectThroughInstrument.Visible")));
			this.m_lblConnectThroughInstrument.AlraLioFontSize = AlraLio.UI.EFontSize.eExtraSmall;
			this.m_lblConnectThroughInstrument.AlraLioFontStyle = AlraLio.UI.EFontStyle.eBold;
			this.m_lblConnectThroughInstrument.AlraLioFontType = AlraLio.UI.EFontType.eBank;
			// 
			// m_lblConnectThroughSerial
			// 
			this.m_lblConnectThroughSerial.AccessibleDescription = resources.GetString("m_lblConnectThroughSerial.AccessibleDescription");
			this.m_lblConnectThroughSerial.AccessibleName = resources.GetString("m_lblConnectThroughSerial.AccessibleName");
			this.m_lblConnectThroughSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblConnectThroughSerial.Anchor")));
			this.m_lblConnectThroughSerial.AutoSize = ((bool)(resources.GetObject("m_lblConnectThroughSerial.AutoSize")));
			this.m_lblConnectThroughSerial.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_lblConnectThroughSerial.BorderColor = System.Drawing.Color.Red;
			this.m_lblConnectThroughSerial.CausesValidation = false;
			this.m_lblConnectThroughSerial.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblConnectThroughSerial.Dock")));
			this.m_lblConnectThroughSerial.Enabled = ((bool)(resources.GetObject("m_lblConnectThroughSerial.Enabled")));
			this.m_lblConnectThroughSerial.Font = ((System.Drawing.Font)(resources.GetObject("m_lblConnectThroughSerial.Font")));
			this.m_lblConnectThroughSerial.ForeColor = System.Drawing.Color.Black;
			this.m_lblConnectThroughSerial.Image = ((System.Drawing.Image)(resources.GetObject("m_lblConnectThroughSerial.Image")));
			this.m_lblConnectThroughSerial.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblConnectThroughSerial.ImageAlign")));
			this.m_lblConnectThroughSerial.ImageIndex = ((int)(resources.GetObject("m_lblConnectThroughSerial.ImageIndex")));
			this.m_lblConnectThroughSerial.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblConnectThroughSerial.ImeMode")));
			this.m_lblConnectThroughSerial.Location = ((System.Drawing.Point)(resources.GetObject("m_lblConnectThroughSerial.Location")));
			this.m_lblConnectThroughSerial.Name = "m_lblConnectThroughSerial";
			this.m_lblConnectThroughSerial.PaintBorder = false;
			this.m_lblConnectThroughSerial.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblConnectThroughSerial.RightToLeft")));
			this.m_lblConnectThroughSerial.Size = ((System.Drawing.Size)(resources.GetObject("m_lblConnectThroughSerial.Size")));
			this.m_lblConnectThroughSerial.TabIndex = ((int)(resources.GetObject("m_lblConnectThroughSerial.TabIndex")));
			this.m_lblConnectThroughSerial.Text = resources.GetString("m_lblConnectThroughSerial.Text");
			this.m_lblConnectThroughSerial.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblConnectThroughSerial.TextAlign")));
			this.m_lblConnectThroughSerial.Visible = ((bool)(resources.GetObject("m_lblConnectThroughSerial.Visible")));
			this.m_lblConnectThroughSerial.AlraLioFontSize = AlraLio.UI.EFontSize.eExtraSmall;
			this.m_lblConnectThroughSerial.AlraLioFontStyle = AlraLio.UI.EFontStyle.eBold;
			this.m_lblConnectThroughSerial.AlraLioFontType = AlraLio.UI.EFontType.eBank;
			// 
			// m_btnInstrumentName
			// 
			this.m_btnInstrumentName.AccessibleDescription = resources.GetString("m_btnInstrumentName.AccessibleDescription");
			this.m_btnInstrumentName.AccessibleName = resources.GetString("m_btnInstrumentName.AccessibleName");
			this.m_btnInstrumentName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnInstrumentName.Anchor")));
			this.m_btnInstrumentName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_btnInstrumentName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnInstrumentName.BackgroundImage")));
			this.m_btnInstrumentName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnInstrumentName.Dock")));
			this.m_btnInstrumentName.Enabled = ((bool)(resources.GetObject("m_btnInstrumentName.Enabled")));
			this.m_btnInstrumentName.Font = ((System.Drawing.Font)(resources.GetObject("m_btnInstrumentName.Font")));
			this.m_btnInstrumentName.ForeColor = System.Drawing.Color.Black;
			this.m_btnInstrumentName.Icon = null;
			this.m_btnInstrumentName.IconLocation = new System.Drawing.Point(0, 0);
			this.m_btnInstrumentName.IconSize = new System.Drawing.Size(0, 0);
			this.m_btnInstrumentName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnInstrumentName.ImeMode")));
			this.m_btnInstrumentName.InActive = false;
			this.m_btnInstrumentName.Location = ((System.Drawing.Point)(resources.GetObject("m_btnInstrumentName.Location")));
			this.m_btnInstrumentName.Name = "m_btnInstrumentName";
			this.m_btnInstrumentName.PasswordChar = '\0';
			this.m_btnInstrumentName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnInstrumentName.RightToLeft")));
			this.m_btnInstrumentName.Selected = false;
			this.m_btnInstrumentName.Size = ((System.Drawing.Size)(resources.GetObject("m_btnInstrumentName.Size")));
			this.m_btnInstrumentName.TabIndex = ((int)(resources.GetObject("m_btnInstrumentName.TabIndex")));
			this.m_btnInstrumentName.Text = resources.GetString("m_btnInstrumentName.Text");
			this.m_btnInstrumentName.TextCentered = ((bool)(resources.GetObject("m_btnInstrumentName.TextCentered")));
			this.m_btnInstrumentName.TextXOffset = ((int)(resources.GetObject("m_btnInstrumentName.TextXOffset")));
			this.m_btnInstrumentName.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_btnInstrumentName.Visible = ((bool)(resources.GetObject("m_btnInstrumentName.Visible")));
			this.m_btnInstrumentName.AlraLioFontSize = AlraLio.UI.EFontSize.eSmall;
			this.m_btnInstrumentName.AlraLioFontStyle = AlraLio.UI.EFontStyle.eBold;
			this.m_btnInstrumentName.AlraLioFontType = AlraLio.UI.EFontType.eEuro;
			// 
			// m_lblInstrumentName
			// 
			this.m_lblInstrumentName.AccessibleDescription = resources.GetString("m_lblInstrumentName.AccessibleDescription");
			this.m_lblInstrumentName.AccessibleName = resources.GetString("m_lblInstrumentName.AccessibleName");
			this.m_lblInstrumentName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblInstrumentName.Anchor")));
			this.m_lblInstrumentName.AutoSize = ((bool)(resources.GetObject("m_lblInstrumentName.AutoSize")));
			this.m_lblInstrumentName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_lblInstrumentName.BorderColor = System.Drawing.Color.Red;
			this.m_lblInstrumentName.CausesValidation = false;
			this.m_lblInstrumentName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblInstrumentName.Dock")));
			this.m_lblInstrumentName.Enabled = ((bool)(resources.GetObject("m_lblInstrumentName.Enabled")));
			this.m_lblInstrumentName.Font = ((System.Drawing.Font)(resources.GetObject("m_lblInstrumentName.Font")));
			this.m_lblInstrumentName.ForeColor = System.Drawing.Color.Black;
			this.m_lblInstrumentName.Image = ((System.Drawing.Image)(resources.GetObject("m_lblInstrumentName.Image")));
			this.m_lblInstrumentName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblInstrumentName.ImageAlign")));
			this.m_lblInstrumentName.ImageIndex = ((int)(resources.GetObject("m_lblInstrumentName.ImageIndex")));
			this.m_lblInstrumentName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblInstrumentName.ImeMode")));
			this.m_lblInstrumentName.Location = ((System.Drawing.Point)(resources.GetObject("m_lblInstrumentName.Location")));
			this.m_lblInstrumentName.Name = "m_lblInstrumentName";
			this.m_lblInstrumentName.PaintBorder = false;
			this.m_lblInstrumentName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblInstrumentName.RightToLeft")));
			this.m_lblInstrumentName.Size = ((System.Drawing.Size)(resources.GetObject("m_lblInstrumentName.Size")));
			this.m_lblInstrumentName.TabIndex = ((int)(resources.GetObject("m_lblInstrumentName.TabIndex")));
			this.m_lblInstrumentName.Text = resources.GetString("m_lblInstrumentName.Text");
			this.m_lblInstrumentName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblInstrumentName.TextAlign")));
			this.m_lblInstrumentName.Visible = ((bool)(resources.GetObject("m_lblInstrumentName.Visible")));
			this.m_lblInstrumentName.AlraLioFontSize = AlraLio.UI.EFontSize.eSmall;
			this.m_lblInstrumentName.AlraLioFontStyle = AlraLio.UI.EFontStyle.eBold;
			this.m_lblInstrumentName.AlraLioFontType = AlraLio.UI.EFontType.eBank;
			// 
			// m_btnCalibrate
			// 
			this.m_btnCalibrate.AccessibleDescription = resources.GetString("m_btnCalibrate.AccessibleDescription");
			this.m_btnCalibrate.AccessibleName = resources.GetString("m_btnCalibrate.AccessibleName");
			this.m_btnCalibrate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnCalibrate.Anchor")));
			this.m_btnCalibrate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_btnCalibrate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnCalibrate.BackgroundImage")));
			this.m_btnCalibrate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnCalibrate.Dock")));
			this.m_btnCalibrate.Enabled = ((bool)(resources.GetObject("m_btnCalibrate.Enabled")));
			this.m_btnCalibrate.Font = ((System.Drawing.Font)(resources.GetObject("m_btnCalibrate.Font")));
			this.m_btnCalibrate.Icon = null;
			this.m_btnCalibrate.IconLocation = new System.Drawing.Point(0, 0);
			this.m_btnCalibrate.IconSize = new System.Drawing.Size(0, 0);
			this.m_btnCalibrate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnCalibrate.ImeMode")));
			this.m_btnCalibrate.InActive = false;
			this.m_btnCalibrate.Location = ((System.Drawing.Point)(resources.GetObject("m_btnCalibrate.Location")));
			this.m_btnCalibrate.Name = "m_btnCalibrate";
			this.m_btnCalibrate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnCalibrate.RightToLeft")));
			this.m_btnCalibrate.Selected = false;
			this.m_btnCalibrate.Size = ((System.Drawing.Size)(resources.GetObject("m_btnCalibrate.Size")));
			this.m_btnCalibrate.TabIndex = ((int)(resources.GetObject("m_btnCalibrate.TabIndex")));
			this.m_btnCalibrate.Text = resources.GetString("m_btnCalibrate.Text");
			this.m_btnCalibrate.TextCentered = ((bool)(resources.GetObject("m_btnCalibrate.TextCentered")));
			this.m_btnCalibrate.TextXOffset = ((int)(resources.GetObject("m_btnCalibrate.TextXOffset")));
			this.m_btnCalibrate.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_btnCalibrate.Visible = ((bool)(resources.GetObject("m_btnCalibrate.Visible")));
			this.m_btnCalibrate.AlraLioFontSize = AlraLio.UI.EFontSize.eLarge;
			this.m_btnCalibrate.AlraLioFontStyle = AlraLio.UI.EFontStyle.eRegular;
			this.m_btnCalibrate.AlraLioFontType = AlraLio.UI.EFontType.eEuro;
			this.m_btnCalibrate.Click += new System.EventHandler(this.OnCalibrate);
			// 
			// m_btnDisconnect
			// 
			this.m_btnDisconnect.AccessibleDescription = resources.GetString("m_btnDisconnect.AccessibleDescription");
			this.m_btnDisconnect.AccessibleName = resources.GetString("m_btnDisconnect.AccessibleName");
			this.m_btnDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnDisconnect.Anchor")));
			this.m_btnDisconnect.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
			this.m_btnDisconnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnDisconnect.BackgroundImage")));
			this.m_btnDisconnect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnDisconnect.Dock")));
			this.m_btnDisconnect.Enabled = ((bool)(resources.GetObject("m_btnDisconnect.Enabled")));
			this.m_btnDisconnect.Font = ((System.Drawing.Font)(resources.GetObject("m_btnDisconnect.Font")));
			this.m_btnDisconnect.Icon = null;
			this.m_btnDisconnect.IconLocation = new System.Drawing.Point(0, 0);
			this.m_btnDisconnect.IconSize = new System.Drawing.Size(0, 0);
			this.m_btnDisconnect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnDisconnect.ImeMode")));
			this.m_btnDisconnect.InActive = false;
			this.m_btnDisconnect.Location = ((System.Drawing.Point)(resources.GetObject("m_btnDisconnect.Location")));
			this.m_btnDisconnect.Name = "m_btnDisconnect";
			this.m_btnDisconnect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnDisconnect.RightToLeft")));
			this.m_btnDisconnect.Selected = false;
			this.m_btnDisconnect.Size = ((System.Drawing.Size)(resources.GetObject("m_btnDisconnect.Size")));
			this.m_btnDisconnect.TabIndex = ((int)(resources.GetObject("m_btnDisconnect.TabIndex")));
			this.m_btnDisconnect.Text = resources.GetString("m_btnDisconnect.Text");
			this.m_btnDisconnect.TextCentered = ((bool)(resources.GetObject("m_btnDisconnect.TextCentered")));
			this.m_btnDisconnect.TextXOffset = ((int)(resources.GetObject("m_btnDisconnect.TextXOffset")));
			this.m_btnDisconnect.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_btnDisconnect.Visible = ((bool)(resources.GetObject("m_btnDisconnect.Visible")));
			this.m_btnDisconnect.AlraLioFontSize = AlraLio.UI.EFontSize.eLarge;
			this.m_btnDisconnect.AlraLioFontStyle = AlraLio.UI.EFontStyle.eRegular;
			this.m_btnDisconnect.AlraLioFontType = AlraLio.UI.EFontType.eEuro;
			this.m_btnDisconnect.Click += new System.EventHandler(this.OnDisconnect);
			// 
			// DlgHandheldConnection
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_btnCalibrate);
			this.Controls.Add(this.m_lblInstrumentName);
			this.Controls.Add(this.m_btnInstrumentName);
			this.Controls.Add(this.m_lblConnectThroughSerial);
			this.Controls.Add(this.m_lblConnectThroughInstrument);
			this.Controls.Add(this.m_btnConnect);
			this.Controls.Add(this.m_lstbxPorts);
			this.Controls.Add(this.m_btnConnectionSerial);
			this.Controls.Add(this.m_btnConnectionInstrument);
			this.Controls.Add(this.m_btnDisconnect);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "DlgHandheldConnection";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowHelpButton = true;
			this.SizeOfDialog = new System.Drawing.Size(856, 800);
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TitleText = "HANDHELD CONNECTION";
			this.Controls.SetChildIndex(this.m_btnCancel, 0);
			this.Controls.SetChildIndex(this.m_lblCancel, 0);
			this.Controls.SetChildIndex(this.m_btnDisconnect, 0);
			this.Controls.SetChildIndex(this.m_btnConnectionInstrument, 0);
			this.Controls.SetChildIndex(this.m_btnClose, 0);
			this.Controls.SetChildIndex(this.m_lblClose, 0);
			this.Controls.SetChildIndex(this.m_btnConnectionSerial, 0);
			this.Controls.SetChildIndex(this.m_lstbxPorts, 0);
			this.Controls.SetChildIndex(this.m_btnConnect, 0);
			this.Controls.SetChildIndex(this.m_lblConnectThroughInstrument, 0);
			this.Controls.SetChildIndex(this.m_lblConnectThroughSerial, 0);
			this.Controls.SetChildIndex(this.m_btnInstrumentName, 0);
			this.Controls.SetChildIndex(this.m_lblInstrumentName, 0);
			this.Controls.SetChildIndex(this.m_btnCalibrate, 0);
			this.ResumeLayout(false);

		}

		private void OnConnectInstrument(object sender, System.EventArgs e)
		{
			// The null check covers the case where no listener has been registered, since invoking
			// a null event would throw.
			if ( this.eThroughInstrument != null ) { this.eThroughInstrument(); }
		}

		private void OnConnectSerialPort(object sender, System.EventArgs e)
		{
			if ( this.eThroughSerialPort != null ) { this.eThroughSerialPort(); }
		}

		private void OnConnect(object sender, System.EventArgs e)
		{
			if ( this.eConnect != null ) { this.eConnect(); }
		}
		/// <summary>
		/// Public and virtual, unlike the other raisers, so a subclass can override how a port
		/// selection is reported. It is the target of the list's ListBoxItemSelected event.
		/// </summary>
		public virtual void FireComPortChanged(object sender, System.EventArgs e)
		{
			if ( this.eComPortChanged != null ) { this.eComPortChanged(); }
		}

			#region for close
		/// <summary>
		/// Only the close button's click is wired here, so closing the form by other means does not
		/// raise eCloseView.
		/// </summary>
		private void OnCloseCalled( object sender, System.EventArgs e)
		{
			if (this.eCloseView != null) { this.eCloseView(); }
		}

		private void OnCalibrate(object sender, System.EventArgs e)
		{
			if ( this.eCalibrate != null ) { this.eCalibrate(); }
		}

		private void OnDisconnect(object sender, System.EventArgs e)
		{
			if ( this.eDisconnect != null ) { this.eDisconnect(); }
		}

		/// <summary>
		/// These explicit implementations are reachable only through an IHandheldConnectionView
		/// reference. They forward to the form's own Close and ShowDialog, so the listener can
		/// close the dialog or show it modally without seeing the form type.
		/// </summary>
		void IHandheldConnectionView.Close()
		{
			this.Close();
		}

		DialogResult IHandheldConnectionView.ShowDialog(IWin32Window parent)
		{
			return this.ShowDialog( parent );
		}

		#endregion
		#endregion
		#endregion
	} // DlgHandheldConnection
} // ATSIICore.Connection.Handheld.UI
