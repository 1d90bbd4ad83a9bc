// Stand-in for the tasks the Parse SDK hands back: the server stand-in answers at once, so a task is
// already finished (with a result or an error) and ContinueWith runs its action right away on the
// caller's thread. As with a task, Result throws an AggregateException when the task faulted, and an
// exception thrown by the continuation ends up in the task ContinueWith returns.
using System;
using UnityEngine;

namespace Parse
{
	public class ParseTask<T>
	{
		readonly T result;
		readonly Exception error;

		internal ParseTask(T result, Exception error)
		{
			this.result = result;
			this.error = error;
		}

		public bool IsFaulted { get { return error != null; } }
		public AggregateException Exception { get { return error == null ? null : new AggregateException(error); } }
		public T Result
		{
			get
			{
				if (error != null) throw Exception;
				return result;
			}
		}

		public ParseTask<object> ContinueWith(Action<ParseTask<T>> next)
		{
			try
			{
				next(this);
				return new ParseTask<object>(null, null);
			}
			catch (Exception e)
			{
				Host.Print("Parse: continuation failed: " + e.Message);
				return new ParseTask<object>(null, e);
			}
		}
	}
}
