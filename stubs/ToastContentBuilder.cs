// Stand-in for Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder (the Windows notification centre is not
// here). Show() writes the toast's lines to standard output, where a user of this machine sees them; it never throws.
using System;
using System.Collections.Generic;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastContentBuilder
    {
        readonly List<string> lines = new List<string>();

        public ToastContentBuilder AddText(string text)
        {
            lines.Add(text);
            return this;
        }

        public void Show()
        {
            try
            {
                Console.WriteLine("[Notification] " + string.Join(" | ", lines));
            }
            catch (Exception)
            {
                // A notification never stops the caller.
            }
        }
    }
}
