/*
 * Hosts the WIA video preview ActiveX control as a Windows Forms control. Its Device and Pause
 * properties read and write straight through to WIA.IVideoPreview, which AttachInterfaces stores
 * in ocx. Either property throws InvalidActiveXStateException while no interface is attached.
 */
namespace AxWIA
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Drawing.Design;

    [ClsidAttribute("{0b5f2cc8-5e1e-44f9-899b-3b789705afca}")]
    [DesignTimeVisibleAttribute(true)]
    public class AxVideoPreview : AxHost
    {
        private WIA.IVideoPreview ocx;
        
        public AxVideoPreview() : 
                base("0b5f2cc8-5e1e-44f9-899b-3b789705afca")
        {
        }
        
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [BrowsableAttribute(false)]
        [DispId(1)]
        virtual public WIA.Device Device
        {
            get 
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Device", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Device;
            }
            // The setter forwards the value unchanged. With no interface attached it throws with
            // PropertySet rather than PropertyGet, so the error shows which kind of access failed.
            set 
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Device", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Device = value;
            }
        }
        
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [BrowsableAttribute(false)]
        [DispId(2)]
        virtual public bool Pause
        {
            get 
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Pause;
            }
            set 
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Pause = value;
            }
        }
        
        /// <summary>
        /// A failed cast is absorbed here, leaving ocx null, so both properties then throw on every
        /// access.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((WIA.IVideoPreview)(this.GetOcx()));
            }
            catch (Exception)
            {
            }
        }
    }
}
