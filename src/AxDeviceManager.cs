/*
 * Hosts the WIA device manager ActiveX control, forwards its DeviceInfos property and
 * event-registration methods to WIA.IDeviceManager, and relays its COM events to the .NET OnEvent
 * event. AttachInterfaces stores the interface in ocx. CreateSink then connects an
 * AxDeviceManagerEventMulticaster to it for _IDeviceManagerEvents, and DetachSink drops that
 * connection. When COM fires an event, the multicaster wraps the three identifier strings in an
 * event object and calls RaiseOnOnEvent, which invokes the subscribed handlers with the control as
 * sender.
 */
namespace AxWIA
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Drawing.Design;

    [ClsidAttribute("{e1c5d730-7e97-4d8a-9e42-bbae87c2059f}")]
    [DefaultEvent("OnEvent")]
    [DesignTimeVisibleAttribute(true)]
    public class AxDeviceManager : AxHost
    {
        /// <summary>
        /// Set by AttachInterfaces. It is read by DeviceInfos and the registration methods, and by
        /// CreateSink, which uses it as the connection-point source.
        /// </summary>
        private WIA.IDeviceManager ocx;
        
        /// <summary>
        /// Held in a field, which keeps the sink referenced for as long as this control is.
        /// </summary>
        private AxDeviceManagerEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Connection made in CreateSink, which DetachSink uses to disconnect the sink.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Delegate chain behind the OnEvent event; null while no handler is subscribed.
        /// </summary>
        private _IDeviceManagerEvents_OnEventEventHandler onEventHandler;
        
        public AxDeviceManager() : 
                base("e1c5d730-7e97-4d8a-9e42-bbae87c2059f")
        {
        }
        
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [BrowsableAttribute(false)]
        [DispId(1)]
        virtual public WIA.DeviceInfos DeviceInfos
        {
            get 
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DeviceInfos", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DeviceInfos;
            }
        }
        
        public event _IDeviceManagerEvents_OnEventEventHandler OnEvent
        {
            // Synchronized locks these accessors on this instance, so concurrent add and remove
            // calls cannot lose an update to the combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onEventHandler = ((_IDeviceManagerEvents_OnEventEventHandler)(System.Delegate.Combine(this.onEventHandler, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onEventHandler = ((_IDeviceManagerEvents_OnEventEventHandler)(System.Delegate.Remove(this.onEventHandler, value)));
            }
        }
        
        virtual public void UnregisterPersistentEvent(string command, string name, string description, string icon, string eventID, [System.Runtime.InteropServices.Optional] string deviceID)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("UnregisterPersistentEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.UnregisterPersistentEvent(command, name, description, icon, eventID, deviceID);
        }
        
        virtual public void RegisterPersistentEvent(string command, string name, string description, string icon, string eventID, [System.Runtime.InteropServices.Optional] string deviceID)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RegisterPersistentEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RegisterPersistentEvent(command, name, description, icon, eventID, deviceID);
        }
        
        virtual public void UnregisterEvent(string eventID, [System.Runtime.InteropServices.Optional] string deviceID)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("UnregisterEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.UnregisterEvent(eventID, deviceID);
        }
        
        /// <summary>
        /// Forwards the registration to COM; notifications reach the OnEvent event only through the
        /// sink connected in CreateSink.
        /// </summary>
        virtual public void RegisterEvent(string eventID, [System.Runtime.InteropServices.Optional] string deviceID)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RegisterEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RegisterEvent(eventID, deviceID);
        }
        /// <summary>
        /// CreateSink uses ocx, so it depends on AttachInterfaces having run first. Any failure is
        /// absorbed, and in that case no events are delivered.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxDeviceManagerEventMulticaster(this);
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(WIA._IDeviceManagerEvents));
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Any exception here is absorbed, including the one raised when CreateSink never set the
        /// cookie.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }
        
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((WIA.IDeviceManager)(this.GetOcx()));
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Handlers run on whatever thread COM delivers on.
        /// </summary>
        internal void RaiseOnOnEvent(object sender, _IDeviceManagerEvents_OnEventEvent e)
        {
            // Copying the field to a local means that a handler removed on another thread between
            // the null check and the call cannot make the invocation hit null.
            _IDeviceManagerEvents_OnEventEventHandler handler = this.onEventHandler;
            if ((handler != null))
            {
                handler(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Carries the three identifier strings of one COM event to .NET handlers; the constructor
    /// stores them as passed, nulls included.
    /// </summary>
    public class _IDeviceManagerEvents_OnEventEvent
    {
        public string eventID;
        
        public string deviceID;
        
        public string itemID;
        
        public _IDeviceManagerEvents_OnEventEvent(string eventID, string deviceID, string itemID)
        {
            this.eventID = eventID;
            this.deviceID = deviceID;
            this.itemID = itemID;
        }
    }
    
    public class AxDeviceManagerEventMulticaster : WIA._IDeviceManagerEvents
    {
        private AxDeviceManager parent;
        
        public AxDeviceManagerEventMulticaster(AxDeviceManager parent)
        {
            this.parent = parent;
        }
        
        /// <summary>
        /// COM calls this for each device-manager event. It packages the identifiers and passes the
        /// owning control, not this sink, as the sender.
        /// </summary>
        virtual public void OnEvent(string eventID, string deviceID, string itemID)
        {
            _IDeviceManagerEvents_OnEventEvent e = new _IDeviceManagerEvents_OnEventEvent(eventID, deviceID, itemID);

            this.parent.RaiseOnOnEvent(this.parent, e);
        }
    }
    
    public delegate void _IDeviceManagerEvents_OnEventEventHandler(object sender, _IDeviceManagerEvents_OnEventEvent e);
}
