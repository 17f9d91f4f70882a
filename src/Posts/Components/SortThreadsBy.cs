/*
 * The orders that threads can be sorted in; the only one is by last reply date.
 */
namespace SpaceBuilder.Posts.Components
{
    public enum SortThreadsBy
    {
        LastReplyDate
    }
}
