/*
 * Base class that subclasses override to receive key and sensor callbacks from the device object
 * shared through SpaceBallFactory. Activate registers this instance with that object and
 * Deactivate removes it, and the subscribed flag makes repeated calls do nothing. Dispose
 * deactivates once.
 */
using System;
using System.Runtime.InteropServices;
using DXP;

namespace Melnotro.Edp.Classes.Utils {
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpaceBallListener : RT_SpaceBall.ISpaceBallListener, IDisposable {
        private bool disposed;
        private bool subscribed;

        public void Dispose() {
            if (disposed) return;
            disposed = true;

            Deactivate();
        }

        public void Activate() {
            if (subscribed) return;

            var sp = SpaceBallFactory.GetSpaceBall();
            sp?.AddListener(this);
            // The flag is set even when no device object was found, so a later Deactivate still
            // goes through the factory.
            subscribed = true;
        }

        public void Deactivate() {
            if (!subscribed) return;

            var sp = SpaceBallFactory.GetSpaceBall();
            sp?.RemoveListener(this);
            subscribed = false;
        }

        public virtual void DoKeyDown(int keyCode) { }

        public virtual void DoKeyUp(int keyCode) { }

        public virtual void DoSensorInput([In] RT_SpaceBall.TSpaceBallVector translation,
            [In] RT_SpaceBall.TSpaceBallVector axis, float angle) { }
    }
}
