/*
 * Checks HLSL effect source against Direct3D 10 and 10.1 by building an Effect on a device and
 * noting only whether that throws. An exception message becomes the text that FeedbackParser
 * parses, and success yields null. The device is created on first use and then kept for the
 * lifetime of this instance.
 */
using System;
using System.Collections.Generic;
using SlimDX.Direct3D10;

namespace HlslCompiler
{
    class Compiler10: ICompiler
    {
        /// <summary>
        /// Backing field for Device; it is null until the first compile asks for it.
        /// </summary>
        Device _device;
        private Device Device
        {
            // The device is created only once, on first access, and every later compile reuses it.
            get { return _device ?? (_device = new Device(DeviceCreationFlags.None)); }
        }
        public List<Feedback> Compile(string code, CompilerSettings settings)
        {
            string feedback = GetFeedback(code, settings);
            if (feedback == null)
            {
                // the code compiled correctly.
                return null;
            }

            return FeedbackParser.Parse(feedback);
        }

        private string GetFeedback(string code, CompilerSettings settings)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(code))
                {
                    throw new Exception("There is no code to compile.");
                }
                // Only whether this throws matters, so the effect built is released at once;
                // settings.EntryPoint is not used on this path.
                Effect.FromString(Device, code, settings.Profile, settings.ShaderFlags, settings.EffectFlags).Dispose();
            }
            catch (Exception compileException)
            {
                // An empty exception message is replaced with fixed text so that a failure is
                // never reported as null, which means success.
                if (string.IsNullOrWhiteSpace(compileException.Message))
                {
                    return "Unspecified compilation error.";
                }
                else
                {
                    return compileException.Message;
                }
            }

            return null;
        }
    }
}
