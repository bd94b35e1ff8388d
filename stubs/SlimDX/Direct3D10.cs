// Part of the SlimDX stand-in (see README): Direct3D 10's device and effect compiler. The device
// is a plain stand-in that holds nothing.
using SlimDX.D3DCompiler;

namespace SlimDX.Direct3D10
{
    public enum DeviceCreationFlags
    {
        None = 0,
    }

    public class Device
    {
        public Device(DeviceCreationFlags flags)
        {
        }
    }

    /// <summary>
    /// An effect built on the device; the stand-in's holds nothing to release.
    /// </summary>
    public class Effect : System.IDisposable
    {
        /// <summary>
        /// Throws an exception carrying the compiler's message when the effect source has a fault.
        /// </summary>
        public static Effect FromString(Device device, string source, string profile, ShaderFlags shaderFlags, EffectFlags effectFlags)
        {
            SourceCheck.ThrowOnFault(source, null);
            return new Effect();
        }

        public void Dispose()
        {
        }
    }
}
