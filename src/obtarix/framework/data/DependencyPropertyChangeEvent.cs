namespace obtarix.framework.data
{
	public delegate void EventCallback(DependencyPropertyChangeEvent e);

	/// <summary>A property of a DependencyObject changed: which one, from what, to what.</summary>
	public class DependencyPropertyChangeEvent
	{
		public string key;
		public object oldValue;
		public object newValue;
		public DependencyObject currentTarget;

		public DependencyPropertyChangeEvent(string key, object oldValue, object newValue)
		{
			this.key = key;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
	}
}
