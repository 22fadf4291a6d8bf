/*
 * Six options, each pairing all or one with Visible, Collapsed or Hidden; VisibleWhenAllVisible is
 * the default value.
 */
namespace Converter4Video.View.Converters
{
    public enum Option
    {
        VisibleWhenAllVisible,
        VisibleWhenOneVisible,
        VisibleWhenAllCollapsed,
        VisibleWhenOneCollapsed,
        VisibleWhenAllHidden,
        VisibleWhenOneHidden
    }
}
