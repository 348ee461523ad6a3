/*
 * Turns the ads SDK's AdListener callbacks into C# events. Each override for loaded, closed and
 * opened raises its matching event only when a handler is attached, then calls the base
 * implementation. Callers subscribe to these events instead of subclassing AdListener themselves.
 */
using Android.Gms.Ads;
using Java.Lang;

namespace _4Numbers
{
    class MyAdListener : AdListener
    {
        public event AdLoadedEvent AdLoaded;
        public event AdClosedEvent AdClosed;
        public event AdOpenedEvent AdOpened;

        public delegate void AdLoadedEvent();
        public delegate void AdClosedEvent();
        public delegate void AdOpenedEvent();

        public override void OnAdLoaded()
        {
            if (AdLoaded != null)
            {
                AdLoaded();
            }
            base.OnAdLoaded();
        }

        public override void OnAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed();
            }
            base.OnAdClosed();
        }

        public override void OnAdOpened()
        {
            if (AdOpened != null)
            {
                AdOpened();
            }
            base.OnAdOpened();
        }
    }
}
