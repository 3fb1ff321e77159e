// EduUtils.GameUtil: whole random numbers from min to max, both included, under a rule that
// blocks values already drawn. All draws go through UnityEngine.Random, so a seed repeats a run.
using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    public class Randomizer
    {
        private readonly int min;
        private readonly int max;
        private readonly bool allowRepeats;

        /// <summary>
        /// allowRepeats is what getRandom() does without an argument: false (the default) keeps
        /// to the rule, true draws from the whole range.
        /// </summary>
        public Randomizer(int min, int max, bool allowRepeats = false)
            : this(min, max, allowRepeats, new RandomizerRules.NoRepeat())
        {
        }

        private Randomizer(int min, int max, bool allowRepeats, RandomizerRule rule)
        {
            this.min = System.Math.Min(min, max);
            this.max = System.Math.Max(min, max);
            this.allowRepeats = allowRepeats;
            randomRule = rule;
        }

        public static Randomizer CreateRandomizer<Rule>(int min, int max, bool allowRepeats = false) where Rule : RandomizerRule, new()
        {
            return new Randomizer(min, max, allowRepeats, new Rule());
        }

        public RandomizerRule randomRule { get; }

        public int getRandom()
        {
            return getRandom(allowRepeats);
        }

        /// <summary>
        /// With ignoreRule, any value of the range. Otherwise a value the rule allows, which is
        /// then blocked; once the rule allows none, its blocks are cleared and it starts over.
        /// </summary>
        public int getRandom(bool ignoreRule)
        {
            if (ignoreRule)
            {
                return UnityEngine.Random.Range(min, max + 1);
            }
            var allowed = Allowed();
            if (allowed.Count == 0)
            {
                randomRule.Reset();
                allowed = Allowed();
            }
            int value = allowed.Count > 0 ? allowed[UnityEngine.Random.Range(0, allowed.Count)] : UnityEngine.Random.Range(min, max + 1);
            randomRule.addBlock(value);
            return value;
        }

        private List<int> Allowed()
        {
            var allowed = new List<int>();
            for (int v = min; v <= max; v++)
            {
                if (randomRule.Allows(v))
                {
                    allowed.Add(v);
                }
            }
            return allowed;
        }
    }

    /// <summary>Which values a Randomizer may draw, given the values blocked so far.</summary>
    public abstract class RandomizerRule
    {
        protected readonly List<int> blocks = new List<int>();

        public abstract bool Allows(int value);

        public virtual void addBlock(int value)
        {
            blocks.Add(value);
        }

        /// <summary>The value blocked last, or int.MinValue when none is.</summary>
        public int getLastBlock()
        {
            return blocks.Count > 0 ? blocks[blocks.Count - 1] : int.MinValue;
        }

        public void Reset()
        {
            blocks.Clear();
        }
    }

    public static class RandomizerRules
    {
        /// <summary>No value twice until the range is used up (the default rule).</summary>
        public class NoRepeat : RandomizerRule
        {
            public override bool Allows(int value)
            {
                return !blocks.Contains(value);
            }
        }

        /// <summary>Only the value drawn (or blocked) last is forbidden.</summary>
        public class SemiRandom : RandomizerRule
        {
            public override bool Allows(int value)
            {
                return blocks.Count == 0 || value != getLastBlock();
            }

            public override void addBlock(int value)
            {
                blocks.Clear();
                blocks.Add(value);
            }
        }
    }
}
