/*
 * Drives a whole coffee-making round as a state machine whose states come from an iterator: bean
 * selection, scooping, milling, brewing and the result screen. Each controller is made by
 * SequenceControllerFactory and yielded to the base state machine in turn. Values read from one
 * controller after its yield feed the next, and CoffeeTaste is replaced after each stage. An empty
 * scoop or an unserved result restarts the loop with every result cleared, and only a served
 * result ends the enumeration. Before each yield the wrapper context is pointed at the new
 * controller's topic context, and each controller's using block disposes it when the iterator
 * moves past it.
 */
namespace Fensalix.Coffee.Controller
{
    using Fensalix.Coffee.Model;
    using Fensalix.Coffee.Model.Skill;
    using Fensalix.Talk.Controller;
    using HeavisideCreations.StateMachine;
    using System;
    using System.Collections.Generic;
    using UniRx;

    /// <summary>
    /// コーヒー全体の処理を行うコントローラを表します。
    /// </summary>
    internal sealed class CoffeeController : StateMachineBase, ICoffeeController, ITalkableState
    {
        #region フィールド&プロパティ

        /// <summary>
        /// コントローラの初期化引数を表す <see cref="AllControllerArgs"/> クラスのインスタンスを表すフィールドです。
        /// </summary>
        private AllControllerArgs Args { get; }

        /// <summary>
        /// Handed unchanged to the milling and brew controllers.
        /// </summary>
        private IEnumerable<ICoffeeSkillMaster> SkillMasters { get; }

        /// <inheritdoc/>
        public ICoffeeBeanMaster SelectedBean { get; private set; }

        /// <inheritdoc/>
        public int ScoopedAmount { get; private set; }

        /// <inheritdoc/>
        public ICoffeeTaste CoffeeTaste { get; private set; }

        /// <summary>
        /// Set only from brewController.PreInfusionStarted, and reset to null at the start of each
        /// round.
        /// </summary>
        public IPreInfusionResult PreInfusionResult { get; private set; }

        public IPouringResult PouringResult { get; private set; }

        /// <summary>
        /// One wrapper, exposed as TopicConditionContext for the controller's lifetime, while the
        /// inner context changes with each stage.
        /// </summary>
        private readonly WrappedTopicConditionContext m_TopicContext;

        /// <summary>
        /// Returns the index copied from the args at construction.
        /// </summary>
        int ITalkableState.SituationIndex { get => m_TalkSituationIndex; }

        private readonly int m_TalkSituationIndex;

        public IControllableTopicConditionContext TopicConditionContext => m_TopicContext;

        #endregion
        #region 関数

        /// <summary>
        /// このクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="args">コントローラの初期化引数を表す <see cref="AllControllerArgs"/> クラスのインスタンスです。</param>
        public CoffeeController(AllControllerArgs args, IEnumerable<ICoffeeSkillMaster> skillMasters)
        {
            Args = args;
            SkillMasters = skillMasters;
            m_TalkSituationIndex = args.TalkSituationIndex;
            m_TopicContext = new WrappedTopicConditionContext();
        }

