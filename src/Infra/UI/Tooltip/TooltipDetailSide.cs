namespace EvneTec.Infra.UI.Tooltip
{
    /// <summary>
    /// The corner of the tooltip that points at the object it tells about.
    /// </summary>
    public enum TooltipDetailSide
    {
        TopLeft
    }
}
