/*
 * Names four application lifecycle states, valued 0 to 3 in declaration order.
 */
namespace Common.Library
{
    public enum ApplicationStatus
    {
        Active,
        Deactive,
        Launching,
        Closing
    }
}
