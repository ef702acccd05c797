/*
 * Names three storage locations, valued 0 to 2 in declaration order.
 */
namespace Common.Library
{
    public enum StorageType
    {
        Roaming,
        Local,
        Temporary
    }
}
