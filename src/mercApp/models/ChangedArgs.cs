/*
 * Event arguments carrying a value of type T in Now.
 */
using System;

namespace mercApp.models
{
	public class ChangedArgs<T> : EventArgs
	{
		public T Now;
	}
}
