// Stand-in for COM activation, which this machine lacks: on Windows, COM creates a control's
// object when its window is created and AxHost attaches it. Mono's AxHost never does.
namespace WIA
{
    using System.Reflection;
    using System.Windows.Forms;

    public static class ComActivation
    {
        /// <summary>
        /// Hands the control the object COM would create for it and lets the control attach it as
        /// AxHost does: sets AxHost's field instance, which GetOcx returns, and runs the control's
        /// AttachInterfaces. CreateSink is not run, since Mono's ConnectionPointCookie throws and
        /// its finalizer then ends the process: connect events with DeviceManagerStandIn.Connect.
        /// </summary>
        public static void Attach(AxHost control, object ocx)
        {
            typeof(AxHost).GetField("instance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, ocx);
            control.GetType().GetMethod("AttachInterfaces", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
        }
    }
}
