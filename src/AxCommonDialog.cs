/*
 * Hosts the Windows Image Acquisition common dialog ActiveX control as a Windows Forms control,
 * created through AxHost from the CLSID given to the base constructor. Once the ActiveX object
 * exists, AttachInterfaces casts it to WIA.ICommonDialog and stores it in ocx. Each public method
 * checks that field and then forwards its arguments, in the same order, to the COM method of the
 * same name, returning its result unchanged. A call made before the interface is attached, or
 * after that cast has failed, throws InvalidActiveXStateException naming the member.
 */
namespace AxWIA
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Drawing.Design;

    [ClsidAttribute("{850d1d11-70f3-4be5-9a11-77aa6b2bb201}")]
    [DesignTimeVisibleAttribute(true)]
    public class AxCommonDialog : AxHost
    {
        /// <summary>
        /// Typed view of the hosted COM object, set only by AttachInterfaces; it stays null until
        /// then or if the cast there fails, and every method below checks it before use.
        /// </summary>
        private WIA.ICommonDialog ocx;
        
        /// <summary>
        /// Passes the same CLSID string as the ClsidAttribute on the class, so AxHost knows which
        /// ActiveX control to create.
        /// </summary>
        public AxCommonDialog() : 
                base("850d1d11-70f3-4be5-9a11-77aa6b2bb201")
        {
        }
        
        /// <summary>
        /// Because files is passed by ref, the caller's variable holds whatever value the COM
        /// method leaves in it when the call returns.
        /// </summary>
        virtual public void ShowPhotoPrintingWizard(ref object files)
        {
            // With no interface attached, this reports the member name and that it was a method
            // call, instead of letting the forwarding line fail with a NullReferenceException.
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowPhotoPrintingWizard", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowPhotoPrintingWizard(ref files);
        }
        
        /// <summary>
        /// The COM result comes back typed only as object; formatID and cancelError are forwarded
        /// as given, with no checks on this side.
        /// </summary>
        virtual public object ShowTransfer(WIA.Item item, [System.Runtime.InteropServices.Optional] string formatID, [System.Runtime.InteropServices.Optional] bool cancelError)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowTransfer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ShowTransfer(item, formatID, cancelError);
        }
        
        virtual public void ShowItemProperties(WIA.Item item, [System.Runtime.InteropServices.Optional] bool cancelError)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowItemProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowItemProperties(item, cancelError);
        }
        
        virtual public void ShowDeviceProperties(WIA.Device device, [System.Runtime.InteropServices.Optional] bool cancelError)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowDeviceProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowDeviceProperties(device, cancelError);
        }
        
        /// <summary>
        /// All six arguments pass straight through, and the WIA.Items collection returned is the
        /// one produced on the COM side.
        /// </summary>
        virtual public WIA.Items ShowSelectItems(WIA.Device device, [System.Runtime.InteropServices.Optional] WIA.WiaImageIntent intent, [System.Runtime.InteropServices.Optional] WIA.WiaImageBias bias, [System.Runtime.InteropServices.Optional] bool singleSelect, [System.Runtime.InteropServices.Optional] bool useCommonUI, [System.Runtime.InteropServices.Optional] bool cancelError)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowSelectItems", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ShowSelectItems(device, intent, bias, singleSelect, useCommonUI, cancelError);
        }
        
        virtual public WIA.Device ShowSelectDevice([System.Runtime.InteropServices.Optional] WIA.WiaDeviceType deviceType, [System.Runtime.InteropServices.Optional] bool alwaysSelectDevice, [System.Runtime.InteropServices.Optional] bool cancelError)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowSelectDevice", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ShowSelectDevice(deviceType, alwaysSelectDevice, cancelError);
        }
        
        virtual public WIA.ImageFile ShowAcquireImage([System.Runtime.InteropServices.Optional] WIA.WiaDeviceType deviceType, [System.Runtime.InteropServices.Optional] WIA.WiaImageIntent intent, [System.Runtime.InteropServices.Optional] WIA.WiaImageBias bias, [System.Runtime.InteropServices.Optional] string formatID, [System.Runtime.InteropServices.Optional] bool alwaysSelectDevice, [System.Runtime.InteropServices.Optional] bool useCommonUI, [System.Runtime.InteropServices.Optional] bool cancelError)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowAcquireImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ShowAcquireImage(deviceType, intent, bias, formatID, alwaysSelectDevice, useCommonUI, cancelError);
        }
        
        virtual public object ShowAcquisitionWizard(WIA.Device device)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowAcquisitionWizard", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ShowAcquisitionWizard(device);
        }
        
        /// <summary>
        /// AxHost calls this once it has the ActiveX object. A failed cast is absorbed here,
        /// leaving ocx null, so the failure shows up later as InvalidActiveXStateException from
        /// whichever member is called.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((WIA.ICommonDialog)(this.GetOcx()));
            }
            catch (Exception)
            {
            }
        }
    }
}
