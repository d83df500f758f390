using System.Windows.Forms;
using AlraLio.Utility;

namespace ATSIICore.Connection.Handheld
{
	/// <summary>
	/// The handheld connection dialog, as its presenter drives it.
	/// </summary>
	public interface IHandheldConnectionView
	{
		/// <summary>
		/// The presenter only pushes enable and selection state into the view; it reads back just
		/// the instrument name and the selected port index.
		/// </summary>
		void AddConnectHandler(GenericEventHandler ev);
		void AddThroughInstrumentHandler(GenericEventHandler ev);
		void AddThroughSerialPortHandler(GenericEventHandler ev);
		void AddCloseHandler(GenericEventHandler ev);
		void AddCalibrateHandler(GenericEventHandler ev);
		void AddComPortChangedHandler(GenericEventHandler ev);
		void AddDisconnectHandler(GenericEventHandler ev);

		bool EnabledInstrumentNameLabel { set; }
		bool EnabledInstrumentNameEdit { set; }
		bool EnabledSerialPortListBox { set; }
		bool EnabledConnectBtn { set; }
		bool EnabledCalibrateBtn { set; }
		bool EnabledDisconnectBtn { set; }
		bool SelectedThroughInstrumentBtn { set; }
		bool SelectedThroughInstrumentEnabled { set; }
		bool SelectedThroughSerialEnabled { set; }
		bool SelectedConnectButton { set; }
		bool SelectedDisconnectButton { set; }
		bool SelectedCalibrateButton { set; }
		bool SelectedThroughSerialPortBtn { set; }
		string InstrumentName { get; set; }

		/// <summary>
		/// A new list of ports; the index passed to SetSelectedComPortIndex points into the list
		/// last given here.
		/// </summary>
		void SetAvailableComPorts(string[] strComPorts);
		void SetSelectedComPortIndex(int iIndex);
		int GetSelectedComPortIndex();

		void Close();
		DialogResult ShowDialog(IWin32Window parent);
	}
}
