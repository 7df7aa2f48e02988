using UnityEngine;
using MoreMountains.Tools;


namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this decision to an AIBrain and it'll return true if the target is more or less than a certain distance, or between two distances
	/// </summary>
	[AddComponentMenu("Corgi Engine/Character/AI/Decisions/AI Decision Distance to Target Between")]
	public class AIDecisionDistanceToTargetBetween : AIDecision 
	{
		
		public enum ComparisonModes { StrictlyLowerThan, LowerThan, Equals, GreatherThan, StrictlyGreaterThan, InBetween}

		public ComparisonModes ComparisonMode = ComparisonModes.GreatherThan;
		public float Distance;
		public float MaxDistance;
		public float MinDistance;
		
		/// <summary>
		/// On Decide we check if the target is in range or not and return true or false based on our distance comparison mode
		/// </summary>
		public override bool Decide()
		{
			return (EvaluateDistance());
		}
		
		/// <summary>
		/// Evaluates the actual distance to the target.
		/// </summary>
		protected virtual bool EvaluateDistance()
		{
			// Without a target every mode returns false, including the greater-than modes.
			if (_brain.Target == null)
			{
				return false;
			}
			
			// Full 3D distance, so vertical offset counts as much as horizontal.
			float currentDistance = Vector3.Distance(this.transform.position, _brain.Target.position);
			
			if (ComparisonMode == ComparisonModes.StrictlyLowerThan) { return (currentDistance < Distance); }
			if (ComparisonMode == ComparisonModes.LowerThan) { return (currentDistance <= Distance); }
			// Exact float equality, so this holds only when the distance matches Distance exactly.
			if (ComparisonMode == ComparisonModes.Equals) { return (currentDistance == Distance); }
			// GreatherThan includes equality; StrictlyGreaterThan excludes it.
			if (ComparisonMode == ComparisonModes.GreatherThan) { return (currentDistance >= Distance); }
			if (ComparisonMode == ComparisonModes.StrictlyGreaterThan) { return (currentDistance > Distance); }
			// Both bounds exclusive and Distance ignored: with MinDistance 2 and MaxDistance 5,
			// distances 2 and 5 give false and 3.5 gives true.
			if (ComparisonMode == ComparisonModes.InBetween) { return ((currentDistance > MinDistance) && (currentDistance < MaxDistance)); }

			return false;
		}

	}
}
