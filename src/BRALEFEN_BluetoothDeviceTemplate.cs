/*
 * A Bluetooth device reported by the native proxy: its name and its address, which is also the
 * id of the player on that device.
 */
public class BRALEFEN_BluetoothDeviceTemplate
{
	public string name;
	public string address;

	public BRALEFEN_BluetoothDeviceTemplate(string name, string address)
	{
		this.name = name;
		this.address = address;
	}
}
