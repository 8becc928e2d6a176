namespace ComboListHooks
{
    /// <summary>Handles the drop-down and close-up of a combo box's list.</summary>
    internal delegate void ComboListEventHandler(object sender, ComboListDropArgs e);

    /// <summary>Handles the mouse moving over an item of a combo box's list.</summary>
    internal delegate void ComboItemHoverHandler(object sender, ComboItemHoverArgs e);
}
