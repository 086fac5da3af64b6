namespace Game.Offers
{
	/// <summary>
	/// Wraps a server message: setting Data detaches the old one and attaches the new one, so the
	/// subclass rebuilds what it derives from the message.
	/// </summary>
	public abstract class Wrapper<T> where T : class
	{
		private T _data;

		public T Data
		{
			get { return _data; }
			set
			{
				if (_data != null)
					DetachData();
				_data = value;
				if (_data != null)
					AttachData();
			}
		}

		protected abstract void AttachData();

		protected abstract void DetachData();
	}
}
