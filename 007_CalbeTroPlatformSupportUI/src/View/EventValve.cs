using System;

namespace CalbeTro.Platform.Support.UI.View
{
    //wraps an event object and adds the ability to enable and disable events being called when invoke is called
    public sealed class EventValve
    {
        public delegate void Action();

        /// <summary>
        /// Defaults to false, so Invoke runs nothing until Enabled is set.
        /// </summary>
        private bool _enabled;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public void Invoke(Action action)
        {
            if (_enabled)
            {
                action();
            }
        }
    }
}
