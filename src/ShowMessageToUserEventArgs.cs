using System;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Carries a text that a model wants the view to show to the user.
    /// </summary>
    public class ShowMessageToUserEventArgs : EventArgs
    {
        public ShowMessageToUserEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
