namespace PerspectiveAdjustment
{
    /// <summary>
    /// The lists of UserSettings that messages can be drawn from.
    /// </summary>
    public enum MessageGroups
    {
        BiblePassages,
        BookExcerpts,
        Quotes
    }
}
