/*
 * Job lifecycle states; Undefined is zero, so unset values read Undefined.
 */
using System;

namespace App.Index
{
	public enum JobState
	{
		Undefined,
		Idle,
		Working,
		Completed,
		Failed
	}
}
