/*
 * Puts a tray icon on screen with a fixed informational balloon each time Show is called, and
 * leaves the icon's cleanup to the balloon's events.
 */
using Health.Properties;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace Health.Views
{
    public class Notification
    {       

        public static void Show()
        {
            NotifyIcon notifier = new NotifyIcon();

            notifier.Icon = SystemIcons.WinLogo;
            notifier.BalloonTipTitle = "Balloon Tip Title"+"   ";
            notifier.BalloonTipText = "Balloon Tip Text. euaouea";
            notifier.BalloonTipIcon = ToolTipIcon.Info;
            // The icon is made visible before ShowBalloonTip is called, since a balloon belongs to
            // a visible tray icon.
            notifier.Visible = true;
            notifier.ShowBalloonTip(8000);
            // The icon stays until its balloon is closed or clicked, then goes with its handle.
            notifier.BalloonTipClosed += (sender, e) => notifier.Dispose();
            notifier.BalloonTipClicked += (sender, e) => notifier.Dispose();
        }
    }
}
