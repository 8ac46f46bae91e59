/*
 * Builds the view models a coffee screen binds to. Static factories wrap bean master data, a taste
 * or a scooped amount in IViewModel objects whose ExposeArgs dictionary a view reads by key. Bean
 * text comes from the message manager under keys built from the bean's Index. The taste view model
 * exposes observables that start from the baseline taste and receive new values from UpdateTaste.
 * Each attribute is split into prior, inferior and origin streams that describe a rise or drop
 * against that baseline. Its Dispose releases the subjects behind those streams.
 */
using System;
using System.Collections.Generic;

using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;

using HeavisideCreations;
using HeavisideCreations.Message;
using HeavisideCreations.Sts;

using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Each method returns IViewModel, so a caller holding only that interface can reach neither
    /// UpdateTaste nor Dispose on the taste model without a cast.
    /// </summary>
    public static class CoffeeViewModelFactory
    {
        public static IViewModel CreateBeanViewModel(ICoffeeBeanMaster coffeeBeanMaster)
        {
            return new CoffeeBeanViewModel(coffeeBeanMaster);
        }
        
        public static IViewModel CreateTasteViewModel(string product, ICoffeeTaste coffeeTaste)
        {
            return new CoffeeTasteViewModel(product, coffeeTaste);
        }

        public static IViewModel CreateScoopingResultViewModel(int amount)
        {
            return new ScoopingResultViewModel(amount);
        }
    }
    
    public static class ICoffeeBeanMasterExtensions
    {
        public static string GetProduct(this ICoffeeBeanMaster coffeeBeanMaster)
        {
            // The message manager is resolved on every call; for a bean with Index 3 the key
            // looked up is MID_COFFEEBEAN_3_PRODUCT.
            return ServiceLocator.Resolve<IMessageManager>().Get($"MID_COFFEEBEAN_{coffeeBeanMaster.Index}_PRODUCT");
        }

        public static string GetDescription(this ICoffeeBeanMaster coffeeBeanMaster)
        {
            return ServiceLocator.Resolve<IMessageManager>().Get($"MID_COFFEEBEAN_{coffeeBeanMaster.Index}_DESCRIPTION");
        }

        public static string GetLabelAddress(this ICoffeeBeanMaster coffeeBeanMaster)
        {
            // The address comes from Index alone, with no lookup; Index 3 gives Coffee/Label_3.
            return $"Coffee/Label_{coffeeBeanMaster.Index}";
        }
    }
    
    internal sealed class CoffeeBeanViewModel : IViewModel
    {
        public IReadOnlyDictionary<string, object> ExposeArgs()
        {
            return m_Args;
        }
        
        /// <summary>
        /// Filled once in the constructor; the product and description strings are fetched then and
        /// not looked up again.
        /// </summary>
        private Dictionary<string, object> m_Args = new Dictionary<string, object>();

        public CoffeeBeanViewModel(ICoffeeBeanMaster coffeeBeanMaster)
        {
            // The keys are the names a bound view reads; Dictionary.Add throws on a repeated key,
            // so each key is added exactly once.
            m_Args.Add("Product", coffeeBeanMaster.GetProduct());
            m_Args.Add("Description", coffeeBeanMaster.GetDescription());
            m_Args.Add("Quality", coffeeBeanMaster.Quality);
            m_Args.Add("Fruitiness", coffeeBeanMaster.Fruitiness);
            m_Args.Add("Acidity", coffeeBeanMaster.Acidity);
            m_Args.Add("Bitterness", coffeeBeanMaster.Bitterness);
            m_Args.Add("Body", coffeeBeanMaster.Body);
            m_Args.Add("LabelAddress", coffeeBeanMaster.GetLabelAddress());
        }
    }
    
    internal sealed class CoffeeTasteViewModel : IViewModel, IDisposable
    {
        /// <summary>
        /// The four flavour attributes compared to find the dominant one; Quality takes no part in
        /// that comparison.
        /// </summary>
        private enum Taste
        {
            Fruitiness,
            Acidity,
            Bitterness,
            Body
        }
        
        /// <summary>
        /// Dominant attribute and its rank band for the last taste handled; the description is
        /// re-sent only when one of the two changes.
        /// </summary>
        private Taste m_MaxTaste;
        private int m_MaxTasteRank;
        /// <summary>
        /// Baseline that every UpdateTaste compares against; it is set in the constructor and never
        /// reassigned.
        /// </summary>
        private readonly ICoffeeTaste m_OriginalTaste;
        
        public IReadOnlyDictionary<string, object> ExposeArgs()
        {
            return m_Args;
        }
        
        private string Product { get; }
        private Dictionary<string, object> m_Args = new Dictionary<string, object>();
        /// <summary>
        /// Each attribute has three subjects: Prior carries the current value when it rose above
        /// the baseline, Inferior carries the baseline when the value fell, and Origin carries the
        /// lower of the two values; 0 marks a stream not in use.
        /// </summary>
        private Subject<float> m_QualityPrior = new Subject<float>();
        private Subject<float> m_QualityInferior = new Subject<float>();
        private Subject<float> m_QualityOrigin = new Subject<float>();
        private Subject<float> m_FruitinessPrior = new Subject<float>();
        private Subject<float> m_FruitinessInferior = new Subject<float>();
        private Subject<float> m_FruitinessOrigin = new Subject<float>();
        private Subject<float> m_AcidityPrior = new Subject<float>();
        private Subject<float> m_AcidityInferior = new Subject<float>();
        private Subject<float> m_AcidityOrigin = new Subject<float>();
        private Subject<float> m_BitternessPrior = new Subject<float>();
        private Subject<float> m_BitternessInferior = new Subject<float>();
        private Subject<float> m_BitternessOrigin = new Subject<float>();
        private Subject<float> m_BodyPrior = new Subject<float>();
        private Subject<float> m_BodyInferior = new Subject<float>();
        private Subject<float> m_BodyOrigin = new Subject<float>();
        private Subject<string> m_Description = new Subject<string>();

        public CoffeeTasteViewModel(string product, ICoffeeTaste originalTaste)
        {
            Product = product;
            m_OriginalTaste = new CoffeeTaste(originalTaste);
            // Seeding the dominant attribute and rank from the baseline means a first UpdateTaste
            // with an unchanged taste does not re-send the description.
            m_MaxTaste = GetMaxTaste(m_OriginalTaste);
            m_MaxTasteRank = GetMaxTasteRank(GetTasteParam(m_OriginalTaste, m_MaxTaste));
            
            // StartWith gives each subscriber the initial value first: Prior and Inferior start at
            // 0 and Origin at the baseline. Because the subjects are hot, a view that binds after
            // some UpdateTaste calls still sees these initial values first, then only later
            // pushes.
            m_Args.Add("Description", m_Description.StartWith(CoffeeTasteViewUtil.GetTasteDescription(product, m_OriginalTaste)));
            m_Args.Add("QualityPrior", m_QualityPrior.StartWith(0f));
            m_Args.Add("QualityInferior", m_QualityInferior.StartWith(0f));
            m_Args.Add("QualityOrigin", m_QualityOrigin.StartWith(m_OriginalTaste.Quality));
            m_Args.Add("FruitinessPrior", m_FruitinessPrior.StartWith(0f));
            m_Args.Add("FruitinessInferior", m_FruitinessInferior.StartWith(0f));
            m_Args.Add("FruitinessOrigin", m_FruitinessOrigin.StartWith(m_OriginalTaste.Fruitiness));
            m_Args.Add("AcidityPrior", m_AcidityPrior.StartWith(0f));
            m_Args.Add("AcidityInferior", m_AcidityInferior.StartWith(0f));
            m_Args.Add("AcidityOrigin", m_AcidityOrigin.StartWith(m_OriginalTaste.Acidity));
            m_Args.Add("BitternessPrior", m_BitternessPrior.StartWith(0f));
            m_Args.Add("BitternessInferior", m_BitternessInferior.StartWith(0f));
            m_Args.Add("BitternessOrigin", m_BitternessOrigin.StartWith(m_OriginalTaste.Bitterness));
            m_Args.Add("BodyPrior", m_BodyPrior.StartWith(0f));
            m_Args.Add("BodyInferior", m_BodyInferior.StartWith(0f));
            m_Args.Add("BodyOrigin", m_BodyOrigin.StartWith(m_OriginalTaste.Body));
        }

        /// <summary>
        /// Disposes all sixteen subjects that back the exposed streams.
        /// </summary>
        public void Dispose()
        {
            m_QualityPrior.Dispose();
            m_QualityInferior.Dispose();
            m_QualityOrigin.Dispose();
            m_FruitinessPrior.Dispose();
            m_FruitinessInferior.Dispose();
            m_FruitinessOrigin.Dispose();
            m_AcidityPrior.Dispose();
            m_AcidityInferior.Dispose();
            m_AcidityOrigin.Dispose();
            m_BitternessPrior.Dispose();
            m_BitternessInferior.Dispose();
            m_BitternessOrigin.Dispose();
            m_BodyPrior.Dispose();
            m_BodyInferior.Dispose();
            m_BodyOrigin.Dispose();
            m_Description.Dispose();
        }

        /// <summary>
        /// Ties go to the earlier attribute in the order Fruitiness, Acidity, Bitterness, Body,
        /// because every test uses &gt;=. For example, Fruitiness 3, Acidity 3, Bitterness 2 and
        /// Body 1 gives Fruitiness. If any value is NaN, every comparison involving it fails and
        /// Body is returned.
        /// </summary>
        private Taste GetMaxTaste(ICoffeeTaste coffeeTaste)
        {
            if (coffeeTaste.Fruitiness >= coffeeTaste.Acidity &&
                coffeeTaste.Fruitiness >= coffeeTaste.Bitterness &&
                coffeeTaste.Fruitiness >= coffeeTaste.Body)
            {
                return Taste.Fruitiness;
            }
            if (coffeeTaste.Acidity >= coffeeTaste.Fruitiness &&
                coffeeTaste.Acidity >= coffeeTaste.Bitterness &&
                coffeeTaste.Acidity >= coffeeTaste.Body)
            {
                return Taste.Acidity;
            }
            if (coffeeTaste.Bitterness >= coffeeTaste.Fruitiness &&
                coffeeTaste.Bitterness >= coffeeTaste.Acidity &&
                coffeeTaste.Bitterness >= coffeeTaste.Body)
            {
                return Taste.Bitterness;
            }
            return Taste.Body;
        }

        /// <summary>
        /// The switch covers all four enum members, so the throw is reached only by a value cast
        /// from outside the defined range.
        /// </summary>
        private float GetTasteParam(ICoffeeTaste coffeeTaste, Taste taste)
        {
            switch (taste)
            {
                case Taste.Fruitiness: return coffeeTaste.Fruitiness;
                case Taste.Acidity: return coffeeTaste.Acidity;
                case Taste.Bitterness: return coffeeTaste.Bitterness;
                case Taste.Body: return coffeeTaste.Body;
            }
            throw new System.ArgumentException();
        }

        /// <summary>
        /// A lower rank means a stronger value: 5 or more gives 0, [4,5) gives 1, [3,4) gives 2,
        /// [1,3) gives 3, and anything below 1, including negatives and NaN, gives 4. For example,
        /// 3.5 gives rank 2.
        /// </summary>
        private int GetMaxTasteRank(float param)
        {
            if (param >= 5f)
            {
                return 0;
            }
            if (param >= 4f)
            {
                return 1;
            }
            if (param >= 3f)
            {
                return 2;
            }
            if (param >= 1f)
            {
                return 3;
            }
            return 4;
        }

        /// <summary>
        /// Stores the new pair and returns true when the dominant attribute or its rank differs
        /// from the stored pair. A move inside one band returns false, for example Fruitiness
        /// staying dominant while going from 3.2 to 3.8.
        /// </summary>
        private bool TryUpdateMaxTaste(ICoffeeTaste coffeeTaste)
        {
            var maxTaste = GetMaxTaste(coffeeTaste);
            var maxTasteRank = GetMaxTasteRank(GetTasteParam(coffeeTaste, maxTaste));
            if (maxTaste != m_MaxTaste || maxTasteRank != m_MaxTasteRank)
            {
                m_MaxTaste = maxTaste;
                m_MaxTasteRank = maxTasteRank;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The description is recomputed from Product and the new taste only when TryUpdateMaxTaste
        /// reports a change. All five attributes are pushed on every call, including Quality.
        /// </summary>
        public void UpdateTaste(ICoffeeTaste coffeeTaste)
        {
            if (TryUpdateMaxTaste(coffeeTaste))
            {
                m_Description.OnNext(CoffeeTasteViewUtil.GetTasteDescription(Product, coffeeTaste));
            }
            SetTasteValue(m_OriginalTaste.Quality, coffeeTaste.Quality, m_QualityPrior, m_QualityInferior, m_QualityOrigin);
            SetTasteValue(m_OriginalTaste.Fruitiness, coffeeTaste.Fruitiness, m_FruitinessPrior, m_FruitinessInferior, m_FruitinessOrigin);
            SetTasteValue(m_OriginalTaste.Acidity, coffeeTaste.Acidity, m_AcidityPrior, m_AcidityInferior, m_AcidityOrigin);
            SetTasteValue(m_OriginalTaste.Bitterness, coffeeTaste.Bitterness, m_BitternessPrior, m_BitternessInferior, m_BitternessOrigin);
            SetTasteValue(m_OriginalTaste.Body, coffeeTaste.Body, m_BodyPrior, m_BodyInferior, m_BodyOrigin);
        }

        /// <summary>
        /// Origin always gets the lower of baseline and current. For example, baseline 3 and
        /// current 4.5 push Prior 4.5, Inferior 0 and Origin 3, while baseline 3 and current 2 push
        /// Prior 0, Inferior 3 and Origin 2.
        /// </summary>
        private void SetTasteValue(float originalValue, float currentValue, IObserver<float> priorObserver, IObserver<float> inferiorObserver, IObserver<float> originObserver)
        {
            if (originalValue < currentValue)
            {
                priorObserver.OnNext(currentValue);
                inferiorObserver.OnNext(0f);
                originObserver.OnNext(originalValue);
            }
            else if (originalValue > currentValue)
            {
                priorObserver.OnNext(0f);
                inferiorObserver.OnNext(originalValue);
                originObserver.OnNext(currentValue);
            }
            else
            {
                priorObserver.OnNext(0f);
                inferiorObserver.OnNext(0f);
                originObserver.OnNext(originalValue);
            }
        }
    }
}
