/*
 * Sets each unit to its byte count in powers of 1024, so MB is 1024 × 1024 = 1048576.
 */
namespace Common.Library
{
    public enum FileSizeUnit
    {
        KB=1024,
        MB=1048576,
        GB=1073741824
    }
}
