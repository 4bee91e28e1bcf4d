namespace AxWIA.Tests
{
    using System.Windows.Forms;
    using Xunit;

    public class ControlTests
    {
        [Fact]
        public void ControlsThatNeverAttachedThrowInvalidActiveXState()
        {
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxCommonDialog().ShowSelectDevice());
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxDeviceManager().DeviceInfos);
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxVideoPreview().Pause = true);
        }
    }
}
