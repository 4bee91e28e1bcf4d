// Runs each job of the three controls once on the stand-in WIA in stubs/WIA.
namespace AxWIA.Example
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using WIA;

    public static class Program
    {
        public static void Main()
        {
            // The two devices have different types, so each ShowSelectDevice or ShowAcquireImage
            // call below picks its device by type. The device list order (scanner, then camera)
            // decides which device is found first.
            Device scanner = new Device("scanner", WiaDeviceType.ScannerDeviceType, new Item("page1"), new Item("page2"));
            Device camera = new Device("camera", WiaDeviceType.CameraDeviceType, new Item("photo1"), new Item("photo2"));
            DeviceInfos devices = new DeviceInfos { scanner, camera };
            AxCommonDialog dialog = new AxCommonDialog();
            AxDeviceManager axManager = new AxDeviceManager();
            AxVideoPreview preview = new AxVideoPreview();

            try
            {
                // The dialog has no object yet, so this call throws InvalidActiveXStateException
                // and prints its message instead of returning a device.
                dialog.ShowSelectDevice();
            }
            catch (AxHost.InvalidActiveXStateException e)
            {
                Console.WriteLine("Before attaching: " + e.Message);
            }
            // Kept as a local so the example can reach RaiseEvent and PersistentEvents, which the
            // control does not expose.
            DeviceManagerStandIn manager = new DeviceManagerStandIn(devices);
            ComActivation.Attach(dialog, new CommonDialogStandIn(devices));
            ComActivation.Attach(axManager, manager);
            ComActivation.Attach(preview, new VideoPreviewStandIn());
            // Without this sink, RaiseEvent would find nothing to call and the handler added below
            // would never print.
            manager.Connect(new AxDeviceManagerEventMulticaster(axManager));

            // The scanner is the first scanner-type device and singleSelect keeps only page1, so
            // this prints "Acquired page1 as bmp".
            ImageFile image = dialog.ShowAcquireImage(WiaDeviceType.ScannerDeviceType, formatID: "bmp");
            Console.WriteLine("1. Acquired " + image.Item.ItemID + " as " + image.FormatID);

            Device device = dialog.ShowSelectDevice(WiaDeviceType.CameraDeviceType);
            Items items = dialog.ShowSelectItems(device, singleSelect: true);
            // The camera's single selection is photo1, which is transferred as "jpg".
            image = ((ImageFile)(dialog.ShowTransfer(items[0], "jpg")));
            Console.WriteLine("2. Selected " + device.DeviceID + ", item " + items[0].ItemID + ", transferred as " + image.FormatID);

            dialog.ShowDeviceProperties(scanner);
            dialog.ShowItemProperties(scanner.Items[0]);
            Console.WriteLine("3. Showed the properties of " + scanner.DeviceID + " and " + scanner.Items[0].ItemID);

            // The wizard transfers camera.Items[0] with a null format, so the image's Item is
            // photo1.
            image = ((ImageFile)(dialog.ShowAcquisitionWizard(camera)));
            object files = "photo1.jpg";
            // The printing wizard leaves files unchanged, so "photo1.jpg" is printed.
            dialog.ShowPhotoPrintingWizard(ref files);
            Console.WriteLine("4. Wizard acquired " + image.Item.ItemID + "; printing wizard shown for " + files);

            // Lists the IDs in list order: "scanner, camera".
            Console.WriteLine("5. Devices: " + string.Join(", ", axManager.DeviceInfos.Select(info => info.DeviceID)));

            axManager.OnEvent += (sender, e) => Console.WriteLine("6. OnEvent from " + sender.GetType().Name + ": " + e.eventID + " " + e.deviceID + " " + e.itemID);
            axManager.RegisterEvent("ItemCreated");
            manager.RaiseEvent("ItemCreated", "camera", "photo3");
            axManager.UnregisterEvent("ItemCreated");
            // The unregister above removed the only matching entry, so photo4 prints nothing.
            // List.Remove drops only one equal entry, so registering twice would need two
            // unregisters.
            manager.RaiseEvent("ItemCreated", "camera", "photo4");

            axManager.RegisterPersistentEvent("scan.exe", "Scan", "Scans a page", "scan.ico", "ScanButton", "scanner");
            Console.WriteLine("7. Persistent registration: " + string.Join(" | ", manager.PersistentEvents[0]));
            // Removal needs all six values equal, in the same order, so the count printed is 0.
            axManager.UnregisterPersistentEvent("scan.exe", "Scan", "Scans a page", "scan.ico", "ScanButton", "scanner");
            Console.WriteLine("   after unregistering: " + manager.PersistentEvents.Count + " registrations");

            // Both values are stored on VideoPreviewStandIn and read back as set.
            preview.Device = camera;
            preview.Pause = true;
            Console.WriteLine("8. Preview of " + preview.Device.DeviceID + ", paused: " + preview.Pause);
        }
    }
}
