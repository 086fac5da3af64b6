namespace Tasks
{
	/// <summary>
	/// A unit of work run by the task manager: Begin once when added, Update every frame until
	/// IsEnd, then End once.
	/// </summary>
	public abstract class BaseTask
	{
		private bool _finished;

		public abstract void Begin();

		public abstract void Update();

		/// <summary>
		/// Drops whatever the task still holds; runs once, after it has finished or been broken.
		/// </summary>
		public abstract void End();

		public bool IsEnd()
		{
			return _finished;
		}

		/// <summary>
		/// Stops the task before it finishes: it reports finished and delivers nothing more.
		/// </summary>
		public void Break()
		{
			Finish();
		}

		protected void Finish()
		{
			_finished = true;
		}
	}
}
