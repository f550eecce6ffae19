namespace UI_Script
{
    /// <summary>
    /// Axis along which Form_StackPanel lays out its items.
    /// </summary>
    public enum Direction
    {
        Horizental,
        Vertical,
    }
}
