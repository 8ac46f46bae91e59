using HeavisideCreations.Sts;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// Shows how well the player keeps to the optimal range as a mood, beside the clear
    /// condition.
    /// </summary>
    public interface ISynesthesiaView
    {
        void InitializeView(IViewModel clearConditionViewModel);

        /// <summary>
        /// The optimality of the optimal state, then four more that the step picks from the
        /// states on either side of it.
        /// </summary>
        void SetEmotion(float optimal, float first, float second, float third, float fourth);

        void FinalizeView();
    }
}
