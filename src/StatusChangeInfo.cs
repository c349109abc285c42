/*
 * Plain data holder for a status point change at a level.
 */
namespace RagDoram
{
    public class StatusChangeInfo
    {
        public StatusChangeInfo()
        {
        }

        public int StatusPoint;
        public int CurrentStatus;
        public int CurrentLevel;
        public bool IsIncrease = true;
    }
}
