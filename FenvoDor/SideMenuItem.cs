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
            // Items start enabled unless the caller turns them off.
            enabled = true;
        }

        public bool Enabled
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get 
            {
                bool e = enabled;
                return e;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                enabled = value;
            }
        }

        public Image ImageSmall
        {
            get 
            {
                Image e = imageSmall;
                return e;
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
                Image e = imageLarge;
                return e;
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
                object e = tag;
                return e;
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
                string e = text;
                return e;
            }
            set
            {
                text = value;
            }
        }

        public event EventHandler Click
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // each other's Combine or Remove result.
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

        protected void raise_Click(object value0, EventArgs value1)
        {
            EventHandler e_;
            // Copy the delegate to a local first, so a concurrent remove between the null check
            // and the call cannot leave a null to invoke.
            e_ = clickHandler;
            // The field is null when no handler is attached or the last one was removed, and the
            // event is then dropped silently.
            if (e_ != null)
            {
                e_(value0, value1);
            }
        }

        /// <summary>
        /// The sender is passed through unchanged, so handlers receive the forwarding caller's
        /// sender, not necessarily this item.
        /// </summary>
        public void OnClick(object sender, EventArgs e)
        {
            this.raise_Click(sender, e);
        }

        private void ReleaseManagedResources()
        {
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool e)
        {
            if (e)
            {
                this.ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
