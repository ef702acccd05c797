/*
 * Pairs teams A and B with a batting or bowling role, valued 0 to 3.
 */
namespace Common.Library
{
    public enum TeamType
    {
        TeamABatting,
        TeamABowling,
        TeamBBatting,
        TeamBBowling
    }
}
