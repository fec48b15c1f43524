using System;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Asks the view whether pending edits should be saved. The listener sets ShouldSave.
    /// </summary>
    public class PromptToSaveChangesEventArgs : EventArgs
    {
        public bool ShouldSave { get; set; }
    }
}
