using System;

namespace Commons.Utils
{
	/// <summary>
	/// Shows an inner result as another type. Data is mapped once, the first time it is asked for
	/// after the inner result has data; a map that throws turns into an error with its message.
	/// Inner errors pass through errorMap when one is given.
	/// </summary>
	public class AsyncResultWrapper<TIn, TOut> : AsyncResult<TOut>
	{
		private readonly AsyncResult<TIn> inner;
		private readonly Func<TIn, TOut> map;
		private readonly Func<string, string> errorMap;

		private bool mapped;
		private TOut mappedData;
		private string mapError;

		public AsyncResultWrapper(AsyncResult<TIn> inner, Func<TIn, TOut> map, Func<string, string> errorMap = null)
		{
			this.inner = inner;
			this.map = map;
			this.errorMap = errorMap;
		}

		public override bool HasData
		{
			get
			{
				Resolve();
				return base.HasData || (mapped && mapError == null);
			}
		}

		/// <summary>
		/// An error set on the wrapper itself comes first, then a failed map, then the inner error.
		/// </summary>
		public override string Error
		{
			get
			{
				if (base.Error != null)
				{
					return base.Error;
				}
				Resolve();
				if (mapError != null)
				{
					return mapError;
				}
				if (!mapped && inner.HasError)
				{
					return errorMap != null ? errorMap(inner.Error) : inner.Error;
				}
				return null;
			}
		}

		public override TOut Data
		{
			get
			{
				Resolve();
				return base.HasData ? base.Data : mappedData;
			}
		}

		private void Resolve()
		{
			if (mapped || !inner.HasData)
			{
				return;
			}
			mapped = true;
			try
			{
				mappedData = map(inner.Data);
			}
			catch (Exception e)
			{
				mapError = e.Message;
			}
		}
	}
}
