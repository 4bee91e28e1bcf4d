// Stand-ins for WIA's objects, which only Windows has: each plays the object that COM creates
// for one control, over devices that its caller gives it. No window is ever shown; the
// stand-in's user always picks the first match and cancels when nothing matches.
namespace WIA
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    public class DeviceManagerStandIn : IDeviceManager
    {
        private readonly List<Tuple<string, string>> registrations = new List<Tuple<string, string>>();

        private readonly List<_IDeviceManagerEvents> sinks = new List<_IDeviceManagerEvents>();

        public DeviceManagerStandIn(DeviceInfos devices)
        {
            this.DeviceInfos = devices;
        }

        public DeviceInfos DeviceInfos { get; }

        /// <summary>
        /// Each registration's six values, in the order RegisterPersistentEvent takes them.
        /// </summary>
        public List<string[]> PersistentEvents { get; } = new List<string[]>();

        /// <summary>
        /// A null deviceID, what an omitted one arrives as, means every device.
        /// </summary>
        public void RegisterEvent(string eventID, string deviceID)
        {
            this.registrations.Add(Tuple.Create(eventID, deviceID));
        }

        public void UnregisterEvent(string eventID, string deviceID)
        {
            this.registrations.Remove(Tuple.Create(eventID, deviceID));
        }

        public void RegisterPersistentEvent(string command, string name, string description, string icon, string eventID, string deviceID)
        {
            this.PersistentEvents.Add(new string[] { command, name, description, icon, eventID, deviceID });
        }

        public void UnregisterPersistentEvent(string command, string name, string description, string icon, string eventID, string deviceID)
        {
            string[] values = new string[] { command, name, description, icon, eventID, deviceID };
            this.PersistentEvents.RemoveAll(registration => registration.SequenceEqual(values));
        }

        /// <summary>
        /// Connects an event sink, as a COM connection point does.
        /// </summary>
        public void Connect(_IDeviceManagerEvents sink)
        {
            this.sinks.Add(sink);
        }

        /// <summary>
        /// A device raises an event. It reaches the connected sinks only when it is registered for
        /// that device or for every device.
        /// </summary>
        public void RaiseEvent(string eventID, string deviceID, string itemID)
        {
            if ((this.registrations.Contains(Tuple.Create(eventID, deviceID)) || this.registrations.Contains(Tuple.Create(eventID, ((string)(null))))))
            {
                foreach (_IDeviceManagerEvents sink in this.sinks)
                {
                    sink.OnEvent(eventID, deviceID, itemID);
                }
            }
        }
    }

    public class CommonDialogStandIn : ICommonDialog
    {
        private readonly DeviceInfos devices;

        public CommonDialogStandIn(DeviceInfos devices)
        {
            this.devices = devices;
        }

        public Device ShowSelectDevice(WiaDeviceType deviceType, bool alwaysSelectDevice, bool cancelError)
        {
            foreach (Device device in this.devices)
            {
                if (((deviceType == WiaDeviceType.UnspecifiedDeviceType) || (device.Type == deviceType)))
                {
                    return device;
                }
            }
            if (cancelError)
            {
                throw new COMException("The user cancelled.");
            }
            return null;
        }

        public Items ShowSelectItems(Device device, WiaImageIntent intent, WiaImageBias bias, bool singleSelect, bool useCommonUI, bool cancelError)
        {
            Items items = new Items();
            items.AddRange((singleSelect ? device.Items.Take(1) : device.Items));
            return items;
        }

        public object ShowTransfer(Item item, string formatID, bool cancelError)
        {
            return new ImageFile(item, formatID);
        }

        public ImageFile ShowAcquireImage(WiaDeviceType deviceType, WiaImageIntent intent, WiaImageBias bias, string formatID, bool alwaysSelectDevice, bool useCommonUI, bool cancelError)
        {
            Device device = this.ShowSelectDevice(deviceType, alwaysSelectDevice, cancelError);
            if ((device == null))
            {
                return null;
            }
            Items items = this.ShowSelectItems(device, intent, bias, true, useCommonUI, cancelError);
            return ((ImageFile)(this.ShowTransfer(items[0], formatID, cancelError)));
        }

        public object ShowAcquisitionWizard(Device device)
        {
            return this.ShowTransfer(device.Items[0], null, false);
        }

        public void ShowDeviceProperties(Device device, bool cancelError)
        {
        }

        public void ShowItemProperties(Item item, bool cancelError)
        {
        }

        public void ShowPhotoPrintingWizard(ref object files)
        {
        }
    }

    public class VideoPreviewStandIn : IVideoPreview
    {
        public Device Device { get; set; }

        public bool Pause { get; set; }
    }
}
