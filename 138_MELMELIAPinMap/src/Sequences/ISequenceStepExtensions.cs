/*
 * Passes a sequence step to a handler chosen by the step's concrete type, which gives a type
 * switch over nine step classes. The void form takes optional actions and does nothing for a step
 * whose action is left null. The generic form needs every function and returns the result of the
 * one it calls. Both forms throw ArgumentException for any other ISequenceStep type, so a new step
 * class needs a case in each switch.
 */
using System;

namespace MELMELIA.PinMap.Sequences
{
	 public static class ISequenceStepExtensions
	 {
		  /// <summary>
		  /// Calls at most one action. Leaving an argument null makes that step kind a no-op rather
		  /// than an error, so callers pass only the handlers they care about, by name.
		  /// </summary>
		  public static void Switch(
			   this ISequenceStep step,
			   Action<SequenceNamed> namedAction = null,
			   Action<SequenceSet> setAction = null,
			   Action<SequenceSleep> sleepAction = null,
			   Action<SequenceTmsReset> tmsResetAction = null,
			   Action<SequenceXJEase> xjeaseAction = null,
			   Action<SequenceValidateSubchain> validateSubchainAction = null,
			   Action<SequenceSelectSubchain> selectSubchainAction = null,
			   Action<SequenceProfile> profileAction = null,
			   Action<SequenceSafeBitstream> safeAction = null)
		  {
				switch( step )
				{
					 case SequenceNamed na:
						  namedAction?.Invoke( na );
						  break;
					 case SequenceSet set:
						  setAction?.Invoke( set );
						  break;
					 case SequenceSleep slp:
						  sleepAction?.Invoke( slp );
						  break;
					 case SequenceTmsReset tms:
						  tmsResetAction?.Invoke( tms );
						  break;
					 case SequenceXJEase xj:
						  xjeaseAction?.Invoke( xj );
						  break;
					 case SequenceValidateSubchain vds:
						  validateSubchainAction?.Invoke( vds );
						  break;
					 case SequenceSelectSubchain sel:
						  selectSubchainAction?.Invoke( sel );
						  break;
					 case SequenceProfile pro:
						  profileAction?.Invoke( pro );
						  break;
					 case SequenceSafeBitstream tdi:
						  safeAction?.Invoke( tdi );
						  break;
					 default:
						  throw new ArgumentException( $"Unexpected ISequenceStep type: {step.GetType()}" );
				}
		  }

		  /// <summary>
		  /// Every function is called directly with no null check, so each one must be supplied for
		  /// any step kind that can reach it.
		  /// </summary>
		  public static T Switch<T>(
			   this ISequenceStep step,
			   Func<SequenceNamed,T> namedAction,
			   Func<SequenceSet,T> setAction,
			   Func<SequenceSleep,T> sleepAction,
			   Func<SequenceTmsReset,T> tmsResetAction,
			   Func<SequenceXJEase,T> xjeaseAction,
			   Func<SequenceValidateSubchain,T> validateSubchainAction,
			   Func<SequenceSelectSubchain,T> selectSubchainAction,
			   Func<SequenceProfile,T> profileAction,
			   Func<SequenceSafeBitstream,T> safeAction)
		  {
				switch( step )
				{
					 // Type patterns never match null, so the null case comes first. Without it,
					 // null would fall through to the default case, where step.GetType() needs an
					 // instance.
					 case null:
						  throw new ArgumentNullException(nameof(step));
					 case SequenceNamed na:
						  return namedAction(na);
					 case SequenceSet set:
						  return setAction(set);
					 case SequenceSleep slp:
						  return sleepAction(slp);
					 case SequenceTmsReset tms:
						  return tmsResetAction(tms);
					 case SequenceXJEase xj:
						  return xjeaseAction(xj);
					 case SequenceValidateSubchain vds:
						  return validateSubchainAction(vds);
					 case SequenceSelectSubchain sel:
						  return selectSubchainAction(sel);
					 case SequenceProfile pro:
						  return profileAction(pro);
					 case SequenceSafeBitstream tdi:
						  return safeAction(tdi);
					 // Any step whose class is not one of the nine listed above lands here.
					 default:
						  throw new ArgumentException( $"Unexpected ISequenceStep type: {step.GetType()}" );
				}
		  }
	 }
}
