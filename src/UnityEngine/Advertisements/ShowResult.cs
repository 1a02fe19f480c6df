/*
 * Ad show outcomes; Failed is zero, so default(ShowResult) is Failed.
 */
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{ 
		Failed = 0, 
		Skipped, 
		Finished 
	};
}
