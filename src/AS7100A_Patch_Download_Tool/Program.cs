/*
 * Parses a hex VID and PID from the arguments for HID_datarw and stops with a message if
 * FindAndOpenHID fails. It then reads console lines until end of input, first confirming with
 * checkHidExist that the device is still there. Each line becomes an EEPROM read, multi-byte read
 * or write, and read results are printed in hex.
 */
using System;

namespace AS7100A_Patch_Download_Tool
{
    class Program
    {
        // AS7100A_Patch_Download_Tool VID PID, then lines: read ADDR EEPROM, readn ADDR EEPROM, write ADDR VALUE EEPROM, all hex
        static void Main(string[] args)
        {
            HID_datarw hid = new HID_datarw(Convert.ToInt32(args[0], 16), Convert.ToInt32(args[1], 16));
            if (!hid.FindAndOpenHID())
            {
                Console.WriteLine("device not found");
                return;
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!hid.checkHidExist())
                {
                    Console.WriteLine("device removed");
                    return;
                }
                string[] a = line.Split(' ');
                // Parses field i as hex, so "1234" gives 0x1234. Each call casts the result down
                // to a ushort address or a byte. A missing field throws.
                Func<int, int> h = i => Convert.ToInt32(a[i], 16);
                if (a[0] == "read")
                    Console.WriteLine(hid.eeprom_read((ushort)h(1), (byte)h(2)).ToString("X2"));
                else if (a[0] == "readn")
                    Console.WriteLine(BitConverter.ToString(hid.eeprom_read_n((ushort)h(1), (byte)h(2))));
                else if (a[0] == "write")
                    hid.eeprom_write((ushort)h(1), (byte)h(2), (byte)h(3));
                else
                    Console.WriteLine("unknown command");
            }
        }
    }
}
