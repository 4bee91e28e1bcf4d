// Stand-in for WIA's interop assembly, which only Windows has (it comes from WIA's type library).
// It declares the types and members that src/ calls, in the form src/ calls them, and what the
// stand-ins beside it need of Device, Item, Items, ImageFile and DeviceInfos.
namespace WIA
{
    public interface ICommonDialog
    {
        void ShowPhotoPrintingWizard(ref object files);
        object ShowTransfer(Item item, string formatID, bool cancelError);
        void ShowItemProperties(Item item, bool cancelError);
        void ShowDeviceProperties(Device device, bool cancelError);
        Items ShowSelectItems(Device device, WiaImageIntent intent, WiaImageBias bias, bool singleSelect, bool useCommonUI, bool cancelError);
        Device ShowSelectDevice(WiaDeviceType deviceType, bool alwaysSelectDevice, bool cancelError);
        ImageFile ShowAcquireImage(WiaDeviceType deviceType, WiaImageIntent intent, WiaImageBias bias, string formatID, bool alwaysSelectDevice, bool useCommonUI, bool cancelError);
        object ShowAcquisitionWizard(Device device);
    }

    public interface IDeviceManager
    {
        DeviceInfos DeviceInfos { get; }
        void RegisterEvent(string eventID, string deviceID);
        void UnregisterEvent(string eventID, string deviceID);
        void RegisterPersistentEvent(string command, string name, string description, string icon, string eventID, string deviceID);
        void UnregisterPersistentEvent(string command, string name, string description, string icon, string eventID, string deviceID);
    }

    public interface _IDeviceManagerEvents
    {
        void OnEvent(string eventID, string deviceID, string itemID);
    }

    public interface IVideoPreview
    {
        Device Device { get; set; }
        bool Pause { get; set; }
    }

    public class Device
    {
        public Device(string deviceID, WiaDeviceType type, params Item[] items)
        {
            this.DeviceID = deviceID;
            this.Type = type;
            this.Items = new Items();
            this.Items.AddRange(items);
        }

        public string DeviceID { get; }

        public WiaDeviceType Type { get; }

        public Items Items { get; }
    }

    public class Item
    {
        public Item(string itemID)
        {
            this.ItemID = itemID;
        }

        public string ItemID { get; }
    }

    public class Items : System.Collections.Generic.List<Item>
    {
    }

    /// <summary>
    /// Carries the item it was transferred from, so a caller can see what came back.
    /// </summary>
    public class ImageFile
    {
        public ImageFile(Item item, string formatID)
        {
            this.Item = item;
            this.FormatID = formatID;
        }

        public Item Item { get; }

        public string FormatID { get; }
    }

    public class DeviceInfos : System.Collections.Generic.List<Device>
    {
    }

    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3,
    }

    public enum WiaImageIntent
    {
    }

    public enum WiaImageBias
    {
    }
}
