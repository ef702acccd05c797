/*
 * Maps three language names to fixed, non-sequential category numbers: 18, 19 and 20.
 */
namespace Common.Library
{
    public enum CategoryId
    {
        hindi=20,
        telugu=18,
        tamil=19
    }
}
