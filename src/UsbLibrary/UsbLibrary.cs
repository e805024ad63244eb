/*
 * Declares delegate signatures and empty event-argument types for send and receive notifications
 * in the USB library.
 */
using System;
using System.Windows.Forms;

namespace UsbLibrary
{
    public delegate void DataSendEventHandler(object sender, DataSendEventArgs args);

    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

    public class DataSendEventArgs : EventArgs { }

    public class DataRecievedEventArgs : EventArgs { }
}
