// Stands in for the Mixamo animation state machine plugin, written from its callers (EnemyController).
namespace Mixamo
{
	/// <summary>Asked by AnimationStateMachine.ChangeState whether a state may follow the current one.</summary>
	public interface TransitionHandler
	{
		bool CanTransitionTo(string guard, string source, string destination);
	}
}
