/*
 * Wraps a USB HID port to find a device by vendor and product id and to read or write its EEPROM
 * one address at a time. The constructor only stores the ids. FindAndOpenHID copies them onto the
 * port before checking for the device, so it must run before checkHidExist or any EEPROM call.
 * Each EEPROM call builds a 9-byte report under one shared lock, so a request and its reply read
 * stay paired across threads.
 */
using UsbLibrary;
namespace AS7100A_Patch_Download_Tool
{
    class HID_datarw
    {
        UsbLibrary.UsbHidPort usb;
        int vid, pid;
        /// <summary>
        /// Command codes sent in report byte 1.
        /// </summary>
        private const byte HIDCMD_READ_EEPROM = 0xE5, HIDCMD_WRITE_EEPROM = 0xE6;
        /// <summary>
        /// Shared by all three EEPROM methods so their reports never interleave.
        /// </summary>
        object locker = new object();
        public HID_datarw(int vid, int pid)
        {            
            usb = new UsbLibrary.UsbHidPort();
            this.vid = vid; this.pid = pid;
        }
        public bool FindAndOpenHID()
        {
            usb.ProductId = pid;
            usb.VendorId = vid;

            /* Find the specified device */
            usb.CheckDevicePresent();
            if (usb.SpecifiedDevice == null)
            {                
                return false;
            }
            return true;
        }
        /// <summary>
        /// Relies on the ids already set on the port by FindAndOpenHID.
        /// </summary>
        public bool checkHidExist()
        {
            usb.CheckDevicePresent();
            if (usb.SpecifiedDevice == null)
            {
                return false;
            }
            return true;
        }

        public byte eeprom_read(ushort addr, byte eeprom_type) 
        {
            lock (locker)
            {
                byte[] d = new byte[9];
                d[0] = 0; //cmd reserved
                d[1] = HIDCMD_READ_EEPROM;
                // The address is sent high byte first: 0x1234 gives d[2]=0x12 and d[3]=0x34.
                d[2] = (byte)((addr >> 8) & 0xFF);
                d[3] = (byte)(addr & 0xFF);
                d[8] = eeprom_type;//0=intenal 1=external
                usb.usbhid_write(d, 9);
                // The reply is read into the same buffer, so d[4] below comes from the reply.
                usb.usbhid_read(d, 9);
                return d[4];
            }
            
        }
        public byte[] eeprom_read_n(ushort addr, byte eeprom_type)
        {
            lock (locker)
            {
                byte[] d = new byte[9];
                d[0] = 0; //cmd reserved
                d[1] = HIDCMD_READ_EEPROM;
                d[2] = (byte)((addr >> 8) & 0xFF);
                d[3] = (byte)(addr & 0xFF);
                d[8] = eeprom_type;//0=intenal 1=external
                usb.usbhid_write(d, 9);
                usb.usbhid_read(d, 9);
                // Returns bytes 4 to 8 of the reply buffer.
                return new byte[]{d[4], d[5],d[6], d[7],d[8] }; 
            }
        }
        public void eeprom_write(ushort addr, byte xdata_value, byte eeprom_type) 
        {
            lock (locker)
            {
                byte[] d = new byte[9];
                d[0] = 0; //cmd reserved
                d[1] = HIDCMD_WRITE_EEPROM;
                d[2] = (byte)((addr >> 8) & 0xFF);
                d[3] = (byte)(addr & 0xFF);
                d[4] = xdata_value;
                d[8] = eeprom_type;//0=intenal 1=external
                // No read follows, so no reply is taken from the device.
                usb.usbhid_write(d, 9);
            }
            
        }

    }
}
