/*
 * Holds one HidSharp stream to the device matching VendorId and ProductId. CheckDevicePresent
 * opens that stream, so it must run before usbhid_write or usbhid_read.
 */
using HidSharp;

namespace UsbLibrary
{
    public class UsbHidPort
    {
        HidStream stream;
        public int VendorId { get; set; }
        public int ProductId { get; set; }
        public HidDevice SpecifiedDevice { get; private set; }

        public void CheckDevicePresent()
        {
            HidDevice device = DeviceList.Local.GetHidDeviceOrNull(VendorId, ProductId);
            // The same device keeps its open stream; a device gone or replaced closes it.
            if (device == SpecifiedDevice)
            {
                return;
            }
            stream?.Close();
            // A failed TryOpen leaves SpecifiedDevice null, so the next check sees a difference
            // and tries again.
            SpecifiedDevice = device != null && device.TryOpen(out stream) ? device : null;
        }
        public void usbhid_write(byte[] d, int len)
        {
            stream.Write(d, 0, len);
        }
        public void usbhid_read(byte[] d, int len)
        {
            stream.Read(d, 0, len);
        }
    }
}
