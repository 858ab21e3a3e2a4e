/*
 * Carries a help context string as event data, and declares the handler signature for events that
 * ask for help with that context.
 */
using System;

namespace WelnoNix
{
    public class HelpRequestEventArgs : EventArgs
    {
        private string helpContext;

        public string HelpContext
        {
            get { return this.helpContext; }
            set { this.helpContext = value; }
        }

        public HelpRequestEventArgs(string context)
        {
            this.helpContext = context;
        }
    }

    public delegate void HelpRequestEventHandler(object sender, HelpRequestEventArgs e);
}
