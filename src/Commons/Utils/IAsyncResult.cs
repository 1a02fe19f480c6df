/*
 * Result that may be pending, carry data, or carry an error message.
 */
using System;

namespace Commons.Utils
{
	public interface IAsyncResult<T>
	{
		bool HasData
		{
			get;
		}

		bool HasPendingResult
		{
			get;
		}

		bool HasError
		{
			get;
		}

		string Error
		{
			get;
		}

		T Data
		{
			get;
		}

		/// <summary>
		/// Nullable, so a result may carry no expiration at all.
		/// </summary>
		DateTime? Expiration
		{
			get;
		}

		void FillData(T data);

		void SetError(string error, params object[] args);
	}
}
