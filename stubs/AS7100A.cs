// A stand-in for the AS7100A on the USB bus, with its two EEPROMs.
using System;
using System.IO;
using HidSharp;

public class AS7100A : HidDevice
{
    byte[][] eeprom = { new byte[65536], new byte[65536] };

    public override int VendorID => 0x1234;
    public override int ProductID => 0x7100;
    public override int ReleaseNumberBcd { get; }
    public override string DevicePath { get; }
    public override string GetFileSystemName() => DevicePath;
    public override int GetMaxInputReportLength() => 9;
    public override int GetMaxOutputReportLength() => 9;
    public override int GetMaxFeatureReportLength() => 9;

    protected override DeviceStream OpenDeviceDirectly(OpenConfiguration config) => new Stream(this);

    class Stream : HidStream
    {
        AS7100A device;
        byte[] reply = new byte[9];
        public Stream(AS7100A device) : base(device)
        {
            this.device = device;
        }
        public override int ReadTimeout { get; set; }
        public override int WriteTimeout { get; set; }
        /// <summary>
        /// These send and fetch nothing, unlike HidSharp, where they exchange feature reports with
        /// the device.
        /// </summary>
        public override void GetFeature(byte[] d, int offset, int count) { }
        public override void SetFeature(byte[] d, int offset, int count) { }
        public override void Write(byte[] d, int offset, int count)
        {
            byte[] e = device.eeprom[d[8]];
            int addr = d[2] << 8 | d[3];
            if (d[1] == 0xE6)
                e[addr] = d[4];
            if (d[1] == 0xE5)
                for (int i = 0; i < 5; i++)
                    reply[4 + i] = e[(addr + i) & 0xFFFF];
        }
        public override int Read(byte[] d, int offset, int count)
        {
            // Returns the last reply at once instead of waiting for an input report as HidSharp
            // does.
            reply.CopyTo(d, offset);
            return 9;
        }
    }

    // DeviceList.Local then holds this device alone, or none.
    public static void Plug(AS7100A device)
    {
        FilteredDeviceList list = new FilteredDeviceList();
        if (device != null)
            list.Add(device);
        typeof(DeviceList).GetProperty("Local").SetValue(null, list);
    }

    public static void Main(string[] args)
    {
        Plug(new AS7100A());
        AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AS7100A_Patch_Download_Tool.exe"), args);
    }
}
