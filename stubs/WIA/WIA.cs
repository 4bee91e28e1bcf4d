// Stand-in for WIA's interop assembly, which only Windows has (it comes from WIA's type library).
// It declares only the types and members that src/ calls, in the form src/ calls them.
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
    }

    public class Item
    {
    }

    public class Items
    {
    }

    public class ImageFile
    {
    }

    public class DeviceInfos
    {
    }

    public enum WiaDeviceType
    {
    }

    public enum WiaImageIntent
    {
    }

    public enum WiaImageBias
    {
    }
}
