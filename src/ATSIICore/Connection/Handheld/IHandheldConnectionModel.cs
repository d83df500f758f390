namespace ATSIICore.Connection.Handheld
{
	/// <summary>
	/// State of the handheld connection dialog: the ports, the chosen way of connecting, and the
	/// connection itself.
	/// </summary>
	public interface IHandheldConnectionModel
	{
		string[] GetAvailableComPorts();
		int GetSelectedPort();
		void SetSelectedComPort(int iSelectedIndex);
		void SetConnectedThroughInstrument(bool bConnectedThroughInstrument);
		bool GetConnectedThroughInstrument();
		string GetInstrumentName();
		void SetInstrumentName(string strInstrumentName);
		void ConnectThroughInstrument();
		void ConnectThroughComPort();
		void Disconnect();
		bool IsAvailablePort();
		bool IsDeviceConnected { get; }
		string LastConnectedPortName { get; }
	}
}