        /// <summary>
        /// 次の状態を返す列挙子を作成します。
        /// </summary>
        /// <returns>状態を返す列挙子。</returns>
        protected override IEnumerable<IState> GetStateEnumerable()
        {
            // Each pass is one full attempt; the only way out is the yield break after a served
            // result.
            while (true)
            {
                // 各結果を初期化する
                SelectedBean = null;
                // Cleared each round so that a retry doesn't expose the last attempt's values.
                ScoopedAmount = 0;
                CoffeeTaste = null;
                PreInfusionResult = null;
                PouringResult = null;

                // 選択されたコーヒー豆を表すインデックス
                int selectedIndex = 0;
                using (var selectController = SequenceControllerFactory.CreateSelectionController(new SelectionControllerArgs(Args)))
                {
                    m_TopicContext.ChangeContext(selectController.TopicConditionContext);

                    yield return selectController;
                    // Read after the iterator resumes, so the selection is complete but the using
                    // block hasn't yet disposed the controller.
                    SelectedBean = selectController.SelectedBean;
                    // 配列内から選択されているインデックスを決める
                    for (int i = 0; i < Args.SelectableBeans.Count; i++)
                    {
                        // If no entry matches under ==, selectedIndex stays 0.
                        if (Args.SelectableBeans[i] == SelectedBean)
                        {
                            selectedIndex = i;
                            break;
                        }
                    }
                }

                // ToTaste gives the starting taste; scooping, milling and brewing each return an
                // updated one that replaces it.
                CoffeeTaste = SelectedBean.ToTaste();

                // すくう処理
                using (var scoopingController = SequenceControllerFactory.CreateScoopingController(new ScoopingControllerArgs(Args)
                {
                    CoffeeTaste = CoffeeTaste,
                    BeanMaster = SelectedBean,
                    SelectedPosition = selectedIndex,
                }))
                {
                    m_TopicContext.ChangeContext(scoopingController.TopicConditionContext);

                    yield return scoopingController;
                    ScoopedAmount = scoopingController.ScoopedAmount;
                    CoffeeTaste = scoopingController.CoffeeTaste;
                }

                // すくっていない場合は最初からやり直す
                if (ScoopedAmount == 0)
                {
                    // The scooping controller is already disposed here, so the round goes straight
                    // back to selection and skips milling, brewing and the result.
                    continue;
                }

                // 挽く処理
                using (var millingController = SequenceControllerFactory.CreateMillingController(new MillingControllerArgs(Args)
                {
                    CoffeeTaste = CoffeeTaste,
                    BeanMaster = SelectedBean,
                    Amount = ScoopedAmount,
                }, Args.ClearConditionViewModel, SkillMasters))
                {
                    // Unlike selection and scooping, milling also gets the clear-condition view
                    // model and the skill masters.
                    m_TopicContext.ChangeContext(millingController.TopicConditionContext);

                    yield return millingController;
                    CoffeeTaste = millingController.CoffeeTaste;
                }

                // ブリューをシークエンスに追加する
                using (var brewController = SequenceControllerFactory.CreateBrewController(new BrewControllerArgs(Args)
                {
                    CoffeeTaste = CoffeeTaste,
                    BeanMaster = SelectedBean,
                }, Args.ClearConditionViewModel, SkillMasters))
                using (var brewSubscriptions = new CompositeDisposable())
                {
                    // These results are filled only when the brew controller reports them. They
                    // stay null if pre-infusion or pouring never begins. The subscriptions end
                    // with this cup's brew.
                    brewController.PreInfusionStarted.Subscribe(result => PreInfusionResult = result).AddTo(brewSubscriptions);
                    // Both subscriptions exist before the yield, so events raised while the brew
                    // controller runs are caught.
                    brewController.PouringStarted.Subscribe(result => PouringResult = result).AddTo(brewSubscriptions);

                    m_TopicContext.ChangeContext(brewController.TopicConditionContext);

                    yield return brewController;
                    // Stacked using blocks dispose in reverse order: brewSubscriptions first, then
                    // brewController.
                    CoffeeTaste = brewController.CoffeeTaste;
                }

                // 結果をシークエンスに追加する
                using (var resultController = SequenceControllerFactory.CreateResultController(new ResultControllerArgs(Args)
                {
                    CoffeeTaste = CoffeeTaste,
                }))
                {
                    m_TopicContext.ChangeContext(resultController.TopicConditionContext);

                    // If the cup isn't served, the while loop starts over at bean selection.
                    yield return resultController;
                    // 提供されたときのみ終了する
                    if (resultController.IsServed)
                    {
                        yield break;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards every call to the context last passed to ChangeContext. With none set, the
        /// calls do nothing and IsAccepted returns false.
        /// </summary>
        private class WrappedTopicConditionContext : IControllableTopicConditionContext
        {
            public IControllableTopicConditionContext CurrentContext { get; set; }

            public void ChangeContext(IControllableTopicConditionContext context)
            {
                // The previous stage's context is disposed when the next stage takes over.
                CurrentContext?.Dispose();
                CurrentContext = context;
            }

            public void Dispose()
            {
                CurrentContext?.Dispose();
            }

            public void AdvanceTime(float deltaSeconds)
            {
                CurrentContext?.AdvanceTime(deltaSeconds);
            }

            public void RefreshTrigger()
            {
                CurrentContext?.RefreshTrigger();
            }

            public bool IsAccepted(int recollectionId) => CurrentContext != null && CurrentContext.IsAccepted(recollectionId);

            public bool IsAccepted(ITopicConditionElement element) => CurrentContext != null && CurrentContext.IsAccepted(element);
        }
        #endregion
    }
}
