namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// The kinds of talk topic conditions that the coffee steps answer.
    /// </summary>
    public enum ConditionType
    {
        MILL_IS_FOCUSED,
        MILL_PROGRESS,
        MILL_IS_FINISHED,
        BrewState_IsStart,
        BrewState_IsFirstPour,
        BrewState_IsFirstPourFinish,
        BrewState_InPreInfusion,
        BrewState_InPour,
        BrewState_IsSecondNextPourFinished,
        BrewState_OutPreInfusion,
        BrewState_PourProgress,
        BrewState_IsFinish,
        SELECT_SHOWN_BEAN,
        SELECT_IS_DECIDED,
        SCOOP_AMOUNT,
        SCOOP_IS_FINISHED,
        RESULT_IS_SERVED,
        RESULT_IS_RETRIED,
    }
}
