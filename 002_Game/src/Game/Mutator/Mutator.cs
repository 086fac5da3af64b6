namespace Game.Mutator
{
	/// <summary>
	/// One change a mutator component makes to a value: applied when allowed, with the delta it
	/// made kept so that removing it gives exactly that delta back.
	/// </summary>
	public class Mutator : IMutator
	{
		private readonly ModificationAllowedDelegate _allowed;
		private readonly ModifyValueReturnDeltaDelegate _apply;
		private readonly ModifyValueDelegate _revert;
		private float _delta;
		private bool _applied;

		public Mutator(ModificationAllowedDelegate allowed, ModifyValueReturnDeltaDelegate apply, ModifyValueDelegate revert)
		{
			_allowed = allowed;
			_apply = apply;
			_revert = revert;
		}

		public bool ModificationAllowed()
		{
			return _allowed == null || _allowed();
		}

		public void ApplyModification()
		{
			if (_applied)
			{
				return;
			}

			_delta = _apply();
			_applied = true;
		}

		/// <summary>
		/// Hands the applied delta to the revert delegate; does nothing if not applied.
		/// </summary>
		public void RemoveModification()
		{
			if (!_applied)
			{
				return;
			}

			_revert(_delta);
			_applied = false;
		}
	}
}
