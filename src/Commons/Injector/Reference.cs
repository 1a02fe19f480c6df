/*
 * Pairs an externally supplied object with the id it is registered under.
 */
namespace Commons.Injector {
	public struct Reference
	{
		public string id;
		public object obj;
		
		public Reference (string id, object obj)
		{
			this.id = id;
			this.obj = obj;
		}
	}
}
