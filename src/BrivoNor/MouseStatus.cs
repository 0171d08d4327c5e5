namespace BrivoNor
{
    /// <summary>
    /// Where the pointer is over a drawn box: outside, over it, or over one of its two buttons.
    /// </summary>
    public enum MouseStatus
    {
        Out,
        Over,
        OverFavorites,
        OverWebsite
    }
}
