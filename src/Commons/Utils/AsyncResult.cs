using System;

namespace Commons.Utils
{
	/// <summary>
	/// A result that arrives later: it is pending until FillData or SetError is called. With a
	/// timeout, a result still pending after it expires reports an error. Members are virtual so a
	/// wrapper can answer from another result.
	/// </summary>
	public class AsyncResult<T> : IAsyncResult<T>
	{
		public const string TimeoutError = "Timeout";

		private T data;
		private bool hasData;
		private string error;

		public AsyncResult()
		{
		}

		/// <summary>
		/// Done at once with data; null data still counts as data.
		/// </summary>
		public AsyncResult(T data)
		{
			this.data = data;
			hasData = true;
		}

		/// <summary>
		/// timeout is in milliseconds; 0 or less means no expiration. For AsyncResult&lt;int&gt;
		/// an int argument picks this constructor, not the data one.
		/// </summary>
		public AsyncResult(int timeout)
		{
			if (timeout > 0)
			{
				Expiration = DateTimeHelper.Current().AddMilliseconds(timeout);
			}
		}

		public virtual bool HasData
		{
			get { return hasData; }
		}

		public virtual bool HasPendingResult
		{
			get { return !HasData && !HasError; }
		}

		public virtual bool HasError
		{
			get { return Error != null; }
		}

		/// <summary>
		/// An expired result with no data and no error of its own reports TimeoutError.
		/// </summary>
		public virtual string Error
		{
			get
			{
				if (error == null && !hasData && Expiration.HasValue && DateTimeHelper.Current() > Expiration.Value)
				{
					return TimeoutError;
				}
				return error;
			}
		}

		public virtual T Data
		{
			get { return data; }
		}

		public DateTime? Expiration { get; protected set; }

		public virtual void FillData(T data)
		{
			this.data = data;
			hasData = true;
		}

		/// <summary>
		/// The text is formatted only when args are given, so a message holding braces can be
		/// passed alone.
		/// </summary>
		public virtual void SetError(string error, params object[] args)
		{
			this.error = (args != null && args.Length > 0) ? string.Format(error, args) : error;
		}
	}
}
