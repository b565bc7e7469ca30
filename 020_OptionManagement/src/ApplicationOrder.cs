/*
 * Numbers the First, Second and Third application positions as 1, 2 and 3.
 */
namespace OptionManagement
{
    public enum ApplicationOrder
    {
        First = 0x0001,
        Second = 0x0002,
        Third = 0x0003
    }
}
