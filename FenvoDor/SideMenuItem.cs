/*
 * A side-menu entry that stores display text, small and large images, an enabled flag and an
 * arbitrary tag, and exposes a Click event. Callers subscribe to Click, and OnClick forwards its
 * sender and arguments through RaiseClick to every subscriber. Disposal follows the standard
 * pattern: public Dispose calls the virtual Dispose(true) and then suppresses finalization.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FenvoDor
{
    public class SideMenuItem : IDisposable
    {
        private System.EventHandler clickHandler;

        private Control control;

        private bool enabled;

        private Image imageSmall;

        private Image imageLarge;

        private object tag;

        private string text;

        public SideMenuItem()
        {
            // Items start enabled; the flag is only stored, and OnClick raises Click whatever its
            // value.
            enabled = true;
        }

        public bool Enabled
        {
            get 
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        public Image ImageSmall
        {
            get 
            {
                return imageSmall;
            }
            set
            {
                imageSmall = value;
            }
        }

        public Image ImageLarge
        {
            get 
            {
                return imageLarge;
            }
            set
            {
                imageLarge = value;
            }
        }

        public object Tag
        {
            get 
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        public string Text
        {
            get 
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public event EventHandler Click
        {
            // Synchronized locks on this instance, so concurrent adds and removes cannot overwrite
            // each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                clickHandler = (EventHandler)System.Delegate.Combine(clickHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                clickHandler = (EventHandler)System.Delegate.Remove(clickHandler, value);
            }
        }

        protected void RaiseClick(object sender, EventArgs e)
        {
            // Copying to a local means a removal on another thread between the null test and the
            // call cannot leave the invoked reference null.
            EventHandler handler = clickHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Its signature matches EventHandler, so it can be attached directly to another event and
        /// pass that event's original sender along.
        /// </summary>
        public void OnClick(object sender, EventArgs e)
        {
            this.RaiseClick(sender, e);
        }

        private void ReleaseManagedResources()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released; overrides can add their own cleanup and
            // call this base method.
            if (disposing)
            {
                this.ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Dispose has already run, so the garbage collector is told not to finalize this
            // object.
            System.GC.SuppressFinalize(this);
        }
    }
}
