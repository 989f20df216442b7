/*
 * Compares a game value against a target value, both fetched through getters on every evaluation,
 * so changes in either are seen without rebuilding anything. CreateEvaluator turns the chosen
 * operator into a cached evaluator delegate; it runs in the constructor and again whenever
 * ComparisonOperator is set.
 */
using System;

namespace MIVEFEN.Rater.Controller
{
	public class Condition<T> : ICondition where T : struct, IComparable<T>
	{
		public Func<T> targetValueGetter;
		public Func<T> gameValueGetter;
		
		ConditionOperator comparisonOperator = ConditionOperator.GEqualThan;
		Func<bool> conditionEvaluator;
		
		public ConditionOperator ComparisonOperator
		{
			get{ 
				return comparisonOperator;
			}
			set{ 
				comparisonOperator = value;
				CreateEvaluator();
			}
		}

		public Condition (Func<T> targetValueGetter, Func<T> gameValueGetter, ConditionOperator comparisonOperator)
		{
			this.targetValueGetter = targetValueGetter;
			this.gameValueGetter = gameValueGetter;
			this.comparisonOperator = comparisonOperator;
			CreateEvaluator();
		}
		
		void CreateEvaluator()
		{
			switch (comparisonOperator) 
			{
				case ConditionOperator.Equal:
					conditionEvaluator = () => gameValueGetter().CompareTo(targetValueGetter()) == 0;
				break;
				
				case ConditionOperator.NotEqual:
					conditionEvaluator = () => ! (gameValueGetter().CompareTo(targetValueGetter()) == 0);
				break;
				
				case ConditionOperator.LessThan:
					conditionEvaluator = () => gameValueGetter().CompareTo(targetValueGetter()) == -1;
				break;
				
				case ConditionOperator.LEqualThan:
					conditionEvaluator = () => gameValueGetter().CompareTo(targetValueGetter()) <= 0;
				break;

				case ConditionOperator.GreaterThan:
					conditionEvaluator = () => gameValueGetter().CompareTo(targetValueGetter()) == 1;
				break;
				
				case ConditionOperator.GEqualThan:
					// The game value is on the left: with game 3 and target 5, 3.CompareTo(5) is
					// negative, so GEqualThan is false.
					conditionEvaluator = () => gameValueGetter().CompareTo(targetValueGetter()) >= 0;
				break;
			}
		}

		public bool IsSatisfied ()
		{
			return conditionEvaluator();
		}

		public string GetDebugString ()
		{
			// Reads like "3 [GEqualThan] 5 = False", calling both getters and the evaluator.
			return (gameValueGetter == null ? "null" : gameValueGetter().ToString()) + " [" + comparisonOperator + "] " +
				(targetValueGetter == null ? "null" : targetValueGetter().ToString()) + " = " + this.IsSatisfied();
		}
	}

}
