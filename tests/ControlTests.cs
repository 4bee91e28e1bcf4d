/*
 * Checks through xUnit that each Ax control passes its calls to the object given to it by
 * ComActivation.Attach, with CommonDialogStandIn, DeviceManagerStandIn and VideoPreviewStandIn
 * working over one scanner and one camera. xUnit makes a new instance for each test, so every test
 * starts with the constructor's setup already done: the manager is attached to axManager, a
 * multicaster is connected to it, and a handler records into received. Dialog() attaches a new
 * dialog on each call. Results are compared by reference with the shared Device and Item objects,
 * so the tests see which object came back, not just one equal to it.
 */
namespace AxWIA.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using WIA;
    using Xunit;

    public class ControlTests
    {
        /// <summary>
        /// Two items make ShowSelectItems return different counts with and without singleSelect (2
        /// against 1). The camera has only photo1.
        /// </summary>
        private readonly Device scanner = new Device("scanner", WiaDeviceType.ScannerDeviceType, new Item("page1"), new Item("page2"));

        private readonly Device camera = new Device("camera", WiaDeviceType.CameraDeviceType, new Item("photo1"));

        private readonly DeviceInfos devices;

        private readonly DeviceManagerStandIn manager;

        private readonly AxDeviceManager axManager = new AxDeviceManager();

        /// <summary>
        /// Holds the arguments of each OnEvent that reached axManager. The event tests expect
        /// exactly one entry or none.
        /// </summary>
        private readonly List<_IDeviceManagerEvents_OnEventEvent> received = new List<_IDeviceManagerEvents_OnEventEvent>();

        public ControlTests()
        {
            // The order matters. ShowSelectDevice returns the first device of a matching type, and
            // ListDevices expects "scanner" and then "camera".
            this.devices = new DeviceInfos { this.scanner, this.camera };
            this.manager = new DeviceManagerStandIn(this.devices);
            ComActivation.Attach(this.axManager, this.manager);
            // Without this sink, RaiseEvent has nothing to call, and ReceiveRegisteredDeviceEvent
            // would find received empty.
            this.manager.Connect(new AxDeviceManagerEventMulticaster(this.axManager));
            this.axManager.OnEvent += (sender, e) =>
            {
                // The event's sender must be axManager itself, not the multicaster or the manager.
                Assert.Same(this.axManager, sender);
                this.received.Add(e);
            };
        }

        private AxCommonDialog Dialog()
        {
            AxCommonDialog dialog = new AxCommonDialog();
            ComActivation.Attach(dialog, new CommonDialogStandIn(this.devices));
            return dialog;
        }

        [Fact]
        public void ControlsThatNeverAttachedThrowInvalidActiveXState()
        {
            // Covers a method, a property get and a property set, one on each control type, with
            // none of the controls attached.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxCommonDialog().ShowSelectDevice());
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxDeviceManager().DeviceInfos);
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxVideoPreview().Pause = true);
        }

        [Fact]
        public void AttachingAnotherInterfaceLeavesTheControlUnattached()
        {
            AxVideoPreview preview = new AxVideoPreview();
            // CommonDialogStandIn does not implement IVideoPreview, so the preview has no usable
            // object and reading Device throws.
            ComActivation.Attach(preview, new CommonDialogStandIn(this.devices));
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => preview.Device);
        }

        [Fact]
        public void AcquireImageInOneCall()
        {
            // CameraDeviceType skips the scanner and matches the camera. The single-item selection
            // gives photo1, and "png" is passed through unchanged.
            ImageFile image = this.Dialog().ShowAcquireImage(WiaDeviceType.CameraDeviceType, formatID: "png");
            Assert.Same(this.camera.Items[0], image.Item);
            Assert.Equal("png", image.FormatID);
        }

        [Fact]
        public void AcquireImageWithNoMatchingDeviceIsCancelled()
        {
            AxCommonDialog dialog = this.Dialog();
            // No device is of video type. With cancelError left out the call returns null; with
            // true the same search throws COMException.
            Assert.Null(dialog.ShowAcquireImage(WiaDeviceType.VideoDeviceType));
            Assert.Throws<COMException>(() => dialog.ShowAcquireImage(WiaDeviceType.VideoDeviceType, cancelError: true));
        }

        [Fact]
        public void AcquireStepByStep()
        {
            AxCommonDialog dialog = this.Dialog();
            Device device = dialog.ShowSelectDevice(WiaDeviceType.ScannerDeviceType);
            Assert.Same(this.scanner, device);
            // Without singleSelect both pages come back. With it, Take(1) keeps only page1, so
            // Single() below succeeds.
            Assert.Equal(2, dialog.ShowSelectItems(device).Count);
            Items items = dialog.ShowSelectItems(device, singleSelect: true);
            ImageFile image = ((ImageFile)(dialog.ShowTransfer(items.Single(), "bmp")));
            Assert.Same(this.scanner.Items[0], image.Item);
            Assert.Equal("bmp", image.FormatID);
        }

        [Fact]
        public void ShowPropertyDialogs()
        {
            AxCommonDialog dialog = this.Dialog();
            dialog.ShowDeviceProperties(this.scanner);
            // The property dialogs do nothing. The check shows that the scanner's items keep their
            // IDs and their order.
            dialog.ShowItemProperties(this.scanner.Items[1], true);
            Assert.Equal(new[] { "page1", "page2" }, this.scanner.Items.Select(item => item.ItemID));
        }

        [Fact]
        public void RunWizards()
        {
            AxCommonDialog dialog = this.Dialog();
            // The wizard always transfers the device's first item.
            Assert.Same(this.camera.Items[0], ((ImageFile)(dialog.ShowAcquisitionWizard(this.camera))).Item);
            object files = "photo1.jpg";
            dialog.ShowPhotoPrintingWizard(ref files);
            // The value passed by ref comes back unchanged, because the printing wizard does not
            // assign it.
            Assert.Equal("photo1.jpg", files);
        }

        [Fact]
        public void ListDevices()
        {
            Assert.Equal(new[] { "scanner", "camera" }, this.axManager.DeviceInfos.Select(device => device.DeviceID));
        }

        [Fact]
        public void ReceiveRegisteredDeviceEvent()
        {
            // Registered for the camera only, so the raise below matches the (eventID, deviceID)
            // pair exactly.
            this.axManager.RegisterEvent("ItemCreated", "camera");
            this.manager.RaiseEvent("ItemCreated", "camera", "photo2");
            _IDeviceManagerEvents_OnEventEvent e = Assert.Single(this.received);
            // The arguments arrive in the order eventID, deviceID, itemID.
            Assert.Equal(new[] { "ItemCreated", "camera", "photo2" }, new[] { e.eventID, e.deviceID, e.itemID });
        }

        [Fact]
        public void EventsNeverRegisteredOrUnregisteredDoNotArrive()
        {
            // Registers for every device and then removes that same entry. The second raise below
            // uses an event that was never registered, so neither raise reaches the sink.
            this.axManager.RegisterEvent("ItemCreated");
            this.axManager.UnregisterEvent("ItemCreated");
            this.manager.RaiseEvent("ItemCreated", "scanner", "page3");
            this.manager.RaiseEvent("DeviceDisconnected", "scanner", null);
            Assert.Empty(this.received);
        }

        [Fact]
        public void RegisterAndUnregisterPersistentEvent()
        {
            string[] values = { "scan.exe", "Scan", "Scans a page", "scan.ico", "ScanButton", "scanner" };
            this.axManager.RegisterPersistentEvent(values[0], values[1], values[2], values[3], values[4], values[5]);
            // Assert.Single fails unless exactly one registration exists. Assert.Equal compares
            // the six strings in order.
            Assert.Equal(values, Assert.Single(this.manager.PersistentEvents));
            this.axManager.UnregisterPersistentEvent(values[0], values[1], values[2], values[3], values[4], values[5]);
            // RemoveAll matches only when all six values are equal in order, which here empties
            // the list.
            Assert.Empty(this.manager.PersistentEvents);
        }

        [Fact]
        public void PreviewDeviceVideo()
        {
            AxVideoPreview preview = new AxVideoPreview();
            ComActivation.Attach(preview, new VideoPreviewStandIn());
            // Both values only pass through VideoPreviewStandIn's auto-properties and are read
            // back unchanged.
            preview.Device = this.camera;
            preview.Pause = true;
            Assert.Same(this.camera, preview.Device);
            Assert.True(preview.Pause);
        }
    }
}
