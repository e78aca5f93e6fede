/*
 * Lists the two activity states, new and published, as zero and one.
 */
namespace wclTimeline
{
    #region Enumerations

    public enum wclUserActivityState
    {
        asNew = 0,
        asPublished = 1
    } //wclUserActivityState

    #endregion

} //wclTimeline
